/*
 * Builds a finance report page that compares each sale out-of-store document's shipped (发货)
 * figures with its booked (入帐) figures. AddQueryControls lays out the filter form, the
 * display-field and display-format checkboxes, and a four-way data-scope radio list. GetQueryDom
 * turns those choices into a query whose columns come only from the checked fields: each quantity
 * or money field expands into shipped, booked and difference columns, and other fields become
 * grouping columns. ReturnDQueryDom picks the source view from the radio list, and SetHaving
 * filters the booked scopes. CreateQueryResult installs a filter that recomputes the totals row,
 * and it looks up fields by hard-coded positions in the checkbox and radio lists.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page typed on SaleAndOutStoreDiff_View; dFInfo describes that same view, while
    /// AllView supplies an alternate source that ReturnDQueryDom switches to for two of the scope
    /// options.
    /// </summary>
    public class SaleAndOutStoreDiff : ReportPageAuthorized<SaleAndOutStoreDiff_View>
    {
        protected override string Caption
        {
            get { return "销售与出库差异查询"; }
        }

        protected override string RoleName
        {
            // Prefixes Caption, giving the role name "财务报表.销售与出库差异查询"; changing Caption therefore
            // also changes the role this page reports to its authorized base.
            get { return "财务报表." + Caption; }
        }

        /// <summary>
        /// Field metadata for the diff view, fetched once per page instance and reached through the
        /// virtual dFInfo so a derived page can supply metadata for another view.
        /// </summary>
        private DFInfo ddfInfo = DFInfo.Get(typeof(SaleAndOutStoreDiff_View));
        protected virtual DFInfo dFInfo
        {
            get { return this.ddfInfo; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // mDFInfo is assigned before base.InitForm runs, so any control or grid code triggered
            // during base initialization already reads this page's fields; Excel export is
            // switched on at the same point.
            this.mDFInfo = dFInfo;
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected virtual Type DiffView
        {
            get
            {
                return typeof(SaleAndOutStoreDiff_View);
            }
        }

        /// <summary>
        /// Source view used by ReturnDQueryDom when the "all" or "already" scope is chosen; being
        /// virtual, a derived page can replace it.
        /// </summary>
        protected virtual Type AllView
        {
            get
            {
                return typeof(SaleAndOutStoreDiff_All_View);
            }
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // One auto column lets the grid show whatever columns the query returns, which vary
            // with the checked display fields; GetQueryDom clears the grid columns and calls this
            // again on each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// The order of these names matters: RebuildSumRowForNum and RebuildSumRowForMoney check
        /// ShowFieldList.Items by position. Index 23 is SecondaryUnit1Num, 24 MainUnitNum, 26
        /// UnitNum, 28 Money, 29 RebatedMoney and 31 StatisticUnitNum, so inserting or removing an
        /// entry before them shifts those indices. Each name must also exist in mDFInfo.Fields,
        /// because its prompt becomes the checkbox text.
        /// </summary>
        protected virtual string[] DisplayFields
        {
            get
            {
                return new string[]{
                    "AccountingUnit_Name"
                    ,"Zone_Name"
                    ,"BuyerClass_Name"
                    ,"Dept_Name"
                    ,"Staff_Name"
                    ,"HeadOffice_Name"
                    ,"OtherAccountingUnit_Name"
                    ,"SaleOutStore_ID"
                    ,"Staff_Name3"
                    ,"Buyer_Code"
                    ,"Buyer_Name"
                    ,"LoadTime"
                    ,"Store_Name"
                    ,"GoodsClass_Name"
                    ,"Catalog33_Name"
                    ,"Catalog34_Name"
                    ,"Goods_Code"
                    ,"Goods_Name"
                    ,"Goods_Type"
                    ,"BatchNo_Name"
                    ,"Goods_SecondaryUnit1"
                    ,"MainUnit"
                    ,"Goods_TaxRate"
                    ,"SecondaryUnit1Num"
                    ,"MainUnitNum"
                    ,"Unit"
                    ,"UnitNum"
                    ,"Price"
                    ,"Money"
                    ,"RebatedMoney"
                    ,"StatisticUnit"
                    ,"StatisticUnitNum"
                    ,"StatisticPrice"
                    ,
                };
            }
        }

        /// <summary>
        /// The six choice boxes are kept as fields because GetQueryDom reads their DisplayValue for
        /// tree parameters and grouping depth; the three lists hold the display-field,
        /// display-format and data-scope choices.
        /// </summary>
        private FendaVan.WebControls2.DFChoiceBox DeptSelect;
        private FendaVan.WebControls2.DFChoiceBox GoodsClassSelect;
        private FendaVan.WebControls2.DFChoiceBox Catalog33Select;
        private FendaVan.WebControls2.DFChoiceBox Catalog34Select;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        private RadioButtonList rbtContent;
        private FendaVan.WebControls2.DFChoiceBox BuyerClassSelect;
        private FendaVan.WebControls2.DFChoiceBox ZoneSelect;
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // QBE holds labels in column 0 and inputs in column 1.
            TableLayoutPanel QBE = new TableLayoutPanel(2, 20);
            HLayoutPanel http = new HLayoutPanel();
            vPanel.Add(QBE);
            vPanel.Add(http, new VLayoutOption(HorizontalAlign.Center));
            int w = 4;
            int r = 0;
            // Each pair of calls fills one row. The label spans r to r+1, and in the input call
            // the third argument reads r before the fourth evaluates r += 1, so both land in the
            // same row and r then moves on. Example: with r = 0, the label and the time range
            // share row 0..1 and r becomes 1.
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["LoadTime"], w));
            // Load-time range bound to MinLoadTime and MaxLoadTime, defaulting its start to
            // today's date and leaving the end open.
            QBE.Add(1, 2, r, r += 1, QueryCreator.TimeRange(this.mDFInfo.Fields["LoadTime"], this.mQueryContainer, "MinLoadTime", "MaxLoadTime", DateTime.Now.Date, null));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["SaleOutStore_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.Add(new FendaVan.WebControls2.DFTextBox(mDFInfo.Fields["SaleOutStore_ID"]), "SaleOutStore_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Staff_ID3"], w));
            // Multi-select links parse each selected value with long.Parse, so selections must be
            // numeric IDs; a non-numeric value would throw FormatException.
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID3"], "员工全部"), s => long.Parse(s)), "Staff_ID3"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], w));
            // The AddLink result is cast to DFChoiceBox so the control can be stored for
            // GetQueryDom; the other boxes kept in fields are handled the same way.
            ZoneSelect = QBE.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], w));
            BuyerClassSelect = QBE.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], w));
            DeptSelect = QBE.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户"), s => long.Parse(s)), "HeadOffice_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["OtherAccountingUnit_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OtherAccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "OtherAccountingUnit_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], w));
            GoodsClassSelect = QBE.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], w));
            // Both catalog boxes pass the same "树形分类" argument and differ only in the
            // classification type name that accompanies it.
            Catalog33Select = QBE.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], w));
            Catalog34Select = QBE.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));
            QBE.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Store_ID"], w));
            QBE.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库全部"), s => long.Parse(s)), "Store_ID"));
            QBE.Add(0, 1, r, r + 1, new SimpleLabel("显示字段", w), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            QBE.Add(1, 2, r, r += 1, ShowFieldList);
            // Each item takes the field prompt as its text and the field name as its value;
            // GetQueryDom switches on that value.
            foreach (var row in DisplayFields)
            {
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[row].Prompt, row));
            }
            QBE.Add(0, 1, r, r + 1, new SimpleLabel("显示格式", w), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            QBE.Add(1, 2, r, r += 1, ShowTypeList);
            // Both lists are registered in mQueryControls under their label texts.
            this.mQueryControls.Add("显示格式", ShowTypeList);
            this.mQueryControls.Add("显示字段", ShowFieldList);
            // GetQueryDom finds these two options by their text, so renaming them requires
            // changing the FindByText calls too; merging starts off and paging starts on.
            ListItem listItem = new ListItem("合并单元格");
            listItem.Selected = false;
            ListItem listItem1 = new ListItem("分页");
            listItem1.Selected = true;

            ShowTypeList.Items.Add(listItem);
            ShowTypeList.Items.Add(listItem1);

            // ReturnDQueryDom and SetHaving read the scope options by position (1 all, 2 already,
            // 3 alreadyPart), not by value; the first option, documents with differences, is the
            // default.
            rbtContent = new RadioButtonList();
            rbtContent.Items.Add(new ListItem("显示有差异的销售出库单", "part"));
            rbtContent.Items.Add(new ListItem("显示所有销售出库单", "all"));
            rbtContent.Items.Add(new ListItem("显示已入账的销售出库单", "already"));
            rbtContent.Items.Add(new ListItem("显示已入账有差异的销售出库单", "alreadyPart"));
            rbtContent.Items[0].Selected = true;
            rbtContent.RepeatDirection = RepeatDirection.Horizontal;
            rbtContent.RepeatColumns = 2;

            QBE.Add(0, 1, r, r + 1, new SimpleLabel("显示数据", w));
            QBE.Add(1, 2, r, r += 1, rbtContent);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The display values of the six tree selectors are put into the container before Build
            // is called, under the same names later passed to Util.AddTreeColumn.
            Util.SetContainerParameters(this.mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(this.mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // ReturnDQueryDom may rebase the built query onto AllView and applies goods
            // authorization. Its columns are then discarded, so the output consists only of the
            // checked fields below.
            DQueryDom query = ReturnDQueryDom(this.mQueryContainer.Build());
            query.Columns.Clear();
            // c counts output column positions, and SumColumnsIndex collects the positions that
            // get totalled. Each numeric case adds three columns but increments c only twice
            // inside, relying on the shared c++ after the switch for the third. Example: checking
            // MainUnitNum and then Money records positions 0, 1, 2 and then 3, 4, 5.
            int c = 0;
            foreach (ListItem i in ShowFieldList.Items)
            {
                if (i.Selected)
                {
                    switch (i.Value)
                    {
                        case "StatisticUnitNum":
                            // Shipped and booked totals come from separate fields; the difference
                            // column below is computed in the query instead of being read from a
                            // stored balance field.
                            query.Columns.Add(DQSelectColumn.Sum("OutStatisticUnitNum","发货统计单位数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum(i.Value,"入帐统计单位数量"));
                            SumColumnsIndex.Add(c);
                            c++;

                            // Nulls become 0 before subtracting, so a row with only one side still
                            // counts; for example, shipped 5 and booked null contribute 5. The
                            // column is named 差异统计单位数量, the name CreateQueryResult uses to find
                            // it.
                            query.Columns.Add(
                                DQSelectColumn.Create(
                                DQExpression.Sum(
                                    DQExpression.Subtract(
                                        DQExpression.IfNull(DQExpression.Field("OutStatisticUnitNum"), DQExpression.Value(0)),
                                        DQExpression.IfNull(DQExpression.Field("StatisticUnitNum"), DQExpression.Value(0))
                                    )), "差异统计单位数量"));
                            SumColumnsIndex.Add(c);

                            break;
                        case "StatisticPrice":
                            // Price-like fields are averaged and never added to SumColumnsIndex,
                            // so they still advance c but are not totalled.
                            query.Columns.Add(DQSelectColumn.Avg("OutStatisticPrice","发货统计单位价格"));
                            c++;
                            query.Columns.Add(DQSelectColumn.Avg(i.Value,"入帐统计单位价格"));
                            c++;

                            // This is the average of per-row differences with nulls taken as 0,
                            // not the difference of the two averages shown beside it.
                            query.Columns.Add(
                                DQSelectColumn.Create(
                                DQExpression.Avg(
                                    DQExpression.Subtract(
                                        DQExpression.IfNull(DQExpression.Field("OutStatisticPrice"), DQExpression.Value(0)),
                                        DQExpression.IfNull(DQExpression.Field("StatisticPrice"), DQExpression.Value(0)))), "差异统计单位价格"));

                            break;

                        // MainUnitNum, SecondaryUnit1Num, UnitNum, Money and RebatedMoney follow
                        // one pattern: sums of the Out field, the booked field and the Bal field,
                        // all three recorded as totalled.
                        case "MainUnitNum":
                            query.Columns.Add(DQSelectColumn.Sum("OutMainUnitNum","发货主数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum(i.Value,"入帐主数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum("BalMainUnitNum","差异主数量"));
                            SumColumnsIndex.Add(c);
                            break;

                        case "SecondaryUnit1Num":
                            query.Columns.Add(DQSelectColumn.Sum("OutSecondaryUnit1Num","发货辅数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum(i.Value,"入帐辅数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum("BalSecondaryUnit1Num","差异辅数量"));
                            SumColumnsIndex.Add(c);
                            break;

                        case "UnitNum":
                            query.Columns.Add(DQSelectColumn.Sum("OutUnitNum","发货报价数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum(i.Value,"入帐报价数量"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum("BalUnitNum","差异报价数量"));
                            SumColumnsIndex.Add(c);
                            break;

                        case "Money":
                            query.Columns.Add(DQSelectColumn.Sum("OutMoney","发货金额"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum(i.Value,"入帐金额"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum("BalMoney","差异金额"));
                            SumColumnsIndex.Add(c);
                            break;

                        case "RebatedMoney":
                            query.Columns.Add(DQSelectColumn.Sum("OutRebatedMoney","发货折扣后金额"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum(i.Value,"入帐折扣后金额"));
                            SumColumnsIndex.Add(c);
                            c++;
                            query.Columns.Add(DQSelectColumn.Sum("BalRebatedMoney","差异折扣后金额"));
                            SumColumnsIndex.Add(c);
                            break;

                        case "Price":
                            query.Columns.Add(DQSelectColumn.Avg("OutPrice","发货单价"));
                            c++;
                            query.Columns.Add(DQSelectColumn.Avg(i.Value,"入帐单价"));
                            c++;
                            query.Columns.Add(DQSelectColumn.Avg("BalPrice","差异单价"));
                            break;

                        // 树状分组列
                        case "BuyerClass_Name":
                            // The depth comes from the stored tree depth and the selector's value.
                            // c is passed by reference so AddTreeColumn can advance it for the
                            // columns it adds, and the c++ after the switch counts one more.
                            Util.AddTreeColumn(query, "BuyerClass", GetDepth(BuyerClass_TreeDepth, this.BuyerClassSelect.DisplayValue), ref c);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(query, "Zone", GetDepth(Zone_TreeDepth, this.ZoneSelect.DisplayValue), ref c);
                            break;
                        case "Dept_Name":
                            Util.AddTreeColumn(query, "Dept", GetDepth(Dept_TreeDepth, this.DeptSelect.DisplayValue), ref c);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(query, "GoodsClass", GetDepth(GoodsClass_TreeDepth, this.GoodsClassSelect.DisplayValue), ref c);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(query, "Catalog33", GetDepth(Catalog33_TreeDepth, this.Catalog33Select.DisplayValue), ref c);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(query, "Catalog34", GetDepth(Catalog34_TreeDepth, this.Catalog34Select.DisplayValue), ref c);
                            break;
                        default:
                            // Any other field is selected unchanged and added to GROUP BY, so the
                            // aggregate columns are computed per distinct combination of the plain
                            // fields checked.
                            query.Columns.Add(DQSelectColumn.Field(i.Value));
                            query.GroupBy.Expressions.Add(DQExpression.Field(i.Value));
                            break;
                    }
                    // Counts the last column added by whichever case ran.
                    c++;
                }
            }


            #region 组织结构权限
            // Organization authorization is applied across the buyer, store, accounting unit and
            // other accounting unit organization fields once the columns are final.
            query = AuthorizeUtil.AddOrganizationAuthorising(query, new string[]{
                "Buyer_Organization_ID"
                ,"Store_Organization_ID"
                ,"AccountingUnit_Organization_ID"
                ,"OtherAccountingUnit_Organization_ID",
            });
            #endregion

            SetHaving(query);

            // The grid's columns are rebuilt for each query, and its row grouping and paging
            // follow the two display-format checkboxes.
            this.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);

            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }
            if (this.ShowTypeList.Items.FindByText("分页").Selected)
            {
                this.mResultGrid.AllowPaging = true;
            }
            else
            {
                this.mResultGrid.AllowPaging = false;
            }

            return query;
        }

        /// <summary>
        /// For the all and already scopes, a new query over AllView aliased A is built, and the
        /// original's columns, Where conditions and group-by expressions are copied into it. This
        /// relies on both Where properties being DQGroupCondition. The other two scopes keep the
        /// query built on the page's view. Goods authorization is applied in every branch.
        /// </summary>
        private DQueryDom ReturnDQueryDom(DQueryDom dom)
        {
            if (rbtContent.Items[1].Selected)
            {
                DQueryDom query = new DQueryDom(new JoinAlias("A", AllView));
                foreach (var item in dom.Columns)
                {
                    query.Columns.Add(item);
                }
                foreach (var item in ((DQGroupCondition)dom.Where).Conditions)
                {
                    ((DQGroupCondition)query.Where).Conditions.Add(item);
                }
                foreach (var item in dom.GroupBy.Expressions)
                {
                    query.GroupBy.Expressions.Add(item);
                }
                return SaleAuthorizeUtil.AddGoodsAuthorising(query);
            }
            else if (rbtContent.Items[2].Selected)
            {
                DQueryDom query = new DQueryDom(new JoinAlias("A", AllView));
                foreach (var item in dom.Columns)
                {
                    query.Columns.Add(item);
                }
                foreach (var item in ((DQGroupCondition)dom.Where).Conditions)
                {
                    ((DQGroupCondition)query.Where).Conditions.Add(item);
                }
                foreach (var item in dom.GroupBy.Expressions)
                {
                    query.GroupBy.Expressions.Add(item);
                }
                return SaleAuthorizeUtil.AddGoodsAuthorising(query);
            }
            else
                return SaleAuthorizeUtil.AddGoodsAuthorising(dom);
        }

        private void SetHaving(DQueryDom dom)
        {
            // With no field checked there are no columns, and no HAVING condition is added.
            if (dom.Columns.Count == 0)
                return;

            // For already and alreadyPart, HAVING SUM(UnitNum) IS NOT NULL keeps only groups in
            // which at least one row has a booked UnitNum, since SQL SUM returns null only when
            // every value is null.
            if (rbtContent.Items[2].Selected | rbtContent.Items[3].Selected)
            {
                ((DQGroupCondition)dom.Having).Conditions.Add(
                    DQCondition.IsNotNull(DQExpression.Sum(DQExpression.Field("UnitNum"))));
            }
        }

        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            // The filter runs on the result table and rewrites totals in its sum row. Each call
            // passes the ShowFieldList index of the field whose columns it touches, and the names
            // must match the columns the query produces, such as SUM(OutMainUnitNum).
            this.mResultGrid.DataFilter = tbl =>
            {
                RebuildSumRowForNum(tbl, "SUM(OutSecondaryUnit1Num)", "SUM(SecondaryUnit1Num)", "SUM(BalSecondaryUnit1Num)", 23);//辅数量汇总
                RebuildSumRowForNum(tbl, "SUM(OutMainUnitNum)", "SUM(MainUnitNum)", "SUM(BalMainUnitNum)", 24);//主数量汇总
                RebuildSumRowForNum(tbl, "SUM(OutUnitNum)", "SUM(UnitNum)", "SUM(BalUnitNum)", 26);//报价数量汇总
                RebuildSumRowForMoney(tbl, "SUM(OutMoney)", "SUM(Money)", "SUM(BalMoney)", 28);//金额汇总
                RebuildSumRowForMoney(tbl, "SUM(OutRebatedMoney)", "SUM(RebatedMoney)", "SUM(BalRebatedMoney)", 29);//折扣后金额汇总
                // The balance here is looked up by 差异统计单位数量, the name given to the computed column
                // in GetQueryDom, not by a SUM(...) name.
                RebuildSumRowForNum(tbl, "SUM(OutStatisticUnitNum)", "SUM(StatisticUnitNum)", "差异统计单位数量", 31);//统计单位数量
            };
        }
        /// <summary>
        /// 对数量类型合计列重新算出合计差异值
        /// </summary>
        private void RebuildSumRowForNum(DFDataTable table, string outName, string entryName, string balanceName, int index)
        {
            // 按索引判断对应字段是否显示
            if (!ShowFieldList.Items[index].Selected)
                return;
            // The shipped total is recomputed from the rows, counting null cells as 0, and then
            // written into the sum row.
            Decimal outSum = table.Rows.Sum<DFDataRow>(row =>
            {
                if (row[outName] == null)
                    return 0;
                return ((Money<Decimal>)row[outName]).Value;
            });
            table.SumRow[outName] = ((Money<Decimal>)outSum);

            // The balance total becomes the shipped total minus the booked total already in the
            // sum row (null taken as 0), not a sum of row balances. Example: shipped cells 10,
            // null and 4 give 14; with a booked total of 12, the balance shown is 2.
            table.SumRow[balanceName] = (Money<Decimal>)(outSum - ((Money<Decimal>?)table.SumRow[entryName] ?? (Money<Decimal>)0));
        }

        /// <summary>
        /// 对金额类型合计列重新算出合计差异值
        /// </summary>
        private void RebuildSumRowForMoney(DFDataTable table, string outName, string entryName, string balanceName, int index)
        {
            // 按索引判断对应字段是否显示
            if (!ShowFieldList.Items[index].Selected)
                return;
            // Same calculation as RebuildSumRowForNum, except cells and totals are read and
            // written as Money<金额> instead of Money<Decimal>.
            Decimal outSum = table.Rows.Sum<DFDataRow>(row =>
            {
                if (row[outName] == null)
                    return 0;
                return ((Money<FendaVan.WPFFrameworks.金额>)row[outName]).Value;
            });
            table.SumRow[outName] = ((Money<FendaVan.WPFFrameworks.金额>)outSum);

            // Shipped total minus the existing booked total, with a missing booked total treated
            // as zero.
            table.SumRow[balanceName] = (Money<FendaVan.WPFFrameworks.金额>)(outSum - ((Money<FendaVan.WPFFrameworks.金额>?)table.SumRow[entryName] ?? (Money<FendaVan.WPFFrameworks.金额>)0));
        }
    }
}
