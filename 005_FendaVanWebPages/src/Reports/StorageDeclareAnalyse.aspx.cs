/*
 * Builds a stock-declaration report page whose query panel has multi-select filters on accounting
 * unit, goods, batch and goods class, tree filters on two catalogs, a choice of output fields, an
 * available-stock mode and display toggles. GetQueryDom turns the checked output fields into a
 * grouped query in which quantity fields are summed and the other fields become group-by keys, and
 * then adds organization and goods authorisation. JudgeCanSearch runs a copy of that query to find
 * accounting units whose declarations were not updated today, alerts the user with their names and
 * narrows the accounting-unit filter to the remaining selected units. BeforeStartQuery applies the
 * display toggles to the grid.
 */
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FendaVan.Sale;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Tools;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;


namespace FendaVan.Web.Pages.Reports
{
    public class StorageDeclareAnalyse : DFGridReportPage
    {
        private DFChoiceBox accountingUnitSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox GoodsClassSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        private RadioButtonList rblCal;
        /// <summary>
        /// Field metadata of the view; its prompts label the filters and the field checkboxes, and
        /// its field names are the column names used by the query.
        /// </summary>
        private readonly DFInfo mDFInfo = DFInfo.Get(typeof(StorageDeclareCachePlus_View));

        protected override string Caption
        {
            get { return "库存申报查询"; }
        }

