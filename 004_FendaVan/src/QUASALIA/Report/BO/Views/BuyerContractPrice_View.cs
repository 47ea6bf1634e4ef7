/*
 * Builds an MsSql select listing, for each buyer-goods pair of BuyerGoods_View, the contract
 * prices that apply to it. The pair is matched to FendaVan.Sale.BO.Views.ContractPrice_View on
 * both buyer and goods, and that row leads to its Contract. The contract's goods price detail for
 * the same goods then supplies price and unit. Only contracts in the 已审核 bill state are kept. The
 * joins are set up on a DQueryDom, which is then built into a SelectDom whose columns are added as
 * alias-qualified text.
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
    /// 查询客户合同价格
    /// </summary>
    [MapToView]
    [LogicName("客户有效合同价格列表_视图")]
    [DFClass]
    public class BuyerContractPrice_View : ICreateView
    {
        
        /// <summary>
        /// 创建视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            
            var heapBuyer = new JoinAlias("Buyer", typeof(BuyerGoods_View));
            var heapContract = new JoinAlias("Contract", typeof(Contract));
            // ContractPrice_View is used only to link a buyer and goods to a Contract_ID; none of
            // its columns are selected.
            var heapContractBill = new JoinAlias("ContractBill", typeof(FendaVan.Sale.BO.Views.ContractPrice_View));
            var heapContractGoods = new JoinAlias("ContractGoodsPrice_Detail", typeof(Contract_GoodsPrice_Detail));

            var query = new DQueryDom(heapBuyer);
            // Joining on both Buyer_ID and Goods_ID keeps only the pairs that ContractPrice_View
            // lists together. The contract's detail is then matched on the same Goods_ID and
            // Contract_ID, so a contract with lines for goods 5 and 6 yields only the goods 5 line
            // for goods 5.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(heapContractBill), DQCondition.And(DQCondition.EQ(heapBuyer, "Buyer_ID", heapContractBill, "Buyer_ID"),
                DQCondition.EQ(heapBuyer, "Goods_ID", heapContractBill, "Goods_ID")))
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(heapContract),
                DQCondition.EQ(heapContract, "ID", heapContractBill, "Contract_ID"))
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(heapContractGoods),DQCondition.And(DQCondition.EQ(heapContractGoods, "Goods_ID", heapBuyer, "Goods_ID"),
                DQCondition.EQ(heapContractGoods,"Contract_ID",heapContract,"ID")));

            (query.Where as DQGroupCondition).Conditions.Add(DQCondition.EQ(heapContract, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核));


            // The output columns are added after Build, as text naming the aliases Buyer, Contract
            // and ContractGoodsPrice_Detail, so renaming an alias above means editing these
            // strings.
            var sunny = (SelectDom)query.Build(default(DbProviderType), DbmsType.MsSql);
            // Distinct removes duplicate rows, for example when ContractPrice_View lists the same
            // buyer, goods and contract more than once.
            sunny.Distinct = true;
            sunny.Columns.AddExpression("Buyer.Buyer_ID", "Buyer_ID");
            sunny.Columns.AddExpression("Buyer.Buyer_Name", "Buyer_Name");
            sunny.Columns.AddExpression("Buyer.Goods_ID", "Goods_ID");
            sunny.Columns.AddExpression("Buyer.Goods_Name", "Goods_Name");
            sunny.Columns.AddExpression("ContractGoodsPrice_Detail.Unit", "Unit");
            sunny.Columns.AddExpression("Contract.ID", "Contract_ID");
            sunny.Columns.AddExpression("ContractGoodsPrice_Detail.Price", "Contract_GoodsPrice");
            // The begin and end dates come from the contract header, not the detail line, so every
            // goods of one contract shares them.
            sunny.Columns.AddExpression("Contract.BeginDate", "Contract_BeginDate");
            sunny.Columns.AddExpression("Contract.EndDate", "Contract_EndDate");
            sunny.Columns.AddExpression("Buyer_Organization_ID", "Buyer_Organization_ID");
            return sunny;
        }

        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public Nullable<long> Buyer_ID { get; set; }
        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public string Buyer_Name { get; set; }

        [LogicName("存货")]
        [DFPrompt("存货")]
        public Nullable<long> Goods_ID { get; set; }

        [LogicName("存货名称")]
        [DFPrompt("存货名称")]
        public string Goods_Name { get; set; }

        [LogicName("合同价格")]
        [DFPrompt("合同价格")]
        public Nullable<Money<decimal>> Contract_GoodsPrice { get; set; }

        [LogicName("合同ID")]
        [DFPrompt("合同ID")]
        public Nullable<long> Contract_ID { get; set; }
        [LogicName("合同开始时间")]
        [DFPrompt("合同开始时间")]
        public Nullable<DateTime> Contract_BeginDate { get; set; }
        [LogicName("合同结束时间")]
        [DFPrompt("合同结束时间")]
        public Nullable<DateTime> Contract_EndDate{ get; set; }

        [DFPrompt("报价单位")]
        [LogicName("报价单位")]
        public string Unit { get; set; }
        [LogicName("部门ID")]
        public Nullable<long> Buyer_Organization_ID { get; set; }
    }
}
