/*
 * Builds one SQL select over account bills and exposes its columns as typed properties. CreateView
 * starts from AccountBill and left-joins
 * CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View, the buyer with its zone and buyer
 * class, and the bill's department, staff, head office and credit policy. It then keeps only bills
 * in two bill states. Zone, BuyerClass and Dept are each joined nine times, once for the node and
 * once per tree level 1 to 8, so a row carries the ID and name of every level. Columns are added
 * after the query is built, as raw SQL text written against the alias names. The properties below
 * take those column aliases as their names, apart from three described only by Join and
 * ReferenceTo attributes.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.Utils;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils.Data;
using FendaVan.Sale.NamedValueTemplate;
namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// MapToView and ICreateView mark this class as a view whose rows come from the select returned
    /// by CreateView, rather than from a table of its own.
    /// </summary>
    [LogicNameAttribute("帐龄_视图")]
    [MapToViewAttribute]
    [DFClassAttribute]
    public class AccountBillAge_View : FendaVan.WebPluginFramework.ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Gets its result in three stages: declare one JoinAlias per joined table, add joins and
        /// the Where filter to a DQueryDom, then build a SelectDom and add every output column to
        /// it. The filter must be added before Build, because the columns are added to the built
        /// SelectDom and not to the DQueryDom.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias strings given here are the table names used inside the raw SQL column
            // expressions further down, such as "Dept1.Name". Renaming an alias without changing
            // those strings breaks the generated SQL.
            JoinAlias joinalias_creditPolicy = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));
            JoinAlias joinalias_AccountBill = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias joinalias_Buyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias joinalias_HeadOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias joinalias_Zone = new JoinAlias("Zone", typeof(Zone));
            // Zone1 to Zone8 are separate aliases of the same Zone table, so the query can join it
            // once per tree level. Each alias needs a distinct name, or the joins would collide.
            JoinAlias joinalias_Zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias joinalias_Zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias joinalias_Zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias joinalias_Zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias joinalias_Zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias joinalias_Zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias joinalias_Zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias joinalias_Zone8 = new JoinAlias("Zone8", typeof(Zone));
            JoinAlias joinalias_BuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias joinalias_BuyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            JoinAlias joinalias_Dept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias joinalias_Dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias joinalias_Dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias joinalias_Dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias joinalias_Dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias joinalias_Dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias joinalias_Dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias joinalias_Dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias joinalias_Dept8 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias joinalias_Staff = new JoinAlias("Staff", typeof(Staff));
            // Joined like a table, the canceled-money view supplies the AlreadyCanceledMoney
            // figure for each bill.
            JoinAlias joinalias_alreadyCanceledMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));

            // AccountBill is the root source, so the view yields one row per matching bill. The
            // left joins after it never drop a bill; they only add columns.
            DQueryDom dqueryDom1 = new DQueryDom(joinalias_AccountBill);
            DQFromDom dqueryDomfrom1 = dqueryDom1.From;
            // Matches only rows of the canceled-money view whose BillID equals the bill's ID and
            // whose TypeID is 196. Being a left join, a bill with no such row still appears, with
            // AlreadyCanceledMoney null. If the view held more than one matching row for a bill,
            // that bill would appear more than once.
            dqueryDomfrom1.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_alreadyCanceledMoney), DQCondition.And(DQCondition.EQ(joinalias_alreadyCanceledMoney, "BillID", joinalias_AccountBill, "ID"), DQCondition.EQ(joinalias_alreadyCanceledMoney, "TypeID", 196)));

            // Buyer is reached through the bill's Buyer_ID. A bill with no buyer row keeps its
            // row, but every Buyer column is null.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Buyer), DQCondition.EQ(joinalias_AccountBill, "Buyer_ID", joinalias_Buyer, "ID"));
            // Zone is reached through the buyer, not the bill, so when the buyer join finds
            // nothing, Zone and all eight Zone levels are null too.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone), DQCondition.EQ(joinalias_Buyer, "Zone_ID", joinalias_Zone, "ID"));
            // Each level alias is found through the matching TreeDeepNID column of the node's own
            // row. For example, Zone1 is the Zone whose ID equals Zone.TreeDeep1ID. A level the
            // node lacks gives a null name.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone1), DQCondition.EQ(joinalias_Zone, "TreeDeep1ID", joinalias_Zone1, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone2), DQCondition.EQ(joinalias_Zone, "TreeDeep2ID", joinalias_Zone2, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone3), DQCondition.EQ(joinalias_Zone, "TreeDeep3ID", joinalias_Zone3, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone4), DQCondition.EQ(joinalias_Zone, "TreeDeep4ID", joinalias_Zone4, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone5), DQCondition.EQ(joinalias_Zone, "TreeDeep5ID", joinalias_Zone5, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone6), DQCondition.EQ(joinalias_Zone, "TreeDeep6ID", joinalias_Zone6, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone7), DQCondition.EQ(joinalias_Zone, "TreeDeep7ID", joinalias_Zone7, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Zone8), DQCondition.EQ(joinalias_Zone, "TreeDeep8ID", joinalias_Zone8, "ID"));
            // BuyerClass also hangs off the buyer, and its eight levels are resolved through
            // BuyerClass.TreeDeep1ID to TreeDeep8ID, in the same pattern as Zone.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass), DQCondition.EQ(joinalias_Buyer, "BuyerClass_ID", joinalias_BuyerClass, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass1), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep1ID", joinalias_BuyerClass1, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass2), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep2ID", joinalias_BuyerClass2, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass3), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep3ID", joinalias_BuyerClass3, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass4), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep4ID", joinalias_BuyerClass4, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass5), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep5ID", joinalias_BuyerClass5, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass6), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep6ID", joinalias_BuyerClass6, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass7), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep7ID", joinalias_BuyerClass7, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_BuyerClass8), DQCondition.EQ(joinalias_BuyerClass, "TreeDeep8ID", joinalias_BuyerClass8, "ID"));
            // Dept is taken from the bill's own Dept_ID and not from the buyer. Its eight levels
            // follow the same TreeDeepNID pattern.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept), DQCondition.EQ(joinalias_AccountBill, "Dept_ID", joinalias_Dept, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept1), DQCondition.EQ(joinalias_Dept, "TreeDeep1ID", joinalias_Dept1, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept2), DQCondition.EQ(joinalias_Dept, "TreeDeep2ID", joinalias_Dept2, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept3), DQCondition.EQ(joinalias_Dept, "TreeDeep3ID", joinalias_Dept3, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept4), DQCondition.EQ(joinalias_Dept, "TreeDeep4ID", joinalias_Dept4, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept5), DQCondition.EQ(joinalias_Dept, "TreeDeep5ID", joinalias_Dept5, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept6), DQCondition.EQ(joinalias_Dept, "TreeDeep6ID", joinalias_Dept6, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept7), DQCondition.EQ(joinalias_Dept, "TreeDeep7ID", joinalias_Dept7, "ID"));
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Dept8), DQCondition.EQ(joinalias_Dept, "TreeDeep8ID", joinalias_Dept8, "ID"));
            // Staff, like Dept, comes from the bill itself.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_Staff), DQCondition.EQ(joinalias_AccountBill, "Staff_ID", joinalias_Staff, "ID"));

            // HeadOffice is joined from the bill's HeadOffice_ID and is independent of the buyer
            // join.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_HeadOffice), DQCondition.EQ(joinalias_AccountBill, "HeadOffice_ID", joinalias_HeadOffice, "ID"));
            // The credit policy is found through the bill's SaleCreditPolicy_ID. A bill without
            // one gets null CreditDays and CreditMoney.
            dqueryDom1.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinalias_creditPolicy), DQCondition.EQ(joinalias_AccountBill, "SaleCreditPolicy_ID", joinalias_creditPolicy, "ID"));
            ((DQGroupCondition)dqueryDom1.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(joinalias_AccountBill, "BillState", 单据状态.已审核), DQCondition.EQ(joinalias_AccountBill, "BillState", 单据状态.已完毕)));//单据状态--库里边名字叫已完毕
            // The cast assumes Build returns a SelectDom. The output is fixed to SQL Server syntax
            // with prepared parameters, which the IsNull calls in the column expressions below
            // rely on.
            SelectDom selectdom1 = (SelectDom)dqueryDom1.Build(DbProviderType.PrepareParameter, DbmsType.mssql);
            // Column expressions are passed as plain SQL text followed by the output alias, so
            // they are not checked against the aliases above until the query runs.
            selectdom1.Columns.AddExpression("AccountBill.ID", "AccountBill_ID");
            selectdom1.Columns.AddExpression("AccountBill.EntryTime", "EntryTime");
            selectdom1.Columns.AddExpression("AccountBill.Money", "Money");
            // Null when the left join found no canceled-money row for the bill.
            selectdom1.Columns.AddExpression("alreadyCanceledMoney.AlreadyCanceledMoney", "AlreadyCanceledMoney");
            // IsNull turns a missing amount into 0 before subtracting. For example, Money 1000 and
            // canceled 400 give 600; a bill with no canceled row gives its full Money. If canceled
            // exceeds Money, say 1200 against 1000, the result is negative: -200.
            selectdom1.Columns.AddExpression("IsNull(AccountBill.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
            // State is 0 when no canceled-money row matched, 2 when the canceled amount reaches or
            // passes the bill amount, and 1 otherwise. Tracing it: canceled null gives 0; Money
            // 1000 with canceled 1000 gives 2; Money 1000 with canceled 400 gives 1. A null Money
            // with any non-negative canceled amount counts as 0 and gives 2.
            selectdom1.Columns.AddExpression("Case When alreadyCanceledMoney.AlreadyCanceledMoney is null then 0 when IsNull(AccountBill.Money,0) <= IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0) then 2 else 1 end", "State");

            // Only the ID is selected here; AccountingUnit_Name is described separately by
            // attributes on its property.
            selectdom1.Columns.AddExpression("AccountBill.AccountingUnit_ID", "AccountingUnit_ID");

            // Dept comes out in three groups: its own ID and name, the names of levels 1 to 8 from
            // the Dept1 to Dept8 joins, and the raw TreeDeep IDs read directly from the Dept row.
            selectdom1.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectdom1.Columns.AddExpression("Dept.Name", "Dept_Name");
            selectdom1.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectdom1.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectdom1.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectdom1.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectdom1.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectdom1.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectdom1.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectdom1.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // These IDs come from the Dept row itself, so they can be present while the matching
            // level name is null, if that level's row is missing.
            selectdom1.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectdom1.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Zone columns follow the same three-group layout as Dept.
            selectdom1.Columns.AddExpression("Zone.ID", "Zone_ID");
            selectdom1.Columns.AddExpression("Zone.Name", "Zone_Name");
            selectdom1.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            selectdom1.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selectdom1.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selectdom1.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selectdom1.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selectdom1.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selectdom1.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selectdom1.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            selectdom1.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selectdom1.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // BuyerClass columns follow the same layout again.
            selectdom1.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            selectdom1.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            selectdom1.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            selectdom1.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selectdom1.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selectdom1.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selectdom1.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selectdom1.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selectdom1.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selectdom1.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selectdom1.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Staff's ID and name; Staff_Organization_ID is not selected and is described by
            // attributes on its property.
            selectdom1.Columns.AddExpression("Staff.ID", "Staff_ID");
            selectdom1.Columns.AddExpression("Staff.Name", "Staff_Name");

            //购货客户
            selectdom1.Columns.AddExpression("Buyer.ID", "ID");
            // Buyer.ID is selected twice, once as ID and once as Buyer_ID. The ID column therefore
            // identifies the buyer rather than the bill, and several bills of one buyer share the
            // same ID; the bill's own key is AccountBill_ID.
            selectdom1.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            selectdom1.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            selectdom1.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            selectdom1.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
            //往来单位
            selectdom1.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            // HeadOffice code, name and organization are copied as-is and are null when the bill
            // has no head office.
            selectdom1.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            selectdom1.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            selectdom1.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");

            // Credit figures come from the bill's credit policy. They are returned next to
            // EntryTime and LeftMoney, but this select does no date arithmetic itself.
            selectdom1.Columns.AddExpression("creditPolicy.CreditDays", "CreditDays");
            selectdom1.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");
            return selectdom1;
        }

        #endregion

        /// <summary>
        /// From here on, properties take the names of the column aliases set in CreateView.
        /// Renaming one side without the other leaves that property unmatched. ID holds the buyer's
        /// ID, as selected above.
        /// </summary>
        public long? ID { get; set; }

        /// <summary>
        /// The bill's own primary key, and the only column that tells bills of the same buyer
        /// apart.
        /// </summary>
        public long? AccountBill_ID { get; set; }
        [LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }
        [LogicName("帐单金额")]
        public Money<金额>? Money { get; set; }
        /// <summary>
        /// Null when no canceled-money row matched the bill, unlike LeftMoney, which is never null.
        /// </summary>
        [LogicName("已核销金额")]
        public Money<金额>? AlreadyCanceledMoney { get; set; }
        /// <summary>
        /// Bill amount minus the canceled amount, each null counted as 0; it can be negative.
        /// </summary>
        [LogicName("未核销金额")]
        public Money<金额>? LeftMoney { get; set; }
        /// <summary>
        /// Filled from the 0, 1 or 2 produced by the CASE expression in CreateView.
        /// </summary>
        [LogicName("核销状态")]
        public NamedValue<核销状态> State { get; set; }
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// No column for this property is selected in CreateView; the Join attribute pairs
        /// AccountingUnit_ID with AccountingUnit.ID, and ReferenceTo names the Name column to read.
        /// </summary>
        [LogicName("会计单位")]
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        public string AccountingUnit_Name { get; set; }
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Like AccountingUnit_Name, this is not a CreateView column; it is described as Dept's
        /// Organization_ID, reached through Dept_ID.
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }
        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// Described through Staff_ID and Staff.Organization_ID in the same way, with no column in
        /// CreateView.
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }
        /// <summary>
        /// The ${...} text in these prompts and logic names is passed through unchanged as written.
        /// </summary>
        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }
        [LogicName("${购货客户}编码")]
        public string Buyer_Code { get; set; }
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }
        [LogicName("往来客户ID")]
        [DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户编码")]
        public string HeadOffice_Code { get; set; }
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }
        /// <summary>
        /// Null when the bill has no credit policy row.
        /// </summary>
        [LogicName("帐单信用期限")]
        public int? CreditDays { get; set; }
        [LogicName("信用金额")]
        public Money<金额> ? CreditMoney { get; set; }


        /// <summary>
        /// Raw level IDs copied from the Dept row; each may be set even when the matching level
        /// name below is null.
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
        /// All eight level names share one logic name, so they differ only by property name.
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
        public long? BuyerClass_TreeDeep1ID { get; set; }
        public long? BuyerClass_TreeDeep2ID { get; set; }
        public long? BuyerClass_TreeDeep3ID { get; set; }
        public long? BuyerClass_TreeDeep4ID { get; set; }
        public long? BuyerClass_TreeDeep5ID { get; set; }
        public long? BuyerClass_TreeDeep6ID { get; set; }
        public long? BuyerClass_TreeDeep7ID { get; set; }
        public long? BuyerClass_TreeDeep8ID { get; set; }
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
        /// Zone level IDs, taken from the Zone row reached through the buyer.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }
        /// <summary>
        /// Unlike the Dept and BuyerClass level names, which carry LogicName, these level names
        /// carry DFPrompt, each with the same text.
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
