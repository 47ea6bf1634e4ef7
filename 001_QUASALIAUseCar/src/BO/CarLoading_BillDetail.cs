/*
 * Represents one row of a car-loading bill that points at an outbound bill through SaleOutStore_ID
 * together with BillType, with its loading start and end times, remark, original bill type and
 * send order. Car_ID is declared as a reference to CarLoading.Car_ID, joined from this row's
 * CarLoading_ID to CarLoading.ID, so a row carries the car of the bill it belongs to. The other
 * properties, from OrderTime onward except Car_ID, are marked NonDmoProperty and DmoVersion
 * Ignore. They hold order, store, buyer, staff, department and quantity values that this class
 * does not look up or compute itself. The two difference properties at the end are derived from
 * those quantities on each read and have no setters.
 */
using System;
using System.Linq;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using System.Security.Cryptography;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BO;

namespace QUASALIA.UseCar.BO
{
    /// <summary>
    /// 装车单单据明细
    /// </summary>
    [Serializable]
    [Forks.EnterpriseServices.LogicName("装车单单据明细")]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class CarLoading_BillDetail : Base
    {
        /// <summary>
        /// Backing field for Car_ID. Its accessors add no logic, so the field and the property
        /// always hold the same value. The mapping attributes on Car_ID, not this field, tie the
        /// value to CarLoading.Car_ID.
        /// </summary>
        private long? mCar_ID;

        /// <summary>
        /// 装车单ID
        /// </summary>
        [Forks.EnterpriseServices.LogicName("装车单ID")]
		public long CarLoading_ID { get; set; }

        /// <summary>
        /// 出库单ID
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("单号")]
        [Forks.EnterpriseServices.LogicName("出库单ID")]
		public long? SaleOutStore_ID { get; set; }

        /// <summary>
        /// 装车开始时间
        /// </summary>
        [Forks.EnterpriseServices.LogicName("装车开始时间")]
		public DateTime? BeginDate { get; set; }

        /// <summary>
        /// 装车结束时间
        /// </summary>
        [Forks.EnterpriseServices.LogicName("装车结束时间")]
		public DateTime? EndDate { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Forks.EnterpriseServices.LogicName("备注")]
		public string Remark { get; set; }

        /// <summary>
        /// 单据类型
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单据类型")]
		public Forks.Utils.NamedValue<单据类型>? BillType { get; set; }

        /// <summary>
        /// 单据类型
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单据类型")]
		public short? OriginBillType { get; set; }

        /// <summary>
        /// 顺序号
        /// </summary>
        [Forks.EnterpriseServices.LogicName("顺序号")]
		public int? SendQueue { get; set; }

        /// <summary>
        /// 订货时间
        /// </summary>
        [Forks.EnterpriseServices.LogicName("订货时间")]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
		public DateTime? OrderTime { get; set; }

