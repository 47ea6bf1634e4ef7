/*
 * Builds the SQL behind a view of receipt (Gathering) bills whose BillState is one of two values.
 * It left-joins each bill to its cancellation totals, its department and that department's eight
 * tree-level ancestors, its staff member and its accounting unit. The DQueryDom joins and filter
 * are set up first. Build then turns them into a SelectDom, and fixed-name columns are appended to
 * it as raw SQL text. That text names the join aliases by their strings, so an alias and the
 * expressions that use it must change together.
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
    /// 往来款明细_收款单_视图
    /// </总表概述>
    [LogicName("往来款明细_收款单_视图")]
    [MapToView]
    [DFClass]
    public class CurrentAccount_Gathering_View : CurrentAccount_Union_View,ICreateView
    {
        /// <summary>
        /// Nothing is cached; each call assembles and returns a fresh SelectDom from the same
        /// joins, filter and column list.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias strings here are the table names the raw column expressions use, such as
            // "Gathering.Money" or "alreadyCanceledMoney.AlreadyCanceledMoney". Renaming one
            // without the other yields SQL that refers to an unknown table.
            JoinAlias jaACFD = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));
            JoinAlias jaGathering = new JoinAlias("Gathering", typeof(Gathering));
            JoinAlias jaAccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias jaDept = new JoinAlias("Dept", typeof(Dept));
            // Dept1 to Dept8 are separate aliases of one Dept table, one per tree level, because a
            // table joined more than once needs a distinct name for each join.
            JoinAlias jaDept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias jaDept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias jaDept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias jaDept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias jaDept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias jaDept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias jaDept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias jaDept8 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias jaStaff = new JoinAlias("Staff", typeof(Staff));
            // Gathering is the root source, so rows come from Gathering bills that pass the
            // filter, with the other tables attached through the joins below.
            DQueryDom query = new DQueryDom(jaGathering);
            // This is a left join, so a bill with no cancellation row is kept with a null
            // AlreadyCanceledMoney. The TypeID test admits only rows recorded under the fixed
            // value 197.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(jaACFD), DQCondition.And(DQCondition.EQ(jaACFD, "BillID", jaGathering, "ID"),//关联冲账单所需要的条件
                DQCondition.EQ(jaACFD, "TypeID", 197)));
            // Every later Dept join hangs off this alias. A bill with no matching department
            // therefore gets null department columns at all levels but still appears.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept), DQCondition.EQ(jaGathering, "Dept_ID", jaDept, "ID"));
            // Each TreeDeepNID of the bill's department is joined to its own alias to fetch that
            // level's name. An unset level gives a null name without dropping the row.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept1), DQCondition.EQ(jaDept, "TreeDeep1ID", jaDept1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept2), DQCondition.EQ(jaDept, "TreeDeep2ID", jaDept2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept3), DQCondition.EQ(jaDept, "TreeDeep3ID", jaDept3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept4), DQCondition.EQ(jaDept, "TreeDeep4ID", jaDept4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept5), DQCondition.EQ(jaDept, "TreeDeep5ID", jaDept5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept6), DQCondition.EQ(jaDept, "TreeDeep6ID", jaDept6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept7), DQCondition.EQ(jaDept, "TreeDeep7ID", jaDept7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaDept8), DQCondition.EQ(jaDept, "TreeDeep8ID", jaDept8, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaStaff), DQCondition.EQ(jaGathering, "Staff_ID", jaStaff, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(jaAccountingUnit), DQCondition.EQ(jaGathering, "AccountingUnit_ID", jaAccountingUnit, "ID"));
            // Only bills in the states named 已审核 or 已完毕 reach the view; any other BillState is
            // left out.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(jaGathering, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(jaGathering, "BillState", NameValueTemplate.单据状态.已完毕)));
            
            // The cast to SelectDom gives access to Columns, where the expressions below are
            // appended after the query is built.
            SelectDom sql = (SelectDom)query.Build();

            //**********************************增加ExtendColumn列的表达式部分 start**************************//
            sql.Columns.AddExpression("''", "SaleOutStoreIDs");
            sql.Columns.AddExpression("Gathering.HeadOffice_ID", "HeadOffice_ID");
            // Buyer fields have no source on a receipt, so they are typed nulls or empty strings
            // that still define each column's name and type.
            sql.Columns.AddExpression("Cast(null as bigint)", "Buyer_ID");
            sql.Columns.AddExpression("''", "Buyer_Code");
            sql.Columns.AddExpression("''", "Buyer_Name");
            // Receipt money goes to Credit while Debit stays null. Balance is its negation, so
            // Money 500 gives Credit 500 and Balance -500. A null Money leaves Balance null.
            sql.Columns.AddExpression("Cast(null as decimal(28,2))", "Debit");
            sql.Columns.AddExpression("Gathering.Money", "Credit");
            sql.Columns.AddExpression("Cast(-1*Gathering.Money as decimal(28,2))", "Balance");
            // LeftMoney is the part not yet cancelled: Money 500 with AlreadyCanceledMoney 200
            // gives 300. With no cancellation row the null becomes 0 and LeftMoney is 500.
            sql.Columns.AddExpression("IsNull(Gathering.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
            sql.Columns.AddExpression("Gathering.ID", "BillID");
            sql.Columns.AddExpression("'收款单'", "BillType");
            sql.Columns.AddExpression("Gathering.GatheringDate", "BillDate");
            // Convert style 23 writes the date as yyyy-mm-dd in ten characters. The next column
            // keeps the first seven, yyyy-mm, as the month.
            sql.Columns.AddExpression("(Convert(nvarchar(10),Gathering.GatheringDate, 23))", "DayOfBillDate");
            sql.Columns.AddExpression("Left(Convert(nvarchar(10),Gathering.GatheringDate, 23),7)", "MonthOfBillDate");
            sql.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            sql.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            sql.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            // The other accounting unit has no source here, so its ID is the constant -1 and its
            // name and organization are empty or null.
            sql.Columns.AddExpression("-1", "OtherAccountingUnit_ID");
            sql.Columns.AddExpression("''", "OtherAccountingUnit_Name");
            sql.Columns.AddExpression("null", "OtherAccountingUnit_Organization_ID");
            sql.Columns.AddExpression("Gathering.Remark", "Remark");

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
            // These ancestor IDs are read directly from Dept, so a level's ID still shows when its
            // joined name is null.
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
