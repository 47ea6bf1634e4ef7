/*
 * Builds an MsSql select listing, for each buyer-goods pair of BuyerGoods_View, the promotion
 * price lines that apply to it. The pair is matched to FendaVan.Sale.BO.Views.PriceBills_View on
 * buyer and goods, and that row leads to its PriceBill. The bill's PriceBill_Goods line for the
 * same goods then supplies price, unit and date range. Only price bills in the 已审核 bill state
 * pass. The joins are set on a DQueryDom, which is built into a SelectDom whose columns are added
 * as alias-qualified text.
 */
namespace QUASALIA.Report.BO.Views
{
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    
    
    /// <summary>
    /// 查询客户有效促销价格
    /// </summary>
    [DFClass]
    [LogicName("客户有效促销价格列表_视图")]
    [MapToView]
    public class BuyerPriceBill_View : ICreateView
    {
        
        /// <summary>
        /// 创建视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            //前置条件 取得促销单据不能为空
            var heapBuyer = new JoinAlias("Buyer", typeof(BuyerGoods_View));
            // PriceBills_View supplies only the link from a buyer and goods to a PriceBill_ID;
            // none of its columns are output.
            var heapView = new JoinAlias("view", typeof(FendaVan.Sale.BO.Views.PriceBills_View));
            var heapPriceBill = new JoinAlias("PriceBill", typeof(PriceBill));
            var heapPriceBill_Goods = new JoinAlias("PriceBill_Goods", typeof(PriceBill_Goods));

            var query = new DQueryDom(heapBuyer);
            // These inner joins drop a pair that has no PriceBills_View row, and also a pair whose
            // bill has no line for that goods. The goods line is matched on the view's Goods_ID,
            // which the first join makes equal to the buyer row's Goods_ID.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(heapView), DQCondition.And(DQCondition.EQ(heapBuyer, "Buyer_ID", heapView, "Buyer_ID"),
                DQCondition.EQ(heapBuyer, "Goods_ID", heapView, "Goods_ID")))
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(heapPriceBill), DQCondition.EQ(heapPriceBill, "ID", heapView, "PriceBill_ID"))
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(heapPriceBill_Goods), DQCondition.And(DQCondition.EQ(heapPriceBill_Goods, "Goods_ID", heapView, "Goods_ID"),
                DQCondition.EQ(heapPriceBill_Goods,"PriceBill_ID",heapPriceBill,"ID")));

            (query.Where as DQGroupCondition).Conditions.Add(DQCondition.EQ(heapPriceBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核));
            // The column expressions refer to the aliases Buyer, PriceBill and PriceBill_Goods, so
            // they must stay in step with the JoinAlias names above.
            var sunny = (SelectDom)query.Build(default(DbProviderType), DbmsType.MsSql);
            // Distinct collapses identical rows, such as a bill listed more than once for the same
            // buyer and goods in PriceBills_View.
            sunny.Distinct = true;
            sunny.Columns.AddExpression("Buyer.Buyer_ID", "Buyer_ID");
            sunny.Columns.AddExpression("Buyer.Buyer_Name", "Buyer_Name");
            sunny.Columns.AddExpression("Buyer.Goods_ID", "Goods_ID");
            sunny.Columns.AddExpression("Buyer.Goods_Name", "Goods_Name");
            sunny.Columns.AddExpression("PriceBill_Goods.Unit", "Unit");
            sunny.Columns.AddExpression("PriceBill.ID", "PriceBill_ID");
            sunny.Columns.AddExpression("PriceBill_Goods.Price", "PriceBill_GoodsPrice");
            // Unlike BuyerContractPrice_View, this view reads the date range from each goods line,
            // so the lines of one bill can carry different dates.
            sunny.Columns.AddExpression("PriceBill_Goods.BeginDate", "PriceBill_BeginDate");
            sunny.Columns.AddExpression("PriceBill_Goods.EndDate", "PriceBill_EndDate");
            sunny.Columns.AddExpression("Buyer_Organization_ID", "Buyer_Organization_ID");
            return sunny;
        }

        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public Nullable<long> Buyer_ID { get; set; }
        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        [DFPrompt("存货")]
        [LogicName("存货")]
        public Nullable<long> Goods_ID { get; set; }

        [DFPrompt("存货名称")]
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        [DFPrompt("促销价格")]
        [LogicName("促销价格")]
        public Nullable<Money<decimal>> PriceBill_GoodsPrice { get; set; }

        [DFPrompt("促销单ID")]
        [LogicName("促销单ID")]
        public Nullable<long> PriceBill_ID { get; set; }
        [DFPrompt("促销开始时间")]
        [LogicName("促销开始时间")]
        public Nullable<DateTime> PriceBill_BeginDate { get; set; }
        [DFPrompt("促销结束时间")]
        [LogicName("促销结束时间")]
        public Nullable<DateTime> PriceBill_EndDate{ get; set; }

        [DFPrompt("报价单位")]
        [LogicName("报价单位")]
        public string Unit { get; set; }
        [LogicName("部门ID")]
        public Nullable<long> Buyer_Organization_ID { get; set; }
    }
}
