/*
 * Builds the row source for a transfer-out analysis report. CreateView starts from outbound
 * transfer detail rows and left-joins, in turn, the outbound header, the inbound detail and its
 * header, the department and its eight ancestor levels, two staff rows, transport type, car, both
 * stores, goods, batch, two catalogs and the goods class with their ancestor levels. It then adds
 * raw SQL column expressions, each with an output name. The properties of
 * SaleTransferOutAnalyse_View take those output names, so a column renamed in CreateView must be
 * renamed on its property as well.
 */
namespace QUASALIA.Report.BO.Views
{
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;
    using DataForm = Forks.EnterpriseServices.DataForm;

    /// <summary>
    /// The class implements ICreateView. CreateView supplies the query behind this view, and the
    /// properties below describe the columns it yields, plus a few lookups declared through
    /// attributes.
    /// </summary>
    [LogicName("调出分析报表_视图"), DFClass, MapToView]
    public class SaleTransferOutAnalyse_View : ICreateView
    {
        /// <summary>
        /// The query is rooted on TransferOut_Detail, and every join is a left join, so an outbound
        /// detail row stays in the result when a related row is missing; the related columns come
        /// back null. An inbound detail is matched by its TransferOut_Detail_ID, so an outbound
        /// detail with two inbound details yields two rows. For example, outbound 100 received as
        /// 60 and 40 gives two rows, each with MainUnitNum 100.
        /// </summary>
        public ISqlDom CreateView()
        {
            //定义连接别名
            JoinAlias alias = new JoinAlias("TransferOut", typeof(TransferOut));
            // Each alias string is the table name that the column expressions after Build refer to
            // as plain text, for example "Dept1.Name". Renaming an alias means editing every
            // expression that uses it, and the compiler cannot catch a mismatch.
            JoinAlias alias2 = new JoinAlias("TransferIn", typeof(TransferIn));
            JoinAlias alias3 = new JoinAlias("TransferOut_Detail", typeof(TransferOut_Detail));
            JoinAlias alias4 = new JoinAlias("TransferIn_Detail", typeof(TransferIn_Detail));
            // Dept is the department on the outbound header, and Dept1 to Dept8 are separate
            // copies of the same table, one for each ancestor level read from Dept's TreeDeep1ID
            // to TreeDeep8ID.
            JoinAlias alias5 = new JoinAlias("Dept", typeof(Dept));
            JoinAlias alias6 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias alias7 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias alias8 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias alias9 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias alias10 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias alias11 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias alias12 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias alias13 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias alias14 = new JoinAlias("Goods", typeof(Goods));
            JoinAlias alias15 = new JoinAlias("BatchNo", typeof(BatchNo));
            // Two aliases over Staff allow the outbound header's Staff_ID and Staff_ID2 to be
            // resolved independently into Staff1 and Staff2.
            JoinAlias alias16 = new JoinAlias("Staff1", typeof(Staff));
            JoinAlias alias17 = new JoinAlias("Staff2", typeof(Staff));
            JoinAlias alias18 = new JoinAlias("TransportType", typeof(TransportType));
            JoinAlias alias19 = new JoinAlias("Car", typeof(Car));
            // OutStore and InStore both map to Store, so the outbound and inbound store names can
            // appear in the same row.
            JoinAlias alias20 = new JoinAlias("OutStore", typeof(Store));
            JoinAlias alias21 = new JoinAlias("InStore", typeof(Store));
            // "Catalog" is joined through Goods.Catalog34_ID and "Catalog33" through
            // Goods.Catalog33_ID; the output columns keep that split as Catalog_* and Catalog33_*.
            JoinAlias alias22 = new JoinAlias("Catalog", typeof(Catalog));
            JoinAlias alias23 = new JoinAlias("Catalog33", typeof(Catalog));
            // The goods class alias is spelled "goodsClass" in lower case, and the GoodsClass_ID,
            // GoodsClass_Name and GoodsClass_TreeDeep*ID expressions use that exact spelling; its
            // ancestors are GoodsClass1 to GoodsClass8.
            JoinAlias alias24 = new JoinAlias("goodsClass", typeof(GoodsClass));
            JoinAlias alias25 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias alias26 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias alias27 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias alias28 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias alias29 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias alias30 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias alias31 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias alias32 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // Catalog341 to Catalog348 hold the ancestor levels of the Catalog row, and Catalog331
            // to Catalog338 those of the Catalog33 row.
            JoinAlias alias33 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias alias34 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias alias35 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias alias36 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias alias37 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias alias38 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias alias39 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias alias40 = new JoinAlias("Catalog348", typeof(Catalog));
            JoinAlias alias41 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias alias42 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias alias43 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias alias44 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias alias45 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias alias46 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias alias47 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias alias48 = new JoinAlias("Catalog338", typeof(Catalog));
            //DQueryDom对象的定义
            DQueryDom dqDom = new DQueryDom(alias3);
            //添加相应关联连接条件
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias), DQCondition.EQ(alias3, "TransferOut_ID", alias, "ID"));
            // An inbound detail attaches to the outbound detail that its TransferOut_Detail_ID
            // points to. When none exists, every TransferIn_Detail column is null, and so is
            // TransferIn, which is joined only through it.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias4), DQCondition.EQ(alias3, "ID", alias4, "TransferOut_Detail_ID"));
            // The inbound header is reached through the inbound detail, not through the outbound
            // header. Without a receipt detail, TransferInBillState, TransferInDate and RemarkIn
            // are all null.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias2), DQCondition.EQ(alias4, "TransferIn_ID", alias2, "ID"));
            // The department comes from the outbound header's Dept_ID, and every Dept level below
            // hangs off this row.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias5), DQCondition.EQ(alias, "Dept_ID", alias5, "ID"));
            // Each TreeDeepNID of the department picks the ancestor at depth N. A level the
            // department does not reach leaves that ID null, so the matching Dept_TreeDeepNName is
            // null too.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias6), DQCondition.EQ(alias5, "TreeDeep1ID", alias6, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias7), DQCondition.EQ(alias5, "TreeDeep2ID", alias7, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias8), DQCondition.EQ(alias5, "TreeDeep3ID", alias8, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias9), DQCondition.EQ(alias5, "TreeDeep4ID", alias9, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias10), DQCondition.EQ(alias5, "TreeDeep5ID", alias10, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias11), DQCondition.EQ(alias5, "TreeDeep6ID", alias11, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias12), DQCondition.EQ(alias5, "TreeDeep7ID", alias12, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias13), DQCondition.EQ(alias5, "TreeDeep8ID", alias13, "ID"));
            // Staff1 is resolved from the header's Staff_ID and supplies Staff_ID and Staff_Name.
            // Staff2 is resolved from Staff_ID2 on the next line.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias16), DQCondition.EQ(alias, "Staff_ID", alias16, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias17), DQCondition.EQ(alias, "Staff_ID2", alias17, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias18), DQCondition.EQ(alias, "TransportType_ID", alias18, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias19), DQCondition.EQ(alias, "Car_ID", alias19, "ID"));
            // The outbound and inbound stores both come from the outbound header's OutStore_ID and
            // InStore_ID, so InStore is filled even when no receipt exists yet.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias20), DQCondition.EQ(alias, "OutStore_ID", alias20, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias21), DQCondition.EQ(alias, "InStore_ID", alias21, "ID"));
            // Goods and the batch row are both taken from the outbound detail, so BatchNo_Name
            // names the BatchNo_ID read from it, with or without a receipt.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias14), DQCondition.EQ(alias3, "Goods_ID", alias14, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias15), DQCondition.EQ(alias3, "BatchNo_ID", alias15, "ID"));
            // Goods must be joined before these lines because the catalog and class joins read
            // Goods.Catalog34_ID, Goods.Catalog33_ID and Goods.GoodsClass_ID. A missing goods row
            // leaves all of them null.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias22), DQCondition.EQ(alias14, "Catalog34_ID", alias22, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias23), DQCondition.EQ(alias14, "Catalog33_ID", alias23, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias24), DQCondition.EQ(alias14, "GoodsClass_ID", alias24, "ID"));
            // Ancestor levels of the goods class are resolved as for departments, one alias for
            // each of the eight TreeDeepNID columns.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias25), DQCondition.EQ(alias24, "TreeDeep1ID", alias25, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias26), DQCondition.EQ(alias24, "TreeDeep2ID", alias26, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias27), DQCondition.EQ(alias24, "TreeDeep3ID", alias27, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias28), DQCondition.EQ(alias24, "TreeDeep4ID", alias28, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias29), DQCondition.EQ(alias24, "TreeDeep5ID", alias29, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias30), DQCondition.EQ(alias24, "TreeDeep6ID", alias30, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias31), DQCondition.EQ(alias24, "TreeDeep7ID", alias31, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias32), DQCondition.EQ(alias24, "TreeDeep8ID", alias32, "ID"));
            // Ancestor levels of the Catalog row, the one reached by Catalog34_ID, land in
            // Catalog341 to Catalog348.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias33), DQCondition.EQ(alias22, "TreeDeep1ID", alias33, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias34), DQCondition.EQ(alias22, "TreeDeep2ID", alias34, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias35), DQCondition.EQ(alias22, "TreeDeep3ID", alias35, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias36), DQCondition.EQ(alias22, "TreeDeep4ID", alias36, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias37), DQCondition.EQ(alias22, "TreeDeep5ID", alias37, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias38), DQCondition.EQ(alias22, "TreeDeep6ID", alias38, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias39), DQCondition.EQ(alias22, "TreeDeep7ID", alias39, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias40), DQCondition.EQ(alias22, "TreeDeep8ID", alias40, "ID"));
            // Ancestor levels of the Catalog33 row land in Catalog331 to Catalog338.
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias41), DQCondition.EQ(alias23, "TreeDeep1ID", alias41, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias42), DQCondition.EQ(alias23, "TreeDeep2ID", alias42, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias43), DQCondition.EQ(alias23, "TreeDeep3ID", alias43, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias44), DQCondition.EQ(alias23, "TreeDeep4ID", alias44, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias45), DQCondition.EQ(alias23, "TreeDeep5ID", alias45, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias46), DQCondition.EQ(alias23, "TreeDeep6ID", alias46, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias47), DQCondition.EQ(alias23, "TreeDeep7ID", alias47, "ID"));
            dqDom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alias48), DQCondition.EQ(alias23, "TreeDeep8ID", alias48, "ID"));

            //生成SelectDom对象
            SelectDom selectDom = (SelectDom)dqDom.Build(DbProviderType.Oledb, DbmsType.SqlServer2000);
            //处理查询默认列
            selectDom.Columns.AddExpression("TransferOut.ID", "BillID");
            selectDom.Columns.AddExpression("TransferOut.TransferDate", "TransferDate");
            selectDom.Columns.AddExpression("TransferOut.TransferApply_ID", "TransferApply_ID");
            selectDom.Columns.AddExpression("TransferOut.BillState", "TransferOutBillState");
            // Inbound columns are null where the outbound detail has no inbound detail.
            selectDom.Columns.AddExpression("TransferIn.BillState", "TransferInBillState");
            selectDom.Columns.AddExpression("TransferIn.TransferDate", "TransferInDate");
            // BusinessProperty is read from the outbound header, not from the inbound one.
            selectDom.Columns.AddExpression("TransferOut.BusinessProperty", "BusinessProperty");
            // Style 23 gives yyyy-mm-dd, so the text sorts and groups by day.
            selectDom.Columns.AddExpression("(Convert(nvarchar(10),TransferOut.TransferDate,23))", "DayOfTransferDate");
            // The first 7 characters of the style-23 text give yyyy-mm; for example, a date
            // rendered as 2015-03-08 becomes 2015-03.
            selectDom.Columns.AddExpression("Left(Convert(nvarchar(10),TransferOut.TransferDate,23),7)", "MonthOfTransferDate");
            // Remark is the detail-level remark; RemarkOut and RemarkIn are the two header
            // remarks.
            selectDom.Columns.AddExpression("TransferOut_Detail.Remark", "Remark");
            selectDom.Columns.AddExpression("TransferOut.Remark", "RemarkOut");
            selectDom.Columns.AddExpression("TransferIn.Remark", "RemarkIn");
            // Staff_ID is taken from the joined Staff1 row, not from the header column, so it is
            // null when the header ID matches no staff row.
            selectDom.Columns.AddExpression("Staff1.ID", "Staff_ID");
            selectDom.Columns.AddExpression("Staff1.Name", "Staff_Name");
            selectDom.Columns.AddExpression("Staff2.ID", "Staff_ID2");
            selectDom.Columns.AddExpression("Staff2.Name", "Staff_Name2");
            selectDom.Columns.AddExpression("TransportType.ID", "TransportType_ID");
            selectDom.Columns.AddExpression("TransportType.Name", "TransportType_Name");
            selectDom.Columns.AddExpression("Car.ID", "Car_ID");
            selectDom.Columns.AddExpression("Car.Name", "Car_Name");
            selectDom.Columns.AddExpression("OutStore.ID", "OutStore_ID");
            selectDom.Columns.AddExpression("OutStore.Name", "OutStore_Name");
            // Both stores expose their accounting unit and organization IDs. The accounting unit
            // names are resolved through the attributes on the *_AccountingUnit_Name properties,
            // not in this query.
            selectDom.Columns.AddExpression("OutStore.AccountingUnit_ID", "OutStore_AccountingUnit_ID");
            selectDom.Columns.AddExpression("OutStore.Organization_ID", "OutStore_Organization_ID");
            selectDom.Columns.AddExpression("InStore.ID", "InStore_ID");
            selectDom.Columns.AddExpression("InStore.Name", "InStore_Name");
            selectDom.Columns.AddExpression("InStore.AccountingUnit_ID", "InStore_AccountingUnit_ID");
            selectDom.Columns.AddExpression("InStore.Organization_ID", "InStore_Organization_ID");
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            selectDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            selectDom.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            selectDom.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            // The statistic quantity is the goods ratio times the outbound main quantity; for
            // example, ratio 0.5 and MainUnitNum 40 give 20. If either value is null, SQL
            // arithmetic gives null.
            selectDom.Columns.AddExpression("Goods.StatisticUnitRatio*TransferOut_Detail.MainUnitNum", "StatisticUnitNum");
            // Department ID, name and depth are read from the department on the outbound header.
            selectDom.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectDom.Columns.AddExpression("Dept.Name", "Dept_Name");
            selectDom.Columns.AddExpression("Dept.Depth", "Dept_Depth");
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // The department's own ancestor IDs are passed through unchanged; they are the same
            // values used to join Dept1 to Dept8.
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Goods.ID is selected twice, as Goods_ID and as ID. The view's ID therefore holds the
            // goods ID, which repeats across rows for the same goods and identifies neither the
            // bill nor the detail.
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            selectDom.Columns.AddExpression("Goods.ID", "ID");
            // Catalog_ID is filled from Goods.Catalog34_ID, so it matches the row named by
            // Catalog_Name.
            selectDom.Columns.AddExpression("Goods.Catalog34_ID", "Catalog_ID");
            selectDom.Columns.AddExpression("Goods.Catalog33_ID", "Catalog33_ID");
            selectDom.Columns.AddExpression("Catalog.Name", "Catalog_Name");
            selectDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            // The batch ID is the one on the outbound detail, and BatchNo_Name is that batch's name.
            selectDom.Columns.AddExpression("TransferOut_Detail.BatchNo_ID", "BatchNo_ID");
            selectDom.Columns.AddExpression("BatchNo.Name", "BatchNo_Name");
            // Production start time, secondary quantity, price, money, main quantity and cargo
            // space all come from the outbound detail.
            selectDom.Columns.AddExpression("TransferOut_Detail.BeginProduceTime", "BeginProduceTime");
            selectDom.Columns.AddExpression("TransferOut_Detail.SecondaryUnit1Num", "OutSecondaryUnit1Num");
            selectDom.Columns.AddExpression("TransferOut_Detail.Price", "Price");
            selectDom.Columns.AddExpression("TransferOut_Detail.Money", "Money");
            selectDom.Columns.AddExpression("TransferOut_Detail.MainUnitNum", "MainUnitNum");
            selectDom.Columns.AddExpression("TransferOut_Detail.CargoSpace", "OutCargoSpace");
            // TransferIn_ID is read from the inbound detail's own header reference and is null
            // when no receipt detail exists.
            selectDom.Columns.AddExpression("TransferIn_Detail.TransferIn_ID", "TransferIn_ID");
            selectDom.Columns.AddExpression("TransferIn_Detail.MainUnitNum", "TransferInMainUnitNum");
            selectDom.Columns.AddExpression("TransferIn_Detail.SecondaryUnit1Num", "InSecondaryUnit1Num");
            selectDom.Columns.AddExpression("TransferIn_Detail.CargoSpace", "InCargoSpace");

            // Differ is outbound minus inbound main quantity, with null read as 0 on both sides.
            // For example, 100 out and 95 in give 5; 100 out with no receipt gives 100; a null
            // outbound quantity with 30 in gives -30.
            selectDom.Columns.AddExpression("isNull(TransferOut_Detail.MainUnitNum,0) - isNull(TransferIn_Detail.MainUnitNum,0)", "Differ");
            // The class columns use the lower-case alias "goodsClass"; its TreeDeepNID values are
            // what GoodsClass1 to GoodsClass8 were joined on.
            selectDom.Columns.AddExpression("goodsClass.ID", "GoodsClass_ID");
            selectDom.Columns.AddExpression("goodsClass.Name", "GoodsClass_Name");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selectDom.Columns.AddExpression("goodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // Each GoodsClassN.Name is the class ancestor at depth N, or null where the class does
            // not reach that depth.
            selectDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selectDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selectDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selectDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selectDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selectDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selectDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selectDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

            // Catalog341 to Catalog348 names are exposed under the Catalog_ prefix, so a
            // Catalog_TreeDeepNName is the depth-N ancestor of the Catalog34_ID catalog.
            selectDom.Columns.AddExpression("Catalog341.Name", "Catalog_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog342.Name", "Catalog_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog343.Name", "Catalog_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog344.Name", "Catalog_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog345.Name", "Catalog_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog346.Name", "Catalog_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog347.Name", "Catalog_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog348.Name", "Catalog_TreeDeep8Name");
            // These are the Catalog row's own ancestor IDs, the same ones Catalog341 to Catalog348
            // were joined on.
            selectDom.Columns.AddExpression("Catalog.TreeDeep1ID", "Catalog_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep2ID", "Catalog_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep3ID", "Catalog_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep4ID", "Catalog_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep5ID", "Catalog_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep6ID", "Catalog_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep7ID", "Catalog_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog.TreeDeep8ID", "Catalog_TreeDeep8ID");
            // Catalog331 to Catalog338 names are exposed under the Catalog33_ prefix, following
            // the same depth-N rule.
            selectDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            // These are the Catalog33 row's ancestor IDs, matching the joins to Catalog331 to
            // Catalog338.
            selectDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            // The SelectDom, with all joins and named columns, is returned as ISqlDom.
            return selectDom;
        }

        /// <summary>
        /// Receives the "ID" column, which CreateView fills with Goods.ID, not with a bill or
        /// detail ID.
        /// </summary>
        public long? ID
        {
            get;
            set;
        }

        /// <summary>
        /// Receives TransferOut.ID, the outbound header's ID.
        /// </summary>
        [LogicName("调出单号")]
        public long? BillID
        {
            get;
            set;
        }
        /// <summary>
        /// Receives the outbound header's BillState through the TransferOutBillState column name.
        /// </summary>
        [DFPrompt("单据状态"), LogicName("调出单单据状态")]
        public NamedValue<NameValueTemplate.单据状态> TransferOutBillState
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable because it comes through the inbound detail and header joins, which are absent
        /// before any receipt.
        /// </summary>
        [LogicName("调入单单据状态"), DFPrompt("单据状态")]
        public NamedValue<NameValueTemplate.单据状态>? TransferInBillState
        {
            get;
            set;
        }
        /// <summary>
        /// This is read from the inbound header. With no receipt it is null.
        /// </summary>
        [LogicName("调入时间")]
        public DateTime? TransferInDate
        {
            get;
            set;
        }
        /// <summary>
        /// Receives the outbound header's TransferDate; DayOfTransferDate and MonthOfTransferDate
        /// are derived from the same column.
        /// </summary>
        [LogicName("调出时间")]
        public DateTime TransferDate
        {
            get;
            set;
        }
        /// <summary>
        /// Read directly from the outbound header's TransferApply_ID; no application table is
        /// joined.
        /// </summary>
        [LogicName("调拨申请单号")]
        public long? TransferApply_ID
        {
            get;
            set;
        }

        /// <summary>
        /// The ID of the Dept row joined from the outbound header's Dept_ID.
        /// </summary>
        [DFPrompt("申请部门"), LogicName("申请部门ID")]
        public long? Dept_ID
        {
            get;
            set;
        }

        [LogicName("申请部门")]
        public string Dept_Name
        {
            get;
            set;
        }
        /// <summary>
        /// CreateView selects no column by this name. Its attributes name Dept and its
        /// Organization_ID, reached by pairing this view's Dept_ID with Dept's ID.
        /// </summary>
        [ReferenceTo(typeof(Dept), "Organization_ID"), Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Receives Dept.Depth from the joined department.
        /// </summary>
        [LogicName("部门层级")]
        public int Dept_Depth
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Staff1.ID, the staff row matched by the outbound header's Staff_ID.
        /// </summary>
        [LogicName("申请人")]
        public long? Staff_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the Staff1 row, paired with Staff_ID above.
        /// </summary>
        [LogicName("经办人")]
        public string Staff_Name
        {
            get;
            set;
        }
        /// <summary>
        /// CreateView does not select this column. The attributes name Staff.Organization_ID,
        /// reached by pairing Staff_ID with Staff's ID.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Filled from the TransportType row matched by the outbound header's TransportType_ID.
        /// </summary>
        [LogicName("运输方式")]
        public long? TransportType_ID
        {
            get;
            set;
        }
        [LogicName("运输方式")]
        public string TransportType_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Receives Car.ID from the Car row joined on the outbound header's Car_ID.
        /// </summary>
        [DFPrompt("车辆名称"), LogicName("车辆ID")]
        public string Car_ID
        {
            get;
            set;
        }
        [LogicName("车辆名称")]
        public string Car_Name
        {
            get;
            set;
        }
        /// <summary>
        /// Filled from Staff2.ID, the staff row matched by the outbound header's Staff_ID2.
        /// </summary>
        [LogicName("调拨人")]
        public long? Staff_ID2
        {
            get;
            set;
        }
        [LogicName("调拨人")]
        public string Staff_Name2
        {
            get;
            set;
        }
        /// <summary>
        /// Cargo space recorded on the outbound detail.
        /// </summary>
        [LogicName("货位")]
        public string OutCargoSpace
        {
            get;
            set;
        }
        /// <summary>
        /// Cargo space recorded on the inbound detail; null without a receipt detail.
        /// </summary>
        [LogicName("货位")]
        public string InCargoSpace
        {
            get;
            set;
        }

        /// <summary>
        /// ID of the OutStore row matched by the outbound header's OutStore_ID.
        /// </summary>
        [DFPrompt("调出仓库"), LogicName("调出仓库ID")]
        public long? OutStore_ID
        {
            get;
            set;
        }

        [LogicName("调出仓库名称")]
        public string OutStore_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Receives OutStore.Organization_ID.
        /// </summary>
        [DFPrompt("出货仓库权限树"), LogicName("出货仓库权限树ID")]
        public long? OutStore_Organization_ID
        {
            get;
            set;
        }

        /// <summary>
        /// ID of the InStore row, which is matched through the outbound header, not through the
        /// inbound header.
        /// </summary>
        [DFPrompt("调入仓库"), LogicName("调入仓库ID")]
        public long? InStore_ID
        {
            get;
            set;
        }

        [LogicName("调入仓库名称")]
        public string InStore_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Receives InStore.Organization_ID.
        /// </summary>
        [DFPrompt("入货仓库权限树"), LogicName("入货仓库权限树ID")]
        public long? InStore_Organization_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Same value as ID: both come from Goods.ID.
        /// </summary>
        [DFPrompt("存货"), LogicName("存货ID")]
        public long? Goods_ID
        {
            get;
            set;
        }
        [LogicName("存货编号")]
        public string Goods_Code
        {
            get;
            set;
        }

        [LogicName("存货名称")]
        public string Goods_Name
        {
            get;
            set;
        }

        [LogicName("存货规格")]
        public string Goods_Type
        {
            get;
            set;
        }

        /// <summary>
        /// Taken from the outbound detail, not from the inbound detail.
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID
        {
            get;
            set;
        }

        [LogicName("批号")]
        public string BatchNo_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the outbound detail's BeginProduceTime.
        /// </summary>
        [LogicName("生产日期")]
        public DateTime BeginProduceTime
        {
            get;
            set;
        }

        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1
        {
            get;
            set;
        }

        /// <summary>
        /// Secondary-unit quantity from the outbound detail; InSecondaryUnit1Num is its inbound
        /// counterpart.
        /// </summary>
        [DFPrompt("调出辅数量"), LogicName("辅数量")]
        public Money<decimal>? OutSecondaryUnit1Num
        {
            get;
            set;
        }

        [LogicName("主单位")]
        public string Goods_MainUnit
        {
            get;
            set;
        }
        /// <summary>
        /// Outbound main-unit quantity. It is the minuend of Differ and a factor of
        /// StatisticUnitNum.
        /// </summary>
        [DFPrompt("调出数量"), LogicName("主单位数量")]
        public Money<decimal>? MainUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// Price and Money both come from the outbound detail.
        /// </summary>
        [LogicName("单价")]
        public Money<decimal>? Price
        {
            get;
            set;
        }

        [LogicName("金额")]
        public Money<金额>? Money
        {
            get;
            set;
        }

        /// <summary>
        /// Inbound header ID as stored on the inbound detail row.
        /// </summary>
        [LogicName("调入单ID")]
        public long? TransferIn_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Inbound main-unit quantity, taken from the inbound detail. Differ reads a null here as
        /// 0.
        /// </summary>
        [LogicName("调入数量")]
        public Money<decimal>? TransferInMainUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// Secondary-unit quantity recorded on the inbound detail.
        /// </summary>
        [DataForm.DFPrompt("调入辅数量"), LogicName("辅数量")]
        public Money<decimal>? InSecondaryUnit1Num
        {
            get;
            set;
        }
        /// <summary>
        /// Remark from the outbound header.
        /// </summary>
        [DataForm.DFPrompt("摘要"), DbColumn(Length = 300), LogicName("调出单摘要")]
        public string RemarkOut
        {
            get;
            set;
        }
        /// <summary>
        /// Remark from the inbound header; null without a receipt.
        /// </summary>
        [DbColumn(Length = 300), LogicName("调入单摘要"), DFPrompt("摘要")]
        public string RemarkIn
        {
            get;
            set;
        }
        /// <summary>
        /// Outbound minus inbound main quantity, with each null side read as 0.
        /// </summary>
        [LogicName("差异数量")]
        public Money<decimal>? Differ
        {
            get;
            set;
        }

        /// <summary>
        /// Statistic unit text from Goods; StatisticUnitNum is expressed in this unit.
        /// </summary>
        [LogicName("统计单位")]
        public string StatisticUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Goods.StatisticUnitRatio times the outbound MainUnitNum.
        /// </summary>
        [LogicName("统计单位数量")]
        public Money<decimal>? StatisticUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// This is built from the outbound date as yyyy-mm-dd text.
        /// </summary>
        [DFPrompt("每日"), LogicName("调出日期的日期")]
        public string DayOfTransferDate
        {
            get;
            set;
        }

        /// <summary>
        /// This is built from the outbound date as yyyy-mm text.
        /// </summary>
        [DataForm.DFPrompt("每月"), LogicName("调出日期的月份")]
        public string MonthOfTransferDate
        {
            get;
            set;
        }
        /// <summary>
        /// The detail-level remark, from TransferOut_Detail.Remark.
        /// </summary>
        [LogicName("备注")]
        public string Remark
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Goods.Catalog34_ID, the same row that supplies Catalog_Name and the
        /// Catalog_TreeDeep columns.
        /// </summary>
        [DFPrompt("产品线"), LogicName("产品线ID")]
        public long? Catalog_ID
        {
            get;
            set;
        }

        [DataForm.DFPrompt("产品线"), LogicName("产品线名称")]
        public string Catalog_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Goods.Catalog33_ID.
        /// </summary>
        [DFPrompt("存货品牌"), LogicName("存货品牌ID")]
        public long? Catalog33_ID
        {
            get;
            set;
        }

        [DataForm.DFPrompt("存货品牌"), LogicName("存货品牌名称")]
        public string Catalog33_Name
        {
            get;
            set;
        }
        /// <summary>
        /// ID of the goodsClass row joined on Goods.GoodsClass_ID.
        /// </summary>
        [DFPrompt("存货分类"), LogicName("存货分类ID")]
        public long? GoodsClass_ID
        {
            get;
            set;
        }

        [DataForm.DFPrompt("存货分类"), LogicName("存货分类")]
        public string GoodsClass_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the outbound header's BusinessProperty.
        /// </summary>
        [LogicName("调拨业务属性")]
        public NamedValue<NameValueTemplate.业务属性>? BusinessProperty
        {
            get;
            set;
        }

        /// <summary>
        /// Receives InStore.AccountingUnit_ID; the name property below resolves it.
        /// </summary>
        [LogicName("会计单位")]
        public long? InStore_AccountingUnit_ID
        {
            get;
            set;
        }


        /// <summary>
        /// CreateView does not select this column. The attributes pair InStore_AccountingUnit_ID
        /// with AccountingUnit's ID and read that row's Name.
        /// </summary>
        [Join("InStore_AccountingUnit_ID", "ID"), LogicName("会计单位"), DataForm.DFPrompt("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name")]
        public string InStore_AccountingUnit_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Receives OutStore.AccountingUnit_ID.
        /// </summary>
        [LogicName("会计单位")]
        public long? OutStore_AccountingUnit_ID
        {
            get;
            set;
        }

        /// <summary>
        /// Resolved like InStore_AccountingUnit_Name, but from OutStore_AccountingUnit_ID.
        /// </summary>
        [Join("OutStore_AccountingUnit_ID", "ID"), LogicName("会计单位"), DataForm.DFPrompt("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name")]
        public string OutStore_AccountingUnit_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Dept_TreeDeep1ID to Dept_TreeDeep8ID repeat the department's ancestor IDs; each is the
        /// key its Dept_TreeDeepNName was looked up by.
        /// </summary>
        public long? Dept_TreeDeep1ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep2ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep3ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep4ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep5ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep6ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep7ID
        {
            get;
            set;
        }
        public long? Dept_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// Dept_TreeDeepNName is the Name of the DeptN row, the department ancestor at depth N, or
        /// null where the department does not reach that depth.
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
        /// GoodsClass_TreeDeepNID copies the goods class's own ancestor IDs at depths 1 to 8.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep2ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep3ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep4ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep5ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep6ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep7ID
        {
            get;
            set;
        }
        public long? GoodsClass_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// GoodsClass_TreeDeepNName is the Name of the GoodsClassN row joined on the matching
        /// TreeDeepNID.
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
        /// Catalog_TreeDeepNID copies the ancestor IDs of the catalog reached through Catalog34_ID.
        /// </summary>
        public long? Catalog_TreeDeep1ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep2ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep3ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep4ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep5ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep6ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep7ID
        {
            get;
            set;
        }
        public long? Catalog_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// Catalog_TreeDeepNName comes from Catalog341 to Catalog348, so each holds the name of the
        /// matching depth-N ancestor.
        /// </summary>
        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep1Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep2Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep3Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep4Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep5Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep6Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep7Name { get; set; }

        [DataForm.DFPrompt("产品线")]
        public string Catalog_TreeDeep8Name { get; set; }


        /// <summary>
        /// Catalog33_TreeDeepNID copies the ancestor IDs of the Catalog33 row.
        /// </summary>
        public long? Catalog33_TreeDeep1ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep2ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep3ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep4ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep5ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep6ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep7ID
        {
            get;
            set;
        }
        public long? Catalog33_TreeDeep8ID
        {
            get;
            set;
        }
        /// <summary>
        /// Catalog33_TreeDeepNName comes from Catalog331 to Catalog338 and is null above the
        /// catalog's depth.
        /// </summary>
        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }

        [DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }
    }
}
