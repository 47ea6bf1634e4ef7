/*
 * Builds a report of the differences between sales and out-store bills from three grouped child
 * views, all derived from one base class that declares their shared columns. The base class finds
 * its children at runtime by scanning plugin logic assemblies for its subclasses. Each child
 * builds a grouped query with DQueryDom, compiles it for SQL Server 2000, then appends every
 * output column as raw SQL text. The children are split on AccountBillSaleOutStoreLinker: account
 * bill details with a linker row, out-store details with no linker row, and out-store details with
 * one. Each row is tagged with a BillType type id and a State literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using System.Reflection;
using DataForm = Forks.EnterpriseServices.DataForm;

namespace QUASALIA.Report.BO.Views
{
    [DataForm.DFClass()]
    [MapToView]
    [LogicName("销售与出库差异_合并_视图")]
    public class DiffOfSaleAndOut_Union_View : ICreateUnionView
    {
        /// <summary>
        /// Returns every type in the LogicDLL plugin assemblies that derives, directly or further
        /// down, from the runtime type of this instance, and never that type itself. Called on the
        /// base class, it finds the three views below plus any other subclass in a loaded plugin.
        /// Called on one of those views, it finds only that view's own subclasses. If nothing
        /// matches, the array is empty.
        /// </summary>
        public Type[] GetChildViewType()
        {
            List<Type> typeList = new List<Type>();

            foreach (Assembly asb in PluginManager.Current.GetAssembliesByType(FendaVan.WebPluginFramework.Plugins.AssemblyFileTypes.LogicDLL))
                foreach (Type t in asb.GetTypes())
                {
                    if (t.IsSubclassOf(this.GetType()))
                        typeList.Add(t);
                }
            return typeList.ToArray();
        }

        /// <summary>
        /// Each child writes a DmoTypeID here as a constant, so rows from the two out-store views
        /// share one value and only State tells them apart.
        /// </summary>
        public Int16 BillType { get; set; }
        public long? OtherAccountingUnit_ID { get; set; }
        public long? SaleOutStore_ID { get; set; }
        public long? Goods_ID { get; set; }
        public long? BatchNo_ID { get; set; }
        public Money<decimal>? UnitNum { get; set; }
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        public Money<decimal>? Price { get; set; }
        public Money<decimal>? MainUnitNum { get; set; }
        public Money<FendaVan.WPFFrameworks.金额>? Money { get; set; }
        public Money<FendaVan.WPFFrameworks.金额>? RebatedMoney { get; set; }
        public string Unit { get; set; }
        public string State { get; set; }
        public DateTime? LoadTime { get; set; }
    }

    /// <summary>
    /// Account bill side: details of approved or finished account bills that have a linker row with
    /// a non-null UniqueID. They are summed per SaleOutStore_ID, goods, batch and unit taken from
    /// the detail, plus the header's LoadTime.
    /// </summary>
    [DataForm.DFClass()]
    [MapToView]
    [LogicName("销售与出库差异_帐单_视图")]
    public class DiffOfSaleAndOut_AccountBill_View : DiffOfSaleAndOut_Union_View, ICreateView
    {

        /// <summary>
        /// 创建试图的SQL
        /// </summary>
        public  ISqlDom CreateView()
        {
            // These alias names reappear inside the raw column strings after Build, so the two
            // must stay equal.
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            JoinAlias accountBillDetail = new JoinAlias("accountBillDetail", typeof(AccountBill_Detail));
            JoinAlias _link1 = new JoinAlias("_link1", typeof(AccountBillSaleOutStoreLinker));

            var query = new DQueryDom(accountBillDetail);
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(accountBill), DQCondition.EQ(accountBill, "ID", accountBillDetail, "AccountBill_ID"));
            // Here the linker is matched by its ID against the account bill ID, while the two
            // out-store views match its UniqueID against the out-store ID.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_link1), DQCondition.EQ(accountBill, "ID", _link1, "ID"));
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(accountBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核), DQCondition.EQ(accountBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(_link1, "UniqueID")));
            // SaleOutStore_ID comes from the account bill detail, so these rows land under the
            // out-store bill each detail points to.
            query.GroupBy.Expressions.Add(DQExpression.Field(accountBillDetail, "SaleOutStore_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(accountBillDetail, "Goods_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(accountBillDetail, "BatchNo_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(accountBillDetail, "Unit"));
            query.GroupBy.Expressions.Add(DQExpression.Field(accountBill, "LoadTime"));

            // No columns were put on the query before Build; all fourteen come from the raw
            // expressions below, added in the same order in all three children. Every
            // non-aggregate column is one of the five grouped fields, which SQL Server requires
            // for a grouped select.
            SelectDom sdDbmsSqlServer = (SelectDom)query.Build(DbProviderType.SqlServer2000Provider, DbmsType.SqlServer2000);
            // Every child emits null here, so each one supplies the full column set the base class
            // declares.
            sdDbmsSqlServer.Columns.AddExpression("null", "OtherAccountingUnit_ID");
            sdDbmsSqlServer.Columns.AddExpression("accountBillDetail.BatchNo_ID", "BatchNo_ID");
            sdDbmsSqlServer.Columns.AddExpression("accountBillDetail.SaleOutStore_ID", "SaleOutStore_ID");
            sdDbmsSqlServer.Columns.AddExpression("accountBillDetail.Goods_ID", "Goods_ID");
            sdDbmsSqlServer.Columns.AddExpression("accountBillDetail.Unit", "Unit");
            sdDbmsSqlServer.Columns.AddExpression("sum(accountBillDetail.MainUnitNum)", "MainUnitNum");
            sdDbmsSqlServer.Columns.AddExpression("sum(accountBillDetail.UnitNum)", "UnitNum");
            sdDbmsSqlServer.Columns.AddExpression("sum(accountBillDetail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            // This is an unweighted average of detail prices: two details priced 10 and 20 give 15
            // whatever their quantities.
            sdDbmsSqlServer.Columns.AddExpression("avg(accountBillDetail.Price)", "Price");
            sdDbmsSqlServer.Columns.AddExpression("sum(accountBillDetail.Money)", "Money");
            sdDbmsSqlServer.Columns.AddExpression("sum(accountBillDetail.RebatedMoney)", "RebatedMoney");
            // The type id is written into the SQL as constant text, so every row of this view
            // carries the same BillType.
            sdDbmsSqlServer.Columns.AddExpression(DmoTypeIDAttribute.GetID(typeof(AccountBill)).ToString(), "BillType");
            sdDbmsSqlServer.Columns.AddExpression("'出库转帐单'", "State");
            sdDbmsSqlServer.Columns.AddExpression("accountBill.LoadTime", "LoadTime");

            return sdDbmsSqlServer;
        }
    }

    /// <summary>
    /// Out-store bills with no linker row: the left join keeps every approved or finished detail,
    /// and the IsNull test on the linker's ID keeps only those whose bill matched no linker
    /// UniqueID.
    /// </summary>
    [DataForm.DFClass()]
    [MapToView]
    [LogicName("销售与出库差异_未入帐出库单_视图")]
    public class DiffOfSaleAndOut_NoToAccountBill_View : DiffOfSaleAndOut_Union_View, ICreateView
    {
        /// <summary>
        /// 创建试图的SQL
        /// </summary>
        public  ISqlDom CreateView()
        {
            JoinAlias outStore2 = new JoinAlias("outStore2", typeof(SaleOutStore));
            JoinAlias outStoreDetail2 = new JoinAlias("outStoreDetail2", typeof(SaleOutStore_Detail));
            JoinAlias _link2 = new JoinAlias("_link2", typeof(AccountBillSaleOutStoreLinker));

            var query = new DQueryDom(outStoreDetail2);
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStore2), DQCondition.EQ(outStore2, "ID", outStoreDetail2, "SaleOutStore_ID"));
            // This must stay a left join, because an inner join would drop exactly the unmatched
            // rows this view selects.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(_link2), DQCondition.EQ(outStore2, "ID", _link2, "UniqueID"));
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(outStore2, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核), DQCondition.EQ(outStore2, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.IsNull(DQExpression.Field(_link2, "ID")));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail2, "SaleOutStore_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail2, "Goods_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail2, "BatchNo_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail2, "Unit"));
            // The grouping keys are the same five as in the account bill view, so rows from both
            // sides line up by out-store bill, goods, batch, unit and LoadTime.
            query.GroupBy.Expressions.Add(DQExpression.Field(outStore2, "LoadTime"));

            SelectDom sdDbmsSqlServer = (SelectDom)query.Build(DbProviderType.SqlServer2000Provider, DbmsType.SqlServer2000);
            sdDbmsSqlServer.Columns.AddExpression("null", "OtherAccountingUnit_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail2.BatchNo_ID", "BatchNo_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail2.SaleOutStore_ID", "SaleOutStore_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail2.Goods_ID", "Goods_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail2.Unit", "Unit");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail2.MainUnitNum)", "MainUnitNum");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail2.UnitNum)", "UnitNum");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail2.SecondaryUnit1Num)", "SecondaryUnit1Num");
            sdDbmsSqlServer.Columns.AddExpression("avg(outStoreDetail2.Price)", "Price");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail2.Money)", "Money");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail2.RebatedMoney)", "RebatedMoney");
            // This BillType equals the one in DiffOfSaleAndOut_SaleOutStore_View, so the State
            // literal on the next line is what separates the two.
            sdDbmsSqlServer.Columns.AddExpression(DmoTypeIDAttribute.GetID(typeof(SaleOutStore)).ToString(), "BillType");
            sdDbmsSqlServer.Columns.AddExpression("'未入帐出库'", "State");
            sdDbmsSqlServer.Columns.AddExpression("outStore2.LoadTime", "LoadTime");

            return sdDbmsSqlServer;
        }
    }

    /// <summary>
    /// Out-store bills that do have a linker row, matched through its UniqueID, summed with the
    /// same five keys and fourteen columns as the other two views.
    /// </summary>
    [DataForm.DFClass()]
    [MapToView]
    [LogicName("销售与出库差异_已入帐出库单_视图")]
    public class DiffOfSaleAndOut_SaleOutStore_View : DiffOfSaleAndOut_Union_View, ICreateView
    {
        /// <summary>
        /// 创建试图的SQL
        /// </summary>
        public  ISqlDom CreateView()
        {
            JoinAlias outStore3 = new JoinAlias("outStore3", typeof(SaleOutStore));
            JoinAlias outStoreDetail3 = new JoinAlias("outStoreDetail3", typeof(SaleOutStore_Detail));
            JoinAlias _link3 = new JoinAlias("_link3", typeof(AccountBillSaleOutStoreLinker));

            var query = new DQueryDom(outStoreDetail3);
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStore3), DQCondition.EQ(outStore3, "ID", outStoreDetail3, "SaleOutStore_ID"));
            // The inner join keeps only details whose out-store bill has a linker row. The
            // unmatched view covers the complementary case with a left join and an IsNull test.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_link3), DQCondition.EQ(outStore3, "ID", _link3, "UniqueID"));
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(outStore3, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核), DQCondition.EQ(outStore3, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(_link3, "ID")));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail3, "SaleOutStore_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail3, "Goods_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail3, "BatchNo_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStoreDetail3, "Unit"));
            query.GroupBy.Expressions.Add(DQExpression.Field(outStore3, "LoadTime"));

            // The raw strings below name outStoreDetail3 and outStore3, so they must match the
            // alias names declared at the top of this method.
            SelectDom sdDbmsSqlServer = (SelectDom)query.Build(DbProviderType.SqlServer2000Provider, DbmsType.SqlServer2000);
            sdDbmsSqlServer.Columns.AddExpression("null", "OtherAccountingUnit_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail3.BatchNo_ID", "BatchNo_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail3.SaleOutStore_ID", "SaleOutStore_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail3.Goods_ID", "Goods_ID");
            sdDbmsSqlServer.Columns.AddExpression("outStoreDetail3.Unit", "Unit");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail3.MainUnitNum)", "MainUnitNum");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail3.UnitNum)", "UnitNum");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail3.SecondaryUnit1Num)", "SecondaryUnit1Num");
            sdDbmsSqlServer.Columns.AddExpression("avg(outStoreDetail3.Price)", "Price");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail3.Money)", "Money");
            sdDbmsSqlServer.Columns.AddExpression("sum(outStoreDetail3.RebatedMoney)", "RebatedMoney");
            sdDbmsSqlServer.Columns.AddExpression(DmoTypeIDAttribute.GetID(typeof(SaleOutStore)).ToString(), "BillType");
            // This State literal marks rows whose out-store bill has a linker row, as opposed to
            // '未入帐出库' from the unmatched view.
            sdDbmsSqlServer.Columns.AddExpression("'已入帐出库'", "State");
            sdDbmsSqlServer.Columns.AddExpression("outStore3.LoadTime", "LoadTime");

            return sdDbmsSqlServer;
        }
    }
}
