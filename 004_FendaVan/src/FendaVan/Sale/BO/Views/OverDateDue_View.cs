/*
 * Defines a read-only view that lists account-bill receivables together with each customer's
 * credit terms, staff and the department, zone and buyer-class groupings above them. CreateView
 * builds the query: it roots it at OverDateDue_AccountBill_View and left-joins HeadOffice,
 * SaleCreditPolicy, Staff, and the Dept, Zone and BuyerClass rows, each with eight extra TreeDeep
 * levels. It then projects columns under aliases that match the properties declared after it. Each
 * alias string in CreateView and its property name have to stay in step. OverCreditMoney is
 * selected as a literal null, so the query itself never fills it.
 */
using FendaVan.WebPluginFramework;
using FendaVan.Sale.NamedValueTemplate;
using System;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;

namespace FendaVan.Sale.BO.Views
{
	/// <summary>
	/// "超期应收款视图"的只读视图
	/// </summary>
	[MapToView]
	[DFClass]
	[LogicName("超期应收款_视图")]
	public class OverDateDue_View : ICreateView
	{
		#region 静态定义

		/// <summary>
		/// 映射到数据库的视图
		/// </summary>
		public ISqlDom CreateView()
		{
			#region 定义关联

			// Each JoinAlias pairs a text name with an entity type. The column expressions below
			// use that text as the table prefix, for example "HeadOffice.Code". Renaming an alias
			// here therefore means changing every matching string further down.
			JoinAlias alias1 = new JoinAlias("HeadOffice", typeof(HeadOffice));
			// Zone is the customer's own region row. Zone1 to Zone8 are separate aliases over the
			// same Zone table, one per TreeDeep level, so each level can be joined on its own
			// without the joins colliding.
			JoinAlias alias2 = new JoinAlias("Zone", typeof(Zone));
			JoinAlias alias3 = new JoinAlias("Zone1", typeof(Zone));
			JoinAlias alias4 = new JoinAlias("Zone2", typeof(Zone));
			JoinAlias alias5 = new JoinAlias("Zone3", typeof(Zone));
			JoinAlias alias6 = new JoinAlias("Zone4", typeof(Zone));
			JoinAlias alias7 = new JoinAlias("Zone5", typeof(Zone));
			JoinAlias alias8 = new JoinAlias("Zone6", typeof(Zone));
			JoinAlias alias9 = new JoinAlias("Zone7", typeof(Zone));
			JoinAlias alias10 = new JoinAlias("Zone8", typeof(Zone));
			// Same layout as Zone: BuyerClass is the customer's own class, and BuyerClass1 to
			// BuyerClass8 are independent copies used for the eight TreeDeep levels.
			JoinAlias alias11 = new JoinAlias("BuyerClass", typeof(BuyerClass));
			JoinAlias alias12 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
			JoinAlias alias13 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
			JoinAlias alias14 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
			JoinAlias alias15 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
			JoinAlias alias16 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
			JoinAlias alias17 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
			JoinAlias alias18 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
			JoinAlias alias19 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
			// Same layout again for departments: Dept is joined from HeadOffice.Dept_ID, and Dept1
			// to Dept8 serve the eight TreeDeep levels.
			JoinAlias alias20 = new JoinAlias("Dept", typeof(Dept));
			JoinAlias alias21 = new JoinAlias("Dept1", typeof(Dept));
			JoinAlias alias22 = new JoinAlias("Dept2", typeof(Dept));
			JoinAlias alias23 = new JoinAlias("Dept3", typeof(Dept));
			JoinAlias alias24 = new JoinAlias("Dept4", typeof(Dept));
			JoinAlias alias25 = new JoinAlias("Dept5", typeof(Dept));
			JoinAlias alias26 = new JoinAlias("Dept6", typeof(Dept));
			JoinAlias alias27 = new JoinAlias("Dept7", typeof(Dept));
			JoinAlias alias28 = new JoinAlias("Dept8", typeof(Dept));
			JoinAlias alias29 = new JoinAlias("Staff", typeof(Staff));
			// The root of the query. Every output row comes from one row of this view, because
			// every other source is joined to it, directly or through HeadOffice, with a left
			// join.
			JoinAlias alias30 = new JoinAlias("OverDateDue_AccountBill_View", typeof(FendaVan.Sale.BO.Views.OverDateDue_AccountBill_View));
			JoinAlias alias31 = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));//用于获取信用期限和信用金额

