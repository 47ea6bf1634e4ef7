/*
 * Base price bill with detail rows and a user list. Details hang off the bill through a
 * one-to-many join from the bill ID to each row's BasePrice_ID. User rows link by the same key,
 * but no collection of them is declared on the bill, so they are not loaded with it here.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>基本价格单</summary>
    [Serializable, DFClass, LogicName("基本价格单"), DmoTypeID(1536, 32)]
    public class BasePrice : Bill
    {

        /// <summary>
        /// Starts as an empty list, so a new bill never has null details.
        /// </summary>
        [LogicName("明细"), OneToMany(typeof(BasePrice_Detail)), Join("ID", "BasePrice_ID")]
        public List<BasePrice_Detail> Details { get; set; } = new List<BasePrice_Detail>();
    }

    /// <summary>基本价格单明细</summary>
    [Serializable, DFClass, LogicName("基本价格单明细")]
    public class BasePrice_Detail : Base
    {
        [LogicName("销售底价ID")] public long? BasePrice_ID { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("单价")] public Money<decimal>? Price { get; set; }
    }

    /// <summary>基本价格单适用用户</summary>
    [Serializable, DFClass, LogicName("基本价格单适用用户")]
    public class BasePrice_Users : Base
    {
        [LogicName("销售底价ID")] public long? BasePrice_ID { get; set; }
        [LogicName("用户")] public long? WPFUser_ID { get; set; }
    }
}
