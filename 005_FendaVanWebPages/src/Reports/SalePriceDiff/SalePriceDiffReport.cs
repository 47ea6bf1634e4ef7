/*
 * Builds a report page that queries SalePriceDiff_View for sale price differences. The page offers
 * filter controls, a user-chosen column list and display options. AddQueryControls lays out time
 * ranges, ID text boxes and multi-select choice boxes, each registered with mQueryContainer, plus
 * two check box lists for output fields and display format. GetQueryDom copies six choice boxes'
 * display values into the container, takes the base query, and applies organization authorising
 * and a PriceDiff condition. It then rebuilds the select list from the checked fields, resets the
 * grid columns, and sets row grouping and paging from the format options. The stored choice box
 * fields are assigned in AddQueryControls and read in GetQueryDom, so the controls must be added
 * before a query is built.
 */
namespace FendaVan.Web.Pages.Reports.SalePriceDiff{
	using System;
	using System.Linq;
	using System.Data;

	using Forks.EnterpriseServices.DataForm;	using Forks.Utils;	 	 	 	using FendaVan.WebControls2;	using FendaVan.WebControls2.QBELinks;	 	using FendaVan.Web.Pages.Utils;	using Forks.EnterpriseServices.DomainObjects2.DQuery;	 	 	using FendaVan.Sale.BO.Views;	 	 	using FendaVan.Sale.NamedValueTemplate;	 	using FendaVan.WPFFrameworks.NameValueTemplate;	using System.Web.UI.WebControls;
	/// <summary>
	/// 销售价格差异查询_Web页面
	/// </summary>
	public class SalePriceDiffReport : ReportPageAuthorized<SalePriceDiff_View>
	{
		/// <summary>
		/// These six fields keep the choice boxes whose DisplayValue GetQueryDom passes to
		/// Util.SetContainerParameters; the other multi-select boxes are reachable only through
		/// mQueryContainer.
		/// </summary>
		private DFChoiceBox DeptSelect;
		private DFChoiceBox GoodsClassSelect;
		private DFChoiceBox Catalog33Select;
		private DFChoiceBox Catalog34Select;
		private DFChoiceBox BuyerClassSelect;
		private DFChoiceBox ZoneSelect;
		/// <summary>
		/// Checked items name the view fields that become the query's select columns; each item's
		/// Value is the field name and its Text is that field's prompt.
		/// </summary>
		private CheckBoxList ShowFieldList;
		/// <summary>
		/// Holds the two display options, which GetQueryDom looks up by their item text.
		/// </summary>
		private CheckBoxList ShowTypeList;

		/// <summary>
		/// 查询表格标题
		/// </summary>
		protected override string Caption
		{
			get
			{
				// Also forms the end of RoleName.
				return "销售价格差异查询";
			}
		}

		/// <summary>
		/// 角色名称
		/// </summary>
		protected override string RoleName
		{
			// Joins the fixed prefix and Caption with a dot, giving "财务报表.销售价格差异查询".
			get { return "财务报表." + Caption; }
		}

		/// <summary>
		/// 页面初始化方法
		/// </summary>
		/// <param name="form">表单控件</param>
		protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
		{
			// Set before base.InitForm runs, so the flag is already true while the base class
			// builds the form.
			this.EnableExcelExport = true;
			base.InitForm(form);
		}

		/// <summary>
		/// 创建表格列
		/// </summary>
		/// <param name="grid">表格控件</param>
		protected override void CreateGridColumns(FendaVan.WebControls2.DFBrowseGrid grid)
		{
			// A single auto column instead of per-field columns; GetQueryDom clears the grid and
			// calls this again on each query, so the grid follows whichever fields were checked.
			grid.Columns.Add(
				new DFBrowseGridAutoColumn() );
		}

