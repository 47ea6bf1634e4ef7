/*
 * Builds the SQL behind a view of other strike-balance bills (OtherStrikeABalance) whose BillState
 * is one of two values. It follows the same shape as the receipt view, with a different root
 * table, cancellation type, label and date field. A DQueryDom first joins each bill, always by
 * left join, to cancellation totals, department and eight ancestor levels, staff and accounting
 * unit, then filters on state. Build produces a SelectDom onto which fixed-name columns are
 * appended as raw SQL. Those expressions name tables by the alias strings, so both sides must stay
 * in step.
 */
using System;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <总表概述>
    /// 往来款明细_其他冲帐单_视图
    /// </总表概述>
    [LogicName("往来款明细_其他冲帐单_视图")]
    [DFClass]
    [MapToView]
    public class CurrentAccount_OtherStrikeABalance_View : CurrentAccount_Union_View,ICreateView
    {
        /// <summary>
        /// The SelectDom returned here is rebuilt from scratch on every call; no state is kept
        /// between calls.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The raw expressions below use these alias strings as table names, for example
            // "otherStrikeBalance.Money". Changing an alias without its expressions produces SQL
            // that refers to an unknown table.
            JoinAlias jaACFD = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));
            JoinAlias jaOSB = new JoinAlias("otherStrikeBalance", typeof(OtherStrikeABalance));
            JoinAlias jaAccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias jaDept = new JoinAlias("Dept", typeof(Dept));
            // Eight further aliases of the Dept table let the same table be joined once per tree
            // level without name clashes.
            JoinAlias jaDept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias jaDept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias jaDept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias jaDept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias jaDept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias jaDept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias jaDept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias jaDept8 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias jaStaff = new JoinAlias("Staff", typeof(Staff));
            // OtherStrikeABalance is the root, so each row starts from one of its bills and the
            // joined tables only add columns or nulls.
            DQueryDom query = new DQueryDom(jaOSB);
            // The left join keeps bills that have no cancellation row. The extra match on TypeID
            // 1032 ignores cancellation rows stored under any other type.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(jaACFD), DQCondition.And(DQCondition.EQ(jaACFD, "BillID", jaOSB, "ID"),//关联冲账单所需要的条件
                DQCondition.EQ(jaACFD, "TypeID", 1032)));
            // The department join is left, and all eight level joins key off this alias. A bill
            // without a department keeps its row with null department data.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept), DQCondition.EQ(jaOSB, "Dept_ID", jaDept, "ID"));
            // Each ancestor ID on the department is resolved to that level's Dept row to get its
            // name. A missing level yields a null name.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept1), DQCondition.EQ(jaDept, "TreeDeep1ID", jaDept1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept2), DQCondition.EQ(jaDept, "TreeDeep2ID", jaDept2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept3), DQCondition.EQ(jaDept, "TreeDeep3ID", jaDept3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept4), DQCondition.EQ(jaDept, "TreeDeep4ID", jaDept4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept5), DQCondition.EQ(jaDept, "TreeDeep5ID", jaDept5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept6), DQCondition.EQ(jaDept, "TreeDeep6ID", jaDept6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept7), DQCondition.EQ(jaDept, "TreeDeep7ID", jaDept7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept8), DQCondition.EQ(jaDept, "TreeDeep8ID", jaDept8, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaStaff), DQCondition.EQ(jaOSB, "Staff_ID", jaStaff, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaAccountingUnit), DQCondition.EQ(jaOSB, "AccountingUnit_ID", jaAccountingUnit, "ID"));

            // Bills not in the states named 已审核 or 已完毕 are excluded from the view.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(jaOSB, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(jaOSB, "BillState", NameValueTemplate.单据状态.已完毕)));

            // The built query is cast to SelectDom so that expression columns can be added to it.
            SelectDom sql = (SelectDom)query.Build();

            //**********************************增加ExtendColumn列的表达式部分 start**************************//
            sql.Columns.AddExpression("''", "SaleOutStoreIDs");
            sql.Columns.AddExpression("otherStrikeBalance.HeadOffice_ID", "HeadOffice_ID");
            // A strike-balance bill carries no buyer, so these columns hold a typed null and empty
            // strings to fix their names and types.
            sql.Columns.AddExpression("Cast(null as bigint)", "Buyer_ID");
            sql.Columns.AddExpression("''", "Buyer_Code");
            sql.Columns.AddExpression("''", "Buyer_Name");
            // The bill's Money is shown as Credit with Debit null. Balance is the negated Money,
            // so Money 800 gives Credit 800 and Balance -800, and null Money gives null Balance.
            sql.Columns.AddExpression("Cast(null as decimal(28,2))", "Debit");
            sql.Columns.AddExpression("otherStrikeBalance.Money", "Credit");
            sql.Columns.AddExpression("Cast(-1*otherStrikeBalance.Money as decimal(28,2)) ", "Balance");
            // Remaining money is Money less what is already cancelled: 800 minus 300 gives 500.
            // IsNull turns the null from an unmatched left join into 0, so an uncancelled bill
            // shows its full Money.
            sql.Columns.AddExpression("IsNull(otherStrikeBalance.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
            sql.Columns.AddExpression("otherStrikeBalance.ID", "BillID");
            sql.Columns.AddExpression("'其他冲帐单'", "BillType");
            // The bill's EntryTime serves as its bill date and feeds both the day and month
            // columns below.
            sql.Columns.AddExpression("otherStrikeBalance.EntryTime", "BillDate");
            // Convert style 23 gives yyyy-mm-dd. Taking the left seven characters on the next line
            // yields yyyy-mm for the month column.
            sql.Columns.AddExpression("(Convert(nvarchar(10),otherStrikeBalance.EntryTime, 23))", "DayOfBillDate");
            sql.Columns.AddExpression("Left(Convert(nvarchar(10),otherStrikeBalance.EntryTime, 23),7)", "MonthOfBillDate");
            sql.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            sql.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            sql.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            // There is no counter-party accounting unit, so its ID is -1 and its name and
            // organization are empty or null.
            sql.Columns.AddExpression("-1", "OtherAccountingUnit_ID");
            sql.Columns.AddExpression("''", "OtherAccountingUnit_Name");
            sql.Columns.AddExpression("null", "OtherAccountingUnit_Organization_ID");
            sql.Columns.AddExpression("otherStrikeBalance.Remark", "Remark");

            sql.Columns.AddExpression("Staff.ID", "Staff_ID");
            sql.Columns.AddExpression("Staff.Name", "Staff_Name");
            sql.Columns.AddExpression("Dept.ID", "Dept_ID");
            sql.Columns.AddExpression("Dept.Name", "Dept_Name");
            sql.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            sql.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            sql.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            sql.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            sql.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            sql.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            sql.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            sql.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // Ancestor IDs are read from Dept itself rather than the level aliases, so each ID is
            // present even when the matching name came back null.
            sql.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            sql.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            sql.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            sql.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            sql.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            sql.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            sql.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            sql.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            //**********************************增加ExtendColumn列的表达式部分 end**************************//
            return sql;
        }
    }
}
