/*
 * Builds a SQL Server select that turns each transfer-request detail line into one flat row. Each
 * row carries the line's header, both warehouses, goods, batch, goods class, two catalogs and the
 * request department with its eight tree levels. It also carries the shipped figures and the
 * approved-minus-shipped differences. CreateView first adds every join to a DQueryDom, then builds
 * it into a SelectDom, and only then appends the column expressions. Most of those expressions are
 * aliased to match a property declared below, while a few properties get their value through join
 * attributes instead of a selected column.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Sale.BO.Views {
    /// <summary>
    /// The class is mapped to a view and implements ICreateView. Its property names are the column
    /// aliases the select in CreateView produces, so renaming a property means renaming its alias
    /// string in CreateView too.
    /// </summary>
    [LogicName("调拨申请单_视图")]
    [MapToView][DFClass]
    public class TransferApply_View : ICreateView
    {
        /// <summary>
        /// Returns a built SelectDom rather than the DQueryDom. The joins live on the DQueryDom and
        /// are fixed once Build runs, while the column list is appended to the built result. A new
        /// join must therefore be added before the Build call, and a new column after it.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each JoinAlias is the alias name that the column strings after
            // Build refer to as a prefix (for example "TransferApply.ID"). Renaming an alias
            // requires renaming its uses in those strings.
            JoinAlias transferApplyObj = new JoinAlias("TransferApply", typeof(TransferApply));
            JoinAlias transferApplyDetailObj = new JoinAlias("transferApply_Detail_View", typeof(TransferApply_Detail_View));
            JoinAlias transferOutDetailObj = new JoinAlias("transferOut_Detail_View", typeof(TransferOut_Detail_View));
            // InStore and OutStore are two aliases of the same Store type. The header points at
            // two different warehouses, and each alias resolves one of those keys to its own name.
            JoinAlias inStoreObj = new JoinAlias("InStore", typeof(Store));
            JoinAlias outStoreObj = new JoinAlias("OutStore", typeof(Store));
            // Dept is the request's own department. Dept1 to Dept8 are further aliases of the same
            // table, needed because the department's eight tree-level IDs are each resolved to a
            // name by a separate join.
            JoinAlias deptObj = new JoinAlias("Dept", typeof(Dept));     
            JoinAlias deptObj1 = new JoinAlias("Dept1", typeof(Dept));     
            JoinAlias deptObj2 = new JoinAlias("Dept2", typeof(Dept));     
            JoinAlias deptObj3 = new JoinAlias("Dept3", typeof(Dept));     
            JoinAlias deptObj4 = new JoinAlias("Dept4", typeof(Dept));     
            JoinAlias deptObj5 = new JoinAlias("Dept5", typeof(Dept));     
            JoinAlias deptObj6 = new JoinAlias("Dept6", typeof(Dept));     
            JoinAlias deptObj7 = new JoinAlias("Dept7", typeof(Dept));     
            JoinAlias deptObj8 = new JoinAlias("Dept8", typeof(Dept));     
            JoinAlias goodsObj = new JoinAlias("Goods", typeof(Goods));
            JoinAlias batchNoObj = new JoinAlias("BatchNo", typeof(BatchNo));
            JoinAlias goodsClassObj = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // Catalog33 and Catalog34 are two aliases of Catalog, resolved from two different key
            // columns on Goods.
            JoinAlias catalog33Obj = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias catalog34Obj = new JoinAlias("Catalog34", typeof(Catalog));

            // The query is rooted at the request-detail view and every join below except the
            // transfer-out, batch and department level joins is an inner join. A row survives
            // only if every other referenced record exists: warehouses, goods, category, both
            // catalogs and the department.
            DQueryDom dQueryDom = new DQueryDom(transferApplyDetailObj);
            // The detail view's ID column is joined to the header's ID, so every detail line of
            // one request repeats that request's header columns. A request with three detail lines
            // yields three rows. A detail line whose header row is missing is dropped by this
            // inner join.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(transferApplyObj), DQCondition
                .EQ(transferApplyDetailObj, "ID", transferApplyObj, "ID"));
            // This is a left outer join that matches on both the request line and the product. A
            // request line with no transfer-out line for the same goods still appears, with empty
            // shipped columns. The transfer-out view has one row per request and goods, so two request
            // lines of the same goods (another batch or remark) each show the whole shipped total.
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(transferOutDetailObj), DQCondition
                .And(
                    DQCondition.EQ(transferApplyDetailObj, "ID", transferOutDetailObj, "TransferApply_ID"), 
                    DQCondition.EQ(transferApplyDetailObj, "Goods_ID", transferOutDetailObj, "Goods_ID")));
            // Resolves the receiving warehouse from the header's InStore_ID. A header with no
            // matching Store row loses all its lines.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(inStoreObj), DQCondition
                .EQ(transferApplyObj, "InStore_ID", inStoreObj, "ID"));
            // Resolves the sending warehouse from the header's OutStore_ID, with the same
            // inner-join rule as InStore.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(outStoreObj), DQCondition
                .EQ(transferApplyObj, "OutStore_ID", outStoreObj, "ID"));
            // Goods is joined from the detail line's Goods_ID. GoodsClass and both catalogs are
            // joined off Goods, so this join must come before theirs.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goodsObj), DQCondition
                .EQ(transferApplyDetailObj, "Goods_ID", goodsObj, "ID"));
            // This is a left join on the batch, so detail lines without a batch stay, with a null
            // batch name.
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(batchNoObj), DQCondition
                .EQ(transferApplyDetailObj, "BatchNo_ID", batchNoObj, "ID"));
            // These three joins follow keys on Goods, not on the detail line. A goods row whose
            // GoodsClass_ID, Catalog33_ID or Catalog34_ID is null or dangling removes the line,
            // because an inner join on null never matches.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goodsClassObj), DQCondition
                .EQ(goodsObj, "GoodsClass_ID", goodsClassObj, "ID"));
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(catalog33Obj), DQCondition
                .EQ(goodsObj, "Catalog33_ID", catalog33Obj, "ID"));
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(catalog34Obj), DQCondition
                .EQ(goodsObj, "Catalog34_ID", catalog34Obj, "ID"));
            // Resolves the header's Dept_ID. The eight level joins below read TreeDeep1ID to
            // TreeDeep8ID from this alias, so it has to be joined first.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(deptObj), DQCondition
                .EQ(transferApplyObj, "Dept_ID", deptObj, "ID"));
            // Each of the eight Dept aliases resolves one TreeDeepNID of the request's department
            // to a name. These are left joins, so a department whose tree path leaves any of the
            // eight level IDs without a matching Dept row keeps a null name at that level.
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj1), DQCondition
                .EQ(deptObj, "TreeDeep1ID", deptObj1, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj2), DQCondition
                .EQ(deptObj, "TreeDeep2ID", deptObj2, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj3), DQCondition
                .EQ(deptObj, "TreeDeep3ID", deptObj3, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj4), DQCondition
                .EQ(deptObj, "TreeDeep4ID", deptObj4, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj5), DQCondition
                .EQ(deptObj, "TreeDeep5ID", deptObj5, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj6), DQCondition
                .EQ(deptObj, "TreeDeep6ID", deptObj6, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj7), DQCondition
                .EQ(deptObj, "TreeDeep7ID", deptObj7, "ID"));
            dQueryDom.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(deptObj8), DQCondition
                .EQ(deptObj, "TreeDeep8ID", deptObj8, "ID"));
            // Builds the query for SqlClient and SQL Server 2005. The MainDiffer and SecDiffer
            // expressions below use SQL Server's isNull function, so they assume this dialect.
            SelectDom SelectDom = (SelectDom)dQueryDom.Build(DbProviderType.SqlClientProvider, DbmsType.SQLServer2005);

            // BillID is the header's ID, the same value on every detail row of one request.
            SelectDom.Columns.AddExpression("TransferApply.ID", "BillID");
            SelectDom.Columns.AddExpression("TransferApply.ApplyDate", "ApplyDate");
            SelectDom.Columns.AddExpression("TransferApply.BillState", "BillState");
            SelectDom.Columns.AddExpression("TransferApply.TransferDate", "TransferDate");
            // Only the staff key is selected. Staff_Name and Staff_Organization_ID have no
            // expression here and are declared further down with join attributes on Staff_ID.
            SelectDom.Columns.AddExpression("TransferApply.Staff_ID", "Staff_ID");
            SelectDom.Columns.AddExpression("TransferApply.InStore_ID", "InStore_ID");
            SelectDom.Columns.AddExpression("TransferApply.BusinessProperty", "BusinessProperty");
            SelectDom.Columns.AddExpression("InStore.Name", "InStore_Name");
            // The receiving warehouse's Organization_ID is exposed as InStore_Organization_ID. The
            // property below pairs it with the warehouse permission-tree prompt.
            SelectDom.Columns.AddExpression("InStore.Organization_ID", "InStore_Organization_ID");
            SelectDom.Columns.AddExpression("TransferApply.OutStore_ID", "OutStore_ID");
            SelectDom.Columns.AddExpression("OutStore.Name", "OutStore_Name");
            // The department's own ID, name, depth and raw tree-level IDs come from the Dept
            // alias. The level names come from Dept1 to Dept8, so a row can hold a level ID whose
            // name is null when that left join found no row.
            SelectDom.Columns.AddExpression("Dept.ID", "Dept_ID");
            SelectDom.Columns.AddExpression("Dept.Name", "Dept_Name");
            SelectDom.Columns.AddExpression("Dept.Depth", "Dept_Depth");
            SelectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            SelectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Level N's name comes from alias DeptN, which was joined on Dept.TreeDeepNID.
            // Dept3.Name, for example, is the name of the department stored in the request
            // department's TreeDeep3ID.
            SelectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            SelectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            SelectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            SelectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            SelectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            SelectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            SelectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            SelectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // GoodsClass and both catalogs export their ID, name and eight tree-level IDs, and the
            // catalogs also export Spell. These values are reachable only because the inner joins
            // above kept the row.
            SelectDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            SelectDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            SelectDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            SelectDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            SelectDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            SelectDom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            SelectDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            SelectDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            SelectDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            SelectDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            SelectDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // Goods code, name and type come from the Goods row joined on the detail line's
            // Goods_ID.
            SelectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            SelectDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            SelectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            SelectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            // BatchNo_ID is read from the detail view, not from BatchNo.ID. A line whose batch row
            // is missing still shows its batch key, while BatchNo_Name is null.
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.BatchNo_ID", "BatchNo_ID");
            SelectDom.Columns.AddExpression("BatchNo.Name", "BatchNo_Name");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.BeginProduceTime", "BeginProduceTime");
            // Unit names come from Goods and the quantities from the detail line. A row therefore
            // pairs the goods' current unit names with the line's stored numbers.
            SelectDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.SecondaryUnit1Num", "SecondaryUnit1Num");
            SelectDom.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.MainUnitNum", "MainUnitNum");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.Price", "Price");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.Money", "Money");
            // The approved quantities, price and money are kept apart from the requested ones, and
            // the difference columns below compare against the approved figures.
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.ApproveSecondaryUnit1Num", "ApproveSecondaryUnit1Num");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.ApproveMainUnitNum", "ApproveMainUnitNum");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.ApprovePrice", "ApprovePrice");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.ApproveMoney", "ApproveMoney");
            // These four columns are null whenever the left join to the transfer-out view found no
            // row with the same request ID and Goods_ID.
            SelectDom.Columns.AddExpression("TransferOut_Detail_View.OutSecondaryUnit1Num", "OutSecondaryUnit1Num");
            SelectDom.Columns.AddExpression("TransferOut_Detail_View.OutMainUnitNum", "OutMainUnitNum");
            SelectDom.Columns.AddExpression("TransferOut_Detail_View.OutPrice", "OutPrice");
            SelectDom.Columns.AddExpression("TransferOut_Detail_View.OutMoney", "OutMoney");
            // Approved main quantity minus shipped main quantity, with a null on either side
            // counted as 0. Approved 10 and shipped 7 gives 3. Approved 10 with no transfer-out
            // row gives 10. No approved figure with shipped 4 gives -4. Two lines of the same
            // goods approved 6 and 4 against a shipped total of 10 give -4 and -6.
            SelectDom.Columns.AddExpression("isNull(TransferApply_Detail_View.ApproveMainUnitNum,0) - isNull(TransferOut_Detail_View.OutMainUnitNum,0)", "MainDiffer");
            // Works the same way as MainDiffer, but on the secondary-unit quantities.
            SelectDom.Columns.AddExpression("isNull(TransferApply_Detail_View.ApproveSecondaryUnit1Num,0) - isNull(TransferOut_Detail_View.OutSecondaryUnit1Num,0)", "SecDiffer");
            SelectDom.Columns.AddExpression("TransferApply_Detail_View.Remark", "Remark");
            return SelectDom;
        }
        /// <summary>
        /// Filled from TransferApply.ID through the BillID alias.
        /// </summary>
        [LogicName("单号")]
        public long? BillID { get; set; }
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }
        [LogicName("申请时间")]
        public DateTime ApplyDate { get; set; }
        [LogicName("调拨时间")]
        public DateTime TransferDate { get; set; }
        [LogicName("经办人")]
        public long? Staff_ID { get; set; }         
        /// <summary>
        /// Not among the selected columns. Its attributes link Staff_ID to Staff.ID and name
        /// Staff's Organization_ID as the source.
        /// </summary>
        [JoinAttribute("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }
        /// <summary>
        /// Also absent from the select list. The same Staff_ID-to-Staff.ID link names Staff.Name as
        /// the source.
        /// </summary>
        [JoinAttribute("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Name")]
        [LogicName("经办人")]
        public string Staff_Name { get; set; }
        [LogicName("调出仓库")]
        public long? OutStore_ID { get; set; }
        [LogicName("调出仓库")]
        public string OutStore_Name { get; set; }
        [LogicName("调入仓库")]
        public long? InStore_ID { get; set; }
        [LogicName("调入仓库")]
        public string InStore_Name { get; set; }
        /// <summary>
        /// Holds InStore.Organization_ID, the receiving warehouse's organization, and is marked
        /// with the warehouse permission-tree prompt.
        /// </summary>
        [DFPrompt("仓库权限树")]
        [LogicName("仓库权限树ID")]
        public long? InStore_Organization_ID { get; set; }
        /// <summary>
        /// This is the header's department key, resolved through the inner join on Dept. It carries
        /// the department prompt.
        /// </summary>
        [LogicName("销售部门ID")]
        [DFPrompt("部门")]
        public long? Dept_ID { get; set; }
        [LogicName("部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Not selected in CreateView. Its attributes join Dept_ID to Dept.ID and name Dept's
        /// Organization_ID as the source.
        /// </summary>
        [JoinAttribute("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }
        /// <summary>
        /// Catalog33_ID is the key Goods points at through its own Catalog33_ID column.
        /// </summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }
        /// <summary>
        /// Filled from Catalog33.Spell. Unlike its neighbours it carries no LogicName or prompt
        /// attribute.
        /// </summary>
        public string Catalog33_Spell { get; set; }
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }
        /// <summary>
        /// Filled from Catalog34.Spell, and like Catalog33_Spell it has no attributes.
        /// </summary>
        public string Catalog34_Spell { get; set; }
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public string Catalog34_Name { get; set; }
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }
        [LogicName("规格")]
        public string Goods_Type { get; set; }
        /// <summary>
        /// Filled from the detail view's own BatchNo_ID, so it can be set while BatchNo_Name is
        /// null.
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID { get; set; }
        [LogicName("批号")]
        public string BatchNo_Name { get; set; }
        [LogicName("生产日期")]
        public DateTime BeginProduceTime { get; set; }
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }
        /// <summary>
        /// The requested secondary-unit quantity from the detail line. ApproveSecondaryUnit1Num and
        /// OutSecondaryUnit1Num hold the approved and shipped counterparts.
        /// </summary>
        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }
        [LogicName("数量")]
        public Money<decimal>? MainUnitNum { get; set; }
        [LogicName("单价")]
        public Money<decimal>? Price { get; set; }
        /// <summary>
        /// The money properties use Money over 金额, while quantities and prices use Money over
        /// decimal.
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }
        [LogicName("审批辅数量")]
        [DFPrompt("审批辅数量")]
        public Money<decimal>? ApproveSecondaryUnit1Num { get; set; }
        [LogicName("审批数量")]
        [DFPrompt("审批数量")]
        public Money<decimal>? ApproveMainUnitNum { get; set; }
        [LogicName("审批单价")]
        public Money<decimal>? ApprovePrice { get; set; }
        [LogicName("审批金额")]
        public Money<金额>? ApproveMoney { get; set; }
        /// <summary>
        /// The four Out properties take their values from the left-joined transfer-out view and are
        /// null on rows without a matching shipment.
        /// </summary>
        [LogicName("调出辅数量")]
        [DFPrompt("调出辅数量")]
        public Money<decimal>? OutSecondaryUnit1Num { get; set; }
        [LogicName("调出数量")]
        [DFPrompt("调出数量")]
        public Money<decimal>? OutMainUnitNum { get; set; }
        [LogicName("调出单价")]
        public Money<decimal>? OutPrice { get; set; }
        [LogicName("调出金额")]
        public Money<金额>? OutMoney { get; set; }
        /// <summary>
        /// The select always produces a number here because both operands are wrapped in isNull,
        /// even though the property type is nullable.
        /// </summary>
        [LogicName("差异数量")]
        public Money<decimal>? MainDiffer { get; set; }
        [LogicName("辅差异数量")]
        public Money<decimal>? SecDiffer { get; set; }
        [LogicName("备注")]
        [DbColumn(Length = 300)]
        public string Remark { get; set; }
        /// <summary>
        /// Filled from TransferApply.BusinessProperty, one of the header columns.
        /// </summary>
        [LogicName("调拨业务属性")]
        public NamedValue<业务属性>? BusinessProperty { get; set; }
        /// <summary>
        /// These eight properties are also selected directly from GoodsClass.TreeDeepNID in
        /// CreateView. In addition, their attributes link Goods_ID to Goods.ID and name Goods'
        /// matching GoodsClass_TreeDeepNID column.
        /// </summary>
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep1ID")]
        public long? GoodsClass_TreeDeep1ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep2ID")]
        public long? GoodsClass_TreeDeep2ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep3ID")]
        public long? GoodsClass_TreeDeep3ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep4ID")]
        public long? GoodsClass_TreeDeep4ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep5ID")]
        public long? GoodsClass_TreeDeep5ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep6ID")]
        public long? GoodsClass_TreeDeep6ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep7ID")]
        public long? GoodsClass_TreeDeep7ID { get; set; }
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep8ID")]
        public long? GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// The catalog and department tree-level IDs have no attributes. Their values come only
        /// from the matching column aliases in CreateView, for example Catalog33.TreeDeep1ID
        /// aliased as Catalog33_TreeDeep1ID.
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }
        public long? Catalog33_TreeDeep2ID { get; set; }
        public long? Catalog33_TreeDeep3ID { get; set; }
        public long? Catalog33_TreeDeep4ID { get; set; }
        public long? Catalog33_TreeDeep5ID { get; set; }
        public long? Catalog33_TreeDeep6ID { get; set; }
        public long? Catalog33_TreeDeep7ID { get; set; }
        public long? Catalog33_TreeDeep8ID { get; set; }
        public long? Catalog34_TreeDeep1ID { get; set; }
        public long? Catalog34_TreeDeep2ID { get; set; }
        public long? Catalog34_TreeDeep3ID { get; set; }
        public long? Catalog34_TreeDeep4ID { get; set; }
        public long? Catalog34_TreeDeep5ID { get; set; }
        public long? Catalog34_TreeDeep6ID { get; set; }
        public long? Catalog34_TreeDeep7ID { get; set; }
        public long? Catalog34_TreeDeep8ID { get; set; }
        public long? Dept_TreeDeep1ID { get; set; }
        public long? Dept_TreeDeep2ID { get; set; }
        public long? Dept_TreeDeep3ID { get; set; }
        public long? Dept_TreeDeep4ID { get; set; }
        public long? Dept_TreeDeep5ID { get; set; }
        public long? Dept_TreeDeep6ID { get; set; }
        public long? Dept_TreeDeep7ID { get; set; }
        public long? Dept_TreeDeep8ID { get; set; }
        /// <summary>
        /// All eight level names share the LogicName 销售部门, so only the property name tells the
        /// levels apart. Level N holds the name resolved through alias DeptN and is null when that
        /// left join found no row.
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
    }
}
