/*
 * Builds the SQL view that turns refund bills into rows of the current-account detail shape
 * inherited from CurrentAccount_Union_View. CreateView roots a query at the refund bill and
 * left-joins the already-canceled amount for type 204, the bill's department with its eight
 * tree-level ancestor departments, the staff and the accounting unit, keeping only approved or
 * finished bills. After Build produces a SelectDom, it appends named output columns, filling
 * fields a refund does not carry with typed nulls, empty strings or constants.
 */
#region

using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale.BO;
using System.Data;
using FendaVan.WebPluginFramework;

using FendaVan.WPFFrameworks;
#endregion
namespace FendaVan.Sale.BO.Views
{
    [DFClass, LogicName("往来款明细_退款单_视图"), MapToView]
    public class CurrentAccount_RefundMent_View : CurrentAccount_Union_View, ICreateView
    {
        public ISqlDom CreateView()
        {
            // The alias strings ("alreadyCanceledMoney", "RefundMent", "Dept1" to "Dept8") are
            // written out verbatim in the raw SQL column expressions below, so renaming an alias
            // here means editing those strings too.
            JoinAlias prUnCancelCustomerReceiptBillLinks = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));
            JoinAlias prCustomerReceiptBill = new JoinAlias("RefundMent", typeof(FendaVan.Sale.BO.RefundMent));

            JoinAlias prAccU = new JoinAlias("AccountingUnit", typeof(AccountingUnit));

            JoinAlias prDept = new JoinAlias("Dept", typeof(Dept));
            // One extra Dept alias per tree depth, each joined on the matching TreeDeepNID, so a
            // row can show the name of every ancestor level.
            JoinAlias prDept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias prDept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias prDept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias prDept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias prDept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias prDept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias prDept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias prDept8 = new JoinAlias("Dept8", typeof(Dept));

            JoinAlias prStaff = new JoinAlias("Staff", typeof(Staff));

