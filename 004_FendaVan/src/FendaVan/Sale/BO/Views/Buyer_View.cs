/*
 * Defines a read-only view of buyer rows by building one SQL select. CreateView starts from Buyer
 * and left-joins five related tables on their ID columns. It then builds the query for SQL Server
 * 2000 and appends a column list whose aliases match the properties declared after the method.
 * Those properties give the typed shape of each row. Their attributes carry display names and
 * prompts for data forms. A column alias, join alias and property name that belong together must
 * be changed together.
 */
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// ${购货客户}_视图
    /// </summary>
    [DFClass()]
    [MapToView()]
    [LogicName("${购货客户}_视图")]
    public class Buyer_View : ICreateView
    {
        /// <summary>
        /// Each call creates new alias and query objects and returns the finished select; the
        /// method reads and writes no fields.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each alias ("Buyer", "Dept", "Zone" and so on) is the prefix
            // the column expression strings below refer to, so renaming an alias also means
            // editing those strings.
            JoinAlias jaBuyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias jaDept = new JoinAlias("Dept", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jaZone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias jaBuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias jaHeadOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias jaStaff = new JoinAlias("Staff", typeof(FendaVan.WPFFrameworks.Staff));

            DQueryDom dom = new DQueryDom(jaBuyer);
            // All five joins are left joins from Buyer. A buyer whose Dept_ID, Zone_ID,
            // BuyerClass_ID, HeadOffice_ID or Staff_ID is null, or matches nothing, still appears,
            // with that table's columns null.
            dom.From
                .AddJoin(JoinType.Left, new DQDmoSource(jaDept), DQCondition.EQ(jaBuyer, "Dept_ID", jaDept, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(jaZone), DQCondition.EQ(jaBuyer, "Zone_ID", jaZone, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(jaBuyerClass), DQCondition.EQ(jaBuyer, "BuyerClass_ID", jaBuyerClass, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(jaHeadOffice), DQCondition.EQ(jaBuyer, "HeadOffice_ID", jaHeadOffice, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(jaStaff), DQCondition.EQ(jaBuyer, "Staff_ID", jaStaff, "ID"));

            // The cast assumes Build returns a SelectDom; any other ISqlDom would throw
            // InvalidCastException here. Columns are added to the built select only after Build.
            SelectDom dmoSelect = (SelectDom)dom.Build(DbProviderType.SqlServer2000Client20, DbmsType.MSSQLServer2000);
            // With no matching head office row, all four head office columns come back null,
            // HeadOffice_ID included. The matching properties are nullable so they can hold that.
            dmoSelect.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            dmoSelect.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            dmoSelect.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            dmoSelect.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
            // Dept, Zone and BuyerClass each contribute ID, Name and TreeDeep1ID through
            // TreeDeep8ID, aliased as Table_Column to match the properties at the end of the
            // class.
            dmoSelect.Columns.AddExpression("Dept.ID", "Dept_ID");
            dmoSelect.Columns.AddExpression("Dept.Name", "Dept_Name");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dmoSelect.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            dmoSelect.Columns.AddExpression("Zone.ID", "Zone_ID");
            dmoSelect.Columns.AddExpression("Zone.Name", "Zone_Name");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            dmoSelect.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            dmoSelect.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            dmoSelect.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            dmoSelect.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Buyer columns come from the root table, not from a left join.
            dmoSelect.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            dmoSelect.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            dmoSelect.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            dmoSelect.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
            // Staff columns close the list; the select returns its columns in the order added
            // here.
            dmoSelect.Columns.AddExpression("Staff.ID", "Staff_ID");
            dmoSelect.Columns.AddExpression("Staff.Name", "Staff_Name");
            return dmoSelect;
        }

        /// <summary>
        /// This and the other DFPrompt-marked *_ID properties are long?, so a missing join match
        /// can be held as null.
        /// </summary>
        [LogicName("${购货客户}ID")]
        [DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }

        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }

        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }

        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }

        [LogicName("销售部门ID")]
        [DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }

        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }

        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }

        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// These receive the Dept_TreeDeepNID columns added in CreateView and carry no LogicName or
        /// DFPrompt attribute.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }
        public long? Dept_TreeDeep2ID { get; set; }
        public long? Dept_TreeDeep3ID { get; set; }
        public long? Dept_TreeDeep4ID { get; set; }
        public long? Dept_TreeDeep5ID { get; set; }
        public long? Dept_TreeDeep6ID { get; set; }
        public long? Dept_TreeDeep7ID { get; set; }
        public long? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// Filled from the BuyerClass_TreeDeepNID aliases in CreateView.
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }
        public long? BuyerClass_TreeDeep2ID { get; set; }
        public long? BuyerClass_TreeDeep3ID { get; set; }
        public long? BuyerClass_TreeDeep4ID { get; set; }
        public long? BuyerClass_TreeDeep5ID { get; set; }
        public long? BuyerClass_TreeDeep6ID { get; set; }
        public long? BuyerClass_TreeDeep7ID { get; set; }
        public long? BuyerClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Filled from the Zone_TreeDeepNID aliases in CreateView.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }
    }
}
