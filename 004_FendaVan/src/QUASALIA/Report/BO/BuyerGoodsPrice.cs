/*
 * Defines one row of the buyer and goods price report, a serializable data-form class with
 * nullable columns. Each row pairs a buyer and a goods item with an execution price and type, a
 * benchmark price, and up to three price sources: a class price bill, a contract and a promotion
 * bill. Each source has its own ID, price and dates. The Join and ReferenceTo attributes link each
 * name or date column to the Buyer, Goods, ClassPriceBill, Contract or PriceBill_Goods field it
 * reads, matched on the row's ID columns. Promotion dates match on both PriceBill_ID and Goods_ID,
 * so they belong to this goods item's line within the promotion bill.
 */
using System;
using System.Linq;

using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Sale.BO;
namespace  QUASALIA.Report.BO
{
    #region 统计表--购货客户商品报价统计
    /// <summary>
    /// 购货客户/商品报价统计
    /// </summary>
    [Serializable]
    [LogicName("")]
    [DFClass]
    public class BuyerGoodsPrice : FendaVan.WPFFrameworks.Base
    {
       
        #region 购货客户
        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public Int64? Buyer_ID { get; set; }
        /// <summary>
        /// 购货客户
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [LogicName("购货客户")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Name")]
        [DFPrompt("购货客户")]
        public String Buyer_Name { get; set; }
       #endregion

        #region 存货
        /// <summary>
        /// 存货
        /// </summary>
        [LogicName("存货")]
        [DFPrompt("存货")]
        public Int64? Goods_ID { get; set; }
        /// <summary>
        /// 存货名称
        /// </summary>
        [LogicName("存货名称")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), "Name")]
        [DFPrompt("存货名称")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Goods_ID", "ID")]
        public String Goods_Name { get; set; }
        #endregion 

        #region 执行价格
        /// <summary>
        /// 执行价格
        /// </summary>
        [DFPrompt("执行价格")]
        [LogicName("执行价格")]
        public Money<Decimal>? ExecPrice { get; set; }
        #endregion 

        #region 执行价类
        /// <summary>
        /// 执行价类
        /// </summary>
        [LogicName("执行价类")]
        [DFPrompt("执行价类")]
        public String ExecType { get; set; }
        #endregion 

        #region 分类价格
        /// <summary>
        /// 分类价格
        /// </summary>
        [LogicName("分类价格")]
        [DFPrompt("分类价格")]
        public Money<Decimal>? ClassPriceBill_GoodsPrice { get; set; }
        #endregion 

        #region 基准价格
        /// <summary>
        /// 基准价格
        /// </summary>
        [LogicName("基准价格")]
        [DFPrompt("基准价格")]
        public Money<Decimal>? BenchMark_Price { get; set; }
        #endregion 

        #region 分类开始时间
        /// <summary>
        /// 分类开始时间
        /// </summary>
        [LogicName("分类开始时间")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(ClassPriceBill), "PriceUpdateTime")]
        [DFPrompt("分类开始时间")]
        [Forks.EnterpriseServices.DomainObjects2.Join("ClassPriceBill_ID", "ID")]
        public DateTime? ClassPriceBill_BeginDate { get; set; }
        #endregion 

        #region 分类ID
        /// <summary>
        /// 分类ID
        /// </summary>
        [LogicName("分类ID")]
        [DFPrompt("分类ID")]
        public Int64? ClassPriceBill_ID { get; set; }
        #endregion 

        #region 合同ID
        /// <summary>
        /// 合同ID
        /// </summary>
        [LogicName("合同ID")]
        [DFPrompt("合同ID")]
        public Int64? Contract_ID { get; set; }
        #endregion 

        #region 合同价格
        /// <summary>
        /// 合同价格
        /// </summary>
        [DFPrompt("合同价格")]
        [LogicName("合同价格")]
        public Money<Decimal>? Contract_GoodsPrice { get; set; }
        #endregion 

        #region 合同开始时间
        /// <summary>
        /// 合同开始时间
        /// </summary>
        [LogicName("合同开始时间")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Contract), "BeginDate")]
        [DFPrompt("合同开始时间")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Contract_ID", "ID")]
        public DateTime? Contract_BeginDate { get; set; }
        #endregion 

        #region 合同结束时间
        /// <summary>
        /// 合同结束时间
        /// </summary>
        [LogicName("合同结束时间")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Contract), "EndDate")]
        [DFPrompt("合同结束时间")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Contract_ID", "ID")]
        public DateTime? Contract_EndDate { get; set; }
        #endregion 

        #region 促销单ID
        /// <summary>
        /// 促销单ID
        /// </summary>
        [LogicName("促销单ID")]
        [DFPrompt("促销单ID")]
        public Int64? PriceBill_ID { get; set; }
        #endregion 

        #region 促销价格
        /// <summary>
        /// 促销价格
        /// </summary>
        [DFPrompt("促销价格")]
        [LogicName("促销价格")]
        public Money<Decimal>? PriceBill_GoodsPrice { get; set; }
        #endregion 

        #region 促销开始时间
        /// <summary>
        /// 促销开始时间
        /// </summary>
        [LogicName("促销开始时间")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(PriceBill_Goods), "BeginDate")]
        [DFPrompt("促销开始时间")]
        [Forks.EnterpriseServices.DomainObjects2.Join("PriceBill_ID", "PriceBill_ID")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Goods_ID", "Goods_ID")]
        public DateTime? PriceBill_BeginDate { get; set; }
        #endregion 

        #region 促销结束时间
        /// <summary>
        /// 促销结束时间
        /// </summary>
        [LogicName("促销结束时间")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(PriceBill_Goods), "EndDate")]
        [DFPrompt("促销结束时间")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Goods_ID", "Goods_ID")]
        [Forks.EnterpriseServices.DomainObjects2.Join("PriceBill_ID", "PriceBill_ID")]
        public DateTime? PriceBill_EndDate { get; set; }
        #endregion

        #region 报价单位
        /// <summary>
        /// Unit has no Join or ReferenceTo, unlike Goods_Name or the date columns. Its attributes
        /// therefore link it to no other table, and the code that fills the row has to set it
        /// directly. The price columns are in the same position: ExecPrice, ExecType,
        /// BenchMark_Price and the three source prices are all plain values. Only the IDs, names
        /// and dates are tied to other tables through the attributes in this class.
        /// </summary>
        [LogicName("报价单位")]
        [DFPrompt("报价单位")]
        public String Unit { get; set; }
        #endregion 

        #region 报价单位--所属部门
        /// <summary>
        /// This column uses the same Buyer_ID to ID join as Buyer_Name. Both values therefore come
        /// from one Buyer record, and a change to the Buyer_ID join has to be made in both places
        /// to keep them in step. Unlike every column above it, it carries no LogicName or DFPrompt,
        /// so no display name or prompt is declared for it here. Besides this column, only User_ID
        /// lacks those two attributes.
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Organization_ID")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        public Int64? Buyer_Organization_ID { get; set; }
        #endregion 

        #region 查询用户
        /// <summary>
        /// The user whose query filled the row. A query empties and refills only its own user's
        /// rows and lists only those, so users querying at the same time keep their own rows.
        /// </summary>
        public Int64? User_ID { get; set; }
        #endregion 
    }
    #endregion 
}
