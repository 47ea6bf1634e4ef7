using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BO;

namespace FendaVan.Sale.BL
{
    /// <summary>A bill made from another bill: the type (DmoTypeID) and ID of the bill it came from.</summary>
    public interface IOrigionBillBL
    {
        short? OriginBillTypeId { get; set; }
        long? OriginBillId { get; set; }
    }

    /// <summary>A bill that carries transport data taken from the bill that ships it (装车单 / 派车单).</summary>
    public interface ITransferInfo
    {
        NamedValue<单据类型>? TransferBillType { get; }
        long? TransferBillID { get; }
        string TransferCar_DriverTel { set; }
        string TransferCar_Name { set; }
        string TransferCarrying_Name { set; }
        string TransferDriver { set; }
    }

    /// <summary>Hook of the transport module: fills transport data on bills shipped by its bills.</summary>
    public interface ITransferDip
    {
        /// <summary>Fills the transport fields of the bill from the bill that ships it (in memory).</summary>
        void UpdateTransferInfo(ITransferInfo info, IDmoContext context);

        /// <summary>Copies car, driver phone and delivery staff from the shipping bill onto the out-store.</summary>
        void UpdateCarInfo(SaleOutStore dmo, IDmoContext context);
    }

    /// <summary>Hook of the car-loading module, called when out-store bills change.</summary>
    public interface IUseCarDip
    {
        /// <summary>Records whether the sales out-store has been delivered on the loading bills that hold it.</summary>
        void SetDeliveredState(long id, bool delivered, IDmoContext context);

        /// <summary>Throws when an unapproved loading bill still holds the bill.</summary>
        void CheckCarLoading(NamedValue<单据类型> billType, long billID, IDmoContext context);

        /// <summary>Throws when any loading bill holds the bill.</summary>
        void JudgeCanDelByCarLoading(NamedValue<单据类型> billType, long billID, IDmoContext context);
    }
}
