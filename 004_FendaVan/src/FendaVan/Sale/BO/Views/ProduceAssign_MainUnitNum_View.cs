/*
 * Builds a database view that totals production task detail rows per BigBuyerPreOrder_ID and
 * Goods_ID. CreateView roots a DQueryDom at the detail table and inner-joins each row to its
 * ProduceAssign header. It keeps only headers whose BillState is 已审核 or 已完毕 and groups by the
 * header's BigBuyerPreOrder_ID and the detail's Goods_ID. It then compiles the query for SQL
 * Server 2000 and appends the aggregate columns as raw SQL text.
 */
using System.Linq;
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
using FendaVan.WPFFrameworks;
using DataForm = Forks.EnterpriseServices.DataForm;
namespace FendaVan.Sale.BO.Views
{
     [DataForm.DFClass]
     [LogicName("生产任务单_生产数量_视图")]
     [MapToView]
     public class ProduceAssign_MainUnitNum_View : ICreateView
     {
          /// <summary>
          /// 创建试图的SQL
          /// </summary>
          public  ISqlDom CreateView()
          {
               // The alias name "ProduceAssign_Detail" is also written literally inside the
               // aggregate strings added after Build, so renaming it here breaks those columns.
               JoinAlias _link1 = new JoinAlias("ProduceAssign_Detail", typeof(ProduceAssign_Detail));
               JoinAlias produceAssign = new JoinAlias("ProduceAssign", typeof(ProduceAssign));
               var query = new DQueryDom(_link1);
               query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(produceAssign), DQCondition.EQ(_link1, "ProduceAssign_ID", produceAssign, "ID"));
               query.Columns.Add(DQSelectColumn.Field("BigBuyerPreOrder_ID", produceAssign));
               query.Columns.Add(DQSelectColumn.Field("Goods_ID", _link1));
               ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.Or(DQCondition.EQ(produceAssign, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核), DQCondition.EQ(produceAssign, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));
               query.GroupBy.Expressions.Add(DQExpression.Field(produceAssign, "BigBuyerPreOrder_ID"));
               query.GroupBy.Expressions.Add(DQExpression.Field(_link1,"Goods_ID"));
               // The aggregates are appended as raw text after Build. Because the statement is
               // grouped by the two fields above, each added column must be an aggregate.
               SelectDom sdDbmsSqlServer = (SelectDom)query.Build(DbProviderType.SqlServer2000Provider, DbmsType.SqlServer2000);
               sdDbmsSqlServer.Columns.AddExpression("Sum(ProduceAssign_Detail.MainUnitNum)", "MainUnitNum");
               sdDbmsSqlServer.Columns.AddExpression("Sum(ProduceAssign_Detail.SecondaryUnit1Num)", "SecondaryUnit1Num");
               // This is a plain average of detail prices, not weighted by quantity: details
               // priced 10 and 20 give 15 whatever their quantities.
               sdDbmsSqlServer.Columns.AddExpression("AVG(ProduceAssign_Detail.Price)", "Price");
               sdDbmsSqlServer.Columns.AddExpression("Sum(ProduceAssign_Detail.Money)", "Money");
               return sdDbmsSqlServer;
          }

          [LogicName("销售预报ID")]
          public long? BigBuyerPreOrder_ID { get; set; }
          [LogicName("出库数量")]
          public Money<decimal>? MainUnitNum { get; set; }
          [LogicName("出库价格")]
          public Money<decimal>? Price { get; set; }
          [LogicName("出库金额")]
          public Money<FendaVan.WPFFrameworks.金额>? Money { get; set; }
          public long Goods_ID { get; set; }
     }
}
