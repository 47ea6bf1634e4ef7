/*
 * Defines a delivery route that stores a car, a delivery staff member (Staff_ID) and a handler
 * (Staff_ID2) as IDs, plus a print count excluded from DmoVersion. Car_Name, Staff_Name and
 * Staff_Name2 are not separate values. Each is declared as a reference to the Name of Car or
 * Staff, joined on the matching ID property, so it follows that ID. The class-level prompts label
 * the ID and Name properties for data forms. Details links one-to-many to SendLine_Detail rows,
 * joined from this route's ID to their SendLine_ID.
 */
using System;

using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;

namespace QUASALIA.UseCar.BO
{
    /// <summary>
    /// 送货线路
    /// </summary>
    [DmoTypeID(1408, 1)]
    [Serializable]
    [Forks.EnterpriseServices.LogicName("送货线路")]
    [DFClass]
    [Forks.EnterpriseServices.DataForm.DFCPrompt("单号", Property = "ID")]
    [Forks.EnterpriseServices.DataForm.DFCPrompt("送货线路名称", Property = "Name")]
    public class SendLine : BaseInfo
    {
        /// <summary>
        /// 车辆ID
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("车辆")]
        [Forks.EnterpriseServices.LogicName("车辆ID")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// 送货员
        /// </summary>
        [Forks.EnterpriseServices.LogicName("送货员")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// 经办人
        /// </summary>
        [Forks.EnterpriseServices.LogicName("经办人")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("打印次数")]
        public int? PrintDegree { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Car), "Name")]
        [Forks.EnterpriseServices.LogicName("车牌号")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Car_ID", "ID")]
        public string Car_Name { get; set; }

        /// <summary>
        /// 送货员
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Staff_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("送货员")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// 经办人
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Staff_ID2", "ID")]
        [Forks.EnterpriseServices.LogicName("经办人")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public string Staff_Name2 { get; set; }

        /// <summary>
        /// Starts as an empty collection, so a new route can add customer rows without a null
        /// check. SendLine_DetailCollection.IsExist can be used to avoid adding the same buyer
        /// twice.
        /// </summary>
        private SendLine_DetailCollection mDetails = new SendLine_DetailCollection();

        /// <summary>
        /// 送货路线客户明细
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.OneToMany(typeof(SendLine_Detail))]
        [Forks.EnterpriseServices.DomainObjects2.Join("ID", "SendLine_ID")]
        public SendLine_DetailCollection Details { get { return mDetails; } set { mDetails = value; } }
    }
}