            DQueryDom qu = new DQueryDom(prCustomerReceiptBill);
            // A left join keeps refunds that have no canceled-amount row. TypeID 204 sits in the
            // join condition rather than in WHERE, so it only limits which link rows match and
            // never drops a refund.
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prUnCancelCustomerReceiptBillLinks), DQCondition.And(DQCondition.EQ(prUnCancelCustomerReceiptBillLinks, "BillID", prCustomerReceiptBill, "ID"), DQCondition.EQ(prUnCancelCustomerReceiptBillLinks, "TypeID", 204)));

            // Every join is left, so a bill with no department, staff or unit still appears, with
            // nulls in those columns.
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept), DQCondition.EQ(prCustomerReceiptBill, "Dept_ID", prDept, "ID"));
            // If the department has fewer levels, for example a null TreeDeep3ID, Dept3 matches
            // nothing and Dept_TreeDeep3Name comes out null.
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept1), DQCondition.EQ(prDept, "TreeDeep1ID", prDept1, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept2), DQCondition.EQ(prDept, "TreeDeep2ID", prDept2, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept3), DQCondition.EQ(prDept, "TreeDeep3ID", prDept3, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept4), DQCondition.EQ(prDept, "TreeDeep4ID", prDept4, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept5), DQCondition.EQ(prDept, "TreeDeep5ID", prDept5, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept6), DQCondition.EQ(prDept, "TreeDeep6ID", prDept6, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept7), DQCondition.EQ(prDept, "TreeDeep7ID", prDept7, "ID"));
            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prDept8), DQCondition.EQ(prDept, "TreeDeep8ID", prDept8, "ID"));

            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prStaff), DQCondition.EQ(prCustomerReceiptBill, "Staff_ID", prStaff, "ID"));

            qu.From.AddJoin(JoinType.Left, new DQDmoSource(prAccU), DQCondition.EQ(prCustomerReceiptBill, "AccountingUnit_ID", prAccU, "ID"));
            //只显示审核后的单据
            ((DQGroupCondition)qu.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(prCustomerReceiptBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核), DQCondition.EQ(prCustomerReceiptBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));

            
            // Columns are added to the built SelectDom rather than to the query, so each
            // expression is raw SQL and is not checked against the joined sources.
            SelectDom view = (SelectDom)qu.Build(Decide.DbType, Decide.DbmsType);
            // Sale-out and buyer fields do not apply to refunds, so they are emitted as empty
            // strings or a bigint-typed null.
            view.Columns.AddExpression("''", "SaleOutStoreIDs");
            view.Columns.AddExpression("RefundMent.HeadOffice_ID", "HeadOffice_ID");
            view.Columns.AddExpression("Cast(null as bigint)", "Buyer_ID");
            view.Columns.AddExpression("''", "Buyer_Code");
            view.Columns.AddExpression("''", "Buyer_Name");
            // Typed nulls give these columns a definite SQL type even though every value is null.
            view.Columns.AddExpression("Cast(null as decimal(28,2))", "Debit");
            // A refund is booked as a negative credit with no debit, while Balance keeps the raw
            // amount: Money 150.00 gives Credit -150.00 and Balance 150.00.
            view.Columns.AddExpression("Cast(-1*RefundMent.Money  as decimal(28,2)) ", "Credit");
            view.Columns.AddExpression("RefundMent.Money", "Balance");
            // Both sides fall back to 0, so a refund with no matching canceled row still gets a
            // value: Money 150 and canceled 40 give 110, and Money 150 with no link row gives 150.
            view.Columns.AddExpression("IsNull(RefundMent.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
            view.Columns.AddExpression("RefundMent.ID", "BillID");
            view.Columns.AddExpression("'退款单'", "BillType");
            view.Columns.AddExpression("RefundMent.RefundMentDate", "BillDate");
            // Style 23 formats the date as yyyy-mm-dd. The month column takes the first 7
            // characters of that, giving yyyy-mm.
            view.Columns.AddExpression("(Convert(nvarchar(10),RefundMent.RefundMentDate, 23))", "DayOfBillDate");
            view.Columns.AddExpression(string.Format("Left(Convert(nvarchar(10),{0}.{1}, 23),7)", prCustomerReceiptBill.Alias, "RefundMentDate"), "MonthOfBillDate");
            view.Columns.AddExpression(string.Format("{0}.{1}", prAccU.Alias, "ID"), "AccountingUnit_ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prAccU.Alias, "Name"), "AccountingUnit_Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", prAccU.Alias, "Organization_ID"), "AccountingUnit_Organization_ID");
            // A refund has no counterpart unit, so these three columns are constants: -1, an empty
            // string and null. string.Format only passes the literal through.
            view.Columns.AddExpression(string.Format("{0}", "-1"), "OtherAccountingUnit_ID");
            view.Columns.AddExpression(string.Format("{0}", "''"), "OtherAccountingUnit_Name");
            view.Columns.AddExpression(string.Format("{0}", "null"), "OtherAccountingUnit_Organization_ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prCustomerReceiptBill.Alias, "Remark"), "Remark");
            view.Columns.AddExpression(string.Format("{0}.{1}", prStaff.Alias, "ID"), "Staff_ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prStaff.Alias, "Name"), "Staff_Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "ID"), "Dept_ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "Name"), "Dept_Name");
            // These use the literal aliases "Dept1" to "Dept8" instead of the Alias properties, so
            // they depend on the names given when the aliases were created.
            view.Columns.AddExpression(string.Format("{0}.{1}","Dept1","Name"), "Dept_TreeDeep1Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept2", "Name"), "Dept_TreeDeep2Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept3", "Name"), "Dept_TreeDeep3Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept4", "Name"), "Dept_TreeDeep4Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept5", "Name"), "Dept_TreeDeep5Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept6", "Name"), "Dept_TreeDeep6Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept7", "Name"), "Dept_TreeDeep7Name");
            view.Columns.AddExpression(string.Format("{0}.{1}", "Dept8", "Name"), "Dept_TreeDeep8Name"); 
            // Ancestor IDs come from the bill's own Dept row, not from the joined DeptN rows, so
            // an ID can be present even when the matching ancestor name is null.
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep1ID"), "Dept_TreeDeep1ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep2ID"), "Dept_TreeDeep2ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep3ID"), "Dept_TreeDeep3ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep4ID"), "Dept_TreeDeep4ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep5ID"), "Dept_TreeDeep5ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep6ID"), "Dept_TreeDeep6ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep7ID"), "Dept_TreeDeep7ID");
            view.Columns.AddExpression(string.Format("{0}.{1}", prDept.Alias, "TreeDeep8ID"), "Dept_TreeDeep8ID");

            return view;
        }
    }
}
