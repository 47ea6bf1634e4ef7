/*
 * Builds a grouped SQL view that totals approved receipt detail lines for each item and each
 * completion bill they reference. The combined comparison view joins this total onto each
 * completion line. CreateView joins each detail line to its header, keeps approved headers and
 * lines that carry a ProduceFinish_ID, and groups by item and bill. It then adds the key and
 * summed quantity columns to the built select.
 */
namespace FendaVan.Sale.BO.Views {
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using FendaVan.Sale.BO;
    using Forks.Utils;
    using System.Windows;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.Utils.Data;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    
    
    [DFClass()]
    [LogicName("生产完工与成品入库对比_成品入库_视图")]
    [MapToView()]
    public class GoodsInStoreProduceFinishCompare_GoodsInStore_View : ICreateView {
        
        public ISqlDom CreateView() {
            JoinAlias _GoodsInStore = new JoinAlias("GoodsInStore", typeof(FendaVan.Sale.BO.GoodsInStore));
            JoinAlias _GoodsInStore_Detail = new JoinAlias("GoodsInStore_Detail", typeof(FendaVan.Sale.BO.GoodsInStore_Detail));
            DQueryDom qDom = new DQueryDom(_GoodsInStore_Detail);
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_GoodsInStore), DQCondition.EQ(_GoodsInStore_Detail, "GoodsInStore_ID", _GoodsInStore, "ID"));
            qDom.Where.Conditions.Add(DQCondition.EQ(_GoodsInStore, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核));
            // Receipt lines not tied to a completion bill are dropped here. Without this filter
            // they would form a group with a null ProduceFinish_ID, and that group could never
            // match the combined view's equality join.
            qDom.Where.Conditions.Add(DQCondition.IsNotNull(DQExpression.Field("ProduceFinish_ID")));
            qDom.GroupBy.Expressions.Add(DQExpression.Field("Goods_ID"));
            qDom.GroupBy.Expressions.Add(DQExpression.Field("ProduceFinish_ID"));
            SelectDom sdom = (SelectDom)qDom.Build(DbProviderType.SqlClient, DbmsType.SQLServer2005);
            sdom.Columns.AddExpression("GoodsInStore_Detail.Goods_ID", "Goods_ID");
            sdom.Columns.AddExpression("GoodsInStore_Detail.ProduceFinish_ID", "ProduceFinish_ID");
            // Example: two approved lines for item 7 against bill 12, with MainUnitNum 5 and 3,
            // give one row with InStoreMainUnitNum 8. SQL SUM skips nulls.
            sdom.Columns.AddExpression("sum(GoodsInStore_Detail.MainUnitNum)", "InStoreMainUnitNum");
            sdom.Columns.AddExpression("sum(GoodsInStore_Detail.SecondaryUnit1Num)", "InStoreSecondaryUnit1Num");
            return sdom;
        }
        
        [LogicName("成品入库数量")]
        public Nullable<Money<decimal>> InStoreMainUnitNum { get; set; }
        
        [LogicName("成品入库辅数量")]
        public Nullable<Money<decimal>> InStoreSecondaryUnit1Num { get; set; }
        
        public Nullable<Int64> Goods_ID { get; set; }
        
        public Nullable<Int64> ProduceFinish_ID { get; set; }
    }
}
