/*
 * Defines a view giving, for each Buyer_ID, the latest OrderTime among Order rows whose BillState
 * is not 单据状态.已作废. CreateView builds a grouped DQueryDom on Order and returns the SelectDom built
 * from it, and the OrderTime and Buyer_ID properties receive its two output columns.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;

namespace FendaVan.Sale.BO.Views
{
    [MapToView]
    [LogicName("订单上次订货日期_视图")]
    [DFClass]
    public class Order_LastOrderTime_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            JoinAlias orderAlias = new JoinAlias("_Order", typeof(FendaVan.Sale.BO.Order));
            DQueryDom dom = new DQueryDom(orderAlias);
            dom.Columns.Add(DQSelectColumn.Max("OrderTime", "OrderTime"));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Buyer_ID"));
            // InEQ drops rows in that state before grouping. Orders with a null Buyer_ID still
            // group together into one row, which the nullable Buyer_ID property can hold.
            dom.Where.Conditions.Add(DQCondition.InEQ("BillState", 单据状态.已作废));
            SelectDom sdom = dom.Build(DbProviderType.AseManaged520, DbmsType.SQL2005) as SelectDom;
            return sdom;
        }

        #region Properties

        [DFPrompt("日期")]
        [LogicName("上次订货日期")]
        public System.DateTime OrderTime
        {
            get;
            set;
        }

        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public System.Nullable<System.Int64> Buyer_ID
        {
            get;
            set;
        }
        
         

        #endregion
    }
}
