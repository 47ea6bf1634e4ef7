/*
 * Defines the row shape and SQL for an expense analysis report, where each row is one
 * ExpenseAccount_Detail record enriched with its ExpenseAccount header and the records it points
 * to. CreateView roots a DQueryDom at the detail table and left-joins the header, accounting unit,
 * zone, department, staff, buyer class, buyer, goods class, subject and head office. It then
 * builds a SQL Server SelectDom and adds column expressions whose aliases are spelled exactly like
 * this class's properties. Zone, Dept, BuyerClass, GoodsClass and Subject each carry eight
 * ancestor ids (TreeDeep1ID to TreeDeep8ID), and every ancestor level gets its own join alias so
 * its name can be selected too. Because every join is a left join, a detail row is kept even when
 * a reference is missing, and the columns from that side come back null.
 */
using System;
using Forks.EnterpriseServices;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 费用分析报表视图
    /// </summary>
    [LogicName("费用分析_视图")]
    [MapToView]
    [DFClass]
    public class ExpenseAnalyse_View : ICreateView
    {
        /// <summary>
        /// Read from the header's Describe column, not from the detail, so every detail row of one
        /// expense account repeats the same text.
        /// </summary>
        [LogicName("费用描述")]
        public string Describe { get; set; }
        /// <summary>
        /// Unlike Describe, Remark comes from the detail row, so it can differ between rows of the
        /// same expense account.
        /// </summary>
        [LogicName("备注")]
        public string Remark { get; set; }

        /// <summary>
        /// Filled from ExpenseAccount.ExpenseAccountApply_ID, so it holds the id of the declaration
        /// bill the expense account links to, not the expense account's own id.
        /// </summary>
        [LogicName("申报帐单ID"), DFPrompt("申报帐单")]
        public long? BillID { get; set; }
        /// <summary>
        /// Taken from the detail row, so each row carries only its own allocated amount; header
        /// columns repeat across detail rows, so totals are best built from this column rather than
        /// from anything on the header.
        /// </summary>
        [LogicName("分配金额")]
        public Money<金额>? AllocateMoney { get; set; }
        /// <summary>
        /// Filled from ExpenseAccount.ID through the left join; if a detail's ExpenseAccount_ID
        /// matches no header row, this and every other header-derived column is null.
        /// </summary>
        [LogicName("费用帐单ID"), DFPrompt("费用帐单号")]
        public long? ExpenseAccountID { get; set; }
        /// <summary>
        /// Header EntryDate, as opposed to BillTime, which is the detail row's own EntryDate.
        /// </summary>
        [LogicName("制单日期")]
        public DateTime MakeBillTime { get; set; }
        /// <summary>
        /// Comes from ExpenseAccount_Detail.EntryDate, so rows of one account can show different
        /// dates here while sharing MakeBillTime.
        /// </summary>
        [LogicName("入帐日期")]
        public DateTime BillTime { get; set; }
        /// <summary>
        /// Read from ExpenseAccount.BillState and exposed as a named value of the 单据状态 template.
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }
        /// <summary>
        /// Read from ExpenseAccount.BillType; the prompt labels it as the way the bill was
        /// generated.
        /// </summary>
        [LogicName("单据类型"), DFPrompt("生成方式")]
        public string BillType { get; set; }

        /// <summary>
        /// The accounting unit is joined through the header's AccountingUnit_ID, so these three
        /// columns are null whenever the header is missing or has no unit.
        /// </summary>
        [LogicName("会计单位ID"), DFPrompt("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        [LogicName("会计单位名称"), DFPrompt("会计单位")]
        public string AccountingUnit_Name { get; set; }
        /// <summary>
        /// AccountingUnit.Organization_ID, which is separate from Organization_ID below, read from
        /// the header itself.
        /// </summary>
        [LogicName("会计单位权限树ID"), DFPrompt("会计单位权限树")]
        public long? AccountingUnitOrganization_ID { get; set; }

        /// <summary>
        /// Taken from the joined Subject row's ID rather than straight from the detail, so a
        /// Subject_ID on the detail that matches no Subject row shows up as null here.
        /// </summary>
        [LogicName("费用科目ID"), DFPrompt("费用科目")]
        public long? Subject_ID { get; set; }
        [LogicName("费用科目")]
        public string Subject_Name { get; set; }

        /// <summary>
        /// Same pattern as Subject_ID: GoodsClass.ID of the joined row, null when the detail's
        /// GoodsClass_ID finds no match.
        /// </summary>
        [LogicName("存货分类ID"), DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// Read as-is from ExpenseAccount_Detail.AccountBill_ID; no table is joined for it.
        /// </summary>
        [LogicName("帐单ID"), DFPrompt("帐单号")]
        public long? AccountBill_ID { get; set; }

        /// <summary>
        /// The head office is joined through the header's HeadOffice_ID, whereas Buyer is joined
        /// through the detail's Buyer_ID.
        /// </summary>
        [LogicName("往来客户ID"), DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }
        /// <summary>
        /// HeadOffice.Organization_ID of the joined head office row.
        /// </summary>
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// Dept.ID of the department joined from the detail's Dept_ID.
        /// </summary>
        [LogicName("销售部门ID"), DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// No column in CreateView carries this name; its attributes describe it as
        /// Dept.Organization_ID reached by joining Dept_ID to Dept.ID.
        /// </summary>
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID { get; set; }

        /// <summary>
        /// Zone.ID of the zone joined from the detail's Zone_ID; null when no zone matches.
        /// </summary>
        [LogicName("销售地区ID"), DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// BuyerClass.ID of the class joined from the detail's BuyerClass_ID.
        /// </summary>
        [LogicName("客户分类ID"), DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// Buyer.ID of the buyer joined from the detail's Buyer_ID; code, name and organization
        /// come from the same joined row.
        /// </summary>
        [LogicName("${购货客户}ID"), DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Staff is joined from the detail's Staff_ID, and only its ID and Name are selected.
        /// </summary>
        [LogicName("销售人员ID"), DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Read from ExpenseAccount.Organization_ID on the header.
        /// </summary>
        [LogicName("权限树ID"), DFPrompt("权限树")]
        public long? Organization_ID { get; set; }
         /// <summary>
         /// Not selected in CreateView; its attributes describe it as Organization.Name joined on
         /// Organization_ID.
         /// </summary>
         [ReferenceTo(typeof(Organization), "Name")]
        [LogicName("权限树")]
        [Join("Organization_ID", "ID")]
        public string Organization_Name { get; set; }
        /// <summary>
        /// Not selected in CreateView; its attributes describe it as Staff.Organization_ID joined
        /// on Staff_ID.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        [Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// Copied from Dept.TreeDeep1ID to TreeDeep8ID of the row's department; the matching names
        /// come from the separate Dept1 to Dept8 aliases. For example, with TreeDeep1ID = 10,
        /// TreeDeep2ID = 25 and the rest null, Dept1 joins department 10 and Dept2 joins department
        /// 25, while Dept3 to Dept8 match nothing, so names 3 to 8 are null.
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
        /// All eight level names share the same LogicName, so the label alone does not say which
        /// level a column is.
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
        /// Ancestor ids copied from GoodsClass.TreeDeep1ID to TreeDeep8ID; each level's name comes
        /// from the GoodsClass1 to GoodsClass8 alias joined on that id, and it is null when the id
        /// is null or unmatched.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }
        public long? GoodsClass_TreeDeep2ID { get; set; }
        public long? GoodsClass_TreeDeep3ID { get; set; }
        public long? GoodsClass_TreeDeep4ID { get; set; }
        public long? GoodsClass_TreeDeep5ID { get; set; }
        public long? GoodsClass_TreeDeep6ID { get; set; }
        public long? GoodsClass_TreeDeep7ID { get; set; }
        public long? GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Every level name carries the same LogicName as GoodsClass_Name, so the level is told
        /// apart only by the property name.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Ancestor ids from BuyerClass.TreeDeep1ID to TreeDeep8ID, paired with names read through
        /// aliases BuyerClass1 to BuyerClass8.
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
        /// Same LogicName on all eight levels, as with the department and goods class names.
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
        /// Ancestor ids from Zone.TreeDeep1ID to TreeDeep8ID, paired with names read through
        /// aliases Zone1 to Zone8.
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
        /// The zone level names carry a DFPrompt rather than a LogicName, unlike the department,
        /// goods class and buyer class levels.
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

        /// <summary>
        /// Ancestor ids from Subject.TreeDeep1ID to TreeDeep8ID, paired with names read through
        /// aliases Subject1 to Subject8.
        /// </summary>
        public long? Subject_TreeDeep1ID { get; set; }
        public long? Subject_TreeDeep2ID { get; set; }
        public long? Subject_TreeDeep3ID { get; set; }
        public long? Subject_TreeDeep4ID { get; set; }
        public long? Subject_TreeDeep5ID { get; set; }
        public long? Subject_TreeDeep6ID { get; set; }
        public long? Subject_TreeDeep7ID { get; set; }
        public long? Subject_TreeDeep8ID { get; set; }
        /// <summary>
        /// Like the zone levels, the subject level names carry only a DFPrompt.
        /// </summary>
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep1Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep2Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep3Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep4Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep5Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep6Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep7Name { get; set; }
        [DFPrompt("费用科目")]
        public string Subject_TreeDeep8Name { get; set; }
        #region ICreateView 成员

        /// <summary>
        /// Builds the SELECT for the view without running it: it declares an alias per joined
        /// table, chains left joins onto a DQueryDom rooted at the detail table, builds it into a
        /// SelectDom for SQL Server over OLEDB, and appends one column expression per property.
        /// Expressions name tables by alias, so an alias string and its "Alias.Column" expressions
        /// must change together.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias strings given here are the table names used in every "Alias.Column"
            // expression below, such as "ExpenseAccount.ID".
            JoinAlias table1 = new JoinAlias("ExpenseAccount", typeof(ExpenseAccount));
            JoinAlias table2 = new JoinAlias("ExpenseAccount_Detail", typeof(ExpenseAccount_Detail));
            JoinAlias table3 = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias table4 = new JoinAlias("Zone", typeof(Zone));
            // The same Zone table is joined nine times, once for the row's own zone and once per
            // ancestor level, so each join needs a distinct alias; the Dept, BuyerClass,
            // GoodsClass and Subject groups follow the same one-plus-eight layout.
            JoinAlias table5 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias table6 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias table7 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias table8 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias table9 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias table10 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias table11 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias table12 = new JoinAlias("Zone8", typeof(Zone));

            JoinAlias table13 = new JoinAlias("Dept", typeof(Dept));
            JoinAlias table14 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias table15 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias table16 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias table17 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias table18 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias table19 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias table20 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias table21 = new JoinAlias("Dept8", typeof(Dept));

            // Staff, Buyer and HeadOffice get a single alias each because only their direct row is
            // joined, with no ancestor levels.
            JoinAlias table22 = new JoinAlias("Staff", typeof(Staff));

            JoinAlias table23 = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias table24 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias table25 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias table26 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias table27 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias table28 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias table29 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias table30 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias table31 = new JoinAlias("BuyerClass8", typeof(BuyerClass));

            JoinAlias table32 = new JoinAlias("Buyer", typeof(Buyer));

            JoinAlias table33 = new JoinAlias("GoodsClass", typeof(GoodsClass));
            JoinAlias table34 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias table35 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias table36 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias table37 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias table38 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias table39 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias table40 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias table41 = new JoinAlias("GoodsClass8", typeof(GoodsClass));

            JoinAlias table42 = new JoinAlias("HeadOffice", typeof(HeadOffice));

            JoinAlias table43 = new JoinAlias("Subject", typeof(Subject));
            JoinAlias table44 = new JoinAlias("Subject1", typeof(Subject));
            JoinAlias table45 = new JoinAlias("Subject2", typeof(Subject));
            JoinAlias table46 = new JoinAlias("Subject3", typeof(Subject));
            JoinAlias table47 = new JoinAlias("Subject4", typeof(Subject));
            JoinAlias table48 = new JoinAlias("Subject5", typeof(Subject));
            JoinAlias table49 = new JoinAlias("Subject6", typeof(Subject));
            JoinAlias table50 = new JoinAlias("Subject7", typeof(Subject));
            JoinAlias table51 = new JoinAlias("Subject8", typeof(Subject));



            // Rooting the query at ExpenseAccount_Detail makes each result row one detail line;
            // header data is attached by join and repeats across the details of one account.
            DQueryDom dQueryDom = new DQueryDom(table2);
            // ExpenseAccount is joined first because the AccountingUnit join and the final
            // HeadOffice join reference its columns in their ON conditions, and SQL Server only
            // accepts references to tables already in the FROM list. Each ancestor alias joins off
            // the base alias's TreeDeepNID column rather than off the previous level, so a gap at
            // one level does not cut off the levels after it.
            dQueryDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(table1), DQCondition.EQ(table2, "ExpenseAccount_ID", table1, "ID"))

                .AddJoin(JoinType.Left, new DQDmoSource(table3), DQCondition.EQ(table1, "AccountingUnit_ID", table3, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table4), DQCondition.EQ(table2, "Zone_ID", table4, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table5), DQCondition.EQ(table4, "TreeDeep1ID", table5, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table6), DQCondition.EQ(table4, "TreeDeep2ID", table6, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table7), DQCondition.EQ(table4, "TreeDeep3ID", table7, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table8), DQCondition.EQ(table4, "TreeDeep4ID", table8, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table9), DQCondition.EQ(table4, "TreeDeep5ID", table9, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table10), DQCondition.EQ(table4, "TreeDeep6ID", table10, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table11), DQCondition.EQ(table4, "TreeDeep7ID", table11, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table12), DQCondition.EQ(table4, "TreeDeep8ID", table12, "ID"))

                .AddJoin(JoinType.Left, new DQDmoSource(table13), DQCondition.EQ(table2, "Dept_ID", table13, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table14), DQCondition.EQ(table13, "TreeDeep1ID", table14, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table15), DQCondition.EQ(table13, "TreeDeep2ID", table15, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table16), DQCondition.EQ(table13, "TreeDeep3ID", table16, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table17), DQCondition.EQ(table13, "TreeDeep4ID", table17, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table18), DQCondition.EQ(table13, "TreeDeep5ID", table18, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table19), DQCondition.EQ(table13, "TreeDeep6ID", table19, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table20), DQCondition.EQ(table13, "TreeDeep7ID", table20, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table21), DQCondition.EQ(table13, "TreeDeep8ID", table21, "ID"))


                 .AddJoin(JoinType.Left, new DQDmoSource(table22), DQCondition.EQ(table2, "Staff_ID", table22, "ID"))


                 .AddJoin(JoinType.Left, new DQDmoSource(table23), DQCondition.EQ(table2, "BuyerClass_ID", table23, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table24), DQCondition.EQ(table23, "TreeDeep1ID", table24, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table25), DQCondition.EQ(table23, "TreeDeep2ID", table25, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table26), DQCondition.EQ(table23, "TreeDeep3ID", table26, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table27), DQCondition.EQ(table23, "TreeDeep4ID", table27, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table28), DQCondition.EQ(table23, "TreeDeep5ID", table28, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table29), DQCondition.EQ(table23, "TreeDeep6ID", table29, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table30), DQCondition.EQ(table23, "TreeDeep7ID", table30, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table31), DQCondition.EQ(table23, "TreeDeep8ID", table31, "ID"))

                .AddJoin(JoinType.Left, new DQDmoSource(table32), DQCondition.EQ(table2, "Buyer_ID", table32, "ID"))

                .AddJoin(JoinType.Left, new DQDmoSource(table33), DQCondition.EQ(table2, "GoodsClass_ID", table33, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table34), DQCondition.EQ(table33, "TreeDeep1ID", table34, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table35), DQCondition.EQ(table33, "TreeDeep2ID", table35, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table36), DQCondition.EQ(table33, "TreeDeep3ID", table36, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table37), DQCondition.EQ(table33, "TreeDeep4ID", table37, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table38), DQCondition.EQ(table33, "TreeDeep5ID", table38, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table39), DQCondition.EQ(table33, "TreeDeep6ID", table39, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table40), DQCondition.EQ(table33, "TreeDeep7ID", table40, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table41), DQCondition.EQ(table33, "TreeDeep8ID", table41, "ID"))

                .AddJoin(JoinType.Left, new DQDmoSource(table43), DQCondition.EQ(table2, "Subject_ID", table43, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table44), DQCondition.EQ(table43, "TreeDeep1ID", table44, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table45), DQCondition.EQ(table43, "TreeDeep2ID", table45, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table46), DQCondition.EQ(table43, "TreeDeep3ID", table46, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table47), DQCondition.EQ(table43, "TreeDeep4ID", table47, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table48), DQCondition.EQ(table43, "TreeDeep5ID", table48, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table49), DQCondition.EQ(table43, "TreeDeep6ID", table49, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table50), DQCondition.EQ(table43, "TreeDeep7ID", table50, "ID"))
                .AddJoin(JoinType.Left, new DQDmoSource(table51), DQCondition.EQ(table43, "TreeDeep8ID", table51, "ID"))

                .AddJoin(JoinType.Left, new DQDmoSource(table42), DQCondition.EQ(table1, "HeadOffice_ID", table42, "ID"))
                ;

            // The explicit cast throws InvalidCastException if Build returns anything other than a
            // SelectDom; the columns are added to the built SelectDom afterwards.
            SelectDom dom = (SelectDom)dQueryDom.Build(DbProviderType.OLEDB, DbmsType.SQLServer);
            // Header columns; MakeBillTime and BillTime come from the header and detail EntryDate
            // respectively, and BillID is read from ExpenseAccountApply_ID.
            dom.Columns.AddExpression("ExpenseAccount.ID", "ExpenseAccountID")
                .AddExpression("ExpenseAccount.ExpenseAccountApply_ID", "BillID")
               .AddExpression("ExpenseAccount.EntryDate", "MakeBillTime")
               .AddExpression("ExpenseAccount_Detail.EntryDate", "BillTime")
               .AddExpression("ExpenseAccount_Detail.Remark", "Remark")
               .AddExpression("ExpenseAccount.BillType", "BillType")
               .AddExpression("ExpenseAccount.Organization_ID", "Organization_ID")
               .AddExpression("ExpenseAccount.BillState", "BillState")
            .AddExpression("ExpenseAccount.Describe", "Describe");

            // Columns of the accounting unit reached through the header.
            dom.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID")
                        .AddExpression("AccountingUnit.Name", "AccountingUnit_Name")
                        .AddExpression("AccountingUnit.Organization_ID", "AccountingUnitOrganization_ID");

            // IDs are read from the joined rows, not from the detail's foreign keys, so an
            // unmatched reference yields null instead of a dangling id.
            dom.Columns.AddExpression("Zone.ID", "Zone_ID");
            dom.Columns.AddExpression("Dept.ID", "Dept_ID");
            dom.Columns.AddExpression("Staff.ID", "Staff_ID");
            dom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            dom.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            // Goods class columns: the direct name, eight ancestor names from aliases GoodsClass1
            // to GoodsClass8, and the eight ancestor ids from the base row.
            dom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID")
              .AddExpression("GoodsClass.Name", "GoodsClass_Name")
              .AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name")
              .AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name")
              .AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name")
              .AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name")
              .AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name")
              .AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name")
              .AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name")
              .AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name")
              .AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID")
              .AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID")
              .AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID")
              .AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID")
              .AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID")
              .AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID")
              .AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID")
              .AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Subject columns, with the same layout as the goods class block: direct name, eight
            // ancestor names, eight ancestor ids.
            dom.Columns.AddExpression("Subject.ID", "Subject_ID")
             .AddExpression("Subject.Name", "Subject_Name")
             .AddExpression("Subject1.Name", "Subject_TreeDeep1Name")
             .AddExpression("Subject2.Name", "Subject_TreeDeep2Name")
             .AddExpression("Subject3.Name", "Subject_TreeDeep3Name")
             .AddExpression("Subject4.Name", "Subject_TreeDeep4Name")
             .AddExpression("Subject5.Name", "Subject_TreeDeep5Name")
             .AddExpression("Subject6.Name", "Subject_TreeDeep6Name")
             .AddExpression("Subject7.Name", "Subject_TreeDeep7Name")
             .AddExpression("Subject8.Name", "Subject_TreeDeep8Name")
             .AddExpression("Subject.TreeDeep1ID", "Subject_TreeDeep1ID")
              .AddExpression("Subject.TreeDeep2ID", "Subject_TreeDeep2ID")
              .AddExpression("Subject.TreeDeep3ID", "Subject_TreeDeep3ID")
              .AddExpression("Subject.TreeDeep4ID", "Subject_TreeDeep4ID")
              .AddExpression("Subject.TreeDeep5ID", "Subject_TreeDeep5ID")
              .AddExpression("Subject.TreeDeep6ID", "Subject_TreeDeep6ID")
              .AddExpression("Subject.TreeDeep7ID", "Subject_TreeDeep7ID")
              .AddExpression("Subject.TreeDeep8ID", "Subject_TreeDeep8ID");
            // The only amount in the view, taken per detail row.
            dom.Columns.AddExpression("ExpenseAccount_Detail.AllocateMoney", "AllocateMoney");
            // Passed straight through from the detail with no join.
            dom.Columns.AddExpression("ExpenseAccount_Detail.AccountBill_ID", "AccountBill_ID");
            // Head office columns come from the row joined via the header's HeadOffice_ID.
            dom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            dom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            dom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            dom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
            // The department's own name; the ancestor names and ids follow in the next block.
            dom.Columns.AddExpression("Dept.Name", "Dept_Name");
            // Dept1 to Dept8 names paired with Dept.TreeDeep1ID to TreeDeep8ID, so each level's
            // name and id refer to the same ancestor row.
            dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name")
                .AddExpression("Dept2.Name", "Dept_TreeDeep2Name")
               .AddExpression("Dept3.Name", "Dept_TreeDeep3Name")
                .AddExpression("Dept4.Name", "Dept_TreeDeep4Name")
               .AddExpression("Dept5.Name", "Dept_TreeDeep5Name")
               .AddExpression("Dept6.Name", "Dept_TreeDeep6Name")
               .AddExpression("Dept7.Name", "Dept_TreeDeep7Name")
               .AddExpression("Dept8.Name", "Dept_TreeDeep8Name")
                .AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID")
              .AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID")
              .AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID")
              .AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID")
              .AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID")
              .AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID")
              .AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID")
              .AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Zone name plus its eight ancestor names and ids, using the same pairing as the
            // department block.
            dom.Columns.AddExpression("Zone.Name", "Zone_Name")
               .AddExpression("Zone1.Name", "Zone_TreeDeep1Name")
                .AddExpression("Zone2.Name", "Zone_TreeDeep2Name")
               .AddExpression("Zone3.Name", "Zone_TreeDeep3Name")
                .AddExpression("Zone4.Name", "Zone_TreeDeep4Name")
               .AddExpression("Zone5.Name", "Zone_TreeDeep5Name")
               .AddExpression("Zone6.Name", "Zone_TreeDeep6Name")
               .AddExpression("Zone7.Name", "Zone_TreeDeep7Name")
               .AddExpression("Zone8.Name", "Zone_TreeDeep8Name")
               .AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID")
              .AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID")
              .AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID")
              .AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID")
              .AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID")
              .AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID")
              .AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID")
              .AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");

            // Buyer class name plus its eight ancestor names and ids.
            dom.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name")
               .AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name")
               .AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name")
               .AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name")
                .AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name")
               .AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name")
               .AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name")
               .AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name")
               .AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name")
               .AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID")
              .AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID")
              .AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID")
              .AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID")
              .AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID")
              .AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID")
              .AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID")
              .AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");

            // Buyer code, name and organization from the buyer joined via the detail's Buyer_ID.
            dom.Columns.AddExpression("Buyer.Code", "Buyer_Code")
                      .AddExpression("Buyer.Name", "Buyer_Name")
                      .AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");

            // The staff name is the only staff column besides Staff.ID.
            dom.Columns.AddExpression("Staff.Name", "Staff_Name");

            // The SelectDom is returned unexecuted, with its columns aliased to this class's
            // property names.
            return dom;
        }
        #endregion
    }
}
