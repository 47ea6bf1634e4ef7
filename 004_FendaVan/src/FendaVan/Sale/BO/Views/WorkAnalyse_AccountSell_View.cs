/*
 * Builds the sales part of the operating summary: one row per detail line of an accounting bill,
 * joined to the bill's goods, its head office and a per-bill count from
 * WorkAnalyse_AccountMoneyAverage_View. DQueryDom sets up the joins and the bill-state filter. The
 * built SelectDom then gets its whole select list as raw SQL text that names the join aliases, so
 * renaming an alias means editing those strings too. The fourteen output aliases, and their order,
 * are the same as in the other child views listed by WorkAnalyse_Union_View, whose properties this
 * class inherits.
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
using QUASALIA.Report.BO.Views;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 会计汇总表视图
    /// </summary>
    [LogicName("经营汇总表_销售_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_AccountSell_View : WorkAnalyse_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            var accountBill = new JoinAlias("AccountBill", typeof(AccountBill));
            var accountBill_Detail = new JoinAlias("AccountBill_Detail", typeof(AccountBill_Detail));
            var workAnalyse_AccountMoneyAverage_View = new JoinAlias("WorkAnalyse_AccountMoneyAverage_View", typeof(QUASALIA.Report.BO.Views.WorkAnalyse_AccountMoneyAverage_View));
            var headOffice = new JoinAlias("headOffice", typeof(HeadOffice));
            var goods = new JoinAlias("goods", typeof(Goods));

            var query = new DQueryDom(accountBill);
            // All joins are inner, so a detail line drops out if its bill has no row in the
            // average view, its goods row is missing, or the bill's head office is missing.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(accountBill_Detail),
                DQCondition.EQ(accountBill, "ID", accountBill_Detail, "AccountBill_ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(workAnalyse_AccountMoneyAverage_View),
                DQCondition.EQ(accountBill, "ID", workAnalyse_AccountMoneyAverage_View, "AccountBillID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(goods),
                DQCondition.EQ(accountBill_Detail, "Goods_ID", goods, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headOffice),
                DQCondition.EQ(accountBill, "HeadOffice_ID", headOffice, "ID"));

            // Only bills whose BillState is 已审核 or 已完毕 are kept.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(accountBill, "BillState", 单据状态.已审核),
                                                      DQCondition.EQ(accountBill, "BillState", 单据状态.已完毕)));
            // Columns are added to the built SelectDom and not to the DQueryDom, so the select
            // list holds only the expressions below.
            var sel = (SelectDom)query.Build();

            sel.Columns.AddExpression("accountBill.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("accountBill.EntryTime", "Date");
            // SystemSign_ID 1 or 4 gives '销售发货' and 2 gives '销售退货'. Any other value, null included
            // (a null comparison is never true), falls through to '冲帐'.
            sel.Columns.AddExpression("case when accountBill.SystemSign_ID=1 or accountBill.SystemSign_ID=4 then '销售发货' when accountBill.SystemSign_ID=2 then '销售退货' else '冲帐' end", "BillType");
            sel.Columns.AddExpression("accountBill.Buyer_ID", "Buyer_ID");
            sel.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sel.Columns.AddExpression("headOffice.Dept_ID", "Dept_ID");
            sel.Columns.AddExpression("headOffice.Zone_ID", "Zone_ID");
            sel.Columns.AddExpression("headOffice.BuyerClass_ID", "BuyerClass_ID");
            sel.Columns.AddExpression("headOffice.Staff_ID", "Staff_ID");
            // The bill's header Money repeats on each joined detail line, so it is divided by the
            // view's Count. For Money 100 and Count 3, each row gets 33.333333 after the cast to
            // six decimals.
            sel.Columns.AddExpression("Cast(AccountBill.Money/WorkAnalyse_AccountMoneyAverage_View.Count as decimal(28,6))", "Money");
            sel.Columns.AddExpression("goods.TaxRate/100", "TaxRate");
            sel.Columns.AddExpression("goods.ID", "Goods_ID");
            sel.Columns.AddExpression("AccountBill_Detail.MainUnitNum", "MainUnitNum");
            sel.Columns.AddExpression("goods.Catalog34_ID","Catalog34_ID");

            return sel;
        }

        #endregion
    }
}