			#endregion

			// The DQueryDom starts from the bill view alone; the joins added next widen each row
			// without dropping any.
			DQueryDom dqDom = new DQueryDom(alias30);
			// All joins are left joins, so a bill row survives even when its customer, policy,
			// staff or a tree level has no match; the missing side just yields null columns. Zone,
			// BuyerClass, Dept and Staff hang off HeadOffice, so a bill with no matching
			// HeadOffice gets nulls in every zone, buyer-class, department and staff column.
			dqDom.From
				.AddJoin( JoinType.Left, new DQDmoSource(alias1),
					DQCondition.EQ(alias30, "HeadOffice_ID", alias1, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias31),
					DQCondition.EQ(alias30, "SaleCreditPolicy_ID", alias31, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias2),
					DQCondition.EQ(alias1, "Zone_ID", alias2, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias3), 
					DQCondition.EQ(alias2, "TreeDeep1ID", alias3, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias4), 
					DQCondition.EQ(alias2, "TreeDeep2ID", alias4, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias5), 
					DQCondition.EQ(alias2, "TreeDeep3ID", alias5, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias6), 
					DQCondition.EQ(alias2, "TreeDeep4ID", alias6, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias7), 
					DQCondition.EQ(alias2, "TreeDeep5ID", alias7, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias8), 
					DQCondition.EQ(alias2, "TreeDeep6ID", alias8, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias9), 
					DQCondition.EQ(alias2, "TreeDeep7ID", alias9, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias10), 
					DQCondition.EQ(alias2, "TreeDeep8ID", alias10, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias11), 
					DQCondition.EQ(alias1, "BuyerClass_ID", alias11, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias12), 
					DQCondition.EQ(alias11, "TreeDeep1ID", alias12, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias13), 
					DQCondition.EQ(alias11, "TreeDeep2ID", alias13, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias14), 
					DQCondition.EQ(alias11, "TreeDeep3ID", alias14, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias15), 
					DQCondition.EQ(alias11, "TreeDeep4ID", alias15, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias16), 
					DQCondition.EQ(alias11, "TreeDeep5ID", alias16, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias17), 
					DQCondition.EQ(alias11, "TreeDeep6ID", alias17, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias18), 
					DQCondition.EQ(alias11, "TreeDeep7ID", alias18, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias19), 
					DQCondition.EQ(alias11, "TreeDeep8ID", alias19, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias20), 
					DQCondition.EQ(alias1, "Dept_ID", alias20, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias21), 
					DQCondition.EQ(alias20, "TreeDeep1ID", alias21, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias22), 
					DQCondition.EQ(alias20, "TreeDeep2ID", alias22, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias23), 
					DQCondition.EQ(alias20, "TreeDeep3ID", alias23, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias24), 
					DQCondition.EQ(alias20, "TreeDeep4ID", alias24, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias25), 
					DQCondition.EQ(alias20, "TreeDeep5ID", alias25, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias26), 
					DQCondition.EQ(alias20, "TreeDeep6ID", alias26, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias27), 
					DQCondition.EQ(alias20, "TreeDeep7ID", alias27, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias28), 
					DQCondition.EQ(alias20, "TreeDeep8ID", alias28, "ID"))
				.AddJoin( JoinType.Left, new DQDmoSource(alias29),
					DQCondition.EQ(alias1, "Staff_ID", alias29, "ID"));

			// Build turns the join tree into a SelectDom. The output columns are added to that
			// built result afterwards and refer to the joined sources only by their alias names as
			// text.
			SelectDom dom = (SelectDom)dqDom.Build();

