/*
 * Defines a read-only analysis view of goods acceptance differences. CreateView builds a query
 * that starts from the difference detail rows and inner-joins each one to its difference header
 * and to its sale outbound record. It then selects a set of header, outbound and detail columns.
 * The class's properties take those selected columns by name. Further properties are declared
 * through Join and ReferenceTo attributes, keyed on selected IDs such as Buyer_ID, Dept_ID,
 * Goods_ID, SaleOutStore_ID and SaleOutStore_Detail_ID. The GoodsClass_* properties are keyed on
 * GoodsClass_ID, which is itself a Goods reference rather than a selected column.
 */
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

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 验收单分析视图
    /// </summary>
    [LogicName("验收单分析视图")]
    [DFClass]
    [MapToView]
    public class GoodsDifference_View:ICreateView
    {
       #region DMO
        /// <summary>
        /// DMO
        /// </summary>
         public ISqlDom CreateView()
       {
          // Three aliases name the tables the query touches. Each join condition and select column
          // below refers to one of these alias objects, so any column added later must reuse one
          // of them to say which table it comes from.
          var objGoodsDifference = new JoinAlias("GoodsDifference", typeof(GoodsDifference));                                                                                                                                                                                                 
          // The detail alias, labelled Detail, becomes the root of the query in the DQueryDom
          // constructor below. That is why the view yields one row per detail line rather than one
          // row per header.
          var objGoodsDifference_SaleOutStore = new JoinAlias("Detail", typeof(GoodsDifference_SaleOutStore));                                                                                                                                                                               
          var objSaleOutStore = new JoinAlias("SaleOutStore", typeof(SaleOutStore));                                                                                                                                                                                                           

          // Because the query is rooted on the detail table, a header with three detail lines
          // produces three rows that all carry the same header ID value. Anything that counts or
          // totals by ID will see that header three times.
          var queryDom = new DQueryDom(objGoodsDifference_SaleOutStore);
          // JoinType.Join is an inner join on the detail's GoodsDifference_ID. A detail row whose
          // GoodsDifference_ID matches no header is left out of the view; it does not appear with
          // empty header columns.
          queryDom.From.AddJoin(JoinType.Join, new DQDmoSource(objGoodsDifference), DQCondition.EQ(objGoodsDifference_SaleOutStore, "GoodsDifference_ID", objGoodsDifference, "ID"));
          // Second inner join, keyed on the detail's SaleOutStore_ID. A detail line without a
          // matching outbound record is also left out, so every row has a SaleOutStore match. An
          // outer join here would let nulls reach columns whose properties, such as Dept_ID, are
          // not nullable.
          queryDom.From.AddJoin(JoinType.Join, new DQDmoSource(objSaleOutStore), DQCondition.EQ(objGoodsDifference_SaleOutStore, "SaleOutStore_ID", objSaleOutStore, "ID"));
          // Header columns come first. ID is the header's key, not the detail row's key, so it
          // does not identify a result row on its own.
          queryDom.Columns.Add(DQSelectColumn.Field("ID", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("HeadOffice_ID", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("Tax_ID", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("Dept_ID", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("Staff_ID", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("RecordTime", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("Remark", objGoodsDifference));
          // BillState is selected as a raw column and lands on the BillState property, which is
          // typed as a NamedValue over the 单据状态 template.
          queryDom.Columns.Add(DQSelectColumn.Field("BillState", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("CheckUser_ID", objGoodsDifference));
          queryDom.Columns.Add(DQSelectColumn.Field("CreateUser_ID", objGoodsDifference));
          // Outbound-record columns: customer, vehicle, warehouse and Staff_ID2 are selected
          // directly. Most other SaleOutStore fields on the class are declared through Join on
          // SaleOutStore_ID instead, and Staff_ID2 carries such Join attributes as well.
          queryDom.Columns.Add(DQSelectColumn.Field("Buyer_ID", objSaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Car_ID", objSaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Store_ID", objSaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Staff_ID2", objSaleOutStore));
          // Detail-row columns follow. SaleOutStore_ID and SaleOutStore_Detail_ID are the keys
          // that the SaleOutStore and SaleOutStore_Detail reference properties further down join
          // on. Goods_ID is the key for every Goods reference.
          queryDom.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("SaleOutStore_Detail_ID", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Goods_ID", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("GoodsMainUnitNum", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("GoodsPrice", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("GoodsMoney", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("DifferenceMoney", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("GoodsTime", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("CheckPrice", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("CheckMoney", objGoodsDifference_SaleOutStore));
          // Num1, Num2, Price1 and Price2 are plain detail columns. Nothing in this query derives
          // them from other fields.
          queryDom.Columns.Add(DQSelectColumn.Field("Num1", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Num2", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Price1", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Price2", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Remark1", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Remark2", objGoodsDifference_SaleOutStore));
          queryDom.Columns.Add(DQSelectColumn.Field("Remark3", objGoodsDifference_SaleOutStore));
          // Only this column is added with a third argument, the string IsChecked, which is equal
          // to the name of the property that receives it.
          queryDom.Columns.Add(DQSelectColumn.Field("IsChecked", objGoodsDifference_SaleOutStore,"IsChecked"));
          // Build turns the DQuery into an SQL DOM for the Dmo provider and the SQL Server 2000
          // DBMS type. The as cast yields null instead of throwing if Build returns some other
          // ISqlDom type, and that null is then what CreateView returns.
          var ReturnReceiptView_View = queryDom.Build(DbProviderType.Dmo,DbmsType.MSSqlServer2000) as SelectDom;                                                           

          return ReturnReceiptView_View;
       }
        #endregion

        #region 属性
      /// <summary>
      /// ID is the acceptance header key taken from the GoodsDifference alias. It repeats on each
      /// detail row of one header.
      /// </summary>
      [LogicName("验收单号")]
      public long? ID { get; set; }
      /// <summary>
      /// CheckUser_ID and CreateUser_ID are the keys for the CheckUser_Name and CreateUser_Name
      /// references to WpfUser further down.
      /// </summary>
      [DFPrompt("审核人")]
      [LogicName("审核人ID")]
      public long? CheckUser_ID { get; set; }
      [DFPrompt("创建人")]
      [LogicName("创建人ID")]
      public long? CreateUser_ID { get; set; }
      [LogicName("单据状态")]
      public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }
      /// <summary>
      /// Dept_ID is declared as a non-nullable long, unlike most IDs here. It is the key for
      /// Dept_Depth, Dept_Name and the eight Dept_TreeDeep columns.
      /// </summary>
      [LogicName("部门ID")]
      [DFPrompt("部门")]
      public long Dept_ID { get; set; }
      [LogicName("经办人ID")]
      [DFPrompt("经办人")]
      public long? Staff_ID { get; set; }
      /// <summary>
      /// Buyer_ID comes from the outbound record, not the header. It is the key for every Buyer
      /// reference below, including the customer class and zone tree columns.
      /// </summary>
      [LogicName("购货客户")]
      public long? Buyer_ID { get; set; }
      /// <summary>
      /// HeadOffice_ID and Tax_ID come from the header and are the keys for the HeadOffice and Tax
      /// references.
      /// </summary>
      [LogicName("往来客户")]
      public long? HeadOffice_ID { get; set; }
      [LogicName("客户全称")]
      public long? Tax_ID { get; set; }
      [LogicName("仓库")]
      public long? Store_ID { get; set; }
      [LogicName("运输车辆")]
      public long? Car_ID { get; set; }
      [LogicName("制单日期")]
      public DateTime? RecordTime { get; set; }
      /// <summary>
      /// Key for the SaleOutStore references: LoadTime, Staff_ID2, Staff_Name2, Staff_ID4,
      /// Staff_Name4, Order_ID and DriverTel.
      /// </summary>
      [LogicName("出库单号")]
      public long? SaleOutStore_ID { get; set; }
      /// <summary>
      /// Key for the outbound detail references such as MainUnitNum, Price and Money. Through them
      /// each row carries the outbound figures next to the received GoodsMainUnitNum, GoodsPrice
      /// and GoodsMoney.
      /// </summary>
      [LogicName("出库单明细号")]
      public long? SaleOutStore_Detail_ID { get; set; }
      /// <summary>
      /// Goods_ID is non-nullable. It is the key for every Goods reference, including the Catalog33
      /// and Catalog34 columns and GoodsClass_ID.
      /// </summary>
      [LogicName("存货")]
      public long Goods_ID { get; set; }
      /// <summary>
      /// Quantities and prices use Money&lt;decimal&gt;, while amounts such as GoodsMoney use
      /// Money&lt;金额&gt;. The type argument is the only difference between them that this class
      /// shows.
      /// </summary>
      [LogicName("收货数量")]
      public Money<decimal>? GoodsMainUnitNum { get; set; }
      [LogicName("收货单价")]
      public Money<decimal>? GoodsPrice { get; set; }
      [LogicName("收货金额")]
      public Money<金额>? GoodsMoney { get; set; }
      [LogicName("差异金额")]
      public Money<金额>? DifferenceMoney { get; set; }
      [LogicName("收货日期")]
      public DateTime? GoodsTime { get; set; }
      [LogicName("内部结算单价")]
      public Money<decimal>? CheckPrice { get; set; }
      [LogicName("内部结算金额")]
      public Money<金额>? CheckMoney { get; set; }
      /// <summary>
      /// This label and the labels of Num2, Price1, Price2 and Remark1 to Remark3 are written as
      /// ${...} templates rather than literal text. Some Buyer labels further down are written the
      /// same way.
      /// </summary>
      [LogicName("${数量减项1}")]
      public Money<decimal>? Num1 { get; set; }
      [LogicName("${数量减项2}")]
      public Money<decimal>? Num2 { get; set; }
      [LogicName("${价格减项1}")]
      public Money<decimal>? Price1 { get; set; }
      [LogicName("${价格减项2}")]
      public Money<decimal>? Price2 { get; set; }
      [LogicName("${说明1}")]
      public string Remark1 { get; set; }
      [LogicName("${说明2}")]
      public string Remark2 { get; set; }
      [LogicName("${说明3}")]
      public string Remark3 { get; set; }
      /// <summary>
      /// IsChecked is a non-nullable bool. It matches the column that CreateView adds with an
      /// explicit IsChecked name.
      /// </summary>
      [LogicName("验收完毕")]
      public bool IsChecked { get; set; }
      /// <summary>
      /// Remark comes from the header alias, while Remark1 to Remark3 come from the detail row.
      /// </summary>
      [LogicName("摘要")]
      public string Remark { get; set; }
      /// <summary>
      /// From here on, properties are not in the query's column list. Each one names a key property
      /// through Join and a source type and field through ReferenceTo.
      /// </summary>
      [LogicName("审核人")]
      [ReferenceTo(typeof(WpfUser),"Name")]
      [Join("CheckUser_ID", "ID")]
      public string CheckUser_Name { get; set; }
      [LogicName("创建人")]
      [ReferenceTo(typeof(WpfUser), "Name")]
      [Join("CreateUser_ID", "ID")]
      public string CreateUser_Name { get; set; }
      [LogicName("往来客户名称")]
      [Join("HeadOffice_ID", "ID")]
      [ReferenceTo(typeof(HeadOffice), "Name")]
      public string HeadOffice_Name { get; set; }
      /// <summary>
      /// A second value read through the same HeadOffice_ID key, this time the Organization_ID
      /// field. It has no LogicName.
      /// </summary>
      [Join("HeadOffice_ID", "ID")]
      [ReferenceTo(typeof(HeadOffice), "Organization_ID")]
      public long? HeadOffice_Organization_ID { get; set; }
      [LogicName("客户全称")]
      [Join("Tax_ID", "ID")]
      [ReferenceTo(typeof(Tax), "Name")]
      public string Tax_Name { get; set; }
      [LogicName("经办人")]
      [Join("Staff_ID", "ID")]
      [ReferenceTo(typeof(Staff), "Name")]
      public string Staff_Name { get; set; }
      [LogicName("运输车辆")]
      [Join("Car_ID", "ID")]
      [ReferenceTo(typeof(Car), "Name")]
      public string Car_Name { get; set; }
      [LogicName("仓库")]
      [Join("Store_ID", "ID")]
      [ReferenceTo(typeof(Store), "Name")]
      public string Store_Name { get; set; }                                                                                                            // 通过Join产生、同步在更新后获创建前获取，仓库Name
      /// <summary>
      /// Dept_Depth is a non-nullable int read from Dept through Dept_ID.
      /// </summary>
      [LogicName("部门深度")]
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "Depth")]
      public int Dept_Depth { get; set; }
      [LogicName("部门名称")]
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "Name")]
      [DFPrompt("部门")]
      public string Dept_Name { get; set; }
      /// <summary>
      /// Eight fixed columns, TreeDeep1ID to TreeDeep8ID, are copied from Dept. The same
      /// eight-column pattern repeats for customer class, zone, Catalog33, Catalog34 and
      /// GoodsClass, so a ninth level would need a new property in each group.
      /// </summary>
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep1ID")]
      public long? Dept_TreeDeep1ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep2ID")]
      public long? Dept_TreeDeep2ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep3ID")]
      public long? Dept_TreeDeep3ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep4ID")]
      public long? Dept_TreeDeep4ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep5ID")]
      public long? Dept_TreeDeep5ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep6ID")]
      public long? Dept_TreeDeep6ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep7ID")]
      public long? Dept_TreeDeep7ID { get; set; }
      [Join("Dept_ID", "ID")]
      [ReferenceTo(typeof(Dept), "TreeDeep8ID")]
      public long? Dept_TreeDeep8ID { get; set; }
      [LogicName("购货客户")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Name")]
      public string Buyer_Name { get; set; }
      [LogicName("${购货客户}编号")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Code")]
      public string Buyer_Code { get; set; }
      /// <summary>
      /// Staff_ID3 reads Buyer's Staff_ID field through Buyer_ID. It is separate from the header's
      /// Staff_ID and the outbound Staff_ID2.
      /// </summary>
      [LogicName("销售人员ID")]
      [DFPrompt("销售人员")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Staff_ID")]
      public long? Staff_ID3 { get; set; }

      /// <summary>
      /// Staff_Name3 reads Buyer's Staff_Name through the same Buyer_ID key and pairs with
      /// Staff_ID3.
      /// </summary>
      [LogicName("销售人员ID")]
      [DFPrompt("销售人员")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Staff_Name")]
      public string Staff_Name3 { get; set; }

      [LogicName("${购货客户}所属机构")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Organization_ID")]
      public long? Buyer_Organization_ID { get; set; }
      [DFPrompt("客户分类")]
      [Join("Buyer_ID", "ID")]
      [LogicName("客户分类ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_ID")]
      public long? Buyer_BuyerClass_ID { get; set; }
      [DFPrompt("客户分类")]
      [LogicName("客户分类名称")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_Name")]
      public string Buyer_BuyerClass_Name { get; set; }
      [LogicName("${购货客户}联系人")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "LinkManName")]
      public string Buyer_LinkManName { get; set; }
      [LogicName("${购货客户}地址")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Address")]
      public string Buyer_Address { get; set; }
      [LogicName("${购货客户}电话")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Tel")]
      public string Buyer_Tel { get; set; }
      /// <summary>
      /// Zone_ID and Zone_Name are read from the Buyer record through Buyer_ID, not through a Zone
      /// join of their own.
      /// </summary>
      [LogicName("地区ID")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_ID")]
      [DFPrompt("地区")]
      public long? Zone_ID { get; set; }
      [LogicName("销售地区")]
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_Name")]
      public string Zone_Name { get; set; }               // 通过Join产生、同步在更新后获创建前获取，地区名称
      /// <summary>
      /// The BuyerClass and Zone tree columns below are read as fields of Buyer. All of them are
      /// keyed on Buyer_ID, with no separate join to a class or zone type.
      /// </summary>
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep1ID")]
      public long? BuyerClass_TreeDeep1ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep2ID")]
      public long? BuyerClass_TreeDeep2ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep3ID")]
      public long? BuyerClass_TreeDeep3ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep4ID")]
      public long? BuyerClass_TreeDeep4ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep5ID")]
      public long? BuyerClass_TreeDeep5ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep6ID")]
      public long? BuyerClass_TreeDeep6ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep7ID")]
      public long? BuyerClass_TreeDeep7ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep8ID")]
      public long? BuyerClass_TreeDeep8ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep1ID")]
      public long? Zone_TreeDeep1ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep2ID")]
      public long? Zone_TreeDeep2ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep3ID")]
      public long? Zone_TreeDeep3ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep4ID")]
      public long? Zone_TreeDeep4ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep5ID")]
      public long? Zone_TreeDeep5ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep6ID")]
      public long? Zone_TreeDeep6ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep7ID")]
      public long? Zone_TreeDeep7ID { get; set; }
      [Join("Buyer_ID", "ID")]
      [ReferenceTo(typeof(Buyer), "Zone_TreeDeep8ID")]
      public long? Zone_TreeDeep8ID { get; set; }
      /// <summary>
      /// LoadTime is a non-nullable DateTime, unlike RecordTime and GoodsTime. It is read from the
      /// outbound record through SaleOutStore_ID.
      /// </summary>
      [LogicName("发货时间")]
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "LoadTime")]
      public DateTime LoadTime { get; set; }                                                                                                              // 通过Join产生、同步在更新后获创建前获取，送货时间
      /// <summary>
      /// Staff_ID2 is selected directly in CreateView and is also declared here as a SaleOutStore
      /// reference through SaleOutStore_ID.
      /// </summary>
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "Staff_ID2")]
      [LogicName("送货人员")]
      public long? Staff_ID2 { get; set; }                                                                                                                // 通过Join产生、同步在更新后获创建前获取，送货人员员工档案Id
      [LogicName("送货人员")]
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "Staff_Name2")]
      public string Staff_Name2 { get; set; }                                                                                                             // 通过Join产生、同步在更新后获创建前获取，送货人员
      /// <summary>
      /// Staff_ID4 and Staff_Name4 read SaleOutStore's Staff_ID3 and Staff_Name3 fields. The
      /// suffixes on this class differ from the source field names, and Staff_ID3 on this class
      /// holds the Buyer value instead.
      /// </summary>
      [LogicName("司机")]
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "Staff_ID3")]
      public long? Staff_ID4 { get; set; }                                                                                                                // 通过Join产生、同步在更新后获创建前获取，司机员工档案Id
      [LogicName("司机")]
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "Staff_Name3")]
      public string Staff_Name4 { get; set; }                                                                                                             // 通过Join产生、同步在更新后获创建前获取，司机
      [LogicName("订单号")]
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "Order_ID")]
      public long? Order_ID { get; set; }                                                                                                                 // 通过Join产生、同步在更新后获创建前获取，订单Id
      [LogicName("车辆电话")]
      [Join("SaleOutStore_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore), "DriverTel")]
      public string DriverTel { get; set; }                                                                                                               // 通过Join产生、同步在更新后获创建前获取，司机电话
      /// <summary>
      /// These outbound detail figures are all keyed on SaleOutStore_Detail_ID. They sit beside the
      /// received GoodsMainUnitNum, GoodsPrice and GoodsMoney of the same row.
      /// </summary>
      [LogicName("出库数量")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "MainUnitNum")]
      public Money<decimal>? MainUnitNum { get; set; }                                                                                                          // 通过Join产生、同步在更新后获创建前获取，主计量单位换算数量
      [LogicName("出库单价")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "Price")]
      public Money<decimal>? Price { get; set; }                                                                                                                // 通过Join产生、同步在更新后获创建前获取，单价
      [LogicName("出库金额")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "Money")]
      public Money<金额>? Money { get; set; }                                                                                                                  // 通过Join产生、同步在更新后获创建前获取，金额
      [LogicName("已转数量")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "AlreadyCovNum")]
      public Money<decimal>? AlreadyCovNum { get; set; }                                                                                                        // 通过Join产生、同步在更新后获创建前获取，已转数量
      [LogicName("已转金额")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "AlreadyCovMoney")]
      public Money<金额>? AlreadyCovMoney { get; set; }                                                                                                         // 通过Join产生、同步在更新后获创建前获取，已转金额
      [LogicName("销售报价")]
      [DFPrompt("销售净价")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "SaleOfferPrice")]
      public Money<decimal>? SaleOfferPrice { get; set; }                                                                                                       // 通过Join产生、同步在更新后获创建前获取，销售报价
      [LogicName("运费单价")]
      [DFPrompt("价内费用")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "ShareExpense")]
      public Money<decimal>? ShareExpense { get; set; }                                                                                                         // 通过Join产生、同步在更新后获创建前获取，运费单价
      /// <summary>
      /// BasePrice_ID and PriceBill_ID are IDs only. No name for either is pulled into this view.
      /// </summary>
      [LogicName("底价单号ID")]
      [DFPrompt("底价单号")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "BasePrice_ID")]
      public long? BasePrice_ID { get; set; }                                                                                                                   // 通过Join产生、同步在更新后获创建前获取，基价单Id
      [LogicName("价格单ID")]
      [DFPrompt("促销单号")]
      [Join("SaleOutStore_Detail_ID", "ID")]
      [ReferenceTo(typeof(SaleOutStore_Detail), "PriceBill_ID")]
      public long? PriceBill_ID { get; set; }                                                                                                                   // 通过Join产生、同步在更新后获创建前获取，促销价Id
      [LogicName("存货名称")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Name")]
      public string Goods_Name { get; set; }                                                                                                           // 通过Join产生、同步在更新后获创建前获取，存货Name
      [LogicName("存货规格")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Type")]
      public string Goods_Type { get; set; }                                                                                                            // 通过Join产生、同步在更新后获创建前获取，存货Type
      /// <summary>
      /// GoodsClass_ID is read from Goods. It is then itself the key for the GoodsClass_*
      /// properties at the end of the class.
      /// </summary>
      [LogicName("存货分类ID")]
      [DFPrompt("存货分类")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "GoodsClass_ID")]
      public long? GoodsClass_ID { get; set; }
      [LogicName("存货分类名称")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "GoodsClass_Name")]
      public string GoodsClass_Name { get; set; }                                                                                                             // 通过Join产生、同步在更新后获创建前获取，存货分类Name
      [LogicName("存货品牌ID")]
      [DFPrompt("存货品牌")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_ID")]
      public long? Catalog33_ID { get; set; }
      [LogicName("存货品牌名称")]
      [DFPrompt("存货品牌")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_Name")]
      public string Catalog33_Name { get; set; }                                                                                                    // 通过Join产生、同步在更新后获创建前获取，品牌Name
      /// <summary>
      /// Catalog33 parent and tree columns are read from Goods as fields of their own, keyed on
      /// Goods_ID.
      /// </summary>
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_ParentID")]
      public long? Catalog33_ParentID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep1ID")]
      public long? Catalog33_TreeDeep1ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep2ID")]
      public long? Catalog33_TreeDeep2ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep3ID")]
      public long? Catalog33_TreeDeep3ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep4ID")]
      public long? Catalog33_TreeDeep4ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep5ID")]
      public long? Catalog33_TreeDeep5ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep6ID")]
      public long? Catalog33_TreeDeep6ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep7ID")]
      public long? Catalog33_TreeDeep7ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog33_TreeDeep8ID")]
      public long? Catalog33_TreeDeep8ID { get; set; }
      [LogicName("产品线ID")]
      [DFPrompt("产品线")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_ID")]
      public long? Catalog34_ID { get; set; }                                                                                                             // 通过Join产生、同步在更新后获创建前获取，产品线Id
      [LogicName("产品线名称")]
      [DFPrompt("产品线")]
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_Name")]
      public string Catalog34_Name { get; set; }                                                                                                    // 通过Join产生、同步在更新后获创建前获取，产品线Name
      /// <summary>
      /// The Catalog34 parent and tree columns follow the same pattern as Catalog33: they are read
      /// from Goods through Goods_ID.
      /// </summary>
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_ParentID")]
      public long? Catalog34_ParentID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep1ID")]
      public long? Catalog34_TreeDeep1ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep2ID")]
      public long? Catalog34_TreeDeep2ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep3ID")]
      public long? Catalog34_TreeDeep3ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep4ID")]
      public long? Catalog34_TreeDeep4ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep5ID")]
      public long? Catalog34_TreeDeep5ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep6ID")]
      public long? Catalog34_TreeDeep6ID { get; set; }

      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep7ID")]
      public long? Catalog34_TreeDeep7ID { get; set; }
      [Join("Goods_ID", "ID")]
      [ReferenceTo(typeof(Goods), "Catalog34_TreeDeep8ID")]
      public long? Catalog34_TreeDeep8ID { get; set; }

      /// <summary>
      /// These join on GoodsClass_ID, which is itself a Goods reference, so they reach GoodsClass
      /// in a second step from Goods_ID. For example, a row with Goods_ID 10 takes GoodsClass_ID
      /// from Goods 10, say 4, and GoodsClass_ParentID is then read from GoodsClass 4.
      /// </summary>
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "ParentID")]
      public long? GoodsClass_ParentID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep1ID")]
      public long? GoodsClass_TreeDeep1ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep2ID")]
      public long? GoodsClass_TreeDeep2ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep3ID")]
      public long? GoodsClass_TreeDeep3ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep4ID")]
      public long? GoodsClass_TreeDeep4ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep5ID")]
      public long? GoodsClass_TreeDeep5ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep6ID")]
      public long? GoodsClass_TreeDeep6ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep7ID")]
      public long? GoodsClass_TreeDeep7ID { get; set; }
      [Join("GoodsClass_ID", "ID")]
      [ReferenceTo(typeof(GoodsClass), "TreeDeep8ID")]
      public long? GoodsClass_TreeDeep8ID { get; set; }
       #endregion

  }
}
