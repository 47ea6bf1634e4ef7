/*
 * Builds the stock-age report page over StoreFlow_View rows. AddQueryControls lays out the filter
 * controls in a table, registers them with mQueryContainer, fills mDayRangeSelectList with age
 * buckets, and creates the display-field checklist and the end-date input. GetQueryDom later reads
 * those same controls. It passes the two catalog selections into the container, takes the base
 * query, and replaces its columns with the chosen fields and age-bucket sums of MainUnitBalance.
 * It then adds the end-date and HAVING conditions, so GetQueryDom has to run after
 * AddQueryControls has created the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.WebControls;

namespace FendaVan.Web.Pages.Reports.SaleDynamicStoreDaysAnalyse_
{
    class SaleDynamicStoreDaysAnalyse : ReportPageAuthorized<StoreFlow_View>
    {
        protected DateInput endDateInput;//截止日期

        private DFChoiceBox GoodsClassSelect;
        /// <summary>
        /// Item values are either view field names, which are grouped on, or the special keys "数量"
        /// and "各货龄段数量", which GetQueryDom turns into sums.
        /// </summary>
        CheckBoxList ShowFieldList;       //显示字段

        /// <summary>
        /// Both catalog boxes are kept in fields because GetQueryDom reads their DisplayValue.
        /// </summary>
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;

        /// <summary>
        /// Filled by AddQueryControls and read by GetQueryDom. Each entry is shown on the form and
        /// later adds its own case-sum column to the query.
        /// </summary>
        List<FendaVan.Web.Pages.WebControls.DayRangeSelect> mDayRangeSelectList = new List<FendaVan.Web.Pages.WebControls.DayRangeSelect>();  //时间段列表

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // The export flag is set before base.InitForm runs.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void AddResultControls(VLayoutPanel vbox)
        {
            base.AddResultControls(vbox);
            // mBrowseGrid is touched only after base.AddResultControls has run.
            this.mBrowseGrid.EnableRowsGroup = true;
            this.mBrowseGrid.DFGridSetEnabled = false;
        }

        protected override string Caption
        {
            get
            {
                return "动态货龄分析";
            }
        }

        protected override string RoleName
        {
            // With the fixed Caption this yields "储运报表.动态货龄分析".
            get { return "储运报表." + Caption; }
        }

        /// <summary>
        /// Subclasses can return false to skip creating endDateInput.
        /// </summary>
        protected virtual bool EnableEndDate
        {
            get { return true; }
        }
        #region 查询界面
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            base.AddQueryControls(vPanel);

            TableLayoutPanel tlp = new TableLayoutPanel(4, 16);
            vPanel.Add(tlp);

            //账簿、会计单位
            int top = 0;
            // The label is placed with top and top + 1 and the control with top and ++top. Since
            // C# evaluates arguments left to right, both get the same pair and top ends one
            // higher: for the first row both get 0 and 1, leaving top at 1.
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4));
            // Each selected value is converted with long.Parse, so a non-numeric value would throw
            // a FormatException.
            tlp.Add(1, 2, top, ++top, this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "AccountingUnit_ID"));
            //树形分类
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4));
            Catalog33Select = tlp.Add(1, 2, top, ++top, (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID"));
            //产品线
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4));
            Catalog34Select = tlp.Add(1, 2, top, ++top, (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID"));
            //存货
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], 4));
            tlp.Add(1, 2, top, ++top, (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));
            //存货名称
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["Goods_Name"], 4));
            tlp.Add(1, 2, top, ++top, this.mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"));

            //存货代码
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["Goods_Code"], 4));
            tlp.Add(1, 2, top, ++top, this.mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"));

            //仓库
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["Store_ID"], 4));
            tlp.Add(1, 2, top, ++top, (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "仓库全部"), s => long.Parse(s)), "Store_ID"));
            //货位
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["CargoSpace"], 4));
            tlp.Add(1, 2, top, ++top, this.mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["CargoSpace"]), "CargoSpace"));

            //批号
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["BatchNo_ID"], 4));
            tlp.Add(1, 2, top, ++top, (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"));

            //生产日期
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["BeginProduceTime"], 4));
            // One field is registered as two container keys, the lower and upper bound of the
            // production-date range.
            tlp.Add(1, 2, top, ++top, QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], this.mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"));

            //存货分类
            tlp.Add(0, 1, top, top + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4));
            tlp.Add(1, 2, top, ++top, (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID"));
            //时间段
            VLayoutPanel VPanel = new VLayoutPanel();
            tlp.Add(0, 1, top, top + 1, new SimpleLabel("时间段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            //配置时间段
            tlp.Add(1, 4, top, (top = top + 1), VPanel);
            const string numStr = "30 60 90 120 180";
            List<int> numList = new List<int>();
            // RemoveEmptyEntries keeps repeated spaces from producing empty strings, which
            // Convert.ToInt32 would reject.
            foreach (string str in numStr.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                numList.Add(Convert.ToInt32(str));
            }

            #region 添加统计类型选择框

            // The leading entry starts at 0 with type B_N and, unlike the rest, is not marked
            // Selected here.
            mDayRangeSelectList.Add(new DayRangeSelect(0, DayRangeSelectType.B_N));		// 时间段

            // With 30 60 90 120 180 the list becomes (0, B_N), (31, B_1), 31–60, 61–90, 91–120,
            // 121–180 and (180, B_Now). The first pass adds two entries and the last pass only
            // one.
            for (int i = 0; i < numList.Count; i++)
            {
                // 填充时间段类别
                if (i == 0)
                {
                    mDayRangeSelectList.Add(new DayRangeSelect(numList[i] + 1, DayRangeSelectType.B_1) { Selected = true});
                    // Reads numList[i + 1], so the list needs at least two numbers.
                    mDayRangeSelectList.Add(new DayRangeSelect(numList[i] + 1, numList[i + 1]) { Selected = true});
                }
                else if (i == numList.Count - 1)
                {
                    mDayRangeSelectList.Add(new DayRangeSelect(numList[i], DayRangeSelectType.B_Now) { Selected = true});
                }
                else
                {
                    mDayRangeSelectList.Add(new DayRangeSelect(numList[i] + 1, numList[i + 1]) { Selected = true});
                }
            }

            foreach (DayRangeSelect select in mDayRangeSelectList)
            {
                VPanel.Add(select, new VLayoutOption(HorizontalAlign.Left));
            }

            #endregion
            // Six columns per row, so the seven items wrap onto a second row.
            ShowFieldList = new CheckBoxList(){ RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem("数量", "数量"));
            ShowFieldList.Items.Add(new ListItem("各货龄段数量", "各货龄段数量"));

            tlp.Add(0, 1, top, top + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            tlp.Add(1, 4, top, (top = top + 1), ShowFieldList);

            if (this.EnableEndDate)
            {
                //截止日期
                endDateInput = new DateInput();
                endDateInput.DefaultTime = DateInputDefaultTime.Now;
                // Defaults to the business date, and the input is added only when EnableEndDate is
                // true.
                endDateInput.Date = FendaVan.WebPluginFramework.BLContext.Today;
                tlp.Add(0, 1, top, top + 1, new SimpleLabel("截止日期", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
                tlp.Add(1, 4, top, (top = top + 1), endDateInput);
            }
        }
        #endregion

        protected override DQueryDom GetQueryDom()
        {
            // Both catalog parameters are written into the container before base.GetQueryDom() is
            // called.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            DQueryDom dom = base.GetQueryDom();

			var alias = dom.From.RootSource.Alias;
			// Drops whatever columns the base query selected, so only columns added below appear
			// in the grid.
			dom.Columns.Clear();
            // Organization authorization is applied on Store_Organization_ID after the columns are
            // cleared.
            FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Store_Organization_ID");
			int categoryCount = 0;
            // categoryCount counts every checked item, so choosing only the age-bucket option is
            // enough to pass the empty check below.
            foreach (ListItem listItem in ShowFieldList.Items)
            {
                if (listItem.Selected)
                {
                    categoryCount++;
                    switch (listItem.Value)
                    {
                        case "数量":
                            dom.Columns.Add(DQSelectColumn.Sum("MainUnitBalance", "数量"));
                            break;
                        case "各货龄段数量":

                            // Ages are measured at the cut-off date, or at today's business date
                            // when none is given.
                            foreach (DayRangeSelect select in mDayRangeSelectList)
                            {
                                /*展示各货龄段数量*/
                                select.CreateCaseSumByDayRangeSelect(dom, "BeginProduceTime", "MainUnitBalance", endDateInput.IsEmpty ? FendaVan.WebPluginFramework.BLContext.Today : endDateInput.Date);   
                            }
                            break;
                        default:
                            // Any other value is a view field name and goes to
                            // AddSelectColumnsWithGroupBy under the root alias.
                            FendaVan.Sale.BL.Util.AddSelectColumnsWithGroupBy(dom, alias, listItem.Value);
                            break;
                    }

                }
            }
            //没有加任何显示字段，抛出错误
            if (categoryCount == 0) throw new Exception("没有选择一个有效的显示字段！");

            //增加截止日期条件
            if (!endDateInput.IsEmpty)
            {
                // Only rows whose BillTime is at or before the chosen end date feed the sums.
                dom.Where.Conditions.Add(DQCondition.LessThanOrEqual("BillTime", endDateInput.Date));
            }

            // Compares each group's summed MainUnitBalance with 0 through InEQ, so the filter acts
            // on the aggregated balance rather than on single rows.
            dom.Having.Conditions.Add(DQCondition.InEQ(DQExpression.Sum(DQExpression.Field("MainUnitBalance")), DQExpression.Value(0)));
            return dom;
        }
        
    }
}
