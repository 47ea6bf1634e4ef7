/*
 * Builds a report page that compares quantities finished in production with quantities received
 * into finished-goods stock, grouped by whichever descriptive fields the user ticks.
 * AddQueryControls lays out the filter form: a date range, multi-select pickers, tree-category
 * pickers, checkbox lists for grouping fields and display options, and a main-or-secondary unit
 * choice. GetQueryDom reads those same controls. It sets category parameters, takes the base
 * query, replaces its columns with the ticked fields, the unit, two sums and their difference,
 * then sets grid grouping and paging. AddQueryControls must run first, because GetQueryDom uses
 * the control fields it assigns.
 */
using System.Linq;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using FendaVan.PHelper;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using System.Web.UI.HtmlControls;
using FendaVan.Sale.BO.Views;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 生产完工与成品入库对比分析
    /// </summary>
    internal class GoodsInStoreProduceFinish : ReportPage<GoodsInStoreProduceFinishCompare_View>
    {
        protected override string Caption
        {
            get { return "生产完工与成品入库对比分析"; }
        }

        protected override string RoleName
        {
            // The permission name is built from the menu caption and this page's Caption, so
            // changing Caption also changes the role that is checked.
            get { return G.GetCaptionOfMenu("储运报表") + "." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // The flag is set before base.InitForm runs, so anything the base builds during that
            // call already sees export enabled.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(FendaVan.WebControls2.DFBrowseGrid grid)
        {           
            // A single auto column is used because the visible columns come from the select list
            // that GetQueryDom rebuilds. GetQueryDom also clears the grid and calls this method
            // again on every query.
            grid.Columns.Add(new FendaVan.WebControls2.DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// These pickers are kept as fields because GetQueryDom reads their DisplayValue to choose
        /// which category field name to query.
        /// </summary>
        FendaVan.WebControls2.DFChoiceBox GoodsClassSelect;
        FendaVan.WebControls2.DFChoiceBox Catalog33Select;
        FendaVan.WebControls2.DFChoiceBox Catalog34Select;

        /// <summary>
        /// ShowFieldList's item values are view column names used as both select and group-by
        /// fields. ShowTypeList holds the merge-cells and paging switches.
        /// </summary>
        System.Web.UI.WebControls.CheckBoxList ShowFieldList;
        System.Web.UI.WebControls.CheckBoxList ShowTypeList;

        /// <summary>
        /// Value "0" means the main unit. GetQueryDom treats any other value as the secondary unit.
        /// </summary>
        System.Web.UI.WebControls.RadioButtonList rblUnit;

        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {         
            FendaVan.WebControls2.TableLayoutPanel table = new FendaVan.WebControls2.TableLayoutPanel(2, 15);
            vPanel.Add(table);

            // Each row puts a label in column 0–1 and a control in column 1–2. In the control
            // call, `i, i += 1` is evaluated left to right, so it spans rows i to i+1 and moves i
            // to the next row. For example, the first row uses 0..1 and leaves i at 1.
            int dtc = 4;
            int i = 0;
            table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["FinishTime"], dtc));
			table.Add(1, 2, i, i += 1, QueryCreator.DateRange(mDFInfo.Fields["FinishTime"], mQueryContainer, "MinFinishTime", "MaxFinishTime"));

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["ProductionUnit_ID"], dtc));
            // Each selected value is parsed with long.Parse, so the picker's values must be
            // numeric ids or the parse throws.
            table.Add(1, 2, i, i += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                mDFInfo.Fields["ProductionUnit_ID"], "授权生产单位"), s => long.Parse(s)), "ProductionUnit_ID"));

            table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Staff_ID"], dtc));
            table.Add(1, 2, i, i += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["GoodsClass_ID"], dtc));
			GoodsClassSelect = table.Add(1, 2, i, i += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(
                mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID"));

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Catalog33_ID"], dtc));
            // The Catalog33 picker is limited to the brand category tree, and Catalog34 below is
            // limited to the product-line tree.
            Catalog33Select = table.Add(1, 2, i, i += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"],
                "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), "Catalog33_ID"));

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Catalog34_ID"], dtc));
            Catalog34Select = table.Add(1, 2, i, i += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(
                mDFInfo.Fields["Catalog34_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), "Catalog34_ID"));

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Goods_ID"], dtc));
            table.Add(1, 2, i, i += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink (QueryCreator.DFChoiceBoxEnableMultiSelection(
                mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));

            table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["BatchNo_ID"], dtc));
            table.Add(1, 2, i, i += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
                mDFInfo.Fields["BatchNo_ID"], "Sale_批号"), s => long.Parse(s)), "BatchNo_ID"));

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.SimpleLabel("显示字段", dtc), new FendaVan.WebControls2.TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowFieldList = new CheckBoxList(); ShowFieldList.RepeatColumns = 4; ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, i += 1, ShowFieldList);

            // Each value must match a field of the report view exactly, since it is passed
            // straight to DQSelectColumn.Field and DQExpression.Field.
            ShowFieldList.Items.Add(new ListItem (mDFInfo.Fields["FinishTime"].Prompt, "FinishTime"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionUnit_Name"].Prompt, "ProductionUnit_Name"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.SimpleLabel("显示单位", dtc), new FendaVan.WebControls2.TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			rblUnit = new RadioButtonList();
			rblUnit.Items.Add(new ListItem("主单位", "0"));
			rblUnit.Items.Add(new ListItem("辅单位", "1"));
			rblUnit.RepeatDirection = RepeatDirection.Horizontal;
			// Main unit is the default selection.
			rblUnit.SelectedIndex = 0;
			table.Add(1, 2, i, i += 1, rblUnit);

			table.Add(0, 1, i, i + 1, new FendaVan.WebControls2.SimpleLabel("显示格式", dtc), new FendaVan.WebControls2.TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowTypeList = new CheckBoxList(); ShowTypeList.RepeatColumns = 4; ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
			table.Add(1, 2, i, i += 1, ShowTypeList);			
			mQueryControls.Add("显示格式", ShowTypeList);
			mQueryControls.Add("显示字段", ShowFieldList);
			// Merging is off and paging is on by default. GetQueryDom finds these items by text,
			// so renaming either text makes FindByText return null and the later .Selected access
			// fail.
			ListItem HB = new ListItem("合并单元格");
			HB.Selected = false;
			ListItem FY = new ListItem("分页");
			FY.Selected = true;
			ShowTypeList.Items.Add(HB);
			ShowTypeList.Items.Add(FY);
		}

        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            // The category field names are placed in the parameters before base.GetQueryDom is
            // called, so they are in place when the base builds the query.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + GoodsClassSelect.DisplayValue.GetQueryField();
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + Catalog33Select.DisplayValue.GetQueryField();
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + Catalog34Select.DisplayValue.GetQueryField();
            var sql = base.GetQueryDom();
			// The query is filtered by the staff's organization here and by the production unit's
			// organization further down.
			sql = AuthorizeUtil.AddOrganizationAuthorising(sql, "Staff_Organization_ID");

			// index counts the columns added so far, so SumColumnsIndex can record where the total
			// columns sit. For example, ticking Goods_Code and Goods_Name leaves index at 2. The
			// unit is then column 2, the two sums 3 and 4, and the difference 5.
			sql.Columns.Clear();
			int index = 0;
			foreach (ListItem mylist in ShowFieldList.Items)
			{
				if (mylist.Selected)
				{
					sql.Columns.Add(DQSelectColumn.Field(mylist.Value));
					sql.GroupBy.Expressions.Add(DQExpression.Field(mylist.Value));
					index++;
				}
			}
			string unit, subtraction, addition;
			// The unit choice picks the unit name column together with the matching finished and
			// received quantity fields.
			if (rblUnit.SelectedValue == "0")
			{
				unit = "Goods_MainUnit";
				addition = "MainUnitNum";
				subtraction = "InStoreMainUnitNum";
			}
			else
			{
				unit = "Goods_SecondaryUnit1";
				addition = "SecondaryUnit1Num";
				subtraction = "InStoreSecondaryUnit1Num";
			}
			// The unit is also grouped so that quantities in different units are never summed into
			// one row.
			sql.Columns.Add(DQSelectColumn.Field(unit, "单位"));
			sql.GroupBy.Expressions.Add(DQExpression.Field(unit));
			index++;

			sql.Columns.Add(DQSelectColumn.Sum(addition, "生成完工数量"));
			SumColumnsIndex.Add(index);
			index++;
			sql.Columns.Add(DQSelectColumn.Sum(subtraction, "成品入库数量"));
			SumColumnsIndex.Add(index);
			index++;
			// Each side is turned from null into 0 before subtracting, so a row with finished 10
			// and no receipt adds 10 to the difference instead of yielding null and being skipped
			// by SUM.
			DQSelectColumn subTotal = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(
				DQExpression.IfNull(DQExpression.Field(addition), DQExpression.Value(0)),
				DQExpression.IfNull(DQExpression.Field(subtraction), DQExpression.Value(0)))), "差异数量");
			sql.Columns.Add(subTotal);
			SumColumnsIndex.Add(index);
			index++;

			sql = AuthorizeUtil.AddOrganizationAuthorising(sql,"ProductionUnit_Organization_ID");
			// Grid columns are rebuilt on each query so they line up with the newly built select
			// list.
			mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
			// The grid options are applied on every query from the current checkbox state.
			if (ShowTypeList.Items.FindByText("合并单元格").Selected)
				mResultGrid.EnableRowsGroup = true;
			else
				mResultGrid.EnableRowsGroup = false;
			if (ShowTypeList.Items.FindByText("分页").Selected)
				mResultGrid.AllowPaging = true;
			else
				mResultGrid.AllowPaging = false;
			return sql;
        }
    }
}
