/*
 * Builds a profit analysis report page: it lays out the filter controls, turns the user's choices
 * into a grouped query, and sets up the result grid to match. AddQueryControls runs first and
 * stores the choice boxes and checkbox lists in fields. GetQueryDom later reads those fields to
 * add tree depth parameters, an optional join to one cost bill, a column for each ticked display
 * field, and paging and row-merge settings. AddCostColumn and ReturnDomWhenAvgPrice both check the
 * "平均单价" box. When it is ticked they add one aggregated column; when it is not they add a plain
 * grouped column instead.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using System.Web.UI.WebControls;
using System.Linq;
using System;
using Forks.Utils;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page whose rows come from AccountBill_Detail_CostAnalyse_View. Its access role is
    /// built from a fixed prefix and the caption.
    /// </summary>
    internal class ProfitAnalyse : ReportPageAuthorized<AccountBill_Detail_CostAnalyse_View>
    {
        #region Overridden ReportPage Members

        protected override String Caption
        {
            get { return "利润分析"; }
        }

        // 报表记录权限
        protected override String RoleName
        {
            // Joins the prefix to the caption, which gives "财务报表.利润分析".
            get { return "财务报表." + Caption; }
        }

        // 报表表样
        protected override void InitForm(HtmlForm form)
        {
            // The export flag is set before base.InitForm runs, so it is already in place while
            // the base class builds the form.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only one auto column is added here. GetQueryDom clears the grid and calls this again
            // before each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// These controls are created in AddQueryControls and read in GetQueryDom, so the query
        /// must not be built before the controls exist.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        private ChoiceBox CostSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // 查询控件
            var table = new TableLayoutPanel(2, 14);
            // Holds the two tree condition builders in a separate one-column, two-row table below
            // the main filter table.
            var hPanel_Goods = new HLayoutPanel();
            var hPanel_Buyer = new HLayoutPanel();
            var tbl_Kind = new TableLayoutPanel(1, 2);
            tbl_Kind.Add(0, 1, 0, 1, hPanel_Goods);
            tbl_Kind.Add(0, 1, 1, 2, hPanel_Buyer);
            vPanel.Add(table);
            vPanel.Add(tbl_Kind);
            // Every label gets this value; row counts up to 14, one row for each label and control
            // pair added below.
            var fc = 4;
            var row = 0;
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["EntryTime"], fc));
            // The label takes column span 0–1 and the control 1–2 in the same row; ++row then
            // moves to the next row. The time range starts at today's date and has no upper bound.
            table.Add(1, 2, row, ++row, QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"], mQueryContainer,
                    "MinEntryTime", "MaxEntryTime", DateTime.Now.Date, null));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], fc));
            // Each multi-select link parses every selected value string with long.Parse, so a
            // non-numeric value throws a FormatException. The result is cast to DFChoiceBox and
            // kept, because GetQueryDom reads its DisplayValue.
            DeptSelect = table.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], fc));
            ZoneSelect = table.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], fc));
            // Staff, buyer, accounting unit and goods filters are added to the container but not
            // stored in fields, because GetQueryDom never reads them directly.
            table.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], fc));
            BuyerClassSelect = table.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], fc));
            table.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], fc));
            GoodsClassSelect = table.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID"));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], fc));
            // Catalog33 and Catalog34 use the same "树形分类" choice source, told apart by the
            // template name passed as the third argument.
            Catalog33Select = table.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID"));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], fc));
            Catalog34Select = table.Add(1, 2, row, ++row, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], fc));
            table.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));

            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], fc));
            table.Add(1, 2, row, ++row, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));

            table.Add(0, 1, row, row + 1, new SimpleLabel("成本选择"));
            // Its Value is parsed as the cost bill ID in GetQueryDom; an empty or non-numeric
            // value means no cost bill join.
            CostSelect = table.Add(1, 2, row, ++row, new ChoiceBox("授权成本"));
            CostSelect.Width = Unit.Pixel(262);
            CostSelect.EnableTopItem = true;
            CostSelect.EnableInputArgument = true;

            // Registered under the key "$tree", this tree condition builder works on the Buyer
            // type identified by its DMO type ID.
            mQueryContainer.Add(hPanel_Goods.Add(new EntityTreeQbe(Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")), "$tree");
            // 完全脱离主查询对象，使用别名机制
            var Goods = new JoinAlias(typeof(Goods));
            mQueryContainer.Add(hPanel_Buyer.Add(new EntityTreeQbe(Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(Goods)), Goods, "添加存货分类条件")
            {
                // The callback joins the aliased Goods table to the query root on root Goods_ID =
                // Goods.ID. Tree conditions can then refer to that alias. Because it is an inner
                // join, rows with no matching goods are dropped.
                AddAlias = d =>
                {
                    d.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(Goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", Goods, "ID"));
                }
            }), "$tree_GoodsClass");

            table.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", fc), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, row, ++row, ShowFieldList);
            // Each item's value is a view field name. GetQueryDom switches on that value to decide
            // how the column is added and grouped.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_ID"].Prompt, "Order_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedPrice"].Prompt, "RebatedPrice"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));

            // No value is given, so ListItem.Value falls back to the text. That lets the switch in
            // GetQueryDom match "成本单价".
            ShowFieldList.Items.Add(new ListItem("成本单价"));

            table.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", fc), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, row, ++row, ShowTypeList);
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // By default average prices and paging are on and cell merging is off. GetQueryDom
            // finds these items by their text, so renaming them means changing those lookups too.
            ShowTypeList.Items.Add(new ListItem("平均单价"){Selected = true});
            ShowTypeList.Items.Add(new ListItem("合并单元格"){Selected = false});
            ShowTypeList.Items.Add(new ListItem("分页"){Selected = true});   
        }
        #endregion
        
        protected override DQueryDom GetQueryDom()
        {
            // The display values of the six tree-filter choice boxes are written into the query
            // container before base.GetQueryDom() is called.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            // The department and staff organization fields are passed here; the buyer and
            // accounting unit pair is added after the columns are built.
            var dom = base.GetQueryDom().AddOrganizationAuthorising("Dept_Organization_ID", "Staff_Organization_ID");

            long costBID;
            // If parsing fails, costBID is left at 0, and the else branch then reads cost fields
            // from the view's own root source.
            long.TryParse(CostSelect.Value, out costBID);
            var costBillView = new JoinAlias("costBill", typeof(CostBill_Detail));
            JoinAlias Goods = null;
            if (costBID != 0)
            {
                // The inner join keeps only rows whose goods have a detail line in the chosen cost
                // bill, for example bill 42 matched on Goods_ID. The cost fields are then read
                // from that bill detail.
                dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(costBillView), DQCondition.And(DQCondition.EQ(dom.From.RootSource.Alias, "Goods_ID", costBillView, "Goods_ID"), DQCondition.EQ(costBillView, "CostBill_ID", costBID)));
                Goods = costBillView;
            }
            else
            {
                Goods = dom.From.RootSource.Alias;
            }
            // index starts after the columns the base query already holds, and tracks the position
            // of the column added for the current ticked item.
            var index = dom.Columns.Count;
            // Items are handled in list order, so the order of the checkbox list sets the column
            // order of the result.
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected == true)
                {
                    switch (item.Value)
                    {
                        case "RebatedPrice" :
                            // With averaging on, this adds sum(RebatedMoney) / sum(MainUnitNum),
                            // for example 120 / 40 gives 3. Otherwise it groups by the price
                            // itself.
                            ReturnDomWhenAvgPrice(dom, "RebatedMoney", "MainUnitNum", "折扣后单价", item.Value);
                            break;
                        case "RebatedMoney":
                        case "MainUnitNum":
                        case "Money":
                            // Amounts and quantities are summed rather than grouped, and their
                            // positions are recorded in SumColumnsIndex.
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(index);
                            break;
                        case "Dept_Name":
                            // Tree depth comes from GetDepth with the chosen department. index is
                            // passed by ref, so AddTreeColumn can move it on.
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue),
                                ref index);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue),
                                ref index);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue),
                                ref index);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue),
                                ref index);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue),
                                ref index);
                            break;
                       case "Catalog34_Name":
                            Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue),
                                ref index);
                            break;
                        case "成本单价":
                            // Each call adds a unit cost column and a gross profit column. They
                            // are based on factory price, cost of sales and examined cost, in that
                            // order.
                            AddCostColumn(dom, Goods, "Factoryprice");
                            AddCostColumn(dom, Goods, "CostOfSales");
                            AddCostColumn(dom, Goods, "CostOfExamine");
                            break;
                        default:
                            // Any other field is added as is and also grouped on, so each distinct
                            // value gets its own row.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // Runs once for each ticked item, however many columns that item added.
                    index++;
                }
            }
            // The result replaces dom, and the bill date rule on EntryTime is then added to it.
            dom = dom.AddOrganizationAuthorising("Buyer_Organization_ID", "AccountingUnit_Organization_ID");
            dom.AddBillDateAuthorising("EntryTime");
            mResultGrid.Columns.Clear();//这一步保证显示是符合当前查询条件的
            CreateGridColumns(mResultGrid);
            //设置列单元合并
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                // Row merging is turned on or off again on every query, so an earlier setting
                // never carries over.
                mResultGrid.EnableRowsGroup = true;//合拼单元格
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Paging follows the "分页" checkbox in the same way.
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
        /// Adds the unit cost and gross profit columns for one cost field, read through alias. That
        /// alias is either the cost bill detail join or the view root.
        /// </summary>
        private void AddCostColumn(DQueryDom Dom, JoinAlias alias, string filed)
        {
            if (ShowTypeList.Items.FindByText("平均单价").Selected)
            {
                // Average unit cost is the summed quantity times cost over the summed quantity. For
                // example, 30 / 6 gives 5. NullIfZero turns a zero total quantity into null, so
                // the cell is empty instead of a divide-by-zero error.
                Dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Multiply(DQExpression.Field("MainUnitNum"), DQExpression.Field(alias, filed))), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("MainUnitNum")))), "基于" + mDFInfo.Fields[filed].Prompt + "|&nbsp;单价&nbsp;"));
            }
            else
            {
                // Without averaging, the raw cost value is shown and grouped on, so rows with
                // different costs for the same other fields stay apart.
                Dom.Columns.Add(DQSelectColumn.Field(filed, alias, "基于" + mDFInfo.Fields[filed].Prompt + "|&nbsp;单价&nbsp;"));
                Dom.GroupBy.Expressions.Add(DQExpression.Field(alias, filed));
            }
            // Gross profit is the sum of Money minus quantity times cost. For example, Money 100
            // with 6 units at a cost of 5 gives 100 − 30 = 70.
            var sum = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(DQExpression.Field("Money"), DQExpression.Multiply(DQExpression.Field("MainUnitNum"), DQExpression.Field(alias, filed)))), "基于" + mDFInfo.Fields[filed].Prompt + "|&nbsp;毛利&nbsp;");
            Dom.Columns.Add(sum);
            // The position is looked up with IndexOf after adding, because it depends on how many
            // columns were added before this call.
            SumColumnsIndex.Add(Dom.Columns.IndexOf(sum));
        }

        /// <summary>
        /// Adds dividend over divisor as an average column when averaging is ticked. Otherwise it
        /// adds item as a plain grouped column. A zero divisor sum becomes null, so the cell is
        /// empty instead of raising an error.
        /// </summary>
        private DQueryDom ReturnDomWhenAvgPrice(DQueryDom dom, string dividend, string divisor, string prompt, string item)
        {
            if (ShowTypeList.Items.FindByText("平均单价").Selected)
            {
                dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field(dividend)), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field(divisor)))), prompt));
            }
            else
            {
                dom.Columns.Add(DQSelectColumn.Field(item));
                dom.GroupBy.Expressions.Add(DQExpression.Field(item));
            }
            return dom;
        }
    }
}
