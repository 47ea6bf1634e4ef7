/*
 * Builds a view pairing each sale out-store with the entry time of its account bill, which
 * SaleAndOutStoreDiff_SaleOutStore_View joins on SaleOutStore_ID. The linker's UniqueID is exposed
 * as SaleOutStore_ID, next to the bill's EntryTime.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [DFClass]
    [MapToView]
    [LogicName("销售出库单对应的帐单信息_视图")]
    public class SaleOutStoreToAccountBill_ID_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            JoinAlias alias1 = new JoinAlias("linker", typeof(AccountBillSaleOutStoreLinker));
            JoinAlias alias2 = new JoinAlias("accountBill", typeof(AccountBill));


            DQueryDom dom = new DQueryDom(alias2);
            // The inner join keeps only account bills that have a matching linker row, and each
            // linker row sharing a bill's ID yields its own output row.
            dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(alias1), DQCondition.EQ(alias2, "ID", alias1, "ID"));

            #region 字段名改名

            SelectDom select = (SelectDom)dom.Build();
            select.Columns.AddExpression("accountBill.EntryTime", "EntryTime");
            select.Columns.AddExpression("linker.UniqueID", "SaleOutStore_ID");
            return select;

            #endregion
        }

		[LogicName("出库单号")]  
		public long? SaleOutStore_ID
		{
			get;set;
		}

        [LogicName("入帐时间")]
        public DateTime EntryTime { get; set; }
    }
}
