using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;


namespace QUASALIA.UseCar.BL
{
    /// <summary>
    /// 送货路线
    /// </summary>
    [LogicName("送货路线")]
    [BusinessInterface(typeof(SendLineBL))]
    [Log(Disabled = true)]
    public interface ISendLineBL : IBaseInfoBL<BO.SendLine>, IDFDataTableEditor
    {
        /// <summary>
        /// 根据门店查询该客户所对应的送货路线,送货路线所对应的是车辆信息
        /// </summary>
        /// <param name="buyerID">门店ID</param>
        /// <returns>送货路线(送货线路为0或空,返回为空)</returns>
        Car GetCarByBuyerID(long buyerID);


        /// <summary>
        /// 根据车辆 和门店查询队列号
        /// </summary>
        int? GetSendQueue(long car_ID , long buyer_ID);


    }
}
