/*
 * Builds a read-only SQL Server view with one row for each pre-order detail line. Each row carries
 * fields from its parent bill, its goods and goods catalogs, its buyer, department and staff, and
 * quantities from three helper views. CreateView starts from the detail table and adds left joins
 * in dependency order. It then builds the query into a SelectDom and appends the select columns.
 * Each column's alias matches a property declared after the method, and the properties hold one
 * result row. Table references inside the column strings use the JoinAlias names, so the alias
 * names and those strings must be changed together.
 */
using System;

using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks;
using FendaVan.Sale;

using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;


namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// The class serves both as the row type of the view and, through ICreateView, as the source of
    /// that view's SQL.
    /// </summary>
    [Forks.EnterpriseServices.DomainObjects2.MapToView]
    [DFClass]
    [LogicName("销售预报_存货明细_视图")]
    public class BigBuyerPreOrder_Detail_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Returns the SQL for the view: a joined query rooted at the detail table, plus literal
        /// column expressions added after Build, some of which compute differences or products in
        /// SQL.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            #region Make table alias

            // The first argument of each JoinAlias is the table name used later in the column
            // strings. Renaming "BigBuyerPreOrder_Detail" here would break every
            // "BigBuyerPreOrder_Detail.xxx" expression below.
            var Detail_Alias = new JoinAlias("BigBuyerPreOrder_Detail", typeof(BigBuyerPreOrder_Detail));
            var Master_Alias = new JoinAlias("BigBuyerPreOrder", typeof(BigBuyerPreOrder));
            var Goods_Alias = new JoinAlias("Goods", typeof(Goods));
            var GoodsClass_Alias = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // Catalog33 and Catalog34 are both of type Catalog. The distinct alias names let the
            // same table be joined twice, once through Goods.Catalog33_ID and once through
            // Goods.Catalog34_ID.
            var Catalog33_Alias = new JoinAlias("Catalog33", typeof(Catalog));
            var Catalog34_Alias = new JoinAlias("Catalog34", typeof(Catalog));
            var AccountingUnit_Alias = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            // These three aliases point at view types rather than tables. Their names
            // (ProduceAssign_Detail1, OrderNum, OutStoreNum) are the prefixes used in the quantity
            // columns near the end of the method.
            var ProduceAssign_Alias = new JoinAlias("ProduceAssign_Detail1", typeof(ProduceAssign_MainUnitNum_View));
            var Order_Alias = new JoinAlias("OrderNum", typeof(BigBuyerPreOrder_OrderNum_View));
            var OutStore_Alias = new JoinAlias("OutStoreNum", typeof(BigBuyerPreOrder_OutStoreNum_View));
            var Buyer_Alias = new JoinAlias("Buyer", typeof(Buyer));
            var Zone_Alias = new JoinAlias("Zone", typeof(Zone));
            var BuyerClass_Alias = new JoinAlias("BuyerClass", typeof(BuyerClass));
            var Dept_Alias = new JoinAlias("Dept", typeof(Dept));
            var Staff_Alias = new JoinAlias("Staff", typeof(Staff));


            #endregion

            #region Make queryDom

            // Rooting the query at the detail alias makes each detail line the driving row.
            // Everything else is joined onto it.
            var query = new DQueryDom(Detail_Alias);

            // Every join is a left join, so a detail line still appears when a related record is
            // missing. The columns from that missing source then come back as null.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Goods_Alias), DQCondition.EQ(Detail_Alias, "Goods_ID", Goods_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(AccountingUnit_Alias), DQCondition.EQ(Detail_Alias, "AccountingUnit_ID", AccountingUnit_Alias, "ID"));
            // GoodsClass, Catalog33 and Catalog34 join through columns of Goods. SQL Server needs
            // a table to appear earlier in the FROM clause before its columns can be used in a
            // later ON condition, so these joins follow the Goods join.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(GoodsClass_Alias), DQCondition.EQ(Goods_Alias, "GoodsClass_ID", GoodsClass_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog33_Alias), DQCondition.EQ(Goods_Alias, "Catalog33_ID", Catalog33_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Catalog34_Alias), DQCondition.EQ(Goods_Alias, "Catalog34_ID", Catalog34_Alias, "ID"));
            // The master bill joins on the detail's BigBuyerPreOrder_ID. Buyer, Dept and Staff
            // hang off the master, and Zone and BuyerClass hang off Buyer, which fixes the order
            // of the next five joins.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Master_Alias), DQCondition.EQ(Detail_Alias, "BigBuyerPreOrder_ID", Master_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Buyer_Alias), DQCondition.EQ(Master_Alias, "Buyer_ID", Buyer_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Zone_Alias), DQCondition.EQ(Buyer_Alias, "Zone_ID", Zone_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass_Alias), DQCondition.EQ(Buyer_Alias, "BuyerClass_ID", BuyerClass_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Dept_Alias), DQCondition.EQ(Master_Alias, "Dept_ID", Dept_Alias, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Staff_Alias), DQCondition.EQ(Master_Alias, "Staff_ID", Staff_Alias, "ID"));
            // The produce-assign view matches on both the bill ID and Goods_ID, not on the detail
            // ID. If two detail lines in one bill share the same goods, say detail 1 and detail 2
            // both with goods 7, both lines pick up the same produce-assign figure.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(ProduceAssign_Alias), DQCondition.And(DQCondition.EQ(Detail_Alias, "BigBuyerPreOrder_ID", ProduceAssign_Alias, "BigBuyerPreOrder_ID"),
                                                                                                        DQCondition.EQ(Detail_Alias, "Goods_ID", ProduceAssign_Alias, "Goods_ID")));
            // The order and out-store views are keyed by the detail line's own ID, so their
            // figures belong to this specific line rather than to a bill-and-goods pair.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(Order_Alias), DQCondition.EQ(Detail_Alias, "ID", Order_Alias, "BigBuyerPreOrder_Detail_ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(OutStore_Alias), DQCondition.EQ(Detail_Alias, "ID", OutStore_Alias, "BigBuyerPreOrder_Detail_ID"));

            // Joins must all be added before this call, because Build turns the DQueryDom into a
            // SQL Server SelectDom. The cast assumes Build returns a SelectDom.
            var select = (SelectDom)query.Build(DbProviderType.DbProviderFactories, DbmsType.MsSqlServer);

            #endregion

            // "BigBuyerPreOrder" here is the master alias, so the bill's own ID is exposed as
            // BillID. The detail's ID is exposed separately as BigBuyerPreOrder_Detail_ID.
            select.Columns.AddExpression("BigBuyerPreOrder.ID", "BillID");


            select.Columns.AddExpression("BigBuyerPreOrder.BillState", "BillState");
            select.Columns.AddExpression("BigBuyerPreOrder.BuyerOrder_ID", "BuyerOrder_ID");
            select.Columns.AddExpression("BigBuyerPreOrder.Contract_ID", "Contract_ID");
            select.Columns.AddExpression("BigBuyerPreOrder.BeginDate", "BeginDate");
            select.Columns.AddExpression("BigBuyerPreOrder.EndDate", "EndDate");
            select.Columns.AddExpression("BigBuyerPreOrder.TakeGoods_Type", "TakeGoods_Type");

            // Department columns come from the master bill's Dept_ID. The eight TreeDeep columns
            // pass straight through to the matching properties at the end of the class.
            select.Columns.AddExpression("Dept.ID", "Dept_ID");
            select.Columns.AddExpression("Dept.Name", "Dept_Name");
            select.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Zone and BuyerClass are reached through the buyer of the master bill, so they
            // describe the customer, not the detail line.
            select.Columns.AddExpression("Zone.ID", "Zone_ID");
            select.Columns.AddExpression("Zone.Name", "Zone_Name");
            select.Columns.AddExpression("Zone.Depth", "Zone_Depth");
            select.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            select.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            select.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            select.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            select.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            select.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            select.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            select.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            select.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            select.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            select.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            select.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            select.Columns.AddExpression("Staff.ID", "Staff_ID");
            select.Columns.AddExpression("Staff.Name", "Staff_Name");


            // Buyer columns come from the master bill's Buyer_ID. Buyer_Organization_ID is read
            // directly from the Buyer row.
            select.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            select.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            select.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            select.Columns.AddExpression("Buyer.Spell", "Buyer_Spell");
            select.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");



            select.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            select.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            select.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            select.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            select.Columns.AddExpression("Goods.ID", "Goods_ID");
            select.Columns.AddExpression("Goods.Code", "Goods_Code");
            select.Columns.AddExpression("Goods.Name", "Goods_Name");
            select.Columns.AddExpression("Goods.Spell", "Goods_Spell");
            select.Columns.AddExpression("Goods.Type", "Goods_Type");
            select.Columns.AddExpression("Goods.StatisticUnit", "Goods_StatisticUnit");
            // Computed in SQL as the goods ratio times the detail's main-unit quantity, for
            // example ratio 0.5 × 40 = 20. This expression has no IsNull, so the result is null if
            // either operand is null.
            select.Columns.AddExpression("Goods.StatisticUnitRatio * BigBuyerPreOrder_Detail.MainUnitNum", "StatisticUnitNum");
            select.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            select.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");

            select.Columns.AddExpression("BigBuyerPreOrder_Detail.IsPresent", "IsPresent");
            // The detail's own Unit column is exposed under the Goods_ prefix as Goods_Unit, next
            // to the Goods.MainUnit and SecondaryUnit1 columns read from the goods record.
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.Unit", "Goods_Unit");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.ID", "BigBuyerPreOrder_Detail_ID");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.MainUnitNum", "MainUnitNum");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.UnitNum", "UnitNum");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.Price", "Price");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.Money", "Money");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.Rebate", "Rebate");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.RebatedMoney", "RebatedMoney");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.LoadTime", "LoadTime");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.ArriveTime", "ArriveTime");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.BasePrice", "BasePrice");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.SaleOfferPrice", "SaleOfferPrice");
            // Both prices are wrapped in IsNull before subtracting. Offer 12.5 and base 10 give
            // 2.5. A missing base price gives 12.5, and both missing give 0 rather than null.
            select.Columns.AddExpression("IsNull(BigBuyerPreOrder_Detail.SaleOfferPrice,0)-isnull(BigBuyerPreOrder_Detail.BasePrice, 0)", "DifferPrice");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.ShareExpense", "ShareExpense");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.AlreadyConvert2OrderUnitNum", "AlreadyConvert2OrderUnitNum");
            // Quote-unit quantity still to convert into orders, for example UnitNum 100 − already
            // converted 30 = 70. Nulls count as 0, and the result goes negative if the converted
            // amount exceeds UnitNum.
            select.Columns.AddExpression("IsNull(BigBuyerPreOrder_Detail.UnitNum,0) - isnull(BigBuyerPreOrder_Detail.AlreadyConvert2OrderUnitNum, 0)", "NotConvert2OrderUnitNum");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.AlreadyConvert2ProduceAssignNum", "AlreadyConvert2ProduceAssignNum");
            // Uses MainUnitNum rather than UnitNum, so the produce side is counted in main units
            // while the order side above uses quote units. For example, MainUnitNum 50 with
            // nothing converted (null) gives 50.
            select.Columns.AddExpression("IsNull(BigBuyerPreOrder_Detail.MainUnitNum,0) - isnull(BigBuyerPreOrder_Detail.AlreadyConvert2ProduceAssignNum, 0)", "NotConvert2ProduceAssignNum");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.TechnicalDescribe", "TechnicalDescribe");
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.PriceCheck", "PriceCheck");
            // The detail's Remark is exposed as DetailRemark.
            select.Columns.AddExpression("BigBuyerPreOrder_Detail.Remark", "DetailRemark");

            select.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            select.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");

            select.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            select.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            select.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            select.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            select.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            select.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            select.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            select.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            select.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            select.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            select.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            select.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            select.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            select.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            select.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            select.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            select.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            select.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            select.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            select.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            select.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            select.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // The order quantities have no IsNull and come back null when the order view has no
            // row for this detail. The produce-assign quantity is wrapped in IsNull, so a missing
            // match gives 0.
            select.Columns.AddExpression("OrderNum.UnitNum", "Order_Detail_UnitNum");
            select.Columns.AddExpression("OrderNum.SecondaryUnit1Num", "Order_Detail_SecondaryUnit1Num");
            select.Columns.AddExpression("IsNull(produceAssign_Detail1.MainUnitNum,0)", "ProduceAssign_Detail_MainUnitNum");

            // Out-store figures also have no IsNull, so all four are null for a detail line with
            // no matching out-store row.
            select.Columns.AddExpression("OutStoreNum.UnitNum", "SaleOutStore_Detail_UnitNum");
            select.Columns.AddExpression("OutStoreNum.SecondaryUnit1Num", "SaleOutStore_Detail_SecondaryUnit1Num");
            select.Columns.AddExpression("OutStoreNum.Price", "SaleOutStore_Detail_Price");
            select.Columns.AddExpression("OutStoreNum.Money", "SaleOutStore_Detail_Money");
           
            // The built SelectDom, with its appended columns, is returned as the ISqlDom
            // describing the view.
            return select;
        }

        /// <summary>
        /// Filled from the detail's ID column. This is the key the order and out-store views are
        /// joined on.
        /// </summary>
        [DFPrompt("销售预报明细ID")]
        [LogicName("销售预报明细ID")]
        public long? BigBuyerPreOrder_Detail_ID { get; set; }


        /// <summary>
        /// Read straight from the detail's PriceCheck column.
        /// </summary>
        [LogicName("价格审批")]
        public string PriceCheck { get; set; }

        /// <summary>
        /// Filled from OutStoreNum.UnitNum. It is null when no out-store row matches this detail
        /// ID.
        /// </summary>
        [LogicName("出库报价数量")]
        public Money<decimal >? SaleOutStore_Detail_UnitNum
        {
            get;
            set;
        }

        [LogicName("出库辅单位数量")]
        public Money<decimal >? SaleOutStore_Detail_SecondaryUnit1Num
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from OutStoreNum.Price, the price on the out-store side rather than the detail's
        /// own Price.
        /// </summary>
        [LogicName("出库价格")]
        public Money<decimal >? SaleOutStore_Detail_Price
        {
            get;
            set;
        }

        /// <summary>
        /// Typed with 金额 like Money and RebatedMoney further down, rather than decimal like the
        /// other out-store fields. Its value comes from OutStoreNum.Money.
        /// </summary>
        [LogicName("出库金额")]
        public Money<金额 >? SaleOutStore_Detail_Money
        {
            get;
            set;
        }


        /// <summary>
        /// Its column is wrapped in IsNull in CreateView, so rows from this view carry 0 rather
        /// than null when there is no produce-assign match.
        /// </summary>
        [LogicName("生产任务单数量")]
        public Money<decimal >? ProduceAssign_Detail_MainUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// Both order quantities come from the OrderNum view and stay null when it has no row for
        /// the detail.
        /// </summary>
        [LogicName("订单辅单位数量")]
        public Money<decimal >? Order_Detail_SecondaryUnit1Num
        {
            get;
            set;
        }

        [LogicName("订单报价数量")]
        public Money<decimal >? Order_Detail_UnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// Derived in SQL as MainUnitNum minus AlreadyConvert2ProduceAssignNum, with nulls treated
        /// as 0. It is not a stored column of the detail.
        /// </summary>
        [LogicName("待转生产数量")]
        public Money<decimal >? NotConvert2ProduceAssignNum
        {
            get;
            set;
        }

        /// <summary>
        /// Read directly from the detail. It is the subtrahend of NotConvert2ProduceAssignNum.
        /// </summary>
        [DFPrompt("已转生产数量")]
        [LogicName("已转生产数量")]
        public Money<decimal >? AlreadyConvert2ProduceAssignNum
        {
            get;
            set;
        }

        /// <summary>
        /// Derived in SQL as UnitNum minus AlreadyConvert2OrderUnitNum, with nulls treated as 0.
        /// </summary>
        [LogicName("待转订单报价数量")]
        public Money<decimal >? NotConvert2OrderUnitNum
        {
            get;
            set;
        }

        [LogicName("已转订单报价数量")]
        public Money<decimal >? AlreadyConvert2OrderUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// BasePrice and SaleOfferPrice come straight from the detail and feed the DifferPrice
        /// expression.
        /// </summary>
        [DFPrompt("销售底价")]
        [LogicName("销售底价")]
        public Money<decimal >? BasePrice { get; set; }

        [LogicName("销售报价")]
        [DFPrompt("销售报价")]
        public Money<decimal >? SaleOfferPrice { get; set; }

        /// <summary>
        /// Derived as SaleOfferPrice − BasePrice with nulls as 0, so it is 0 rather than null when
        /// both prices are missing.
        /// </summary>
        [LogicName("报价底价差")]
        [DFPrompt("报价底价差")]
        public Money<decimal >? DifferPrice { get; set; }
        /// <summary>
        /// Filled from the detail's ShareExpense column.
        /// </summary>
        [LogicName("运费单价")]
        [DFPrompt("运费单价")]
        public Money<decimal >? ShareExpense { get; set; }

        /// <summary>
        /// Comes from the master bill, so every detail line of one bill shows the same value.
        /// </summary>
        [LogicName("提货方式")]
        public NamedValue<FendaVan.Sale.NamedValueTemplate.提货方式>? TakeGoods_Type { get; set; }

        [LogicName("备注")]
        public string DetailRemark { get; set; }

        /// <summary>
        /// Reached through Goods.Catalog33_ID, so it reflects the goods record, not a field of the
        /// detail line.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌ID")]
        public long? Catalog33_ID { get; set; }

        public string Catalog33_Spell { get; set; }

        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// Reached through Goods.Catalog34_ID, the second join of the Catalog table.
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线ID")]
        public long? Catalog34_ID { get; set; }
        
        public string Catalog34_Spell { get; set; }

        [DFPrompt("产品线")]
        [LogicName("产品线名称")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// Comes from the detail's AccountingUnit_ID through a left join. The DFNotEmpty attribute
        /// marks it as required.
        /// </summary>
        [DFPrompt("预报出库单位")]
        [LogicName("出库单位ID")]
        [DFNotEmpty]
        public long? AccountingUnit_ID
        {
            get;
            set;
        }

        /// <summary>
        /// The accounting unit's name from the same join as AccountingUnit_ID.
        /// </summary>
        [DFNotEmpty]
        [DFPrompt("预报出库单位")]
        [LogicName("出库单位ID")]
        public string AccountingUnit_Name
        {
            get;
            set;
        }

        /// <summary>
        /// BeginDate and EndDate are read from the master bill, not the detail.
        /// </summary>
        [DFPrompt("开始日期")]
        [LogicName("预报开始日期")]
        public DateTime BeginDate { get; set; }

        [DFPrompt("结束日期")]
        [LogicName("预报结束日期")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// LoadTime and ArriveTime are per-detail columns, so lines of one bill can differ.
        /// </summary>
        [LogicName("出库时间")]
        [DFPrompt("发货时间")]
        public DateTime LoadTime { get; set; }

        [LogicName("到货时间")]
        public DateTime ArriveTime { get; set; }

        /// <summary>
        /// Contract_ID comes from the master bill row.
        /// </summary>
        [DFPrompt("合同号")]
        [LogicName("销售合同ID")]
        public long? Contract_ID { get; set; }

        /// <summary>
        /// Holds the master bill's ID, aliased from BigBuyerPreOrder.ID.
        /// </summary>
        [LogicName("销售预报号")]
        [DFPrompt("销售预报号")]
        public long? BillID { get; set; }

        [LogicName("订单申请时间")]
        public DateTime? OrderApplyTime { get; set; }

        [LogicName("订单申请时间的日期")]
        public string DayOfOrderApplyTime { get; set; }

        [LogicName("订单申请时间的月份")]
        public string MonthOfOrderApplyTime { get; set; }

        /// <summary>
        /// Read from the master bill's BillState column.
        /// </summary>
        [LogicName("预报状态")]
        public NamedValue<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> BillState
        {
            get;
            set;
        }

        /// <summary>
        /// A string, unlike the long IDs around it. Its value comes from the master bill.
        /// </summary>
        [DFPrompt("客户订单号")]
        [LogicName("客户订单ID")]
        public string BuyerOrder_ID { get; set; }

        [LogicName("到货时间的日期")]
        public string DayOfArriveTime { get; set; }

        [LogicName("到货时间的月份")]
        public string MonthOfArriveTime { get; set; }

        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID
        {
            get;
            set;
        }

        [LogicName("销售部门")]
        public string Dept_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Declared through Join and ReferenceTo attributes that pair Dept_ID with Dept's ID and
        /// name Dept's Organization_ID. No column for it is added in CreateView.
        /// </summary>
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// Zone_ID is the buyer's zone, reached through Buyer.Zone_ID.
        /// </summary>
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }

        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// BuyerClass_ID is the buyer's class, reached through Buyer.BuyerClass_ID.
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// Staff comes from the master bill's Staff_ID.
        /// </summary>
        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public long? Staff_ID
        {
            get;
            set;
        }

        [LogicName("销售人员")]
        public string Staff_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Like Dept_Organization_ID, described by Join and ReferenceTo attributes on Staff_ID
        /// rather than by a column in CreateView.
        /// </summary>
        [Join("Staff_ID", "ID"), ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// The ${...} placeholder in the prompt and logic name is kept as written. The ID comes
        /// from the master bill's Buyer_ID.
        /// </summary>
        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }

        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        public string Buyer_Spell { get; set; }

        /// <summary>
        /// Unlike the Dept and Staff organization fields, this one is filled by a plain column,
        /// Buyer.Organization_ID.
        /// </summary>
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Goods class is reached through Goods.GoodsClass_ID, so it is null when the goods or its
        /// class is missing.
        /// </summary>
        [DFPrompt("存货分类")]
        [LogicName("存货分类ID")]
        public long? GoodsClass_ID
        {
            get;
            set;
        }

        [LogicName("存货分类")]
        public string GoodsClass_Name
        {
            get;
            set;
        }

        public string Goods_Spell { get; set; }

        /// <summary>
        /// Goods_ID is the goods ID as seen through the Goods join.
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }
        /// <summary>
        /// Read from the detail's IsPresent column.
        /// </summary>
        [LogicName("赠品")]
        public bool? IsPresent { get; set; }
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        [LogicName("规格")]
        public string Goods_Type { get; set; }

        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }

        /// <summary>
        /// Basis of both StatisticUnitNum and NotConvert2ProduceAssignNum.
        /// </summary>
        [LogicName("主单位数量")]
        public Money<decimal >? MainUnitNum { get; set; }

        [LogicName("报价单位")]
        public string Goods_Unit { get; set; }

        [LogicName("统计单位")]
        public string Goods_StatisticUnit { get; set; }

        /// <summary>
        /// The product of Goods.StatisticUnitRatio and MainUnitNum computed in SQL. It is null if
        /// either operand is null.
        /// </summary>
        [LogicName("统计数量")]
        public Money<decimal >? StatisticUnitNum { get; set; }

        /// <summary>
        /// Basis of NotConvert2OrderUnitNum.
        /// </summary>
        [LogicName("预报报价数量")]
        public Money<decimal >? UnitNum { get; set; }

        [LogicName("预报辅数量")]
        public Money<decimal >? SecondaryUnit1Num { get; set; }

        [LogicName("价格")]
        public Money<decimal >? Price { get; set; }

        /// <summary>
        /// Money and RebatedMoney are typed with 金额 and read directly from the detail, with no
        /// recomputation here.
        /// </summary>
        [LogicName("金额")]
        public Money<FendaVan.WPFFrameworks.金额>? Money { get; set; }

        /// <summary>
        /// Read from the detail as stored. The view does not derive it from Money and RebatedMoney.
        /// </summary>
        [LogicName("折扣")]
        public Money<decimal >? Rebate { get; set; }

        [LogicName("折扣后金额")]
        public Money<FendaVan.WPFFrameworks.金额>? RebatedMoney { get; set; }


        [LogicName("工艺描述")]
        public string TechnicalDescribe { get; set; }


        #region From BO View

        /// <summary>
        /// The TreeDeep fields in this region are filled one-to-one from the TreeDeep1ID to
        /// TreeDeep8ID columns selected in CreateView.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        public long? Dept_TreeDeep2ID { get; set; }

        public long? Dept_TreeDeep3ID { get; set; }
        public long? Dept_TreeDeep4ID { get; set; }
        public long? Dept_TreeDeep5ID { get; set; }

        public long? Dept_TreeDeep6ID { get; set; }

        public long? Dept_TreeDeep7ID { get; set; }
        public long? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// Goods class levels come through the Goods join.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }

        public long? GoodsClass_TreeDeep2ID { get; set; }
        public long? GoodsClass_TreeDeep3ID { get; set; }
        public long? GoodsClass_TreeDeep4ID { get; set; }

        public long? GoodsClass_TreeDeep5ID { get; set; }
        public long? GoodsClass_TreeDeep6ID { get; set; }
        public long? GoodsClass_TreeDeep7ID { get; set; }
        public long? GoodsClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Buyer class levels come through the buyer of the master bill.
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }
        public long? BuyerClass_TreeDeep2ID { get; set; }
        public long? BuyerClass_TreeDeep3ID { get; set; }
        public long? BuyerClass_TreeDeep4ID { get; set; }
        public long? BuyerClass_TreeDeep5ID { get; set; }
        public long? BuyerClass_TreeDeep6ID { get; set; }
        public long? BuyerClass_TreeDeep7ID { get; set; }
        public long? BuyerClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Zone levels come through the buyer of the master bill.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }

        /// <summary>
        /// Catalog33 levels, from the first of the two Catalog joins.
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }
        public long? Catalog33_TreeDeep2ID { get; set; }
        public long? Catalog33_TreeDeep3ID { get; set; }
        public long? Catalog33_TreeDeep4ID { get; set; }
        public long? Catalog33_TreeDeep5ID { get; set; }
        public long? Catalog33_TreeDeep6ID { get; set; }
        public long? Catalog33_TreeDeep7ID { get; set; }
        public long? Catalog33_TreeDeep8ID { get; set; }

        /// <summary>
        /// Catalog34 levels, from the second Catalog join.
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }
        public long? Catalog34_TreeDeep2ID { get; set; }
        public long? Catalog34_TreeDeep3ID { get; set; }
        public long? Catalog34_TreeDeep4ID { get; set; }
        public long? Catalog34_TreeDeep5ID { get; set; }
        public long? Catalog34_TreeDeep6ID { get; set; }
        public long? Catalog34_TreeDeep7ID { get; set; }
        public long? Catalog34_TreeDeep8ID { get; set; }

        #endregion
    }
}
