/*
 * Builds a price-class pivot report over ClassPriceBill_View. Each goods row shows its code,
 * names, type, goods class and main unit, followed by one column per price class that holds that
 * class's price. AddQueryControls builds the filter controls and keeps four of the choice boxes in
 * fields. GetQueryDom reads those boxes to set query parameters and to find the price classes that
 * become columns; when none are selected, FieldStoreDict supplies every ClassPriceBill. The result
 * grid's columns are rebuilt on every query because the set of price-class columns changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.Utils;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.Sale.BO;
using System.Data;
using FendaVan.Sale;
using FendaVan.Sale.BO.Views;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 分类价格单据报表
    /// </summary>
    public class ClassPriceBillReport : ReportPageAuthorized<ClassPriceBill_View>
    {
        /// <summary>
        /// Set in AddQueryControls and read in GetQueryDom: the display values of the goods class,
        /// brand and product-line boxes become query parameters, and the price-class box gives the
        /// IDs that become columns.
        /// </summary>
        private DFChoiceBox _goodsClassSelect;
        private DFChoiceBox _classprice;
        private DFChoiceBox _catalog33Select;
        private DFChoiceBox _catalog34Select;

        protected override string Caption
        {
            get { return "分类价格表"; }
        }

        protected override string RoleName
        {
            get
            {
                // Built from Caption, so changing the caption also changes the role name this page
                // is authorised by.
                return "分类价格单." + Caption;
            }
        }

        /// <summary>
        /// 设置源文件输出
        /// </summary>
        /// <param name="form"></param>
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Set before the base call that builds the form.
            EnableExcelExport = true;
            base.InitForm(form);//生成Form
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Each filter below puts its label and its control on row i; the ++i inside the
            // control's call then moves on to the next row.
            TableLayoutPanel tlpLayout = new TableLayoutPanel(2, 9);
            vPanel.Add(tlpLayout);

            // 查询条件
            int i = 0;
            //价格分类
            tlpLayout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ClassPrice_Name"], 4));
            // The multi-select link turns each selected string value into a long with long.Parse,
            // so every value must be a whole number.
            _classprice = tlpLayout.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ClassPrice_ID"], "价格分类全部"), s => long.Parse(s)), "ClassPrice_ID"));

            //存货分类
            tlpLayout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4));
            _goodsClassSelect = tlpLayout.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID"));

            //存货品牌
            tlpLayout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4));
            _catalog33Select = tlpLayout.Add(1, 2, i, ++i, mQueryContainer.Add( QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true), "Catalog33_ID"));

            //产品线
            tlpLayout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4));
            _catalog34Select = tlpLayout.Add(1, 2, i, ++i, mQueryContainer.Add( QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), "Catalog34_ID"));
            
            //存货
            tlpLayout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], 4));
            tlpLayout.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));

            //更新时间
            tlpLayout.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["PriceUpdateTime"], 4));
            // The update-time range starts at today's date, with no time part.
            tlpLayout.Add(1, 2, i, ++i, QueryCreator.TimeRange(mDFInfo.Fields["PriceUpdateTime"], mQueryContainer, "MinPriceUpdateTime", "MaxPriceUpdateTime", DateTime.Now.Date));
        }

        protected override DQueryDom GetQueryDom()
        {
            // These three parameters are set before base.GetQueryDom() builds the query, each from
            // the display text of its tree-style choice box.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(_goodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(_catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(_catalog34Select.DisplayValue);
            DQueryDom queryDom = base.GetQueryDom();

            // Drops the columns the base query selected; only the grouped goods fields and the
            // per-price-class sums added below are returned.
            queryDom.Columns.Clear();

            JoinAlias goods = new JoinAlias("Goods", typeof(Goods));
            // A left join keeps rows whose Goods_ID has no matching Goods record.
            queryDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQDmoSource(goods), DQCondition.EQ(queryDom.From.RootSource.Alias, "Goods_ID", goods, "ID"));

            // Maps each price-class ID to its Name, which becomes that column's header; it stays
            // empty here when nothing is selected.
            var classpriceDict = new Dictionary<long, string>();
            var classprice = _classprice.GetValues();
            using (var context = new TransactionContext())
            {
                foreach (var item in classprice)
                {
                    long id = long.Parse(item);
                    // Loads one Name per selected ID inside a single transaction, committed once
                    // all the names are read.
                    classpriceDict.Add(id, BLUtil.GetEntityProperty<ClassPriceBill, string>(id, "Name", context.Session));
                }
                context.Commit();
            }

            //字段注册
            queryDom.Columns.Add(DQSelectColumn.Field("Goods_Code"));
            // Every plain column is also grouped, so the SUM columns below collapse the rows to
            // one per distinct goods row.
            queryDom.GroupBy.Expressions.Add(DQExpression.Field("Goods_Code"));//分组
            queryDom.Columns.Add(DQSelectColumn.Field("Goods_Names"));
            queryDom.GroupBy.Expressions.Add(DQExpression.Field("Goods_Names"));//分组
            queryDom.Columns.Add(DQSelectColumn.Field("Type"));
            queryDom.GroupBy.Expressions.Add(DQExpression.Field("Type"));//分组
            queryDom.Columns.Add(DQSelectColumn.Field("GoodsClass_Name"));
            queryDom.GroupBy.Expressions.Add(DQExpression.Field("GoodsClass_Name"));//分组
            queryDom.Columns.Add(DQSelectColumn.Field("MainUnit"));
            queryDom.GroupBy.Expressions.Add(DQExpression.Field("MainUnit"));//分组
            // No selection means every price class becomes a column, not none.
            if (classprice.Length == 0)
                FieldStoreDict(classpriceDict);
            foreach (var id in classpriceDict.Keys)
            {
                // Pivots one price class into its own column. With IDs 3 "A" and 7 "B", column "A"
                // sums ClassPrice only over rows whose ClassPrice_ID is 3; all other rows add
                // null. A goods with no price in class 7 therefore gets null under "B".
                DQSelectColumn column = DQSelectColumn.Create(
                    DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("ClassPrice_ID", id),
                    DQExpression.Field(("ClassPrice")),
                    DQExpression.Value(null))), classpriceDict[id].ToString());
                queryDom.Columns.Add(column);
            }
            // Only rows whose Available flag is true are counted.
            queryDom.Where.Conditions.Add(DQCondition.EQ("Available", true));

            //重新生成表头
            mResultGrid.Columns.Clear();
            // Columns are cleared and re-added on each query, because the number and names of the
            // price-class columns depend on the selection.
            CreateGridColumns(mResultGrid);
            return queryDom;
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }


        /// <summary>
        /// 将不同的分属机构价格分类划入相应的列
        /// </summary>
        /// <param name="classpriceDict"></param>
        private static void FieldStoreDict(IDictionary classpriceDict)
        {
            // Adds every ClassPriceBill's ID and Name to the given dictionary; the report uses it
            // when no price class was chosen.
            DQueryDom queryDom = new DQueryDom(new JoinAlias(typeof(ClassPriceBill)));
            //字段注册
            queryDom.Columns.Add(DQSelectColumn.Field("ID"));
            queryDom.Columns.Add(DQSelectColumn.Field("Name"));

            // Sorting by ID puts the price-class columns in a stable order from one run to the
            // next.
            queryDom.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID", true));

            // Each key is converted with Convert.ToInt64, so it matches the long keys that
            // GetQueryDom later reads from the same dictionary.
            using (var session = Dmo.NewSession())
            using (var dr = session.ExecuteReader(queryDom))
                while (dr.Read())
                    classpriceDict.Add(Convert.ToInt64(dr[0]), dr[1].ToString());
        }
    }
}
