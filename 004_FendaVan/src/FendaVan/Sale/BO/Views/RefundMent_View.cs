/*
 * Builds the select statement behind a view of refund bills for statistics reporting. CreateView
 * starts from the refund table and left-joins its payment method, department, accounting unit,
 * staff, account, two users and counterparty. It then follows the counterparty to its zone and
 * buyer class, and for department, zone and buyer class it joins eight ancestor levels. After the
 * query object is built, each output column is added as a raw expression that names those join
 * aliases as text, so the aliases and the column strings must stay in step. Amounts come out
 * negated and every row is tagged bill type 1.
 */
namespace FendaVan.Sale.BO.Views
{
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using Forks.EnterpriseServices;
    
    /// <summary>
    /// 退款统计视图
    /// </summary>
    [DFClass, LogicName("退款统计视图"), MapToView]
    public class RefundMent_View : GatheringStatistics_Union_View, ICreateView
    {
        /// <summary>
        /// Assembles and builds the join query first, then appends the output columns to the built
        /// statement, so every column expression below depends on the alias names chosen at the
        /// top.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias text, not the variable name, is what the generated SQL and the column
            // strings use, e.g. "RefundMent.ID" and "RefundMent.Money"; renaming an alias means
            // editing those strings too.
            JoinAlias refundMent = new JoinAlias("RefundMent", typeof(RefundMent));

            JoinAlias gOrRMM = new JoinAlias("GatheringOrRefundMentManner", typeof(GatheringOrRefundMentManner));
            JoinAlias accountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias staff = new JoinAlias("Staff", typeof(Staff));
            JoinAlias account = new JoinAlias("Account", typeof(Account));
            // Two aliases over the same user table are needed because a refund points at two
            // users: user is joined on CheckUser_ID and user2 on CreateUser_ID.
            JoinAlias user = new JoinAlias("WpfUser", typeof(WpfUser));
            JoinAlias user2 = new JoinAlias("WpfUser2", typeof(WpfUser));
            JoinAlias headOffice = new JoinAlias("HeadOffice", typeof(HeadOffice));
            JoinAlias zone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone));
            // dept is the refund's own department; dept1 to dept8 are extra copies of the same
            // table, one per tree level, so the name at each level can be selected in the same
            // row. Zone and buyer class use the same nine-alias pattern.
            JoinAlias dept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias buyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));

            // Roots the query at the refund table. Every join below is a left join, so a refund
            // with an empty or unmatched reference still yields exactly its row, with nulls in the
            // joined columns, instead of being dropped.
            DQueryDom dq = new DQueryDom(refundMent);
            // The refund's payment-method field is RefundMentManner_ID, matched against the ID of
            // the gathering-or-refund manner table.
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(gOrRMM), DQCondition.EQ(refundMent, "RefundMentManner_ID", gOrRMM, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept), DQCondition.EQ(refundMent, "Dept_ID", dept, "ID"));
            // Each level join matches one of the department's TreeDeepNID fields against an ID in
            // its own copy; when, for example, TreeDeep5ID is null, no row matches and Dept5.Name
            // comes out null.
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(accountingUnit), DQCondition.EQ(refundMent, "AccountingUnit_ID", accountingUnit, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(staff), DQCondition.EQ(refundMent, "Staff_ID", staff, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(account), DQCondition.EQ(refundMent, "Account_ID", account, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(user), DQCondition.EQ(refundMent, "CheckUser_ID", user, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(user2), DQCondition.EQ(refundMent, "CreateUser_ID", user2, "ID"));
            // The counterparty is the only path to zone and buyer class; neither is joined from
            // the refund directly.
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(headOffice), DQCondition.EQ(refundMent, "HeadOffice_ID", headOffice, "ID"));
            // Zone is joined on HeadOffice.Zone_ID, so a refund without a counterparty gets null
            // zone ID, name and all eight level names.
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone), DQCondition.EQ(headOffice, "Zone_ID", zone, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
            // Buyer class also hangs off the counterparty and gets the same eight level joins as
            // zone.
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass), DQCondition.EQ(headOffice, "BuyerClass_ID", buyerClass, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass1), DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass2), DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass3), DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass4), DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass5), DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass6), DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass7), DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            dq.From.AddJoin(JoinType.Left, new DQDmoSource(buyerClass8), DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));
            // Build turns the query object into a SQL Server select. The result is cast to
            // SelectDom so columns can be added to it afterwards, because the query above adds
            // none before building.
            SelectDom dom = (SelectDom)dq.Build(DbProviderType.SqlServer2005, DbmsType.SqlServer);

            // ID is a literal null, so no row of this view carries a key of its own; the refund's
            // identity is exposed as BillID instead.
            dom.Columns.AddExpression("null", "ID");
            dom.Columns.AddExpression("RefundMent.ID", "BillID");
            dom.Columns.AddExpression("RefundMent.RefundMentDate", "Date");
            dom.Columns.AddExpression("RefundMent.BillState", "BillState");
            // Refunds are reported as negative amounts: a refund with Money 250 appears as -250,
            // so a sum over these rows lowers a total rather than raising it.
            dom.Columns.AddExpression("-1*RefundMent.Money", "Money");
            dom.Columns.AddExpression("RefundMent.Remark", "Remark");
            // Every row produced here carries the fixed bill type 1.
            dom.Columns.AddExpression("1", "BillType");

            //退款方式
            dom.Columns.AddExpression("gatheringOrRefundMentManner.ID", "GatheringOrRefundMentManner_ID");
            dom.Columns.AddExpression("gatheringOrRefundMentManner.Name", "GatheringOrRefundMentManner_Name");

            //凭证名称
            dom.Columns.AddExpression("RefundMent.Voucher", "Voucher");

            //核算单位
            dom.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            // The accounting unit, account and counterparty each output their own Organization_ID
            // under a separate name, so three organization values can differ within one row.
            dom.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            dom.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            
            //转入业务员
            dom.Columns.AddExpression("Staff.ID", "Staff_ID");
            dom.Columns.AddExpression("Staff.Name", "Staff_Name");

            //转入账户
            dom.Columns.AddExpression("Account.ID", "Account_ID");
            dom.Columns.AddExpression("Account.Name", "Account_Name");
            dom.Columns.AddExpression("Account.Organization_ID", "Account_Organization_ID");
            
            //往来单位
            dom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            dom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            dom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            dom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");

            //转入录入人
            dom.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
            // Creator columns read from WpfUser2, which was joined on CreateUser_ID.
            dom.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");

            //转入审核人
            dom.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
            // Checker columns read from WpfUser, joined on CheckUser_ID; swapping the two alias
            // names in these strings would swap creator and checker in the output.
            dom.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");

            //部门
            dom.Columns.AddExpression("Dept.ID", "Dept_ID");
            dom.Columns.AddExpression("Dept.Name", "Dept_Name");
            // Level names come from the joined copies, while the level IDs further down are read
            // straight from the department row, so a level ID can be non-null while its name is
            // null when no department with that ID exists.
            dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            dom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            dom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            dom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            dom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            dom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            dom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            dom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            dom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            //往来单位类别
            dom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            // Same layout as the department block: own ID and name, then eight level names from
            // the joined copies, then eight level IDs from the buyer class row.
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

            //往来单位区域
            dom.Columns.AddExpression("Zone.ID", "Zone_ID");
            // Same layout again for zone; all of these are null when the refund's counterparty or
            // that counterparty's zone is missing.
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

            // No condition is added to the query here, so refunds in every BillState appear in the
            // view and the state is returned as a column for callers to filter on.
            return dom;
        }
    }
}
