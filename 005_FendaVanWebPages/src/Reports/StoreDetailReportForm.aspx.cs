/*
 * Builds a stock (inventory) query report page over StoreDetail_View rows. AddQueryControls lays
 * out the filter controls plus two checkbox lists: one chooses the output columns, the other
 * chooses display options. GetQueryDom reads those lists on each query to add select, group-by,
 * sum and having parts to the base query, and to reset the grid's columns, row grouping and
 * paging. CreateQueryResult installs a row filter that tidies the combined-unit text column after
 * the data loads. DeleteTailZero does that text clean-up. The three tree-choice fields are shared
 * between the layout and the query step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.Web.Pages.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;
using DQuery = Forks.EnterpriseServices.DomainObjects2.DQuery;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page whose caption, role, filter layout, dynamic column set and result
    /// post-processing are all defined here, on top of the generic report base typed to
    /// StoreDetail_View.
    /// </summary>
    public class StoreDetailReport : ReportPageAuthorized<FendaVan.Sale.BO.Views.StoreDetail_View>
    {
        protected override string Caption
        {
            get { return "库存查询"; }
        }

        protected override string RoleName
        {
            // The required role is derived from Caption, so editing the caption text also changes
            // which role may open the page.
            get { return "储运报表." + this.Caption; }
        }



        /// <summary>
        /// Kept from AddQueryControls because GetQueryDom reads their DisplayValue to set tree
        /// parameters and column depth for the three classification trees.
        /// </summary>
        DFChoiceBox _goodsClassSelect;
        DFChoiceBox _catalog33Select;
        DFChoiceBox _catalog34Select;
        /// <summary>
        /// Items hold the column names to select as values and the field prompts as text; the extra
        /// item "整零显示" is a computed column, not a view field.
        /// </summary>
        CheckBoxList _showFieldList;
        CheckBoxList _showTypeList;

        protected override void InitForm(HtmlForm form)
        {
            // Set ahead of base.InitForm, so the export flag is already in place while the base
            // form is built.
            this.EnableExcelExport = true;

            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column lets the grid render whatever columns the query returns, which
            // matters because GetQueryDom changes the column set on every query.
            grid.Columns.Add(new FendaVan.WebControls2.DFBrowseGridAutoColumn());
        }


        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Two columns (label, control) and fourteen rows: twelve filter rows plus the "显示字段"
            // and "显示格式" rows added below. Adding a row means changing this count too.
            TableLayoutPanel tlp = new TableLayoutPanel(2, 14);
            vPanel.Add(tlp);
            var palLink = new HLayoutPanel();
            vPanel.Add(palLink, new VLayoutOption(HorizontalAlign.Center));
            // Each tlp.Add passes rowIndex as the start row and then `rowIndex = rowIndex + 1` as
            // the end row. C# evaluates arguments left to right, so row 0 spans 0..1 and rowIndex
            // becomes 1 for the next pair.
            int rowIndex = 0;

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields[nameof(StoreDetail_View.Store_ID)], 4));
            // Multi-select store filter; each selected key string is turned into a long by the
            // delegate, so a non-numeric key would make long.Parse throw FormatException.
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.Store_ID)], "授权仓库全部"),
                        delegate(string s)
                        {
                            return long.Parse(s);
                        }),
                    nameof(StoreDetail_View.Store_ID)));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(this.mDFInfo.Fields[nameof(StoreDetail_View.CargoSpace)], 4));
            // Cargo space values are strings, so the delegate returns each selected value
            // unchanged instead of parsing it.
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.CargoSpace)], "Sale_货位"),
                        delegate(string s)
                        {
                            return s;
                        }),
                    nameof(StoreDetail_View.CargoSpace)));


            //生产日期
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["ProductionDate"], 4));
            // Production date range bound to the container parameters "MinPDate" and "MaxPDate".
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(
                    this.mDFInfo.Fields["ProductionDate"], this.mQueryContainer, "MinPDate", "MaxPDate"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.AccountingUnit_ID)], 4));
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.AccountingUnit_ID)], "授权会计单位全部"),
                        delegate(string s)
                        {
                            return long.Parse(s);
                        }),
                    nameof(StoreDetail_View.AccountingUnit_ID)));


            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.GoodsClass_ID)], 4));
            // The cast keeps the typed choice box so its DisplayValue can be read later in
            // GetQueryDom.
            this._goodsClassSelect = tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                (DFChoiceBox)this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.GoodsClass_ID)], "存货分类全部"),
                     delegate(string s)
                     {
                         return long.Parse(s);
                     }),
                    nameof(StoreDetail_View.GoodsClass_ID)));


            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.Catalog33_ID)], 4));
            // Same tree-backed multi-select as goods class, restricted to the 存货品牌 tree type and
            // keyed by the literal "Catalog33_ID".
            this._catalog33Select = tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                (DFChoiceBox)this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.Catalog33_ID)], "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true),
                        delegate(string s)
                        {
                            return long.Parse(s);
                        }),
                    "Catalog33_ID"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.Catalog34_ID)], 4));
            // Uses the 产品线 tree type; otherwise identical to the Catalog33 row above.
            this._catalog34Select = tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                (DFChoiceBox)this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.Catalog34_ID)], "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name, true),
                    delegate(string s)
                    {
                        return long.Parse(s);
                    }),
                    "Catalog34_ID"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.Goods_ID)], 4));
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_ID)], "存货全部"),
                    delegate(string s)
                    {
                        return long.Parse(s);
                    }),
                    "Goods_ID"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.Goods_Code)], 4));
            // Free-text filters on code, name and display name go through plain text boxes, not
            // links.
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1, 
                this.mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields[nameof(StoreDetail_View.Goods_Code)]), "Goods_Code"));



            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.Goods_Name)], 4));
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields[nameof(StoreDetail_View.Goods_Name)]), "Goods_Name"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.Goods_DisplayName)], 4));
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields[nameof(StoreDetail_View.Goods_DisplayName)]), "Goods_DisplayName"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields[nameof(StoreDetail_View.BatchNo_ID)], 4));
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1,
                this.mQueryContainer.AddLink(
                    new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                        FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(
                              this.mDFInfo.Fields[nameof(StoreDetail_View.BatchNo_ID)], "Sale_批号全部"),
                    delegate(string s)
                    {
                        return long.Parse(s);
                    }),
                    nameof(StoreDetail_View.BatchNo_ID)));

            // Entity tree condition builder for Goods, placed in the centered panel under the
            // table and registered with the container under the key "$tree".
            this.mQueryContainer.Add(palLink.Add(
                new FendaVan.Web.Pages.WebControls.EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), "添加存货分类条件")), "$tree");


            // The label is top-aligned because the checkbox list beside it wraps over several
            // lines (six items per line).
            tlp.Add(0, 1, rowIndex, rowIndex + 1,
                new FendaVan.WebControls2.SimpleLabel("显示字段", 4),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            
            _showFieldList = new CheckBoxList();
            _showFieldList.RepeatColumns = 6;
            _showFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1, _showFieldList);
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Store_Code)].Prompt, nameof(StoreDetail_View.Store_Code)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Store_Name)].Prompt, nameof(StoreDetail_View.Store_Name)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.CargoSpace)].Prompt, nameof(StoreDetail_View.CargoSpace)));
            // ProductionDate, Goods_StatisticUnit and StatisticUnitNum are looked up by string
            // instead of nameof, so a rename in the view would only fail when the page runs.
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionDate"].Prompt, "ProductionDate"));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.AccountingUnit_Name)].Prompt, nameof(StoreDetail_View.AccountingUnit_Name)));

            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.GoodsClass_Name)].Prompt, nameof(StoreDetail_View.GoodsClass_Name)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Catalog33_Name)].Prompt, nameof(StoreDetail_View.Catalog33_Name)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Catalog34_Name)].Prompt, nameof(StoreDetail_View.Catalog34_Name)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_Code)].Prompt, nameof(StoreDetail_View.Goods_Code)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_Name)].Prompt, nameof(StoreDetail_View.Goods_Name)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_DisplayName)].Prompt, nameof(StoreDetail_View.Goods_DisplayName)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_Type)].Prompt, nameof(StoreDetail_View.Goods_Type)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.BatchNo_Name)].Prompt, nameof(StoreDetail_View.BatchNo_Name)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_SecondaryUnit1)].Prompt, nameof(StoreDetail_View.Goods_SecondaryUnit1)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.SecondaryUnit1Num)].Prompt, nameof(StoreDetail_View.SecondaryUnit1Num)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.Goods_MainUnit)].Prompt, nameof(StoreDetail_View.Goods_MainUnit)));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields[nameof(StoreDetail_View.MainUnitNum)].Prompt, nameof(StoreDetail_View.MainUnitNum)));
            // This item's value is matched by the "整零显示" case in GetQueryDom and by text in
            // CreateQueryResult; both places must keep the same string.
            _showFieldList.Items.Add(new ListItem("整零显示", "整零显示"));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Goods_StatisticUnit"].Prompt, "Goods_StatisticUnit"));
            _showFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));

            tlp.Add(0, 1, rowIndex, rowIndex + 1,
                new FendaVan.WebControls2.SimpleLabel("显示格式", 4),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            
            _showTypeList = new CheckBoxList();
            _showTypeList.RepeatColumns = 6;
            _showTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tlp.Add(1, 2, rowIndex, rowIndex = rowIndex + 1, _showTypeList);



            // Both checkbox lists are registered with the query controls under their captions.
            this.mQueryControls.Add("显示格式", _showTypeList);
            this.mQueryControls.Add("显示字段", _showFieldList);

            // Display options: merged cells are off and paging is on by default. GetQueryDom finds
            // these items by their text.
            ListItem t1= new ListItem("合并单元格");
            t1.Selected= false;
            ListItem t2= new ListItem("分页");
            t2.Selected = true;
            _showTypeList.Items.Add(t1);
            _showTypeList.Items.Add(t2);

        }

        protected override DQuery.DQueryDom GetQueryDom()
        {
            //树形分类查询树深度设置
            FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "GoodsClass", this._goodsClassSelect.DisplayValue);
            // These parameters are set before base.GetQueryDom, so they are already in the
            // container when the base query is built.
            FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "Catalog33", this._catalog33Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "Catalog34", this._catalog34Select.DisplayValue);

            var dom = base.GetQueryDom();
            bool hasSumColumn = false;
            // Seed for an OR chain. 1 ≠ 1 is false, so the final condition is true only when some
            // selected sum column is non-null and non-zero.
            IDQExpression haveCondition =
                DQCondition.Or(
                    DQExpression.InEQ(DQExpression.Value(1), DQExpression.Value(1))
                );

            // Tracks the index of the next column to be added. For example, with no base columns,
            // picking Store_Code and then MainUnitNum puts MainUnitNum at index 1, and 1 goes into
            // SumColumnsIndex.
            int columnsCount = dom.Columns.Count;
           
            foreach (ListItem li in _showFieldList.Items)
            {
                if (li.Selected)
                {
                    switch (li.Value)
                    {
                        // Quantity columns are aggregated with SUM and left out of GROUP BY, so
                        // each output row totals the quantities of its grouped keys.
                        case "SecondaryUnit1Num":
                        case "MainUnitNum":
                            dom.Columns.Add(DQSelectColumn.Sum(li.Value, null));
                            // Index recorded before the shared columnsCount++ at the end of the
                            // loop body, so it points at the sum column just added.
                            SumColumnsIndex.Add(columnsCount); //把合计列加入求合计列集合
                            
                            haveCondition = DQCondition.Or(haveCondition,
                                DQCondition.And(
                                    DQCondition.IsNotNull(DQExpression.Sum(DQExpression.Field(li.Value))),
                                    DQExpression.InEQ(DQExpression.Sum(DQExpression.Field(li.Value)), DQExpression.Snippet<decimal>("0"))
                                )
                            );
                            hasSumColumn = true;
                            break;

                        case "GoodsClass_Name":
                            // Tree columns may add more than one column for the chosen depth, so
                            // columnsCount is passed by ref for AddTreeColumn to adjust.
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "GoodsClass", this.GetDepth(this.GoodsClass_TreeDepth, this._goodsClassSelect.DisplayValue), ref columnsCount);
                            break;

                        case "Catalog33_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog33", this.GetDepth(this.Catalog33_TreeDepth, this._catalog33Select.DisplayValue), ref columnsCount);
                            break;

                        case "Catalog34_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog34", this.GetDepth(this.Catalog34_TreeDepth, this._catalog34Select.DisplayValue), ref columnsCount);
                            break;

                        case "整零显示":

                            // Raw SQL that splits the summed main-unit quantity by the ratio
                            // Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio. The
                            // whole part uses floor for non-negative sums and ceiling for negative
                            // ones (truncation toward zero) and is empty when zero, else followed
                            // by Goods_SecondaryUnit1. Then comes '*', then the remainder and '*'
                            // plus Goods_MainUnit unless the remainder is zero. Example: sum 25,
                            // ratio 12 gives "2U*1*M" when the units are U and M.
                            string char23=@"(case when (case when sum(MainUnitNum)>=0 then floor(sum(MainUnitNum)/(Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio)) else ceiling(sum(MainUnitNum)/(Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio)) end)=0
                            then ''
                             else convert(varchar, 
                            (case when sum(MainUnitNum)>=0 then floor(sum(MainUnitNum)/(Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio)) else ceiling(sum(MainUnitNum)/(Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio)) end))+Goods_SecondaryUnit1
                             end)
                           +'*'+
                           (case when sum(MainUnitNum)%(Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio)=0 then '' 
                             else convert(varchar, 
                            sum(MainUnitNum)%(Goods_SecondaryUnit1Ratio/Goods_SecondaryUnit1RelativeRatio))+'*'+Goods_MainUnit
                            end)
                           ";
                            IDQExpression sql = DQExpression.Snippet<string>(char23);
                            dom.Columns.Add(DQSelectColumn.Create(sql, li.Value));

                            // The snippet reads these four fields outside an aggregate, so they
                            // must be in GROUP BY for the query to be valid.
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1"));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_MainUnit"));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1Ratio"));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1RelativeRatio"));
                            break;

                        default:
                            // Any other chosen field is both selected and grouped on, so each
                            // selected field refines the grouping.
                            dom.Columns.Add(DQSelectColumn.Field(li.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
                            break;
                    }

                    // Runs once per selected item whichever branch ran, after any ref adjustment
                    // by AddTreeColumn.
                    columnsCount++;
                }
            }

            //汇总的是0条数据就删除掉
            if (hasSumColumn)
            {
                ((DQGroupCondition)dom.Having).Conditions.Add(haveCondition);
            }

            //过滤组织机构权限
            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Store_Organization_ID");


            // Columns are rebuilt on every query because the selected field set may differ from
            // the previous one.
            mResultGrid.Columns.Clear();
            this.CreateGridColumns(mResultGrid);

            // FindByText depends on the captions given in AddQueryControls; renaming an item there
            // without changing it here would leave FindByText returning null.
            if (_showTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (_showTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }


        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            // Runs on the loaded table after the query. It only touches rows when the
            // combined-unit column was requested, and skips null cells.
            this.mResultGrid.DataFilter = delegate(DFDataTable tbl)
            {
                if (this._showFieldList.Items.FindByText("整零显示").Selected)
                {
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        DFDataRow row = tbl.Rows[i];
                        if (row["整零显示"] != null)
                        {
                            // Replaces the SQL-built text with its trailing-zero-trimmed form; the
                            // cell is cast to string, so it must hold text.
                            row["整零显示"] = DeleteTailZero((string) row["整零显示"]);

                        }
                    }
                }
            };
                
        }

        /// <summary>
        /// Takes the "whole*remainder*unit" text and drops the two '*' separators, trimming
        /// trailing decimal zeros from the middle part. Empty or null input returns "".
        /// </summary>
        private static string DeleteTailZero(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            string path = value;
            StringBuilder sb = new StringBuilder();
            // The text before the first '*' is the whole-unit part and is copied as is; path keeps
            // what follows that '*'.
            int position=  path.IndexOf("*");
            sb.Append(value.Substring(0, position));
            path = path.Remove(0, position+1);
            int position2 = path.IndexOf("*");
            // With no second '*' the remainder part was empty in SQL. For example, "2U*" becomes
            // "2U" by removing only the first '*'.
            if (position2 == -1)
            {
                return value.Remove(position, 1);
            }
            // The middle part is the remainder number. Values without a decimal point, such as
            // "10", are left untouched so integer zeros survive.
            string str = path.Substring(0, position2);
            if (str.Contains("."))
            {
                // Removes trailing '0' characters from the right, then the '.' itself, stopping at
                // the first other digit. "1.500" becomes "1.5" and "2.000" becomes "2".
                for(int i= str.Length-1;i>=0;i--)
                {
                    if(str[i].ToString()!="0" && str[i].ToString()!="."){
                        break;
                    }
                    bool isPoint = str[i].ToString() == ".";
                    str = str.Remove(i, 1);
                    if (isPoint)
                    {
                        break;
                    }
                }
            }
            sb.Append(str);
            // Appends the unit after the second '*'. For example, "2U*1.000*M" becomes "2U1M".
            sb.Append(path.Remove(0, position2+1));
            return sb.ToString();

        }

    }
}
