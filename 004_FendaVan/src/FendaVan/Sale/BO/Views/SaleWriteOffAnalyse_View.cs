/*
 * Builds a reporting view of sales bill detail lines. Each row shows how much of the line has been
 * written off, the credit due date and days overdue, tax-exclusive amounts, floor-price amounts,
 * and the names of up to eight ancestor levels for department, zone, customer class, goods class
 * and two catalogs. CreateView assembles the query: it roots a DQueryDom at the bill detail table,
 * left-joins the related tables and keeps only bills in two states. It then builds a SQL Server
 * select and appends every output column as raw SQL text. Each plain property carries the name of
 * one column alias from that select; the properties marked with JoinAttribute and ReferenceTo have
 * no column and name a field of another type, reached through one of the ID properties. The raw
 * column text refers to tables by the alias strings given to JoinAlias, so those strings and that
 * text must change together.
 */
namespace FendaVan.Sale.BO.Views
{
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using WPFFrameworks = FendaVan.WPFFrameworks;

    /// <summary>
    /// A view class: it is marked MapToView and implements ICreateView, so its rows are described
    /// by the select that CreateView returns rather than by a table of its own. The class keeps no
    /// state beyond one backing field or auto-property per output value, and it has no logic
    /// outside CreateView.
    /// </summary>
    [DFClass, MapToView, LogicName("销售核销分析_视图")]
    public class SaleWriteOffAnalyse_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Backing fields for the date-derived text columns. DayOf*, MonthOf*, WeekOf* and YearOf*
        /// hold strings, not dates, because the SQL converts the dates to ISO text before they
        /// reach this class.
        /// </summary>
        private string mDayOfEntryTime;
        private string mWeekOfEntryTime;
        private string mMonthOfEntryTime;
        /// <summary>
        /// Backs YearOfEntryTime despite the different spelling; keep the getter and setter
        /// pointing at this field if either is renamed.
        /// </summary>
        private string mYearOfEntryTimer;
        /// <summary>
        /// Raw date values of the bill; they are nullable because every join in the view is a LEFT
        /// JOIN and the bill columns themselves may be empty.
        /// </summary>
        private System.Nullable<System.DateTime> mCreateDate;
        private string mDayOfCreateDate;
        private string mMonthOfCreateDate;
        private System.Nullable<System.DateTime> mOrderTime;
        private string mDayOfOrderTime;
        private string mMonthOfOrderTime;
        private System.Nullable<System.DateTime> mArriveTime;
        private string mDayOfArriveTime;
        private string mMonthOfArriveTime;
        private System.Nullable<System.DateTime> mEntryTime;
        private System.Nullable<System.DateTime> mLoadTime;
        private string mDayOfLoadTime;
        private string mMonthOfLoadTime;
        private System.Nullable<System.DateTime> mReckonAccounts_Time;
        /// <summary>
        /// Key fields are Nullable&lt;long&gt;: a detail row whose bill, goods, buyer or other
        /// lookup row is missing still appears in the view, with NULL in that key.
        /// </summary>
        private System.Nullable<long> mAccountBill_ID;
        private System.Nullable<long> mContract_ID;
        private System.Nullable<long> mOrder_ID;
        /// <summary>
        /// Enumerated values wrapped in NamedValue over a template type; the SQL columns that fill
        /// them are the bill's OrderType and the detail's SaleOutStoreType.
        /// </summary>
        private System.Nullable<Forks.Utils.NamedValue<NamedValueTemplate.订单类型>> mOrderType;
        private System.Nullable<long> mSaleOutStore_ID;
        private System.Nullable<Forks.Utils.NamedValue<NamedValueTemplate.出库单类型>> mSaleOutStoreType;
        private System.Nullable<long> mAccountingUnit_ID;
        private System.Nullable<long> mStore_ID;
        /// <summary>
        /// Money fields use two kinds of Money: Money&lt;decimal&gt; for unit prices, rates and
        /// quantities, and Money&lt;WPFFrameworks.金额&gt; for line amounts such as Money,
        /// RebatedMoney and AlreadyCanceledMoney.
        /// </summary>
        private System.Nullable<Forks.Utils.Money<decimal>> mSaleOfferPrice;
        private System.Nullable<Forks.Utils.Money<decimal>> mBasePrice_Price;
        private System.Nullable<long> mDept_ID;
        private System.Nullable<long> mZone_ID;
        private System.Nullable<long> mStaff_ID;
        private System.Nullable<long> mBuyerClass_ID;
        private System.Nullable<long> mGoodsClass_ID;
        private string mBuyerOrder_ID;
        private string mBuyerReceiptBillNo;
        private System.Nullable<long> mBuyer_ID;
        private System.Nullable<long> mHeadOffice_ID;
        private System.Nullable<long> mStaff_ID2;
        private System.Nullable<long> mStaff_ID3;
        private System.Nullable<long> mCar_ID;
        private string mDriverTel;
        private System.Nullable<long> mGoods_ID;
        private System.Nullable<long> mCatalog33_ID;
        private System.Nullable<Forks.Utils.Money<WPFFrameworks.金额>> mAlreadyCanceledMoney;
        private System.Nullable<Forks.Utils.Money<decimal>> mShareExpense;
        private System.Nullable<Forks.Utils.Money<WPFFrameworks.金额>> mBasePrice_Money;
        private System.Nullable<Forks.Utils.Money<decimal>> mNotInclude_TaxPrice;
        private System.Nullable<Forks.Utils.Money<WPFFrameworks.金额>> mNotInclude_TaxMoney;
        private System.Nullable<Forks.Utils.Money<decimal>> mSecondaryUnit1Num;
        private System.Nullable<Forks.Utils.Money<decimal>> mPrice;
        private System.Nullable<Forks.Utils.Money<WPFFrameworks.金额>> mMoney;
        private System.Nullable<Forks.Utils.Money<decimal>> mRebate;
        private System.Nullable<Forks.Utils.Money<WPFFrameworks.金额>> mRebatedMoney;
        /// <summary>
        /// Whole-day count produced by the SQL datediff in CreateView; it is negative while the
        /// credit period has not yet run out.
        /// </summary>
        private System.Nullable<int> mExpirationDays;
        private System.Nullable<System.DateTime> mExpirationDate;
        private string mTechnicalDescribe;
        private string mRemark;
        private string mBillRemark;
        private System.Nullable<long> mCatalog34_ID;
        /// <summary>
        /// One ID and one name field per ancestor level, eight levels for each of the six
        /// hierarchies (department, goods class, buyer class, zone and the two catalogs). Level N
        /// of each group is filled from the TreeDeepNID column of the item and from the Name of the
        /// row that ID points at.
        /// </summary>
        private System.Nullable<long> mDept_TreeDeep1ID;
        private System.Nullable<long> mDept_TreeDeep2ID;
        private System.Nullable<long> mDept_TreeDeep3ID;
        private System.Nullable<long> mDept_TreeDeep4ID;
        private System.Nullable<long> mDept_TreeDeep5ID;
        private System.Nullable<long> mDept_TreeDeep6ID;
        private System.Nullable<long> mDept_TreeDeep7ID;
        private System.Nullable<long> mDept_TreeDeep8ID;
        private string mDept_TreeDeep1Name;
        private string mDept_TreeDeep2Name;
        private string mDept_TreeDeep3Name;
        private string mDept_TreeDeep4Name;
        private string mDept_TreeDeep5Name;
        private string mDept_TreeDeep6Name;
        private string mDept_TreeDeep7Name;
        private string mDept_TreeDeep8Name;
        private System.Nullable<long> mGoodsClass_TreeDeep1ID;
        private System.Nullable<long> mGoodsClass_TreeDeep2ID;
        private System.Nullable<long> mGoodsClass_TreeDeep3ID;
        private System.Nullable<long> mGoodsClass_TreeDeep4ID;
        private System.Nullable<long> mGoodsClass_TreeDeep5ID;
        private System.Nullable<long> mGoodsClass_TreeDeep6ID;
        private System.Nullable<long> mGoodsClass_TreeDeep7ID;
        private System.Nullable<long> mGoodsClass_TreeDeep8ID;
        private string mGoodsClass_TreeDeep1Name;
        private string mGoodsClass_TreeDeep2Name;
        private string mGoodsClass_TreeDeep3Name;
        private string mGoodsClass_TreeDeep4Name;
        private string mGoodsClass_TreeDeep5Name;
        private string mGoodsClass_TreeDeep6Name;
        private string mGoodsClass_TreeDeep7Name;
        private string mGoodsClass_TreeDeep8Name;
        private System.Nullable<long> mBuyerClass_TreeDeep1ID;
        private System.Nullable<long> mBuyerClass_TreeDeep2ID;
        private System.Nullable<long> mBuyerClass_TreeDeep3ID;
        private System.Nullable<long> mBuyerClass_TreeDeep4ID;
        private System.Nullable<long> mBuyerClass_TreeDeep5ID;
        private System.Nullable<long> mBuyerClass_TreeDeep6ID;
        private System.Nullable<long> mBuyerClass_TreeDeep7ID;
        private System.Nullable<long> mBuyerClass_TreeDeep8ID;
        private string mBuyerClass_TreeDeep1Name;
        private string mBuyerClass_TreeDeep2Name;
        private string mBuyerClass_TreeDeep3Name;
        private string mBuyerClass_TreeDeep4Name;
        private string mBuyerClass_TreeDeep5Name;
        private string mBuyerClass_TreeDeep6Name;
        private string mBuyerClass_TreeDeep7Name;
        private string mBuyerClass_TreeDeep8Name;
        private System.Nullable<long> mZone_TreeDeep1ID;
        private System.Nullable<long> mZone_TreeDeep2ID;
        private System.Nullable<long> mZone_TreeDeep3ID;
        private System.Nullable<long> mZone_TreeDeep4ID;
        private System.Nullable<long> mZone_TreeDeep5ID;
        private System.Nullable<long> mZone_TreeDeep6ID;
        private System.Nullable<long> mZone_TreeDeep7ID;
        private System.Nullable<long> mZone_TreeDeep8ID;
        private string mZone_TreeDeep1Name;
        private string mZone_TreeDeep2Name;
        private string mZone_TreeDeep3Name;
        private string mZone_TreeDeep4Name;
        private string mZone_TreeDeep5Name;
        private string mZone_TreeDeep6Name;
        private string mZone_TreeDeep7Name;
        private string mZone_TreeDeep8Name;
        private System.Nullable<long> mCatalog33_TreeDeep1ID;
        private System.Nullable<long> mCatalog33_TreeDeep2ID;
        private System.Nullable<long> mCatalog33_TreeDeep3ID;
        private System.Nullable<long> mCatalog33_TreeDeep4ID;
        private System.Nullable<long> mCatalog33_TreeDeep5ID;
        private System.Nullable<long> mCatalog33_TreeDeep6ID;
        private System.Nullable<long> mCatalog33_TreeDeep7ID;
        private System.Nullable<long> mCatalog33_TreeDeep8ID;
        private string mCatalog33_TreeDeep1Name;
        private string mCatalog33_TreeDeep2Name;
        private string mCatalog33_TreeDeep3Name;
        private string mCatalog33_TreeDeep4Name;
        private string mCatalog33_TreeDeep5Name;
        private string mCatalog33_TreeDeep6Name;
        private string mCatalog33_TreeDeep7Name;
        private string mCatalog33_TreeDeep8Name;
        private System.Nullable<long> mCatalog34_TreeDeep1ID;
        private System.Nullable<long> mCatalog34_TreeDeep2ID;
        private System.Nullable<long> mCatalog34_TreeDeep3ID;
        private System.Nullable<long> mCatalog34_TreeDeep4ID;
        private System.Nullable<long> mCatalog34_TreeDeep5ID;
        private System.Nullable<long> mCatalog34_TreeDeep6ID;
        private System.Nullable<long> mCatalog34_TreeDeep7ID;
        private System.Nullable<long> mCatalog34_TreeDeep8ID;
        private string mCatalog34_TreeDeep1Name;
        private string mCatalog34_TreeDeep2Name;
        private string mCatalog34_TreeDeep3Name;
        private string mCatalog34_TreeDeep4Name;
        private string mCatalog34_TreeDeep5Name;
        private string mCatalog34_TreeDeep6Name;
        private string mCatalog34_TreeDeep7Name;
        private string mCatalog34_TreeDeep8Name;
        /// <summary>
        /// Fields behind the reference properties near the end of the class; CreateView adds no
        /// column for any of these names.
        /// </summary>
        private string mAccountingUnit_Name;
        private System.Nullable<long> mAccountingUnit_Organization_ID;
        private string mStore_Code;
        private string mStore_Name;
        private System.Nullable<long> mStore_Organization_ID;
        private string mDept_Name;
        private string mZone_Name;
        private string mStaff_Name;
        private string mBuyerClass_Name;
        private string mGoodsClass_Name;
        private string mStaff_Name2;
        private string mStaff_Name3;
        private string mCar_Name;
        private string mGoods_Code;
        private string mGoods_Name;
        private string mGoods_SecondaryUnit1;
        private string mGoods_Type;
        private string mCatalog33_Spell;
        private string mCatalog33_Name;
        private string mCatalog34_Spell;
        private string mCatalog34_Name;

