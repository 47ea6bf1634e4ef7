/*
 * Builds the SQL Server query behind a head-office (customer) balance row and declares the
 * properties its columns fill. CreateView, the member required by ICreateView, starts from
 * HeadOffice. It left-joins the current credit-policy link and its SaleCreditPolicy, the
 * department, zone and buyer-class records with eight ancestor levels each, the staff record,
 * HeadOfficeBalances and Bill_CancelMoney_Union_View. After the joins are compiled into a
 * SelectDom, raw column expressions are appended whose output aliases match the property names
 * declared below. Renaming a property or a JoinAlias string therefore means changing the matching
 * text in CreateView too. Properties carrying ReferenceTo and Join attributes are not selected by
 * CreateView; their attributes pair a selected ID property with a field of another type.
 */
using System;
using System.Linq;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 往来客户_往来余额_视图
    /// </summary>
    [DFClass]
    [LogicName("往来客户_往来余额_视图")]
    [MapToView]
    public class HeadOffice_Balance_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Assembles the query in three phases that must stay in this order: declare a JoinAlias
        /// per table instance, add every join to the DQueryDom, then build it and append the select
        /// columns. Columns can't be added earlier because they go onto the SelectDom that Build
        /// returns. A join whose condition names another alias must come after that alias's own
        /// join. Every join is a left join, so each HeadOffice row survives when a related record
        /// is missing, and the columns from that record come back null.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // The string given to each JoinAlias is the table alias in the generated SQL. The
            // AddExpression calls below refer to these strings literally, for example
            // "HeadOffice.ID" or "creditPolicy.CreditDays". Renaming one here without changing
            // those expressions breaks the built query.
            JoinAlias headOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias staff = new JoinAlias("Staff", typeof(FendaVan.WPFFrameworks.Staff));

            // Dept is the head office's own department. Dept1 to Dept8 are extra instances of the
            // same table, one per TreeDeepNID column, so the name at each of eight tree levels can
            // be read in a single row. Zone and BuyerClass below follow the same nine-alias
            // pattern.
            JoinAlias dept = new JoinAlias("Dept", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(FendaVan.WPFFrameworks.Dept)); 

            JoinAlias zone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));

            JoinAlias BuyerClass = new JoinAlias("BuyerClass", typeof(BO.BuyerClass));
            JoinAlias BuyerClass1 = new JoinAlias("BuyerClass1", typeof(BO.BuyerClass));
            JoinAlias BuyerClass2 = new JoinAlias("BuyerClass2", typeof(BO.BuyerClass));
            JoinAlias BuyerClass3 = new JoinAlias("BuyerClass3", typeof(BO.BuyerClass));
            JoinAlias BuyerClass4 = new JoinAlias("BuyerClass4", typeof(BO.BuyerClass));
            JoinAlias BuyerClass5 = new JoinAlias("BuyerClass5", typeof(BO.BuyerClass));
            JoinAlias BuyerClass6 = new JoinAlias("BuyerClass6", typeof(BO.BuyerClass));
            JoinAlias BuyerClass7 = new JoinAlias("BuyerClass7", typeof(BO.BuyerClass));
            JoinAlias BuyerClass8 = new JoinAlias("BuyerClass8", typeof(BO.BuyerClass));

            JoinAlias HeadOfficeBalance = new JoinAlias("HeadOfficeBalance", typeof(HeadOfficeBalances));
            // Bill_CancelMoney_Union_View supplies Balance, ReadyToCancelMoney, BillTypeID and
            // AccountingUnit_ID, and is matched on HeadOffice_ID alone.
            JoinAlias joinBillCancelMoney = new JoinAlias("BillCancelMoney", typeof(Views.Bill_CancelMoney_Union_View));
            // The alias "hc" appears only inside the two join conditions and never in a selected
            // column.
            JoinAlias joinHeadOfffice_CreditPolicy_Today = new JoinAlias("hc", typeof(HeadOffice_CreditPolicy_Today));
            JoinAlias joinCreditPolicy = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));
       

            // The query is rooted at HeadOffice, so each output row starts from one HeadOffice
            // record. Joins add columns to it or, where they match several rows, repeat it.
            DQueryDom query = new DQueryDom(headOffice);
            // Links the head office to its HeadOffice_CreditPolicy_Today row. This join must
            // precede the creditPolicy join, whose condition reads hc.SaleCreditPolicy_ID. If no
            // hc row matches, that column is null, creditPolicy matches nothing, and CreditDays,
            // CreditMoney and CreditPolicyNew_ID all come back null.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(joinHeadOfffice_CreditPolicy_Today),
                DQCondition.EQ(headOffice, "ID", joinHeadOfffice_CreditPolicy_Today, "HeadOffice_ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
               new DQDmoSource(joinCreditPolicy),
               DQCondition.EQ(joinHeadOfffice_CreditPolicy_Today, "SaleCreditPolicy_ID", joinCreditPolicy, "ID"));

            // A HeadOffice with a null Dept_ID matches no Dept row. Dept's TreeDeep columns are
            // then null too, so Dept1 to Dept8 also match nothing, yet the head office row is
            // kept.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept),
                DQCondition.EQ(headOffice, "Dept_ID", dept, "ID"));
            // Every level joins from Dept itself, not from the previous level. Example: Dept has
            // TreeDeep1ID = 10, TreeDeep2ID = 25, and TreeDeep3ID through TreeDeep8ID null. Dept1
            // is then row 10 and Dept2 is row 25. Dept3 to Dept8 match nothing, so
            // Dept_TreeDeep3Name through Dept_TreeDeep8Name are null.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept1),
                DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept2),
                DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept3),
                DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept4),
                DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept5),
                DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept6),
                DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept7),
                DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(dept8),
                DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));
            // Zone levels are resolved like the Dept levels: Zone comes from HeadOffice.Zone_ID,
            // then each ZoneN from Zone.TreeDeepNID, all as left joins from Zone.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone),
                DQCondition.EQ(headOffice, "Zone_ID", zone, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone1),
                DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone2),
                DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone3),
                DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone4),
                DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone5),
                DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone6),
                DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone7),
                DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(zone8),
                DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));

            // BuyerClass follows the same pattern, starting from HeadOffice.BuyerClass_ID and
            // resolving BuyerClass1 to BuyerClass8 from BuyerClass's own TreeDeep columns.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass),
                DQCondition.EQ(headOffice, "BuyerClass_ID", BuyerClass, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass1),
                DQCondition.EQ(BuyerClass, "TreeDeep1ID", BuyerClass1, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass2),
                DQCondition.EQ(BuyerClass, "TreeDeep2ID", BuyerClass2, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass3),
                DQCondition.EQ(BuyerClass, "TreeDeep3ID", BuyerClass3, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass4),
                DQCondition.EQ(BuyerClass, "TreeDeep4ID", BuyerClass4, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass5),
                DQCondition.EQ(BuyerClass, "TreeDeep5ID", BuyerClass5, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass6),
                DQCondition.EQ(BuyerClass, "TreeDeep6ID", BuyerClass6, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass7),
                DQCondition.EQ(BuyerClass, "TreeDeep7ID", BuyerClass7, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(BuyerClass8),
                DQCondition.EQ(BuyerClass, "TreeDeep8ID", BuyerClass8, "ID"));

            // Staff contributes only Staff_ID and Staff_Name to the select list.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(staff),
                DQCondition.EQ(headOffice, "Staff_ID", staff, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(HeadOfficeBalance),
                DQCondition.EQ(headOffice, "ID", HeadOfficeBalance, "HeadOffice_ID"));

            // If several BillCancelMoney rows share a HeadOffice_ID, each yields its own output
            // row. Example: three matching rows with different BillTypeID values give three rows
            // that repeat the same HeadOffice, Dept, Zone, BuyerClass and credit columns. A head
            // office with no match still appears once, with Balance, ReadyToCancelMoney,
            // BillTypeID and AccountingUnit_ID null.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.LeftJoin,
                new DQDmoSource(joinBillCancelMoney),
                DQCondition.EQ(headOffice, "ID", joinBillCancelMoney, "HeadOffice_ID"));

            // Build compiles the join tree for SQL Server. The direct cast throws
            // InvalidCastException if the result is not a SelectDom. Columns are then appended to
            // this SelectDom as "alias.Field" strings rather than through the JoinAlias objects.
            SelectDom selectDom = (SelectDom)query.Build(DbProviderType.DbProvider, Forks.Utils.Data.DbmsType.SQLServer);
            // Each call takes a source expression and an output alias. Every alias used below is
            // spelled the same as a property of this class, so keep the two in step when renaming
            // either.
            selectDom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            selectDom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            selectDom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");

            // Credit terms come from the SaleCreditPolicy row reached through hc, not from a
            // HeadOffice field.
            selectDom.Columns.AddExpression("creditPolicy.CreditDays", "CreditDays");
            selectDom.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");
            
            selectDom.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectDom.Columns.AddExpression("Dept.Name", "Dept_Name");
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // Ancestor IDs are read from Dept's own TreeDeep columns rather than from Dept1.ID
            // through Dept8.ID. Both give the same value when the level join matches. These stay
            // non-null when the referenced Dept row is absent, whereas the DeptN columns would be
            // null.
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            selectDom.Columns.AddExpression("Staff.ID", "Staff_ID");
            selectDom.Columns.AddExpression("Staff.Name", "Staff_Name");

            selectDom.Columns.AddExpression("Zone.ID", "Zone_ID");
            selectDom.Columns.AddExpression("Zone.Name", "Zone_Name");
            selectDom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            selectDom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selectDom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selectDom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selectDom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selectDom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selectDom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selectDom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            selectDom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            selectDom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            selectDom.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            selectDom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            selectDom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selectDom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selectDom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selectDom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selectDom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selectDom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selectDom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selectDom.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            
            // CreditPolicyNew_ID is the CreditPolicy_ID field of the SaleCreditPolicy row, a
            // different field from creditPolicy.ID used in the join. HeadOffice_Organization_ID is
            // read straight from HeadOffice.
            selectDom.Columns.AddExpression("creditPolicy.CreditPolicy_ID", "CreditPolicyNew_ID");
            selectDom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");

            // These four columns all come from the BillCancelMoney alias, so they are null
            // together when the head office has no matching row.
            selectDom.Columns.AddExpression("BillCancelMoney.Balance", "Balance");
            selectDom.Columns.AddExpression("BillCancelMoney.ReadyToCancelMoney", "ReadyToCancelMoney");
            selectDom.Columns.AddExpression("BillCancelMoney.BillTypeID", "BillTypeID");
            selectDom.Columns.AddExpression("BillCancelMoney.AccountingUnit_ID", "AccountingUnit_ID");

            return selectDom;
        }

        /// <summary>
        /// Filled from BillCancelMoney.AccountingUnit_ID. AccountingUnit_Name below pairs with it
        /// through its Join attribute.
        /// </summary>
        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public Nullable<long> AccountingUnit_ID { get; set; }

        /// <summary>
        /// Not among the columns CreateView selects. Its attributes name AccountingUnit's Name
        /// field and pair the local AccountingUnit_ID with AccountingUnit.ID.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.AccountingUnit), "Name")]
        [LogicName("会计单位")]
        [Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// Taken from BillCancelMoney.BillTypeID as a nullable short; null when the head office has
        /// no BillCancelMoney row.
        /// </summary>
        [LogicName("单据类型")]
        public Nullable<short> BillTypeID { get; set; }

        /// <summary>
        /// One value per BillCancelMoney row, repeated alongside the same head office data when
        /// several rows match.
        /// </summary>
        [LogicName("未核销金额")]
        public Nullable<Money<金额>> ReadyToCancelMoney { get; set; }

        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public Nullable<long> HeadOffice_ID { get; set; }

        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }

        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// CreditDays and CreditMoney are null whenever either the hc row or the SaleCreditPolicy
        /// row it points to is missing.
        /// </summary>
        [LogicName("帐单信用期限")]
        public Nullable<int> CreditDays { get; set; }        

        [LogicName("信用金额")]
        public Nullable<Money<金额>> CreditMoney { get; set; }

        [LogicName("往来客户组织")]
        public Nullable<long> HeadOffice_Organization_ID { get; set; }

        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public Nullable<long> Staff_ID { get; set; }

        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Not selected by CreateView. Its Join attribute pairs Staff_ID with Staff.ID, and
        /// ReferenceTo names Staff's Organization_ID field.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        [Join("Staff_ID", "ID")]
        public Nullable<long> Staff_Organization_ID { get; set; }

        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public Nullable<long> Dept_ID { get; set; }

        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// Same arrangement as Staff_Organization_ID, pairing Dept_ID with Dept.ID and naming
        /// Dept's Organization_ID field.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
        [Join("Dept_ID", "ID")]
        public Nullable<long> Dept_Organization_ID { get; set; }

        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public Nullable<long> Zone_ID { get; set; }

        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public Nullable<long> BuyerClass_ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }


        /// <summary>
        /// Holds SaleCreditPolicy.CreditPolicy_ID. CreditPolicyNew_Name below joins this value
        /// against CreditPolicy.ID.
        /// </summary>
        [LogicName("信用政策")]
        public Nullable<long> CreditPolicyNew_ID { get; set; }

        /// <summary>
        /// Not selected by CreateView. Its Join attribute pairs it with CreditPolicyNew_ID, and
        /// ReferenceTo names the Name field of CreditPolicy.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.CreditPolicy), "Name")]        
        [LogicName("信用政策")]
        [Join("CreditPolicyNew_ID", "ID")]
        public string CreditPolicyNew_Name { get; set; }


        /// <summary>
        /// Taken from BillCancelMoney.Balance, one value per matching BillCancelMoney row, and null
        /// for a head office with no such row.
        /// </summary>
        [LogicName("当前往来余额")]
        public Nullable<Money<金额>> Balance { get; set; }

        /// <summary>
        /// Copies of Dept.TreeDeep1ID through TreeDeep8ID. A value here can be set while the
        /// matching Dept_TreeDeepNName is null, if no Dept row carries that ID.
        /// </summary>
        public Nullable<long> Dept_TreeDeep1ID { get; set; }
        public Nullable<long> Dept_TreeDeep2ID { get; set; }
        public Nullable<long> Dept_TreeDeep3ID { get; set; }
        public Nullable<long> Dept_TreeDeep4ID { get; set; }
        public Nullable<long> Dept_TreeDeep5ID { get; set; }
        public Nullable<long> Dept_TreeDeep6ID { get; set; }
        public Nullable<long> Dept_TreeDeep7ID { get; set; }
        public Nullable<long> Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// Name of the Dept row matched through that level's TreeDeep ID. All eight levels share
        /// one logic name, so only the property name tells them apart.
        /// </summary>
        [LogicName("销售部门")] 
        public string Dept_TreeDeep1Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep2Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep3Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep4Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep5Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep6Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep7Name { get; set; }
        [LogicName("销售部门")] 
        public string Dept_TreeDeep8Name { get; set; }


        /// <summary>
        /// BuyerClass ancestor IDs, read from BuyerClass.TreeDeepNID in the same way as the Dept
        /// ones. They are null past the deepest level set on the buyer class.
        /// </summary>
        public Nullable<long> BuyerClass_TreeDeep1ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep2ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep3ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep4ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep5ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep6ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep7ID { get; set; }
        public Nullable<long> BuyerClass_TreeDeep8ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }


        /// <summary>
        /// Zone ancestor IDs, read from Zone.TreeDeep1ID through TreeDeep8ID. Each can be set while
        /// the matching level name is null if no Zone row has that ID.
        /// </summary>
        public Nullable<long> Zone_TreeDeep1ID { get; set; }
        public Nullable<long> Zone_TreeDeep2ID { get; set; }
        public Nullable<long> Zone_TreeDeep3ID { get; set; }
        public Nullable<long> Zone_TreeDeep4ID { get; set; }
        public Nullable<long> Zone_TreeDeep5ID { get; set; }
        public Nullable<long> Zone_TreeDeep6ID { get; set; }
        public Nullable<long> Zone_TreeDeep7ID { get; set; }
        public Nullable<long> Zone_TreeDeep8ID { get; set; }

        /// <summary>
        /// Zone level names come from Zone1.Name through Zone8.Name. They carry DFPrompt where the
        /// Dept and BuyerClass level names carry LogicName.
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; } 
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; } 

    }
}
