/*
 * Drives the host's report and profile pages through Browser's static helpers. Rows are seeded
 * with Database.Write, control names are scraped from the rendered HTML by the label in front of
 * them, and forms are posted with changed fields plus the query or save button. The result table
 * is then parsed into rows. Names and codes carry a string from Mark, and filters and assertions
 * match on that string. Node builds tree rows with filled level columns, and SeedOrders builds the
 * chain of rows the order reports join. Dispose signs back in as "webtester" so a test that
 * switched user does not carry that user into the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Host;
using Xunit;
using static Enterprise.Tests.Browser;

namespace Enterprise.Tests
{
    /// <summary>
    /// Part 003 (QUASALIA.GalvaLor.Web) as the host serves it — its two reports and its profile page — and the Report
    /// profile page of part 005 whose tree depths every report reads back, over rows put in by hand.
    /// </summary>
    [Collection("db")]
    public class GalvaLorWebTests : IDisposable
    {
        /// <summary>
        /// Routes the tests post to; the index page must link the first two and the GalvaLor
        /// profile page.
        /// </summary>
        private const string OrderTotalPage = "/Reports/OrderTotal_/OrderTotal.aspx";
        private const string TransferPage = "/Reports/TransferOutAnalyse_/TransferOutAnalyse.aspx";
        private const string ReportProfilePage = "/Tools/Report_UserProfile_Set.aspx";
        private const string GalvaLorProfilePage = "/Tools/GalvaLor_UserProfile_Set.aspx";
        private readonly WebWorker worker;

        /// <summary>
        /// Browser.Start gives the worker used to switch the signed-in user; the page helpers
        /// themselves are static.
        /// </summary>
        public GalvaLorWebTests(Database db) { worker = Browser.Start(db); }

        public void Dispose() { worker.SignInAs("webtester", "*"); worker.ReleaseConnections(); }

        /// <summary>A tree node under parent (or a root): its ancestors and itself at levels 1…depth, itself below.</summary>
        private static T Node<T>(IDmoSession s, string name, T parent = null) where T : TreeBaseInfo, new()
        {
            // A root gets depth 1 and each child its parent's depth plus one.
            var n = new T { Name = name, Depth = parent == null ? 1 : parent.Depth + 1 };
            // Inserted first so n.ID exists, because the level columns from its own depth down
            // hold that ID; the Update below stores them.
            s.Insert(n);
            // Levels above its own depth copy the parent's value, and its own level and all deeper
            // levels take its own ID. Example: root R (ID 5) gets 5 at levels 1–8, and its child C
            // (ID 9, depth 2) gets 5 at level 1 and 9 at levels 2–8.
            for (int i = 1; i <= 8; i++)
            {
                // The eight level columns are found by name on TreeBaseInfo, TreeDeep1ID through
                // TreeDeep8ID.
                var p = typeof(TreeBaseInfo).GetProperty("TreeDeep" + i + "ID");
                p.SetValue(n, parent != null && i < n.Depth ? p.GetValue(parent) : n.ID);
            }
            s.Update(n);
            return n;
        }

        /// <summary>The name of the control (text input, select, check-box list) that follows a label's text.</summary>
        private static string After(string html, string label, string pattern)
        {
            // The label must be a whole element text between '>' and '<', matched ordinally, so a
            // label that is only part of a longer text is not found.
            var i = html.IndexOf(">" + label + "<", StringComparison.Ordinal);
            Assert.True(i >= 0, "no label " + label);
            // The pattern is searched from the label onward, so the first matching control after
            // the label wins; with no match the name is an empty string.
            return Regex.Match(html.Substring(i), pattern).Groups[1].Value;
        }

        private static List<KeyValuePair<string, string>> Without(List<KeyValuePair<string, string>> fields, params string[] names)
        {
            // Every entry with one of the names is removed, since a form can post a name more than
            // once; the same list is changed and returned.
            fields.RemoveAll(f => names.Contains(f.Key));
            return fields;
        }

        /// <summary>Each grid row as header → cell.</summary>
        private static List<Dictionary<string, string>> Rows(List<string[]> grid)
        {
            // Row 0 is the header; a shorter data row is padded with "" so each header has a cell,
            // e.g. headers [a,b] and row [x] give {a:x, b:""}. Two equal headers would make
            // ToDictionary throw.
            return grid.Skip(1).Select(r => grid[0].Select((h, i) => new { h, v = i < r.Length ? r[i] : "" }).ToDictionary(x => x.h, x => x.v)).ToList();
        }

        /// <summary>The host loads part 003: its plug-in class is started and its pages are listed at "/".</summary>
        [Fact]
        public void HostLoadsGalvaLorWebAndListsItsPages()
        {
            // The plug-in class must be among the types the plug-in manager loaded, not just
            // present in the test's references.
            Assert.Contains(typeof(QUASALIA.GalvaLor.Web.PluginClass), PluginManager.Current.Types);
            var index = Text(Get("/"));
            Assert.Contains("<a href=\"" + OrderTotalPage + "\">订单汇总</a>", index);
            Assert.Contains("<a href=\"" + TransferPage + "\">调拨出库分析</a>", index);
            Assert.Contains("<a href=\"" + GalvaLorProfilePage + "\">", index);
        }

        /// <summary>
        /// Two checked orders of one goods item (with every row Order_Detail_View joins) on day, of a department made by
        /// dept: 100 main / 10 pack for 1200 from warehouse s1, 20 / 2 for 240 from warehouse s2.
        /// </summary>
        private static void SeedOrders(string mark, DateTime day, Func<IDmoSession, Dept> dept, out long s1, out long s2, out long goodsId)
        {
            // Locals are used because a lambda cannot capture out parameters; they are copied out
            // after the write.
            long st1 = 0, st2 = 0, g = 0;
            Database.Write(s =>
            {
                // Brand, class, product line, zone and buyer class are made through Node so their
                // level columns are filled for the report's tree columns.
                var brand = Node<Catalog>(s, mark + "品牌");
                var goods = new Goods
                {
                    Name = mark + "甲", Code = mark, Type = "1.0mm", MainUnit = "箱", SecondaryUnit1 = "件", SecondaryUnit1Ratio = 10m,
                    GoodsClass_ID = Node<GoodsClass>(s, mark + "类").ID, Catalog33_ID = brand.ID, Catalog34_ID = Node<Catalog>(s, mark + "线").ID,
                };
                s.Insert(goods);
                g = goods.ID;
                var buyer = new Buyer { Name = mark + "客户", Zone_ID = Node<Zone>(s, mark + "区").ID, BuyerClass_ID = Node<BuyerClass>(s, mark + "客类").ID };
                s.Insert(buyer);
                // The caller supplies the department, so one test can pass a single root and
                // another a child under a root.
                var d = dept(s);
                var staff = new Staff { Name = mark + "员" }; s.Insert(staff);
                var unit = new ProductionUnit { Name = mark + "厂" }; s.Insert(unit);
                var au = new AccountingUnit { Name = mark + "会计" }; s.Insert(au);
                var store1 = new Store { Name = mark + "一库", Available = true }; s.Insert(store1); st1 = store1.ID;
                var store2 = new Store { Name = mark + "二库", Available = true }; s.Insert(store2); st2 = store2.ID;
                // The application is dated a day before the orders; each order line below points
                // at its only line.
                var apply = new OrderApply { BillState = 单据状态.已审核, Buyer_ID = buyer.ID, Dept_ID = d.ID, Staff_ID = staff.ID, OrderTime = day.AddDays(-1) };
                apply.Details.Add(new OrderApply_Detail { Goods_ID = goods.ID, MainUnitNum = 120m });
                s.Insert(apply);
                var outStore = new SaleOutStore { BillState = 单据状态.已审核 };
                foreach (var o in new[] { new { Store = store1.ID, Main = 100m, Pack = 10m, Money = 1200m }, new { Store = store2.ID, Main = 20m, Pack = 2m, Money = 240m } })
                {
                    var order = new Order
                    {
                        BillState = 单据状态.已审核, Buyer_ID = buyer.ID, Dept_ID = d.ID, Staff_ID = staff.ID, ProductionUnit_ID = unit.ID, AccountingUnit_ID = au.ID,
                        OutStore_ID = o.Store, OrderTime = day,
                    };
                    // Uses the ID of the application line inserted above, so that insert must come
                    // first.
                    order.Details.Add(new Order_Detail { Goods_ID = goods.ID, OrderApply_Detail_ID = apply.Details[0].ID, MainUnitNum = o.Main, SecondaryUnit1Num = o.Pack, Money = o.Money });
                    s.Insert(order);
                    // The out-store line refers to the order line by ID, which exists only after
                    // the order is inserted on the line before.
                    outStore.Details.Add(new SaleOutStore_Detail { Order_DetailID = order.Details[0].ID, Goods_ID = goods.ID, MainUnitNum = o.Main });
                }
                // One out-store bill holds the lines of both orders and is inserted after the loop
                // has filled it.
                s.Insert(outStore);
            });
            s1 = st1; s2 = st2; goodsId = g;
        }

        /// <summary>
        /// 订单汇总: two checked orders of one goods item on 2034-05-06 from two warehouses — 100 main / 10 pack for
        /// 1200 from the first, 20 / 2 for 240 from the second. One row: 装箱数 10, 销价 1440 / 120 = 12, 辅助单位价格
        /// 1440 / 12 = 120, first warehouse 10, second 2, 合计 12, 总金额 1440; the total row sums the warehouse columns.
        /// </summary>
        [Fact]
        public void OrderTotalSumsPackQuantitiesPerWarehouse()
        {
            var mark = Mark("OT");
            long s1, s2, goodsId;
            // A single root department: the one-department variant of SeedOrders.
            SeedOrders(mark, new DateTime(2034, 5, 6, 9, 0, 0), s => Node<Dept>(s, mark + "部"), out s1, out s2, out goodsId);

            var html = Text(Get(OrderTotalPage));
            // The first date input after the label is the start of the range, and the input after
            // the "—" cell is its end.
            var from = After(html, "订货时间", "name=\"([^\"]+)\" class=\"date\"");
            var to = After(html, "订货时间", "—</td><td><input type=\"text\"[^>]*name=\"([^\"]+)\"");
            var stores = After(html, "仓库", "<select id=\"[^\"]+\" name=\"([^\"]+)\"");
            var goodsBox = After(html, "存货", "<select id=\"[^\"]+\" name=\"([^\"]+)\"");
            // The date fields are removed before the new values are added, so each is posted once.
            var fields = Without(Form(html), from, to);
            // The warehouse select is posted twice, so both warehouses are chosen and each gets
            // its own column.
            fields.AddRange(new[] { Pair(from, "2034-05-06"), Pair(to, "2034-05-06"), Pair(stores, s1.ToString()), Pair(stores, s2.ToString()), Pair(goodsBox, goodsId.ToString()) });

            // The query runs only when the btnQuery pair is posted; without it the post would just
            // redraw the form.
            var grid = Table(Text(Post(OrderTotalPage, fields.Concat(new[] { Pair("btnQuery", "查询") }))));
            Assert.Equal(new[] { "存货名称", "规格", "存货品牌", "主单位", "装箱数", "销价", "辅助单位价格", mark + "一库", mark + "二库", "合计", "总金额" }, grid[0]);
            Assert.Equal(new[] { mark + "甲", "1.0mm", mark + "品牌", "箱", "10.00", "12.00", "120.00", "10.00", "2.00", "12.00", "1440.00" }, grid[1]);
            // From column 7 on, the total row holds the two warehouse columns, 合计 and 总金额, the
            // same as the single goods row.
            Assert.Equal(new[] { "10.00", "2.00", "12.00", "1440.00" }, grid.Last().Skip(7));
            Assert.Equal("合计", grid.Last()[0]);
        }

        /// <summary>
        /// 调拨出库分析: from one warehouse on 2035-03-04, to A: goods 1 10 main / 1 pack, goods 2 4 / 2; to B: goods 1
        /// 6 / 3. Goods 1: out 16 / 4, A 10 / 1, B 6 / 3; goods 2: out 4 / 2, A 4 / 2, B empty; totals out 20 / 6, A 14 / 3,
        /// B 6 / 3. Without a warehouse the page says "请选择仓库!".
        /// </summary>
        [Fact]
        public void TransferOutAnalyseSplitsQuantitiesByReceivingWarehouse()
        {
            var mark = Mark("TO");
            long outId = 0;
            Database.Write(s =>
            {
                var brand = new Catalog { Name = mark + "牌" }; s.Insert(brand);
                var g1 = new Goods { Name = mark + "甲", Code = mark + "-1", Type = "A型", SecondaryUnit1 = "件", Catalog33_ID = brand.ID }; s.Insert(g1);
                var g2 = new Goods { Name = mark + "乙", Code = mark + "-2", Type = "B型", SecondaryUnit1 = "件", Catalog33_ID = brand.ID }; s.Insert(g2);
                // Only the outgoing warehouse is chosen on the page; the receiving warehouses
                // appear as column pairs.
                var o = new Store { Name = mark + "出库", Available = true }; s.Insert(o); outId = o.ID;
                var a = new Store { Name = mark + "甲库", Available = true }; s.Insert(a);
                var b = new Store { Name = mark + "乙库", Available = true }; s.Insert(b);
                var day = new DateTime(2035, 3, 4);
                var toA = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = o.ID, InStore_ID = a.ID, TransferDate = day, ApplyDate = day };
                toA.Details.Add(new TransferOut_Detail { Goods_ID = g1.ID, MainUnitNum = 10m, SecondaryUnit1Num = 1m });
                toA.Details.Add(new TransferOut_Detail { Goods_ID = g2.ID, MainUnitNum = 4m, SecondaryUnit1Num = 2m });
                s.Insert(toA);
                var toB = new TransferOut { BillState = 单据状态.已审核, OutStore_ID = o.ID, InStore_ID = b.ID, TransferDate = day, ApplyDate = day };
                toB.Details.Add(new TransferOut_Detail { Goods_ID = g1.ID, MainUnitNum = 6m, SecondaryUnit1Num = 3m });
                s.Insert(toB);
                // An unchecked bill of 1000: the totals of 20 out and 6 secondary show that it is
                // left out.
                var unchecked_ = new TransferOut { BillState = 单据状态.未审核, OutStore_ID = o.ID, InStore_ID = b.ID, TransferDate = day, ApplyDate = day };
                unchecked_.Details.Add(new TransferOut_Detail { Goods_ID = g1.ID, MainUnitNum = 1000m, SecondaryUnit1Num = 1000m });
                s.Insert(unchecked_);
            });

            var html = Text(Get(TransferPage));
            var store = After(html, "调出仓库", "<select id=\"[^\"]+\" name=\"([^\"]+)\"");
            var from = After(html, "调出时间", "name=\"([^\"]+)\" class=\"date\"");
            var to = After(html, "调出时间", "—</td><td><input type=\"text\"[^>]*name=\"([^\"]+)\"");
            var fields = Without(Form(html), from, to);
            fields.AddRange(new[] { Pair(from, "2035-03-04"), Pair(to, "2035-03-04") });

            // Posting without a warehouse must not run the query; the page answers with an alert
            // instead.
            var refused = Text(Post(TransferPage, fields.Concat(new[] { Pair("btnQuery", "查询") })));
            Assert.Contains("alert('请选择仓库!')", refused);

            var grid = Table(Text(Post(TransferPage, fields.Concat(new[] { Pair(store, outId.ToString()), Pair("btnQuery", "查询") }))));
            string o_ = mark + "出库", a_ = mark + "甲库", b_ = mark + "乙库"; // "<warehouse>|主数量": two header lines
            Assert.Equal(new[] { "存货编号", "存货名称", "存货规格", "辅单位", "存货品牌" }, grid[0].Take(5));
            Assert.Equal(new[] { o_ + "主数量", o_ + "辅数量" }, grid[0].Skip(5).Take(2));
            // Receiving warehouse columns are compared as sorted sets, since their order is not
            // fixed here.
            Assert.Equal(new[] { a_ + "主数量", a_ + "辅数量", b_ + "主数量", b_ + "辅数量" }.OrderBy(x => x), grid[0].Skip(7).OrderBy(x => x));
            var rows = Rows(grid);
            // Reads each row's main and secondary quantity for out, A and B in that order, by
            // header name.
            Func<Dictionary<string, string>, string[]> q = r => new[] { o_, a_, b_ }.SelectMany(w => new[] { r[w + "主数量"], r[w + "辅数量"] }).ToArray();
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { mark + "-1", mark + "甲", "A型", "件", mark + "牌" }, grid[1].Take(5));
            Assert.Equal(new[] { "16.00", "4.00", "10.00", "1.00", "6.00", "3.00" }, q(rows[0]));
            Assert.Equal(new[] { mark + "-2", mark + "乙", "B型", "件", mark + "牌" }, grid[2].Take(5));
            // Goods 2 went only to A, so its B cells are empty strings rather than zero.
            Assert.Equal(new[] { "4.00", "2.00", "4.00", "2.00", "", "" }, q(rows[1]));
            // The total row is the fourth grid row and is named in the first cell.
            Assert.Equal("合计", grid[3][0]);
            Assert.Equal(new[] { "20.00", "6.00", "14.00", "3.00", "6.00", "3.00" }, q(rows[2]));
        }

        /// <summary>
        /// Report 个性设置: a user ticks 部门 第一级 and 末级 and saves; the page shows them ticked again, and
        /// the order report (a ReportPageAuthorized page) shows that user the department's level-1 name and its own name,
        /// while another user still sees only the department's own name.
        /// </summary>
        [Fact]
        public void ReportProfileDepthsChangeTreeColumnsForThatUserOnly()
        {
            var mark = Mark("UP");
            long s1, s2, goodsId;
            // The department chain is a root and a child under it; the order is made by the child.
            SeedOrders(mark, new DateTime(2036, 7, 8, 9, 0, 0), s => Node<Dept>(s, mark + "分部", Node<Dept>(s, mark + "总部")), out s1, out s2, out goodsId);

            // Profiles are kept per user, so a fresh user name per mark starts without a saved
            // profile.
            worker.SignInAs("profile-" + mark, "*");
            var page = Text(Get(ReportProfilePage));
            // The check-box list for 部门 is a table; its items post as the table name plus "$" and
            // the item index.
            var dept = After(page, "部门", "<table id=\"([^\"]+)\"");
            var save = Regex.Match(page, "<input type=\"submit\" name=\"([^\"]+)\" value=\"保存\"").Groups[1].Value;
            // Items 0 and 9 are posted as ticked along with the rest of the form, then saved
            // through the 保存 button.
            var saved = Text(Post(ReportProfilePage, Form(page).Concat(new[] { Pair(dept + "$0", "1"), Pair(dept + "$9", "0"), Pair(save, "保存") })));
            Assert.Contains("alert('保存成功!')", saved);
            var again = Text(Get(ReportProfilePage));
            // The ticked items are read back from the index at the end of each checked input's id.
            var ticked = Regex.Matches(again, "<input id=\"" + dept + "_(\\d)\" type=\"checkbox\"[^>]*checked=").Cast<Match>().Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "0", "9" }, ticked);
            // Under the saved depths the row shows the child's own name and its level-1 parent's
            // name.
            Assert.Equal(new[] { mark + "分部", mark + "总部" }, OrderRowDepts(mark));

            worker.SignInAs("other-" + mark, "*");
            // Another user has no saved depths, so only the department's own name appears.
            Assert.Equal(new[] { mark + "分部" }, OrderRowDepts(mark));
        }

        /// <summary>The order report's row on 2036-07-08 shown by 部门: the cells naming departments of mark.</summary>
        private static string[] OrderRowDepts(string mark)
        {
            const string page = "/Reports/OrderAnalyse.aspx";
            var html = Text(Get(page));
            var from = After(html, "订货时间", "name=\"([^\"]+)\" class=\"date\"");
            var to = After(html, "订货时间", "—</td><td><input type=\"text\"[^>]*name=\"([^\"]+)\"");
            // The 显示字段 check-box whose value is Dept_Name is found by that value rather than by
            // its label.
            var deptBox = Regex.Match(html, "name=\"([^\"]+)\" value=\"Dept_Name\"").Groups[1].Value;
            var fields = Without(Form(html), from, to);
            fields.AddRange(new[] { Pair(from, "2036-07-08"), Pair(to, "2036-07-08"), Pair(deptBox, "Dept_Name") });
            var grid = Table(Text(Post(page, fields.Concat(new[] { Pair("btnQuery", "查询") }))));
            // Exactly one data row may contain cells starting with the mark; Assert.Single fails
            // otherwise.
            var row = Assert.Single(grid.Skip(1), r => r.Any(c => c.StartsWith(mark)));
            // Cells are sorted by length, then ordinally, so the result is in a fixed order; for
            // two names of equal length, ordinal order puts 分部 before 总部.
            return row.Where(c => c.StartsWith(mark)).OrderBy(c => c.Length).ThenBy(c => c, StringComparer.Ordinal).ToArray();
        }

        /// <summary>GalvaLor 个性设置: the page shows no fields; saving stores the signed-in user's profile.</summary>
        [Fact]
        public void GalvaLorProfilePageSavesTheUsersProfile()
        {
            // A new user name per run, so the profile count starts at zero.
            var user = "galva-" + Mark("");
            worker.SignInAs(user, "*");
            var page = Get(GalvaLorProfilePage);
            Assert.Equal(200, page.Status);
            var html = Text(page);
            // No text input and no check-box: the page offers no settings, only the save button.
            Assert.DoesNotContain("<input type=\"text\"", html);
            Assert.DoesNotContain("type=\"checkbox\"", html);
            var save = Regex.Match(html, "<input type=\"submit\" name=\"([^\"]+)\" value=\"保存\"").Groups[1].Value;
            // No row before the first save, one after it, and still one after a second save, so
            // saving again updates the stored profile instead of adding one.
            Assert.Equal(0, ProfileRows(user));
            Assert.Contains("alert('保存成功!')", Text(Post(GalvaLorProfilePage, Form(html).Concat(new[] { Pair(save, "保存") }))));
            Assert.Equal(1, ProfileRows(user));
            Assert.Contains("alert('保存成功!')", Text(Post(GalvaLorProfilePage, Form(html).Concat(new[] { Pair(save, "保存") }))));
            Assert.Equal(1, ProfileRows(user));
        }

        private static int ProfileRows(string user)
        {
            // Counts the user's profile rows by joining the profile table to the user table on
            // User_ID and filtering on the user name passed as @p0.
            using (var s = Dmo.NewSession())
                return Convert.ToInt32(s.ExecuteSqlScalar("SELECT count(*) FROM " + DmoInfo.TableNameOf(typeof(QUASALIA.GalvaLor.BO.UserProfile)) + " p JOIN "
                    + DmoInfo.TableNameOf(typeof(WpfUser)) + " u ON u.ID = p.User_ID WHERE u.Name = @p0", user));
        }

        /// <summary>
        /// The Report data patch Update_UserProfile_TreeDepth ran at set-up, and copies each old named-value depth into
        /// its "|" list column: 第二级 → "2"; a profile without an old value keeps its list.
        /// </summary>
        [Fact]
        public void TreeDepthPatchCopiesOldDepthsIntoTheLists()
        {
            // The install log holds a row named "DataPatch:" plus the patch's full type name once
            // the patch has run at set-up.
            using (var s = Dmo.NewSession())
                Assert.NotNull(s.ExecuteSqlScalar("SELECT 1 FROM WebPluginFramework_InstallLog WHERE Name = @p0", "DataPatch:" + typeof(QUASALIA.Report.DataPatch.Update_UserProfile_TreeDepth).FullName));
            long oldId = 0, newId = 0;
            Database.Write(s =>
            {
                // Negative user IDs keep these profiles apart from real users; this one has only
                // the old named-value depths set.
                var old = new QUASALIA.Report.BO.UserProfile { User_ID = -1, Dept_TreeDepth = FendaVan.Sale.NamedValueTemplate.分类显示级别.第二级, Zone_TreeDepth = FendaVan.Sale.NamedValueTemplate.分类显示级别.末级 };
                s.Insert(old); oldId = old.ID;
                // This profile already has a list and no old value, so the patch must leave it
                // unchanged.
                var kept = new QUASALIA.Report.BO.UserProfile { User_ID = -2, DeptTreeDepths = "1|3" };
                s.Insert(kept); newId = kept.ID;
            });
            // The patch is run again inside its own transaction and committed, so it processes the
            // two rows written just above.
            using (var tc = new TransactionContext()) { new QUASALIA.Report.DataPatch.Update_UserProfile_TreeDepth().Execute(tc); tc.Commit(); }
            using (var s = Dmo.NewSession())
            {
                Func<long, QUASALIA.Report.BO.UserProfile> load = id =>
                {
                    // Each profile is read back by ID in a new session, so the values come from
                    // the database after the commit.
                    var q = new DmoQuery(typeof(QUASALIA.Report.BO.UserProfile));
                    q.Where.Conditions.Add(DQCondition.EQ("ID", id));
                    return (QUASALIA.Report.BO.UserProfile)s.ExecuteScalar(q);
                };
                var old = load(oldId);
                var kept = load(newId);
                // 第二级 becomes "2" and 末级 becomes "0"; with no old goods-class depth, that list
                // stays null.
                Assert.Equal(new[] { "2", "0", null }, new[] { old.DeptTreeDepths, old.ZoneTreeDepths, old.GoodsClassTreeDepths });
                Assert.Equal("1|3", kept.DeptTreeDepths);
            }
        }
    }
}
