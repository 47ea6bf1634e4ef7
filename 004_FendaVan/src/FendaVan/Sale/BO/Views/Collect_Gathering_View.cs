/*
 * Builds a SQL Server view of gathering records for the combined sales summary. CreateView starts
 * at Gathering and inner-joins its head office, that head office's zone and buyer class, and the
 * record's department and staff. It keeps only audited or finished records with a non-null Money.
 * Output columns are appended after Build as raw expression text that names the aliases declared
 * at the top of the method, and BillType is the fixed value 5.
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
    [MapToView]
    [LogicName("销售综合汇总表_收款单_视图")]
    [DFClass]
    public class Collect_Gathering_View : Collect_All_View, ICreateView
    {
        /// <summary>
        /// Builds a new query on each call and returns the SelectDom from Build, with its column
        /// list extended. Nothing is run against the database here.
        /// </summary>
        public ISqlDom CreateView()
        {
            #region
            // These alias names are repeated as table prefixes in the column text below, such as
            // "Gathering.Money", so renaming one here means editing those strings as well.
            JoinAlias gathering_alias = new JoinAlias("Gathering", typeof(Gathering));
            JoinAlias headoffice_alias = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias zone_alias = new JoinAlias("Zone", typeof(Zone));
            JoinAlias buyerclass_alias = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias dept_alias = new JoinAlias("Dept", typeof(Dept));
            JoinAlias staff_alias = new JoinAlias("Staff", typeof(Staff));

            DQueryDom query = new DQueryDom(gathering_alias);

            // Every join is inner, so a record lacking a matching head office, zone, buyer class,
            // department or staff row is left out. Zone and buyer class are reached through the
            // head office, not through the record.
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(headoffice_alias), DQCondition.EQ(gathering_alias, "HeadOffice_ID", headoffice_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(zone_alias), DQCondition.EQ(headoffice_alias, "Zone_ID", zone_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(buyerclass_alias), DQCondition.EQ(headoffice_alias, "BuyerClass_ID", buyerclass_alias, "ID"));

            query.From.AddJoin(JoinType.Inner, new DQDmoSource(dept_alias), DQCondition.EQ(gathering_alias, "Dept_ID", dept_alias, "ID"));
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(staff_alias), DQCondition.EQ(gathering_alias, "Staff_ID", staff_alias, "ID"));

            // Keeps records whose BillState is the audited or finished value. The field is written
            // without an alias, unlike the Money check that follows.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ("BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ("BillState", NameValueTemplate.单据状态.已完毕)));

            // Records with a null Money are excluded, so the Money column never holds null.
            query.Where.Conditions.Add(DQCondition.IsNotNull(DQExpression.Field(gathering_alias, "Money")));

            // Fixes the SQL Server dialect that the Convert and Left expressions below depend on.
            SelectDom dom = (SelectDom)query.Build(DbProviderType.Default, DbmsType.SQLSERVER);

            //-------------------查询所得的视图列------------------
            dom.Columns.AddExpression("Zone.ID", "Zone_ID");
            // Each zone row contributes its ID, its name and eight TreeDeepNID columns, copied
            // through unchanged. Buyer class and department follow the same pattern.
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
           
            dom.Columns.AddExpression("Gathering.GatheringDate", "BillDate");
            // Convert style 23 turns GatheringDate into yyyy-mm-dd, and nvarchar(10) holds exactly
            // those ten characters.
            dom.Columns.AddExpression("(Convert(nvarchar(10),Gathering.GatheringDate, 23))", "DayOfBillDate");
            // The left 7 characters of that text leave yyyy-mm, the month as text.
            dom.Columns.AddExpression("Left(Convert(nvarchar(10),Gathering.GatheringDate, 23),7)", "MonthOfBillDate");
            // Every row gets the constant 5 as BillType, written as literal SQL text, so no
            // Gathering column is read for it.
            dom.Columns.AddExpression("5",  "BillType");
            dom.Columns.AddExpression("Gathering.Money", "Money");


            #endregion

            return dom;
        }
    }
}
