/*
 * Adds payment receipt bills to the operating summary. Each audited or finished Gathering row that
 * has a head office becomes one row with the fixed BillType '收款单' and the bill's Money. Buyer and
 * goods columns are null, which keeps the fourteen-column shape shared with the other child views
 * of WorkAnalyse_Union_View.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 收款单视图
    /// </summary>
    [LogicName("经营汇总表_收款单_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_Gathering_View : WorkAnalyse_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            var gathering = new JoinAlias("gathering", typeof(Gathering));
            var headOffice = new JoinAlias("headOffice", typeof(HeadOffice));

            var query = new DQueryDom(gathering);
            // The inner join drops any gathering bill whose HeadOffice_ID finds no head office.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headOffice),
                DQCondition.EQ(gathering, "HeadOffice_ID", headOffice, "ID"));

            // Only 已审核 or 已完毕 bills are kept.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(gathering, "BillState", 单据状态.已审核),
                                                      DQCondition.EQ(gathering, "BillState", 单据状态.已完毕)));
            var sel = (SelectDom)query.Build();

            sel.Columns.AddExpression("gathering.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("gathering.GatheringDate", "Date");
            // This constant string is the only way these rows can be told apart from refund and
            // other write-off rows in the combined view.
            sel.Columns.AddExpression("'收款单'", "BillType");
            // The bill carries no buyer here, so rows are tied to a customer only through the head
            // office columns.
            sel.Columns.AddExpression("null", "Buyer_ID");
            sel.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sel.Columns.AddExpression("headOffice.Dept_ID", "Dept_ID");
            sel.Columns.AddExpression("headOffice.Zone_ID", "Zone_ID");
            sel.Columns.AddExpression("headOffice.BuyerClass_ID", "BuyerClass_ID");
            sel.Columns.AddExpression("headOffice.Staff_ID", "Staff_ID");
            sel.Columns.AddExpression("gathering.Money", "Money");
            // The goods-level columns do not apply to a receipt and are filled with null.
            sel.Columns.AddExpression("null", "TaxRate");
            sel.Columns.AddExpression("null", "Goods_ID");
            sel.Columns.AddExpression("null", "MainUnitNum");
            sel.Columns.AddExpression("null", "Catalog34_ID");

            return sel;
        }

        #endregion
    }
}
