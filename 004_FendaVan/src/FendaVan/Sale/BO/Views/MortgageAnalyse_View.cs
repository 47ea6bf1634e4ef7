/*
 * Defines a flattened report row for the 回款分析 view and builds the SQL query that fills it.
 * CreateView starts from the Mortgage_Union_View rows and left-joins each one to its account bill.
 * From the bill it reaches the accounting unit, staff, buyer, department and head office, and from
 * the buyer it reaches the zone and buyer class. The zone, buyer class and department each fan out
 * into eight more joins, one per TreeDeepNID column, to fetch the name at each tree level. The
 * query is then built as an MSSQL SelectDom, and every property of this class gets one output
 * column whose alias matches the property name.
 */
namespace FendaVan.Sale.BO.Views
{
    using System;

    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;

    using FendaVan.WPFFrameworks;
    using FendaVan.WebPluginFramework;

    /// <summary>
    /// 回款分析_视图
    /// </summary>
    [MapToView]
    [LogicName("回款分析_视图")]
    [DFClass]
    public class MortgageAnalyse_View : ICreateView
    {
        ///   <summary>
        /// 会计单位ID
        ///   </summary>
        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public long? AccountingUnit_ID { get; set; }

        ///   <summary>
        /// 会计单位
        ///   </summary>
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        ///   <summary>
        /// 时间
        ///   </summary>
        [LogicName("时间")]
        public DateTime? EntryTime { get; set; }

        ///   <summary>
        /// 时间
        ///   </summary>
        public DateTime? CancelAccountTime { get; set; }

        ///   <summary>
        /// 金额
        ///   </summary>
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// Copied from UnionView.AccountBill_ID, which is also the join key to the account bill.
        /// Because that join is LEFT, a union row whose bill is missing still appears, and every
        /// bill-derived column on it is null.
        /// </summary>
        public long? AccountBill_ID { get; set; }

        /// <summary>
        /// This is a non-nullable short because it comes straight from the root UnionView rather
        /// than from a left-joined table. Making it nullable is only needed if the union view
        /// itself can yield null here.
        /// </summary>
        public short BillType { get; set; }

        /// <summary>
        /// Filled from staff.Organization_ID. It is null when the bill has no Staff_ID or no Staff
        /// row matches it.
        /// </summary>
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// Filled from dept.Organization_ID through the bill's Dept_ID. It is null when that left
        /// join finds no department.
        /// </summary>
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// Filled from buyer.Organization_ID through the bill's Buyer_ID. It is null when the bill
        /// has no matching buyer.
        /// </summary>
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Filled from headOffice.Organization_ID through the bill's HeadOffice_ID. It is null when
        /// no head office row matches.
        /// </summary>
        public long? HeadOffice_Organization_ID { get; set; }

        ///   <summary>
        /// 往来客户
        ///   </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }

        ///   <summary>
        /// 往来客户
        ///   </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }

        ///   <summary>
        /// 往来客户编码
        ///   </summary>
        [LogicName("往来客户编码")]
        public string HeadOffice_Code { get; set; }

        ///   <summary>
        /// 经办人
        ///   </summary>
        [DFPrompt("销售人员")]
        [LogicName("经办人")]
        public long? Staff_ID { get; set; }

        ///   <summary>
        /// 经办人
        ///   </summary>
        [LogicName("经办人")]
        [DFPrompt("销售人员")]
        public string Staff_Name { get; set; }

        ///   <summary>
        /// 购货客户
        ///   </summary>
        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public long? Buyer_ID { get; set; }

        ///   <summary>
        /// 购货客户
        ///   </summary>
        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public string Buyer_Name { get; set; }

        ///   <summary>
        /// 客户分类ID
        ///   </summary>
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }

        ///   <summary>
        /// 购货客户编码
        ///   </summary>
        [LogicName("${购货客户}编码")]
        public string Buyer_Code { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        [DFPrompt("客户分类")]
        public string BuyerClass_Name { get; set; }

        ///   <summary>
        /// 部门ID
        ///   </summary>
        [LogicName("部门ID")]
        [DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }

        ///   <summary>
        /// 部门
        ///   </summary>
        [LogicName("部门")]
        [DFPrompt("销售部门")]
        public string Dept_Name { get; set; }

        ///   <summary>
        /// 地区ID
        ///   </summary>
        [LogicName("地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        ///   <summary>
        /// 地区
        ///   </summary>
        [LogicName("地区")]
        [DFPrompt("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// These eight columns are copied from dept.TreeDeep1ID through TreeDeep8ID of the bill's
        /// own department. Each one is also the key the query uses to look up the matching
        /// Dept_TreeDeepNName.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        public long? Dept_TreeDeep2ID { get; set; }

        public long? Dept_TreeDeep3ID { get; set; }

        public long? Dept_TreeDeep4ID { get; set; }

        public long? Dept_TreeDeep5ID { get; set; }

        public long? Dept_TreeDeep6ID { get; set; }

        public long? Dept_TreeDeep7ID { get; set; }

        public long? Dept_TreeDeep8ID { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }

        ///   <summary>
        /// 销售部门
        ///   </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// These eight columns are copied from buyerClass.TreeDeep1ID through TreeDeep8ID, where
        /// the buyer class is reached through the buyer. Each one keys the join that fills
        /// BuyerClass_TreeDeepNName.
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }

        public long? BuyerClass_TreeDeep2ID { get; set; }

        public long? BuyerClass_TreeDeep3ID { get; set; }

        public long? BuyerClass_TreeDeep4ID { get; set; }

        public long? BuyerClass_TreeDeep5ID { get; set; }

        public long? BuyerClass_TreeDeep6ID { get; set; }

        public long? BuyerClass_TreeDeep7ID { get; set; }

        public long? BuyerClass_TreeDeep8ID { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }

        ///   <summary>
        /// 客户分类
        ///   </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// These eight columns are copied from zone.TreeDeep1ID through TreeDeep8ID, where the zone
        /// is reached through the buyer's Zone_ID. Each one keys the join that fills
        /// Zone_TreeDeepNName.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }

        public long? Zone_TreeDeep2ID { get; set; }

        public long? Zone_TreeDeep3ID { get; set; }

        public long? Zone_TreeDeep4ID { get; set; }

        public long? Zone_TreeDeep5ID { get; set; }

        public long? Zone_TreeDeep6ID { get; set; }

        public long? Zone_TreeDeep7ID { get; set; }

        public long? Zone_TreeDeep8ID { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }

        ///   <summary>
        /// 销售地区
        ///   </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }

        /// <summary>
        /// Builds the SQL for this view in three steps: declare the aliases, add the joins in
        /// dependency order, then build and project the columns. The result is a SelectDom typed as
        /// ISqlDom, and nothing in the method touches instance state.
        /// </summary>
        public ISqlDom CreateView()
        {
            // Each alias name given here is used again, as literal text, in the column expressions
            // at the end of the method. Renaming an alias therefore means editing every string
            // that starts with it, including its letter case.
            JoinAlias accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            // The alias text is "UnionView", not the variable name. Every expression that reads
            // the root columns must use "UnionView.".
            JoinAlias mort_Union_View = new JoinAlias("UnionView", typeof(QUASALIA.Report.BO.Views.Mortgage_Union_View));
            JoinAlias staff = new JoinAlias("staff", typeof(Staff));
            JoinAlias buyer = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias zone = new JoinAlias("zone", typeof(Zone));
            // Zone1 to Zone8 are eight separate aliases over the same Zone table. The query must
            // join Zone once for each level so that each level's name can sit in its own column.
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));
            JoinAlias buyerClass = new JoinAlias("buyerClass", typeof(BuyerClass));
            // BuyerClass1 to BuyerClass8 repeat the per-level pattern for buyer classes, one alias
            // of BuyerClass per TreeDeep level.
            JoinAlias buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));
            JoinAlias dept = new JoinAlias("dept", typeof(Dept));
            // Dept1 to Dept8 repeat the same per-level pattern for departments.
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));
            // The head office is reached directly from the account bill, not through the buyer.
            JoinAlias headOffice = new JoinAlias("headOffice", typeof(HeadOffice));
            JoinAlias accountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            // The union view is the FROM root, so every output row comes from one union-view row.
            // Because all the joins below are LEFT, they can add columns but never filter rows
            // out.
            DQueryDom dQueryDom = new DQueryDom(mort_Union_View);
            // This join must come first, because every join that follows refers to accountBill or
            // to tables reached through it. In SQL, an ON clause can only name sources that appear
            // earlier in the FROM list.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(accountBill), DQCondition.EQ(mort_Union_View, "AccountBill_ID", accountBill, "ID"));
            // The next joins all hang off the bill: AccountingUnit_ID, Staff_ID, Buyer_ID and
            // Dept_ID. When any of them is null, the LEFT join returns null for that entity's ID,
            // Name and other columns.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(accountingUnit), DQCondition.EQ(accountBill, "AccountingUnit_ID", accountingUnit, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(staff), DQCondition.EQ(accountBill, "Staff_ID", staff, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyer), DQCondition.EQ(accountBill, "Buyer_ID", buyer, "ID"));
            // The zone is found through the buyer, not the bill. So this join and the buyer class
            // join must stay after the buyer join, and both give nulls when the bill has no buyer.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass), DQCondition.EQ(buyer, "BuyerClass_ID", buyerClass, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept), DQCondition.EQ(accountBill, "Dept_ID", dept, "ID"));
            // The equality is written head office first, but equality is symmetric, so it matches
            // rows the same way as the other joins do.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(headOffice), DQCondition.EQ(headOffice, "ID", accountBill, "HeadOffice_ID"));
            // These per-level joins turn each zone.TreeDeepNID into a name. For example, if a zone
            // has TreeDeep1ID = 10 and a null TreeDeep2ID, Zone1 matches the Zone row with ID 10
            // and supplies Zone_TreeDeep1Name, while Zone2 matches nothing and Zone_TreeDeep2Name
            // is null.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
            // These joins do the same level-by-level name lookup for the buyer class. They depend
            // on buyerClass, which is joined earlier through the buyer.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass1), DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass2), DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass3), DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass4), DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass5), DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass6), DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass7), DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass8), DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));
            // These joins do the same lookup for the bill's department, using the dept alias
            // joined earlier.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));
            // Build turns the typed query into a SQL DOM for a relational provider and SQL Server.
            // The cast throws InvalidCastException if the result is not a SelectDom. Every column
            // below is added to this built select as a raw text expression, not as a typed field.
            SelectDom selectSql = (SelectDom)dQueryDom.Build(DbProviderType.RelationDBProvider, DbmsType.MSSQLSERVER);
            // Each column alias equals a property name on this class, and every property has
            // exactly one such column. When adding a property, add its expression here with the
            // same alias.
            selectSql.Columns.AddExpression("UnionView.AccountBill_ID", "AccountBill_ID");
            selectSql.Columns.AddExpression("UnionView.EntryTime", "EntryTime");
            selectSql.Columns.AddExpression("UnionView.CancelAccountTime", "CancelAccountTime");
            selectSql.Columns.AddExpression("UnionView.BillType", "BillType");
            selectSql.Columns.AddExpression("UnionView.Money", "Money");
            // Bill-derived columns are read from their joined aliases, not from the bill. For
            // example, AccountingUnit_ID comes from AccountingUnit.ID, so it is null both when the
            // bill has no unit and when no unit row matches.
            selectSql.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            selectSql.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            selectSql.Columns.AddExpression("staff.ID", "Staff_ID");
            selectSql.Columns.AddExpression("staff.Name", "Staff_Name");
            // Staff, buyer, head office and department each expose their Organization_ID under a
            // prefixed alias, so the four values stay distinct in a single row.
            selectSql.Columns.AddExpression("staff.Organization_ID", "Staff_Organization_ID");
            selectSql.Columns.AddExpression("buyer.ID", "Buyer_ID");
            selectSql.Columns.AddExpression("buyer.Name", "Buyer_Name");
            selectSql.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            selectSql.Columns.AddExpression("buyer.Code", "Buyer_Code");
            selectSql.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            selectSql.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            selectSql.Columns.AddExpression("headOffice.Organization_ID", "HeadOffice_Organization_ID");
            selectSql.Columns.AddExpression("headOffice.Code", "HeadOffice_Code");
            selectSql.Columns.AddExpression("dept.ID", "Dept_ID");
            selectSql.Columns.AddExpression("dept.Name", "Dept_Name");
            selectSql.Columns.AddExpression("dept.Organization_ID", "Dept_Organization_ID");
            // These columns expose the raw tree-level IDs of the department, next to the names
            // read from Dept1 to Dept8 below.
            selectSql.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectSql.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectSql.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectSql.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectSql.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectSql.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectSql.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectSql.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Each level name is read from its own numbered alias. If the alias number and the
            // target column get out of step, the wrong level's name lands in that column.
            selectSql.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectSql.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectSql.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectSql.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectSql.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectSql.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectSql.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectSql.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // Buyer class columns follow the same layout as the department ones: the class itself,
            // then its eight level IDs, then eight level names.
            selectSql.Columns.AddExpression("buyerClass.ID", "BuyerClass_ID");
            selectSql.Columns.AddExpression("buyerClass.Name", "BuyerClass_Name");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selectSql.Columns.AddExpression("buyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Level names for the buyer class come from BuyerClass1 to BuyerClass8. Each of these
            // is null when the matching TreeDeepNID is null or matches no row.
            selectSql.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            selectSql.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selectSql.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selectSql.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selectSql.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selectSql.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selectSql.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selectSql.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            // Zone columns repeat the same layout, using the zone reached through the buyer.
            selectSql.Columns.AddExpression("zone.ID", "Zone_ID");
            selectSql.Columns.AddExpression("zone.Name", "Zone_Name");
            selectSql.Columns.AddExpression("zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            selectSql.Columns.AddExpression("zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selectSql.Columns.AddExpression("zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selectSql.Columns.AddExpression("zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selectSql.Columns.AddExpression("zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selectSql.Columns.AddExpression("zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selectSql.Columns.AddExpression("zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selectSql.Columns.AddExpression("zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // The last group holds the per-level zone names from Zone1 to Zone8.
            // Zone_TreeDeep8Name is filled only when zone.TreeDeep8ID matches a Zone row.
            selectSql.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            selectSql.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selectSql.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selectSql.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selectSql.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selectSql.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selectSql.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selectSql.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            // The built select, now carrying the added columns, is returned as this view's
            // definition.
            return selectSql;
        }
    }
}
