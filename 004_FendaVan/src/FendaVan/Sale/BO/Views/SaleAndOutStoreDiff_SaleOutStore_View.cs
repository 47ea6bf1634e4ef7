/*
 * Builds a database view that totals sale out-store detail lines per out-store header, goods,
 * unit, batch and account-bill entry time. The query starts from detail rows and inner-joins their
 * header and SaleOutStoreToAccountBill_ID_View. It keeps headers in two bill states and groups the
 * rows. It is then built into a SelectDom, and most output columns are appended afterwards as raw
 * expressions. Each column alias matches a property name below.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("销售与出库差异_出库_视图")]
    [MapToView]
    [DFClass]
    public class SaleAndOutStoreDiff_SaleOutStore_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            // The alias names are reused verbatim as table prefixes in the raw expressions after
            // Build, so renaming one here means renaming those strings too.
            JoinAlias alias1 = new JoinAlias("saleOutStore", typeof(SaleOutStore));
            JoinAlias alias2 = new JoinAlias("saleOutStoreDetail", typeof(SaleOutStore_Detail));
            JoinAlias alias3 = new JoinAlias("accountBill", typeof(SaleOutStoreToAccountBill_ID_View));

            DQueryDom dom = new DQueryDom(alias2);
            // Inner joins drop out-stores with no row in the account-bill view; an out-store
            // reached through several bills yields one group per distinct EntryTime.
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(alias1), DQCondition.EQ(alias2, "SaleOutStore_ID", alias1, "ID"));
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(alias3), DQCondition.EQ(alias1, "ID", alias3, "SaleOutStore_ID"));

            // EntryTime is the only column declared before Build; all other columns are appended
            // to the built SelectDom as raw SQL text.
            dom.Columns.Add(DQSelectColumn.Field("EntryTime", alias3, "EntryTime"));

            // Every non-aggregated column appended after Build must appear in this list, or the
            // grouped query is invalid SQL; grouping by header ID keeps lines of different
            // out-stores apart.
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "LoadTime"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "Staff_ID3"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias2, "BatchNo_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "Buyer_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "Store_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias2, "Goods_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias2, "Unit"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "Dept_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "Staff_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "Car_Number"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias1, "HeadOffice_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field(alias3, "EntryTime"));

            // Only headers whose BillState is 单据状态.已审核 or 单据状态.已完毕 contribute; every other state
            // is left out of the totals.
            dom.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(alias1, "BillState", 单据状态.已审核), DQCondition.EQ(alias1, "BillState", 单据状态.已完毕)));

            #region 字段名改名

            // The cast relies on Build returning a SelectDom for this query shape.
            SelectDom select = (SelectDom)dom.Build();
            select.Columns.AddExpression("saleOutStore.ID", "SaleOutStore_ID");
            select.Columns.AddExpression("saleOutStore.LoadTime", "LoadTime");
            select.Columns.AddExpression("saleOutStore.Staff_ID3", "Staff_ID3");
            select.Columns.AddExpression("saleOutStore.Buyer_ID", "Buyer_ID");
            select.Columns.AddExpression("saleOutStore.Store_ID", "Store_ID");
            select.Columns.AddExpression("saleOutStore.Dept_ID", "Dept_ID");
            select.Columns.AddExpression("saleOutStore.Staff_ID", "Staff_ID");
            select.Columns.AddExpression("saleOutStore.Car_Number", "Car_Number");
            select.Columns.AddExpression("saleOutStoreDetail.BatchNo_ID", "BatchNo_ID");
            select.Columns.AddExpression("saleOutStoreDetail.Goods_ID", "Goods_ID");
            select.Columns.AddExpression("saleOutStoreDetail.Unit", "Unit");
            // Quantities and money are summed over all detail lines in a group, so two lines of 5
            // and 3 units give OutUnitNum 8.
            select.Columns.AddExpression("sum(saleOutStoreDetail.UnitNum)", "OutUnitNum");
            select.Columns.AddExpression("sum(saleOutStoreDetail.SecondaryUnit1Num)", "OutSecondaryUnit1Num");
            // Price is a plain average of line prices, not weighted by quantity: lines priced 10
            // and 12 give OutPrice 11 whatever their quantities.
            select.Columns.AddExpression("avg(saleOutStoreDetail.Price)", "OutPrice");
            select.Columns.AddExpression("sum(saleOutStoreDetail.Money)", "OutMoney");
            select.Columns.AddExpression("sum(saleOutStoreDetail.MainUnitNum)", "OutMainUnitNum");
            select.Columns.AddExpression("sum(saleOutStoreDetail.RebatedMoney)", "OutRebatedMoney");
            select.Columns.AddExpression("saleOutStore.HeadOffice_ID", "HeadOffice_ID");
            return select;

            #endregion
        }

        [LogicName("辅单位数量"), DFPrompt("辅单位数量")]
        public Money<decimal>? OutSecondaryUnit1Num { get; set; }

        public Money<decimal>? OutMainUnitNum { get; set; }

        [LogicName("报价单位")]
        public string Unit { get; set; }

        public Money<decimal>? OutUnitNum { get; set; }


        #region 字段  数据库对应字段

		public long? HeadOffice_ID
		{
			get;set;
		}

		public long? Dept_ID
		{
			get;set;
		}

		public long? Staff_ID
		{
			get;set;
		}

		public long? Goods_ID
		{
			get;set;
		}

		[LogicName("出库单号")]  
		public long? SaleOutStore_ID
		{
			get;set;
		}

		[LogicName("发货仓库")]  
		public long? Store_ID
		{
			get;set;
		}

		[LogicName("购货客户")]  
		public long? Buyer_ID
		{
			get;set;
		}

		public long? BatchNo_ID
		{
			get;set;
		}

		[LogicName("发货时间")]  
		public DateTime? LoadTime
		{
			get;set;
		}

		[LogicName("司机")]  
		public long? Staff_ID3
		{
			get;set;
		}


        public Money<decimal>? OutPrice { get; set; }

        public Money<金额>? OutMoney { get; set; }

        public Money<金额>? OutRebatedMoney { get; set; }

        [LogicName("车牌号")]  
		public string Car_Number
		{
			get;set;
		}

        /// <summary>
        /// Unlike the other columns this is not nullable, since every row comes through the inner
        /// join to an account bill.
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime EntryTime
        {
            get;
            set;
        }
        #endregion

    }

}
