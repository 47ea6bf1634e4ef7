/*
 * Builds a SQL Server select that returns one row per invoice for an invoice ageing and write-off
 * report. The invoice is the root table, and everything else is left-joined to it: the write-off
 * totals view, the accounting unit, the customer head office, the credit policy and a tax record.
 * Through the head office it also joins the zone, buyer class and department, each with eight
 * extra copies keyed by its TreeDeep1ID…TreeDeep8ID fields, plus the staff member. CreateView
 * builds the query in two stages. First it builds the joins and filter through DQueryDom, then it
 * adds raw SQL column expressions that refer to the join alias strings, so those strings must stay
 * in step.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using Forks.Utils.Data;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale;
using Forks.Utils;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Each property is one column of the view's result row. The column names that CreateView gives
    /// in AddExpression are the same as these property names. Dept_Organization_ID and
    /// Staff_Organization_ID get no column from CreateView; their values are described only by the
    /// ReferenceTo and Join attributes on them.
    /// </summary>
    [DFClass]
    [MapToView]
    [LogicName("发票帐龄_视图")]
    public class InvoiceAgeAnalyse_View : ICreateView
    {
        /// <summary>
        /// 发票id: 发票.id
        /// </summary>
        public Int64? Invoice_ID { get; set; }
        /// <summary>
        /// 会计单位: 发票.会计单位
        /// </summary>
        [LogicName("会计单位")]
        public Int64? AccountingUnit_ID { get; set; }
        /// <summary>
        ///会计单位: Ref( 会计单位.名称 )
        /// </summary>
        [LogicName("会计单位")]
        public String AccountingUnit_Name { get; set; }
        /// <summary>
        /// 会计单位全称: Ref( 会计单位.全称 )
        /// </summary>
        [LogicName("会计单位全称")]
        public String AccountingUnit_FullName { get; set; }
        /// <summary>
        /// 会计单位所属机构: 发票.会计单位所属公司
        /// </summary>
        [LogicName("会计单位所属机构")]
        public Int64? AccountingUnit_Organization_ID { get; set; }
        /// <summary>
        /// 发票日期: 发票.发票日期
        /// </summary>
        [LogicName("发票日期")]
        public DateTime Invoice_Date { get; set; }
        /// <summary>
        /// 发票账期起始日期: 发票.发票账期起始日期
        /// </summary>
        [LogicName("发票账期起始日期")]
        public DateTime? AccountDate { get; set; }
        /// <summary>
        /// 发票金额: 发票.发票金额
        /// </summary>
        [LogicName("发票金额")]
        public Money<金额>? InvoiceSumMoney { get; set; }
        /// <summary>
        /// 已核销金额
        /// </summary>
        [LogicName("已核销金额")]
        public Money<金额>? AlreadyCanceledMoney { get; set; }
        /// <summary>
        /// 未核销金额
        /// </summary>
        [LogicName("未核销金额")]
        public Money<金额>? LeftMoney { get; set; }
        /// <summary>
        /// 核销状态
        /// </summary>
        [LogicName("核销状态")]
        public NamedValue<核销状态> State { get; set; }
        /// <summary>
        /// 销售部门ID: Ref(往来客户.销售部门)
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public Int64? Dept_ID { get; set; }
        /// <summary>
        /// 销售部门: Ref( 部门.名称 )
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_Name { get; set; }

        /// <summary>
        /// 销售部门所属机构: Ref( 部门.所属机构 )[ 往来客户.销售部门 = 部门.ID ]
        /// </summary>
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        [Join("Dept_ID", "ID")]
        public Int64? Dept_Organization_ID { get; set; }
        /// <summary>
        /// 销售地区: Ref(往来客户.地区)
        /// </summary>
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public Int64? Zone_ID { get; set; }
        /// <summary>
        /// 销售地区: Ref( 地区.名称 )
        /// </summary>
        [LogicName("销售地区")]
        public String Zone_Name { get; set; }
        /// <summary>
        /// 客户分类: Ref(往来客户.客户分类)
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public Int64? BuyerClass_ID { get; set; }
        /// <summary>
        /// 客户分类: Ref( 客户分类.名称 )
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_Name { get; set; }
        /// <summary>
        /// 销售人员: Ref(往来客户.业务员)
        /// </summary>
        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public Int64? Staff_ID { get; set; }
        /// <summary>
        /// 销售人员: Ref( 职员.名称 )
        /// </summary>
        [LogicName("销售人员")]
        public String Staff_Name { get; set; }

        /// <summary>
        /// 销售人员所属机构: Ref( 职员.所属机构 )[ 往来客户.业务员 = 职员.ID ]
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        [Join("Staff_ID", "ID")]
        public Int64? Staff_Organization_ID { get; set; } 
        /// <summary>
        /// 往来客户: 发票.往来客户
        /// </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户")]
        public Int64? HeadOffice_ID { get; set; }
        /// <summary>
        /// 往来客户: Ref( 往来客户.编号 )
        /// </summary>
        [LogicName("往来客户编号")]
        public String HeadOffice_Code { get; set; }
        /// <summary>
        /// 往来客户: Ref( 往来客户.名称 )
        /// </summary>
        [LogicName("往来客户")]
        public String HeadOffice_Name { get; set; }

        /// <summary>
        /// 往来客户组织: Ref(往来客户.组织机构)
        /// </summary>
        [LogicName("往来客户组织")]
        public Int64? HeadOffice_Organization_ID { get; set; } 
        /// <summary>
        /// 发票信用期限: 发票.发票账期天数
        /// </summary>
        [LogicName("发票信用期限")]
        public Int32? CreditDays { get; set; }
        /// <summary>
        /// 信用金额: 信用政策.信用金额
        /// </summary>
        [LogicName("信用金额")]
        public Money<金额>? CreditMoney { get; set; }
        /// <summary>
        /// 客户全称(供应商编号): 客户全称(供应商编号).id
        /// </summary>
        [LogicName("客户全称")]
        public Int64? Tax_ID { get; set; }
        /// <summary>
        /// 客户全称: Ref('AggregateStorageName' , 客户全称(供应商编号).名称 , 客户全称(供应商编号).名称)[ 发票.客户全称 = 客户全称(供应商编号).id ]
        /// </summary>
        [LogicName("客户全称")]
        public String Tax_Name { get; set; }

        /// <summary>
        /// 销售部门1级ID: Ref(部门.树1ID)
        /// </summary>
        public Int64? Dept_TreeDeep1ID { get; set; }
        /// <summary>
        /// 销售部门2级ID: Ref(部门.树2ID)
        /// </summary>
        public Int64? Dept_TreeDeep2ID { get; set; }
        /// <summary>
        /// 销售部门3级ID: Ref(部门.树3ID)
        /// </summary>
        public Int64? Dept_TreeDeep3ID { get; set; }
        /// <summary>
        /// 销售部门4级ID: Ref(部门.树4ID)
        /// </summary>
        public Int64? Dept_TreeDeep4ID { get; set; }
        /// <summary>
        /// 销售部门5级ID: Ref(部门.树5ID)
        /// </summary>
        public Int64? Dept_TreeDeep5ID { get; set; }
        /// <summary>
        /// 销售部门6级ID: Ref(部门.树6ID)
        /// </summary>
        public Int64? Dept_TreeDeep6ID { get; set; }
        /// <summary>
        /// 销售部门7级ID: Ref(部门.树7ID)
        /// </summary>
        public Int64? Dept_TreeDeep7ID { get; set; }
        /// <summary>
        /// 销售部门8级ID: Ref(部门.树8ID)
        /// </summary>
        public Int64? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门1.名称)[ 部门.树1ID = 部门1.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep1Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门2.名称)[ 部门.树2ID = 部门2.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep2Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门3.名称)[ 部门.树3ID = 部门3.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep3Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门4.名称)[ 部门.树4ID = 部门4.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep4Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门5.名称)[ 部门.树5ID = 部门5.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep5Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门6.名称)[ 部门.树6ID = 部门6.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep6Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门7.名称)[ 部门.树7ID = 部门7.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep7Name { get; set; }
        /// <summary>
        /// 销售部门: Ref('AggregateStorageName' , 部门.名称 , 部门8.名称)[ 部门.树8ID = 部门8.ID ]
        /// </summary>
        [LogicName("销售部门")]
        public String Dept_TreeDeep8Name { get; set; }
        /// <summary>
        /// 客户分类1级ID: Ref(客户分类.树1ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep1ID { get; set; }
        /// <summary>
        /// 客户分类2级ID: Ref(客户分类.树2ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep2ID { get; set; }
        /// <summary>
        /// 客户分类3级ID: Ref(客户分类.树3ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep3ID { get; set; }
        /// <summary>
        /// 客户分类4级ID: Ref(客户分类.树4ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep4ID { get; set; }
        /// <summary>
        /// 客户分类5级ID: Ref(客户分类.树5ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep5ID { get; set; }
        /// <summary>
        /// 客户分类6级ID: Ref(客户分类.树6ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep6ID { get; set; }
        /// <summary>
        /// 客户分类7级ID: Ref(客户分类.树7ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep7ID { get; set; }
        /// <summary>
        /// 客户分类8级ID: Ref(客户分类.树8ID)
        /// </summary>
        public Int64? BuyerClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类1.名称)[ 客户分类.树1ID = 客户分类1.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep1Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类2.名称)[ 客户分类.树2ID = 客户分类2.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep2Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类3.名称)[ 客户分类.树3ID = 客户分类3.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep3Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类4.名称)[ 客户分类.树4ID = 客户分类4.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep4Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类5.名称)[ 客户分类.树5ID = 客户分类5.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep5Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类6.名称)[ 客户分类.树6ID = 客户分类6.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep6Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类7.名称)[ 客户分类.树7ID = 客户分类7.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep7Name { get; set; }
        /// <summary>
        /// 客户分类: Ref('AggregateStorageName' , 客户分类.名称 , 客户分类8.名称)[ 客户分类.树8ID = 客户分类8.ID ]
        /// </summary>
        [LogicName("客户分类")]
        public String BuyerClass_TreeDeep8Name { get; set; }
        /// <summary>
        /// 往来地区1级ID: Ref(Zone.树1ID)
        /// </summary>
        public Int64? Zone_TreeDeep1ID { get; set; }
        /// <summary>
        /// 往来地区2级ID: Ref(Zone.树2ID)
        /// </summary>
        public Int64? Zone_TreeDeep2ID { get; set; }
        /// <summary>
        /// 往来地区3级ID: Ref(Zone.树3ID)
        /// </summary>
        public Int64? Zone_TreeDeep3ID { get; set; }
        /// <summary>
        /// 往来地区4级ID: Ref(Zone.树4ID)
        /// </summary>
        public Int64? Zone_TreeDeep4ID { get; set; }
        /// <summary>
        /// 往来地区5级ID: Ref(Zone.树5ID)
        /// </summary>
        public Int64? Zone_TreeDeep5ID { get; set; }
        /// <summary>
        /// 往来地区6级ID: Ref(Zone.树6ID)
        /// </summary>
        public Int64? Zone_TreeDeep6ID { get; set; }
        /// <summary>
        /// 往来地区7级ID: Ref(Zone.树7ID)
        /// </summary>
        public Int64? Zone_TreeDeep7ID { get; set; }
        /// <summary>
        /// 往来地区8级ID: Ref(Zone.树8ID)
        /// </summary>
        public Int64? Zone_TreeDeep8ID { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区1.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep1Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区2.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep2Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区3.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep3Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区4.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep4Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区5.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep5Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区6.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep6Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区7.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep7Name { get; set; }
        /// <summary>
        /// Ref('AggregateStorageName' , 地区.名称 , 地区8.名称)
        /// </summary>
        [DFPrompt("销售地区")]
        public String Zone_TreeDeep8Name { get; set; }

        /// <summary>
        /// Reads no instance state and takes no arguments, so every call builds an identical, new
        /// query object. All join aliases are created first, then the joins and filter, then Build,
        /// and only then the column expressions, because those expressions are added to the built
        /// SelectDom.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each JoinAlias is the alias text that appears in SQL. The
            // column expressions below use these exact strings, such as
            // "creditPolicy.CreditMoney", so renaming an alias means editing every expression that
            // uses it.
            JoinAlias creditPolicy = new JoinAlias("creditPolicy", typeof(SaleCreditPolicy));
            // Left-joined below on BillID and a fixed TypeID. It supplies AlreadyCanceledMoney,
            // which feeds the AlreadyCanceledMoney, LeftMoney and State columns.
            JoinAlias alreadyCanceledMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));
            // The root source of the query. Every other alias is reached from it, directly or
            // through HeadOffice.
            JoinAlias Invoice = new JoinAlias("Invoice", typeof(FendaVan.Sale.BO.Invoice));
            JoinAlias AccountingUnit = new JoinAlias("AccountingUnit", typeof(FendaVan.WPFFrameworks.AccountingUnit));
            JoinAlias HeadOffice = new JoinAlias("HeadOffice", typeof(FendaVan.Sale.BO.HeadOffice));
            // Keyed by Invoice.HeadOffice_Tax_ID rather than through the head office row.
            JoinAlias tax = new JoinAlias("tax", typeof(FendaVan.Sale.BO.Tax));
            // The zone that HeadOffice.Zone_ID points to. The numbered aliases Zone1…Zone8 that
            // follow are further copies of the same table, one for each TreeDeepNID field of this
            // row.
            JoinAlias Zone = new JoinAlias("Zone", typeof(FendaVan.Sale.BO.Zone));
            // Each numbered copy is needed because one table alias can match only one row per
            // result row. Resolving eight different ids to names therefore needs eight separate
            // joins of the same type.
            JoinAlias Zone1 = new JoinAlias("Zone1", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone2 = new JoinAlias("Zone2", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone3 = new JoinAlias("Zone3", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone4 = new JoinAlias("Zone4", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone5 = new JoinAlias("Zone5", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone6 = new JoinAlias("Zone6", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone7 = new JoinAlias("Zone7", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone8 = new JoinAlias("Zone8", typeof(FendaVan.Sale.BO.Zone));
            // BuyerClass and BuyerClass1…BuyerClass8 follow the same pattern as the zones, with
            // the base row reached through HeadOffice.BuyerClass_ID.
            JoinAlias BuyerClass = new JoinAlias("BuyerClass", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass1 = new JoinAlias("BuyerClass1", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass2 = new JoinAlias("BuyerClass2", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass3 = new JoinAlias("BuyerClass3", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass4 = new JoinAlias("BuyerClass4", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass5 = new JoinAlias("BuyerClass5", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass6 = new JoinAlias("BuyerClass6", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass7 = new JoinAlias("BuyerClass7", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass8 = new JoinAlias("BuyerClass8", typeof(FendaVan.Sale.BO.BuyerClass));
            // Dept and Dept1…Dept8 follow the same pattern again, with the base row reached
            // through HeadOffice.Dept_ID.
            JoinAlias Dept = new JoinAlias("Dept", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept1 = new JoinAlias("Dept1", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept2 = new JoinAlias("Dept2", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept3 = new JoinAlias("Dept3", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept4 = new JoinAlias("Dept4", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept5 = new JoinAlias("Dept5", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept6 = new JoinAlias("Dept6", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept7 = new JoinAlias("Dept7", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept8 = new JoinAlias("Dept8", typeof(FendaVan.WPFFrameworks.Dept));
            // Staff is joined only once; it has no TreeDeep copies, so the view carries just its
            // id and name.
            JoinAlias Staff = new JoinAlias("Staff", typeof(FendaVan.WPFFrameworks.Staff));

            // Makes Invoice the FROM table. The query keeps every invoice that passes the filter,
            // because all of the joins below are left joins.
            var query = new DQueryDom(Invoice);
            // Both conditions must hold: the row's BillID equals the invoice ID, and its TypeID
            // equals 246. Each matching row produces its own output row for the invoice, so the
            // number of rows per BillID and TypeID in that view decides whether an invoice appears
            // once or more. With no match, the columns from this alias are null.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alreadyCanceledMoney), DQCondition.And(
                                                        DQCondition.EQ(alreadyCanceledMoney, "BillID", Invoice, "ID"),
                                                        DQCondition.EQ(alreadyCanceledMoney, "TypeID", 246)));
            // If the invoice's AccountingUnit_ID has no matching row, the AccountingUnit columns
            // are null. That includes AccountingUnit_ID itself, since the view reads it from
            // AccountingUnit.ID.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(AccountingUnit), DQCondition.EQ(Invoice, "AccountingUnit_ID", AccountingUnit, "ID"));
            // This join must come before the Zone, BuyerClass, Dept and Staff joins. Their ON
            // conditions refer to HeadOffice, and SQL Server only lets an ON clause refer to
            // tables already joined.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(HeadOffice), DQCondition.EQ(Invoice, "HeadOffice_ID", HeadOffice, "ID"));
            // Supplies CreditDays and CreditMoney. If the invoice has no SaleCreditPolicy_ID, or
            // that id has no matching row, both are null.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(creditPolicy), DQCondition.EQ(Invoice, "SaleCreditPolicy_ID", creditPolicy, "ID"));
            // The zone is found through the customer on the invoice, not through the invoice
            // itself. If HeadOffice did not match, this join finds nothing either.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone), DQCondition.EQ(HeadOffice, "Zone_ID", Zone, "ID"));
            // Resolves the id stored in Zone.TreeDeep1ID to a row. For example, with TreeDeep1ID =
            // 10, TreeDeep2ID = 25 and higher levels null, Zone1 and Zone2 match rows 10 and 25,
            // while Zone3…Zone8 stay unmatched and give null names. These eight joins depend on
            // the Zone join above, so they must follow it.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone1), DQCondition.EQ(Zone, "TreeDeep1ID", Zone1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone2), DQCondition.EQ(Zone, "TreeDeep2ID", Zone2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone3), DQCondition.EQ(Zone, "TreeDeep3ID", Zone3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone4), DQCondition.EQ(Zone, "TreeDeep4ID", Zone4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone5), DQCondition.EQ(Zone, "TreeDeep5ID", Zone5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone6), DQCondition.EQ(Zone, "TreeDeep6ID", Zone6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone7), DQCondition.EQ(Zone, "TreeDeep7ID", Zone7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Zone8), DQCondition.EQ(Zone, "TreeDeep8ID", Zone8, "ID"));
            // Mirrors the zone joins: the base row comes from HeadOffice.BuyerClass_ID, and the
            // next eight joins resolve BuyerClass.TreeDeep1ID…TreeDeep8ID into rows in the same
            // way.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass), DQCondition.EQ(HeadOffice, "BuyerClass_ID", BuyerClass, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass1), DQCondition.EQ(BuyerClass, "TreeDeep1ID", BuyerClass1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass2), DQCondition.EQ(BuyerClass, "TreeDeep2ID", BuyerClass2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass3), DQCondition.EQ(BuyerClass, "TreeDeep3ID", BuyerClass3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass4), DQCondition.EQ(BuyerClass, "TreeDeep4ID", BuyerClass4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass5), DQCondition.EQ(BuyerClass, "TreeDeep5ID", BuyerClass5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass6), DQCondition.EQ(BuyerClass, "TreeDeep6ID", BuyerClass6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass7), DQCondition.EQ(BuyerClass, "TreeDeep7ID", BuyerClass7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClass8), DQCondition.EQ(BuyerClass, "TreeDeep8ID", BuyerClass8, "ID"));
            // Mirrors the zone joins for departments: the base row comes from HeadOffice.Dept_ID,
            // and Dept1…Dept8 resolve its TreeDeep ids in the same way.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept), DQCondition.EQ(HeadOffice, "Dept_ID", Dept, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID", Dept1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID", Dept2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID", Dept3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID", Dept4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));
            // Staff is reached through the head office's Staff_ID.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Staff), DQCondition.EQ(HeadOffice, "Staff_ID", Staff, "ID"));
            // Joins on the same Invoice.HeadOffice_Tax_ID value that is later output as Tax_ID.
            // That column can therefore hold a value while Tax_Name is null when no tax row
            // matches.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(tax), DQCondition.EQ(Invoice, "HeadOffice_Tax_ID", tax, "ID"));

            // Only invoices whose BillState equals 单据状态.已审核 are returned. Because this is a WHERE
            // condition rather than a join condition, it removes whole rows.
            query.Where.Conditions.Add(DQCondition.EQ("BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核));

            // Turns the DQuery into a SelectDom for the SQLClient provider and SQL Server 2005.
            // The raw expressions added next use IsNull and CASE in SQL Server syntax, so they
            // assume that target.
            var view = (SelectDom)query.Build(DbProviderType.SQLClient, DbmsType.SQLServer2005);

            // The first argument is inserted as SQL text and the second is the output column name.
            // A typo in the alias or field part only shows up when the SQL runs.
            view.Columns.AddExpression("Invoice.ID", "Invoice_ID");
            view.Columns.AddExpression("Invoice.Invoice_Date", "Invoice_Date");
            // Copied as-is from the invoice, so it can be null even though Invoice_Date is not
            // nullable in the class.
            view.Columns.AddExpression("Invoice.AccountDate", "AccountDate");
            view.Columns.AddExpression("Invoice.InvoiceSumMoney", "InvoiceSumMoney");
            // Left raw, so it is null when the write-off view had no matching row. LeftMoney and
            // State below treat that null as zero.
            view.Columns.AddExpression("alreadyCanceledMoney.AlreadyCanceledMoney", "AlreadyCanceledMoney");
            // Treats a missing invoice amount or missing write-off as zero. For example, 1000
            // invoiced with 300 written off gives 700; 1000 with no write-off row gives 1000. If
            // the written-off amount is larger than the invoice, the result is negative.
            view.Columns.AddExpression("IsNull(Invoice.InvoiceSumMoney,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");
            // Yields 0 when there is no write-off amount at all, 2 when the write-off covers the
            // invoice amount, and 1 otherwise. For example, a null write-off gives 0; 1000 against
            // 1000 or against 1200 gives 2; 1000 against 300 gives 1. A matched write-off of 0 on
            // a null invoice amount compares 0 <= 0 and gives 2.
            view.Columns.AddExpression("Case When alreadyCanceledMoney.AlreadyCanceledMoney is null then 0 when IsNull(Invoice.InvoiceSumMoney,0) <= IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0) then 2 else 1 end", "State");
            // Read straight from the invoice, not from the joined tax row.
            view.Columns.AddExpression("Invoice.HeadOffice_Tax_ID", "Tax_ID");
            view.Columns.AddExpression("tax.Name", "Tax_Name");
            // Comes from the joined row, not from Invoice.AccountingUnit_ID, so it is null
            // whenever the join finds nothing.
            view.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            view.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            view.Columns.AddExpression("AccountingUnit.FullName", "AccountingUnit_FullName");
            view.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            // Taken from the joined department, which in turn depends on both the HeadOffice join
            // and its Dept_ID.
            view.Columns.AddExpression("Dept.ID", "Dept_ID");
            view.Columns.AddExpression("Dept.Name", "Dept_Name");
            // Each DeptN name comes from the row that Dept.TreeDeepNID points to, and is null
            // where that id is null or has no matching row.
            view.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            view.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            view.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            view.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            view.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            view.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            view.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            view.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // These are the raw level ids from the base department row. Unlike the names above,
            // they need no extra join, so an id can appear here even if its name column is null.
            view.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            view.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            view.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            view.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            view.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            view.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            view.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            view.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // The zone columns follow the department layout: id and name of the base row, eight
            // level names from Zone1…Zone8, then the eight raw TreeDeep ids.
            view.Columns.AddExpression("Zone.ID", "Zone_ID");
            view.Columns.AddExpression("Zone.Name", "Zone_Name");
            view.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            view.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            view.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            view.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            view.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            view.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            view.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            view.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            view.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            view.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            view.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            view.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            view.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            view.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            view.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            view.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // The buyer class columns follow the same layout, using the BuyerClass aliases.
            view.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            view.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            view.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            view.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            view.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            view.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            view.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            view.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            view.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            view.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            view.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            view.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Both come from the single Staff join, so both are null when the head office has no
            // matching staff row.
            view.Columns.AddExpression("Staff.ID", "Staff_ID");
            view.Columns.AddExpression("Staff.Name", "Staff_Name");
            // Comes from the joined head office, so it is null if the invoice's HeadOffice_ID
            // matched no row.
            view.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            view.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            view.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            view.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
            // Taken from the credit policy, so the view shows the policy's day count; it is null
            // when no policy was joined.
            view.Columns.AddExpression("creditPolicy.InvoiceCreditDays", "CreditDays");
            view.Columns.AddExpression("creditPolicy.CreditMoney", "CreditMoney");

            // Returned as the ISqlDom that ICreateView asks for. All of the columns above have
            // already been added to this SelectDom.
            return view;
        }
    }
}
