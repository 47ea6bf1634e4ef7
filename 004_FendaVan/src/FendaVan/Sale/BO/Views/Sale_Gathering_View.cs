/*
 * Builds the query behind a read-only view of gathering bills. It starts from each Gathering row
 * and left-joins its write-off totals, payment manner, department, accounting unit, staff,
 * account, two users and head office. The zone and buyer class are reached through the head office
 * rather than the bill. Each department, zone and buyer class row is then joined eight more times
 * to read the names of its TreeDeep1 to TreeDeep8 levels. The result is one flat column list whose
 * aliases match the names used by the mapped view type.
 */
using System.Security.Permissions;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using System.Linq;


namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Maps to a database view whose SELECT comes from CreateView. It only adds the two write-off
    /// money properties at the bottom; every other column alias produced by CreateView is expected
    /// to line up with members of GatheringStatistics_Union_View.
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("收款统计视图")]
    public class Sale_Gathering_View : GatheringStatistics_Union_View, ICreateView
    {
        /// <summary>
        /// Builds the view by joining on a DQueryDom and then adding raw column expressions to the
        /// built select. Every join is a LEFT JOIN, so a Gathering row stays in the view even when
        /// a referenced record or tree level is missing; the columns from that record then come
        /// back NULL. The column strings refer to the join aliases by name, so renaming an alias
        /// below means editing the matching strings as well.
        /// </summary>
        public ISqlDom CreateView()
        {
		 // The alias names given here are the table prefixes used in the column strings further
		 // down, for example "Gathering.Money" and "Dept3.Name".
		 var gatheringAlias = new JoinAlias("Gathering", typeof(Gathering));
		 var gatheringOrRefundMentMannerAlias = new JoinAlias("GatheringOrRefundMentManner", typeof(GatheringOrRefundMentManner));
		 var accountingUnitAlias = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
		 var staffAlias = new JoinAlias("Staff", typeof(Staff));
		 var accountAlias = new JoinAlias("Account", typeof(Account));
		 // Two aliases of the same WpfUser type are needed because the bill refers to users twice:
		 // WpfUser is joined on CheckUser_ID and WpfUser2 on CreateUser_ID.
		 var wpfUserAlias = new JoinAlias("WpfUser", typeof(WpfUser));
		 var wpfUser2Alias = new JoinAlias("WpfUser2", typeof(WpfUser));
		 var headOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));
		 // Dept is the bill's own department, and Dept1 to Dept8 are extra copies of the same
		 // table, one per TreeDeep level. The zone and buyer class aliases below follow the same
		 // pattern.
		 var dept = new JoinAlias("Dept", typeof(Dept));
		 var dept1 = new JoinAlias("Dept1", typeof(Dept));
		 var dept2 = new JoinAlias("Dept2", typeof(Dept));
		 var dept3 = new JoinAlias("Dept3", typeof(Dept));
		 var dept4 = new JoinAlias("Dept4", typeof(Dept));
		 var dept5 = new JoinAlias("Dept5", typeof(Dept));
		 var dept6 = new JoinAlias("Dept6", typeof(Dept));
		 var dept7 = new JoinAlias("Dept7", typeof(Dept));
		 var dept8 = new JoinAlias("Dept8", typeof(Dept));
		 var buyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
		 var buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
		 var buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
		 var buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
		 var buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
		 var buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
		 var buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
		 var buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
		 var buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
		 var zone = new JoinAlias("Zone", typeof(Zone));
		 var zone1 = new JoinAlias("Zone1", typeof(Zone));
		 var zone2 = new JoinAlias("Zone2", typeof(Zone));
		 var zone3 = new JoinAlias("Zone3", typeof(Zone));
		 var zone4 = new JoinAlias("Zone4", typeof(Zone));
		 var zone5 = new JoinAlias("Zone5", typeof(Zone));
		 var zone6 = new JoinAlias("Zone6", typeof(Zone));
		 var zone7 = new JoinAlias("Zone7", typeof(Zone));
		 var zone8 = new JoinAlias("Zone8", typeof(Zone));
		 // Per-bill write-off totals come from another view, joined as its own source under this
		 // alias.
		 var alreadyCanceledMoneyAlias = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));

            // Gathering is the root source, so the view has one row per gathering bill, provided
            // each join below matches at most one row.
            var dom = new DQueryDom(gatheringAlias);
            // The join matches on both BillID = Gathering.ID and TypeID = the Gathering type id,
            // so a total recorded for another bill type with the same ID number is not picked up.
            // If the totals view gave more than one row for the same bill and type, the gathering
            // would appear once per match.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alreadyCanceledMoneyAlias), DQCondition.And(DQCondition.EQ(alreadyCanceledMoneyAlias, DmoFieldExpression.GetFieldName<CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View>(f => f.BillID), gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(t => t.ID)), DQCondition.EQ(alreadyCanceledMoneyAlias, DmoFieldExpression.GetFieldName<CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View>(f => f.TypeID), 