        #region ICreateView 成员

        /// <summary>
        /// Returns the detail entity type, the same type the query root alias uses in CreateView.
        /// It is protected and virtual, so a subclass may return another type.
        /// </summary>
        protected virtual System.Type UnionType
        {
            get { return typeof(AccountBill_Detail); }
        }

        /// <summary>
        /// Produces the view's select in four stages. It declares one JoinAlias per table
        /// occurrence, then adds LEFT JOINs to the detail root, then adds the bill-state filter,
        /// and finally builds SQL and appends every output column as an expression. Columns are
        /// added after Build, so they are plain SQL text and are not checked against the entity
        /// types; a wrong alias or field name fails only when SQL Server runs the query.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The string passed to each JoinAlias is the table alias in the generated SQL. The raw
            // expressions added after Build use these strings, such as AccountBill_Detail,
            // AccountBill, cancelAccount_goodsDetail, creditPolicy, basePrice, Car and Goods.
            JoinAlias ls_001_销售帐单明细视图 = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));

            JoinAlias ls_001_销售帐单 = new JoinAlias("AccountBill", typeof(AccountBill));

            // Joined on the bill ID and then used as the bridge from a bill to its write-off
            // record, which is where the last write-off time comes from.
            JoinAlias ls_001_帐单核销时间视图 = new JoinAlias("cancelDateView", typeof(AccountBill_CancelDateView));

            JoinAlias ls_001_往来客户 = new JoinAlias("HeadOffice", typeof(HeadOffice));

            // Per-detail-line totals of what has already been written off; it supplies
            // AlreadyCanceledMoney and AlreadyCanceledUnitNum and drives the State expression.
            JoinAlias ls_001_单据已核销数量视图 = new JoinAlias("cancelAccount_goodsDetail", typeof(CancelAccount_AlreadyCanceledMoney_GoodsDetail_View));

            JoinAlias ls_001_核销帐单 = new JoinAlias("cancelAccount", typeof(CancelAccount));

            // The goods row supplies TaxRate for the tax-exclusive columns and is the parent of
            // the goods class and both catalog chains.
            JoinAlias ls_001_存货 = new JoinAlias("Goods", typeof(Goods));

            // Nine aliases over one table: the unsuffixed alias is the goods item's own class, and
            // aliases with suffixes 1 to 8 are the ancestors at tree levels 1 to 8. Distinct alias
            // strings are required because SQL cannot join one table name several times.
            JoinAlias ls_001_存货分类 = new JoinAlias("GoodsClass", typeof(GoodsClass));

            JoinAlias ls_002_存货分类 = new JoinAlias("GoodsClass1", typeof(GoodsClass));

            JoinAlias ls_003_存货分类 = new JoinAlias("GoodsClass2", typeof(GoodsClass));

            JoinAlias ls_004_存货分类 = new JoinAlias("GoodsClass3", typeof(GoodsClass));

            JoinAlias ls_005_存货分类 = new JoinAlias("GoodsClass4", typeof(GoodsClass));

            JoinAlias ls_006_存货分类 = new JoinAlias("GoodsClass5", typeof(GoodsClass));

            JoinAlias ls_007_存货分类 = new JoinAlias("GoodsClass6", typeof(GoodsClass));

            JoinAlias ls_008_存货分类 = new JoinAlias("GoodsClass7", typeof(GoodsClass));

            JoinAlias ls_009_存货分类 = new JoinAlias("GoodsClass8", typeof(GoodsClass));

            // Catalog33 follows the same pattern as the goods class: the unsuffixed alias is the
            // item's catalog entry and Catalog331 to Catalog338 are its ancestors at levels 1 to
            // 8.
            JoinAlias ls_001_存货品牌 = new JoinAlias("Catalog33", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_002_存货品牌 = new JoinAlias("Catalog331", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_003_存货品牌 = new JoinAlias("Catalog332", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_004_存货品牌 = new JoinAlias("Catalog333", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_005_存货品牌 = new JoinAlias("Catalog334", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_006_存货品牌 = new JoinAlias("Catalog335", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_007_存货品牌 = new JoinAlias("Catalog336", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_008_存货品牌 = new JoinAlias("Catalog337", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_009_存货品牌 = new JoinAlias("Catalog338", typeof(WPFFrameworks.Catalog));

            // Catalog34 aliases mirror Catalog33 with suffixes 341 to 348. Both hierarchies use
            // WPFFrameworks.Catalog, so only the alias string tells them apart in the SQL.
            JoinAlias ls_001_产品线 = new JoinAlias("Catalog34", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_002_产品线 = new JoinAlias("Catalog341", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_003_产品线 = new JoinAlias("Catalog342", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_004_产品线 = new JoinAlias("Catalog343", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_005_产品线 = new JoinAlias("Catalog344", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_006_产品线 = new JoinAlias("Catalog345", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_007_产品线 = new JoinAlias("Catalog346", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_008_产品线 = new JoinAlias("Catalog347", typeof(WPFFrameworks.Catalog));

            JoinAlias ls_009_产品线 = new JoinAlias("Catalog348", typeof(WPFFrameworks.Catalog));

            // The buyer is reached through the bill's Buyer_ID; the zone and buyer-class chains
            // hang off the buyer, not off the bill.
            JoinAlias ls_001_客户 = new JoinAlias("Buyer", typeof(Buyer));

            // Zone aliases: Zone is the buyer's zone and Zone1 to Zone8 are its ancestors at
            // levels 1 to 8.
            JoinAlias ls_001_地区 = new JoinAlias("Zone", typeof(Zone));

            JoinAlias ls_002_地区 = new JoinAlias("Zone1", typeof(Zone));

            JoinAlias ls_003_地区 = new JoinAlias("Zone2", typeof(Zone));

            JoinAlias ls_004_地区 = new JoinAlias("Zone3", typeof(Zone));

            JoinAlias ls_005_地区 = new JoinAlias("Zone4", typeof(Zone));

            JoinAlias ls_006_地区 = new JoinAlias("Zone5", typeof(Zone));

            JoinAlias ls_007_地区 = new JoinAlias("Zone6", typeof(Zone));

            JoinAlias ls_008_地区 = new JoinAlias("Zone7", typeof(Zone));

            JoinAlias ls_009_地区 = new JoinAlias("Zone8", typeof(Zone));

            // BuyerClass aliases: the buyer's class and its eight ancestor levels, named
            // BuyerClass1 to BuyerClass8 in the SQL.
            JoinAlias ls_001_客户分类 = new JoinAlias("BuyerClass", typeof(BuyerClass));

            JoinAlias ls_002_客户分类 = new JoinAlias("BuyerClass1", typeof(BuyerClass));

            JoinAlias ls_003_客户分类 = new JoinAlias("BuyerClass2", typeof(BuyerClass));

            JoinAlias ls_004_客户分类 = new JoinAlias("BuyerClass3", typeof(BuyerClass));

            JoinAlias ls_005_客户分类 = new JoinAlias("BuyerClass4", typeof(BuyerClass));

            JoinAlias ls_006_客户分类 = new JoinAlias("BuyerClass5", typeof(BuyerClass));

            JoinAlias ls_007_客户分类 = new JoinAlias("BuyerClass6", typeof(BuyerClass));

            JoinAlias ls_008_客户分类 = new JoinAlias("BuyerClass7", typeof(BuyerClass));

            JoinAlias ls_009_客户分类 = new JoinAlias("BuyerClass8", typeof(BuyerClass));

            // Department aliases: the bill's department plus Dept1 to Dept8 for its ancestor
            // levels.
            JoinAlias ls_001_部门 = new JoinAlias("Dept", typeof(WPFFrameworks.Dept));

            JoinAlias ls_002_部门 = new JoinAlias("Dept1", typeof(WPFFrameworks.Dept));

            JoinAlias ls_003_部门 = new JoinAlias("Dept2", typeof(WPFFrameworks.Dept));

            JoinAlias ls_004_部门 = new JoinAlias("Dept3", typeof(WPFFrameworks.Dept));

            JoinAlias ls_005_部门 = new JoinAlias("Dept4", typeof(WPFFrameworks.Dept));

            JoinAlias ls_006_部门 = new JoinAlias("Dept5", typeof(WPFFrameworks.Dept));

            JoinAlias ls_007_部门 = new JoinAlias("Dept6", typeof(WPFFrameworks.Dept));

            JoinAlias ls_008_部门 = new JoinAlias("Dept7", typeof(WPFFrameworks.Dept));

            JoinAlias ls_009_部门 = new JoinAlias("Dept8", typeof(WPFFrameworks.Dept));

            // The car is matched through the detail line's Car_ID, and it supplies DriverTel.
            JoinAlias ls_001_车辆 = new JoinAlias("Car", typeof(Car));

            // The credit policy supplies CreditDays and CreditMoney, and its CreditDays drive the
            // due-date and overdue-days expressions.
            JoinAlias ls_001_销售信用政策 = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));

            // The floor-price detail is matched on two keys at once; see the join below.
            JoinAlias ls_001_销售底价视图 = new JoinAlias("basePrice", typeof(BasePrice_Detail));

            // The detail table is the FROM root, so each row of the view is one bill detail line,
            // and every other table is attached to it by a LEFT JOIN.
            DQueryDom dom = new DQueryDom(ls_001_销售帐单明细视图);

            // The joins are added in dependency order. A join's condition may name only aliases
            // already in the FROM list, so the bill must come before the head office, credit
            // policy, cancel-date view, buyer and department that hang off it, and each tree's
            // base row must come before its eight ancestor joins.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_销售帐单), DQCondition.EQ(ls_001_销售帐单明细视图, "AccountBill_ID", ls_001_销售帐单, "ID"));

            // Matched on the detail line's own ID. A detail line with nothing written off finds no
            // row here, so the view's columns from this table are NULL, and the State expression
            // treats that NULL as 0.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_单据已核销数量视图), DQCondition.EQ(ls_001_销售帐单明细视图, "ID", ls_001_单据已核销数量视图, "AccountBill_Detail_ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_往来客户), DQCondition.EQ(ls_001_销售帐单, "HeadOffice_ID", ls_001_往来客户, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_销售信用政策), DQCondition.EQ(ls_001_销售帐单, "SaleCreditPolicy_ID", ls_001_销售信用政策, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_帐单核销时间视图), DQCondition.EQ(ls_001_销售帐单, "ID", ls_001_帐单核销时间视图, "AccountBill_ID"));

            // Chained through the cancel-date view rather than the bill, so this join must stay
            // after the cancel-date view join; without a cancel-date row the write-off time is
            // NULL.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_核销帐单), DQCondition.EQ(ls_001_帐单核销时间视图, "CancelAccount_ID", ls_001_核销帐单, "ID"));

            // Matched on the detail's Car_ID, not on any car column of the bill.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_车辆), DQCondition.EQ(ls_001_销售帐单明细视图, "Car_ID", ls_001_车辆, "ID"));

            // Both BasePrice_ID and Goods_ID must match. The floor-price table holds one price per
            // goods item within a price list, so matching on the list alone could return several
            // rows and repeat the detail line once per goods item in that list.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_销售底价视图), DQCondition.And(
                                                                                    DQCondition.EQ(ls_001_销售帐单明细视图, "BasePrice_ID", ls_001_销售底价视图, "BasePrice_ID"),
                                                                                    DQCondition.EQ(ls_001_销售帐单明细视图, "Goods_ID", ls_001_销售底价视图, "Goods_ID"))
                                                                                    );

            // A detail line with a Goods_ID that matches no goods row keeps its place, but
            // TaxRate, the goods class chain and both catalog chains are all NULL for it.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_存货), DQCondition.EQ(ls_001_销售帐单明细视图, "Goods_ID", ls_001_存货, "ID"));

            // The item's own class, matched through the goods row's GoodsClass_ID.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_存货分类), DQCondition.EQ(ls_001_存货, "GoodsClass_ID", ls_001_存货分类, "ID"));

            // Each ancestor join reads TreeDeepNID from the item's own class row and matches it to
            // the ID of the Nth alias, so no recursion is needed. Where a level's TreeDeepNID is
            // NULL, that level's alias finds no row and its name column is NULL.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_002_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep1ID", ls_002_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_003_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep2ID", ls_003_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_004_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep3ID", ls_004_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_005_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep4ID", ls_005_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_006_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep5ID", ls_006_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_007_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep6ID", ls_007_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_008_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep7ID", ls_008_存货分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_009_存货分类), DQCondition.EQ(ls_001_存货分类, "TreeDeep8ID", ls_009_存货分类, "ID"));

            // Same level-by-level pattern as the goods class, starting from the goods row's
            // Catalog33_ID.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_存货品牌), DQCondition.EQ(ls_001_存货, "Catalog33_ID", ls_001_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_002_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep1ID", ls_002_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_003_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep2ID", ls_003_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_004_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep3ID", ls_004_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_005_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep4ID", ls_005_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_006_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep5ID", ls_006_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_007_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep6ID", ls_007_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_008_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep7ID", ls_008_存货品牌, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_009_存货品牌), DQCondition.EQ(ls_001_存货品牌, "TreeDeep8ID", ls_009_存货品牌, "ID"));

            // Same pattern again, starting from the goods row's Catalog34_ID.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_产品线), DQCondition.EQ(ls_001_存货, "Catalog34_ID", ls_001_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_002_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep1ID", ls_002_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_003_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep2ID", ls_003_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_004_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep3ID", ls_004_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_005_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep4ID", ls_005_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_006_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep5ID", ls_006_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_007_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep6ID", ls_007_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_008_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep7ID", ls_008_产品线, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_009_产品线), DQCondition.EQ(ls_001_产品线, "TreeDeep8ID", ls_009_产品线, "ID"));

            // The buyer comes from the bill, so every detail line of one bill shows the same
            // buyer, zone and buyer class.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_客户), DQCondition.EQ(ls_001_销售帐单, "Buyer_ID", ls_001_客户, "ID"));

            // The zone depends on the buyer join above; a bill with no matching buyer gets NULL
            // for the zone and all its levels.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_地区), DQCondition.EQ(ls_001_客户, "Zone_ID", ls_001_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_002_地区), DQCondition.EQ(ls_001_地区, "TreeDeep1ID", ls_002_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_003_地区), DQCondition.EQ(ls_001_地区, "TreeDeep2ID", ls_003_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_004_地区), DQCondition.EQ(ls_001_地区, "TreeDeep3ID", ls_004_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_005_地区), DQCondition.EQ(ls_001_地区, "TreeDeep4ID", ls_005_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_006_地区), DQCondition.EQ(ls_001_地区, "TreeDeep5ID", ls_006_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_007_地区), DQCondition.EQ(ls_001_地区, "TreeDeep6ID", ls_007_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_008_地区), DQCondition.EQ(ls_001_地区, "TreeDeep7ID", ls_008_地区, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_009_地区), DQCondition.EQ(ls_001_地区, "TreeDeep8ID", ls_009_地区, "ID"));

            // The buyer class also depends on the buyer join, the same way as the zone.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_客户分类), DQCondition.EQ(ls_001_客户, "BuyerClass_ID", ls_001_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_002_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep1ID", ls_002_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_003_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep2ID", ls_003_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_004_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep3ID", ls_004_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_005_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep4ID", ls_005_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_006_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep5ID", ls_006_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_007_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep6ID", ls_007_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_008_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep7ID", ls_008_客户分类, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_009_客户分类), DQCondition.EQ(ls_001_客户分类, "TreeDeep8ID", ls_009_客户分类, "ID"));

            // The department comes from the bill's Dept_ID, and its eight ancestor joins follow.
            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_001_部门), DQCondition.EQ(ls_001_销售帐单, "Dept_ID", ls_001_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_002_部门), DQCondition.EQ(ls_001_部门, "TreeDeep1ID", ls_002_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_003_部门), DQCondition.EQ(ls_001_部门, "TreeDeep2ID", ls_003_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_004_部门), DQCondition.EQ(ls_001_部门, "TreeDeep3ID", ls_004_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_005_部门), DQCondition.EQ(ls_001_部门, "TreeDeep4ID", ls_005_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_006_部门), DQCondition.EQ(ls_001_部门, "TreeDeep5ID", ls_006_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_007_部门), DQCondition.EQ(ls_001_部门, "TreeDeep6ID", ls_007_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_008_部门), DQCondition.EQ(ls_001_部门, "TreeDeep7ID", ls_008_部门, "ID"));

            dom.From.AddJoin(JoinType.LEFT_JOIN, new DQDmoSource(ls_009_部门), DQCondition.EQ(ls_001_部门, "TreeDeep8ID", ls_009_部门, "ID"));

            ((DQGroupCondition)dom.Where).Conditions.Add(

                DQCondition.Or(
                    DQCondition.EQ(ls_001_销售帐单, "BillState", WPFFrameworks.NameValueTemplate.单据状态.已审核),
                    DQCondition.EQ(ls_001_销售帐单, "BillState", WPFFrameworks.NameValueTemplate.单据状态.已完毕)
                ));

            // Build runs after the bill-state filter above has been added, so the select only sees
            // bills whose BillState is one of the two listed values; rows whose bill is missing
            // fail that filter as well, since a NULL BillState matches neither value. The cast
            // relies on Build returning a SelectDom for this provider, and from here on every
            // column is added as raw SQL Server text.
            SelectDom selectDom = ((SelectDom)dom.Build(DbProviderType.Sql2005Provider, DbmsType.MsSQL));

            // State is 0 when nothing has been written off (a NULL or zero AlreadyCanceledMoney),
            // 2 when the write-off covers the whole discounted amount, and 1 otherwise. For
            // example, with RebatedMoney 100: canceled 0 gives 0, canceled 40 gives 1, and
            // canceled 100 or 120 gives 2. A NULL RebatedMoney counts as 0, so any nonzero
            // write-off then gives 2.
            selectDom.Columns.AddExpression(

                @"Case When IsNull(cancelAccount_goodsDetail.AlreadyCanceledMoney,0) = 0 then 0 
                  when IsNull(AccountBill_Detail.RebatedMoney,0) <= IsNull(cancelAccount_goodsDetail.AlreadyCanceledMoney,0) then 2 
                  else 1 end", "State");

            // Write-off time of the record reached through the cancel-date view; it feeds
            // ReckonAccounts_Time.
            selectDom.Columns.AddExpression("cancelAccount.CancelAccount_Time", "ReckonAccounts_Time");

            selectDom.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");

            selectDom.Columns.AddExpression("AccountBill.Contract_ID", "Contract_ID");

            selectDom.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");

            // The bill state is selected as a column, but the class has no BillState property to
            // receive it.
            selectDom.Columns.AddExpression("AccountBill.BillState", "BillState");

            selectDom.Columns.AddExpression("AccountBill.SystemSign_ID", "SystemSign_ID");

            selectDom.Columns.AddExpression("AccountBill.OrderTime", "OrderTime");

            // The bill's Summary is published under the alias BillRemark; Remark below is the
            // detail line's own remark.
            selectDom.Columns.AddExpression("AccountBill.Summary", "BillRemark");

            selectDom.Columns.AddExpression("AccountBill.CreateDate", "CreateDate");

            selectDom.Columns.AddExpression("AccountBill.ArriveTime", "ArriveTime");

            selectDom.Columns.AddExpression("AccountBill.EntryTime", "EntryTime");

            selectDom.Columns.AddExpression("AccountBill.Order_ID", "Order_ID");

            // Order and its type come from the bill header; the outbound-store columns further
            // down come from the detail line instead.
            selectDom.Columns.AddExpression("AccountBill.OrderType", "OrderType");

            selectDom.Columns.AddExpression("AccountBill.Buyer_ID", "Buyer_ID");

            selectDom.Columns.AddExpression("AccountBill.BuyerOrder_ID", "BuyerOrder_ID");

            selectDom.Columns.AddExpression("accountBill.BuyerReceiptBillNo", "BuyerReceiptBillNo");

            selectDom.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");

            selectDom.Columns.AddExpression("AccountBill.Staff_ID", "Staff_ID");

            selectDom.Columns.AddExpression("AccountBill.Staff_ID2", "Staff_ID2");

            // Unit and UnitNum are the quoted unit and quantity; UnitNum also divides
            // NotInclude_TaxPrice and multiplies BasePrice_Money below.
            selectDom.Columns.AddExpression("AccountBill_Detail.Unit", "Unit");

            selectDom.Columns.AddExpression("AccountBill_Detail.UnitNum", "UnitNum");

            // Secondary-unit quantity taken straight from the detail line; the view does no unit
            // conversion.
            selectDom.Columns.AddExpression("AccountBill_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");

            selectDom.Columns.AddExpression("AccountBill_Detail.TechnicalDescribe", "TechnicalDescribe");

            selectDom.Columns.AddExpression("AccountBill_Detail.Remark", "Remark");

            // Price, Money, Rebate and RebatedMoney are copied from the detail line unchanged;
            // RebatedMoney is the amount the write-off and tax-exclusive columns are measured
            // against.
            selectDom.Columns.AddExpression("AccountBill_Detail.Price", "Price");

            selectDom.Columns.AddExpression("AccountBill_Detail.Money", "Money");

            selectDom.Columns.AddExpression("AccountBill_Detail.Rebate", "Rebate");

            selectDom.Columns.AddExpression("AccountBill_Detail.RebatedMoney", "RebatedMoney");

            // The outbound-store ID and type come from the detail line, so lines of one bill may
            // point at different outbound documents.
            selectDom.Columns.AddExpression("AccountBill_Detail.SaleOutStore_ID", "SaleOutStore_ID");

            selectDom.Columns.AddExpression("AccountBill_Detail.SaleOutStoreType", "SaleOutStoreType");

            // Net sale price and shared expense per unit, copied unchanged from the detail line.
            selectDom.Columns.AddExpression("AccountBill_Detail.SaleOfferPrice", "SaleOfferPrice");

            selectDom.Columns.AddExpression("AccountBill_Detail.ShareExpense", "ShareExpense");

            // Already written-off quantity and amount; both are NULL when the write-off view has
            // no row for the line.
            selectDom.Columns.AddExpression("cancelAccount_goodsDetail.AlreadyCanceledUnitNum", "AlreadyCanceledUnitNum");

            selectDom.Columns.AddExpression("cancelAccount_goodsDetail.AlreadyCanceledMoney", "AlreadyCanceledMoney");

            // Due date = entry time plus the policy's credit days. A NULL CreditDays counts as 0
            // days. A NULL EntryTime becomes 0, which SQL Server reads as its base datetime, so a
            // bill with no entry time gets a due date CreditDays after that base date rather than
            // NULL. Example: CreditDays 30 and entry on day D give D + 30.
            selectDom.Columns.AddExpression("dateadd(D,isnull(creditPolicy.CreditDays,0),isnull(AccountBill.EntryTime,0))", "ExpirationDate");

            // Days from the due date to the current server time: positive when overdue, zero on
            // the due day, negative before it. Example: due date D + 30 and today D + 45 give 15;
            // today D + 20 gives -10. The value changes with getdate(), so the same row reads
            // differently on different days.
            selectDom.Columns.AddExpression("datediff(D,dateadd(D,isnull(creditPolicy.CreditDays,0),isnull(AccountBill.EntryTime,0)),getdate())", "ExpirationDays");

            // Raw credit-policy values; both are NULL when the bill has no SaleCreditPolicy_ID or
            // the ID matches no policy.
            selectDom.Columns.AddExpression("creditPolicy.CreditDays", "CreditDays");

            selectDom.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");

            // Load time comes from the bill; the driver and car below come from the detail line.
            selectDom.Columns.AddExpression("AccountBill.LoadTime", "LoadTime");

            // Staff_ID3 is read from the detail line, whereas Staff_ID and Staff_ID2 above are
            // read from the bill header.
            selectDom.Columns.AddExpression("AccountBill_Detail.Staff_ID3", "Staff_ID3");

            selectDom.Columns.AddExpression("AccountBill_Detail.Car_ID", "Car_ID");

            selectDom.Columns.AddExpression("AccountBill_Detail.Store_ID", "Store_ID");

            // Taken from the car matched through the detail's Car_ID; it is NULL when the line has
            // no car.
            selectDom.Columns.AddExpression("Car.DriverTel", "DriverTel");

            // Convert style 23 renders the date as yyyy-mm-dd, and the nvarchar(10) length fits
            // exactly that, so the day column is the ISO date with the time dropped.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.OrderTime, 23))", "DayOfOrderTime");

            // Taking the first 7 characters of the yyyy-mm-dd text gives yyyy-mm, which groups
            // rows by calendar month and still sorts correctly as text.
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.OrderTime, 23),7)", "MonthOfOrderTime");

            // The same day and month pair as above, for the bill's CreateDate.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.CreateDate, 23))", "DayOfCreateDate");

            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.CreateDate, 23),7)", "MonthOfCreateDate");

            // The same day and month pair, for ArriveTime.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.ArriveTime, 23))", "DayOfArriveTime");

            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.ArriveTime, 23),7)", "MonthOfArriveTime");

            // Day, month and year texts of EntryTime; the year takes the first 4 characters of the
            // yyyy-mm-dd text.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.EntryTime, 23))", "DayOfEntryTime");

            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),7)", "MonthOfEntryTime");

            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),4)", "YearOfEntryTime");

            // Week range text "start～end" for the entry time. Adding @@DATEFIRST makes the day
            // number the same under any DATEFIRST setting: Monday is 1 through Saturday 6, and
            // Sunday is 7. Example: a Wednesday (3) gives start -2 days (Monday) and end +4 days
            // (Sunday). The column name is unqualified here, unlike the other expressions, so it
            // depends on only one joined table having an EntryTime column.
            selectDom.Columns.AddExpression("convert(nvarchar(10), dateadd(day,1-((datepart(weekday,entrytime)+@@datefirst-2)%7+1),entrytime),23)+'～'+convert(nvarchar(10),dateadd(day,7-((datepart(weekday,entrytime)+@@datefirst-2)%7+1),entrytime),23)", "WeekOfEntryTime");

            // The same day and month pair, for LoadTime.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.LoadTime, 23))", "DayOfLoadTime");

            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.LoadTime, 23),7)", "MonthOfLoadTime");

            // Tax-exclusive unit price = RebatedMoney / (1 + TaxRate/100) / UnitNum. Example:
            // RebatedMoney 113, TaxRate 13, UnitNum 10 gives 113 / 1.13 = 100, then 100 / 10 = 10.
            // A NULL or zero UnitNum yields 0 instead of a division error. A NULL TaxRate makes
            // the whole result NULL, because arithmetic with NULL yields NULL in SQL.
            selectDom.Columns.AddExpression(@" (case when IsNull(AccountBill_Detail.UnitNum, 0) = 0 then 0 
                                               else AccountBill_Detail.RebatedMoney / (1 + Goods.TaxRate/100)  / AccountBill_Detail.UnitNum end)", "NotInclude_TaxPrice");

            // Tax-exclusive line amount. When TaxRate is NULL the discounted amount is returned as
            // is; otherwise it is divided by 1 + TaxRate/100. Example: RebatedMoney 113 with
            // TaxRate 13 gives 100.
            selectDom.Columns.AddExpression(@" case when Goods.TaxRate is null then AccountBill_Detail.RebatedMoney 
                                               else AccountBill_Detail.RebatedMoney / (1 + Goods.TaxRate/100) end", "NotInclude_TaxMoney");

            // Floor price from the two-key join above; NULL when the line has no BasePrice_ID or
            // that list has no price for this goods item.
            selectDom.Columns.AddExpression("basePrice.Price", "BasePrice_Price");

            // Floor-price amount = floor price × quoted quantity. Example: price 8 and UnitNum 10
            // give 80. It is NULL when either operand is NULL.
            selectDom.Columns.AddExpression("basePrice.Price*AccountBill_Detail.UnitNum", "BasePrice_Money");

            // Dept_ID is read from the joined department row rather than the bill, so it is NULL
            // when the bill's Dept_ID matches no department.
            selectDom.Columns.AddExpression("Dept.ID", "Dept_ID");

            // Level names: DeptN.Name is the name of the ancestor whose ID is in Dept.TreeDeepNID.
            // Example: if TreeDeep2ID holds some ID X, Dept_TreeDeep2Name is the Name of
            // department X.
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");

            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");

            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");

            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");

            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");

            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");

            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");

            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

            // Level IDs are read from the department row itself, not from the ancestor aliases, so
            // they match the join keys used for the names above.
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");

            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Zone ID and level columns, built the same way as the department's but reached
            // through the buyer.
            selectDom.Columns.AddExpression("Zone.ID", "Zone_ID");

            selectDom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");

            selectDom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");

            selectDom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");

            selectDom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");

            selectDom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");

            selectDom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");

            selectDom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");

            selectDom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");

            selectDom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");

            selectDom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            // Buyer class ID and level columns, reached through the buyer like the zone.
            selectDom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");

            selectDom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");

            selectDom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");

            selectDom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");

            selectDom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");

            selectDom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");

            selectDom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");

            selectDom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");

            selectDom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");

            selectDom.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            // The buyer's own creation time, published as CreateTime; the bill's CreateDate is a
            // separate column.
            selectDom.Columns.AddExpression("Buyer.CreateTime", "CreateTime");

            // Goods class ID and level columns, reached through the goods row.
            selectDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");

            selectDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");

            selectDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");

            selectDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");

            selectDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");

            selectDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");

            selectDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");

            selectDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");

            selectDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");

            selectDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Goods_ID comes from the joined goods row, so it is NULL when the detail's Goods_ID
            // matches no goods item, even if the detail holds a value.
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");

            // Catalog33 ID and level columns; they are NULL for goods without a Catalog33_ID.
            selectDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");

            selectDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");

            selectDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");

            selectDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");

            selectDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");

            selectDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");

            selectDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");

            selectDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");

            selectDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");

            selectDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            // Catalog34 ID and level columns, built the same way as Catalog33.
            selectDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");

            selectDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");

            selectDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");

            selectDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");

            selectDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");

            selectDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");

            selectDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");

            selectDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");

            selectDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");

            selectDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // The returned select is the complete view definition, and its column aliases are the
            // names the properties of this class carry.
            return selectDom;
        }

        #endregion

        /// <summary>
        /// Holds the yyyy-mm-dd text of EntryTime produced by the DayOfEntryTime column.
        /// </summary>
        [LogicName("入帐时间的日期"),
        DFPrompt("每日")]
        public string DayOfEntryTime
        {
            get { return mDayOfEntryTime; }
            set { mDayOfEntryTime = value; }
        }

        /// <summary>
        /// Holds the "Monday～Sunday" date-range text built by the WeekOfEntryTime expression, so
        /// rows of the same week share one value.
        /// </summary>
        [LogicName("入帐时间的周区间"),
        DFPrompt("每周")]
        public string WeekOfEntryTime
        {
            get { return mWeekOfEntryTime; }
            set { mWeekOfEntryTime = value; }
        }

        /// <summary>
        /// Holds the yyyy-mm text of EntryTime.
        /// </summary>
        [DFPrompt("每月"),
        LogicName("入帐时间的月份")]
        public string MonthOfEntryTime
        {
            get { return mMonthOfEntryTime; }
            set { mMonthOfEntryTime = value; }
        }

        /// <summary>
        /// Holds the four-character year text of EntryTime; its backing field is mYearOfEntryTimer.
        /// </summary>
        [DFPrompt("每年"),
        LogicName("入帐时间的年份")]
        public string YearOfEntryTime
        {
            get { return mYearOfEntryTimer; }
            set { mYearOfEntryTimer = value; }
        }

        /// <summary>
        /// Creation time of the buyer record, from the Buyer.CreateTime column; it is not the
        /// bill's creation date.
        /// </summary>
        [LogicName("购货客户创建时间")]
        public System.Nullable<System.DateTime> CreateTime { get; set; }

        /// <summary>
        /// The bill's creation date; its day and month texts follow.
        /// </summary>
        [LogicName("创建时间")]
        public System.Nullable<System.DateTime> CreateDate
        {
            get { return mCreateDate; }
            set { mCreateDate = value; }
        }

        [LogicName("创建时间的日期")]
        public string DayOfCreateDate
        {
            get { return mDayOfCreateDate; }
            set { mDayOfCreateDate = value; }
        }

        [LogicName("创建时间的月份")]
        public string MonthOfCreateDate
        {
            get { return mMonthOfCreateDate; }
            set { mMonthOfCreateDate = value; }
        }

        /// <summary>
        /// The bill's order time; DayOfOrderTime and MonthOfOrderTime are text forms of it.
        /// </summary>
        [LogicName("订货时间")]
        public System.Nullable<System.DateTime> OrderTime
        {
            get { return mOrderTime; }
            set { mOrderTime = value; }
        }

        [LogicName("订货时间的日期")]
        public string DayOfOrderTime
        {
            get { return mDayOfOrderTime; }
            set { mDayOfOrderTime = value; }
        }

        [LogicName("订货时间的月份")]
        public string MonthOfOrderTime
        {
            get { return mMonthOfOrderTime; }
            set { mMonthOfOrderTime = value; }
        }

        [LogicName("到货时间")]
        public System.Nullable<System.DateTime> ArriveTime
        {
            get { return mArriveTime; }
            set { mArriveTime = value; }
        }

        [LogicName("到货时间的日期")]
        public string DayOfArriveTime
        {
            get { return mDayOfArriveTime; }
            set { mDayOfArriveTime = value; }
        }

        [LogicName("到货时间的月份")]
        public string MonthOfArriveTime
        {
            get { return mMonthOfArriveTime; }
            set { mMonthOfArriveTime = value; }
        }

        /// <summary>
        /// The bill's entry time, which is also the base of ExpirationDate and of the four
        /// EntryTime text columns.
        /// </summary>
        [LogicName("入帐时间")]
        public System.Nullable<System.DateTime> EntryTime
        {
            get { return mEntryTime; }
            set { mEntryTime = value; }
        }

        [LogicName("发货时间")]
        public System.Nullable<System.DateTime> LoadTime
        {
            get { return mLoadTime; }
            set { mLoadTime = value; }
        }

        [LogicName("发货时间的日期")]
        public string DayOfLoadTime
        {
            get { return mDayOfLoadTime; }
            set { mDayOfLoadTime = value; }
        }

        [LogicName("发货时间的月份")]
        public string MonthOfLoadTime
        {
            get { return mMonthOfLoadTime; }
            set { mMonthOfLoadTime = value; }
        }

        /// <summary>
        /// Write-off time fed from the cancelAccount.CancelAccount_Time column; it is NULL while
        /// the bill has no write-off record.
        /// </summary>
        [LogicName("末次核销时间")]
        public System.Nullable<System.DateTime> ReckonAccounts_Time
        {
            get { return mReckonAccounts_Time; }
            set { mReckonAccounts_Time = value; }
        }

        /// <summary>
        /// ID of the bill the detail line belongs to; detail lines of one bill share it.
        /// </summary>
        [LogicName("帐单号")]
        public System.Nullable<long> AccountBill_ID
        {
            get { return mAccountBill_ID; }
            set { mAccountBill_ID = value; }
        }

        [LogicName("合同号")]
        public System.Nullable<long> Contract_ID
        {
            get { return mContract_ID; }
            set { mContract_ID = value; }
        }

        /// <summary>
        /// Auto-property filled from the bill's SystemSign_ID column; the two properties below look
        /// up its name and organization through it.
        /// </summary>
        [LogicName("单据类型")]
        public System.Nullable<long> SystemSign_ID { get; set; }

        /// <summary>
        /// No column in CreateView has this name; its attributes name SystemSign's Name field,
        /// matched where SystemSign.ID equals this class's SystemSign_ID.
        /// </summary>
        [JoinAttribute("SystemSign_ID", "ID"),
        ReferenceTo(typeof(BO.SystemSign), "Name"),
        LogicName("单据类型")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// Resolved the same way as SystemSign_Name, from SystemSign's Organization_ID field.
        /// </summary>
        [JoinAttribute("SystemSign_ID", "ID"),
        ReferenceTo(typeof(BO.SystemSign), "Organization_ID"),
        LogicName("系统标识所属机构")]
        public System.Nullable<long> SystemSign_Organization_ID { get; set; }

        [LogicName("订单号")]
        public System.Nullable<long> Order_ID
        {
            get { return mOrder_ID; }
            set { mOrder_ID = value; }
        }

        /// <summary>
        /// Order type from the bill, held as a NamedValue over the order-type template.
        /// </summary>
        [LogicName("订单类型")]
        public System.Nullable<NamedValue<NamedValueTemplate.订单类型>> OrderType
        {
            get { return mOrderType; }
            set { mOrderType = value; }
        }

        [LogicName("出库单号")]
        public System.Nullable<long> SaleOutStore_ID
        {
            get { return mSaleOutStore_ID; }
            set { mSaleOutStore_ID = value; }
        }

        [LogicName("出库单类型")]
        public System.Nullable<NamedValue<NamedValueTemplate.出库单类型>> SaleOutStoreType
        {
            get { return mSaleOutStoreType; }
            set { mSaleOutStoreType = value; }
        }

        [LogicName("会计单位")]
        public System.Nullable<long> AccountingUnit_ID
        {
            get { return mAccountingUnit_ID; }
            set { mAccountingUnit_ID = value; }
        }

        [LogicName("仓库")]
        public System.Nullable<long> Store_ID
        {
            get { return mStore_ID; }
            set { mStore_ID = value; }
        }

        /// <summary>
        /// Net sale price copied from the detail line.
        /// </summary>
        [LogicName("销售净价")]
        public System.Nullable<Money<decimal>> SaleOfferPrice
        {
            get { return mSaleOfferPrice; }
            set { mSaleOfferPrice = value; }
        }

        /// <summary>
        /// Floor price from the two-key floor-price join; NULL when no price matched.
        /// </summary>
        [LogicName("销售底价")]
        public System.Nullable<Money<decimal>> BasePrice_Price
        {
            get { return mBasePrice_Price; }
            set { mBasePrice_Price = value; }
        }

        /// <summary>
        /// The department's own ID, and the key that Dept_Name and Dept_Organization_ID resolve
        /// through.
        /// </summary>
        [LogicName("销售部门")]
        public System.Nullable<long> Dept_ID
        {
            get { return mDept_ID; }
            set { mDept_ID = value; }
        }

        [LogicName("销售地区")]
        public System.Nullable<long> Zone_ID
        {
            get { return mZone_ID; }
            set { mZone_ID = value; }
        }

        [LogicName("销售人员")]
        public System.Nullable<long> Staff_ID
        {
            get { return mStaff_ID; }
            set { mStaff_ID = value; }
        }

        /// <summary>
        /// Holds the 0, 1 or 2 code computed by the State expression in CreateView. Unlike most
        /// properties here it is not nullable, and that expression never yields NULL.
        /// </summary>
        [LogicName("核销状态")]
        public NamedValue<NamedValueTemplate.核销状态> State { get; set; }

        [LogicName("客户分类")]
        public System.Nullable<long> BuyerClass_ID
        {
            get { return mBuyerClass_ID; }
            set { mBuyerClass_ID = value; }
        }

        [LogicName("存货分类")]
        public System.Nullable<long> GoodsClass_ID
        {
            get { return mGoodsClass_ID; }
            set { mGoodsClass_ID = value; }
        }

        [LogicName("客户订单号")]
        public string BuyerOrder_ID
        {
            get { return mBuyerOrder_ID; }
            set { mBuyerOrder_ID = value; }
        }

        [LogicName("客户验收单号")]
        public string BuyerReceiptBillNo
        {
            get { return mBuyerReceiptBillNo; }
            set { mBuyerReceiptBillNo = value; }
        }

        /// <summary>
        /// The buyer's ID, and the key for Buyer_Code, Buyer_Name and Buyer_Organization_ID further
        /// down.
        /// </summary>
        [LogicName("${购货客户}")]
        public System.Nullable<long> Buyer_ID
        {
            get { return mBuyer_ID; }
            set { mBuyer_ID = value; }
        }

        [LogicName("往来客户")]
        public System.Nullable<long> HeadOffice_ID
        {
            get { return mHeadOffice_ID; }
            set { mHeadOffice_ID = value; }
        }

        [LogicName("送货人员")]
        public System.Nullable<long> Staff_ID2
        {
            get { return mStaff_ID2; }
            set { mStaff_ID2 = value; }
        }

        /// <summary>
        /// Driver's staff ID from the detail line; Staff_Name3 resolves its name.
        /// </summary>
        [LogicName("司机ID")]
        public System.Nullable<long> Staff_ID3
        {
            get { return mStaff_ID3; }
            set { mStaff_ID3 = value; }
        }

        /// <summary>
        /// Car ID from the detail line; Car_Name resolves its name and DriverTel comes from the
        /// same car row.
        /// </summary>
        [LogicName("运输车辆ID")]
        public System.Nullable<long> Car_ID
        {
            get { return mCar_ID; }
            set { mCar_ID = value; }
        }

        [LogicName("车辆电话")]
        public string DriverTel
        {
            get { return mDriverTel; }
            set { mDriverTel = value; }
        }

        [LogicName("存货")]
        public System.Nullable<long> Goods_ID
        {
            get { return mGoods_ID; }
            set { mGoods_ID = value; }
        }

        [LogicName("存货品牌")]
        public System.Nullable<long> Catalog33_ID
        {
            get { return mCatalog33_ID; }
            set { mCatalog33_ID = value; }
        }

        /// <summary>
        /// Quantity already written off, from the write-off view.
        /// </summary>
        [LogicName("已核销报价数量")]
        public System.Nullable<Money<decimal>> AlreadyCanceledUnitNum { get; set; }

        /// <summary>
        /// Amount already written off; State compares it with RebatedMoney.
        /// </summary>
        [LogicName("已核销金额")]
        public System.Nullable<Money<WPFFrameworks.金额>> AlreadyCanceledMoney
        {
            get { return mAlreadyCanceledMoney; }
            set { mAlreadyCanceledMoney = value; }
        }

        /// <summary>
        /// Per-unit shared expense copied from the detail line.
        /// </summary>
        [DFPrompt("价内费用"),
        LogicName("运费单价")]
        public System.Nullable<Money<decimal>> ShareExpense
        {
            get { return mShareExpense; }
            set { mShareExpense = value; }
        }

        /// <summary>
        /// Floor price × quoted quantity, as computed in SQL.
        /// </summary>
        [LogicName("底价金额")]
        public System.Nullable<Money<WPFFrameworks.金额>> BasePrice_Money
        {
            get { return mBasePrice_Money; }
            set { mBasePrice_Money = value; }
        }

        /// <summary>
        /// Tax-exclusive unit price; 0 when UnitNum is NULL or zero.
        /// </summary>
        [LogicName("不含税单价")]
        public System.Nullable<Money<decimal>> NotInclude_TaxPrice
        {
            get { return mNotInclude_TaxPrice; }
            set { mNotInclude_TaxPrice = value; }
        }

        /// <summary>
        /// Tax-exclusive amount; it equals RebatedMoney when the goods item has no tax rate.
        /// </summary>
        [LogicName("不含税金额")]
        public System.Nullable<Money<WPFFrameworks.金额>> NotInclude_TaxMoney
        {
            get { return mNotInclude_TaxMoney; }
            set { mNotInclude_TaxMoney = value; }
        }

        [LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// Quoted quantity, typed as Money&lt;decimal&gt; like the other quantities in this class.
        /// </summary>
        [LogicName("报价数量")]
        public System.Nullable<Money<decimal>> UnitNum { get; set; }

        [LogicName("辅单位数量")]
        public System.Nullable<Money<decimal>> SecondaryUnit1Num
        {
            get { return mSecondaryUnit1Num; }
            set { mSecondaryUnit1Num = value; }
        }

        [LogicName("价格")]
        public System.Nullable<Money<decimal>> Price
        {
            get { return mPrice; }
            set { mPrice = value; }
        }

        [LogicName("金额")]
        public System.Nullable<Money<WPFFrameworks.金额>> Money
        {
            get { return mMoney; }
            set { mMoney = value; }
        }

        [LogicName("折扣")]
        public System.Nullable<Money<decimal>> Rebate
        {
            get { return mRebate; }
            set { mRebate = value; }
        }

        /// <summary>
        /// Discounted line amount, the base for the write-off state and both tax-exclusive columns.
        /// </summary>
        [LogicName("折扣后金额")]
        public System.Nullable<Money<WPFFrameworks.金额>> RebatedMoney
        {
            get { return mRebatedMoney; }
            set { mRebatedMoney = value; }
        }

        /// <summary>
        /// Whole days past the due date as of query time; negative before the due date.
        /// </summary>
        [LogicName("超期天数")]
        public System.Nullable<int> ExpirationDays
        {
            get { return mExpirationDays; }
            set { mExpirationDays = value; }
        }

        /// <summary>
        /// Entry time plus the credit days; see CreateView for what happens when either is NULL.
        /// </summary>
        [LogicName("到期日期")]
        public System.Nullable<System.DateTime> ExpirationDate
        {
            get { return mExpirationDate; }
            set { mExpirationDate = value; }
        }

        [LogicName("工艺描述")]
        public string TechnicalDescribe
        {
            get { return mTechnicalDescribe; }
            set { mTechnicalDescribe = value; }
        }

        [LogicName("备注")]
        public string Remark
        {
            get { return mRemark; }
            set { mRemark = value; }
        }

        /// <summary>
        /// The bill header's Summary field, renamed in the select.
        /// </summary>
        [LogicName("摘要")]
        public string BillRemark
        {
            get { return mBillRemark; }
            set { mBillRemark = value; }
        }

        [LogicName("产品线")]
        public System.Nullable<long> Catalog34_ID
        {
            get { return mCatalog34_ID; }
            set { mCatalog34_ID = value; }
        }

        /// <summary>
        /// The eight Dept_TreeDeepNID properties hold the IDs of the department's ancestors at
        /// levels 1 to 8, copied from the department row.
        /// </summary>
        public System.Nullable<long> Dept_TreeDeep1ID
        {
            get { return mDept_TreeDeep1ID; }
            set { mDept_TreeDeep1ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep2ID
        {
            get { return mDept_TreeDeep2ID; }
            set { mDept_TreeDeep2ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep3ID
        {
            get { return mDept_TreeDeep3ID; }
            set { mDept_TreeDeep3ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep4ID
        {
            get { return mDept_TreeDeep4ID; }
            set { mDept_TreeDeep4ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep5ID
        {
            get { return mDept_TreeDeep5ID; }
            set { mDept_TreeDeep5ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep6ID
        {
            get { return mDept_TreeDeep6ID; }
            set { mDept_TreeDeep6ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep7ID
        {
            get { return mDept_TreeDeep7ID; }
            set { mDept_TreeDeep7ID = value; }
        }

        public System.Nullable<long> Dept_TreeDeep8ID
        {
            get { return mDept_TreeDeep8ID; }
            set { mDept_TreeDeep8ID = value; }
        }

        /// <summary>
        /// The eight level-name properties below share one LogicName, so a caller can only tell
        /// them apart by property name.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name
        {
            get { return mDept_TreeDeep1Name; }
            set { mDept_TreeDeep1Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name
        {
            get { return mDept_TreeDeep2Name; }
            set { mDept_TreeDeep2Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name
        {
            get { return mDept_TreeDeep3Name; }
            set { mDept_TreeDeep3Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name
        {
            get { return mDept_TreeDeep4Name; }
            set { mDept_TreeDeep4Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name
        {
            get { return mDept_TreeDeep5Name; }
            set { mDept_TreeDeep5Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name
        {
            get { return mDept_TreeDeep6Name; }
            set { mDept_TreeDeep6Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name
        {
            get { return mDept_TreeDeep7Name; }
            set { mDept_TreeDeep7Name = value; }
        }

        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name
        {
            get { return mDept_TreeDeep8Name; }
            set { mDept_TreeDeep8Name = value; }
        }

        /// <summary>
        /// Goods class ancestor IDs at levels 1 to 8, copied from the goods item's class row.
        /// </summary>
        public System.Nullable<long> GoodsClass_TreeDeep1ID
        {
            get { return mGoodsClass_TreeDeep1ID; }
            set { mGoodsClass_TreeDeep1ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep2ID
        {
            get { return mGoodsClass_TreeDeep2ID; }
            set { mGoodsClass_TreeDeep2ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep3ID
        {
            get { return mGoodsClass_TreeDeep3ID; }
            set { mGoodsClass_TreeDeep3ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep4ID
        {
            get { return mGoodsClass_TreeDeep4ID; }
            set { mGoodsClass_TreeDeep4ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep5ID
        {
            get { return mGoodsClass_TreeDeep5ID; }
            set { mGoodsClass_TreeDeep5ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep6ID
        {
            get { return mGoodsClass_TreeDeep6ID; }
            set { mGoodsClass_TreeDeep6ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep7ID
        {
            get { return mGoodsClass_TreeDeep7ID; }
            set { mGoodsClass_TreeDeep7ID = value; }
        }

        public System.Nullable<long> GoodsClass_TreeDeep8ID
        {
            get { return mGoodsClass_TreeDeep8ID; }
            set { mGoodsClass_TreeDeep8ID = value; }
        }

        /// <summary>
        /// Names of those goods class ancestors, each NULL where its level is empty.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name
        {
            get { return mGoodsClass_TreeDeep1Name; }
            set { mGoodsClass_TreeDeep1Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep2Name
        {
            get { return mGoodsClass_TreeDeep2Name; }
            set { mGoodsClass_TreeDeep2Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep3Name
        {
            get { return mGoodsClass_TreeDeep3Name; }
            set { mGoodsClass_TreeDeep3Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep4Name
        {
            get { return mGoodsClass_TreeDeep4Name; }
            set { mGoodsClass_TreeDeep4Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep5Name
        {
            get { return mGoodsClass_TreeDeep5Name; }
            set { mGoodsClass_TreeDeep5Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep6Name
        {
            get { return mGoodsClass_TreeDeep6Name; }
            set { mGoodsClass_TreeDeep6Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep7Name
        {
            get { return mGoodsClass_TreeDeep7Name; }
            set { mGoodsClass_TreeDeep7Name = value; }
        }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name
        {
            get { return mGoodsClass_TreeDeep8Name; }
            set { mGoodsClass_TreeDeep8Name = value; }
        }

        /// <summary>
        /// Buyer class ancestor IDs at levels 1 to 8, reached through the bill's buyer.
        /// </summary>
        public System.Nullable<long> BuyerClass_TreeDeep1ID
        {
            get { return mBuyerClass_TreeDeep1ID; }
            set { mBuyerClass_TreeDeep1ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep2ID
        {
            get { return mBuyerClass_TreeDeep2ID; }
            set { mBuyerClass_TreeDeep2ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep3ID
        {
            get { return mBuyerClass_TreeDeep3ID; }
            set { mBuyerClass_TreeDeep3ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep4ID
        {
            get { return mBuyerClass_TreeDeep4ID; }
            set { mBuyerClass_TreeDeep4ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep5ID
        {
            get { return mBuyerClass_TreeDeep5ID; }
            set { mBuyerClass_TreeDeep5ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep6ID
        {
            get { return mBuyerClass_TreeDeep6ID; }
            set { mBuyerClass_TreeDeep6ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep7ID
        {
            get { return mBuyerClass_TreeDeep7ID; }
            set { mBuyerClass_TreeDeep7ID = value; }
        }

        public System.Nullable<long> BuyerClass_TreeDeep8ID
        {
            get { return mBuyerClass_TreeDeep8ID; }
            set { mBuyerClass_TreeDeep8ID = value; }
        }

        /// <summary>
        /// Names of those buyer class ancestors.
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name
        {
            get { return mBuyerClass_TreeDeep1Name; }
            set { mBuyerClass_TreeDeep1Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name
        {
            get { return mBuyerClass_TreeDeep2Name; }
            set { mBuyerClass_TreeDeep2Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name
        {
            get { return mBuyerClass_TreeDeep3Name; }
            set { mBuyerClass_TreeDeep3Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name
        {
            get { return mBuyerClass_TreeDeep4Name; }
            set { mBuyerClass_TreeDeep4Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name
        {
            get { return mBuyerClass_TreeDeep5Name; }
            set { mBuyerClass_TreeDeep5Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name
        {
            get { return mBuyerClass_TreeDeep6Name; }
            set { mBuyerClass_TreeDeep6Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name
        {
            get { return mBuyerClass_TreeDeep7Name; }
            set { mBuyerClass_TreeDeep7Name = value; }
        }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name
        {
            get { return mBuyerClass_TreeDeep8Name; }
            set { mBuyerClass_TreeDeep8Name = value; }
        }

        /// <summary>
        /// Zone ancestor IDs at levels 1 to 8, reached through the bill's buyer.
        /// </summary>
        public System.Nullable<long> Zone_TreeDeep1ID
        {
            get { return mZone_TreeDeep1ID; }
            set { mZone_TreeDeep1ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep2ID
        {
            get { return mZone_TreeDeep2ID; }
            set { mZone_TreeDeep2ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep3ID
        {
            get { return mZone_TreeDeep3ID; }
            set { mZone_TreeDeep3ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep4ID
        {
            get { return mZone_TreeDeep4ID; }
            set { mZone_TreeDeep4ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep5ID
        {
            get { return mZone_TreeDeep5ID; }
            set { mZone_TreeDeep5ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep6ID
        {
            get { return mZone_TreeDeep6ID; }
            set { mZone_TreeDeep6ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep7ID
        {
            get { return mZone_TreeDeep7ID; }
            set { mZone_TreeDeep7ID = value; }
        }

        public System.Nullable<long> Zone_TreeDeep8ID
        {
            get { return mZone_TreeDeep8ID; }
            set { mZone_TreeDeep8ID = value; }
        }

        /// <summary>
        /// Zone level names; this group is labelled with DFPrompt rather than LogicName.
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name
        {
            get { return mZone_TreeDeep1Name; }
            set { mZone_TreeDeep1Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name
        {
            get { return mZone_TreeDeep2Name; }
            set { mZone_TreeDeep2Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name
        {
            get { return mZone_TreeDeep3Name; }
            set { mZone_TreeDeep3Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name
        {
            get { return mZone_TreeDeep4Name; }
            set { mZone_TreeDeep4Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name
        {
            get { return mZone_TreeDeep5Name; }
            set { mZone_TreeDeep5Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name
        {
            get { return mZone_TreeDeep6Name; }
            set { mZone_TreeDeep6Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name
        {
            get { return mZone_TreeDeep7Name; }
            set { mZone_TreeDeep7Name = value; }
        }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name
        {
            get { return mZone_TreeDeep8Name; }
            set { mZone_TreeDeep8Name = value; }
        }

        /// <summary>
        /// Catalog33 ancestor IDs at levels 1 to 8, from the goods item's Catalog33 entry.
        /// </summary>
        public System.Nullable<long> Catalog33_TreeDeep1ID
        {
            get { return mCatalog33_TreeDeep1ID; }
            set { mCatalog33_TreeDeep1ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep2ID
        {
            get { return mCatalog33_TreeDeep2ID; }
            set { mCatalog33_TreeDeep2ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep3ID
        {
            get { return mCatalog33_TreeDeep3ID; }
            set { mCatalog33_TreeDeep3ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep4ID
        {
            get { return mCatalog33_TreeDeep4ID; }
            set { mCatalog33_TreeDeep4ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep5ID
        {
            get { return mCatalog33_TreeDeep5ID; }
            set { mCatalog33_TreeDeep5ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep6ID
        {
            get { return mCatalog33_TreeDeep6ID; }
            set { mCatalog33_TreeDeep6ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep7ID
        {
            get { return mCatalog33_TreeDeep7ID; }
            set { mCatalog33_TreeDeep7ID = value; }
        }

        public System.Nullable<long> Catalog33_TreeDeep8ID
        {
            get { return mCatalog33_TreeDeep8ID; }
            set { mCatalog33_TreeDeep8ID = value; }
        }

        /// <summary>
        /// Catalog33 level names, labelled with DFPrompt.
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name
        {
            get { return mCatalog33_TreeDeep1Name; }
            set { mCatalog33_TreeDeep1Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name
        {
            get { return mCatalog33_TreeDeep2Name; }
            set { mCatalog33_TreeDeep2Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name
        {
            get { return mCatalog33_TreeDeep3Name; }
            set { mCatalog33_TreeDeep3Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name
        {
            get { return mCatalog33_TreeDeep4Name; }
            set { mCatalog33_TreeDeep4Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name
        {
            get { return mCatalog33_TreeDeep5Name; }
            set { mCatalog33_TreeDeep5Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name
        {
            get { return mCatalog33_TreeDeep6Name; }
            set { mCatalog33_TreeDeep6Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name
        {
            get { return mCatalog33_TreeDeep7Name; }
            set { mCatalog33_TreeDeep7Name = value; }
        }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name
        {
            get { return mCatalog33_TreeDeep8Name; }
            set { mCatalog33_TreeDeep8Name = value; }
        }

        /// <summary>
        /// Catalog34 ancestor IDs at levels 1 to 8, from the goods item's Catalog34 entry.
        /// </summary>
        public System.Nullable<long> Catalog34_TreeDeep1ID
        {
            get { return mCatalog34_TreeDeep1ID; }
            set { mCatalog34_TreeDeep1ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep2ID
        {
            get { return mCatalog34_TreeDeep2ID; }
            set { mCatalog34_TreeDeep2ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep3ID
        {
            get { return mCatalog34_TreeDeep3ID; }
            set { mCatalog34_TreeDeep3ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep4ID
        {
            get { return mCatalog34_TreeDeep4ID; }
            set { mCatalog34_TreeDeep4ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep5ID
        {
            get { return mCatalog34_TreeDeep5ID; }
            set { mCatalog34_TreeDeep5ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep6ID
        {
            get { return mCatalog34_TreeDeep6ID; }
            set { mCatalog34_TreeDeep6ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep7ID
        {
            get { return mCatalog34_TreeDeep7ID; }
            set { mCatalog34_TreeDeep7ID = value; }
        }

        public System.Nullable<long> Catalog34_TreeDeep8ID
        {
            get { return mCatalog34_TreeDeep8ID; }
            set { mCatalog34_TreeDeep8ID = value; }
        }

        /// <summary>
        /// Catalog34 level names, labelled with DFPrompt.
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name
        {
            get { return mCatalog34_TreeDeep1Name; }
            set { mCatalog34_TreeDeep1Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name
        {
            get { return mCatalog34_TreeDeep2Name; }
            set { mCatalog34_TreeDeep2Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name
        {
            get { return mCatalog34_TreeDeep3Name; }
            set { mCatalog34_TreeDeep3Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name
        {
            get { return mCatalog34_TreeDeep4Name; }
            set { mCatalog34_TreeDeep4Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name
        {
            get { return mCatalog34_TreeDeep5Name; }
            set { mCatalog34_TreeDeep5Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name
        {
            get { return mCatalog34_TreeDeep6Name; }
            set { mCatalog34_TreeDeep6Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name
        {
            get { return mCatalog34_TreeDeep7Name; }
            set { mCatalog34_TreeDeep7Name = value; }
        }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name
        {
            get { return mCatalog34_TreeDeep8Name; }
            set { mCatalog34_TreeDeep8Name = value; }
        }

        /// <summary>
        /// From here on the properties carry JoinAttribute and ReferenceTo and have no column in
        /// CreateView. Each names a field of another type, matched by comparing that type's ID with
        /// the ID property given first in JoinAttribute; here that is AccountingUnit's Name through
        /// AccountingUnit_ID.
        /// </summary>
        [LogicName("会计单位")]
        [JoinAttribute("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.AccountingUnit), "Name")]
        public string AccountingUnit_Name
        {
            get { return mAccountingUnit_Name; }
            set { mAccountingUnit_Name = value; }
        }

        /// <summary>
        /// Organization of the accounting unit, matched through AccountingUnit_ID like the name
        /// above.
        /// </summary>
        [JoinAttribute("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.AccountingUnit), "Organization_ID")]
        [LogicName("会计单位所属机构")]
        public System.Nullable<long> AccountingUnit_Organization_ID
        {
            get { return mAccountingUnit_Organization_ID; }
            set { mAccountingUnit_Organization_ID = value; }
        }

        /// <summary>
        /// Code, name and organization of the store are matched through Store_ID, which the select
        /// reads from the detail line.
        /// </summary>
        [LogicName("仓库编号")]
        [JoinAttribute("Store_ID", "ID")]
        [ReferenceTo(typeof(BO.Store), "Code")]
        public string Store_Code
        {
            get { return mStore_Code; }
            set { mStore_Code = value; }
        }

        [LogicName("仓库")]
        [JoinAttribute("Store_ID", "ID")]
        [ReferenceTo(typeof(BO.Store), "Name")]
        public string Store_Name
        {
            get { return mStore_Name; }
            set { mStore_Name = value; }
        }

        [LogicName("仓库组织")]
        [JoinAttribute("Store_ID", "ID")]
        [ReferenceTo(typeof(BO.Store), "Organization_ID")]
        public System.Nullable<long> Store_Organization_ID
        {
            get { return mStore_Organization_ID; }
            set { mStore_Organization_ID = value; }
        }

        /// <summary>
        /// Dept_Name is matched through Dept_ID, which the select reads from the joined department
        /// row.
        /// </summary>
        [LogicName("销售部门")]
        [JoinAttribute("Dept_ID", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.Dept), "Name")]
        public string Dept_Name
        {
            get { return mDept_Name; }
            set { mDept_Name = value; }
        }

        /// <summary>
        /// Organization of the department, matched through Dept_ID; it has no backing field and
        /// uses an auto-property.
        /// </summary>
        [JoinAttribute("Dept_ID", "ID"),
        ReferenceTo(typeof(WPFFrameworks.Dept), "Organization_ID")]
        public System.Nullable<long> Dept_Organization_ID { get; set; }

        /// <summary>
        /// Zone name matched through Zone_ID, the buyer's zone.
        /// </summary>
        [LogicName("销售地区")]
        [JoinAttribute("Zone_ID", "ID")]
        [ReferenceTo(typeof(BO.Zone), "Name")]
        public string Zone_Name
        {
            get { return mZone_Name; }
            set { mZone_Name = value; }
        }

        /// <summary>
        /// Name of the staff member whose ID comes from the bill's Staff_ID.
        /// </summary>
        [LogicName("销售人员")]
        [JoinAttribute("Staff_ID", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.Staff), "Name")]
        public string Staff_Name
        {
            get { return mStaff_Name; }
            set { mStaff_Name = value; }
        }

        /// <summary>
        /// Organization of that same staff member, matched through Staff_ID.
        /// </summary>
        [JoinAttribute("Staff_ID", "ID"),
        ReferenceTo(typeof(WPFFrameworks.Staff), "Organization_ID")]
        public System.Nullable<long> Staff_Organization_ID { get; set; }

        [LogicName("客户分类")]
        [JoinAttribute("BuyerClass_ID", "ID")]
        [ReferenceTo(typeof(BO.BuyerClass), "Name")]
        public string BuyerClass_Name
        {
            get { return mBuyerClass_Name; }
            set { mBuyerClass_Name = value; }
        }

        [LogicName("存货分类")]
        [JoinAttribute("GoodsClass_ID", "ID")]
        [ReferenceTo(typeof(BO.GoodsClass), "Name")]
        public string GoodsClass_Name
        {
            get { return mGoodsClass_Name; }
            set { mGoodsClass_Name = value; }
        }

        /// <summary>
        /// Code, name and organization of the buyer, each matched through the bill's Buyer_ID.
        /// </summary>
        [JoinAttribute("Buyer_ID", "ID"),
        ReferenceTo(typeof(BO.Buyer), "Code"),
        LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        [JoinAttribute("Buyer_ID", "ID"),
        ReferenceTo(typeof(BO.Buyer), "Name"),
        LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        [JoinAttribute("Buyer_ID", "ID"),
        ReferenceTo(typeof(BO.Buyer), "Organization_ID"),
        LogicName("${购货客户}所属机构")]
        public System.Nullable<long> Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Code and name of the head office, matched through HeadOffice_ID, which the select reads
        /// from the bill.
        /// </summary>
        [LogicName("往来客户编号")]
        [JoinAttribute("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(BO.HeadOffice), "Code")]
        public string HeadOffice_Code { get; set; }

        [LogicName("往来客户名称")]
        [JoinAttribute("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(BO.HeadOffice), "Name")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// Credit days and credit amount read straight from the joined credit policy; unlike the
        /// properties around them they are plain columns, not references.
        /// </summary>
        [LogicName("帐单信用期限")]
        public System.Nullable<int> CreditDays { get; set; }

        [LogicName("信用金额")]
        public System.Nullable<Forks.Utils.Money<FendaVan.WPFFrameworks.金额>> CreditMoney { get; set; }

        /// <summary>
        /// Name of the staff member in the bill's Staff_ID2.
        /// </summary>
        [LogicName("送货人员")]
        [JoinAttribute("Staff_ID2", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.Staff), "Name")]
        public string Staff_Name2
        {
            get { return mStaff_Name2; }
            set { mStaff_Name2 = value; }
        }

        /// <summary>
        /// Name of the driver in the detail line's Staff_ID3.
        /// </summary>
        [LogicName("司机")]
        [JoinAttribute("Staff_ID3", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.Staff), "Name")]
        public string Staff_Name3
        {
            get { return mStaff_Name3; }
            set { mStaff_Name3 = value; }
        }

        /// <summary>
        /// Name of the car in the detail line's Car_ID.
        /// </summary>
        [LogicName("运输车辆")]
        [JoinAttribute("Car_ID", "ID")]
        [ReferenceTo(typeof(BO.Car), "Name")]
        public string Car_Name
        {
            get { return mCar_Name; }
            set { mCar_Name = value; }
        }

        /// <summary>
        /// Code, name, secondary unit and type of the goods item, each matched through Goods_ID,
        /// which comes from the joined goods row.
        /// </summary>
        [LogicName("存货编号")]
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(BO.Goods), "Code")]
        public string Goods_Code
        {
            get { return mGoods_Code; }
            set { mGoods_Code = value; }
        }

        [LogicName("存货名称")]
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(BO.Goods), "Name")]
        public string Goods_Name
        {
            get { return mGoods_Name; }
            set { mGoods_Name = value; }
        }

        [LogicName("辅单位")]
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(BO.Goods), "SecondaryUnit1")]
        public string Goods_SecondaryUnit1
        {
            get { return mGoods_SecondaryUnit1; }
            set { mGoods_SecondaryUnit1 = value; }
        }

        [LogicName("规格")]
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(BO.Goods), "Type")]
        public string Goods_Type
        {
            get { return mGoods_Type; }
            set { mGoods_Type = value; }
        }

        /// <summary>
        /// Spell field of the Catalog33 entry, matched through Catalog33_ID.
        /// </summary>
        [JoinAttribute("Catalog33_ID", "ID")]
        [ReferenceTo(typeof(WPFFrameworks.Catalog), "Spell")]
        public string Catalog33_Spell
        {
            get { return mCatalog33_Spell; }
            set { mCatalog33_Spell = value; }
        }

        /// <summary>
        /// Name of the Catalog33 entry; the attribute order differs from the neighbouring
        /// properties, which does not change the meaning.
        /// </summary>
        [LogicName("存货品牌")]
        [ReferenceTo(typeof(WPFFrameworks.Catalog), "Name")]
        [JoinAttribute("Catalog33_ID", "ID")]
        public string Catalog33_Name
        {
            get { return mCatalog33_Name; }
            set { mCatalog33_Name = value; }
        }

        /// <summary>
        /// Spell field of the Catalog34 entry, matched through Catalog34_ID.
        /// </summary>
        [JoinAttribute("Catalog34_ID", "ID"),
        ReferenceTo(typeof(WPFFrameworks.Catalog), "Spell")]
        public string Catalog34_Spell
        {
            get { return mCatalog34_Spell; }
            set { mCatalog34_Spell = value; }
        }

        /// <summary>
        /// Name of the Catalog34 entry, matched through Catalog34_ID.
        /// </summary>
        [LogicName("产品线名称"),
        JoinAttribute("Catalog34_ID", "ID"),
        ReferenceTo(typeof(WPFFrameworks.Catalog), "Name")]
        public string Catalog34_Name
        {
            get { return mCatalog34_Name; }
            set { mCatalog34_Name = value; }
        }
    }
}
