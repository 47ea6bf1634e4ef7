/*
 * Defines a price bill, the goods price rows on it and the customers it applies to. PriceBill owns
 * a Buyers list declared as joined from its ID to each PriceBill_Buyer row's PriceBill_ID.
 * PriceBill_Goods rows also carry a PriceBill_ID, but PriceBill declares no list of them, so that
 * ID is the only link between the two. The nested TName class holds field-name strings used for
 * price bill analysis.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO
{
    /// <summary>价格单</summary>
    [Serializable, DFClass, LogicName("价格单"), DmoTypeID(1536, 31)]
    public class PriceBill : Bill
    {
        /// <summary>
        /// A single string of buyer names kept apart from the Buyers list; nothing in this class
        /// keeps the two in step.
        /// </summary>
        [LogicName("购货客户名称")] public string Buyer_Names { get; set; }
        [LogicName("记录手工单的单号")] public string ManFillID { get; set; }

        /// <summary>价格单分析的字段名</summary>
        public static class TName
        {
            /// <summary>
            /// Each constant's value is spelled exactly like its own name, so a rename has to
            /// change both to keep them equal. Several match property names: ManFillID on
            /// PriceBill; BeginDate, EndDate, Goods_ID and Price on PriceBill_Goods; Buyer_ID and
            /// Buyer_Name on PriceBill_Buyer.
            /// </summary>
            public const string BeginDate = "BeginDate";
            public const string BillID = "BillID";
            public const string BuyerClass_ID = "BuyerClass_ID";
            public const string BuyerClass_Name = "BuyerClass_Name";
            public const string Buyer_Code = "Buyer_Code";
            public const string Buyer_ID = "Buyer_ID";
            public const string Buyer_Name = "Buyer_Name";
            public const string Buyer_Organization_ID = "Buyer_Organization_ID";
            public const string Catalog33_ID = "Catalog33_ID";
            public const string Catalog34_ID = "Catalog34_ID";
            public const string Dept_ID = "Dept_ID";
            public const string Dept_Name = "Dept_Name";
            public const string EndDate = "EndDate";
            public const string GoodsClass_ID = "GoodsClass_ID";
            public const string GoodsClass_Name = "GoodsClass_Name";
            public const string GoodsPrice = "GoodsPrice";
            public const string Goods_Code = "Goods_Code";
            public const string Goods_ID = "Goods_ID";
            public const string Goods_Name = "Goods_Name";
            public const string Goods_Type = "Goods_Type";
            public const string HeadOffice_Code = "HeadOffice_Code";
            public const string HeadOffice_ID = "HeadOffice_ID";
            public const string HeadOffice_Name = "HeadOffice_Name";
            public const string HeadOffice_Organization_ID = "HeadOffice_Organization_ID";
            public const string ManFillID = "ManFillID";
            public const string Price = "Price";
            public const string PriceBillMoney = "PriceBillMoney";
            public const string Remark = "Remark";
            public const string Staff_Name = "Staff_Name";
            public const string UnitNum = "UnitNum";
            public const string Zone_ID = "Zone_ID";
            public const string Zone_Name = "Zone_Name";
        }

        /// <summary>
        /// Starts as an empty list, so a new bill can take buyers without a null check. Each
        /// buyer's PriceBill_ID has to equal this bill's ID for the declared join to pair them.
        /// </summary>
        [LogicName("适用客户"), OneToMany(typeof(PriceBill_Buyer)), Join("ID", "PriceBill_ID")]
        public List<PriceBill_Buyer> Buyers { get; set; } = new List<PriceBill_Buyer>();
    }

    /// <summary>价格单存货</summary>
    [Serializable, DFClass, LogicName("价格单存货")]
    public class PriceBill_Goods : Base
    {
        [LogicName("促销开始时间")] public DateTime? BeginDate { get; set; }
        [LogicName("促销结束时间")] public DateTime? EndDate { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        /// <summary>
        /// LimitManner and LimitNum describe a promotion cap, and BeginDate and EndDate its window.
        /// All are independent nullable fields, and nothing here checks that BeginDate comes before
        /// EndDate.
        /// </summary>
        [LogicName("限量方式")] public NamedValue<限量方式>? LimitManner { get; set; }
        [LogicName("促销总量")] public Money<decimal>? LimitNum { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
        [LogicName("促销单ID")] public long? PriceBill_ID { get; set; }
        /// <summary>
        /// A free string naming the quoting unit for Price; it is not joined to any unit field on
        /// the goods.
        /// </summary>
        [LogicName("报价单位")] public string Unit { get; set; }
    }

    /// <summary>价格单适用客户</summary>
    [Serializable, DFClass, LogicName("价格单适用客户")]
    public class PriceBill_Buyer : Base
    {
        [LogicName("价格单")] public long? PriceBill_ID { get; set; }
        [LogicName("购货客户ID")] public long? Buyer_ID { get; set; }
        /// <summary>
        /// Declared as Buyer's Name, read where Buyer's ID equals this row's Buyer_ID. Writing it
        /// leaves Buyer_ID unchanged, so changing the buyer means changing the ID.
        /// </summary>
        [LogicName("购货客户名称"), ReferenceTo(typeof(Buyer), "Name"), Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }
    }
}
