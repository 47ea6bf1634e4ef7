/*
 * Sets BuyerCount on each car loading bill to the number of distinct buyers among its out-store
 * bill details.
 */
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WebPluginFramework.Install;

namespace QUASALIA.UseCar.DataPatch
{
    [DataPatch]
    public class Update_CarLoading_BuyerCount : IDataPatch
    {
        public void Execute(TransactionContext contexts)
        {
            // Only BillType 1 rows join an out-store, so other rows give a null Buyer_ID that
            // COUNT DISTINCT skips: buyers A, A, B plus one other-type row give 2. Bills without
            // detail rows keep their value.
            const string sql1 = @"
WITH billdetail(buyercount,CarLoading_ID)AS (SELECT COUNT(DISTINCT saleOutStore.Buyer_ID),BillDetail.CarLoading_ID FROM dbo.UseCar_CarLoading_BillDetail AS BillDetail LEFT OUTER JOIN dbo.Sale_SaleOutStore AS saleOutStore ON BillDetail.SaleOutStore_ID = saleOutStore.ID AND BillDetail.BillType = 1 GROUP BY BillDetail.CarLoading_ID)
Update UseCar_CarLoading set  BuyerCount = d.buyercount
from billdetail d  
where  UseCar_CarLoading.ID = d.CarLoading_ID
";
            contexts.Session.ExecuteSqlNonQuery(sql1);

        }
    }
}
