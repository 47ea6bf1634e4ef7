/*
 * Domain object for a car-loading bill (装车单), described to the framework through attributes.
 * Stored fields hold IDs and values. Properties with ReferenceTo and Join are filled from related
 * records; for example, Car_ID supplies both Car_Name and CarCapacityModulus from Car. Detail rows
 * form a one-to-many collection joined from this bill's ID to CarLoading_ID. A new bill starts
 * dated now and not delivered.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using FendaVan.Sale.BL;

namespace QUASALIA.UseCar.BO
{
    [DFClass]
    [Serializable]
    [LogicName("装车单")]
    [DmoTypeID(1024, 25)]
    [DFCPrompt("装车单号", Property = "ID")]
    public class CarLoading : Bill, IOrigionBillBL
    {
        #region 构造
        public CarLoading()
            : base()
        {
            // DateTime is a value type, so without this line BillDate would be DateTime.MinValue
            // on a new bill, not an empty value.
            this.BillDate = DateTime.Now;
            // A new bill starts as not delivered.
            this.Delivered = false;
        }
        #endregion

        #region 属性

        private Nullable<long> mTransportCompany_ID;
        [LogicName("运输公司")]
        public Nullable<long> TransportCompany_ID
        {
            get
            {
                return this.mTransportCompany_ID;
            }
            set
            {
                this.mTransportCompany_ID = value;
            }
        }

        /// <summary>
        /// Car_ID is required through DFNotEmpty. It is the join key for Car_Name and
        /// CarCapacityModulus.
        /// </summary>
        private Nullable<long> mCar_ID;
        [LogicName("运输车辆")]
        [DFNotEmpty]
        public Nullable<long> Car_ID
        {
            get
            {
                return mCar_ID;
            }
            set
            {
                mCar_ID = value;
            }
        }

        /// <summary>
        /// AccountingUnit_ID is the join key for both AccountingUnit_Name and
        /// AccountingUnit_Organization_ID.
        /// </summary>
        private Nullable<long> mAccountingUnit_ID;
        [LogicName("会计单位")]
        public Nullable<long> AccountingUnit_ID
        {
            get
            {
                return mAccountingUnit_ID;
            }
            set
            {
                mAccountingUnit_ID = value;
            }
        }

        /// <summary>
        /// Staff_ID2 is the join key for Staff_Name2 and holds the delivery staff.
        /// </summary>
        private Nullable<long> mStaff_ID2;
        [LogicName("送货人员")]
        public Nullable<long> Staff_ID2
        {
            get
            {
                return mStaff_ID2;
            }
            set
            {
                mStaff_ID2 = value;
            }
        }

        private string mDriverTel;
        [LogicName("司机电话")]
        public string DriverTel
        {
            get
            {
                return this.mDriverTel;
            }
            set
            {
                this.mDriverTel = value;
            }
        }

        /// <summary>
        /// The collection is created up front, so BillDetails is not null on a new object unless
        /// the setter assigns null.
        /// </summary>
        private CarLoading_BillDetailCollection mBillDetails =
                new CarLoading_BillDetailCollection();
        [OneToMany(typeof(CarLoading_BillDetail), "SendQueue")]
        [Join("ID", "CarLoading_ID")]
        public CarLoading_BillDetailCollection BillDetails
        {
            get { return mBillDetails; }
            set { mBillDetails = value; }
        }

        /// <summary>
        /// BillDate is required and carries AsBillDate, which marks it as the bill's date for the
        /// framework.
        /// </summary>
        private DateTime mBillDate;
        [LogicName("单据日期")]
        [DFNotEmpty]
        [AsBillDate]
        public DateTime BillDate
        {
            get
            {
                return this.mBillDate;
            }
            set
            {
                this.mBillDate = value;
            }
        }

        /// <summary>
        /// The stores are kept as text, not as a foreign key, so no Join fills in names from this
        /// value. Store_Names is stored beside it.
        /// </summary>
        private string mStore_IDs;
        [LogicName("仓库号")]
        [DFPrompt("仓库号")]
        public string Store_IDs
        {
            get { return mStore_IDs; }
            set { mStore_IDs = value; }
        }

        private string mStore_Names;
        [LogicName("仓库")]
        [DFPrompt("仓库")]
        public string Store_Names
        {
            get { return mStore_Names; }
            set { mStore_Names = value; }
        }

        /// <summary>
        /// StoreNames is separate from Store_Names. It carries NonDmoProperty and has no backing
        /// field or Join.
        /// </summary>
        [LogicName("仓库")]
        [NonDmoProperty]
        public string StoreNames { get; set; }

        private Nullable<long> mCarrying_ID;
        [LogicName("承运方")]
        public Nullable<long> Carrying_ID
        {
            get
            {
                return this.mCarrying_ID;
            }
            set
            {
                this.mCarrying_ID = value;
            }
        }

        /// <summary>
        /// CarCubageDiff is a nullable Money value, so an unset difference stays null rather than
        /// zero.
        /// </summary>
        private Money<decimal>? mCarCubageDiff;
        [LogicName("车容差异")]
        public Money<decimal>? CarCubageDiff
        {
            get
            {
                return this.mCarCubageDiff;
            }
            set
            {
                this.mCarCubageDiff = value;
            }
        }

        private Money<decimal>? mTransitBase;
        [LogicName("运输基数")]
        public Money<decimal>? TransitBase
        {
            get
            {
                return this.mTransitBase;
            }
            set
            {
                this.mTransitBase = value;
            }
        }

        /// <summary>
        /// Car_Number and Driver have no Join and live on the bill itself. They keep whatever value
        /// was written, even if the car record changes later.
        /// </summary>
        private string mCar_Number;
        [LogicName("车牌号")]
        public string Car_Number
        {
            get { return mCar_Number; }
            set { mCar_Number = value; }
        }

        private string mDriver;
        [LogicName("司机")]
        public string Driver
        {
            get { return mDriver; }
            set { mDriver = value; }
        }


        /// <summary>
        /// AllNum carries NonDmoProperty like StoreNames and is an auto-property with no Join.
        /// </summary>
        [LogicName("总数")]
        [NonDmoProperty]
        public Money<decimal>? AllNum
        {
            get;
            set;
        }

        private bool mDelivered;
        [LogicName("已发货")]
        public bool Delivered
        {
            get { return mDelivered; }
            set { mDelivered = value; }
        }

        /// <summary>
        /// 送货客户数量
        /// </summary>
        private int mBuyerCount;
        /// <summary>
        /// BuyerCount is a non-nullable int, so it reads 0 until it is set.
        /// </summary>
        [LogicName("送货客户数量")]
        public int BuyerCount
        {
            get { return mBuyerCount; }
            set { mBuyerCount = value; }
        }

        /// <summary>
        /// 送货路线
        /// </summary>
        private Nullable<long> mSendLine_ID;
        /// <summary>
        /// SendLine_ID is the join key for SendLine_Name.
        /// </summary>
        [LogicName("送货路线")]
        public Nullable<long> SendLine_ID
        {
            get { return mSendLine_ID; }
            set
            {
                mSendLine_ID = value;
            }
        }


        private short? mOriginBillTypeId;
        public Nullable<short> OriginBillTypeId
        {
            get
            {
                return mOriginBillTypeId;
            }
            set
            {
                mOriginBillTypeId = value;
            }

        }
        private long? mOriginBillId;
        public Nullable<long> OriginBillId
        {
            get
            {
                return mOriginBillId;
            }
            set
            {
                mOriginBillId = value;
            }

        }

        /// <summary>
        /// 送货路线
        /// </summary>
        [Join("SendLine_ID", "ID")]
        [ReferenceTo(typeof(SendLine), "Name")]
        [LogicName("送货路线")]
        public string SendLine_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Car_Name is filled from Car's Name through Car_ID.
        /// </summary>
        [ReferenceTo(typeof(Car), "Name")]
        [Join("Car_ID", "ID")]
        [LogicName("运输车辆")]
        public string Car_Name
        {
            get;
            set;
        }

        [ReferenceTo(typeof(AccountingUnit), "Name")]
        [Join("AccountingUnit_ID", "ID")]
        [LogicName("会计单位")]
        public string AccountingUnit_Name
        {
            get;
            set;
        }

        /// <summary>
        /// AccountingUnit_Organization_ID holds the organization that the joined accounting unit
        /// belongs to, read through AccountingUnit_ID.
        /// </summary>
        [ReferenceTo(typeof(AccountingUnit), "Organization_ID")]
        [Join("AccountingUnit_ID", "ID")]
        [LogicName("会计单位所属机构")]
        public Nullable<long> AccountingUnit_Organization_ID
        {
            get;
            set;
        }

        [Join("TransportCompany_ID", "ID")]
        [LogicName("运输公司")]
        [ReferenceTo(typeof(TransportCompany), "Name")]
        public string TransportCompany_Name
        {
            get;
            set;
        }

        /// <summary>
        /// CarCapacityModulus is read from the joined Car. Nullable&lt;Money&lt;decimal&gt;&gt; is
        /// the same type as Money&lt;decimal&gt;? used above.
        /// </summary>
        [Join("Car_ID", "ID")]
        [LogicName("车容系数")]
        [ReferenceTo(typeof(Car), "CarCapacityModulus")]
        public Nullable<Money<decimal>> CarCapacityModulus
        {
            get;
            set;
        }

        [Join("Carrying_ID", "ID")]
        [LogicName("承运方")]
        [ReferenceTo(typeof(Carrying), "Name")]
        public string Carrying_Name
        {
            get;
            set;
        }


        /// <summary>
        /// Staff_Name2 is filled from Staff's Name through Staff_ID2.
        /// </summary>
        [LogicName("送货人员")]
        [ReferenceTo(typeof(Staff), "Name")]
        [Join("Staff_ID2", "ID")]
        public string Staff_Name2
        {
            get;
            set;
        }


        #endregion

    }
}
