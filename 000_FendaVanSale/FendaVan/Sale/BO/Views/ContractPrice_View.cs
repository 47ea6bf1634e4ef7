/*
 * Builds a view of each buyer, contract and goods item for which the contract has a goods price
 * line, by inner joining the price details to their contract.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>合同价格_视图：合同的购货客户与合同上有价格的存货</summary>
    [DFClass, MapToView, LogicName("合同价格_视图")]
    public class ContractPrice_View : ICreateView
    {
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        [LogicName("合同号")] public long? Contract_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }

        public ISqlDom CreateView()
        {
            var price = new JoinAlias("price", typeof(Contract_GoodsPrice_Detail));
            var contract = new JoinAlias("contract", typeof(Contract));
            var dom = new DQueryDom(price);
            // The inner join drops price lines whose Contract_ID matches no contract.
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(contract), DQCondition.EQ(contract, "ID", price, "Contract_ID"));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_ID", contract));
            dom.Columns.Add(DQSelectColumn.Field("ID", contract, "Contract_ID"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_ID", price));
            // Distinct collapses repeats: a contract with two price lines for the same goods item
            // still gives a single row.
            dom.Distinct = true;
            return dom.Build();
        }
    }
}
