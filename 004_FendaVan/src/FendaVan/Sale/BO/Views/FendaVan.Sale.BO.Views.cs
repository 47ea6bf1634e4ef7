/*
 * Builds one selectable view over three kinds of outbound bill (transfer-out, other outbound and
 * sale outbound) so that they can be picked from a single list. The base class declares the shared
 * column set. Join/ReferenceTo attributes pull names and organization IDs from Buyer, Dept, Staff,
 * HeadOffice and Store through the matching ID columns. GetChildViewType names the three child
 * views. Each child view implements CreateView: it starts a query on its own bill table,
 * inner-joins Dept and either Store or Buyer, and then appends expressions aliased to the base
 * property names. Each child supplies the same aliases, using null where its source has no such
 * value, so rows from the three sources share one shape.
 */
using System;
using System.Linq;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DataDictionary;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 派车申请的联合视图
    /// </summary>
    [MapToView, DFClass, LogicName("派车申请_视图")]
    public class SelectSaleOutStore_Union_View : ICreateUnionView
    {
        /// <summary>
        /// Each child view fills this with its own fixed literal, and the three literals differ, so
        /// a row's source table can be told apart here as well as through OriginBillType.
        /// </summary>
        [LogicName("出库单类型")]
        public NamedValue<单据类型>? BillType { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>
        [DFNotEmpty]
        [LogicName("仓库")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// 运输车辆
        /// </summary>
        [LogicName("运输车辆")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// 单号
        /// </summary>
        [LogicName("ID"), DFPrompt("单号")]
        public long? ID { get; set; }

        /// <summary>
        /// 运输基数
        /// </summary>
        [LogicName("运输基数")]
        public Money<Decimal>? TransitBase { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [LogicName("部门ID"), DFPrompt("部门")]
        public long Dept_ID { get; set; }

        /// <summary>
        /// 往来客户 head office
        /// </summary>
        [LogicName("往来客户ID"), DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}ID"), DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }

        /// <summary>
        /// 客户分类 Buyer类别
        /// </summary>
        [LogicName("客户分类ID"), DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }

        /// <summary>
        /// 经办人
        /// </summary>
        [LogicName("经办人ID")]
        [DFPrompt("经办人")]
        [DmoVersion(Ignore = true)]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// 订单号 销售订单
        /// </summary>
        [LogicName("销售订单ID"), DFPrompt("订单号")]
        [DbColumn(Index = IndexType.Index)]
        public long? Order_ID { get; set; }

        /// <summary>
        /// 购货客户名称
        /// </summary>
        [LogicName("${购货客户}")]
        [ReferenceTo(typeof(Buyer), "Name")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }  

        /// <summary>
        /// 客户分类名称
        /// </summary>
        [LogicName("客户分类名称")]
        [ReferenceTo(typeof(Buyer), "BuyerClass_Name")]
        [Join("Buyer_ID", "ID")]
        [DFPrompt("客户分类")]
        public string BuyerClass_Name { get; set; }  
        
        /// <summary>
        /// This and the other Join/ReferenceTo name columns are not selected by any CreateView;
        /// they are looked up from the referenced table using the ID column named in Join.
        /// </summary>
        [ReferenceTo(typeof(Dept), "Name")]
        [Join("Dept_ID", "ID")]
        [DFPrompt("部门")]
        [LogicName("部门名称")]
        public string Dept_Name { get; set; }

        [Join("Staff_ID", "ID")]
        [LogicName("经办人")]
        [ReferenceTo(typeof(Staff), "Name")]
        public string Staff_Name { get; set; }

        [Join("HeadOffice_ID", "ID")]
        [LogicName("往来客户")]
        [ReferenceTo(typeof(HeadOffice), "Name")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// Sale outbound rows take this from SecondaryUnit1Nums, while transfer-out and other
        /// outbound rows take it from their AllSecondaryUnit1Num totals.
        /// </summary>
        [LogicName("辅数量")]
        public Money<Decimal>? SecondaryUnit1Nums { get; set; }

        /// <summary>
        /// Sale outbound rows map MainUnitNums here, and the other two sources map AllNum.
        /// </summary>
        [LogicName("主单位数量")]
        [DFPrompt("数量")]
        public Money<Decimal>? MainUnitNums { get; set; }

        [LogicName("仓库")]
        [ReferenceTo(typeof(Store), "Name")]
        [Join("Store_ID", "ID")]
        public string Store_Name { get; set; }

        /// <summary>
        /// Only sale outbound rows carry a real address; the other two sources put the joined
        /// store's Name in this column.
        /// </summary>
        [LogicName("送货地址")]
        [DbColumn(Length = 100)]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// Planned quantities exist only on sale outbound bills; the other child views select null
        /// for both planned columns.
        /// </summary>
        [LogicName("计划辅数量")]
        public Money<Decimal>? PlanSecondaryUnit1Nums { get; set; }

        [LogicName("计划主单位数量")]
        [DFPrompt("计划数量")]
        public Money<Decimal>? PlanMainUnitNums { get; set; }

        /// <summary>
        /// 装车单ID
        /// </summary>
        [LogicName("装车单ID")]
        [DFPrompt("装车单号")]
        public long? CarLoading_ID { get; set; }

        /// <summary>
        /// Every child view maps its source's BillState column here unchanged.
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// 出库单源单单据类型
        /// </summary>
        [LogicName("初始单据类型")]
        public short? OriginBillType { get; set; }

        /// <summary>
        /// Resolved through Buyer_ID, so rows whose Buyer_ID is null (transfer-out and other
        /// outbound) have no buyer to look up.
        /// </summary>
        [Join("Buyer_ID", "ID")]
        [ReferenceTo(typeof(Buyer), "Organization_ID")]
        [LogicName("${购货客户}所属机构")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// Resolved through Store_ID, which each child view fills (the out-store for transfer-out
        /// and other outbound, Store_ID for sale outbound).
        /// </summary>
        [Join("Store_ID", "ID")]
        [ReferenceTo(typeof(Store), "Organization_ID")]
        [LogicName("仓库所属机构")]
        public long? Store_Organization_ID { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// Looked up through Staff_ID2, which only sale outbound rows fill; the other child views
        /// select null for it.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Name")]
        [LogicName("送货人员")]
        [Join("Staff_ID2", "ID")]
        public string Staff_Name2 { get; set; }

        /// <summary>
        /// 部门TreeDeep1ID
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        /// <summary>
        /// 部门TreeDeep2ID
        /// </summary>
        public long? Dept_TreeDeep2ID { get; set; }

        /// <summary>
        /// 部门TreeDeep3ID
        /// </summary>
        public long? Dept_TreeDeep3ID { get; set; }

        /// <summary>
        /// 部门TreeDeep4ID
        /// </summary>
        public long? Dept_TreeDeep4ID { get; set; }

        /// <summary>
        /// 部门TreeDeep5ID
        /// </summary>
        public long? Dept_TreeDeep5ID { get; set; }

        /// <summary>
        /// 部门TreeDeep6ID
        /// </summary>
        public long? Dept_TreeDeep6ID { get; set; }

        /// <summary>
        /// 部门TreeDeep7ID
        /// </summary>
        public long? Dept_TreeDeep7ID { get; set; }

        /// <summary>
        /// 部门TreeDeep8ID
        /// </summary>
        public long? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// Unlike the Dept tree columns, which each CreateView selects directly from the joined
        /// dept, the eight buyer-class tree columns resolve through Buyer_ID. They therefore depend
        /// on a non-null buyer, which only sale outbound rows supply.
        /// </summary>
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep1ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep1ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep2ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep2ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep3ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep3ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep4ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep4ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep5ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep5ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep6ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep6ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep7ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep7ID { get; set; }

        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep8ID")]
        [Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep8ID { get; set; }


        /// <summary>
        /// Lists the child views that make up this union; each listed type must implement
        /// CreateView with the same column aliases.
        /// </summary>
        public Type[] GetChildViewType()
        {
            // Adding a new source means adding its view type here and giving it a CreateView that
            // emits every alias the other children emit.
            return new Type[] { typeof(SelectSaleOutStore_OtherOut_View), typeof(SelectSaleOutStore_SaleOutStore_View), typeof(SelectSaleOutStoreTransferOut_View) };
        }
    }



    /// <summary>
    /// 调出单的视图
    /// </summary>
    [MapToView, DFClass, LogicName("装车单_调出单_视图")]
    public class SelectSaleOutStoreTransferOut_View : SelectSaleOutStore_Union_View, ICreateView
    {

        #region ICreateView Members

        /// <summary>
        /// Produces the transfer-out part of the union. TransferOut rows are inner-joined to Dept
        /// on Dept_ID and to Store on InStore_ID, so a row with no matching dept or in-store is
        /// dropped.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // Alias names such as "transferOut", "dept" and "store" are reused verbatim in the raw
            // column expressions below; renaming one requires renaming those strings too.
            JoinAlias transferOutAlias = new JoinAlias("transferOut", typeof(TransferOut));
            JoinAlias deptAlias = new JoinAlias("dept", typeof(Dept));
            JoinAlias storeAlias = new JoinAlias("store", typeof(Store));
            // The query is rooted at the transfer-out table, giving one result row per bill before
            // joins.
            DQueryDom query = new DQueryDom(transferOutAlias);
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(deptAlias), DQCondition.EQ(deptAlias, "ID", transferOutAlias, "Dept_ID"));
            // The store joined here is the in-store, while Store_ID below comes from OutStore_ID,
            // so DeliverAddress and Store_ID refer to different stores for these rows.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(storeAlias), DQCondition.EQ(storeAlias, "ID", transferOutAlias, "InStore_ID"));
            // Build turns the query into a SelectDom so raw SQL expressions can be appended as
            // columns; the 'as' cast yields null if Build returns a different ISqlDom type.
            SelectDom sd = query.Build(DbProviderType.SqlCe, DbmsType.SqlServer) as SelectDom;
            // A fixed literal marking rows from this source in BillType.
            sd.Columns.AddExpression("6", "BillType");
            // Uses the TransferOut type's DMO type ID, concatenated as text into a cast to
            // smallint so the column matches the short? OriginBillType property.
            sd.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(TransferOut)) + " as smallint)", "OriginBillType");
            sd.Columns.AddExpression("transferOut.OutStore_ID", "Store_ID");
            // Cast to bigint so the column matches the long? Car_ID property.
            sd.Columns.AddExpression("cast(transferOut.Car_ID as bigint)", "Car_ID");
            sd.Columns.AddExpression("transferOut.ID", "ID");
            sd.Columns.AddExpression("transferOut.TransitBase", "TransitBase");

            sd.Columns.AddExpression("transferOut.Dept_ID", "Dept_ID"); 
            // Transfer-out bills have no head office, buyer, order or buyer class, so these
            // columns are filled with null to keep the column list aligned with the other child
            // views.
            sd.Columns.AddExpression("null", "HeadOffice_ID"); 
            sd.Columns.AddExpression("null", "Buyer_ID"); 
            sd.Columns.AddExpression("transferOut.Staff_ID", "Staff_ID");
            sd.Columns.AddExpression("null", "Order_ID");
            sd.Columns.AddExpression("null", "BuyerClass_ID");
            sd.Columns.AddExpression("dept.Name", "Dept_Name");
            //Dept_TreeDeepID
            sd.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            sd.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            sd.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            sd.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            sd.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            sd.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            sd.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            sd.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // The all-lines totals from the bill header stand in for the sale outbound quantity
            // columns.
            sd.Columns.AddExpression("transferOut.AllSecondaryUnit1Num", "SecondaryUnit1Nums");
            sd.Columns.AddExpression("transferOut.AllNum", "MainUnitNums");
            // The name of the joined in-store is emitted under the DeliverAddress alias.
            sd.Columns.AddExpression("store.Name", "DeliverAddress");
            sd.Columns.AddExpression("null", "PlanSecondaryUnit1Nums");
            sd.Columns.AddExpression("null", "PlanMainUnitNums");
            // The bill's own CarLoading_ID supplies the loading-bill column for transfer-out rows.
            sd.Columns.AddExpression("transferOut.CarLoading_ID", "CarLoading_ID");  //装车单ID
            sd.Columns.AddExpression("transferOut.BillState", "BillState");
            // No second staff member for transfer-out rows.
            sd.Columns.AddExpression("null", "Staff_ID2");
            return sd;
        }

        #endregion
    }
    /// <summary>
    /// 其他出库单的视图
    /// </summary>
    [MapToView, DFClass, LogicName("装车单_调出单_视图")]
    public class SelectSaleOutStore_OtherOut_View : SelectSaleOutStore_Union_View, ICreateView
    {

        #region ICreateView Members

        /// <summary>
        /// Produces the other-outbound part of the union. OtherOutStore rows are inner-joined to
        /// Dept on Dept_ID and to Store on OutStore_ID, so a row with no matching dept or store is
        /// dropped.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            JoinAlias otherOutStoreAlias = new JoinAlias("otherOutStore", typeof(OtherOutStore));
            JoinAlias deptAlias = new JoinAlias("dept", typeof(Dept));
            JoinAlias storeAlias = new JoinAlias("store", typeof(Store));
            DQueryDom query = new DQueryDom(otherOutStoreAlias);
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(deptAlias), DQCondition.EQ(deptAlias, "ID", otherOutStoreAlias, "Dept_ID"));
            // Here the store join uses OutStore_ID, the same column that feeds Store_ID, so
            // DeliverAddress names the store the goods leave from.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(storeAlias), DQCondition.EQ(storeAlias, "ID", otherOutStoreAlias, "OutStore_ID"));

            SelectDom sd = query.Build(DbProviderType.SqlCe, DbmsType.SqlServer) as SelectDom;
            // A fixed literal marking rows from this source, different from the other two child
            // views.
            sd.Columns.AddExpression("10", "BillType");
            sd.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(OtherOutStore)) + " as smallint)", "OriginBillType");
            sd.Columns.AddExpression("otherOutStore.OutStore_ID", "Store_ID");
            // Other outbound bills supply no car or transit base here, so both columns are null.
            sd.Columns.AddExpression("null", "Car_ID");
            sd.Columns.AddExpression("otherOutStore.ID", "ID");
            sd.Columns.AddExpression("null", "TransitBase");

            sd.Columns.AddExpression("otherOutStore.Dept_ID", "Dept_ID");
            // As with transfer-out, the customer and order columns have no source here and are
            // null.
            sd.Columns.AddExpression("null", "HeadOffice_ID");
            sd.Columns.AddExpression("null", "Buyer_ID");
            sd.Columns.AddExpression("otherOutStore.Staff_ID", "Staff_ID");
            sd.Columns.AddExpression("null", "Order_ID");
            sd.Columns.AddExpression("null", "BuyerClass_ID");
            sd.Columns.AddExpression("dept.Name", "Dept_Name");
            //Dept_TreeDeepID
            sd.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            sd.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            sd.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            sd.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            sd.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            sd.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            sd.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            sd.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Quantities come from the header totals AllSecondaryUnit1Num and AllNum.
            sd.Columns.AddExpression("otherOutStore.AllSecondaryUnit1Num", "SecondaryUnit1Nums");
            sd.Columns.AddExpression("otherOutStore.AllNum", "MainUnitNums");
            // The joined store's Name is emitted under the DeliverAddress alias.
            sd.Columns.AddExpression("store.Name", "DeliverAddress");
            sd.Columns.AddExpression("null", "PlanSecondaryUnit1Nums");
            sd.Columns.AddExpression("null", "PlanMainUnitNums");
            // The bill's own CarLoading_ID supplies the loading-bill column for other outbound
            // rows.
            sd.Columns.AddExpression("otherOutStore.CarLoading_ID", "CarLoading_ID");  //装车单ID
            sd.Columns.AddExpression("otherOutStore.BillState", "BillState");
            sd.Columns.AddExpression("null", "Staff_ID2");
            return sd;
        }

        #endregion
    }
    /// <summary>
    /// 销售出库单的视图
    /// </summary>
    [MapToView, DFClass, LogicName("装车单_销售出库单_视图")]
    public class SelectSaleOutStore_SaleOutStore_View : SelectSaleOutStore_Union_View, ICreateView
    {

        #region ICreateView Members

        /// <summary>
        /// Produces the sale outbound part of the union. Unlike the other two child views, it joins
        /// Buyer instead of Store, and it is the only source that fills the customer, order,
        /// planned-quantity and second-staff columns.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            JoinAlias saleOutStoreAlias = new JoinAlias("saleOutStore", typeof(SaleOutStore));
            // The buyer is joined so that BuyerClass_ID can be taken from buyer rather than from
            // the bill.
            JoinAlias buyerAlias = new JoinAlias("buyer", typeof(Buyer));    //销售客户表
            JoinAlias deptAlias = new JoinAlias("dept", typeof(Dept));
            DQueryDom query = new DQueryDom(saleOutStoreAlias);
            // Inner joins on Dept_ID and Buyer_ID mean a sale outbound bill without a matching
            // dept or buyer does not appear in the view.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(deptAlias), DQCondition.EQ(deptAlias, "ID", saleOutStoreAlias, "Dept_ID"));
            //销售出库单联接销售客户表
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(buyerAlias), DQCondition.EQ(saleOutStoreAlias, "Buyer_ID", buyerAlias, "ID"));
           
            // Build turns the query into a SelectDom so raw column expressions can be appended
            // under the base property names.
            SelectDom sd = query.Build(DbProviderType.SqlCe, DbmsType.SqlServer) as SelectDom;
            // A fixed literal marking sale outbound rows in BillType.
            sd.Columns.AddExpression("1", "BillType");
            // The SaleOutStore type's DMO type ID is cast to smallint to match the short?
            // OriginBillType property.
            sd.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(SaleOutStore)) + " as smallint)", "OriginBillType");
            sd.Columns.AddExpression("saleOutStore.Store_ID", "Store_ID");
            // Car_ID is mapped without the bigint cast that the transfer-out view applies.
            sd.Columns.AddExpression("saleOutStore.Car_ID", "Car_ID");
            sd.Columns.AddExpression("saleOutStore.ID", "ID");
            sd.Columns.AddExpression("saleOutStore.TransitBase", "TransitBase");

            sd.Columns.AddExpression("saleOutStore.Dept_ID", "Dept_ID");
            // The bill's own head office, buyer, staff and order IDs map straight through, so the
            // Join-based name columns in the base class resolve for these rows.
            sd.Columns.AddExpression("saleOutStore.HeadOffice_ID", "HeadOffice_ID");
            sd.Columns.AddExpression("saleOutStore.Buyer_ID", "Buyer_ID");
            sd.Columns.AddExpression("saleOutStore.Staff_ID", "Staff_ID");
            sd.Columns.AddExpression("saleOutStore.Order_ID", "Order_ID");
            // Buyer class is read from the joined buyer row, not stored on the bill.
            sd.Columns.AddExpression("buyer.BuyerClass_ID", "BuyerClass_ID");

            sd.Columns.AddExpression("dept.Name", "Dept_Name");
            //Dept_TreeDeepID
            sd.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            sd.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            sd.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            sd.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            sd.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            sd.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            sd.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            sd.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            sd.Columns.AddExpression("saleOutStore.SecondaryUnit1Nums", "SecondaryUnit1Nums");
            sd.Columns.AddExpression("saleOutStore.MainUnitNums", "MainUnitNums");
            // Sale outbound rows supply an actual DeliverAddress column instead of a store name.
            sd.Columns.AddExpression("saleOutStore.DeliverAddress", "DeliverAddress");
            sd.Columns.AddExpression("saleOutStore.PlanSecondaryUnit1Nums", "PlanSecondaryUnit1Nums");
            sd.Columns.AddExpression("saleOutStore.PlanMainUnitNums", "PlanMainUnitNums");
            // For sale outbound rows the loading-bill ID is taken from TransferBillID, not from a
            // CarLoading_ID column.
            sd.Columns.AddExpression("saleOutStore.TransferBillID", "CarLoading_ID");  //装车单ID
            sd.Columns.AddExpression("saleOutStore.BillState", "BillState");
            // Only this source fills Staff_ID2, which the Staff_Name2 lookup depends on.
            sd.Columns.AddExpression("saleOutStore.Staff_ID2", "Staff_ID2");
            return sd;
        }

        #endregion
    }

}
