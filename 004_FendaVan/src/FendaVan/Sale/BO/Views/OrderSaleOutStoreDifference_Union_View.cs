/*
 * Declares the column shape of a union view. GetChildViewType names the two views whose rows make
 * it up. The order-detail child inherits this class and aliases each of its select columns to one
 * of these property names, so a renamed property must be renamed in that child's aliases too.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("订单_出库单_视图")]
    [MapToView]
    [DFClass]
    public class OrderSaleOutStoreDifference_Union_View : ICreateUnionView
    {
        #region ICreateView 成员

        /// <summary>
        /// The two returned types are the children of this union view; the order-detail one is also
        /// a subclass of this class.
        /// </summary>
        public Type[] GetChildViewType()
        {
            return new Type[]
            {
                typeof(SaleOutStoreDetail_View),
                typeof(OrderSaleOutStoreDifference_OrderDetail_View)
            };
        }

        #endregion

        /// <summary>
        /// In order rows, this holds the order's BillState, which that view limits to 已完毕 or 已审核.
        /// </summary>
        [LogicName("订单单据状态")]
        public NamedValue<单据状态> OrderBillState { get; set; }

        public string Remark { get; set; }

        [LogicName("系统标识ID")]
        [DFPrompt("系统标识")]
        public Nullable<Int64> SystemSign_ID { get; set; }

        [LogicName("到货时间")]
        public DateTime ArriveTime { get; set; }

        /// <summary>
        /// In order rows, this holds the Order DmoTypeID as a smallint, which tells order rows
        /// apart by type.
        /// </summary>
        [LogicName("单据类型")]
        [DmoTypeIDFormat]
        public Int16 BillType { get; set; }

        [LogicName("订货时间")]
        public DateTime OrderTime { get; set; }

        [LogicName("发货时间")]
        public DateTime LoadTime { get; set; }

        /// <summary>
        /// In order rows this is the order header ID, so lines of the same order share it.
        /// </summary>
        [LogicName("订单号")]
        public Nullable<Int64> Order_ID { get; set; }

        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public Nullable<Int64> AccountingUnit_ID { get; set; }

        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public Nullable<Int64> HeadOffice_ID { get; set; }

        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public Nullable<Int64> Buyer_ID { get; set; }

        [DFPrompt("部门")]
        [LogicName("部门ID")]
        public Nullable<Int64> Dept_ID { get; set; }

        [LogicName("经办人")]
        public Nullable<long> Staff_ID { get; set; }

        [DFPrompt("存货")]
        [LogicName("存货ID")]
        public Nullable<long> Goods_ID { get; set; }

        [LogicName("报价单位")]
        public string Unit { get; set; }

        [LogicName("报价数量")]
        public Nullable<Money<Decimal>> UnitNum { get; set; }

        [LogicName("辅数量")]
        public Nullable<Money<Decimal>> SecondaryUnit1Num { get; set; }

        public Nullable<Money<Decimal>> MainUnitNum { get; set; }

        /// <summary>
        /// In order rows, Money, Rebate and RebatedMoney are copied from the individual detail
        /// line.
        /// </summary>
        [LogicName("金额")]
        public  Nullable<Money<金额>> Money { get; set; }

        [LogicName("折扣")]
        public Nullable<Money<decimal>> Rebate { get; set; }

        [LogicName("折扣后金额")]
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> RebatedMoney { get; set; }

        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public Nullable<long> BuyerClass_ID { get; set; }

        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public Nullable<long> Zone_ID { get; set; }

        /// <summary>
        /// In order rows this is filled from the order's OutStore_ID and has no attributes of its
        /// own.
        /// </summary>
        public Nullable<long> Store_ID { get; set; }

        [LogicName("提货方式")]
        public Nullable<NamedValue<FendaVan.Sale.NamedValueTemplate.提货方式>> TakeGoods_Type
        {
            get;
            set;
        }

        [LogicName("批号")]
        public Nullable<long> BatchNo_ID
        {
            get;
            set;
        }
    }
}
