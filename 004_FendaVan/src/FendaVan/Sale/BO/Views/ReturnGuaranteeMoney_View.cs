/*
 * Builds a flat, ungrouped row set of approved guarantee-money return bills. Each bill is enriched
 * with its buyer, head office, accounting unit, staff, creator, checker, and its department with
 * eight ancestor levels. Every join is a left join on the joined table's ID, so a bill missing any
 * related record still appears, with nulls in those columns. After the DQuery builder produces
 * FROM and WHERE, the output columns are appended as raw SQL that names the table aliases, so
 * alias strings and column expressions must stay in step. The money enters as a debit, and Credit
 * is always null.
 */
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 保证金退款单视图
    /// </summary>
    [DFClass]
    [MapToView]
    [LogicName("保证金退款单视图")]
    public class ReturnGuaranteeMoney_View : GuaranteeMoney_Union_View, FendaVan.WebPluginFramework.ICreateView
    {
        public ISqlDom CreateView()
        {
            // The raw column expressions below refer to the alias strings, not the variable names.
            // Two aliases share WpfUser and nine share Dept, so each needs a distinct name.
            var t1 = new JoinAlias("ReturnGuaranteeMoney", typeof(ReturnGuaranteeMoney));
            var t_buyer = new JoinAlias("buyer", typeof(Buyer));
            var t_headOffice = new JoinAlias("headOffice", typeof(HeadOffice));
            var t_accountingunit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            var t_staff = new JoinAlias("Staff", typeof(Staff));
            var t_WpfUser = new JoinAlias("WpfUser", typeof(WpfUser));
            var t_WpfUser2 = new JoinAlias("WpfUser2", typeof(WpfUser));
            var t_dept = new JoinAlias("Dept", typeof(Dept));
            var t_dept1 = new JoinAlias("Dept1", typeof(Dept));
            var t_dept2 = new JoinAlias("Dept2", typeof(Dept));
            var t_dept3 = new JoinAlias("Dept3", typeof(Dept));
            var t_dept4 = new JoinAlias("Dept4", typeof(Dept));
            var t_dept5 = new JoinAlias("Dept5", typeof(Dept));
            var t_dept6 = new JoinAlias("Dept6", typeof(Dept));
            var t_dept7 = new JoinAlias("Dept7", typeof(Dept));
            var t_dept8 = new JoinAlias("Dept8", typeof(Dept));

            var query = new DQueryDom(t1);
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_buyer), DQCondition.EQ(t1, "Buyer_ID", t_buyer, "ID"));
            // The head office is reached through the buyer, not from the bill itself, so a bill
            // whose buyer row is missing gets a null HeadOffice_ID.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_headOffice), DQCondition.EQ(t_buyer, "HeadOffice_ID", t_headOffice, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept), DQCondition.EQ(t1, "Dept_ID", t_dept, "ID"));
            // Dept1 to Dept8 resolve the ancestor IDs stored on the bill's department; when a
            // level's ID is null, the left join yields null for that level's name.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept1), DQCondition.EQ(t_dept, "TreeDeep1ID", t_dept1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept2), DQCondition.EQ(t_dept, "TreeDeep2ID", t_dept2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept3), DQCondition.EQ(t_dept, "TreeDeep3ID", t_dept3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept4), DQCondition.EQ(t_dept, "TreeDeep4ID", t_dept4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept5), DQCondition.EQ(t_dept, "TreeDeep5ID", t_dept5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept6), DQCondition.EQ(t_dept, "TreeDeep6ID", t_dept6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept7), DQCondition.EQ(t_dept, "TreeDeep7ID", t_dept7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_dept8), DQCondition.EQ(t_dept, "TreeDeep8ID", t_dept8, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_accountingunit), DQCondition.EQ(t1, "AccountingUnit_ID", t_accountingunit, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_staff), DQCondition.EQ(t1, "Staff_ID", t_staff, "ID"));
            // WpfUser2 is joined on CreateUser_ID and WpfUser on CheckUser_ID, matching the
            // CreateUser_* and CheckUser_* columns selected later.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_WpfUser2), DQCondition.EQ(t1, "CreateUser_ID", t_WpfUser2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(t_WpfUser), DQCondition.EQ(t1, "CheckUser_ID", t_WpfUser, "ID"));
            // Only the approved state qualifies here, whereas the unsettled-amount views also
            // accept the finished state.
            query.Where.Conditions.Add(DQCondition.EQ(t1, "BillState", NameValueTemplate.单据状态.已审核));
            // No GroupBy is added, so as long as each joined ID identifies one row, the view
            // returns one row per qualifying bill.
            var select = query.Build(DbProviderType.OleDb, DbmsType.MsSql) as SelectDom;
            select.Columns.AddExpression("ReturnGuaranteeMoney.ID", "BillID");
            select.Columns.AddExpression("ReturnGuaranteeMoney.ReturnDate", "Date");
            select.Columns.AddExpression("ReturnGuaranteeMoney.BillState", "BillState");
            select.Columns.AddExpression("ReturnGuaranteeMoney.Remark", "Remark");
            // The type ID is cast to smallint so the constant has a fixed small integer type, as
            // the other views in this set do for theirs.
            select.Columns.AddExpression(string.Format("cast({0} as smallint)", DmoTypeIDAttribute.GetID(typeof(ReturnGuaranteeMoney))), "BillType");
            // Buyer_ID comes from the joined buyer row rather than from the bill's own Buyer_ID,
            // so it is null when the referenced buyer does not exist; the same holds for the
            // accounting unit, staff and user IDs below.
            select.Columns.AddExpression("buyer.ID", "Buyer_ID");
            select.Columns.AddExpression("buyer.Name", "Buyer_Name");
            select.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            select.Columns.AddExpression("buyer.HeadOffice_ID", "HeadOffice_ID");
            select.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            // A return is recorded only on the debit side. A bill with Money 500 yields Credit
            // null, Debit 500 and Balance 500, and a null Money yields 0 for both Debit and
            // Balance.
            select.Columns.AddExpression("null", "Credit");
            select.Columns.AddExpression("IsNull(ReturnGuaranteeMoney.Money,0)", "Debit");
            select.Columns.AddExpression("IsNull(ReturnGuaranteeMoney.Money,0)", "Balance");
            select.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            select.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            select.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            select.Columns.AddExpression("Staff.ID", "Staff_ID");
            select.Columns.AddExpression("Staff.Name", "Staff_Name");
            select.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
            select.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");
            select.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
            select.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");
            select.Columns.AddExpression("Dept.ID", "Dept_ID");
            select.Columns.AddExpression("Dept.Name", "Dept_Name");
            select.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            select.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            select.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            select.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            select.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            select.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            select.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            select.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // These ancestor IDs come straight from the bill's department row. They stay set even
            // when the matching Dept1 to Dept8 row is missing, in which case only the name column
            // is null.
            select.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            return select;
        }
    }

}
