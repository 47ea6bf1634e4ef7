/*
 * Builds a SQL Server view of account bills for a combined sales summary. CreateView starts at
 * AccountBill and inner-joins the bill's head office, that head office's zone and buyer class, and
 * the bill's department and staff. It keeps only audited or finished bills with a non-null Money.
 * After Build turns the query into a SelectDom, the output columns are appended as raw expression
 * text, so that text must use the alias names set up at the top of the method.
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
    [DFClass]
    [LogicName("销售综合汇总表_帐单_视图")]
    [MapToView]
    public class Collect_AccountBill_View : Collect_All_View, ICreateView
    {
        /// <summary>
        /// Builds a new query on each call and returns the SelectDom from Build, with its column
        /// list extended. Nothing is run against the database here.
        /// </summary>
        public ISqlDom CreateView()
        {

            #region
            // These alias names double as the table prefixes in the column expressions below, such
            // as "Zone.TreeDeep1ID". Renaming an alias here means editing those strings too.
            JoinAlias accountbill_alias = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias headoffice_alias = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias zone_alias = new JoinAlias("Zone", typeof(Zone));
            JoinAlias buyerclass_alias = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias dept_alias = new JoinAlias("Dept", typeof(Dept));
            JoinAlias staff_alias = new JoinAlias("Staff", typeof(Staff));

            DQueryDom query = new DQueryDom(accountbill_alias);

            // Every join is inner, so a bill whose head office, zone, buyer class, department or
            // staff row is missing drops out of the view instead of showing empty columns. Zone
            // and buyer class are reached through the head office, not read from the bill.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headoffice_alias), DQCondition.EQ(accountbill_alias, "HeadOffice_ID", headoffice_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(zone_alias), DQCondition.EQ(headoffice_alias, "Zone_ID", zone_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(buyerclass_alias), DQCondition.EQ(headoffice_alias, "BuyerClass_ID", buyerclass_alias, "ID"));

            query.From.AddJoin(JoinType.Inner, new DQDmoSource(dept_alias), DQCondition.EQ(accountbill_alias, "Dept_ID", dept_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(staff_alias), DQCondition.EQ(accountbill_alias, "Staff_ID", staff_alias, "ID"));


            // Keeps only bills whose BillState equals the audited or finished value. The field is
            // named without an alias here, unlike the Money check below.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ("BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ("BillState", NameValueTemplate.单据状态.已完毕)));

            // Bills with a null Money are excluded, so the view's Money column never holds null.
            query.Where.Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(accountbill_alias, "Money")));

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

            dom.Columns.AddExpression("AccountBill.EntryTime", "BillDate");
            // Convert style 23 formats a date as yyyy-mm-dd, and nvarchar(10) keeps exactly those
            // ten characters, giving the day as text.
            dom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.EntryTime, 23))", "DayOfBillDate");
            // Taking the left 7 characters of that same yyyy-mm-dd text leaves yyyy-mm, the month
            // as text.
            dom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),7)", "MonthOfBillDate");
            // BillType here comes from the bill's SystemSign_ID, whereas the gathering and expense
            // views fill this column with fixed numbers.
            dom.Columns.AddExpression("AccountBill.SystemSign_ID", "BillType");
            dom.Columns.AddExpression("AccountBill.Money", "Money");


            #endregion

            return dom;
        }
    }
}
