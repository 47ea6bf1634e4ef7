/*
 * Builds an authorized report page that lets the user filter rows of AllOutStorePlus_View by
 * accounting unit, begin-produce time, goods class, Catalog34, goods and batch number, then choose
 * which fields to show. AddQueryControls creates the filter controls and the two checkbox lists
 * and keeps them in fields. GetQueryDom reads those fields later to rebuild the query's select
 * columns, grouping and sums, adds organization authorization, and resets the result grid.
 * AddQueryControls must therefore run before GetQueryDom.
 */
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports
{
	public class WillOutStoreDetailReport : ReportPageAuthorized<AllOutStorePlus_View>
	{
		/// <summary>
		/// Filled by AddQueryControls; item order, not click order, decides the column order in
		/// GetQueryDom.
		/// </summary>
		CheckBoxList ShowFieldList;
		CheckBoxList ShowTypeList;
		/// <summary>
		/// Kept so GetQueryDom can read its DisplayValue for the tree parameters and tree depth.
		/// </summary>
		DFChoiceBox Catalog34Select;

		#region 页面创建与初始化

		protected override string Caption
		{
			get { return "待出库明细查询"; }
		}

		/// <summary>权限里要有的角色名</summary>
		protected override string RoleName
		{
			// The required role is built from Caption, so renaming the caption also changes the
			// role a user must hold.
			get { return "储运报表." + this.Caption; }
		}

		protected override void InitForm(HtmlForm form)
		{
			// Set before calling the base so the flag is already in place while the base builds
			// the form.
			this.EnableExcelExport = true;
			base.InitForm(form);
		}

		#endregion

		#region 过滤器         

		#region 查询信息

		protected override void CreateGridColumns(DFBrowseGrid grid)
		{
			grid.Columns.Add(new DFBrowseGridAutoColumn());
		}

		protected override void AddQueryControls(VLayoutPanel vPanel)
		{
			// Each filter takes one row, with the label in column 0 and the control in column 1;
			// row++ + 1 spans one row and then advances, so row 0 covers rows 0 to 1 and row
			// becomes 1.
			TableLayoutPanel table = new TableLayoutPanel(2, 12);
			vPanel.Add(table);
			int row = 0;

			table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], TableLayoutFlag.Margin));
			// Each multi-select link turns the selected string keys into long ids with long.Parse
			// before they reach the query container under the given field name.
			table.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s))
				, "AccountingUnit_ID"));

			table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BeginProduceTime"], TableLayoutFlag.Margin));
			table.Add(1, 2, row, row++ + 1, QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], 
				mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime", null, null));

			table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], TableLayoutFlag.Margin));
			table.Add(1, 2, row, row++ +1, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类"), s => long.Parse(s))
				, "GoodsClass_ID"));

			table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], TableLayoutFlag.Margin));
			Catalog34Select = (DFChoiceBox)table.Add(1, 2, row, row++ + 1, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(
						mDFInfo.Fields["Catalog34_ID"],
						"树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s))
					, "Catalog34_ID"));

			table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], TableLayoutFlag.Margin));
			table.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部")
					, s => long.Parse(s))
				, "Goods_ID"));

			table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BatchNo_ID"], TableLayoutFlag.Margin));
			table.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部")
					, s => long.Parse(s))
				, "BatchNo_ID"));

			table.Add(0, 1, row, row + 1, new SimpleLabel("显示字段"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowFieldList = new CheckBoxList { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
			table.Add(1, 2, row, row++ + 1, ShowFieldList);

			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillState"].Prompt, "BillState"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));

			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));

			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOfferPrice"].Prompt, "SaleOfferPrice"));
			ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));

			#region 显示格式
			table.Add(0, 1, row, row + 1, new SimpleLabel("显示格式"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowTypeList = new CheckBoxList { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
			table.Add(1, 2, row, row++ + 1, ShowTypeList);

			// Registered under these keys so the base page can reach both checkbox lists as query
			// controls.
			mQueryControls.Add("显示格式", ShowTypeList);
			mQueryControls.Add("显示字段", ShowFieldList);

			ListItem li = new ListItem("合并单元格") { Selected = false };
			ShowTypeList.Items.Add(li);
			#endregion
		}

		#endregion

		protected override DQueryDom GetQueryDom()
		{
			// Runs before base.GetQueryDom, so the container already holds the Catalog34
			// parameters when the base query is built.
			FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", this.Catalog34Select.DisplayValue);
			
			DQueryDom dom = base.GetQueryDom();
			#region 处理显示
			// The base columns are replaced by only the ticked fields. For example, ticking
			// BillID, Goods_Name and MainUnitNum gives BillID at index 0 and Goods_Name at index
			// 1, both grouped, and a sum of MainUnitNum at index 2.
			dom.Columns.Clear();
			int depth = 0;
			foreach (ListItem li in ShowFieldList.Items)
			{
				if (li.Selected)
				{
					switch (li.Value)
					{
						case "SecondaryUnit1Num":
						case "MainUnitNum":
							dom.Columns.Add(DQSelectColumn.Sum(li.Value));
							// Records the grid index of each summed column; depth tracks that
							// index as columns are added.
							this.SumColumnsIndex.Add(depth);
							((DQGroupCondition)dom.Having).Conditions.Add(
								DQCondition.InEQ(
								DQExpression.Sum(DQExpression.Field(li.Value))
								 , DQExpression.Value(0)));
							break;

						// AddTreeColumn takes depth by ref because it may add more than one
						// column, and the final depth++ still counts one more.
						case "Catalog34_Name":
							FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref depth);
							break;

						default:
							// Every plain field is also grouped, so the two quantity columns are
							// summed per combination of the other shown fields.
							dom.Columns.Add(DQSelectColumn.Field(li.Value));
							dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
							break;
					}
					depth++;
				}
			}
			#endregion
			//加入授权
			dom = Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "AccountingUnit_Organization_ID");


			// The grid is rebuilt on each query because the shown columns change with the ticked
			// fields.
			mResultGrid.Columns.Clear();
			//创建结果列表		
			CreateGridColumns(mResultGrid);
			// Row grouping in the grid follows the single merge-cells checkbox in ShowTypeList.
			mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
			return dom;
		}
		#endregion
	}
}
