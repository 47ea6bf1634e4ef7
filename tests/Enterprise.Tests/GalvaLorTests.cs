/*
 * Checks, against the shared database fixture, that set-up raised no errors and created the
 * transfer-out view. It checks that this view returns bill, store, goods and brand columns through
 * left joins. It also checks that the user-profile business interface keeps one stored profile per
 * signed-in user. Rows are written with Database.Write and read back through a DQuery on the view
 * or through the BL.
 */
using System.Collections.Generic;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using QUASALIA.GalvaLor.BL;
using QUASALIA.GalvaLor.BO.Views;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The xUnit collection "db" makes these tests share the Database fixture and keeps them from
    /// running in parallel with other classes in that collection.
    /// </summary>
    [Collection("db")]
    public class GalvaLorTests
    {
        private readonly Database db;
        public GalvaLorTests(Database db) { this.db = db; }

        [Fact]
        public void SetupCreatesEveryViewWithoutError()
        {
            Assert.Empty(db.Setup.Errors);
            // Only the view's existence by name is checked here; its columns are exercised by the
            // next test.
            using (var tc = new TransactionContext()) Assert.True(DmoSchema.Exists(tc.Session, "GalvaLor_TransferOut_View"));
        }

        [Fact]
        public void TransferOutViewJoinsBillStoresGoodsAndBrand()
        {
            long billId = 0;
            Database.Write(s =>
            {
                var brand = new Catalog { Name = "品牌甲" };
                s.Insert(brand);
                var goods = new Goods { Name = "镀锌板", Code = "G-01", Type = "1.0mm", SecondaryUnit1 = "吨", Catalog33_ID = brand.ID };
                s.Insert(goods);
                var outStore = new Store { Name = "一号库", Organization_ID = 7 };
                var inStore = new Store { Name = "二号库", Organization_ID = 8 };
                s.Insert(outStore); s.Insert(inStore);
                var bill = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = outStore.ID, InStore_ID = inStore.ID, TransferDate = new System.DateTime(2026, 3, 4) };
                bill.Details.Add(new TransferOut_Detail { Goods_ID = goods.ID, MainUnitNum = 12.5m, SecondaryUnit1Num = 2m });
                // A detail with no goods: an inner join would drop it, so the second expected row
                // proves the goods and brand joins are left joins.
                bill.Details.Add(new TransferOut_Detail { Goods_ID = null, MainUnitNum = 1m });
                s.Insert(bill);
                billId = bill.ID;
            });

            var view = new JoinAlias(typeof(TransferOut_View));
            var dom = new DQueryDom(view);
            foreach (var f in new[] { "OutStore_Name", "InStore_Name", "InStore_Organization_ID", "Goods_Name", "Catalog33_Name", "MainUnitNum", "BillState", "TransferDate" })
                dom.Columns.Add(DQSelectColumn.Field(f));
            dom.Where.Conditions.Add(DQCondition.EQ("OutStore_Name", "一号库"));
            // The assertions expect the 12.5 line as rows[0] and the 1 line as rows[1], so this
            // ordering puts the larger MainUnitNum first.
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("MainUnitNum", true));
            var rows = new List<object[]>();
            using (var s = Dmo.NewSession())
            using (var r = s.ExecuteReader(dom))
                while (r.Read()) rows.Add(new[] { r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7] });

            Assert.Equal(2, rows.Count);
            Assert.Equal(new object[] { "一号库", "二号库", 8L, "镀锌板", "品牌甲" }, new[] { rows[0][0], rows[0][1], rows[0][2], rows[0][3], rows[0][4] });
            // Quantities come back as a nullable Money<decimal>: the first Value unwraps the
            // nullable and the second unwraps the money.
            Assert.Equal(12.5m, ((Forks.Utils.Money<decimal>?)rows[0][5]).Value.Value);
            // BillState comes back as a NamedValue, so it is compared through == with the enum
            // value.
            Assert.True(单据状态.已审核 == (Forks.Utils.NamedValue<单据状态>)rows[0][6]);
            Assert.Equal(new System.DateTime(2026, 3, 4), rows[0][7]);
            // The line without goods is kept by the left joins, with empty goods columns.
            Assert.Null(rows[1][3]);
            Assert.Null(rows[1][4]);
        }

        [Fact]
        public void UserProfileIsSavedAndLoadedPerUser()
        {
            var bl = BIFactory.Create<IUserProfileBL>();
            var profile = bl.Load();
            // With nothing stored yet, Load gives an unsaved profile (ID 0) already bound to the
            // current user.
            Assert.Equal(0, profile.ID);
            Assert.Equal(BLContext.User.ID, profile.User_ID);
            bl.Save(profile);
            Assert.NotEqual(0, profile.ID);

            // A fresh BL instance finds the saved row, so the profile is read from the database
            // rather than held by the first instance.
            var again = BIFactory.Create<IUserProfileBL>().Load();
            Assert.Equal(profile.ID, again.ID);

            var me = BLContext.User;
            try
            {
                // Signing in as another user changes BLContext.User, so Load must not return the
                // first user's profile; the finally block restores the user for later tests.
                Database.Write(s => s.Insert(new WpfUser { Name = "other" }));
                Host.WebWorker.SignIn("other", "*");
                Assert.Equal(0, BIFactory.Create<IUserProfileBL>().Load().ID);
            }
            finally { BLContext.User = me; }
        }
    }
}