        protected override string RoleName
        {
            get { return "储运报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            base.InitForm(form);
            Report_DomUtil.SetDFGrid(mDFGrid);
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Each filter fills one row, with the label in column 0 and the input in column 1. The
            // label call passes r + 1 without changing r, while the input call's r += 1 both gives
            // the row end and advances r. For example, r = 0 puts both on rows 0 to 1 and leaves r
            // at 1.
            TableLayoutPanel cPanel = new TableLayoutPanel(2, 13);
            vPanel.Add(cPanel);
            int r = 0;

            cPanel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"],4));
            // The converter parses each selected value as a long, so a non-numeric value throws a
            // FormatException. JudgeCanSearch reads this box's values to narrow the
            // accounting-unit condition.
            accountingUnitSelect = cPanel.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), v => long.Parse(v)) as IQBELink, "AccountingUnit_ID"));

            cPanel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Goods_ID"],4));
            cPanel.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), v => long.Parse(v)) as IQBELink, "Goods_ID"));

            cPanel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["BatchNo_ID"],4));
            cPanel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), v => long.Parse(v)) as IQBELink, "BatchNo_ID"));

            cPanel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"],4));
            GoodsClassSelect = cPanel.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), v => long. Parse(v)) as IQBELink, "GoodsClass_ID"));

            cPanel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"],4));
            Catalog33Select = cPanel.Add(1, 2, r, r += 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), "Catalog33_ID"));
            Catalog33Select.EnableInputArgument = true;

            cPanel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"],4));
            Catalog34Select = cPanel.Add(1, 2, r, r += 1,
              mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), "Catalog34_ID"));
            Catalog34Select.EnableInputArgument = true;

            cPanel.Add(0, 1, r, r + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Each item value is a view field name, and GetQueryDom uses it directly as a select
            // column and group-by key.
            ShowFieldList = new CheckBoxList() { RepeatColumns = 4, RepeatDirection = RepeatDirection.Horizontal };
            cPanel.Add(1, 2, r, r += 1, ShowFieldList);

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StoreMainUnitNum"].Prompt, "StoreMainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceFinishNum"].Prompt, "ProduceFinishNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TotalNum"].Prompt, "TotalNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["WillOutMainUnitNum"].Prompt, "WillOutMainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyOutStore"].Prompt, "AlreadyOutStore"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CanUsedStoreNum"].Prompt, "CanUsedStoreNum"));

            // Value "1" makes GetQueryDom add a HAVING condition on the summed CanUsedStoreNum;
            // value "0" adds nothing.
            rblCal = new RadioButtonList() { RepeatDirection = RepeatDirection.Horizontal };
            rblCal.Items.Add(new ListItem("显示全部可用库存", "0") { Selected = true });
            rblCal.Items.Add(new ListItem("显示正数可用库存", "1"));
            cPanel.Add(0, 1, r, r + 1, new SimpleLabel("可用库存计算方式"));
            cPanel.Add(1, 2, r, r += 1, rblCal);
            cPanel.Add(0, 1, r, r + 1, new SimpleLabel("显示格式", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList() { RepeatColumns = 4, RepeatDirection = RepeatDirection.Horizontal };
            cPanel.Add(1, 2, r, r += 1, ShowTypeList);

            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // BeforeStartQuery finds these items by their exact text, so renaming them here
            // requires the same change there.
            ShowTypeList.Items.Add(new ListItem("合并单元格") { Selected = false });
            ShowTypeList.Items.Add(new ListItem("分页") { Selected = true });
        }

        protected override DQueryDom GetQueryDom()
        {
            // These parameters combine a prefix with the query field for each tree box's current
            // display value, and they are set before the base query is built.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);
            DQueryDom dom = base.GetQueryDom();
            // The base columns are cleared, so the result holds only the checked fields, and none
            // at all if nothing is checked.
            dom.Columns.Clear();
            int c = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // These quantity fields are summed. Their "SUM(...)" names go into both
                        // ColumnNames and SumColumnNames.
                        case "StoreMainUnitNum":
                        case "ProduceFinishNum":
                        case "TotalNum":
                        case "WillOutMainUnitNum":
                        case "AlreadyOutStore":
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            ColumnNames.Add("SUM(" + item.Value + ")");
                            SumColumnNames.Add("SUM(" + item.Value + ")");
                            break;
                        // CanUsedStoreNum is summed but added only to ColumnNames, not to
                        // SumColumnNames.
                        case "CanUsedStoreNum":
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            ColumnNames.Add("SUM(" + item.Value + ")");
                            if (rblCal.SelectedValue.Equals("1"))

                                dom.Having.Conditions.Add(DQCondition.GreaterThanOrEqual(DQExpression.Sum(DQExpression.Field("CanUsedStoreNum")), DQExpression.Value(0)));
                            break;
                        // Every other checked field is a plain column and a group-by key. For
                        // example, checking Goods_Name and StoreMainUnitNum gives Goods_Name and
                        // SUM(StoreMainUnitNum), grouped by Goods_Name.
                        default:
                            ColumnNames.Add(item.Value);
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    c++;
                }
            }
            // AddOrganizationAuthorising returns the query used from here on. The return value of
            // AddGoodsAuthorising is not used.
            dom = dom.AddOrganizationAuthorising("AccountingUnit_Organization_ID");
            dom.AddGoodsAuthorising();
            // This runs after authorisation, so the check query cloned from dom carries the same
            // filters and authorisation.
            JudgeCanSearch(dom);
            return dom;
        }

        protected override void BeforeStartQuery()
        {
            base.BeforeStartQuery();
            // Both flags are read from the display-format checkboxes by their item text.
            mDFGrid.AllowRowGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            mDFGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
        }

        /// <summary>
        /// Runs the check query in its own transaction. Each returned row is an accounting unit
        /// without an update today: its name is added to the alert text and its ID is removed from
        /// the selected IDs.
        /// </summary>
        private void JudgeCanSearch(DQueryDom dom)
        {
            StringBuilder sb = new StringBuilder();
            DQueryDom judgeDom = GetJudgeDom(dom);
            // The box's values are strings, so the IDs read back are converted to strings before
            // they are removed.
            List<string> accountingUnitIds = ((ChoiceBox)accountingUnitSelect).GetValues().ToList();
            using (TransactionContext tx = new TransactionContext())
            {
                using (IDQDataReader dataReader = tx.Session.ExecuteReader(judgeDom))
                {
                    while (dataReader.Read())
                    {
                        sb.Append(dataReader[0]).Append("会计单位").Append(";");
                        // For example, if units "3" and "7" are selected and the check returns
                        // unit 3, then "7" remains.
                        accountingUnitIds.Remove(((long?)dataReader[1]).ToString());
                    }
                }
            }

            if (sb.Length != 0)
            {
                AspUtil.Alert(this, "以下查询数据当天没有库存申报单：" + sb);
            }
            // The query is left unchanged when no selected ID remains. This covers both an empty
            // selection and a case where every selected unit was returned by the check.
            if (accountingUnitIds.Count == 0)
            {
                return;
            }
            // The condition at index 0 of the Where list is replaced by an in-list of the
            // remaining IDs. This relies on the condition to be dropped being the first one.
            dom.Where.Conditions.RemoveAt(0);
            {
                List<IDQExpression> tmpList = new List<IDQExpression>();
                foreach (string accountingUnitId in accountingUnitIds)
                {
                    tmpList.Add(DQExpression.Value(accountingUnitId));
                }
                dom.Where.Conditions.Add(DQCondition.InList(DQExpression.Field("AccountingUnit_ID"), tmpList.ToArray()));
            }
        }

        /// <summary>
        /// Clones the query, so the changes below do not touch the report query, and reduces the
        /// select list to the accounting unit's name and ID.
        /// </summary>
        private static DQueryDom GetJudgeDom(DQueryDom dom)
        {
            DQueryDom tmpDom = (dom.Clone() as DQueryDom);
            if (tmpDom == null) throw new NullReferenceException();
            tmpDom.Columns.Clear();
            tmpDom.Columns.Add(DQSelectColumn.Field("AccountingUnit_Name"));
            tmpDom.Columns.Add(DQSelectColumn.Field("AccountingUnit_ID"));
            // A row counts as not updated today when UpdateTime is earlier than midnight today or
            // is null.
            tmpDom.Where.Conditions.Add(DQCondition.Or(DQCondition.LessThan("UpdateTime", DateTime.Today.Date), DQCondition.IsNull(DQExpression.Field("UpdateTime"))));
            tmpDom.GroupBy.Expressions.Add(DQExpression.Field("AccountingUnit_Name"));
            tmpDom.GroupBy.Expressions.Add(DQExpression.Field("AccountingUnit_ID"));
            // Grouping by name and ID together with Distinct gives each matching accounting unit
            // once, so each name appears once in the alert.
            tmpDom.Distinct = true;
            return tmpDom;
        }
    }
}
