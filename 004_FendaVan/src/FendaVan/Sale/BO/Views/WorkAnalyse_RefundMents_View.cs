/*
 * Adds refund bills to the operating summary. Each RefundMent in audited or finished state that
 * has a head office becomes one row with the fixed BillType '退款单', its RefundMentDate as Date and
 * its Money. Buyer, goods and catalog columns are null, matching the column set and order of the
 * other child views of WorkAnalyse_Union_View.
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
    /// 退款单视图
    /// </summary>
    [LogicName("经营汇总表_退款单_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_RefundMents_View : WorkAnalyse_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            var refundMents = new JoinAlias("refundMents", typeof(RefundMent));
            var headOffice = new JoinAlias("headOffice", typeof(HeadOffice));


            var query = new DQueryDom(refundMents);
            // The inner join removes refunds whose HeadOffice_ID has no matching head office.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headOffice), 
                DQCondition.EQ(refundMents, "HeadOffice_ID", headOffice, "ID"));
            
            // Only bills in the 已审核 or 已完毕 state reach the summary.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(refundMents, "BillState", 单据状态.已审核),
                                                      DQCondition.EQ(refundMents, "BillState", 单据状态.已完毕)));
            var sel = (SelectDom)query.Build();

            sel.Columns.AddExpression("refundMents.AccountingUnit_ID", "AccountingUnit_ID");
            // The refund's own date field is used, so Date carries a different source field for
            // each child view.
            sel.Columns.AddExpression("refundMents.RefundMentDate", "Date");
            sel.Columns.AddExpression("'退款单'", "BillType");
            sel.Columns.AddExpression("null", "Buyer_ID");
            sel.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sel.Columns.AddExpression("headOffice.Dept_ID", "Dept_ID");
            sel.Columns.AddExpression("headOffice.Zone_ID", "Zone_ID");
            sel.Columns.AddExpression("headOffice.BuyerClass_ID", "BuyerClass_ID");
            sel.Columns.AddExpression("headOffice.Staff_ID", "Staff_ID");
            // Money is taken as stored, with no sign change, so the refund amount has the same
            // sign it has on the bill.
            sel.Columns.AddExpression("refundMents.Money", "Money");
            // These columns only have values on sales rows and stay null here.
            sel.Columns.AddExpression("null", "TaxRate");
            sel.Columns.AddExpression("null", "Goods_ID");
            sel.Columns.AddExpression("null", "MainUnitNum");
            sel.Columns.AddExpression("null", "Catalog34_ID");

            return sel;
        }

        #endregion
    }
}
