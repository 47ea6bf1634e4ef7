/*
 * Builds a SQL Server select with one row per fee line attached to an account bill. Each row is
 * widened with the bill, its buyer, and that buyer's department, zone, buyer class, head office
 * and staff, plus the fee item itself. CreateView gives every table occurrence its own JoinAlias,
 * chains left joins outward from the fee line, builds the query, and only then appends column
 * expressions. Each column alias matches a property name declared below, so the column list and
 * the property list must change together. Every join is left, so a missing link yields nulls
 * rather than a dropped row.
 */
using System;
using Forks.Utils.Data;
using Forks.Utils;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    [MapToView]
    [DFClass]
    [LogicName("帐单附加项目分析_视图")]
    public class AccountBill_AttachFee_View:ICreateView
    {
        /// <summary>
        /// Joins must all be added to query.From before Build is called. The columns are appended
        /// afterwards to the built SelectDom as raw text that names the join aliases, so they only
        /// resolve against joins that are already in place.
        /// </summary>
        public ISqlDom CreateView()
        {
            // Each table occurrence needs its own alias string, because Dept, Zone and BuyerClass
            // are each joined nine times: the direct row plus eight levels. The alias text is also
            // what the column expressions later concatenate, for example "Dept3" + ".Name" giving
            // "Dept3.Name".
            JoinAlias joinAliasAccountBill = new JoinAlias("AccountBill",typeof(AccountBill));
            JoinAlias joinAliasAccountBill_AttachFee = new JoinAlias("AccountBill_AttachFee",typeof(AccountBill_AttachFee));
            JoinAlias joinAliasBuyer = new JoinAlias("Buyer",typeof(Buyer));
            JoinAlias joinAliasDept = new JoinAlias("Dept",typeof(Dept));
            JoinAlias joinAliasDept1 = new JoinAlias("Dept1",typeof(Dept));
            JoinAlias joinAliasDept2 = new JoinAlias("Dept2",typeof(Dept));
            JoinAlias joinAliasDept3 = new JoinAlias("Dept3",typeof(Dept));
            JoinAlias joinAliasDept4 = new JoinAlias("Dept4",typeof(Dept));
            JoinAlias joinAliasDept5 = new JoinAlias("Dept5",typeof(Dept));
            JoinAlias joinAliasDept6 = new JoinAlias("Dept6",typeof(Dept));
            JoinAlias joinAliasDept7 = new JoinAlias("Dept7",typeof(Dept));
            JoinAlias joinAliasDept8 = new JoinAlias("Dept8",typeof(Dept));
            JoinAlias joinAliasZone = new JoinAlias("Zone",typeof(Zone));
            JoinAlias joinAliasZone1 = new JoinAlias("Zone1",typeof(Zone));
            JoinAlias joinAliasZone2 = new JoinAlias("Zone2",typeof(Zone));
            JoinAlias joinAliasZone3 = new JoinAlias("Zone3",typeof(Zone));
            JoinAlias joinAliasZone4 = new JoinAlias("Zone4",typeof(Zone));
            JoinAlias joinAliasZone5 = new JoinAlias("Zone5",typeof(Zone));
            JoinAlias joinAliasZone6 = new JoinAlias("Zone6",typeof(Zone));
            JoinAlias joinAliasZone7 = new JoinAlias("Zone7",typeof(Zone));
            JoinAlias joinAliasZone8 = new JoinAlias("Zone8",typeof(Zone));
            JoinAlias joinAliasBuyerClass = new JoinAlias("BuyerClass",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass1 = new JoinAlias("BuyerClass1",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass2 = new JoinAlias("BuyerClass2",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass3 = new JoinAlias("BuyerClass3",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass4 = new JoinAlias("BuyerClass4",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass5 = new JoinAlias("BuyerClass5",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass6 = new JoinAlias("BuyerClass6",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass7 = new JoinAlias("BuyerClass7",typeof(BuyerClass));
            JoinAlias joinAliasBuyerClass8 = new JoinAlias("BuyerClass8",typeof(BuyerClass));
            JoinAlias joinAliasHeadOffice = new JoinAlias("HeadOffice",typeof(HeadOffice));
            JoinAlias joinAliasStaff = new JoinAlias("Staff",typeof(Staff));
            JoinAlias joinAliasAttachFee = new JoinAlias("AttachFee",typeof(AttachFee));
            // The fee line table is the root of the FROM clause. The view therefore has as many
            // rows as there are fee lines; the left joins below add columns but never filter rows
            // out.
            DQueryDom query = new DQueryDom(joinAliasAccountBill_AttachFee);
            // The bill is found through the fee line's AccountBill_ID. Buyer is joined from the
            // bill, and everything after it is joined from Buyer. If no bill matches, the buyer,
            // department, zone, class, head office and staff columns are all null.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasAccountBill), DQCondition.EQ(joinAliasAccountBill_AttachFee, "AccountBill_ID", joinAliasAccountBill, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyer), DQCondition.EQ(joinAliasAccountBill, "Buyer_ID", joinAliasBuyer, "ID"));
            // Dept is joined from the buyer. Each of that Dept row's TreeDeep1ID..TreeDeep8ID
            // values is then joined back to Dept.ID under its own alias. Example: if TreeDeep2ID =
            // 15, alias Dept2 is the Dept row with ID 15, and its Name becomes Dept_TreeDeep2Name.
            // If TreeDeep2ID is null, all of Dept2's columns are null.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept), DQCondition.EQ(joinAliasBuyer, "Dept_ID", joinAliasDept, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept1), DQCondition.EQ(joinAliasDept, "TreeDeep1ID", joinAliasDept1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept2), DQCondition.EQ(joinAliasDept, "TreeDeep2ID", joinAliasDept2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept3), DQCondition.EQ(joinAliasDept, "TreeDeep3ID", joinAliasDept3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept4), DQCondition.EQ(joinAliasDept, "TreeDeep4ID", joinAliasDept4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept5), DQCondition.EQ(joinAliasDept, "TreeDeep5ID", joinAliasDept5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept6), DQCondition.EQ(joinAliasDept, "TreeDeep6ID", joinAliasDept6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept7), DQCondition.EQ(joinAliasDept, "TreeDeep7ID", joinAliasDept7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasDept8), DQCondition.EQ(joinAliasDept, "TreeDeep8ID", joinAliasDept8, "ID"));
            // Zone follows the same pattern as Dept. The buyer's Zone_ID picks the zone row, and
            // that row's eight TreeDeepNID values each select another Zone row under aliases
            // Zone1..Zone8.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone), DQCondition.EQ(joinAliasBuyer, "Zone_ID", joinAliasZone, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone1), DQCondition.EQ(joinAliasZone, "TreeDeep1ID", joinAliasZone1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone2), DQCondition.EQ(joinAliasZone, "TreeDeep2ID", joinAliasZone2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone3), DQCondition.EQ(joinAliasZone, "TreeDeep3ID", joinAliasZone3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone4), DQCondition.EQ(joinAliasZone, "TreeDeep4ID", joinAliasZone4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone5), DQCondition.EQ(joinAliasZone, "TreeDeep5ID", joinAliasZone5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone6), DQCondition.EQ(joinAliasZone, "TreeDeep6ID", joinAliasZone6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone7), DQCondition.EQ(joinAliasZone, "TreeDeep7ID", joinAliasZone7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasZone8), DQCondition.EQ(joinAliasZone, "TreeDeep8ID", joinAliasZone8, "ID"));
            // BuyerClass repeats the pattern from the buyer's BuyerClass_ID, using aliases
            // BuyerClass1..BuyerClass8 for the eight TreeDeepNID values.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass), DQCondition.EQ(joinAliasBuyer, "BuyerClass_ID", joinAliasBuyerClass, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass1), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep1ID", joinAliasBuyerClass1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass2), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep2ID", joinAliasBuyerClass2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass3), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep3ID", joinAliasBuyerClass3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass4), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep4ID", joinAliasBuyerClass4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass5), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep5ID", joinAliasBuyerClass5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass6), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep6ID", joinAliasBuyerClass6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass7), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep7ID", joinAliasBuyerClass7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasBuyerClass8), DQCondition.EQ(joinAliasBuyerClass, "TreeDeep8ID", joinAliasBuyerClass8, "ID"));
            // HeadOffice and Staff are single lookups from the buyer, with no level joins.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasHeadOffice), DQCondition.EQ(joinAliasBuyer, "HeadOffice_ID", joinAliasHeadOffice, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasStaff), DQCondition.EQ(joinAliasBuyer, "Staff_ID", joinAliasStaff, "ID"));
            // The fee item is joined from the fee line, not from the bill. Its columns can
            // therefore be filled even when the bill row is missing.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(joinAliasAttachFee), DQCondition.EQ(joinAliasAccountBill_AttachFee, "AttachFee_ID", joinAliasAttachFee, "ID"));
            // Build turns the join tree into a SelectDom for SQL Server. From here on, columns are
            // added as text expressions, so renaming an alias above means renaming it inside the
            // strings below as well.
            SelectDom dq = query.Build(DbProviderType.SqlServer, DbmsType.MSSql2005) as SelectDom;
			// Bill_ID is read from the joined bill's ID, not from the fee line's AccountBill_ID.
			// It is null when the fee line points at no existing bill.
			dq.Columns.AddExpression(joinAliasAccountBill.Alias+".ID", "Bill_ID");
			dq.Columns.AddExpression(joinAliasAccountBill.Alias+".EntryTime", "BillTime");
			dq.Columns.AddExpression(joinAliasAccountBill.Alias+".BillState", "BillState");
			// AttachFee_ID and Money come from the fee line itself. They stay filled whatever the
			// other joins match.
			dq.Columns.AddExpression(joinAliasAccountBill_AttachFee.Alias+".AttachFee_ID", "AttachFee_ID");
			dq.Columns.AddExpression(joinAliasAccountBill_AttachFee.Alias+".Money", "Money");
            // The fee item's name comes through the AttachFee alias joined from the fee line's
            // AttachFee_ID.
            dq.Columns.AddExpression(joinAliasAttachFee.Alias + ".name", "AttachFee_Name");
			// The head office columns come from the buyer's HeadOffice_ID lookup, so they are null
			// when the buyer or the head office row is missing.
			dq.Columns.AddExpression(joinAliasHeadOffice.Alias+".ID", "HeadOffice_ID");
			dq.Columns.AddExpression(joinAliasHeadOffice.Alias+".Code", "HeadOffice_Code");
			dq.Columns.AddExpression(joinAliasHeadOffice.Alias+".Name", "HeadOffice_Name");
			dq.Columns.AddExpression(joinAliasHeadOffice.Alias+".Organization_ID", "HeadOffice_Organization_ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".ID", "Dept_ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".Name", "Dept_Name");
			// The level names come from the eight Dept level aliases: Dept_TreeDeepNName is the
			// Name of alias DeptN.
			dq.Columns.AddExpression(joinAliasDept1.Alias+".Name", "Dept_TreeDeep1Name");
			dq.Columns.AddExpression(joinAliasDept2.Alias+".Name", "Dept_TreeDeep2Name");
			dq.Columns.AddExpression(joinAliasDept3.Alias+".Name", "Dept_TreeDeep3Name");
			dq.Columns.AddExpression(joinAliasDept4.Alias+".Name", "Dept_TreeDeep4Name");
			dq.Columns.AddExpression(joinAliasDept5.Alias+".Name", "Dept_TreeDeep5Name");
			dq.Columns.AddExpression(joinAliasDept6.Alias+".Name", "Dept_TreeDeep6Name");
			dq.Columns.AddExpression(joinAliasDept7.Alias+".Name", "Dept_TreeDeep7Name");
			dq.Columns.AddExpression(joinAliasDept8.Alias+".Name", "Dept_TreeDeep8Name");
			// The level IDs are read from the direct Dept row's own TreeDeepNID columns, not from
			// the DeptN aliases. An ID can therefore be present while its level name is null, when
			// no Dept row has that ID.
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep1ID", "Dept_TreeDeep1ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep2ID", "Dept_TreeDeep2ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep3ID", "Dept_TreeDeep3ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep4ID", "Dept_TreeDeep4ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep5ID", "Dept_TreeDeep5ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep6ID", "Dept_TreeDeep6ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep7ID", "Dept_TreeDeep7ID");
			dq.Columns.AddExpression(joinAliasDept.Alias+".TreeDeep8ID", "Dept_TreeDeep8ID");
			// The zone columns mirror the Dept block. Names come from Zone1..Zone8, and level IDs
			// come from the direct Zone row.
			dq.Columns.AddExpression(joinAliasZone.Alias+".ID", "Zone_ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".Name", "Zone_Name");
			dq.Columns.AddExpression(joinAliasZone1.Alias+".Name", "Zone_TreeDeep1Name");
			dq.Columns.AddExpression(joinAliasZone2.Alias+".Name", "Zone_TreeDeep2Name");
			dq.Columns.AddExpression(joinAliasZone3.Alias+".Name", "Zone_TreeDeep3Name");
			dq.Columns.AddExpression(joinAliasZone4.Alias+".Name", "Zone_TreeDeep4Name");
			dq.Columns.AddExpression(joinAliasZone5.Alias+".Name", "Zone_TreeDeep5Name");
			dq.Columns.AddExpression(joinAliasZone6.Alias+".Name", "Zone_TreeDeep6Name");
			dq.Columns.AddExpression(joinAliasZone7.Alias+".Name", "Zone_TreeDeep7Name");
			dq.Columns.AddExpression(joinAliasZone8.Alias+".Name", "Zone_TreeDeep8Name");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep1ID", "Zone_TreeDeep1ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep2ID", "Zone_TreeDeep2ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep3ID", "Zone_TreeDeep3ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep4ID", "Zone_TreeDeep4ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep5ID", "Zone_TreeDeep5ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep6ID", "Zone_TreeDeep6ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep7ID", "Zone_TreeDeep7ID");
			dq.Columns.AddExpression(joinAliasZone.Alias+".TreeDeep8ID", "Zone_TreeDeep8ID");
			// The buyer class columns mirror the Dept block the same way. Names come from
			// BuyerClass1..BuyerClass8, and level IDs come from the direct BuyerClass row.
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".ID", "BuyerClass_ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".Name", "BuyerClass_Name");
			dq.Columns.AddExpression(joinAliasBuyerClass1.Alias+".Name", "BuyerClass_TreeDeep1Name");
			dq.Columns.AddExpression(joinAliasBuyerClass2.Alias+".Name", "BuyerClass_TreeDeep2Name");
			dq.Columns.AddExpression(joinAliasBuyerClass3.Alias+".Name", "BuyerClass_TreeDeep3Name");
			dq.Columns.AddExpression(joinAliasBuyerClass4.Alias+".Name", "BuyerClass_TreeDeep4Name");
			dq.Columns.AddExpression(joinAliasBuyerClass5.Alias+".Name", "BuyerClass_TreeDeep5Name");
			dq.Columns.AddExpression(joinAliasBuyerClass6.Alias+".Name", "BuyerClass_TreeDeep6Name");
			dq.Columns.AddExpression(joinAliasBuyerClass7.Alias+".Name", "BuyerClass_TreeDeep7Name");
			dq.Columns.AddExpression(joinAliasBuyerClass8.Alias+".Name", "BuyerClass_TreeDeep8Name");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep1ID", "BuyerClass_TreeDeep1ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep2ID", "BuyerClass_TreeDeep2ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep3ID", "BuyerClass_TreeDeep3ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep4ID", "BuyerClass_TreeDeep4ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep5ID", "BuyerClass_TreeDeep5ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep6ID", "BuyerClass_TreeDeep6ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep7ID", "BuyerClass_TreeDeep7ID");
			dq.Columns.AddExpression(joinAliasBuyerClass.Alias+".TreeDeep8ID", "BuyerClass_TreeDeep8ID");
			// The buyer columns come from the bill's Buyer_ID join. Buyer_ID here is the buyer
			// row's own ID, so it is null when either the bill or the buyer is missing.
			dq.Columns.AddExpression(joinAliasBuyer.Alias+".ID", "Buyer_ID");
			dq.Columns.AddExpression(joinAliasBuyer.Alias+".Code", "Buyer_Code");
			dq.Columns.AddExpression(joinAliasBuyer.Alias+".Name", "Buyer_Name");
			dq.Columns.AddExpression(joinAliasBuyer.Alias+".Organization_ID", "Buyer_Organization_ID");
			// Staff columns close the list. No column is added for Staff_Organization_ID or
			// Dept_Organization_ID, although both are declared as properties below.
			dq.Columns.AddExpression(joinAliasStaff.Alias+".ID", "Staff_ID");
			dq.Columns.AddExpression(joinAliasStaff.Alias+".Name", "Staff_Name");
           
			// The returned SelectDom holds every join and column; this method adds no filter or
			// ordering.
			return dq;
		}
        /// <summary>
        /// Each property from here through Staff_Name pairs by name with a column alias set in
        /// CreateView. Renaming either side breaks that pairing.
        /// </summary>
        [LogicName("帐单号")]
		public long? Bill_ID { get; set; }
        /// <summary>
        /// BillTime pairs with the bill's EntryTime column, which the view renames to BillTime.
        /// </summary>
        [LogicName("入帐时间")]
		public DateTime BillTime { get; set; }
		[DFPrompt("附加项目")]
        [LogicName("附加项目ID")]
		public long? AttachFee_ID { get; set; }
        [LogicName("附加项目")]
		public string AttachFee_Name { get; set; }
        /// <summary>
        /// Money is the fee line's own amount, not a bill total.
        /// </summary>
        [LogicName("附加项目金额")]
		public Money<金额>? Money { get; set; }
        /// <summary>
        /// BillState pairs with the bill's BillState column and is typed as a NamedValue over the
        /// 单据状态 template.
        /// </summary>
        [LogicName("单据状态")]
		public NamedValue<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> BillState{ get; set; }
		[DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
		public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户编号")]
		public string HeadOffice_Code { get; set; }
        [LogicName("往来客户名称")]
		public string HeadOffice_Name { get; set; }
        /// <summary>
        /// HeadOffice_Organization_ID and, further down, Buyer_Organization_ID each pair with the
        /// Organization_ID column of their own joined row.
        /// </summary>
        [LogicName("往来客户组织")]
		public long? HeadOffice_Organization_ID { get; set; }
		[DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
		public long? Dept_ID { get; set; }
        [LogicName("销售部门")]
		public string Dept_Name { get; set; }
		/// <summary>
		/// No column named Dept_Organization_ID is selected in CreateView. This property instead
		/// carries Join and ReferenceTo attributes that name the Dept_ID-to-ID pairing and the Dept
		/// type's Organization_ID.
		/// </summary>
		[Join("Dept_ID","ID")]
		[ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept),"Organization_ID")]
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
		/// <summary>
		/// The labels containing ${...} are kept exactly as written here and on the two buyer
		/// properties after it.
		/// </summary>
		[DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
		public long? Buyer_ID { get; set; }
        [LogicName("${购货客户}编号")]
		public string Buyer_Code { get; set; }
        [LogicName("${购货客户}名称")]
		public string Buyer_Name { get; set; }
        [LogicName("${购货客户}组织")]
		public long? Buyer_Organization_ID { get; set; }
		[DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
		public long? Staff_ID { get; set; }
        [LogicName("销售人员")]
		public string Staff_Name { get; set; }
		/// <summary>
		/// Like Dept_Organization_ID, this property has no column in CreateView. It carries Join
		/// and ReferenceTo attributes that pair Staff_ID with the Staff type's Organization_ID.
		/// </summary>
		[Join("Staff_ID","ID")]
		[ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff),"Organization_ID")]
		public long? Staff_Organization_ID { get; set; }
		/// <summary>
		/// These eight IDs are the direct Dept row's TreeDeepNID values, not the IDs of the joined
		/// level rows. They carry no label attribute.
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
		/// All eight department level names share the same label, so the levels are told apart only
		/// by property name.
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
		/// The buyer class level IDs are read from the direct BuyerClass row, matching the Dept
		/// level IDs above.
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
		/// As with the department levels, all eight buyer class level names share one label.
		/// </summary>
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
		/// The zone level IDs are read from the direct Zone row, matching the other two level
		/// blocks.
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
		/// Unlike the department and buyer class level names, the zone level names carry DFPrompt
		/// rather than LogicName.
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
