/*
 * Builds a stock-at-declaration-time report page: filter controls, a choice of output fields and
 * display options, and a grouped query whose quantity columns are summed. AddQueryControls creates
 * the controls and keeps the ones GetQueryDom reads later. GetQueryDom rebuilds the select list
 * from the checked fields on each query. Each plain field is also grouped, and the "总数量" option
 * adds one summed column per accounting unit. When no unit is selected, FieldAccountingUnitDict
 * loads every unit the user's organization is authorised for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using QUASALIA.Report.BO.Views;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.WPFFrameworks.Utils;


namespace FendaVan.Web.Pages.Reports.StorageDeclare2DReport_
{
    /// <summary>
    /// 库存申报时点库存查询
    /// </summary>
    public class StorageDeclare2DReport : ReportPageAuthorized<StorageDeclare_View>
    {
        /// <summary>
        /// 标题
        /// </summary>
        protected override string Caption { get { return "库存申报时点库存查询"; } }

        /// <summary>
        /// 角色名
        /// </summary>
        protected override string RoleName { get { return "储运报表." + Caption; } }

        /// <summary>
        /// 添加页面控件
        /// </summary>
        /// <param name="form"></param>
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            //生成Excel
            EnableExcelExport = true;
            // The export flag is set before base.InitForm runs, so it is already in place when the
            // base class builds the form.
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // The grid's only column is an auto column; GetQueryDom clears the grid and calls this
            // again on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        #region 查询相关
        /// <summary>
        /// These controls are fields because GetQueryDom reads their display values and selections
        /// after AddQueryControls has built them.
        /// </summary>
        FendaVan.WebControls2.DFChoiceBox goodsClassSelect;
        FendaVan.WebControls2.DFChoiceBox catalog33Select;
        FendaVan.WebControls2.DFChoiceBox catalog34Select;
        FendaVan.WebControls2.DFChoiceBox accountingUnit;
        CheckBoxList showFieldList;
        CheckBoxList showTypeList;//合并单元格和分页
        /// <summary>
        /// 添加ascx中的控件，查询条件设置
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Column 0 holds labels and column 1 holds inputs. In each Add call, "row, row = row +
            // 1" passes the old and new row before row moves on; with row 0 it passes 0 and 1, and
            // row becomes 1.
            var mainPanel = new TableLayoutPanel(2, 12);
            new HLayoutPanel();

            vPanel.Add(mainPanel);
            const int col_0Width = 4;
            var row = 0;

            mainPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Declare_Time"], col_0Width));
            // The range starts at today's date and has no upper bound.
            mainPanel.Add(1, 2, row, row = row + 1, QueryCreator.TimeRange(mDFInfo.Fields["Declare_Time"], mQueryContainer, "MinDeclare_Time", "MaxDeclare_Time", DateTime.Now.Date, null));

            mainPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], col_0Width));
            // Unlike the other filters, this box is not added to mQueryContainer. GetQueryDom
            // reads its values directly to choose which per-unit quantity columns to build.
            accountingUnit = mainPanel.Add(1, 2, row, row = row + 1, QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"));

            mainPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], col_0Width));
            // Each selected goods value is turned into a long by the link before it reaches the
            // query.
            mainPanel.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), (s => long.Parse(s))), "Goods_ID"));

            mainPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], col_0Width));
            goodsClassSelect = mainPanel.Add(1, 2, row, row = row + 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID"));

            mainPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], col_0Width));
            // Both catalog boxes open the same tree picker, filtered to a different tree type.
            catalog33Select = mainPanel.Add(1, 2, row, row = row + 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true), "Catalog33_ID"));

            mainPanel.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], col_0Width));
            catalog34Select = mainPanel.Add(1, 2, row, row = row + 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), "Catalog34_ID"));
            mainPanel.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", col_0Width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            showFieldList = new CheckBoxList();
            showFieldList.RepeatColumns = 4;
            showFieldList.RepeatDirection = RepeatDirection.Horizontal;
            mainPanel.Add(1, 2, row, row = row + 1, showFieldList);

            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Declare_Time"].Prompt, "Declare_Time"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            showFieldList.Items.Add(new ListItem(mDFInfo.Fields["StoreMainUnitNum"].Prompt, "StoreMainUnitNum"));
            // This item has text but no value, so its Value returns the text and matches the "总数量"
            // case in GetQueryDom.
            showFieldList.Items.Add(new ListItem("总数量"));

            mainPanel.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", col_0Width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            showTypeList = new CheckBoxList();
            showTypeList.RepeatColumns = 6;
            showTypeList.RepeatDirection = RepeatDirection.Horizontal;
            mainPanel.Add(1, 2, row, row = row + 1, showTypeList);
            // Registered under these names alongside the other query controls.
            mQueryControls.Add<CheckBoxList>("显示格式", showTypeList);
            mQueryControls.Add<CheckBoxList>("显示字段", showFieldList);
            ListItem l1 = new ListItem("合并单元格");
            l1.Selected = false;
            ListItem l2 = new ListItem("分页");
            // By default cells are not merged and paging is on.
            l2.Selected = true;
            showTypeList.Items.Add(l1);
            showTypeList.Items.Add(l2);

        }
        #endregion 

        /// <summary>
        /// 窗口初次打开就添加查询
        /// </summary>
        /// <returns></returns>
        protected override DQueryDom GetQueryDom()
        {
            // The tree filters' display values are stored as container parameters before
            // base.GetQueryDom builds the query from the container.
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", goodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", catalog34Select.DisplayValue);

            var q = base.GetQueryDom();
            // The base select list is dropped, so only the fields checked in showFieldList appear
            // in the result.
            q.Columns.Clear();

            // Maps an accounting unit ID to its name; each name becomes the header of that unit's
            // quantity column.
            IDictionary dict = new Dictionary<long, string>();
            string[] accountingUnits = accountingUnit.GetValues();
            using (var bo = new TransactionContext())
            {
                long accountingUnitID;
                foreach (var depart in accountingUnits)
                {

                    accountingUnitID = long.Parse(depart);
                    // long.Parse throws on a non-numeric value, and adding an ID that is already
                    // in the dictionary throws.
                    dict.Add(accountingUnitID, accountingUnitID.GetEntityProperty<AccountingUnit, string>("Name", bo.Session));

                }
                bo.Commit();
            }
            // k is the index of the next output column. The summed StoreMainUnitNum index goes
            // into SumColumnsIndex, and AddTreeColumn takes k by ref so it can move it for the
            // columns it adds.
            int k = 0;
            foreach (ListItem fields in showFieldList.Items)
            {
                if (fields.Selected)
                {
                    switch (fields.Value)
                    {
                        case "StoreMainUnitNum":
                            q.Columns.Add(DQSelectColumn.Sum(fields.Value,null));
                            SumColumnsIndex.Add(k);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(q, "GoodsClass",GetDepth(GoodsClass_TreeDepth, goodsClassSelect.DisplayValue), ref k);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(q, "Catalog33", GetDepth(Catalog33_TreeDepth, catalog33Select.DisplayValue), ref k);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(q, "Catalog34", GetDepth(Catalog34_TreeDepth, catalog34Select.DisplayValue), ref k);
                            break;
                        case "总数量":
                            // Adds one column per accounting unit in dict, but k still advances by
                            // only one.
                            AddSumAccountingUnitColumn(q, accountingUnits, dict);
                            break;
                        default:
                            // Each plain field is both selected and grouped, so the summed columns
                            // give one total per distinct combination of the checked fields.
                            q.Columns.Add(DQSelectColumn.Field(fields.Value));
                            q.GroupBy.Expressions.Add(DQExpression.Field(fields.Value));

                            break;
                    }
                    k++;
                }
            }
            // The query is limited to rows whose AccountingUnit_Organization_ID the user's
            // organization is authorised for.
            q = AuthorizeUtil.AddOrganizationAuthorising(q, new[] { "AccountingUnit_Organization_ID" });
            // Grid columns are rebuilt on every query, and the two format checkboxes then switch
            // row merging and paging.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            if (showTypeList.Items.FindByText("合并单元格").Selected)
                mResultGrid.EnableRowsGroup = true;
            else
                mResultGrid.EnableRowsGroup = false;
            if (showTypeList.Items.FindByText("分页").Selected)
                mResultGrid.AllowPaging = true;
            else
                mResultGrid.AllowPaging = false;
            return q;

        }
        /// <summary>
        /// 添加每行数量之和的列
        /// </summary>
        /// <param name="q"></param>
        private void AddSumAccountingUnitColumn(DQueryDom q, string[] accountingUnits, IDictionary dict)
        {
            // An empty selection means every authorised unit. The dictionary is filled here only
            // in that case, because GetQueryDom already filled it from the selection.
            if(accountingUnits.Length==0)
            {
                FieldAccountingUnitDict(dict);
            }
            foreach (long accounting in dict.Keys)
            {
                // Makes a pivot column for each unit: SUM(CASE WHEN AccountingUnit_ID = id THEN
                // TotalNum ELSE NULL END), named after the unit. For units 5 "A" and 7 "B", a
                // group with TotalNum 10 in unit 5 and 3 in unit 7 shows A=10 and B=3.
                q.Columns.Add(DQSelectColumn.Create(
                         DQExpression.Sum(
                                 DQExpression.LogicCase(
                                 DQCondition.EQ("AccountingUnit_ID", accounting),
                                 DQExpression.Field("TotalNum"),
                                 DQExpression.Value(null))),
                         dict[accounting].ToString()));
            }
        }
        /// <summary>
        /// 授权会计单位字典
        /// </summary>
        /// <param name="dict"></param>
        private static void FieldAccountingUnitDict(IDictionary dict)
        {

            // Reads the ID and Name of accounting units, ordered by ID.
            DQueryDom q = new DQueryDom(new JoinAlias(typeof(AccountingUnit)));
            q.Columns.Add(DQSelectColumn.Field("ID"));
            q.Columns.Add(DQSelectColumn.Field("Name"));
            q.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID"));

            // Only units whose Organization_ID the user's organization is authorised for are
            // returned.
            AuthorizeUtil.AddOrganizationAuthorising("Organization_ID", q);

            using (var session = Dmo.NewSession())
            {
                using (var reader = session.ExecuteReader(q))
                {

                    while (reader.Read())
                    {
                        // Column 0 is the ID and column 1 the name, in the order they were added
                        // to the select list.
                        dict.Add(Convert.ToInt64(reader[0]), (reader[1]).ToString());
                    }

                }
            }

        }
    }
}
