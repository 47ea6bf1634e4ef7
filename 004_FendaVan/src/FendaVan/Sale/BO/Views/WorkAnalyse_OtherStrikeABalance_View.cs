/*
 * Adds other write-off bills to the operating summary. Each OtherStrikeABalance bill in audited or
 * finished state that has a head office gives one row, with the fixed BillType '其他冲帐单', the bill's
 * EntryTime as Date and its Money. Buyer, goods and catalog columns are null, so the row keeps the
 * same fourteen aliases and order as the other child views of WorkAnalyse_Union_View.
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
    /// 会计汇总表视图
    /// </summary>
    [LogicName("经营汇总表_其他冲帐单_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_OtherStrikeABalance_View : WorkAnalyse_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            var otherStrikeABalance = new JoinAlias("OtherStrikeABalance", typeof(OtherStrikeABalance));
            var headOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));

            var query = new DQueryDom(otherStrikeABalance);
            // A bill with no matching head office is dropped by this inner join.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headOffice),
                DQCondition.EQ(otherStrikeABalance, "HeadOffice_ID", headOffice, "ID"));

            // Bills in any state other than 已审核 or 已完毕 are excluded.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(otherStrikeABalance, "BillState", 单据状态.已审核),
                                                      DQCondition.EQ(otherStrikeABalance, "BillState", 单据状态.已完毕)));
            var sel = (SelectDom)query.Build();

            sel.Columns.AddExpression("OtherStrikeABalance.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("OtherStrikeABalance.EntryTime", "Date");
            // The fixed label is what separates these rows from the '冲帐' rows that the sales view
            // gives for unmatched SystemSign_ID values.
            sel.Columns.AddExpression("'其他冲帐单'", "BillType");
            sel.Columns.AddExpression("null", "Buyer_ID");
            sel.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sel.Columns.AddExpression("headOffice.Dept_ID", "Dept_ID");
            sel.Columns.AddExpression("headOffice.Zone_ID", "Zone_ID");
            sel.Columns.AddExpression("headOffice.BuyerClass_ID", "BuyerClass_ID");
            sel.Columns.AddExpression("headOffice.Staff_ID", "Staff_ID");
            // The amount is copied from the bill without a sign change.
            sel.Columns.AddExpression("OtherStrikeABalance.Money", "Money");
            // TaxRate, Goods_ID, MainUnitNum and Catalog34_ID do not apply to this bill and are
            // set to null to keep the shared column set.
            sel.Columns.AddExpression("null", "TaxRate");
            sel.Columns.AddExpression("null", "Goods_ID");
            sel.Columns.AddExpression("null", "MainUnitNum");
            sel.Columns.AddExpression("null", "Catalog34_ID");

            return sel;
        }

        #endregion
    }
}
