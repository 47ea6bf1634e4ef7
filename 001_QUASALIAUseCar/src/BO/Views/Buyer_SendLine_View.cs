/*
 * Builds a view with one row per buyer, pairing the buyer's ID with the ID of one available send
 * line whose details list that buyer. A correlated subquery does the lookup, and SendQueue is then
 * read from the detail row that matches both the buyer and the chosen line.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;

namespace QUASALIA.UseCar.BO.Views
{
    /// <summary>
    /// 客户送货路线_视图
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("客户送货路线_视图")]
    public class Buyer_SendLine_View:ICreateView
    {
        public ISqlDom CreateView()
        {
            JoinAlias detail=new JoinAlias("detail",typeof(SendLine_Detail));
            JoinAlias sendlineJoin=new JoinAlias("sendline",typeof(SendLine));
            JoinAlias buyer=new JoinAlias("buyer",typeof(Buyer));
            var dto2 = new DQueryDom(detail);
            dto2.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(sendlineJoin), DQCondition.EQ(detail, "SendLine_ID", sendlineJoin, "ID"));
            dto2.Columns.Add(DQSelectColumn.Field("ID",sendlineJoin));
            // The buyer alias is not in this subquery's own FROM, so this condition ties it to the
            // outer buyer row and the subquery is evaluated per buyer.
            dto2.Where.Conditions.Add(DQCondition.EQ(detail,"Buyer_ID",buyer,"ID"));
            dto2.Where.Conditions.Add(DQCondition.EQ(sendlineJoin, "Available", true));
            dto2.OrderBy.Expressions.Add(DQOrderByExpression.Create(sendlineJoin, "ID", true));
            // Top 1 keeps the scalar subquery to one value when a buyer sits on several available
            // lines, and the first under the ID ordering wins; a buyer on no available line gets a
            // NULL SendLine_ID.
            dto2.Range = SelectRange.Top(1);
            var dto = new DQueryDom(buyer)
                          {
                              Columns =
                                  {
                                      DQSelectColumn.Field("ID", "Buyer_ID"),
                                      DQSelectColumn.SubQuery(dto2, "SendLine_ID")
                                  }
                          };
            return dto.Build(DbProviderType.SqlClient);
        }

        /// <summary>
        /// 送货路线明细表的排序号
        /// </summary>
        [ReferenceTo(typeof(SendLine_Detail), "SendQueue")]
        [Join("SendLine_ID","SendLine_ID")]
        [Join("Buyer_ID", "Buyer_ID")]
        public int? SendQueue { get; set; }

        /// <summary>
        /// Filled for every row, since each row starts from a buyer; SendLine_ID stays nullable
        /// because the subquery may return nothing.
        /// </summary>
        public long Buyer_ID { get; set; }
        /// <summary>
        /// 送货路线编号
        /// </summary>
        public long? SendLine_ID { get; set; }
    }
}
