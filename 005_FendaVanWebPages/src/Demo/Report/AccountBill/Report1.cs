/*
 * Defines a multi-level report page over AccountBill_Detail_Analyse_View, limited to rows created
 * in the current year. The group columns form one chain, linked by NextGroupColumnName: month,
 * then first-level class, then second-level class, then goods name. The goods code column is
 * attached to the goods name group. Quantity and amount are the result columns. Report2 uses the
 * same source and filter but groups differently.
 */
using System;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.SqlDoms;

namespace FendaVan.Web.Pages.Demo.Report.AccountBill
{
    [PageFunction("部门明细报表1")]
    class Report1 : MultiLevelReportPage<AccountBill_Detail_Analyse_View>
    {
        /// <summary>
        /// 设置页面的显示名称
        /// </summary>
        protected override string Caption
        {
            get { return "报表一"; }
        }

        protected override void CheckRole()
        {
        }

        #region 查询条件
        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            DQueryDom dom = base.GetQueryDom();
            // The comparison is strict. If today falls in year Y, a row whose CreateDate is
            // exactly midnight on 1 January of Y is left out.
            dom.Where.Conditions.Add(DQCondition.GreaterThan("CreateDate", new DateTime(BLContext.Now.Year, 1, 1)));

            return dom;
        }
        #endregion

        #region 配置
        protected override GroupColumnCollection CreateGroupColumns()
        {
            GroupColumnCollection groups = new GroupColumnCollection();

            // Each group has display text and a separate key. Here the text is the formatted month
            // and the key is Year * 100 + Month, so month 3 of a year ends in 03 and the keys sort
            // in time order.
            groups.Add(new GroupColumn("月份", DQExpression.DateToChar(DateFormat.CN_YYYYMM, "CreateDate"), DQExpression.Snippet<int>("Year(CreateDate)*100 + Month(CreateDate)"))
            { ColumnType = 1, NextGroupColumnName = "存货分类一" });
            groups.Add(new GroupColumn("存货分类一", DQExpression.Field("GoodsClass_TreeDeep1Name"), DQExpression.Field("GoodsClass_TreeDeep1ID"))
            { ColumnType = 1, NextGroupColumnName = "存货分类二" });
            groups.Add(new GroupColumn("存货分类二", DQExpression.Field("GoodsClass_TreeDeep2Name"), DQExpression.Field("GoodsClass_TreeDeep2ID"))
            { ColumnType = 1, NextGroupColumnName = "存货名称" });
            groups.Add(new GroupColumn("存货名称", DQExpression.Field("Goods_Name"), DQExpression.Field("Goods_ID"))
            { ColumnType = 1 });
            // The fourth argument names the goods name group. This column sets neither ColumnType
            // nor NextGroupColumnName, so the drill chain still ends at goods name.
            groups.Add(new GroupColumn("存货编码", DQExpression.Field("Goods_Code"), DQExpression.Field("Goods_ID"), "存货名称") { });
            return groups;
        }
        
        protected override ResultColumnCollection CreateResultColumns()
        {
            ResultColumnCollection results = new ResultColumnCollection();
            // Quantity is taken from UnitNum, not from the MainUnitNum field that the chart
            // reports use.
            results.Add(new ResultColumn("数量", DQExpression.Field("UnitNum")));
            results.Add(new ResultColumn("金额", DQExpression.Field("Money")));
            return results;
        }

        #endregion
    }
}