        /// <summary>
        /// 发货时间
        /// </summary>
        [Forks.EnterpriseServices.LogicName("发货时间")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		public DateTime? LoadTime { get; set; }

        /// <summary>
        /// 单据状态
        /// </summary>
        [Forks.EnterpriseServices.LogicName("单据状态")]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
		public Forks.Utils.NamedValue<单据状态>? BillState { get; set; }

        /// <summary>
        /// 仓库ID
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("仓库")]
        [Forks.EnterpriseServices.LogicName("仓库ID")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		public long? Store_ID { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("订单号")]
        [Forks.EnterpriseServices.LogicName("订单ID")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		public long? Order_ID { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>
        [Forks.EnterpriseServices.LogicName("仓库")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		public string Store_Name { get; set; }

		/// <summary>
        /// ${购货客户}ID
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("${购货客户}")]
		[Forks.EnterpriseServices.LogicName("${购货客户}ID")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		public long? Buyer_ID { get; set; }

		/// <summary>
        /// 业务员ID
		/// </summary>
		[Forks.EnterpriseServices.DataForm.DFPrompt("业务员")]
        [Forks.EnterpriseServices.LogicName("业务员ID")]
		[Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		[FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
		public long? Staff_ID { get; set; }

		#region Temp
		/// <summary>
		/// 业务员
		/// </summary>
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		[Forks.EnterpriseServices.LogicName("业务员")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
		public string Staff_Name
		{
			// The accessors hold no logic, so this name is not derived from Staff_ID. If only one
			// of the two is assigned, they can disagree.
			get;
			// Assignment stores the value as given, with no trimming, lookup or check against
			// Staff_ID.
			set;
		}

        /// <summary>
        /// 送货地址
        /// </summary>
        [Forks.EnterpriseServices.LogicName("送货地址")]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        public string DeliverAddress { get; set; } 
        /// <summary>
        /// ${购货客户}编号
        /// </summary>
        [Forks.EnterpriseServices.LogicName("${购货客户}编号")]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// ${购货客户}名称/调入仓库
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("${购货客户}名称/调入仓库")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("部门")]
        public long? Dept_ID { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// 主单位数量
        /// </summary>
        [Forks.EnterpriseServices.LogicName("主单位数量")]
        [Forks.EnterpriseServices.DataForm.DFPrompt("实际数量")]
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        public Money<decimal>? MainUnitNums { get; set; }

		/// <summary>
		/// 运输基数
		/// </summary>
		[Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		[FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("运输基数")]
        public Money<decimal>? TransitBase { get; set; }

		/// <summary>
		/// 实际辅数量
		/// </summary>
		[Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		[FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("实际辅数量")]
        public Money<decimal>? SecondaryUnit1Nums { get; set; }

		/// <summary>
        /// 计划辅数量
		/// </summary>
		[Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		[FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("计划辅数量")]
        public Money<decimal>? PlanSecondaryUnit1Nums { get; set; }

		/// <summary>
        /// 运输车辆
		/// </summary>
        [Forks.EnterpriseServices.LogicName("运输车辆")]
        [Forks.EnterpriseServices.DomainObjects2.Join("CarLoading_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(CarLoading), "Car_ID")]
		public long? Car_ID { get { return mCar_ID; } set { mCar_ID = value; } }

		/// <summary>
		/// 计划数量
		/// </summary>
		[Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
		[FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("计划数量")]
        public Money<decimal>? PlanMainUnitNums { get; set; }

        /// <summary>
        /// 差异辅数量
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("差异辅数量")]
        public Money<decimal>? SecondaryUnit1NumDiffer
        {
            // This property is read-only and computed from PlanSecondaryUnit1Nums and
            // SecondaryUnit1Nums on every access. With no setter, it can never hold a difference
            // that disagrees with its two inputs.
            get
            {
                // A missing plan or actual value gives null instead of being treated as zero. So a
                // row with plan 10 and no actual shows no difference rather than 10.
                if (this.PlanSecondaryUnit1Nums == null ||this.SecondaryUnit1Nums ==null)return null;
                // The result is plan minus actual: plan 10 and actual 8 give 2, and actual 12
                // gives -2. The cast keeps the result in the nullable type the property returns.
                return (Money<decimal>?)(this.PlanSecondaryUnit1Nums - this.SecondaryUnit1Nums);
            }
        } 
        /// <summary>
        /// 差异数量
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.NonDmoProperty]
        [FendaVan.WPFFrameworks.DmoVersion(Ignore = true)]
        [Forks.EnterpriseServices.LogicName("差异数量")]
        public Money<decimal>? MainUnitNumDiffer
        {
            // Uses the same scheme as SecondaryUnit1NumDiffer, but compares the main-unit
            // quantities PlanMainUnitNums and MainUnitNums on each read.
            get
            {
                // Returns null only when a quantity is missing. A zero quantity is not missing, so
                // plan 0 and actual 5 still produce -5.
                if (this.PlanMainUnitNums == null || this.MainUnitNums == null) return null;
                // The result is plan minus actual: plan 100 and actual 96.5 give 3.5. A negative
                // result means more was recorded than was planned.
                return (Money<decimal>?)(this.PlanMainUnitNums - this.MainUnitNums);
            }
        }
		#endregion
    }
}
