/*
 * Builds a delivered-goods difference report over DeliverGoodsDiff_Union_View. AddQueryControls
 * lays out the filters, the optional display fields and the display-format switches. GetQueryDom
 * then turns those selections into a grouped query: the goods columns are always present, each
 * bill type and sign pair gets one summed main-unit quantity column, and a difference column is
 * built from the same four cases. When a class price bill is chosen, its goods prices are
 * left-joined and a difference amount is added. The control fields are only set in
 * AddQueryControls, so GetQueryDom depends on that method having run first, and it reconfigures
 * the result grid on every call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.SqlDoms;

using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports.DeliverGoodsDiff
{
    internal class DeliverGoodsDiffReport : ReportPageAuthorized<DeliverGoodsDiff_Union_View>
    {
        /// <summary>
        /// Price bill chooser. An empty Value means no class price bill is used; any other Value
        /// goes straight into the price join as the ClassPriceBill_ID.
        /// </summary>
        private ChoiceBox chbClassPrice;

        protected override string Caption
        {
            get
            {
                return "送货差异查询";
            }
        }

        protected override string RoleName
        {
            get
            {
                // The role is derived from Caption, so here it becomes 财务报表.送货差异查询, and any change
                // to the caption text also changes the role name.
                return "财务报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Export is switched on before base.InitForm runs, so the flag is already set during
            // the base form setup.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // This is the only column definition the grid gets. GetQueryDom clears the grid
            // columns and calls this again before every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// These two lists and the two zone and department choosers are created in AddQueryControls
        /// and read in GetQueryDom; they are null until AddQueryControls has run.
        /// </summary>
        CheckBoxList cblFile;
        CheckBoxList cblType;
        /// <summary>
        /// ZoneSelect and DeptSelect are kept as fields because GetQueryDom needs their
        /// DisplayValue for the container parameters and the tree depth.
        /// </summary>
        DFChoiceBox ZoneSelect;
        DFChoiceBox DeptSelect;

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel table = new TableLayoutPanel(2, 15);
            vPanel.Add(table);

            // Width passed to every DFLabel and SimpleLabel in the first column.
            int w = 4;

            // Each row is written as a label and a control sharing rows r to r+1. The r++ + 1
            // argument reads the old r before incrementing it. For example, with r = 0 both cells
            // span 0 to 1, and then r becomes 1 for the next pair.
            int r = 0;
            table.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["BillDate"], w));
            // The date range starts at today's date with no upper bound, and its ends are bound to
            // MinBillDate and MaxBillDate in the query container.
            table.Add(1, 2, r, r++ + 1, QueryCreator.TimeRange(mDFInfo.Fields["BillDate"],
                mQueryContainer, "MinBillDate", "MaxBillDate", DateTime.Now.Date, null));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["Zone_ID"], w));
            // Every multi-select link below turns the chosen string keys into ids with long.Parse,
            // so a key that is not numeric would throw a FormatException. Each link is registered
            // under its own field name.
            ZoneSelect = table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)),
                            "Zone_ID"));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["Buyer_ID"], w));
            table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)),
                            "Buyer_ID"));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["HeadOffice_ID"], w));
            table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)),
                            "HeadOffice_ID"));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["Dept_ID"], w));
            DeptSelect = table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)),
                            "Dept_ID"));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["Staff_ID2"], w));
            table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["Staff_ID2"], "员工全部"), s => long.Parse(s)),
                            "Staff_ID2"));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["GoodsClass_ID"], w));
            table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)),
                            "GoodsClass_ID"));

            table.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], w));
            // Unlike the other choosers, the Catalog33 and Catalog34 choosers take their items
            // from the 树形分类 source, restricted by a tree-class type name and a true flag.
            table.Add(1, 2, r, r++ + 1,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                mDFInfo.Fields["Catalog33_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true),
                s => long.Parse(s)), "Catalog33_ID"));

            table.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], w));
            table.Add(1, 2, r, r++ + 1,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                mDFInfo.Fields["Catalog34_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name, true),
                s => long.Parse(s)), "Catalog34_ID"));

            table.Add(0, 1, r, r + 1,
                new DFLabel(mDFInfo.Fields["Goods_ID"], w));
            table.Add(1, 2, r, r++ + 1,
                        mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                            mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)),
                            "Goods_ID"));

            table.Add(0, 1, r, r + 1, new SimpleLabel("分类价格单", w));
            chbClassPrice = table.Add(1, 2, r, r++ + 1,
                new ChoiceBox("价格分类"));
            // The input argument and top item options are enabled, and the empty top item is what
            // leaves Value empty and selects the branch without a price bill in AddDiffCol.
            chbClassPrice.Width = Unit.Pixel(130);
            chbClassPrice.EnableInputArgument = true;
            chbClassPrice.EnableTopItem = true;

            table.Add(0, 1, r, r + 1, new SimpleLabel("显示字段", w),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Each item's Value is a view field name that GetQueryDom adds as a selected and
            // grouped column. Items are checked in list order, so this order sets the column order
            // of the result.
            cblFile = new CheckBoxList();
            cblFile.RepeatColumns = 6;
            cblFile.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, r, r++ + 1, cblFile);
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["DayOfBillDate"].Prompt, "DayOfBillDate"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["MonthOfBillDate"].Prompt, "MonthOfBillDate"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["YearOfBillDate"].Prompt, "YearOfBillDate"));
            // Dept_Name and Zone_Name are matched by value in GetQueryDom's switch and become tree
            // columns, so these two values must stay exactly as written.
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));

            cblFile.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));

            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));

            table.Add(0, 1, r, r + 1, new SimpleLabel("显示格式", w),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            cblType = new CheckBoxList();
            cblType.RepeatColumns = 6;
            cblType.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, r, r++ + 1, cblType);

            // Both checkbox lists are registered with mQueryControls under the same texts as their
            // row labels.
            mQueryControls.Add("显示格式", cblType);
            mQueryControls.Add("显示字段", cblFile);

            // No value is given, so each item's Value equals its text. GetQueryDom looks these
            // items up by text, and FindByText returns null for a text that is not present, so
            // renaming one here would make GetQueryDom throw. Row merging starts unchecked and
            // paging starts checked.
            ListItem liMergeCell = new ListItem("合并单元格");
            liMergeCell.Selected = false;
            ListItem liData = new ListItem("分页");
            liData.Selected = true;
            cblType.Items.Add(liMergeCell);
            cblType.Items.Add(liData);

        }
        /// <summary>
        /// Rebuilds the select list from scratch: first the checked display fields, then the fixed
        /// goods columns, then the four quantity sums and the difference columns. Every plain
        /// column is also added to GROUP BY, so the sums are computed per combination of the shown
        /// fields.
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {
            // The department and zone selections are written into the container before
            // base.GetQueryDom builds the query from that container.
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            int index = 0;

            DQueryDom dom = base.GetQueryDom();
            // Only the columns the base produced are dropped, so everything selected comes from
            // the code below.
            dom.Columns.Clear();
            // Root alias of the view; the goods columns, the sums and the price join all refer to
            // it.
            JoinAlias alias = dom.From.RootSource.Alias;
            foreach (ListItem li in cblFile.Items)
            {
                if (li.Selected)
                {
                    switch (li.Value)
                    {
                        case "Dept_Name":
                            // Department and zone are added as tree columns, with a depth taken
                            // from the tree depth setting and the current selection, instead of a
                            // plain field. The running index is handed over by ref, so
                            // AddTreeColumn can move it.
                            Sale.BL.Util.AddTreeColumn(dom, "Dept",
                                GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref index);
                            break;
                        case "Zone_Name":
                            Sale.BL.Util.AddTreeColumn(dom, "Zone",
                                GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref index);
                            break;
                        // Any other field is selected without an alias and grouped by the same
                        // name.
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(li.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
                            break;
                    }
                    // index counts the checked fields, including the tree ones, after
                    // AddTreeColumn has had its turn with it.
                    index++;
                }
            }
            // The goods columns are always shown and grouped, so every result row is at least per
            // goods item.
            string[] colStrs = new string[] { "Goods_Code", "Goods_Name", "Goods_Type", "Goods_MainUnit" };
            foreach (string col in colStrs)
            {
                dom.Columns.Add(DQSelectColumn.Field(col, alias));
                dom.GroupBy.Expressions.Add(DQExpression.Field(alias, col));
            }


            // One summed column for each bill type and sign pair, named by the first argument; the
            // order here is the column order in the result.
            AddMainUnitNumCol("销售出库单销售", "销售出库单", "销售", dom, alias);
            AddMainUnitNumCol("销售出库单退货", "销售出库单", "退货", dom, alias);
            AddMainUnitNumCol("帐单销售", "帐单", "销售", dom, alias);
            AddMainUnitNumCol("帐单退货", "帐单", "退货", dom, alias);

            // Added last, so the difference and price columns come after the four quantity sums.
            AddDiffCol(dom, alias);

            // The grid is reset on every query, so the merge and paging switches always reflect
            // the current checkbox state rather than an earlier one.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            if (cblType.Items.FindByText("合并单元格").Selected == true)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (cblType.Items.FindByText("分页").Selected == true)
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
        /// Adds SUM(CASE WHEN BillType = strBillType AND SystemSign_Name = systemSign THEN
        /// MainUnitNum ELSE NULL END). Rows of other types add nothing, and a group with no
        /// matching row yields NULL rather than 0.
        /// </summary>
        private void AddMainUnitNumCol(string strColName, string strBillType,string systemSign,DQueryDom dom, JoinAlias alias)
        {
            IDQSelectColumn col = DQSelectColumn.Create
            (
                DQExpression.Sum
                (
                    DQExpression.LogicCase(
                        DQCondition.And(
                        DQCondition.EQ(alias, "BillType", strBillType),
                        DQCondition.EQ(alias, "SystemSign_Name", systemSign)
                        ),                        
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    )
                ),
                strColName
            );
            dom.Columns.Add(col);
            // The position is read only after Add, so it is the column's final index in
            // dom.Columns.
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }

        /// <summary>
        /// 添加差异相关列
        ///        差异数量：((销售出库单的销售的数量+销售出库单的退货的数量)-(帐单的销售的数量+帐单的退货的数量))
        ///        差异金额：差异数量*分类价格
        /// </summary>
        private void AddDiffCol(DQueryDom dom, JoinAlias alias)
        {
            // Shared by both branches for the summed columns.
            IDQSelectColumn col;

            //不分类价格单
            if (string.IsNullOrEmpty(chbClassPrice.Value))
            {
                // Without a price bill, the view's own Price and Money are plain grouped columns,
                // so rows that differ in either value fall into separate result rows.
                dom.Columns.Add(DQSelectColumn.Field("Price", alias));
                dom.GroupBy.Expressions.Add(DQExpression.Field(alias, "Price"));

                //((销售出库单的销售的数量取非空)+(销售出库单的退货的数量取非空))
                IDQExpression in_all = DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", "销售出库单"),
                        DQCondition.EQ(alias, "SystemSign_Name", "销售")),
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    ), DQExpression.Value(0));
                // add is the per-row outbound quantity: outbound sales plus outbound returns. Each
                // CASE is wrapped in IfNull(…, 0) because a row matches at most one of the four
                // cases, and adding a NULL from the others would make the whole row NULL and drop
                // it from the SUM.
                IDQExpression add = DQExpression.Add(in_all, DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", "销售出库单"),
                        DQCondition.EQ(alias, "SystemSign_Name", "退货")),
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    ), DQExpression.Value(0)));

                // out_all holds the bill sales part. The bill returns part is written inline in
                // the difference expression below.
                IDQExpression out_all = DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", "帐单"),
                        DQCondition.EQ(alias, "SystemSign_Name", "销售")),
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    ), DQExpression.Value(0));

                // Summed per row, then per group. For example, outbound sales 10, outbound returns
                // 2, bill sales 9 and bill returns 1 give (10 + 2) - (9 + 1) = 2, with each row
                // adding only its own case.
                col = DQSelectColumn.Create
                (
                    DQExpression.Sum(
                        DQExpression.Subtract(add, DQExpression.Add(out_all, DQExpression.IfNull(DQExpression.LogicCase(
                            DQCondition.And(DQCondition.EQ(alias, "BillType", "帐单"),
                                DQCondition.EQ(alias, "SystemSign_Name", "退货")),
                                DQExpression.Field(alias, "MainUnitNum"),
                                DQExpression.Value(null)
                            ), DQExpression.Value(0))))
                    ), "差异数量"
                );
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));

                // Money is selected as stored in the view and is not multiplied by the difference.
                dom.Columns.Add(DQSelectColumn.Field("Money", alias));
                dom.GroupBy.Expressions.Add(DQExpression.Field(alias, "Money"));
            }
            //分类价格单
            else
            {
                // Separate alias for the price lines, so their fields do not clash with the view's
                // fields.
                JoinAlias priceAlias = new JoinAlias(typeof(ClassPriceBill_Goods));
                // The price bill condition sits in the join rather than in WHERE, so a goods row
                // with no line in the chosen price bill stays in the report with a null price.
                dom.From.AddJoin(JoinType.Left, new DQDmoSource(priceAlias),
                    DQCondition.And(
                        DQCondition.EQ(priceAlias, "Goods_ID", alias, "Goods_ID"),
                        DQCondition.EQ(priceAlias, "ClassPriceBill_ID", chbClassPrice.Value)));

                // ClassPrice is grouped, so it shows as one value per result row; for goods with
                // no line in the chosen bill it is NULL.
                dom.Columns.Add(DQSelectColumn.Field("ClassPrice", priceAlias));
                dom.GroupBy.Expressions.Add(DQExpression.Field(priceAlias, "ClassPrice"));
                IDQExpression in_all = DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", "销售出库单"),
                        DQCondition.EQ(alias, "SystemSign_Name", "销售")),
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    ), DQExpression.Value(0));
                IDQExpression add = DQExpression.Add(in_all, DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", "销售出库单"),
                        DQCondition.EQ(alias, "SystemSign_Name", "退货")),
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    ), DQExpression.Value(0)));
                IDQExpression out_all = DQExpression.IfNull(DQExpression.LogicCase(
                    DQCondition.And(DQCondition.EQ(alias, "BillType", "帐单"),
                        DQCondition.EQ(alias, "SystemSign_Name", "销售")),
                        DQExpression.Field(alias, "MainUnitNum"),
                        DQExpression.Value(null)
                    ), DQExpression.Value(0));
                // Same difference quantity as in the branch without a price bill, but grouped next
                // to ClassPrice instead of Price and Money.
                col = DQSelectColumn.Create
                (
                    DQExpression.Sum(
                        DQExpression.Subtract(add, DQExpression.Add(out_all, DQExpression.IfNull(DQExpression.LogicCase(
                            DQCondition.And(DQCondition.EQ(alias, "BillType", "帐单"),
                                DQCondition.EQ(alias, "SystemSign_Name", "退货")),
                                DQExpression.Field(alias, "MainUnitNum"),
                                DQExpression.Value(null)
                            ), DQExpression.Value(0))))
                    ), "差异数量"
                );
                dom.Columns.Add(col);
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));
                // The difference amount is SUM(difference × ClassPrice) per row, so a difference
                // of 2 at a class price of 3.5 gives 7. Where ClassPrice is NULL the product is
                // NULL and the SUM skips it, so a group with no price line at all yields NULL.
                col = DQSelectColumn.Create
                (
                    DQExpression.Sum(
                        DQExpression.Multiply(
                            DQExpression.Subtract(add, DQExpression.Add(out_all, DQExpression.IfNull(DQExpression.LogicCase(
                                DQCondition.And(DQCondition.EQ(alias, "BillType", "帐单"),
                                    DQCondition.EQ(alias, "SystemSign_Name", "退货")),
                                    DQExpression.Field(alias, "MainUnitNum"),
                                    DQExpression.Value(null)
                                ), DQExpression.Value(0)))),
                            DQExpression.Field(priceAlias, "ClassPrice")
                        )
                    ), "差异金额"
                );
                dom.Columns.Add(col);
                // Both the difference quantity and the difference amount are recorded in
                // SumColumnsIndex, like the four quantity columns.
                SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            }
        }

    }
}
