/*
 * Builds a SQL Server view of expense account detail lines for the combined sales summary, with
 * one row per detail line rather than per bill. CreateView starts at ExpenseAccount_Detail and
 * inner-joins the owning ExpenseAccount header and the line's buyer. Through that buyer it reaches
 * the head office and buyer class, and it also joins the line's own zone, department and staff.
 * Only lines whose header is audited or finished and whose AllocateMoney is not null remain. After
 * Build, the output columns are appended as raw expression text naming the aliases declared at the
 * top of the method.
 */
using System;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils.Data;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;


namespace FendaVan.Sale.BO.Views
{
    [LogicName("销售综合汇总表_费用帐单_视图")]
    [MapToView]
    [DFClass]
    public class Collect_ExpenseAccount_View : Collect_All_View, ICreateView
    {
        public ISqlDom CreateView()
        {
            #region
            // The detail table is the root alias, so each row of the view is one detail line, and
            // header values repeat across the lines of the same bill.
            JoinAlias detail_alias = new JoinAlias("ExpenseAccount_Detail", typeof(ExpenseAccount_Detail));
            JoinAlias expenseaccount_alias = new JoinAlias("ExpenseAccount", typeof(ExpenseAccount));
            JoinAlias buyer_alias = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias headoffice_alias = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias zone_alias = new JoinAlias("Zone", typeof(Zone));
            JoinAlias buyerclass_alias = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias dept_alias = new JoinAlias("Dept", typeof(Dept));
            JoinAlias staff_alias = new JoinAlias("Staff", typeof(Staff));

            DQueryDom query = new DQueryDom(detail_alias);
            // Every join is inner, so a line missing its header, buyer, head office, zone, buyer
            // class, department or staff row is left out of the view.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(expenseaccount_alias), DQCondition.EQ(detail_alias, "ExpenseAccount_ID", expenseaccount_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(buyer_alias), DQCondition.EQ(detail_alias, "Buyer_ID", buyer_alias, "ID"));
            // Head office and buyer class come from the buyer on the detail line. Zone, department
            // and staff come straight from the detail line, not from the head office.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headoffice_alias), DQCondition.EQ(buyer_alias, "HeadOffice_ID", headoffice_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(zone_alias), DQCondition.EQ(detail_alias, "Zone_ID", zone_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(buyerclass_alias), DQCondition.EQ(buyer_alias, "BuyerClass_ID", buyerclass_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(dept_alias), DQCondition.EQ(detail_alias, "Dept_ID", dept_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(staff_alias), DQCondition.EQ(detail_alias, "Staff_ID", staff_alias, "ID"));

            // The state test is made on the header, qualified with the header alias, so all lines
            // of one bill pass or fail together.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(expenseaccount_alias, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(expenseaccount_alias, "BillState", NameValueTemplate.单据状态.已完毕)));
            // Lines with a null AllocateMoney are dropped, so the Money column never holds null.
            query.Where.Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(detail_alias, "AllocateMoney")));

            // Fixes the SQL Server dialect that the Convert and Left expressions below depend on.
            SelectDom dom = (SelectDom)query.Build(DbProviderType.Default, DbmsType.SQLSERVER);

            //-------------------查询所得的视图列------------------
            dom.Columns.AddExpression("Zone.ID", "Zone_ID");
            // Each zone row contributes its ID, its name and eight TreeDeepNID columns, copied
            // through unchanged. The same pattern repeats for buyer class and department.
            dom.Columns.AddExpression("Zone.Name", "Zone_Name");
            dom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            dom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            dom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            dom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            dom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            dom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            dom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            dom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            dom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            dom.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            dom.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            dom.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            dom.Columns.AddExpression("Dept.ID", "Dept_ID");
            dom.Columns.AddExpression("Dept.Name", "Dept_Name");
            dom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            dom.Columns.AddExpression("Staff.ID", "Staff_ID");
            dom.Columns.AddExpression("Staff.Name", "Staff_Name");

            dom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            dom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            dom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            dom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");

            // The date columns use the header's EntryDate, so every line of a bill shares one
            // BillDate, DayOfBillDate and MonthOfBillDate.
            dom.Columns.AddExpression("ExpenseAccount.EntryDate", "BillDate");
            // Style 23 yields yyyy-mm-dd text, and Left(..., 7) on the next line cuts that to
            // yyyy-mm.
            dom.Columns.AddExpression("(Convert(nvarchar(10),ExpenseAccount.EntryDate, 23))", "DayOfBillDate");
            dom.Columns.AddExpression("Left(Convert(nvarchar(10),ExpenseAccount.EntryDate, 23),7)", "MonthOfBillDate");
            // BillType is 6 when the header's BillType text equals '帐扣费用' and 7 for any other
            // value, including null. A simple CASE with no matching branch falls through to ELSE.
            dom.Columns.AddExpression("case ExpenseAccount.BillType when '帐扣费用' then 6 else 7 end", "BillType"); ;
            // Money is the line's allocated amount, not a header total, so summing the rows of one
            // bill adds up its allocated parts.
            dom.Columns.AddExpression("ExpenseAccount_Detail.AllocateMoney", "Money");

            #endregion

            return dom;
        }
    }
}