			// Each AddExpression takes a source expression and an output alias, and the alias is
			// the name of the property it fills on this class.
			dom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
			dom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
			dom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
			// The three credit columns come from the policy whose ID equals the bill view's
			// SaleCreditPolicy_ID, not from HeadOffice. A bill without a matching policy gets null
			// for all three.
			dom.Columns.AddExpression("creditPolicy.InvoiceCreditDays", "InvoiceCreditDays");
			dom.Columns.AddExpression("creditPolicy.CreditDays", "CreditDays");
			dom.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");
			dom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
			// Dept here is the department referenced by HeadOffice.Dept_ID, not a department
			// stored on the bill.
			dom.Columns.AddExpression("Dept.ID", "Dept_ID");
			dom.Columns.AddExpression("Dept.Name", "Dept_Name");
			// Example: if Dept.TreeDeep2ID is 57, then Dept2 is the Dept row with ID 57 and
			// Dept_TreeDeep2Name is that row's Name. If TreeDeep2ID is null, the left join finds
			// no row and the name is null.
			dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
			dom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
			dom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
			dom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
			dom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
			dom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
			dom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
			dom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

			// The level IDs are read from Dept's own columns, not from Dept1..Dept8. They
			// therefore carry a value even where the joined level row is absent.
			dom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
			dom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
			dom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
			dom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
			dom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
			dom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
			dom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
			dom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
			// Zone columns follow the Dept pattern: the base ID and name, then eight level names
			// from Zone1..Zone8, then eight level IDs read from Zone itself.
			dom.Columns.AddExpression("Zone.ID", "Zone_ID");
			dom.Columns.AddExpression("Zone.Name", "Zone_Name");
			dom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
			dom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
			dom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
			dom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
			dom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
			dom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
			dom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
			dom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");

			dom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
			dom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
			dom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
			dom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
			dom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
			dom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
			dom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
			dom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
			// BuyerClass columns repeat the same three-part layout: base ID and name, level names
			// from the copies, and level IDs from the base row.
			dom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
			dom.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
			dom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
			dom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
			dom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
			dom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
			dom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
			dom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
			dom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
			dom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
			dom.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
			dom.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
			// Staff is joined from HeadOffice.Staff_ID, so this is the staff member set on the
			// customer, not one taken from the bill.
			dom.Columns.AddExpression("Staff.ID", "Staff_ID");
			dom.Columns.AddExpression("Staff.Name", "Staff_Name");
			// The bill-level figures are copied column for column from the root view. No grouping
			// or summing is added here, so there is one output row per root row.
			dom.Columns.AddExpression("OverDateDue_AccountBill_View.EntryTime", "EntryTime");
			dom.Columns.AddExpression("OverDateDue_AccountBill_View.AccountingUnit_ID", "AccountingUnit_ID");
			dom.Columns.AddExpression("OverDateDue_AccountBill_View.AlreadyOpenInvoiceMoney", "AlreadyOpenInvoiceMoney");
			dom.Columns.AddExpression("OverDateDue_AccountBill_View.Money", "Money");
			dom.Columns.AddExpression("OverDateDue_AccountBill_View.AccountBill_ID", "AccountBill_ID");
			// Buyer_ID is exposed under the alias ID, which fills the non-nullable ID property
			// below.
			dom.Columns.AddExpression("OverDateDue_AccountBill_View.Buyer_ID", "ID");
			// The expression is raw text, so "null" yields a column that exists under the alias
			// OverCreditMoney but is empty in every row.
			dom.Columns.AddExpression("null", "OverCreditMoney");//超信用额刚开始先用Null来代替，等到页面刷新后再去读取值

