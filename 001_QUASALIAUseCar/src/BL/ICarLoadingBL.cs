/*
 * Declares the business operations on car loading bills (CarLoading), on top of the generic bill
 * operations of IBillBL<CarLoading> and the data-table editing of IDFDataTableEditor. Besides the
 * loads, it covers setting the delivered flag and filling detail rows from out-store bills on
 * insert or on update. It also covers a head-office balance check, a print check for a given date
 * string, and filling store name and address on a bill detail. Every member declared here carries
 * Log(Disabled = true).
 */
using System.Collections.Generic;
using QUASALIA.UseCar.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.NamedValueTemplate;

namespace QUASALIA.UseCar.BL
{
    /// <summary>
    /// BusinessInterface names CarLoadingBL as the type behind this interface, and the DIP classes
    /// get an instance through BIFactory.Create&lt;ICarLoadingBL&gt;.
    /// </summary>
    [BusinessInterface(typeof(CarLoadingBL))]
    [LogicName("装车单")]
    public interface ICarLoadingBL : IBillBL<CarLoading>, IDFDataTableEditor
    {
        [Log(Disabled = true)]
        void SetDeliveredState(long id, bool delivered);

        [Log(Disabled = true)]
        CarLoading LoadTodayNoChecked(long car_ID );

        [Log(Disabled = true)]
        void SetDetailOutStoreInfo(CarLoading dmo);

        [Log(Disabled = true)]
        CarLoading LoadWithExtraInfo(long id);

        ///<summary>根据客户订单录入的装车单从出库单中导入商品明细
        /// <param name="saleOutStoreIDs">出库单ID列表</param>
        /// <param name="carID">所派车辆ID</param>
        /// <returns>装车单ID</returns>
        ///</summary>
        [Log(Disabled = true)]
        long InsertFromSaleOutStore(IEnumerable<long> saleOutStoreIDs, long carID);

        ///<summary>从调出单中导入商品明细
        /// <param name="saleOutStoreIDs">调出单ID列表</param>
        /// <param name="carID">所派车辆ID</param>
        /// <param name="sendLineID">路线ID</param>
        /// <param name="staffID">送货人ID</param>
        /// <param name="remark">备注</param>
        ///</summary>
        ///<returns>新建装车单ID</returns>
        [Log(Disabled = true)]
        long InsertFromSaleOutStore(IEnumerable<long> saleOutStoreIDs, long carID, long? sendLineID, long? staffID, string remark);

        ///<summary> 外部来源装车单,更新装车单
        /// <param name="saleOutStoreIDs">出库单ID列表</param>
        /// </summary>
        [Log(Disabled = true)]
        void UpdateFromSaleOutStore(IEnumerable<long> saleOutStoreIDs, CarLoading carLoading);

        [Log(Disabled = true)]
        void CheckHeadOffice_BalanceIsEnough(CarLoading dmo);

        [Log(Disabled = true)]
        void ValidateCanPrint(CarLoading dmo, string date);

        [Log(Disabled = true)]
        void SetInStoreNameAndAdress(CarLoading_BillDetail detail);
    }
}
