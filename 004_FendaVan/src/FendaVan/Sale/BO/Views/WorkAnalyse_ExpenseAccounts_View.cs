/*
 * Builds the expense part of the operating summary: one row per expense account detail line whose
 * header bill is audited or finished. The detail's subject name becomes BillType and its allocated
 * amount becomes Money. The rows are shaped to the same fourteen aliases, in the same order, as
 * the other child views of WorkAnalyse_Union_View. Goods-related columns are null.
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
    [LogicName("经营汇总表_销售_视图")]
    [DFClass]
    [MapToView]
    public class WorkAnalyse_ExpenseAccounts_View : WorkAnalyse_Union_View, ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            var expenseAccount = new JoinAlias("expenseAccount", typeof(ExpenseAccount));
            var expenseAccountDetail = new JoinAlias("expenseAccountDetail", typeof(ExpenseAccount_Detail));
            var subject = new JoinAlias("subject", typeof(Subject));
            var buyer = new JoinAlias("buyer", typeof(Buyer));
            var headOffice = new JoinAlias("headOffice", typeof(HeadOffice));

            // The query starts from the detail table, so each output row stands for one detail
            // line and not one bill.
            var query = new DQueryDom(expenseAccountDetail);
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(expenseAccount),
                DQCondition.EQ(expenseAccount, "ID", expenseAccountDetail, "ExpenseAccount_ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(subject),
                DQCondition.EQ(expenseAccountDetail, "Subject_ID", subject, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(buyer),
                DQCondition.EQ(expenseAccountDetail, "Buyer_ID", buyer, "ID"));
            // The head office is reached through the detail's buyer, not through the bill header.
            // A detail line without a buyer, or a buyer without a head office, is dropped by these
            // inner joins.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headOffice),
                DQCondition.EQ(buyer, "HeadOffice_ID", headOffice, "ID"));

            // The state filter reads the header bill, so every detail line of a bill in another
            // state is left out.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(expenseAccount, "BillState", 单据状态.已审核),
                                                      DQCondition.EQ(expenseAccount, "BillState", 单据状态.已完毕)));
            var sel = (SelectDom)query.Build();

            sel.Columns.AddExpression("expenseAccount.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("expenseAccountDetail.EntryDate", "Date");
            // A subject with a null name gives an empty BillType instead of null.
            sel.Columns.AddExpression("isnull(subject.Name,'')", "BillType");
            sel.Columns.AddExpression("buyer.ID", "Buyer_ID");
            sel.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sel.Columns.AddExpression("headOffice.Dept_ID", "Dept_ID");
            sel.Columns.AddExpression("headOffice.Zone_ID", "Zone_ID");
            sel.Columns.AddExpression("headOffice.BuyerClass_ID", "BuyerClass_ID");
            sel.Columns.AddExpression("headOffice.Staff_ID", "Staff_ID");
            // The amount is taken per detail line, so a bill's rows are not divided the way the
            // sales view divides its header amount.
            sel.Columns.AddExpression("expenseAccountDetail.AllocateMoney", "Money");
            // These three columns only have values on sales rows and stay null here, so the
            // columns still line up with the other child views.
            sel.Columns.AddExpression("null", "TaxRate");
            sel.Columns.AddExpression("null", "Goods_ID");
            sel.Columns.AddExpression("null", "MainUnitNum");
            sel.Columns.AddExpression("expenseAccountDetail.Catalog34_ID", "Catalog34_ID");

            return sel;
        }

        #endregion
    }
}
