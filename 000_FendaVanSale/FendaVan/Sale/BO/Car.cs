/*
 * Vehicle master record with a capacity coefficient, carrier id, driver phone and the delivery
 * staff member tied to the vehicle.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>车辆</summary>
    [Serializable, DFClass, LogicName("车辆"), DmoTypeID(1536, 5)]
    public class Car : BaseInfo
    {
        [LogicName("车容系数")] public Money<decimal>? CarCapacityModulus { get; set; }
        [LogicName("承运商")] public long? Carry_ID { get; set; }
        [LogicName("车辆电话")] public string DriverTel { get; set; }
        /// <summary>
        /// Same delivery-staff role as Buyer.Staff_ID2.
        /// </summary>
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
    }
}
