using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WebPluginFramework.Install;

namespace QUASALIA.UseCar.DataPatch
{
    [DataPatch]
    public class Update_CarLoading_Delivered : IDataPatch
    {
        public void Execute(TransactionContext contexts)
        {
            // A loading bill is marked delivered when any detail's own sales out-store is in state
            // 1 or 4; it is never reset to 0 here.
            string sql1 = @"
Update UseCar_CarLoading set Delivered = 1
from UseCar_CarLoading_BillDetail a 
left outer join Sale_SaleOutStore c on a.SaleOutStore_ID = c.ID and a.BillType = 1
where (c.BillState=1 Or c.BillState=4) and UseCar_CarLoading.ID = a.CarLoading_ID
";
            contexts.Session.ExecuteSqlNonQuery(sql1);

        }
    }
}
