using System;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;

namespace QUASALIA.UseCar.BO
{
    /// <summary>
    /// 送货路线客户明细
    /// </summary>
    [DFClass]
    [Serializable]
    [MapToTable("UseCar_SendLine_Detail")]
    [Forks.EnterpriseServices.LogicName("送货路线客户明细")]
    public class SendLine_Detail : Base
    {
		/// <summary>
        /// 送货路线ID
		/// </summary>
        [Forks.EnterpriseServices.LogicName("送货路线单ID")]
		public long? SendLine_ID { get; set; }

        /// <summary>
        /// 购货客户ID
        /// </summary>
        [Forks.EnterpriseServices.LogicName("购货客户ID")]
		public long? Buyer_ID { get; set; }

		/// <summary>
        /// 送货路线顺序
		/// </summary>
        [Forks.EnterpriseServices.LogicName("送货路线顺序")]
		public int? SendQueue { get; set; }

        /// <summary>
        /// ${购货客户}编号
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Code")]
        [Forks.EnterpriseServices.LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// ${购货客户}名称
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Name")]
        [Forks.EnterpriseServices.LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Dept_ID")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("部门")]
        public long? Dept_ID { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Dept_Name")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("部门")]
        public string Dept_Name { get; set; }


        /// <summary>
        /// 销售人员ID
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Staff_ID")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("销售人员ID")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// 销售人员
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Staff_Name")]
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// 送货地址
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Address")]
        [Forks.EnterpriseServices.LogicName("送货地址")]
        public string Address { get; set; }

        /// <summary>
        /// 车辆ID
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("车辆")]
        [Forks.EnterpriseServices.DomainObjects2.Join("SendLine_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("车辆ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(SendLine), "Car_ID")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(SendLine), "Available")]
        [Forks.EnterpriseServices.DomainObjects2.Join("SendLine_ID", "ID")]
        public bool Available { get; set; }

        /// <summary>
        /// 送货路线名称
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(SendLine), "Name")]
        [Forks.EnterpriseServices.DomainObjects2.Join("SendLine_ID", "ID")]
        public string SendLine_Name { get; set; }
     }
}
