/*
 * Builds a flat reporting view of order applications, with one row for each order header and
 * detail-line pair. CreateView starts from OrderApply and left-joins its detail lines, goods,
 * goods class, buyer, buyer zone and buyer class. It turns that query into an MSSQL select and
 * adds aliased columns whose names match the properties below. Properties that carry ReferenceTo
 * and Join attributes are not selected in CreateView. They name a column on a referenced type and
 * the local ID column to join on, so Buyer_Name is declared through Buyer_ID.
 */
#region  v
using System;
using System.Linq;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils.Data;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using Forks.Utils;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.Sale;
using FendaVan.WPFFrameworks.NameValueTemplate;
using DataForm = Forks.EnterpriseServices.DataForm;
using DomainObjects2 = Forks.EnterpriseServices.DomainObjects2;
#endregion

namespace FendaVan.Sale.BO.Views {
    /// <summary>
    /// 订单申请_视图视图
    /// </summary>
    [LogicName("订单申请_视图"), MapToView, DataForm.DFClass]
    public class OrderApply_View: ICreateView {
        /// <summary>
        /// Builds the view in three steps: set the root alias, add the joins, then build the select
        /// and append the column list. Because every join is a LEFT JOIN, an application with three
        /// detail lines gives three rows that repeat the header columns. An application with no
        /// detail lines still gives one row, with null detail, goods and goods-class fields.
        /// </summary>
        public ISqlDom CreateView() {
            // The alias strings given here are the table names used later in the column
            // expressions, such as "OrderApply.ID". Renaming an alias means editing every
            // expression that uses it.
            var OrderApplyJS = new JoinAlias("OrderApply", typeof(OrderApply));
            var OrderApply_DetailJS = new JoinAlias("OrderApply_Detail", typeof(OrderApply_Detail));
            var GoodsJS = new JoinAlias("Goods", typeof(Goods));
            var GoodsClassJS = new JoinAlias("GoodsClass", typeof(GoodsClass));
            var BuyerJS = new JoinAlias("Buyer", typeof(Buyer));
            var ZoneJS = new JoinAlias("Zone", typeof(Zone));
            var BuyerClassJS = new JoinAlias("BuyerClass", typeof(BuyerClass));
            DQueryDom dqd = new DQueryDom(OrderApplyJS);
            // Detail lines are matched on OrderApply_ID, and this join is what multiplies header
            // rows by the number of lines.
            dqd.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(OrderApply_DetailJS), DQCondition.EQ(OrderApplyJS, "ID", OrderApply_DetailJS, "OrderApply_ID"));
            // Goods is reached from the detail row and not from the header. When an application
            // has no detail row, Goods_ID is null, so Goods and the later GoodsClass join find
            // nothing either.
            dqd.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(GoodsJS), DQCondition.EQ(OrderApply_DetailJS, "Goods_ID", GoodsJS, "ID"));
            // GoodsClass hangs off Goods, so this join has to come after the Goods join that
            // brings in the GoodsJS alias.
            dqd.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(GoodsClassJS), DQCondition.EQ(GoodsJS, "GoodsClass_ID", GoodsClassJS, "ID"));
            // Buyer is joined from the header's Buyer_ID, so buyer data is the same on every
            // detail row of one application.
            dqd.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerJS), DQCondition.EQ(OrderApplyJS, "Buyer_ID", BuyerJS, "ID"));
            // Zone and BuyerClass both come from the Buyer row. A null Buyer_ID leaves both of
            // them null.
            dqd.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(ZoneJS), DQCondition.EQ(BuyerJS, "Zone_ID", ZoneJS, "ID"));
            dqd.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(BuyerClassJS), DQCondition.EQ(BuyerJS, "BuyerClass_ID", BuyerClassJS, "ID"));

            // The result of Build is cast straight to SelectDom, so if Build returns any other
            // ISqlDom type the cast throws InvalidCastException. The select targets the RD
            // provider type and MSSQL.
            var sd = (SelectDom)dqd.Build(DbProviderType.RD, DbmsType.MSSQL);

            // Each second argument is the output column alias, and it matches a property name
            // below; a typo here leaves the matching property unfilled by this column.
            sd.Columns.AddExpression("OrderApply.ID", "ID");
            sd.Columns.AddExpression("OrderApply.BillState", "BillState");
            sd.Columns.AddExpression("OrderApply.Buyer_ID", "Buyer_ID");
            sd.Columns.AddExpression("OrderApply.HeadOffice_ID", "HeadOffice_ID");
            sd.Columns.AddExpression("OrderApply.AccountingUnit_ID", "AccountingUnit_ID");
            sd.Columns.AddExpression("OrderApply.OrderTime", "OrderTime");
            sd.Columns.AddExpression("OrderApply.LoadTime", "LoadTime");
            sd.Columns.AddExpression("OrderApply.ArriveTime", "ArriveTime");
            sd.Columns.AddExpression("OrderApply.Dept_ID", "Dept_ID");
            sd.Columns.AddExpression("OrderApply.Staff_ID", "Staff_ID");
            sd.Columns.AddExpression("OrderApply.Definitely", "Definitely");
            sd.Columns.AddExpression("OrderApply.CreateUser_ID", "CreateUser_ID");
            sd.Columns.AddExpression("OrderApply.CheckUser_ID", "CheckUser_ID");
            sd.Columns.AddExpression("OrderApply.TransportType_ID", "TransportType_ID");
            sd.Columns.AddExpression("OrderApply.ProductionUnit_ID", "ProductionUnit_ID");
            sd.Columns.AddExpression("OrderApply.Store_ID", "Store_ID");
            sd.Columns.AddExpression("OrderApply.TakeGoods_Type", "TakeGoods_Type");
            sd.Columns.AddExpression("OrderApply.DeliverAddress", "DeliverAddress");
            // The header remark is exposed as Summary. The detail remark, added at the end of the
            // list, is exposed as Remark, so the two remark columns do not collide.
            sd.Columns.AddExpression("OrderApply.Remark", "Summary");
            // This ID is read from the joined BuyerClass row and not from Buyer.BuyerClass_ID. It
            // is null when no BuyerClass row matches, even if the buyer holds a value.
            sd.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            sd.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            // As with BuyerClass, this is Zone.ID from the joined table, so it is null when the
            // buyer's Zone_ID matches no zone.
            sd.Columns.AddExpression("Zone.ID", "Zone_ID");
            sd.Columns.AddExpression("Zone.Name", "Zone_Name");
            sd.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            sd.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // Goods_ID is read from the detail line, so it keeps its value even when no Goods row
            // matches, while Goods_Name and Goods_Type are null.
            sd.Columns.AddExpression("OrderApply_Detail.Goods_ID", "Goods_ID");
            sd.Columns.AddExpression("Goods.Name", "Goods_Name");
            // The goods column Type is surfaced as Goods_Type, so callers do not confuse it with
            // other type fields.
            sd.Columns.AddExpression("Goods.Type", "Goods_Type");
            // The quantity, price and money columns come from the detail row and are null on the
            // single row of an application with no lines.
            sd.Columns.AddExpression("OrderApply_Detail.MainUnitNum", "MainUnitNum");
            sd.Columns.AddExpression("OrderApply_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            sd.Columns.AddExpression("OrderApply_Detail.Price", "Price");
            sd.Columns.AddExpression("OrderApply_Detail.Money", "Money");
            sd.Columns.AddExpression("OrderApply_Detail.Rebate", "Rebate");
            sd.Columns.AddExpression("OrderApply_Detail.RebatedMoney", "RebatedMoney");
            sd.Columns.AddExpression("OrderApply_Detail.AssignProduce", "AssignProduce");
            sd.Columns.AddExpression("OrderApply_Detail.TechnicalDescribe", "TechnicalDescribe");
            sd.Columns.AddExpression("OrderApply_Detail.Remark", "Remark");
            return sd;
        }
        #region 订单申请_视图属性 
        /// <summary>
        /// This is the application's ID. Because each detail line makes its own row, the value is
        /// not unique across rows of the view.
        /// </summary>
        [LogicName("订单申请单号")]
        public Int64 ID     { get; set; }
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }
        [LogicName("${购货客户}ID"), DataForm.DFPrompt("${购货客户}")]
        public Nullable<Int64> Buyer_ID { get; set; }
        /// <summary>
        /// This name is not in the CreateView column list. The attributes tie it to Buyer.Name
        /// through Buyer_ID, and the other *_Name properties with ReferenceTo work the same way.
        /// </summary>
        [LogicName("${购货客户}名称"), DomainObjects2.ReferenceTo(typeof(Buyer), "Name"), DomainObjects2.Join("Buyer_ID", "ID")]
        public String Buyer_Name { get; set; }
        [LogicName("往来客户ID"), DataForm.DFPrompt("往来客户")]
        public Nullable<Int64> HeadOffice_ID { get; set; }
        [LogicName("往来客户名称"), DomainObjects2.ReferenceTo(typeof(HeadOffice), "Name"), DomainObjects2.Join("HeadOffice_ID", "ID")]
        public String HeadOffice_Name { get; set; }
        [LogicName("会计单位ID"), DataForm.DFPrompt("会计单位")]
        public Nullable<Int64> AccountingUnit_ID { get; set; }
        [LogicName("会计单位"), DomainObjects2.ReferenceTo(typeof(AccountingUnit), "Name"), DomainObjects2.Join("AccountingUnit_ID", "ID")]
        public String AccountingUnit_Name { get; set; }
        /// <summary>
        /// OrderTime, LoadTime and ArriveTime are declared as non-nullable DateTime.
        /// </summary>
        [LogicName("订货时间")]
        public DateTime OrderTime { get; set; }
        [LogicName("发货时间")]
        public DateTime LoadTime { get; set; }
        [LogicName("到货时间")]
        public DateTime ArriveTime { get; set; }
        [LogicName("销售部门ID"), DataForm.DFPrompt("部门")]
        public Nullable<Int64> Dept_ID { get; set; }
        /// <summary>
        /// Unlike the other name properties, this one also carries a DFPrompt, the same "部门" as
        /// Dept_ID.
        /// </summary>
        [LogicName("部门名称"), DataForm.DFPrompt("部门"), DomainObjects2.ReferenceTo(typeof(Dept), "Name"), DomainObjects2.Join("Dept_ID", "ID")]
        public String Dept_Name { get; set; }
        [LogicName("经办人ID"), DataForm.DFPrompt("经办人")]
        public Nullable<Int64> Staff_ID { get; set; }
        [LogicName("经办人"), DomainObjects2.ReferenceTo(typeof(Staff), "Name"), DomainObjects2.Join("Staff_ID", "ID")]
        public String Staff_Name { get; set; }
        [LogicName("申请完毕")]
        public Boolean Definitely { get; set; }
        [LogicName("创建人ID"), DataForm.DFPrompt("创建人")]
        public Nullable<Int64> CreateUser_ID { get; set; }
        /// <summary>
        /// CreateUser_Name and CheckUser_Name both point at WpfUser.Name, and they are told apart
        /// only by the join column, CreateUser_ID or CheckUser_ID.
        /// </summary>
        [LogicName("创建人"), DomainObjects2.ReferenceTo(typeof(WpfUser), "Name"), DomainObjects2.Join("CreateUser_ID", "ID")]
        public String CreateUser_Name { get; set; }
        [LogicName("审核人ID"), DataForm.DFPrompt("审核人")]
        public Nullable<Int64> CheckUser_ID { get; set; }
        [LogicName("审核人"), DomainObjects2.ReferenceTo(typeof(WpfUser), "Name"), DomainObjects2.Join("CheckUser_ID", "ID")]
        public String CheckUser_Name { get; set; }
        [LogicName("运输方式ID"), DataForm.DFPrompt("运输方式")]
        public Nullable<Int64> TransportType_ID { get; set; }
        [LogicName("运输方式"), DomainObjects2.ReferenceTo(typeof(TransportType), "Name"), DomainObjects2.Join("TransportType_ID", "ID")]
        public String TransportType_Name { get; set; }
        [LogicName("生产单位ID"), DataForm.DFPrompt("生产单位")]
        public Nullable<Int64> ProductionUnit_ID { get; set; }
        [LogicName("生产单位"), DomainObjects2.ReferenceTo(typeof(ProductionUnit), "Name"), DomainObjects2.Join("ProductionUnit_ID", "ID")]
        public String ProductionUnit_Name { get; set; }
        /// <summary>
        /// Store_ID and Store_Name share the same logic name. Store_Name gets its value through the
        /// Store_ID join.
        /// </summary>
        [LogicName("仓库")]
        public Nullable<Int64> Store_ID { get; set; }
        [LogicName("仓库"), DomainObjects2.ReferenceTo(typeof(Store), "Name"), DomainObjects2.Join("Store_ID", "ID")]
        public String Store_Name { get; set; }
        /// <summary>
        /// The pick-up type is a nullable NamedValue&lt;提货方式&gt;, while BillState is not nullable.
        /// </summary>
        [LogicName("提货方式")]
        public Nullable<NamedValue<提货方式>> TakeGoods_Type { get; set; }
        /// <summary>
        /// DbColumn sets lengths of 100 for DeliverAddress and 1000 for Remark. Remark here holds
        /// the detail-line remark that CreateView maps to it.
        /// </summary>
        [LogicName("送货地址"), DomainObjects2.DbColumn(Length = 100)]
        public String DeliverAddress { get; set; }
        [LogicName("备注"), DomainObjects2.DbColumn(Length = 1000)]
        public String Remark { get; set; }
        /// <summary>
        /// The buyer class, zone, goods class and goods properties from here on have no
        /// ReferenceTo. They are filled only by the columns CreateView selects from its own joins.
        /// </summary>
        [LogicName("客户分类ID")]
        public Nullable<Int64> BuyerClass_ID { get; set; }
        [LogicName("客户分类")]
        public String BuyerClass_Name { get; set; }
        [LogicName("客户地区ID")]
        public Nullable<Int64> Zone_ID { get; set; }
        [LogicName("客户地区")]
        public String Zone_Name { get; set; }
        [LogicName("存货分类ID")]
        public Nullable<Int64> GoodsClass_ID { get; set; }
        [LogicName("存货分类")]
        public String GoodsClass_Name { get; set; }
        [LogicName("存货ID")]
        public Nullable<Int64> Goods_ID { get; set; }
        [LogicName("存货")]
        public String Goods_Name { get; set; }
        [LogicName("存货规格")]
        public String Goods_Type { get; set; }
        /// <summary>
        /// The secondary and main unit names are not selected. They are referenced from Goods
        /// through Goods_ID, so they are null whenever Goods_ID is null.
        /// </summary>
        [LogicName("辅单位"), DomainObjects2.ReferenceTo(typeof(Goods), "SecondaryUnit1"), DomainObjects2.Join("Goods_ID", "ID")]
        public String Goods_SecondaryUnit1 { get; set; }
        /// <summary>
        /// Quantities and price use Money&lt;Decimal&gt;, while Money and RebatedMoney use
        /// Money&lt;金额&gt;. All of them are nullable, which suits rows that have no detail line.
        /// </summary>
        [LogicName("主单位数量"), DataForm.DFPrompt("数量")]
        public Nullable<Money<Decimal>> MainUnitNum { get; set; }
        [LogicName("辅单位数量"), DataForm.DFPrompt("辅数量")]
        public Nullable<Money<Decimal>> SecondaryUnit1Num { get; set; }
        [LogicName("主单位"), DomainObjects2.ReferenceTo(typeof(Goods), "MainUnit"), DomainObjects2.Join("Goods_ID", "ID")]
        public String Goods_MainUnit { get; set; }
        [LogicName("单价")]
        public Nullable<Money<Decimal>> Price { get; set; }
        [LogicName("金额")]
        public Nullable<Money<金额>> Money { get; set; }
        [LogicName("折扣")]
        public Nullable<Money<Decimal>> Rebate { get; set; }
        [LogicName("折扣后金额")]
        public Nullable<Money<金额>> RebatedMoney { get; set; }
        /// <summary>
        /// AssignProduce and TechnicalDescribe are detail-line fields, and TechnicalDescribe is
        /// capped at 500 by DbColumn.
        /// </summary>
        [LogicName("是否排产")]
        public Boolean AssignProduce { get; set; }
        [LogicName("工艺描述"), DomainObjects2.DbColumn(Length = 500)]
        public String TechnicalDescribe { get; set; }
        /// <summary>
        /// Summary holds the header's Remark column, as aliased in CreateView, with a DbColumn
        /// length of 500.
        /// </summary>
        [LogicName("摘要"), DomainObjects2.DbColumn(Length = 500)]
        public String Summary { get; set; }
        /// <summary>
        /// The eight GoodsClass_TreeDeepNID properties have no logic name. Each one references the
        /// column of the same name on Goods through Goods_ID, giving one ancestor ID per depth
        /// level from 1 to 8.
        /// </summary>
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep1ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep1ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep2ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep2ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep3ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep3ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep4ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep4ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep5ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep5ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep6ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep6ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep7ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep7ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "GoodsClass_TreeDeep8ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Catalog33 and Catalog34 each expose an ID, a name, a parent ID and eight tree-depth IDs.
        /// All of them come from Goods columns of the same name through Goods_ID, and none are in
        /// the CreateView select.
        /// </summary>
        [LogicName("存货品牌ID"), DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_ID"), DomainObjects2.Join("Goods_ID", "ID"), DataForm.DFPrompt("存货品牌")]
        public Nullable<Int64> Catalog33_ID { get; set; }
        [LogicName("产品线ID"), DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_ID"), DomainObjects2.Join("Goods_ID", "ID"), DataForm.DFPrompt("产品线")]
        public Nullable<Int64> Catalog34_ID { get; set; }
        /// <summary>
        /// The Catalog33 name has the same DFPrompt as Catalog33_ID, so both show as "存货品牌".
        /// </summary>
        [LogicName("存货品牌名称"), DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_Name"), DomainObjects2.Join("Goods_ID", "ID"), DataForm.DFPrompt("存货品牌")]
        public String Catalog33_Name { get; set; }
        /// <summary>
        /// Catalog33_ParentID and the TreeDeep IDs that follow have no logic name or prompt, like
        /// the GoodsClass tree IDs.
        /// </summary>
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_ParentID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_ParentID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep1ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep1ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep2ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep2ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep3ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep3ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep4ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep4ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep5ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep5ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep6ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep6ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep7ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep7ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog33_TreeDeep8ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog33_TreeDeep8ID { get; set; }
        /// <summary>
        /// Catalog34_Name shares the "产品线" prompt with Catalog34_ID and is read from Goods through
        /// Goods_ID.
        /// </summary>
        [LogicName("产品线名称"), DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_Name"), DomainObjects2.Join("Goods_ID", "ID"), DataForm.DFPrompt("产品线")]
        public String Catalog34_Name { get; set; }
        /// <summary>
        /// Catalog34's parent and its eight depth IDs mirror the Catalog33 set, all through the
        /// same Goods_ID join.
        /// </summary>
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_ParentID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_ParentID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep1ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep1ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep2ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep2ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep3ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep3ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep4ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep4ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep5ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep5ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep6ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep6ID { get; set; }
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep7ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep7ID { get; set; }
        /// <summary>
        /// Catalog34_TreeDeep8ID is the deepest level of that set, and the class declares no deeper
        /// one.
        /// </summary>
        [DomainObjects2.ReferenceTo(typeof(Goods), "Catalog34_TreeDeep8ID"), DomainObjects2.Join("Goods_ID", "ID")]
        public Nullable<Int64> Catalog34_TreeDeep8ID { get; set; }
        #endregion
    }
}
