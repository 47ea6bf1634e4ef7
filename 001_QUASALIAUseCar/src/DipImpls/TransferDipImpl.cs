/*
 * Fills car and driver fields from a car loading bill whose ID is held as the transfer bill.
 * UpdateTransferInfo copies them onto an ITransferInfo and UpdateCarInfo copies them onto a
 * SaleOutStore. Both first pass NeedUpdate, then load the bill through ICarLoadingBL.
 */
using QUASALIA.UseCar.BL;
using QUASALIA.UseCar.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;

namespace QUASALIA.UseCar.DipImpls
{
	/// <summary>
	/// 调出单的DIP实现
	/// </summary>
	public class TransferDipImpl : ITransferDip
	{
		public void UpdateTransferInfo(ITransferInfo info, IDmoContext context)
		{
			if (!NeedUpdate(info)) return;

			var bl = BIFactory.Create<ICarLoadingBL>(context);
			CarLoading carLoading = bl.Load(info.TransferBillID.Value);

			if (carLoading != null)
			{
				info.TransferCar_DriverTel = carLoading.DriverTel;
				info.TransferCar_Name = carLoading.Car_Name;
				info.TransferCarrying_Name = carLoading.Carrying_Name;
				info.TransferDriver = carLoading.Driver;
			}
		}

		/// <summary>
		/// Needs both a transfer bill type and a transfer bill ID; type 单据类型_Sale.派车单 is skipped,
		/// so any other type leads to loading a CarLoading by that ID.
		/// </summary>
		static bool NeedUpdate(ITransferInfo info)
		{
			if (info.TransferBillType == null) return false;
			if (info.TransferBillID == null) return false;
			if (info.TransferBillType.Value == 单据类型_Sale.派车单) return false;

			return true;
		}

		public void UpdateCarInfo(SaleOutStore dmo, IDmoContext context)
		{
			// As in UpdateTransferInfo, a missing loading bill leaves the car fields as they were.
			if (!NeedUpdate(dmo)) return;

			var bl = BIFactory.Create<ICarLoadingBL>(context);
			CarLoading carLoading = bl.Load(dmo.TransferBillID.Value);
			if (carLoading == null) return;
			dmo.Car_ID = carLoading.Car_ID;
			dmo.DriverTel = carLoading.DriverTel;
			dmo.Staff_ID2 = carLoading.Staff_ID2;
			dmo.Car_Number = carLoading.Car_Number;
		}
	}
}
