/*
 * Exposes every CarLoading_BillDetail row as a bare pair of bill type and bill ID, with
 * SaleOutStore_ID renamed to BillID because, depending on BillType, it can hold a sale out-store,
 * transfer-out or other out-store bill ID.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.UseCar.BO.Views
{
    [DFClass]
    [MapToView]
    [LogicName("")]
    public class CarLoading_BillDetail_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            JoinAlias billDetail = new JoinAlias("CarLoading_BillDetail", typeof (CarLoading_BillDetail));
            // No WHERE clause, so the view has exactly one row per bill-detail row, duplicates
            // included, and either column may be NULL.
            var dto=new DQueryDom(billDetail)
                        {
                            Columns =
                                {
                                    DQSelectColumn.Field("BillType", billDetail),
                                    DQSelectColumn.Field("SaleOutStore_ID", billDetail, "BillID")
                                }
                        };
            ISqlDom sql = dto.Build(DbProviderType.SqlClient);
            return sql;
        }

        //单据类型
        [LogicName("单据类型")]
        public NamedValue<单据类型>? BillType { get; set; }

        //单号
        [LogicName("单号")]
        public long? BillID { get; set; }
    }
}
