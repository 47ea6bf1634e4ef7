/*
 * Builds a report page that compares sales orders with sale-out-store bills over one view and
 * groups their quantities together. AddQueryControls lays out labelled filter controls in a
 * two-column table and binds each one into mQueryContainer under a key. It also keeps several
 * choice boxes and two checkbox lists in fields for later use. GetQueryDom reads those fields, so
 * it needs AddQueryControls to have run first. It writes tree parameters, replaces the base
 * query's columns with the chosen fields plus summed order, outbound and difference quantities,
 * and then resets the result grid's merging and paging.
 */
using System;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Web.Pages.Reports.OrderAndSaleOutStoreDiff_
{
    public class OrderAndSaleOutStoreDiff : ReportPageAuthorized<OrderSaleOutStoreDifference_View>
    {
        protected override string Caption
        {
            get { return "订单与出库差异查询"; }
        }

        protected override string RoleName
        {
            // Built from Caption, so editing the caption text also changes this role string.
            get { return "销售报表." + Caption; }
        }

        /// <summary>
        /// Assigned in AddQueryControls and read in GetQueryDom. Its DisplayValue sets both the
        /// tree parameter and the depth of the tree column.
        /// </summary>
        DFChoiceBox DeptSelect;

        DFChoiceBox GoodsClassSelect;
        DFChoiceBox Catalog33Select;
        DFChoiceBox Catalog34Select;
        /// <summary>
        /// Its items are the optional output columns. An item's Value is either a view field name
        /// or the text of a computed quantity.
        /// </summary>
        CheckBoxList ShowFieldList;
        /// <summary>
        /// Holds the two display switches, which GetQueryDom finds by their exact text.
        /// </summary>
        CheckBoxList ShowTypeList;
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox ZoneSelect;
        /// <summary>
        /// Keeps the bill-state selector returned by mQueryContainer.Add, so the same control
        /// object can then be placed in the table.
        /// </summary>
        DFNamedValueInput<单据状态> _orderBillState;
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Set before base.InitForm runs, so the flag is already on while the base form
            // initializes.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(FendaVan.WebControls2.DFBrowseGrid grid)
        {
            // One auto column is the whole grid layout. GetQueryDom clears the columns and calls
            // this again on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            // Each block below fills one row: the label goes in column 0 and the input in column
            // 1.
            var table = new TableLayoutPanel(2, 23);
            vPanel.Add(table);
            // Width argument passed to each DFLabel. The Goods_Name label passes the literal 4,
            // which is the same value.
            var d = 4;


            var i = 0;
            #region 第i行
            //时间
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["OrderTime"], d));
            // C# evaluates arguments left to right, so the i++ here still passes the current row.
            // The increment only moves the next block down a row. The order-time range defaults to
            // today's date, while the load and arrive ranges below start without a default.
            table.Add(1, 2, i, i++, Utils.QueryCreator.TimeRange(mDFInfo.Fields["OrderTime"],
                mQueryContainer,
                "MinOrderTime",
                "MaxOrderTime", DateTime.Now.Date
                ));
            #endregion


            #region 第i行
            //时间
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["LoadTime"], d));
            table.Add(1, 2, i, i++, Utils.QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"],
                mQueryContainer,
                "MinLoadTime",
                "MaxLoadTime"
                ));
            #endregion

            #region 第i行
            //时间
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ArriveTime"], d));
            table.Add(1, 2, i, i++, Utils.QueryCreator.TimeRange(mDFInfo.Fields["ArriveTime"],
                mQueryContainer,
                "MinArriveTime",
                "MaxArriveTime"
                ));
            #endregion

            #region 第i行
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Order_ID"], d));
            // The order number filter is a plain text box bound under the key "Order_ID".
            table.Add(1, 2, i, i++, mQueryContainer.Add(
                Utils.QueryCreator.DFTextBox(mDFInfo.Fields["Order_ID"]), "Order_ID"
                ));
            #endregion

            #region 第i行
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_Name"], 4));
            table.Add(1, 2, i, i++, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Goods_Name"]),
                "Goods_Name"));
            #endregion

            #region 第i行
            //AccountingUnit_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], d));
            // Each multi-select link turns the selected string values into long IDs with
            // long.Parse. A value that is not a whole number within the long range would throw
            // instead of being skipped.
            table.Add(1, 2, i, i++, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "会计单位全部"), s => long.Parse(s)
                ), "AccountingUnit_ID"));
            #endregion
            #region 第i行
            //HeadOffice_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], d));
            table.Add(1, 2, i, i++, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)
                ), "HeadOffice_ID"));
            #endregion
            #region 第i行
            //Buyer_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], d));
            table.Add(1, 2, i, i++, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)
                ), "Buyer_ID"));
            #endregion
            #region 第i行
            //BuyerClass_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], d));
            // The cast keeps the concrete DFChoiceBox in a field. Its DisplayValue is needed again
            // in GetQueryDom for the BuyerClass tree parameter.
            BuyerClassSelect = table.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)
                ), "BuyerClass_ID"));
            #endregion
            #region 第i行
            //Zone_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], d));
            ZoneSelect = table.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)
                ), "Zone_ID"));
            #endregion
            #region 第i行
            //Dept_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], d));
            // The department box is kept for the Dept tree parameter and for the depth of the
            // Dept_Name column.
            DeptSelect = table.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
               Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)
               ), "Dept_ID"));
            #endregion
            #region 第i行
            //Staff_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], d));
            table.Add(1, 2, i, i++, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)
                ), "Staff_ID"));
            #endregion
            #region 第i行
            //GoodsClass_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], d));
            // The goods class, Catalog33 and Catalog34 boxes are all kept for tree handling in
            // GetQueryDom.
            GoodsClassSelect = table.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)
                ), "GoodsClass_ID"));
            #endregion

            #region 第i行
            //Catalog33
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], d));
            // Catalog33 and Catalog34 draw from the same "树形分类" source. They are told apart only
            // by the tree category name passed next, 存货品牌 here and 产品线 for Catalog34.
            Catalog33Select = table.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true),
                s => long.Parse(s)
                ), "Catalog33_ID"));
            #endregion
            #region 第i行
            //Catalog34
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], d));
            Catalog34Select = table.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)
                ), "Catalog34_ID"));
            #endregion
            #region 第i行
            //Goods_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], d));
            table.Add(1, 2, i, i++, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)
                ), "Goods_ID"));
            #endregion
            #region 第i行
            //TakeGoods_Type
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["TakeGoods_Type"], d));
            // Pickup type uses a named-value input over 提货方式 instead of an ID multi-select.
            table.Add(1, 2, i, i++, mQueryContainer.Add(
                Utils.QueryCreator.DFNameValueInput<提货方式>(mDFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"
                ));
            #endregion

            #region 第i行
            //SystemSign_ID
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["SystemSign_ID"], d));
            // System-sign filter, also parsed to long IDs.
            table.Add(1, 2, i, i++, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), s => long.Parse(s)
                ), "SystemSign_ID"));
            #endregion
            #region 第i行
            //单据状态
            _orderBillState = mQueryContainer.Add(
                Utils.QueryCreator.特殊单据状态可多选(mDFInfo.Fields["OrderBillState"], "报表", allownulltoall: true, allownullifselect: false), "OrderBillState"
                );
            // The selector was already created and bound under "OrderBillState" above. This row
            // only places the label and that same control.
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["OrderBillState"], d));
            table.Add(1, 2, i, i++, _orderBillState);
            #endregion
            #region 第i行
            //显示字段
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", d), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // No selected items are set, so unless a user checks fields the query keeps only the
            // always-added quantity columns.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 5;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, i++, ShowFieldList);

            // Every value from here to StatisticUnit is used unchanged as a select column and a
            // GROUP BY field in GetQueryDom's default branch. Each one must therefore name a field
            // of the view.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_ID"].Prompt, "Order_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SystemSign_Name"].Prompt, "SystemSign_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfOrderTime"].Prompt, "DayOfOrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfLoadTime"].Prompt, "DayOfLoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfArriveTime"].Prompt, "DayOfArriveTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));

            // These three items are built from text only, so in ASP.NET their Value equals their
            // Text. GetQueryDom's switch matches on these exact strings.
            ShowFieldList.Items.Add(new ListItem("订单统计数量"));
            ShowFieldList.Items.Add(new ListItem("出库单统计数量"));
            ShowFieldList.Items.Add(new ListItem("差异统计数量"));
            #endregion

            #region 第i行
            //是否分组显示
            table.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", d), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, i++, ShowTypeList);
            // Both checkbox lists are registered in mQueryControls under their display names, next
            // to the container-bound filters.
            this.mQueryControls.Add("显示格式", ShowTypeList);
            this.mQueryControls.Add("显示字段", ShowFieldList);
            // Merging cells starts off and paging starts on. Both are read back by text in
            // GetQueryDom, so renaming either item there breaks the FindByText lookups.
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem itme2 = new ListItem("分页");
            itme2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(itme2);
            #endregion

            // The base call comes last, after all report-specific rows have been added to vPanel.
            base.AddQueryControls(vPanel);
        }

        protected override DQueryDom GetQueryDom()
        {
            #region 处理树
            // For each of the six tree filters, writes a parameter into mQueryContainer from the
            // choice box's DisplayValue. This is done before base.GetQueryDom is called, so the
            // values are already in the container when it runs. Each of these fields is null until
            // AddQueryControls has run.
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            #endregion
            DQueryDom dom = base.GetQueryDom();
            // Applies organization authorization to the query on the two organization fields,
            // department and staff, before any columns are rebuilt.
            dom = Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            // Drops every column the base query selected. From here on the output holds only the
            // checked fields plus the fixed quantity columns.
            dom.Columns.Clear();
            // The root alias qualifies the BillType and quantity fields inside the aggregate
            // expressions.
            var alias = dom.From.RootSource.Alias;

            // Tracks the position of the column being added for each checked item. The two fixed
            // sum columns in the loop record it in SumColumnsIndex.
            var columnIndex = 0;

            foreach (ListItem li in ShowFieldList.Items)
            {
                // Unchecked fields add nothing. If none are checked there is no GROUP BY, and the
                // sums run over all filtered rows as a single result row.
                if (!li.Selected)
                {
                    continue;
                }
                #region select
                var val = li.Value;
                switch (val)
                {
                    case "GoodsClass_Name":
                        // Tree name columns are added by Util.AddTreeColumn with a depth from
                        // GetDepth, using the matching choice box's DisplayValue. columnIndex is
                        // passed by ref so that helper can move it.
                        Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref columnIndex);
                        break;
                    case "Catalog33_Name":
                        Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref columnIndex);
                        break;
                    case "Catalog34_Name":
                        Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref columnIndex);
                        break;
                    case "Dept_Name":
                        Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref columnIndex);
                        break;
                    case "Zone_Name":
                        Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref columnIndex);
                        break;
                    case "订单统计数量":
                        // Sums StatisticUnitNum only on order rows. Other rows give NULL, which
                        // SQL SUM skips. A group with no order rows gets NULL rather than 0.
                        dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]
                        {
                            DQCondition.EQ(alias, "BillType", DmoTypeIDAttribute.GetID(typeof(Order))),
                            DQExpression.Field(alias, "StatisticUnitNum"),
                            DQExpression.Value(null)
                        })), "订单统计数量"));
                        SumColumnsIndex.Add(columnIndex);
                        break;
                    case "出库单统计数量":
                        // Same pattern for sale-out-store rows. For example, order rows of 5 and 3
                        // next to an out row of 6 give 8 in the order column and 6 here.
                        dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]
                        {
                            DQCondition.EQ(alias, "BillType", DmoTypeIDAttribute.GetID(typeof(SaleOutStore))),
                            DQExpression.Field(alias, "StatisticUnitNum"),
                            DQExpression.Value(null)
                        })), "出库单统计数量"));
                        SumColumnsIndex.Add(columnIndex);
                        break;
                    case "差异统计数量":
                        // The statistic-unit difference is built by AddDifferenceCol and is not
                        // recorded in SumColumnsIndex.
                        AddDifferenceCol(dom, alias, "StatisticUnitNum", "差异统计数量");
                        break;
                    default:
                        // Plain fields are both selected and grouped. Each one added splits the
                        // sums into finer groups.
                        dom.Columns.Add(DQSelectColumn.Field(li.Value));
                        dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
                        break;
                }
                // Advanced once per checked item, after its branch has run.
                columnIndex++;
                #endregion
            }
            // These six quantity columns are always appended after the checked fields, whatever is
            // selected: order, out and difference for the secondary unit, then the same three for
            // the quote unit.
            AddSecondaryUnit1NumCol("订单辅数量", DmoTypeIDAttribute.GetID(typeof(Order)), dom, alias);
            AddSecondaryUnit1NumCol("出库单辅数量", DmoTypeIDAttribute.GetID(typeof(SaleOutStore)), dom, alias);
            AddDifferenceCol(dom, alias, "SecondaryUnit1Num", "差异辅数量");

            AddMainUnitNumCol("订单报价数量", DmoTypeIDAttribute.GetID(typeof(Order)), dom, alias);
            AddMainUnitNumCol("出库单报价数量", DmoTypeIDAttribute.GetID(typeof(SaleOutStore)), dom, alias);
            AddDifferenceCol(dom, alias, "UnitNum", "差异报价数量");

            // Grid columns are rebuilt on every query, so the layout follows the column set just
            // built.
            mResultGrid.Columns.Clear();

            CreateGridColumns(mResultGrid);

            // FindByText relies on the item texts created in AddQueryControls. Each switch sets
            // its grid property both ways, so unchecking turns merging or paging back off on a
            // later query.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (ShowTypeList.Items.FindByText("分页").Selected)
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
        /// Appends SUM of SecondaryUnit1Num over rows whose BillType equals billType, with other
        /// rows giving NULL. It records the new column's real index in SumColumnsIndex via IndexOf,
        /// not the loop's columnIndex.
        /// </summary>
        private void AddSecondaryUnit1NumCol(string strColName, short billType, DQueryDom dom, JoinAlias alias)
        {
            var column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]
                        {
                            DQCondition.EQ(alias, "BillType", billType),
                            DQExpression.Field(alias, "SecondaryUnit1Num"),
                            DQExpression.Value(null)
                        })), strColName);
            dom.Columns.Add(column);
            SumColumnsIndex.Add(dom.Columns.IndexOf(column));
        }

        /// <summary>
        /// Same as AddSecondaryUnit1NumCol, but sums UnitNum. Both helpers must be called after the
        /// loop so that IndexOf reports the final position.
        /// </summary>
        private void AddMainUnitNumCol(string strColName, short billType, DQueryDom dom, JoinAlias alias)
        {
            var column = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]
                        {
                            DQCondition.EQ(alias, "BillType", billType),
                            DQExpression.Field(alias, "UnitNum"),
                            DQExpression.Value(null)
                        })), strColName);
            dom.Columns.Add(column);
            SumColumnsIndex.Add(dom.Columns.IndexOf(column));
        }

        /// <summary>
        /// Builds an order minus outbound column for numField. Unlike the plain sum columns, each
        /// side here defaults non-matching rows to 0, so a group with orders but no outbound rows
        /// still gets a number. For example, orders of 10 and outbound of 7 give 3, and orders of
        /// 10 with no outbound rows give 10 - 0 = 10.
        /// </summary>
        private void AddDifferenceCol(DQueryDom dom, JoinAlias joinAlias, string numField, string columnName)
        {
            var orderNum = DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]
                        {
                            DQCondition.EQ(joinAlias, "BillType",  DmoTypeIDAttribute.GetID(typeof(Order))),
                            DQExpression.Field(joinAlias, numField),
                            DQExpression.Value(0)
                        }));
            var outNum = DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]
                        {
                            DQCondition.EQ(joinAlias, "BillType",  DmoTypeIDAttribute.GetID(typeof(SaleOutStore))),
                            DQExpression.Field(joinAlias, numField),
                            DQExpression.Value(0)
                        }));
            // The difference expression is used twice, once in the condition and once as the
            // returned value, so both sums appear twice in the generated expression.
            var difference = DQExpression.Subtract(orderNum, outNum);
            // Selects the difference when InEQ(difference, 0) holds and NULL otherwise. The column
            // is not grouped and not recorded in SumColumnsIndex.
            var column = DQSelectColumn.Create(DQExpression.LogicCase(
                new IDQExpression[]
                 {
                            DQCondition.InEQ(difference, DQExpression.Value(0)),
                            difference,
                            DQExpression.NULL
                 }), columnName);
            dom.Columns.Add(column);
        }
    }
}