			// The returned SelectDom is only the view's definition; nothing in this method
			// executes it.
			return dom;
		}

		#endregion

		/// <summary>
		/// The properties from here on carry the names of the column aliases set in CreateView.
		/// Renaming one needs the matching alias renamed too.
		/// </summary>
		public long? AccountBill_ID { get; set; }

		/// <summary>
		/// Filled from the bill view's Buyer_ID column. Unlike the other keys here it is
		/// non-nullable, and the root view is not left-joined, so it comes from the row itself.
		/// </summary>
		public long ID { get; set; }

		[LogicName("已开票应收款")]
		public Money<金额>? AlreadyOpenInvoiceMoney { get; set; }

		/// <summary>
		/// Read from creditPolicy.CreditDays; null when the bill has no matching SaleCreditPolicy.
		/// </summary>
		[LogicName("帐单信用期限")]
		public int? CreditDays { get; set; }

		/// <summary>
		/// Always null straight out of the view query because of the null expression in CreateView.
		/// Any value has to be assigned after loading.
		/// </summary>
		[LogicName("超信用额")]
		public Money<金额>? OverCreditMoney { get; set; }

		/// <summary>
		/// Read from creditPolicy.InvoiceCreditDays, with the same null case as CreditDays.
		/// </summary>
		[LogicName("发票信用期限")]
		public int? InvoiceCreditDays { get; set; }

		[LogicName("应收款")]
		public Money<金额>? Money { get; set; }

		[LogicName("信用金额")]
		public Money<金额>? CreditMoney { get; set; }

		[LogicName("帐期计量方式")]
		public NamedValue<帐期计量方式>? CollectionPeriodBegin { get; set; }

		[LogicName("入帐时间")]
		[DFPrompt("入帐时间")]
		public DateTime? EntryTime { get; set; }

		/// <summary>
		/// Filled from HeadOffice.ID, so it is null when the bill's HeadOffice_ID matches no
		/// HeadOffice row.
		/// </summary>
		[LogicName("往来客户ID")]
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

		/// <summary>
		/// Not one of the selected columns. Its Join and ReferenceTo attributes describe it as
		/// Dept's Organization_ID, reached by matching Dept_ID to Dept.ID.
		/// </summary>
		[Join("Dept_ID", "ID")]
		[ReferenceTo(typeof(Dept), "Organization_ID")]
		public long? Dept_Organization_ID { get; set; }

		[DFPrompt("销售地区")]
		[LogicName("销售地区ID")]
		public long? Zone_ID { get; set; }

		[LogicName("销售地区")]
		public string Zone_Name { get; set; }

		[DFPrompt("客户分类")]
		[LogicName("客户分类ID")]
		public long? BuyerClass_ID { get; set; }

		[LogicName("客户分类")]
		public string BuyerClass_Name { get; set; }

		[LogicName("销售人员ID")]
		[DFPrompt("销售人员")]
		public long? Staff_ID { get; set; }

		[LogicName("销售人员")]
		public string Staff_Name { get; set; }

		/// <summary>
		/// Like Dept_Organization_ID, this is not selected in CreateView. Its attributes describe
		/// it as Staff's Organization_ID, reached by matching Staff_ID to Staff.ID.
		/// </summary>
		[Join("Staff_ID", "ID")]
		[ReferenceTo(typeof(Staff), "Organization_ID")]
		public long? Staff_Organization_ID { get; set; }

		[LogicName("会计单位")]
		public long? AccountingUnit_ID { get; set; }

		/// <summary>
		/// Not selected in CreateView. Its attributes describe the name as AccountingUnit.Name,
		/// found by matching AccountingUnit_ID to AccountingUnit.ID, and AccountingUnit_ID itself
		/// comes from the bill view.
		/// </summary>
		[LogicName("会计单位")]
		[ReferenceTo(typeof(AccountingUnit), "Name")]
		[DFPrompt("会计单位")]
		[Join("AccountingUnit_ID", "ID")]
		public string AccountingUnit_Name { get; set; }

		/// <summary>
		/// The eight Dept level IDs are copied from the customer's Dept row. Each is null where
		/// that row has no ID at that level, or where there is no Dept row at all.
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
		/// Each level name is the Name of the Dept copy joined on the matching level ID. All eight
		/// share the same LogicName.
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
		/// BuyerClass level IDs, copied from the customer's BuyerClass row in the same way as the
		/// Dept level IDs.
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
		/// BuyerClass level names, each looked up through its own BuyerClass copy; null where the
		/// level ID is null or unmatched.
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
		/// Zone level IDs, copied from the customer's Zone row; null throughout when HeadOffice has
		/// no Zone.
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
		/// The Zone level names carry a DFPrompt instead of a LogicName, unlike the Dept and
		/// BuyerClass level names. Each is filled from the matching Zone1..Zone8 copy.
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
