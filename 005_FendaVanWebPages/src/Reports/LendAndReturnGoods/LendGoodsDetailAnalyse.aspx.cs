/*
 * Builds a lend-goods report page from a layout of filters, display choices and a result grid.
 * AddQueryControls lays out multi-select filters for buyer, goods class, two tree catalogs, goods,
 * car and carrier, plus a goods tree filter and two checkbox lists, and binds each filter to the
 * shared query container. When a query runs, GetQueryDom copies the three catalog selections into
 * container parameters and builds the base query. It then appends a column for every ticked
 * display field, limits rows by store organization, and rebuilds the grid with row merging and
 * paging taken from the format checkboxes. AddQueryControls must run before GetQueryDom, which
 * reads the controls it stores in fields.
 */
using System.Web.UI;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Web.Pages;



namespace FendaVan.Web.Pages.Reports.LendAndReturnGoods
{
    /// <summary>
    ///     借货查询
    /// </summary>
    internal class LendGoodsDetailAnalyse : ReportPageAuthorized<LendAndReturnGoods_Union_View>
    {
        /// <summary>
        /// 存货管理分类
        /// </summary>
        private DFChoiceBox GoodsClassSelect;

        /// <summary>
        /// 树型分类类型为品牌的树型分类
        /// </summary>
        private DFChoiceBox Catalog33Select;

        /// <summary>
        /// 树型分类类型为产品线的树型分类
        /// </summary>
        private DFChoiceBox Catalog34Select;

        /// <summary>
        /// 包含所有的ListItem,用以让用户选择哪些字段用来分组
        /// </summary>
        private CheckBoxList ShowFieldList;

        /// <summary>
        /// Format options; GetQueryDom finds its items by their exact text to set row merging and
        /// paging.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            get
            {
                return "借货查询";
            }
        }

        protected override string RoleName
        {
            get
            {
                // The permission role is the report group prefix joined to the caption, so
                // changing Caption also changes the role that must be granted.
                return "储运报表." + Caption;
            }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // The flag is set ahead of the base call, so it is already in place while the base
            // initialises the form.
            this.EnableExcelExport = true;

            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only one auto column is added; GetQueryDom clears the grid and calls this again on
            // each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Shared width for every label in the query table.
            int labelWidth = 4;

            TableLayoutPanel tlp = new TableLayoutPanel(2, 10);
            vPanel.Add(tlp);

            HLayoutPanel resultOptionsPanel = new HLayoutPanel();
            vPanel.Add(resultOptionsPanel, new VLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Center));

            // Each label goes in column 0 at row, then its editor in column 1 uses ++row, so the
            // next pair lands one row lower: buyer at row 0, goods class at row 1, and so on.
            int row = 0;

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], labelWidth));
            // Each filter is a multi-select choice box wrapped in a link that turns selected
            // strings into ids with long.Parse and binds them to the named field; a non-numeric
            // value would throw FormatException.
            tlp.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部")
                , (s => long.Parse(s)))
                , "Buyer_ID"));

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], labelWidth));
            // The cast choice box is kept in a field because GetQueryDom reads its DisplayValue.
            GoodsClassSelect = tlp.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部")
                , (s => long.Parse(s)))
                , "GoodsClass_ID"));

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], labelWidth));
            // Catalog33 and Catalog34 draw on the same tree choice source and are told apart only
            // by the tree type name passed in, brand here and product line below.
            Catalog33Select = tlp.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类"
                , 树形分类类型_Sale.存货品牌.Name, true)
                , (s => long.Parse(s)))
                , "Catalog33_ID"));

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], labelWidth));
            Catalog34Select = tlp.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类"
                , 树形分类类型_Sale.产品线.Name, true)
                , (s => long.Parse(s)))
                , "Catalog34_ID"));

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], labelWidth));
            tlp.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部")
                , (s => long.Parse(s)))
                , "Goods_ID"));

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Car_ID"], labelWidth));
            tlp.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Car_ID"], "车辆")
                , (s => long.Parse(s)))
                , "Car_ID"));

            tlp.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Carrying_ID"], labelWidth));
            tlp.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Carrying_ID"], "承运方")
                , (s => long.Parse(s)))
                , "Carrying_ID"));

            // 查询条件：树

            EntityTreeQbe categoryQbe = resultOptionsPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods))));
            // The goods tree filter sits in the centred panel under the query table and is
            // registered under the key "$tree" instead of a field name.
            mQueryContainer.Add(categoryQbe, "$tree");


            tlp.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tlp.Add(1, 2, row, ++row, ShowFieldList);
            // Each item shows the field's prompt and carries the field name as its value, which
            // GetQueryDom switches on; the order of items here fixes the order of the appended
            // result columns.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Carrying_Name"].Prompt, "Carrying_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            // These two quantity fields are summed rather than grouped.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));


            tlp.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tlp.Add(1, 2, row, ++row, ShowTypeList);
            // Both lists are added to the page's query controls under their captions.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Defaults are cell merging off and paging on; the items have text only, and
            // GetQueryDom looks them up by that text, so the two strings must stay identical in
            // both places.
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }


        protected override DQueryDom GetQueryDom()
        {
            // The catalog selections are passed to the container as parameters before the base
            // query is built from it.
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);

            DQueryDom dom = base.GetQueryDom();

            // 设置SUM聚合函数
            int fieldIndex = dom.Columns.Count;

            // fieldIndex starts at the base query's column count and tracks the index of the next
            // appended column. Example: with 3 base columns and Buyer_Name and MainUnitNum ticked,
            // Buyer_Name becomes column 3 and the MainUnitNum sum column 4, and 4 goes into
            // SumColumnsIndex.
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "SecondaryUnit1Num":
                        case "MainUnitNum":
                            {
                                dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                                // SumColumnsIndex records which result columns hold sums, so it
                                // relies on fieldIndex matching the column just added.
                                SumColumnsIndex.Add(fieldIndex);
                            }
                            break;
                        case "GoodsClass_Name":
                            // Tree name fields go through Util.AddTreeColumn with a depth from
                            // GetDepth over the tree depth setting and the current selection;
                            // fieldIndex is passed by ref so the helper may move it before the
                            // shared increment below.
                            Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref fieldIndex);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref fieldIndex);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref fieldIndex);
                            break;
                        default:
                            {
                                // Any other field is both selected and grouped, so result rows
                                // aggregate per distinct combination of the ticked fields.
                                dom.Columns.Add(DQSelectColumn.Field(item.Value));
                                dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            }
                            break;
                    }
                    // Advances once per ticked item, whichever branch ran.
                    fieldIndex++;
                }
            }

            // The organization limit on Store_Organization_ID is applied to the finished query and
            // its result replaces dom.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Store_Organization_ID" });

            // Columns are rebuilt on every query because the ticked fields change the result
            // shape.
            this.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);

            // FindByText returns null when no item has this text, so this lookup depends on the
            // item text set in AddQueryControls.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }

            // Paging follows the second format checkbox, which starts ticked.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                this.mResultGrid.AllowPaging = true;
            }
            else
            {
                this.mResultGrid.AllowPaging = false;
            }

            return dom;

        }
    }
}
