/*
 * Builds an ungrouped SQL view with one row for each detail line of an approved completion bill.
 * The bill's ID, date, production unit and staff are copied from the header, and the item, batch
 * and both quantities from the line. The combined comparison view uses this view as its root and
 * matches it to receipt totals on ProduceFinish_ID and Goods_ID.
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
    [LogicName("生产完工与成品入库对比_生产完工_视图")]
    [MapToView()]
    public class GoodsInStoreProduceFinishCompare_ProduceFinish_View : ICreateView {
        
        public ISqlDom CreateView() {
            JoinAlias _produceFinish = new JoinAlias("produceFinish", typeof(FendaVan.Sale.BO.ProduceFinish));
            JoinAlias _produceFinishDetail = new JoinAlias("produceFinishDetail", typeof(FendaVan.Sale.BO.ProduceFinish_Detail));
            DQueryDom qDom = new DQueryDom(_produceFinishDetail);
            // This inner join on the header ID gives each detail line its own bill's header
            // fields, so the approval filter below tests the header's state.
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_produceFinish), DQCondition.EQ(_produceFinish, "ID", _produceFinishDetail, "ProduceFinish_ID"));
            qDom.Where.Conditions.Add(DQCondition.EQ(_produceFinish, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核));
            SelectDom sdom = (SelectDom)qDom.Build(DbProviderType.SqlClient, DbmsType.SQLServer2005);
            // These aliases equal the property names below and the column names the combined view
            // reads, such as produceFinish.FinishTime. The header Date column is renamed to
            // FinishTime.
            sdom.Columns.AddExpression("produceFinish.ID", "ProduceFinish_ID");
            sdom.Columns.AddExpression("produceFinish.Date", "FinishTime");
            sdom.Columns.AddExpression("produceFinish.ProductionUnit_ID", "ProductionUnit_ID");
            sdom.Columns.AddExpression("produceFinish.Staff_ID", "Staff_ID");
            sdom.Columns.AddExpression("produceFinishDetail.Goods_ID", "Goods_ID");
            sdom.Columns.AddExpression("produceFinishDetail.BatchNo_ID", "BatchNo_ID");
            // Quantities are per line, not summed, so a bill with two lines for one item gives two
            // rows.
            sdom.Columns.AddExpression("produceFinishDetail.MainUnitNum", "MainUnitNum");
            sdom.Columns.AddExpression("produceFinishDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            return sdom;
        }
        
        [LogicName("完工日期")]
        public Nullable<DateTime> FinishTime { get; set; }
        
        [DFPrompt("生产单位")]
        [LogicName("生产单位ID")]
        public Nullable<Int64> ProductionUnit_ID { get; set; }
        
        [DFPrompt("入库人")]
        [LogicName("销售人员ID")]
        public Nullable<Int64> Staff_ID { get; set; }
        
        [LogicName("辅数量")]
        public Nullable<Money<decimal>> SecondaryUnit1Num { get; set; }
        
        [LogicName("数量")]
        public Nullable<Money<decimal>> MainUnitNum { get; set; }
        
        [LogicName("批号")]
        public Nullable<Int64> BatchNo_ID { get; set; }
        
        public Nullable<Int64> Goods_ID { get; set; }
        
        public Nullable<Int64> ProduceFinish_ID { get; set; }
    }
}