DmoTypeIDAttribute.GetID(typeof(Gathering)))));
            // Resolves the payment manner by the bill's GatheringManner_ID. This alias's ID and
            // Name feed the GatheringOrRefundMentManner_ID and _Name columns.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(gatheringOrRefundMentMannerAlias), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(m => m.GatheringManner_ID), gatheringOrRefundMentMannerAlias, DmoFieldExpression.GetFieldName<GatheringOrRefundMentManner>(m => m.ID)));

            // The department join has to come before the eight level joins, because their ON
            // clauses refer to the dept alias. A source cannot be referenced in a join condition
            // before it has been added.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.Dept_ID), dept, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            // Each level join looks up Dept.TreeDeepNID by ID. For a department at level 3,
            // TreeDeep1ID to TreeDeep3ID point at its ancestors and itself, and the deeper levels
            // are presumably empty and join to nothing, leaving NULL names.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept1), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep1ID), dept1, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept2), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep2ID), dept2, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept3), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep3ID), dept3, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept4), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep4ID), dept4, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept5), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep5ID), dept5, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept6), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep6ID), dept6, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept7), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep7ID), dept7, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept8), DQCondition.EQ(dept, DmoFieldExpression.GetFieldName<Dept>(e => e.TreeDeep8ID), dept8, DmoFieldExpression.GetFieldName<Dept>(c => c.ID)));

            // Accounting unit, staff and account are plain one-hop lookups from the bill's foreign
            // keys. Each one contributes an ID and Name, plus Organization_ID for the accounting
            // unit and the account.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(accountingUnitAlias), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.AccountingUnit_ID), accountingUnitAlias, DmoFieldExpression.GetFieldName<AccountingUnit>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staffAlias), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.Staff_ID), staffAlias, DmoFieldExpression.GetFieldName<Staff>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(accountAlias), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.Account_ID), accountAlias, DmoFieldExpression.GetFieldName<Account>(c => c.ID)));
            // Checker, joined on CheckUser_ID. Its columns are exported as CheckUser_ID and
            // CheckUser_Name.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(wpfUserAlias), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.CheckUser_ID), wpfUserAlias, DmoFieldExpression.GetFieldName<WpfUser>(c => c.ID)));
            // Creator, joined on CreateUser_ID. Its columns are exported as CreateUser_ID and
            // CreateUser_Name.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(wpfUser2Alias), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.CreateUser_ID), wpfUser2Alias, DmoFieldExpression.GetFieldName<WpfUser>(c => c.ID)));

            // The head office has to be joined before the zone and buyer class joins, since both
            // are resolved from HeadOffice.Zone_ID and HeadOffice.BuyerClass_ID and not from the
            // bill. If the bill has no head office, every zone and buyer class column is NULL.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(headOffice), DQCondition.EQ(gatheringAlias, DmoFieldExpression.GetFieldName<Gathering>(e => e.HeadOffice_ID), headOffice, DmoFieldExpression.GetFieldName<HeadOffice>(c => c.ID)));
            // Same layout as the department tree: zone is the head office's zone, and zone1 to
            // zone8 give the names of its TreeDeep1 to TreeDeep8 levels.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone), DQCondition.EQ(headOffice, DmoFieldExpression.GetFieldName<HeadOffice>(e => e.Zone_ID), zone, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone1), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep1ID), zone1, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone2), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep2ID), zone2, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone3), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep3ID), zone3, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone4), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep4ID), zone4, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone5), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep5ID), zone5, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone6), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep6ID), zone6, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone7), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep7ID), zone7, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone8), DQCondition.EQ(zone, DmoFieldExpression.GetFieldName<Zone>(e => e.TreeDeep8ID), zone8, DmoFieldExpression.GetFieldName<Zone>(c => c.ID)));

           
            // Buyer class tree, again resolved from the head office, with buyerClass1 to
            // buyerClass8 giving the names of its levels.
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass), DQCondition.EQ(headOffice, DmoFieldExpression.GetFieldName<HeadOffice>(e => e.BuyerClass_ID), buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass1), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep1ID), buyerClass1, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass2), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep2ID), buyerClass2, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass3), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep3ID), buyerClass3, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass4), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep4ID), buyerClass4, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass5), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep5ID), buyerClass5, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass6), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep6ID), buyerClass6, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass7), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep7ID), buyerClass7, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));
            dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass8), DQCondition.EQ(buyerClass, DmoFieldExpression.GetFieldName<BuyerClass>(e => e.TreeDeep8ID), buyerClass8, DmoFieldExpression.GetFieldName<BuyerClass>(c => c.ID)));

            // Turns the join tree into a select DOM. Columns are added afterwards as SQL text, so
            // the expressions are not checked against the typed model and must name the aliases
            // exactly.
            var selectDom = dom.Build();
            // Gathering.ID is exported twice, once as the row ID and once as BillID.
            selectDom.Columns.AddExpression("Gathering.ID", "ID");
			selectDom.Columns.AddExpression("Gathering.ID", "BillID");
			selectDom.Columns.AddExpression("Gathering.GatheringDate", "Date");
			selectDom.Columns.AddExpression("Gathering.BillState", "BillState");
			selectDom.Columns.AddExpression("Gathering.Money", "Money");
			// This column stays NULL when no write-off row matched. LeftMoney below treats the
			// same case as zero instead.
			selectDom.Columns.AddExpression("alreadyCanceledMoney.AlreadyCanceledMoney", "AlreadyCanceledMoney");
			// Remaining amount is the bill money minus the amount already written off, with NULL
			// read as 0 on both sides. For example, Money 500 and written off 200 give 300. With
			// no matching write-off row, 500 minus 0 gives 500. With Money NULL and 200 written
			// off, the result is -200.
			selectDom.Columns.AddExpression("IsNull(Gathering.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
			selectDom.Columns.AddExpression("Gathering.Remark", "Remark");
			// A literal constant, so every row of this view carries BillType 0.
			selectDom.Columns.AddExpression("0", "BillType");
			selectDom.Columns.AddExpression("gatheringOrRefundMentManner.ID", "GatheringOrRefundMentManner_ID");
			selectDom.Columns.AddExpression("gatheringOrRefundMentManner.Name", "GatheringOrRefundMentManner_Name");
			selectDom.Columns.AddExpression("Gathering.Voucher", "Voucher");
			selectDom.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
			selectDom.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
			selectDom.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
			selectDom.Columns.AddExpression("Staff.ID", "Staff_ID");
			selectDom.Columns.AddExpression("Staff.Name", "Staff_Name");
			selectDom.Columns.AddExpression("Account.ID", "Account_ID");
			selectDom.Columns.AddExpression("Account.Name", "Account_Name");
			selectDom.Columns.AddExpression("Account.Organization_ID", "Account_Organization_ID");
			selectDom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
			selectDom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
			selectDom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
			selectDom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
			// The WpfUser2 alias is the creator and WpfUser is the checker; see the two joins
			// above. Swapping these prefixes would swap the creator and checker columns.
			selectDom.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
			selectDom.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");
			selectDom.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
			selectDom.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");

			// Department block: the bill's own ID and Name, then one name per tree level from the
			// Dept1 to Dept8 aliases.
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
            // The level IDs are read from the Dept row itself, not from the level aliases. A level
            // ID can therefore be filled even when the matching level row was not found and its
            // name column is NULL.
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Buyer class block, laid out like the department block: the head office's buyer
            // class, the names of its eight levels, and the eight level IDs taken from the buyer
            // class row itself.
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


            // Zone block, laid out like the department block: the head office's zone, the names of
            // its eight levels, and the eight level IDs taken from the zone row itself.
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


            // The returned select is the complete view definition. The level names show up in the
            // view only because the block above lists them one by one.
            return selectDom;

        }
		/// <summary>
		/// 已核销金额
		/// </summary>
		[LogicName("已核销金额")]
		public Money<decimal>? AlreadyCanceledMoney
		{
			// Filled from the AlreadyCanceledMoney column, which is NULL when the bill has no
			// matching write-off total.
			get;
			set;
		}
		/// <summary>
		/// 未核销金额
		/// </summary>
		[LogicName("未核销金额")]
		public Money<decimal>? LeftMoney
		{
			// Filled from the computed LeftMoney column, which is the bill money less the amount
			// written off, with NULLs counted as zero.
			get;
			set;
		}

    }
}
