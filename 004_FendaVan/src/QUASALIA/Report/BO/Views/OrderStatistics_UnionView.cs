/*
 * Defines the rows of an order-statistics view that merges sales-order rows and transfer-out rows
 * into one set. GetChildViewType names the two child view types that are merged. The plain
 * properties are the columns both kinds of row share. The properties carrying Join and ReferenceTo
 * attributes are filled by matching an ID column (Buyer_ID, InStore_ID, Store_ID or Goods_ID) to
 * the ID of Buyer, Store or Goods and reading the named member. No SQL is written here: the class
 * supplies only types and attribute metadata.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using System;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// BWP订货统计_Union视图
    /// </summary>
    [Forks.EnterpriseServices.LogicName("订货统计_Union视图")]
    [MapToView]
    [DFClass]
    public class OrderStatistics_UnionView : ICreateUnionView
    {
        #region Union视图核心实现

        /// <summary>
        /// 接受父视图RootView一起进行Union操作的子视图类型
        /// </summary>
        /// <returns></returns>
        public Type[] GetChildViewType()
        {
            // Exactly these two types are returned, so the merged rows come from orders and
            // transfer-outs alone. Adding a type to this array adds another source of rows to the
            // union.
            return new Type[] { typeof(Order_View), typeof(TransferOut_View) };
        }

        #endregion

        #region 属性

        /// <summary>
        /// 单据日期
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单据日期")]
        public DateTime BillDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 仓库
        /// </summary>
        [Forks.EnterpriseServices.LogicName("仓库")]
        public long? Store_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 单号
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单号")]
        public long ID
        {
            get;
            set;
        }

        /// <summary>
        /// 单据状态
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单据状态")]
        public NamedValue<单据状态> BillState
        {
            get;
            set;
        }

        /// <summary>
        /// 单据类型
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单据类型")]
        public string BillType
        {
            get;
            set;
        }

        /// <summary>
        /// 订单的购货客户
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单的购货客户")]
        public long? Buyer_ID
        {
            // Nullable. Its doc comment ties it to order rows, and it is the key the Buyer_Name
            // join below matches against Buyer.ID.
            get;
            set;
        }

        /// <summary>
        /// 调拨出库单的调入仓库
        /// </summary>
        [Forks.EnterpriseServices.LogicName("调拨出库单的调入仓库")]
        public long? InStore_ID
        {
            // Nullable. Its doc comment ties it to transfer-out rows, and it feeds only the
            // InStore_Name join. Store_ID feeds the other store columns.
            get;
            set;
        }

        /// <summary>
        /// 订单和调拨的存货
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货")]
        public long? Goods_ID
        {
            // Goods_ID is the one key behind five joined columns further down: Code, Name, Type,
            // MainUnit and SecondaryUnit1. A null here leaves all five with no goods row to match.
            get;
            set;
        }

        /// <summary>
        /// 主单位数量
        /// </summary>
        [Forks.EnterpriseServices.LogicName("主单位数量")]

        public Money<decimal>? MainUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// 辅单位数量
        /// </summary>
        [Forks.EnterpriseServices.LogicName("辅单位数量")]

        public Money<decimal>? SecondaryUnit1Num
        {
            get;
            set;
        }

        /// <summary>
        /// 订单的购货客户
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订单的购货客户")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), nameof(Buyer.Name))]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Name
        {
            // Joins Buyer_ID to Buyer.ID and reads Buyer.Name. A row whose Buyer_ID is null has no
            // buyer to match.
            get;
            set;
        }

        /// <summary>
        /// 调拨出库单的调入仓库
        /// </summary>
        [Forks.EnterpriseServices.LogicName("调拨出库单的调入仓库")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Store), nameof(Store.Name))]
        [Join("InStore_ID", "ID")]
        public string InStore_Name
        {
            // Reads Store.Name like Store_Name does, but through InStore_ID. So one row can show
            // two different store names, one from each key.
            get;
            set;
        }

        /// <summary>
        /// 仓库名称
        /// </summary>
        [Forks.EnterpriseServices.LogicName("仓库名称")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Store), nameof(Store.Name))]
        [Join("Store_ID", "ID")]
        public string Store_Name
        {
            // Store_Name and Store_Organization_ID both join on Store_ID. Changing that key
            // changes both columns together.
            get;
            set;
        }

        /// <summary>
        /// 仓库所属组织
        /// </summary>
        [Forks.EnterpriseServices.LogicName("仓库所属组织")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Store), nameof(Store.Organization_ID))]
        [Join("Store_ID", "ID")]
        public long? Store_Organization_ID
        {
            // This joined column carries the store's organization ID rather than a name, so rows
            // can be grouped or filtered by organization without another lookup.
            get;
            set;
        }

        /// <summary>
        /// 存货编号
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货编号")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), nameof(Goods.Code))]
        [Join("Goods_ID", "ID")]
        public string Goods_Code
        {
            get;
            set;
        }

        /// <summary>
        /// 存货名称
        /// </summary>

        [Forks.EnterpriseServices.LogicName("存货名称")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), nameof(Goods.Name))]
        [Join("Goods_ID", "ID")]
        public string Goods_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 规格
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货规格")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), nameof(Goods.Type))]
        [Join("Goods_ID", "ID")]
        public string Goods_Type
        {
            get;
            set;
        }

        /// <summary>
        /// 主单位
        /// </summary>
        [Forks.EnterpriseServices.LogicName("主单位")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), nameof(Goods.MainUnit))]
        [Join("Goods_ID", "ID")]
        public string Goods_MainUnit
        {
            get;
            set;
        }

        /// <summary>
        /// 辅单位
        /// </summary>
        [Forks.EnterpriseServices.LogicName("辅单位")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), nameof(Goods.SecondaryUnit1))]
        [Join("Goods_ID", "ID")]
        public string Goods_SecondaryUnit1
        {
            // The last joined goods column. Like the other Goods_ columns it depends only on
            // Goods_ID, so all five describe the same goods record.
            get;
            set;
        }
        #endregion
    }
}
