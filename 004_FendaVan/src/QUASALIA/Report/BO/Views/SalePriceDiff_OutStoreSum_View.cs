/*
 * Averages sales outbound detail line prices per outbound bill and goods item, counting only rows
 * in state 已审核 or 已完毕. SalePriceDiff_Ralation_View joins it as its "outStoreDetail" source.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 销售价格差异查询_出库单汇总_视图
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("销售价格差异查询_出库单汇总_视图")]
    public class SalePriceDiff_OutStoreSum_View : ICreateView
    {
        public long Goods_ID { get; set; }
        public long SaleOutStore_ID { get; set; }
        public Money<decimal>? SaleOutStore_Price { get; set; }

        public ISqlDom CreateView()
        {
            // 出库单
            var outStoreDetail = new JoinAlias("outStoreDetail", typeof(SaleOutStore_Detail));

            // The state condition and grouping fields below name no alias, unlike the output
            // expressions, which use "outStoreDetail".
            var dq = new DQueryDom(outStoreDetail);
            dq.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ("BillState", 单据状态.已审核), DQCondition.EQ("BillState", 单据状态.已完毕)));

            dq.GroupBy.Expressions.Add(DQExpression.Field("Goods_ID"));
            // Each (Goods_ID, SaleOutStore_ID) pair yields one row. This lets the relation view
            // join it one-to-one against the bill summary on those same keys.
            dq.GroupBy.Expressions.Add(DQExpression.Field("SaleOutStore_ID"));

            var dom = (SelectDom)dq.Build();
            dom.Columns.AddExpression("outStoreDetail.Goods_ID", "Goods_ID");
            dom.Columns.AddExpression("outStoreDetail.SaleOutStore_ID", "SaleOutStore_ID");
            // For example, two lines of the same goods on one outbound bill priced 8 and 10 give
            // 9.
            dom.Columns.AddExpression("avg(outStoreDetail.Price)", "SaleOutStore_Price");

            return dom;
        }
    }
}