		/// <summary>
		/// 添加查询控件
		/// </summary>
		/// <param name="vPanel">垂直布局窗格</param>
		protected override void AddQueryControls(VLayoutPanel vPanel)
		{
			// Two columns (label, control) and 22 rows; the rows added below fill 18 of them,
			// indexes 0 to 17.
			TableLayoutPanel vPanel1 = new TableLayoutPanel(2,22);
			vPanel.Add(vPanel1);
			const int labelWidth = 4;
			
			// Row cursor. In each Add(1, 2, i, ++i, ...) the arguments are evaluated left to
			// right, so the control spans rows i to i+1 beside its label and i then moves on; with
			// i = 0 the EntryTime control spans rows 0–1 and i becomes 1.
			int i = 0;
			/////////////////////////////////1
			vPanel1.Add(0, 1, i, i + 1,
					   new DFLabel(mDFInfo.Fields["EntryTime"], labelWidth));
			// The start defaults to today's date at midnight and the end to null; the two ends are
			// registered in mQueryContainer as MinEntryTime and MaxEntryTime.
			vPanel1.Add(1, 2, i, ++i,
						QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"], mQueryContainer, "MinEntryTime", "MaxEntryTime", DateTime.Now.Date,null));
			//////////////////////////////2
			vPanel1.Add(0, 1, i, i + 1,
					   new DFLabel(mDFInfo.Fields["LoadTime"], labelWidth));
			vPanel1.Add(1, 2, i, ++i,
						QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime", DateTime.Now.Date,null));
			////////////////////////////////3  
			vPanel1.Add(0, 1, i, i + 1, 
				new DFLabel(mDFInfo.Fields["AccountBill_ID"], labelWidth));
			// Plain text box for the ID, registered in mQueryContainer under the field name.
			vPanel1.Add(1, 2, i, ++i, 
				mQueryContainer.Add(QueryCreator.DFTextBox(
						mDFInfo.Fields["AccountBill_ID"])
					,"AccountBill_ID"));
			////////////////////////////////4  
			vPanel1.Add(0, 1, i, i + 1, 
				new DFLabel(mDFInfo.Fields["SaleOutStore_ID"], labelWidth));
			vPanel1.Add(1, 2, i, ++i, 
				mQueryContainer.Add(QueryCreator.DFTextBox(
						mDFInfo.Fields["SaleOutStore_ID"])
					,"SaleOutStore_ID"));
			////////////////////////////////5  系统标识
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["SystemSign_ID"], labelWidth));
			// Multi-select box whose selected values the lambda turns into long IDs; long.Parse
			// throws on a value that is not a whole number within long range. The string argument
			// selects the box's item source and is kept as written.
			vPanel1.Add(1, 2, i, ++i,
					mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["SystemSign_ID"],"Sale_系统标识"),s=>long.Parse(s)), "SystemSign_ID"));
			////////////////////////////////6  
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], labelWidth));
			vPanel1.Add(1, 2, i, ++i,
					mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["AccountingUnit_ID"],"授权会计单位全部"),s=>long.Parse(s)), "AccountingUnit_ID"));
			////////////////////////////////7
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Zone_ID"], labelWidth));
			// The cast lets the box be stored in ZoneSelect for GetQueryDom; BuyerClass, Dept,
			// GoodsClass, Catalog33 and Catalog34 are kept the same way.
			ZoneSelect = vPanel1.Add(1, 2, i, ++i,
					(DFChoiceBox)mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["Zone_ID"],"地区全部"),s=>long.Parse(s)), "Zone_ID"));
			////////////////////////////////8
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["BuyerClass_ID"], labelWidth));
			BuyerClassSelect = vPanel1.Add(1, 2, i, ++i,
					(DFChoiceBox)mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["BuyerClass_ID"],"客户分类全部"),s=>long.Parse(s)), "BuyerClass_ID"));
			////////////////////////////////9
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Dept_ID"], labelWidth));
			DeptSelect = vPanel1.Add(1, 2, i, ++i,
					(DFChoiceBox)mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["Dept_ID"],"授权部门"),s=>long.Parse(s)), "Dept_ID"));
			////////////////////////////////10
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Staff_ID"], labelWidth));
			vPanel1.Add(1, 2, i, ++i,
					mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["Staff_ID"],"授权员工"),s=>long.Parse(s)), "Staff_ID"));
			////////////////////////////////11
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["HeadOffice_ID"], labelWidth));
			vPanel1.Add(1, 2, i, ++i,
					mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["HeadOffice_ID"],"往来客户全部"),s=>long.Parse(s)), "HeadOffice_ID"));
			////////////////////////////////12
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Buyer_ID"], labelWidth));
			vPanel1.Add(1, 2, i, ++i,
					mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["Buyer_ID"],"购货客户全部"),s=>long.Parse(s)), "Buyer_ID"));
			////////////////////////////////13
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["GoodsClass_ID"], labelWidth));
			GoodsClassSelect = vPanel1.Add(1, 2, i, ++i,
					(DFChoiceBox)mQueryContainer
                        .AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["GoodsClass_ID"],"存货分类全部"),s=>long.Parse(s)), "GoodsClass_ID"));
			////////////////////////////////14
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Catalog33_ID"], labelWidth));
			// Both catalog boxes use the tree-classification source, told apart by the tree type
			// name (存货品牌 here, 产品线 for Catalog34). The row end is written as i + 1 and i is
			// advanced on its own line afterwards, which has the same effect as ++i.
			Catalog33Select = vPanel1.Add(1, 2, i, i + 1,
					(DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类",树形分类类型_Sale.存货品牌.Name,true),s=>long.Parse(s)),"Catalog33_ID"));
			i = i + 1;
			/////////////////////////////15
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Catalog34_ID"], labelWidth));
			Catalog34Select = vPanel1.Add(1, 2, i, i + 1,
					(DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类",树形分类类型_Sale.产品线.Name,true),s=>long.Parse(s)),"Catalog34_ID"));
			i = i + 1;
			/////////////////////////////16
			vPanel1.Add(0, 1, i, i + 1,
					new DFLabel(mDFInfo.Fields["Goods_ID"], labelWidth));
			vPanel1.Add(1, 2, i, ++i,
					mQueryContainer
						.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(
								mDFInfo.Fields["Goods_ID"],"存货全部"),s=>long.Parse(s)), "Goods_ID"));
			
			////////////////////////////////17 显示字段
			vPanel1.Add(0, 1, i, i + 1,
					new SimpleLabel("显示字段", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			
			// Items start unchecked, and GetQueryDom adds a select column only for checked items.
			ShowFieldList = new CheckBoxList();
			ShowFieldList.RepeatColumns = 5;
			ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
			vPanel1.Add(1, 2, i, ++i, ShowFieldList);
			// Item order sets the order of the query's columns, and so the positions recorded in
			// SumColumnsIndex.
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.EntryTime].Prompt, SalePriceDiff_View.Fields.EntryTime));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.LoadTime].Prompt, SalePriceDiff_View.Fields.LoadTime));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.AccountBill_ID].Prompt, SalePriceDiff_View.Fields.AccountBill_ID));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.SaleOutStore_ID].Prompt, SalePriceDiff_View.Fields.SaleOutStore_ID));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.AccountingUnit_Name].Prompt, SalePriceDiff_View.Fields.AccountingUnit_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Dept_Name].Prompt, SalePriceDiff_View.Fields.Dept_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Zone_Name].Prompt, SalePriceDiff_View.Fields.Zone_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.BuyerClass_Name].Prompt, SalePriceDiff_View.Fields.BuyerClass_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Staff_Name].Prompt, SalePriceDiff_View.Fields.Staff_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.HeadOffice_Code].Prompt, SalePriceDiff_View.Fields.HeadOffice_Code));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.HeadOffice_Name].Prompt, SalePriceDiff_View.Fields.HeadOffice_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Buyer_Code].Prompt, SalePriceDiff_View.Fields.Buyer_Code));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Buyer_Name].Prompt, SalePriceDiff_View.Fields.Buyer_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.GoodsClass_Name].Prompt, SalePriceDiff_View.Fields.GoodsClass_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Catalog33_Name].Prompt, SalePriceDiff_View.Fields.Catalog33_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Catalog34_Name].Prompt, SalePriceDiff_View.Fields.Catalog34_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Goods_Code].Prompt, SalePriceDiff_View.Fields.Goods_Code));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Goods_Name].Prompt, SalePriceDiff_View.Fields.Goods_Name));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Goods_Type].Prompt, SalePriceDiff_View.Fields.Goods_Type));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Goods_SecondaryUnit1].Prompt, SalePriceDiff_View.Fields.Goods_SecondaryUnit1));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.SecondaryUnit1Num].Prompt, SalePriceDiff_View.Fields.SecondaryUnit1Num));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Goods_MainUnit].Prompt, SalePriceDiff_View.Fields.Goods_MainUnit));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.MainUnitNum].Prompt, SalePriceDiff_View.Fields.MainUnitNum));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.Unit].Prompt, SalePriceDiff_View.Fields.Unit));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.UnitNum].Prompt, SalePriceDiff_View.Fields.UnitNum));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.SaleOutStore_Price].Prompt, SalePriceDiff_View.Fields.SaleOutStore_Price));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.AccountBill_Price].Prompt, SalePriceDiff_View.Fields.AccountBill_Price));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.PriceDiff].Prompt, SalePriceDiff_View.Fields.PriceDiff));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[SalePriceDiff_View.Fields.MoneyDiff].Prompt, SalePriceDiff_View.Fields.MoneyDiff));

			////////////////////////////////18 显示格式
			vPanel1.Add(0, 1, i, i + 1,
					new SimpleLabel("显示格式", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

			// Format options; GetQueryDom finds them by their exact texts, so renaming an item
			// here must be matched there.
			ShowTypeList = new CheckBoxList();
			ShowTypeList.RepeatColumns = 5;
			ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
			vPanel1.Add(1, 2, i, ++i, ShowTypeList);
			// Both lists are registered in mQueryControls under their caption texts, alongside the
			// filter controls held by mQueryContainer.
			this.mQueryControls.Add("显示格式", ShowTypeList);
			this.mQueryControls.Add("显示字段", ShowFieldList);
			// Merge cells starts unchecked and paging starts checked.
			ListItem li = new ListItem("合并单元格");
			li.Selected = false;
			ListItem li1 = new ListItem("分页");
			li1.Selected = true;
			ShowTypeList.Items.Add(li);
			ShowTypeList.Items.Add(li1);

		}
		/// <summary>
		/// 获取查询方
		/// </summary>
		/// <returns>查询方</returns>
		protected override DQueryDom GetQueryDom()
		{
			// Each call hands Util.SetContainerParameters a name prefix and the box's
			// DisplayValue. These calls run before base.GetQueryDom, so whatever they put into
			// mQueryContainer is already there when the base query is built.
			FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "Dept", DeptSelect.DisplayValue);
			FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
			FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
			FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
			FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
			FendaVan.Sale.BL.Util.SetContainerParameters(this.mQueryContainer, "Zone", ZoneSelect.DisplayValue);
			
			DQueryDom dom = base.GetQueryDom();
			// Restricts rows by organization through the view's staff, department and system-sign
			// organization fields.
			dom = AuthorizeUtil.AddOrganizationAuthorising(dom, SalePriceDiff_View.Fields.Staff_Organization_ID, SalePriceDiff_View.Fields.Dept_Organization_ID, SalePriceDiff_View.Fields.SystemSign_Organization_ID);

			// Drops the base query's select columns so the list is rebuilt only from checked
			// fields, and column positions counted below start at zero.
			dom.Columns.Clear();
			// Adds an OR of InEQ(PriceDiff, 0) and PriceDiff IS NULL to the existing WHERE
			// conditions, so rows with no PriceDiff value are kept as well.
			dom.Where.Conditions.Add(DQCondition.Or(DQCondition.InEQ(DQExpression.Field(SalePriceDiff_View.Fields.PriceDiff), DQExpression.Value(0)), DQCondition.IsNull(DQExpression.Field(SalePriceDiff_View.Fields.PriceDiff))));
			// Position of the next added column; it counts checked items only, so it matches each
			// column's index in dom.Columns.
			int i = 0;
			foreach (ListItem li in ShowFieldList.Items)
			{
				if (li.Selected)
				{
					switch (li.Value)
					{
						// Quantity fields and MoneyDiff are summed and their positions recorded in
						// SumColumnsIndex. Example: checking Goods_Name, UnitNum and MoneyDiff
						// gives columns Goods_Name, Sum(UnitNum) and Sum(MoneyDiff), grouped by
						// Goods_Name, with 1 and 2 added to SumColumnsIndex.
						case SalePriceDiff_View.Fields.SecondaryUnit1Num:
							dom.Columns.Add(DQSelectColumn.Sum(li.Value));
							SumColumnsIndex.Add(i);
							break;
						case SalePriceDiff_View.Fields.MainUnitNum:
						case SalePriceDiff_View.Fields.UnitNum:
							dom.Columns.Add(DQSelectColumn.Sum(li.Value));
							SumColumnsIndex.Add(i);
							break;
						case SalePriceDiff_View.Fields.MoneyDiff:
							dom.Columns.Add(DQSelectColumn.Sum(li.Value));
							SumColumnsIndex.Add(i);
							break;
						// Every other checked field, including the prices and PriceDiff, is
						// selected as is and added to GROUP BY, so each distinct combination of
						// these fields becomes one row of sums.
						default:
							dom.Columns.Add(DQSelectColumn.Field(li.Value));
							dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
							break;
					}
					// Advanced only for checked items, after the column has been added.
					i++;
				}
			}
			// The grid columns are cleared before CreateGridColumns runs again, so repeated
			// queries do not stack auto columns.
			this.mResultGrid.Columns.Clear();
			((ReportPage)this).CreateGridColumns(this.mResultGrid);
			// FindByText depends on the item texts set in AddQueryControls; a checked merge-cells
			// option turns on EnableRowsGroup.
			if (ShowTypeList.Items.FindByText("合并单元格").Selected)
				this.mResultGrid.EnableRowsGroup = true;
			else
				this.mResultGrid.EnableRowsGroup = false;
			// The second option sets AllowPaging; unchecking it turns paging off for the result
			// grid.
			if (ShowTypeList.Items.FindByText("分页").Selected)
				this.mResultGrid.AllowPaging = true;
			else
				this.mResultGrid.AllowPaging = false;
			
			return dom;
		}
	}
}
