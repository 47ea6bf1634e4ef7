/*
 * Builds grouped aggregate queries over UnitSaleReportCache for drill-down detail views of unit
 * sales. Each class selects the ShowFieldName column, groups by it and adds one or more
 * aggregates. Each query takes the inherited Conditions plus an equality filter,
 * ConditionFieldName = ConditionFieldValue, which narrows the rows to a single value of that
 * field. Names added to SumColumns mark which result columns get totals. GetSortFieldExpression
 * turns a sort key back into the expression the query must sort on, so its keys have to match the
 * names the query uses.
 */
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using QUASALIA.Report.BO;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Web.Pages.Reports.SaleAnalyseSimpleReport_
{
    /// <summary>
    /// Combines quantity, average price and amount per display value and per day, so one display
    /// value yields one row for each DayOfEntryTime it has in the cache.
    /// </summary>
    internal class UnitSaleReportDetail_All_Goods_Date : UnitSaleReportDetailLayer3Base
    {
        protected override DQueryDom BuildQueryDom()
        {
            var query = new DQueryDom(new JoinAlias(typeof(UnitSaleReportCache)));

            query.Columns.Add(DQSelectColumn.Field(ShowFieldName));
            query.Columns.Add(DQSelectColumn.Field("DayOfEntryTime"));
            query.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
            // UnitSaleReport builds the average price column and also supplies the matching sort
            // expression that GetSortFieldExpression returns for the 销售均价 key.
            UnitSaleReport.AddAvgPriceColumn(query);
            query.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
            query.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
            query.GroupBy.Expressions.Add(DQExpression.Field("DayOfEntryTime"));
            // The initial ordering uses the same summed Num expression that GetSortFieldExpression
            // returns for the SUM(Num) key, so the default order and a user-chosen sort on that
            // column agree.
            query.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));

            foreach (IDQExpression condition in Conditions)
                query.Where.Conditions.Add(condition);

            // This filter is added after the inherited conditions, so the rows stay restricted to
            // the value given for ConditionFieldName on top of any other filters.
            query.Where.Conditions.Add(DQCondition.EQ(ConditionFieldName, ConditionFieldValue));

            // Marks the aggregate result columns that are to be totalled.
            SumColumns.Add("SUM(Num)");
            SumColumns.Add("SUM(Price)");
            SumColumns.Add("SUM(Money)");
            return query;
        }

        /// <summary>
        /// Maps a sort key to a query expression; any key not matched below falls through to null.
        /// </summary>
        protected override IDQExpression GetSortFieldExpression(string sortField)
        {
            if (sortField == ShowFieldName)
                return base.GetSortFieldExpression(sortField);
            if (sortField == "DayOfEntryTime")
                return base.GetSortFieldExpression("DayOfEntryTime");
            if (sortField == "销售均价")
                return UnitSaleReport.ReturnOrderByOfAvgPrice();
            if (sortField == "SUM(Num)")
               return DQExpression.Sum(DQExpression.Field("Num"));
            if (sortField == "SUM(Money)")
                return DQExpression.Sum(DQExpression.Field("Money"));
            
            return null;
        }
    }

    /// <summary>
    /// Amount-only variant: one row per display value with its summed Money, initially ordered by
    /// that sum.
    /// </summary>
    public class UnitSaleReportDetail_Money : UnitSaleReportDetailBase
    {
        protected override DQueryDom BuildQueryDom()
        {
            var query = new DQueryDom(new JoinAlias(typeof (UnitSaleReportCache)));

            query.Columns.Add(DQSelectColumn.Field(ShowFieldName));
            query.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
            query.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
            query.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Money")), true));

            foreach (IDQExpression condition in Conditions)
                query.Where.Conditions.Add(condition);

            query.Where.Conditions.Add(DQCondition.EQ(ConditionFieldName, ConditionFieldValue));

            SumColumns.Add("SUM(Money)");
            return query;
        }

        protected override IDQExpression GetSortFieldExpression(string sortField)
        {
            if (sortField == ShowFieldName)
                return base.GetSortFieldExpression(sortField);
            if (sortField == "SUM(Money)")
                return DQExpression.Sum(DQExpression.Field("Money"));
            return null;
        }
    }


    /// <summary>
    /// Quantity-only variant with the same shape as UnitSaleReportDetail_Money, but built over Num.
    /// </summary>
    public class UnitSaleReportDetail_Num : UnitSaleReportDetailBase
    {
        protected override DQueryDom BuildQueryDom()
        {
            var query = new DQueryDom(new JoinAlias(typeof(UnitSaleReportCache)));

            query.Columns.Add(DQSelectColumn.Field(ShowFieldName));
            query.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
            query.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
            query.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));

            foreach (IDQExpression condition in Conditions)
                query.Where.Conditions.Add(condition);

            query.Where.Conditions.Add(DQCondition.EQ(ConditionFieldName, ConditionFieldValue));

            SumColumns.Add("SUM(Num)");
            return query;
        }

        protected override IDQExpression GetSortFieldExpression(string sortField)
        {
            if (sortField == ShowFieldName)
                return base.GetSortFieldExpression(sortField);
            if (sortField == "SUM(Num)")
                return DQExpression.Sum(DQExpression.Field("Num"));
            return null;
        }
    }

    /// <summary>
    /// Average-price-only variant; unlike the other classes it sets no initial order and adds no
    /// total columns, so its ordering comes only from GetSortFieldExpression.
    /// </summary>
    public class UnitSaleReportDetail_Price : UnitSaleReportDetailBase
    {
        protected override DQueryDom BuildQueryDom()
        {
            var query = new DQueryDom(new JoinAlias(typeof(UnitSaleReportCache)));

            query.Columns.Add(DQSelectColumn.Field(ShowFieldName));
            UnitSaleReport.AddAvgPriceColumn(query);
            query.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));

            foreach (IDQExpression condition in Conditions)
                query.Where.Conditions.Add(condition);

            query.Where.Conditions.Add(DQCondition.EQ(ConditionFieldName, ConditionFieldValue));


            return query;
        }

        protected override IDQExpression GetSortFieldExpression(string sortField)
        {
            if (sortField == ShowFieldName)
                return base.GetSortFieldExpression(sortField);
            if (sortField == "销售均价")
                return UnitSaleReport.ReturnOrderByOfAvgPrice();
            return null;
        }
    }
}
