/*
 * Row holding the code a buyer uses for a goods item, stored as BuyerCode on top of the base
 * columns.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>客户存货编码_客户</summary>
    [Serializable, DFClass, LogicName("客户存货编码_客户")]
    public class BuyerGoodsCode_Buyer : Base
    {
        [LogicName("客户对应码")] public string BuyerCode { get; set; }
    }
}
