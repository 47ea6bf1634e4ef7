/*
 * Builds the comparison view that places each approved completion line beside the approved receipt
 * total for the same bill and item. It also adds descriptive fields for the item, batch, class,
 * two catalogs, production unit and staff. CreateView starts from the completion view, inner-joins
 * the lookup tables and the receipt aggregate view, builds the SQL Server select, and then names
 * each output column after a property below. The alias strings passed to JoinAlias are the table
 * prefixes used in the column expressions, so both must change together. Because every join is
 * inner, a completion line with no matching receipt total or with a missing lookup row does not
 * appear.
 */
namespace FendaVan.Sale.BO.Views {
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using FendaVan.Sale.BO;
    using Forks.Utils;
    using System.Windows;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.Utils.Data;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    
    
    [LogicName("生产完工与成品入库对比_视图")]
    [MapToView()]
    [DFClass()]
    public class GoodsInStoreProduceFinishCompare_View : ICreateView {
        
        /// <summary>
        /// Example: bill 12 has a line for item 7, batch 3, with MainUnitNum 10, and the approved
        /// receipts tied to bill 12 for item 7 total 8. The row shows MainUnitNum 10 and
        /// InStoreMainUnitNum 8. If no approved receipt referenced bill 12, the line would be
        /// absent rather than shown with zero.
        /// </summary>
        public ISqlDom CreateView() {
            JoinAlias _produceFinish = new JoinAlias("produceFinish", typeof(GoodsInStoreProduceFinishCompare_ProduceFinish_View));
            JoinAlias _goodsInStore = new JoinAlias("goodsInStore", typeof(GoodsInStoreProduceFinishCompare_GoodsInStore_View));
            JoinAlias _goods = new JoinAlias("Goods", typeof(FendaVan.Sale.BO.Goods));
            JoinAlias _batchNo = new JoinAlias("BatchNo", typeof(FendaVan.Sale.BO.BatchNo));
            JoinAlias _goodsClass = new JoinAlias("GoodsClass", typeof(FendaVan.Sale.BO.GoodsClass));
            // The same Catalog type is joined twice under separate aliases because Goods holds two
            // distinct catalog references, Catalog33_ID and Catalog34_ID, and each needs its own
            // row.
            JoinAlias _catalog33 = new JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias _catalog34 = new JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias _productionUnit = new JoinAlias("ProductionUnit", typeof(FendaVan.Sale.BO.ProductionUnit));
            JoinAlias _staff = new JoinAlias("staff", typeof(FendaVan.WPFFrameworks.Staff));
            // The completion view is the root source. The receipt side has one row per bill and
            // item, so its join adds no duplicates. As long as each joined ID is unique, the
            // result has at most one row per completion detail line.
            DQueryDom qDom = new DQueryDom(_produceFinish);
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_goods), DQCondition.EQ(_produceFinish, "Goods_ID", _goods, "ID"));
            // This inner join on BatchNo_ID excludes any completion line that has no batch.
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_batchNo), DQCondition.EQ(_produceFinish, "BatchNo_ID", _batchNo, "ID"));
            // Class and both catalogs are reached through Goods, not through the completion row.
            // An item with an empty GoodsClass_ID, Catalog33_ID or Catalog34_ID drops all its
            // lines.
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_goodsClass), DQCondition.EQ(_goods, "GoodsClass_ID", _goodsClass, "ID"));
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_catalog33), DQCondition.EQ(_goods, "Catalog33_ID", _catalog33, "ID"));
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_catalog34), DQCondition.EQ(_goods, "Catalog34_ID", _catalog34, "ID"));
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_productionUnit), DQCondition.EQ(_produceFinish, "ProductionUnit_ID", _productionUnit, "ID"));
            // Staff and production unit come from the completion bill header, as copied by the
            // completion view.
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_staff), DQCondition.EQ(_produceFinish, "Staff_ID", _staff, "ID"));
            // The match uses only the bill and the item, not the batch or the receipt date. If one
            // bill has two detail lines for the same item, both lines receive the same receipt
            // total.
            qDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(_goodsInStore), DQCondition.And(DQCondition.EQ(_produceFinish, "ProduceFinish_ID", _goodsInStore, "ProduceFinish_ID"), DQCondition.EQ(_produceFinish, "Goods_ID", _goodsInStore, "Goods_ID")));
            // Columns are added to the select after Build, and each alias equals the property of
            // the same name below.
            SelectDom sdom = (SelectDom)qDom.Build(DbProviderType.SqlClient, DbmsType.SQLServer2005);
            sdom.Columns.AddExpression("produceFinish.FinishTime", "FinishTime");
            sdom.Columns.AddExpression("produceFinish.SecondaryUnit1Num", "SecondaryUnit1Num");
            sdom.Columns.AddExpression("produceFinish.MainUnitNum", "MainUnitNum");
            // The receipt totals are already sums from the receipt view; here they are copied, not
            // summed again.
            sdom.Columns.AddExpression("goodsInStore.InStoreMainUnitNum", "InStoreMainUnitNum");
            sdom.Columns.AddExpression("goodsInStore.InStoreSecondaryUnit1Num", "InStoreSecondaryUnit1Num");
            sdom.Columns.AddExpression("ProductionUnit.ID", "ProductionUnit_ID");
            sdom.Columns.AddExpression("ProductionUnit.Name", "ProductionUnit_Name");
            sdom.Columns.AddExpression("ProductionUnit.Organization_ID", "ProductionUnit_Organization_ID");
            sdom.Columns.AddExpression("staff.ID", "Staff_ID");
            sdom.Columns.AddExpression("staff.Name", "Staff_Name");
            sdom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            sdom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // The eight TreeDeep columns for each class or catalog are read from the joined class
            // and catalog rows themselves.
            sdom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            sdom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            sdom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            sdom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            sdom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            sdom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            sdom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            sdom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            sdom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            sdom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            sdom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            sdom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            sdom.Columns.AddExpression("Goods.ID", "Goods_ID");
            sdom.Columns.AddExpression("Goods.Code", "Goods_Code");
            sdom.Columns.AddExpression("Goods.Name", "Goods_Name");
            sdom.Columns.AddExpression("Goods.Type", "Goods_Type");
            sdom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            sdom.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            sdom.Columns.AddExpression("BatchNo.ID", "BatchNo_ID");
            sdom.Columns.AddExpression("BatchNo.Name", "BatchNo_Name");
            return sdom;
        }
        
        /// <summary>
        /// Summed receipt quantity in the main unit for this line's bill and item, comparable with
        /// MainUnitNum.
        /// </summary>
        [LogicName("成品入库数量")]
        public Nullable<Money<decimal>> InStoreMainUnitNum { get; set; }
        
        [LogicName("成品入库辅数量")]
        public Nullable<Money<decimal>> InStoreSecondaryUnit1Num { get; set; }
        
        /// <summary>
        /// Filled from the completion header's Date column through the completion view's
        /// FinishTime.
        /// </summary>
        [LogicName("完工日期")]
        public Nullable<DateTime> FinishTime { get; set; }
        
        [LogicName("辅数量")]
        public Nullable<Money<decimal>> SecondaryUnit1Num { get; set; }
        
        /// <summary>
        /// Quantity of this single completion line in the main unit, not a total for the bill.
        /// </summary>
        [LogicName("完工数量")]
        public Nullable<Money<decimal>> MainUnitNum { get; set; }
        
        public String BillType { get; set; }
        
        [DFPrompt("生产单位")]
        [LogicName("生产单位ID")]
        public Nullable<Int64> ProductionUnit_ID { get; set; }
        
        [DFPrompt("生产单位")]
        [LogicName("生产单位名称")]
        public String ProductionUnit_Name { get; set; }
        
        /// <summary>
        /// Selected from ProductionUnit.Organization_ID, the production unit's own organization,
        /// which is separate from Staff_Organization_ID below.
        /// </summary>
        [LogicName("生产单位权限树ID")]
        [DFPrompt("生产单位权限树")]
        public Nullable<Int64> ProductionUnit_Organization_ID { get; set; }
        
        [LogicName("销售人员ID")]
        [DFPrompt("经办人")]
        public Nullable<Int64> Staff_ID { get; set; }
        
        /// <summary>
        /// Selected directly as staff.Name in CreateView. Its Join and ReferenceTo attributes also
        /// tie it to Staff through Staff_ID.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        [Join("Staff_ID", "ID")]
        [LogicName("经办人")]
        public String Staff_Name { get; set; }
        
        /// <summary>
        /// Described only by its attributes, which point at Staff.Organization_ID through Staff_ID.
        /// CreateView adds no column for it.
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        public Nullable<Int64> Staff_Organization_ID { get; set; }
        
        /// <summary>
        /// Comes from GoodsClass.ID, reached through the item's GoodsClass_ID rather than stored on
        /// the completion line.
        /// </summary>
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]
        public Nullable<Int64> GoodsClass_ID { get; set; }
        
        [LogicName("存货分类")]
        public String GoodsClass_Name { get; set; }
        
        /// <summary>
        /// Catalog33 columns come from the first catalog alias, joined on Goods.Catalog33_ID.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌ID")]
        public Nullable<Int64> Catalog33_ID { get; set; }
        
        public String Catalog33_Spell { get; set; }
        
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public String Catalog33_Name { get; set; }
        
        /// <summary>
        /// Catalog34 columns come from the second catalog alias, joined on Goods.Catalog34_ID.
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线ID")]
        public Nullable<Int64> Catalog34_ID { get; set; }
        
        public String Catalog34_Spell { get; set; }
        
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public String Catalog34_Name { get; set; }
        
        /// <summary>
        /// Taken from Goods.ID, which equals the Goods_ID that both source views were joined on.
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public Nullable<Int64> Goods_ID { get; set; }
        
        [LogicName("存货编号")]
        public String Goods_Code { get; set; }
        
        [LogicName("存货名称")]
        public String Goods_Name { get; set; }
        
        [LogicName("规格")]
        public String Goods_Type { get; set; }
        
        /// <summary>
        /// Comes from BatchNo.ID. Because the inner join requires a matching batch row, this value
        /// is not null in this view.
        /// </summary>
        [LogicName("批号")]
        public Nullable<Int64> BatchNo_ID { get; set; }
        
        [LogicName("批号")]
        public String BatchNo_Name { get; set; }
        
        /// <summary>
        /// Unit names come from the item row, so they label both the completion and the receipt
        /// quantities.
        /// </summary>
        [LogicName("主单位")]
        public String Goods_MainUnit { get; set; }
        
        [LogicName("辅单位")]
        public String Goods_SecondaryUnit1 { get; set; }
        
        /// <summary>
        /// Selected in CreateView from GoodsClass.TreeDeep1ID. The attributes on this property and
        /// the next seven point at the same-named field on Goods through Goods_ID.
        /// </summary>
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep1ID")]
        public Nullable<Int64> GoodsClass_TreeDeep1ID { get; set; }
        
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep2ID")]
        public Nullable<Int64> GoodsClass_TreeDeep2ID { get; set; }
        
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep3ID")]
        public Nullable<Int64> GoodsClass_TreeDeep3ID { get; set; }
        
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep4ID")]
        public Nullable<Int64> GoodsClass_TreeDeep4ID { get; set; }
        
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep5ID")]
        public Nullable<Int64> GoodsClass_TreeDeep5ID { get; set; }
        
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep6ID")]
        public Nullable<Int64> GoodsClass_TreeDeep6ID { get; set; }
        
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep7ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep7ID { get; set; }
        
        [ReferenceTo(typeof(FendaVan.Sale.BO.Goods), "GoodsClass_TreeDeep8ID")]
        [Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep8ID { get; set; }
        
        /// <summary>
        /// Filled from Catalog33.TreeDeep1ID through TreeDeep8ID by the matching column aliases in
        /// CreateView. These properties carry no attributes.
        /// </summary>
        public Nullable<Int64> Catalog33_TreeDeep1ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep2ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep3ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep4ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep5ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep6ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep7ID { get; set; }
        
        public Nullable<Int64> Catalog33_TreeDeep8ID { get; set; }
        
        /// <summary>
        /// Same pattern for the second catalog, from Catalog34.TreeDeep1ID through TreeDeep8ID.
        /// </summary>
        public Nullable<Int64> Catalog34_TreeDeep1ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep2ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep3ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep4ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep5ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep6ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep7ID { get; set; }
        
        public Nullable<Int64> Catalog34_TreeDeep8ID { get; set; }
    }
}
