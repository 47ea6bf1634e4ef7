/*
 * Builds a stock report page that lays quantities out in two dimensions. Rows are grouped by goods
 * and by whichever descriptive fields the user ticks, and each chosen store gets its own summed
 * quantity column. AddQueryControls creates the filter, display-field, unit and display-format
 * controls and keeps the ones GetQueryDom reads later, so it must run before any query is built.
 * GetQueryDom extends the base query with grouped columns, SUM columns in the chosen unit and an
 * optional HAVING clause, then reshapes the grid to match. FieldStoreDict supplies every
 * authorised store when none are picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.DF;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Tools;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.Utils;
using FendaVan.Web.Pages.WebControls;
namespace FendaVan.Web.Pages.Reports.StoreDetail
{
    /// <summary>
    /// 库存二维查询
    /// </summary>
    public class StoreDetail2DReport : ReportPageAuthorized<StoreDetail_View>
    {
        #region Caption
        /// <summary>
        /// 库存二维查询
        /// </summary>
        protected override string Caption
        {
            // The caption is also the suffix of RoleName, so renaming it changes the permission
            // name that is checked.
            get { return "库存二维查询"; }
        }

        /// <summary>
        /// 权限名
        /// </summary>
        protected override string RoleName
        {
            // For example, this yields "储运报表.库存二维查询"; the permission entry must match this exact
            // string.
            get { return "储运报表." + Caption; }
        }


        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // The flag is set ahead of the base call; keep that order if the base initialisation
            // reads it while building the form.
            EnableExcelExport = true;
            base.InitForm(form);
        }
        #endregion
        #region Method
        /// <summary>
        /// 创建表格
        /// </summary>
        /// <param name="grid"></param>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is used because the selected columns change with every query;
            // GetQueryDom clears and re-adds it each time so the grid follows the current column
            // set.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// 仓库
        private ChoiceBox store;
        /// 存货分类
        private ChoiceBox goodsClassSelect;
        /// 存货品牌
        private ChoiceBox catalog33Select;
        /// 产品线
        private ChoiceBox catalog34Select;
        /// 显示字段
        private CheckBoxList showFieldList;
        /// 显示格式
        private CheckBoxList showTypeList;
        //单位
        private RadioButtonList rblUnit;
        /// <summary>
        /// 创建QUE查询控件。
        /// </summary>
        /// <param name="vPanel"></param>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // The main table has two columns, labels in column 0 and inputs in column 1, with one
            // row per filter; the tree-condition link goes into a separate one-cell table below
            // it.
            TableLayoutPanel table1 = new TableLayoutPanel(2, 13);
            HLayoutPanel queryOption = new HLayoutPanel();
            TableLayoutPanel othersTable = new TableLayoutPanel(1, 1);
            othersTable.Add(0, 1, 0, 1, queryOption);
            vPanel.Add(table1);
            vPanel.Add(othersTable);
            //仓库
            const int labelWidthOther = 4;
            // Each label is placed at (row, row + 1) and its input at (row, row += 1). C#
            // evaluates arguments left to right, so the input gets the same start row before row
            // advances. For example, with row = 0 both sit in row 0..1 and row becomes 1.
            int row = 0;
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Store_ID"], labelWidthOther));
            // The store box is not registered with mQueryContainer here. GetQueryDom reads its
            // selected values directly and turns each one into a per-store quantity column.
            store = table1.Add(1, 2, row, row += 1, QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Store_ID"], "授权仓库所有"));
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["CargoSpace"], labelWidthOther));
            // The identity converter keeps cargo-space values as strings, while the goods and
            // batch links below parse each value with long.Parse. A non-numeric value there
            // throws.
            table1.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["CargoSpace"], "Sale_货位"), s => s), "CargoSpace"));
            //生产日期
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["ProductionDate"], labelWidthOther));
            table1.Add(1, 2, row, row += 1, QueryCreator.TimeRange(this.mDFInfo.Fields["ProductionDate"], this.mQueryContainer, "MinPDate", "MaxPDate", null, null));
            //存货分类
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["GoodsClass_ID"], labelWidthOther));
            goodsClassSelect = table1.Add(1, 2, row, row += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID"));
            //存货品牌
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Catalog33_ID"], labelWidthOther));
            catalog33Select = table1.Add(1, 2, row, row += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true), "Catalog33_ID"));
            //产品线
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Catalog34_ID"], labelWidthOther));
            catalog34Select = table1.Add(1, 2, row, row += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), "Catalog34_ID"));
            //存货
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Goods_ID"], labelWidthOther));
            table1.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));
            //存货编码
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Goods_Code"], labelWidthOther));
            table1.Add(1, 2, row, row += 1, mQueryContainer.Add(QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_Code"]), "Goods_Code"));
            //存货名称
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["Goods_Name"], labelWidthOther));
            table1.Add(1, 2, row, row += 1, mQueryContainer.Add(QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_Name"]), "Goods_Name"));
            //批号
            table1.Add(0, 1, row, row + 1, new DFLabel(this.mDFInfo.Fields["BatchNo_ID"], labelWidthOther));
            table1.Add(1, 2, row, row += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"));
            //控制使用界面
            mQueryContainer.Add(queryOption.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), "添加存货分类条件")), "$tree");
            //显示字段
            table1.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", labelWidthOther), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            // Item values are the view field names that GetQueryDom looks up with FindByValue.
            // Only some of them are then added as grouped columns.
            showFieldList = new CheckBoxList();
            showFieldList.RepeatColumns = 6;
            showFieldList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            table1.Add(1, 2, row, row += 1, showFieldList);
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["ProductionDate"].Prompt, "ProductionDate"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            // A ListItem built from text alone reports that text as its Value, which is why
            // GetQueryDom can find these two items with FindByValue("总库存") and
            // FindByValue("显示仓库库存合计").
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("总库存"));
            showFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("显示仓库库存合计"));

            // Value "0" picks the main unit and "1" the secondary unit. GetQueryDom tests
            // Items[0].Selected, so the main-unit item must stay first.
            rblUnit = new RadioButtonList();
            rblUnit.Items.Add(new System.Web.UI.WebControls.ListItem("主单位", "0"));
            rblUnit.Items.Add(new System.Web.UI.WebControls.ListItem("辅单位", "1"));
            rblUnit.SelectedValue = "0";
            rblUnit.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            table1.Add(0, 1, row, row + 1, new SimpleLabel("显示单位"));
            table1.Add(1, 2, row, row += 1, rblUnit);

            //显示格式
            table1.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", labelWidthOther), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            showTypeList = new CheckBoxList();
            showTypeList.RepeatColumns = 6;
            showTypeList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            table1.Add(1, 2, row, row += 1, showTypeList);
            // Both check lists are registered by name in mQueryControls alongside the query
            // controls.
            mQueryControls.Add("显示格式", showTypeList);
            mQueryControls.Add("显示字段", showFieldList);
            // Row merging starts off and paging starts on. GetQueryDom finds these items by their
            // text, so the texts must not change.
            var showTypeFirst = new System.Web.UI.WebControls.ListItem("合并单元格"); showTypeFirst.Selected = false;
            var showTypeSecond = new System.Web.UI.WebControls.ListItem("分页");
            showTypeSecond.Selected = true;
            showTypeList.Items.Add(showTypeFirst);
            showTypeList.Items.Add(showTypeSecond);
        }

        /// <summary>
        /// 获得查询Dom。
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {
            //给出分类树各自的类型
            ((IDictionary<string, object>)mQueryContainer.Parameters)["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(goodsClassSelect.DisplayValue);
            ((IDictionary<string, object>)mQueryContainer.Parameters)["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(catalog33Select.DisplayValue);
            ((IDictionary<string, object>)mQueryContainer.Parameters)["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(catalog34Select.DisplayValue);
            // The three tree-field parameters are written just before this call, so they are
            // already in mQueryContainer.Parameters when the base query is built.
            DQueryDom dom = base.GetQueryDom();
            var goodsQueryAlias = new JoinAlias("Goods", typeof(Goods));
            // The inner join drops any stock row whose Goods_ID has no matching Goods record.
            dom.From.AddJoin(JoinType.Inner,
                             new DQDmoSource(goodsQueryAlias),
                             DQCondition.EQ(dom.From.RootSource.Alias, "Goods_ID", goodsQueryAlias, "ID"));
            // Maps store ID to store name for every selected store; the names become the headers
            // of the per-store columns. Selecting no store leaves it empty. A repeated ID would
            // make Dictionary.Add throw, and a non-numeric value would make long.Parse throw.
            IDictionary storeDict = new Dictionary<long, string>();
            var storelist = store.GetValues();
            // All name lookups share one transaction session, which is committed after the loop.
            using (var scope = new TransactionContext())
            {
                foreach (var ID in storelist)
                {
                    long storeid = long.Parse(ID);
                    storeDict.Add(storeid, FendaVan.WPFFrameworks.Utils.BLUtil.GetEntityProperty<Store, string>(storeid, "Name", scope.Session));
                }
                scope.Commit();
            }
            #region  显示字段
            // Each ticked field is added both as a select column and as a GROUP BY expression.
            // Because the quantity columns are aggregates, a selected field left out of GROUP BY
            // would make the SQL invalid.
            if (showFieldList.Items.FindByValue("CargoSpace").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("CargoSpace"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("CargoSpace"));
            }
            if (showFieldList.Items.FindByValue("ProductionDate").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("ProductionDate"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("ProductionDate"));
            }
            if (showFieldList.Items.FindByValue("GoodsClass_Name").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("GoodsClass_Name"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("GoodsClass_Name"));
            }
            if (showFieldList.Items.FindByValue("Catalog33_Name").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("Catalog33_Name"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Catalog33_Name"));
            }
            if (showFieldList.Items.FindByValue("Catalog34_Name").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("Catalog34_Name"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Catalog34_Name"));
            }
            // Goods code and name are always grouped, so there is one row per goods item (further
            // split by any ticked fields).
            dom.Columns.Add(DQSelectColumn.Field("Goods_Code"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_Code"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Name"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_Name"));
            if (showFieldList.Items.FindByValue("Goods_Type").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("Goods_Type"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_Type"));
            }
            if (showFieldList.Items.FindByValue("BatchNo_Name").Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("BatchNo_Name"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("BatchNo_Name"));
            }
            // The unit choice decides both the unit column shown and, below, which quantity field
            // (MainUnitNum or SecondaryUnit1Num) is summed.
            if (rblUnit.Items[0].Selected == true)
            {
                dom.Columns.Add(DQSelectColumn.Field("Goods_MainUnit"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_MainUnit"));
            }
            else
            {
                dom.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1"));
            }

            #endregion
            #region 求和
            // havingNeeded is an out argument of every helper call below and is overwritten each
            // time, so its final value comes from the last helper call made.
            bool havingNeeded = false;//如果有sum或count等函数，则需要判断
            IDQSelectColumn sumColumn;
            // The seed condition is 1 <> 1, which is never true, so an OR chain built on it is
            // decided only by the conditions the helpers add.
            IDQExpression having = DQCondition.Or(DQExpression.InEQ(DQExpression.Value(1), DQExpression.Value(1)));
            // The total-stock column sums the chosen quantity field over each grouped row, and its
            // index is recorded in SumColumnsIndex.
            if (showFieldList.Items.FindByValue("总库存").Selected == true)
            {
                if (rblUnit.Items[0].Selected == true)
                {
                    sumColumn = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("MainUnitNum")), "总库存");
                    having = having.AddHavingConditon_Sum("MainUnitNum", out havingNeeded);
                }
                else
                {
                    sumColumn = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("SecondaryUnit1Num")), "总库存");
                    having = having.AddHavingConditon_Sum("SecondaryUnit1Num", out havingNeeded);
                }
                dom.Columns.Add(sumColumn);
                SumColumnsIndex.Add(dom.Columns.IndexOf(sumColumn));
            }
            if (showFieldList.Items.FindByValue("显示仓库库存合计").Selected == true)
            {
                // With no store selected, the combined total falls back to every store
                // FieldStoreDict returns. Since storeDict is filled in place, the per-store loop
                // below also produces a column for each of those stores.
                if (storeDict == null || storeDict.Count == 0)
                {
                    storeDict.Clear();
                    FieldStoreDict(storeDict);
                }
                // Each store ID is inlined as a literal snippet. For stores 1, 2 and 3 the column
                // becomes SUM(CASE WHEN Store_ID IN (1,2,3) THEN qty ELSE NULL END).
                List<IDQExpression> storeIdList = new List<IDQExpression>();
                foreach (long id in storeDict.Keys)
                {
                    storeIdList.Add(DQExpression.Snippet<long>(id.ToString()));
                }
                //两种查询方式，一种查询"SUM(CASE WHEN Store IN (1,2,3) THEN MainUnitNum ELSE NULL END) Store_1and2and3"
                if (rblUnit.Items[0].Selected == true)
                {
                    // Rows from other stores contribute NULL, which SUM ignores. The combined
                    // column is not recorded in SumColumnsIndex.
                    sumColumn = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.InList(DQExpression.Field("Store_ID"), storeIdList.ToArray()), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "显示仓库库存合计");
                    having = having.AddHavingCondition_InList(storeIdList.ToArray(), "Store_ID", "MainUnitNum", out havingNeeded);
                }
                else
                {
                    sumColumn = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.InList(DQExpression.Field("Store_ID"), storeIdList.ToArray()), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "显示仓库库存合计");
                    having = having.AddHavingCondition_InList(storeIdList.ToArray(), "Store_ID", "SecondaryUnit1Num", out havingNeeded);
                }
                dom.Columns.Add(sumColumn);
                //另一种查询方式，一列一列查询最终出来类似于这种"Store1 Store2 Store3"
            }
            // One column per store, headed by the store name. For store 5 named A, the column is
            // SUM(CASE WHEN Store_ID = 5 THEN qty ELSE NULL END) AS A, so each grouped row shows
            // that store's quantity.
            foreach (var ID in storeDict.Keys)
            {
                if (rblUnit.Items[0].Selected == true)
                {
                    sumColumn = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("Store_ID", ID), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), storeDict[ID].ToString());
                    having = having.AddHavingConditon_SumLogicCase("Store_ID", ID.ToString(), "MainUnitNum", out havingNeeded);
                }
                else
                {
                    sumColumn = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("Store_ID", ID), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), storeDict[ID].ToString());
                    having = having.AddHavingConditon_SumLogicCase("Store_ID", ID.ToString(), "SecondaryUnit1Num", out havingNeeded);
                }
                dom.Columns.Add(sumColumn);

                #region 如果需要求和
                {
                    // Per-store column positions are recorded so they are treated the same way as
                    // the total-stock column.
                    SumColumnsIndex.Add(dom.Columns.IndexOf(sumColumn));
                }
            }
            // HAVING is added only when the last helper call set the flag; otherwise the
            // never-true seed condition is left out of the query.
            if (havingNeeded)
            {
                dom.Having.Conditions.Add(having);
            }
            // Organization authorisation is applied through Store_Organization_ID, limiting rows
            // by the store's organization.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Store_Organization_ID" });
            #endregion
            // The grid columns are rebuilt for every query because the selected columns depend on
            // the current checkboxes.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            #endregion
            // Row merging and paging follow the display-format boxes on every query, so unticking
            // either switches it off again.
            if (showTypeList.Items.FindByText("合并单元格").Selected == true)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (showTypeList.Items.FindByText("分页").Selected == true)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }

        /// <summary>
        /// 以Store_ID为Key储存StoreName
        /// </summary>
        private static void FieldStoreDict(IDictionary storeDict)
        {
            // Reads ID and Name for every store that passes the organization authorisation on
            // Organization_ID, ordered by ID.
            var storeDom = new DQueryDom(new JoinAlias(typeof(Store)));
            storeDom.Columns.Add(DQSelectColumn.Field("ID"));
            storeDom.Columns.Add(DQSelectColumn.Field("Name"));
            storeDom.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID"));
            AuthorizeUtil.AddOrganizationAuthorising("Organization_ID", storeDom);
            // This opens its own read-committed session, separate from the transaction used for
            // the selected-store names.
            using (IDmoSession s = Dmo.NewSession(0, default(SessionBehaviors), IsolationLevel.ReadCommitted))
            {
                using (IDQDataReader dr = s.ExecuteReader(storeDom))
                {
                    while (dr.Read())
                    {
                        // Keys are converted to Int64 to match the selected-store IDs; the caller
                        // clears the dictionary first, so Add does not meet an existing key.
                        storeDict.Add(Convert.ToInt64(dr[0]), dr[1].ToString());
                    }
                }
            }
        }
        #endregion
    }
}
