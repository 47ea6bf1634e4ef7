/*
 * A report page that compares sale-out-store records against account-bill records drawn from one
 * view, where the BillType column says which kind each row is. AddQueryControls builds the filter
 * form and keeps the controls that GetQueryDom reads later. GetQueryDom turns the ticked display
 * fields into grouped columns, plus paired per-bill-type sums or averages and their difference. It
 * then applies organisation authorisation, the row filter and the group filter chosen by the radio
 * list. After results load, a DataFilter replaces the totals row for the quantity and money
 * columns.
 */
#region
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using 金额 = FendaVan.WPFFrameworks.金额;
#endregion

namespace FendaVan.Web.Pages.Reports.DiffOfSaleAndOut_{
	public class DiffOfSaleAndOutReport : ReportPageAuthorized<QUASALIA.Report.BO.Views.DiffOfSaleAndOut_View>{
		/// <summary>
		/// These selectors are kept as fields because GetQueryDom reads their DisplayValue twice:
		/// once to pass tree parameters to the query container, and once to pick the tree depth of
		/// the matching name column.
		/// </summary>
		private DFChoiceBox BuyerClassSelect;
		private DFChoiceBox Catalog33Select;
		private DFChoiceBox Catalog34Select;
		private DFChoiceBox DeptSelect;
		private DFChoiceBox GoodsClassSelect;
		/// <summary>
		/// Items are added in DisplayFields order, so an item's position equals its index in
		/// DisplayFields. The DataFilter relies on this to find a field by number.
		/// </summary>
		private CheckBoxList ShowFieldList;
		private CheckBoxList ShowTypeList;
		private DFChoiceBox ZoneSelect;
		/// <summary>
		/// Items 0 to 3 hold the values "part", "all", "already" and "alreadyPart". BuildDiffHaving
		/// and BuildDiffConditon test them by position, not by value.
		/// </summary>
		private RadioButtonList rbtContent;

		/// <summary>
		/// The order of this array fixes the positions used in CreateQueryResult, for example 23
		/// for SecondaryUnit1Num and 31 for StatisticUnitNum. An override must keep those entries
		/// at the same positions or the totals row picks the wrong checkbox.
		/// </summary>
		protected virtual string[] DisplayFields{
			get{
				return new[]{
					"AccountingUnit_Name", "Zone_Name", "BuyerClass_Name", "Dept_Name", "Staff_Name",
					"HeadOffice_Name", "OtherAccountingUnit_Name", "SaleOutStore_ID", "Staff_Name3",
					"Buyer_Code", "Buyer_Name", "LoadTime", "Store_Name", "GoodsClass_Name",
					"Catalog33_Name", "Catalog34_Name", "Goods_Code", "Goods_Name", "Goods_Type", "BatchNo_Name",
					"Goods_SecondaryUnit1", "MainUnit", "Goods_TaxRate", "SecondaryUnit1Num", "MainUnitNum",
					"Unit", "UnitNum", "Price", "Money", "RebatedMoney", "StatisticUnit", "StatisticUnitNum",
					"StatisticPrice"
				};
			}
		}

		/// <summary>
		/// Type ID of SaleOutStore. Rows whose BillType equals it count as the outbound side of
		/// every paired column.
		/// </summary>
		private int 出库{
			get{ return DmoTypeIDAttribute.GetID(typeof (SaleOutStore)); }
		}

		/// <summary>
		/// Type ID of AccountBill. Rows whose BillType equals it count as the booked side of every
		/// paired column.
		/// </summary>
		private int 帐单{
			get{ return DmoTypeIDAttribute.GetID(typeof (AccountBill)); }
		}

		protected override string Caption{
			get{ return "销售与出库差异查询"; }
		}

		protected override string RoleName{
			// With the caption above, this yields "财务报表.新销售与出库差异查询".
			get{ return "财务报表" + "." + "新" + Caption; }
		}

		protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form){
			EnableExcelExport = true;
			base.InitForm(form);
		}

		protected override void CreateGridColumns(DFBrowseGrid grid){
			grid.Columns.Add(new DFBrowseGridAutoColumn());
		}

		protected override void AddQueryControls(VLayoutPanel vPanel){
			var _table = new TableLayoutPanel(2, 20);
			// 布局表格
			var buttonBar = new HLayoutPanel();
			vPanel.Add(_table);
			vPanel.Add(buttonBar, new VLayoutOption(HorizontalAlign.Center));
			// Each filter takes one table row: the label goes in column 0 and the control in
			// column 1. Arguments are evaluated left to right, so "Row, ++Row" passes Row and
			// Row+1 and then leaves Row pointing at the next free row.
			var Row = 0;
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["LoadTime"]));
			// The load-time range is bound under the names MinLoadTime and MaxLoadTime, with
			// today's date and null passed as the two defaults.
			_table.Add(1, 2, Row, ++Row, QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"], mQueryContainer,
				"MinLoadTime",
				"MaxLoadTime", DateTime.Now.Date, null));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["SaleOutStore_ID"]));
			_table.Add(1, 2, Row, ++Row,
				mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["SaleOutStore_ID"]), "SaleOutStore_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Staff_ID3"]));
			// Each multi-select link converts the selected values with long.Parse, so every value
			// the choice box supplies must be a numeric ID string.
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID3"], "员工全部"), s => long.Parse(s)),
				"Staff_ID3"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"),
					s => long.Parse(s)), "AccountingUnit_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Zone_ID"]));
			// The cast lets the choice box be stored in a field for later use in GetQueryDom.
			ZoneSelect = _table.Add(1, 2, Row, ++Row,
				(DFChoiceBox)mQueryContainer.AddLink(
					new ChoiceBoxMultiSelectLink(
						QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)),
					"Zone_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"]));
			BuyerClassSelect = _table.Add(1, 2, Row, ++Row,
				(DFChoiceBox)mQueryContainer.AddLink(
					new ChoiceBoxMultiSelectLink(
						QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"),
						s => long.Parse(s)), "BuyerClass_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Dept_ID"]));
			DeptSelect = _table.Add(1, 2, Row, ++Row,
				(DFChoiceBox)mQueryContainer.AddLink(
					new ChoiceBoxMultiSelectLink(
						QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)),
					"Dept_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Staff_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)),
				"Staff_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户"),
					s => long.Parse(s)), "HeadOffice_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["OtherAccountingUnit_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OtherAccountingUnit_ID"], "授权会计单位全部"),
					s => long.Parse(s)), "OtherAccountingUnit_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)),
				"Buyer_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"]));
			GoodsClassSelect = _table.Add(1, 2, Row, ++Row,
				(DFChoiceBox)mQueryContainer.AddLink(
					new ChoiceBoxMultiSelectLink(
						QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"),
						s => long.Parse(s)), "GoodsClass_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"]));
			// The two catalog selectors share the "树形分类" source and are told apart by the
			// tree-category type name passed with it.
			Catalog33Select = _table.Add(1, 2, Row, ++Row,
				(DFChoiceBox)mQueryContainer.AddLink(
					new ChoiceBoxMultiSelectLink(
						QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类",
							树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)),
					"Catalog33_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"]));
			Catalog34Select = _table.Add(1, 2, Row, ++Row,
				(DFChoiceBox)mQueryContainer.AddLink(
					new ChoiceBoxMultiSelectLink(
						QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类",
							树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)),
					"Catalog34_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Goods_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)),
				"Goods_ID"));
			_table.Add(0, 1, Row, Row + 1, new DFLabel(mDFInfo.Fields["Store_ID"]));
			_table.Add(1, 2, Row, ++Row, mQueryContainer.AddLink(
				new ChoiceBoxMultiSelectLink(
					QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库全部"), s => long.Parse(s)),
				"Store_ID"));
			_table.Add(0, 1, Row, Row + 1, new SimpleLabel("显示字段"),
				new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowFieldList = new CheckBoxList
			{
				RepeatColumns = 6,
				RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal
			};
			_table.Add(1, 2, Row, ++Row, ShowFieldList);
			// Each checkbox shows the field's prompt and carries the field name as its value,
			// which the switch in GetQueryDom matches on.
			foreach (var item in DisplayFields){
				ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields[item].Prompt, item));
			}
			_table.Add(0, 1, Row, Row + 1, new SimpleLabel("显示格式"),
				new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowTypeList = new CheckBoxList
			{
				RepeatColumns = 6,
				RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal
			};
			_table.Add(1, 2, Row, ++Row, ShowTypeList);
			// Both checkbox lists are registered in mQueryControls under their label text.
			mQueryControls.Add("显示格式", ShowTypeList);
			mQueryControls.Add("显示字段", ShowFieldList);
			// Merged cells start off and paging starts on. GetQueryDom later finds these items by
			// their text, so the text must stay unchanged.
			var item1 = new System.Web.UI.WebControls.ListItem("合并单元格")
			{
				Selected = false
			};
			var item2 = new System.Web.UI.WebControls.ListItem("分页")
			{
				Selected = true
			};
			ShowTypeList.Items.Add(item1);
			ShowTypeList.Items.Add(item2);
			rbtContent = new RadioButtonList();
			rbtContent.Items.Add(new System.Web.UI.WebControls.ListItem("显示有差异的销售出库单", "part"));
			rbtContent.Items.Add(new System.Web.UI.WebControls.ListItem("显示所有销售出库单", "all"));
			rbtContent.Items.Add(new System.Web.UI.WebControls.ListItem("显示已入账的销售出库单", "already"));
			rbtContent.Items.Add(new System.Web.UI.WebControls.ListItem("显示已入账有差异的销售出库单", "alreadyPart"));
			// The default is "part", which shows only out-store records whose quantities differ.
			rbtContent.Items[0].Selected = true;
			rbtContent.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
			rbtContent.RepeatColumns = 2;
			_table.Add(0, 1, Row, Row + 1, new SimpleLabel("显示数据"));
			_table.Add(1, 2, Row, ++Row, rbtContent);
		}

		protected override DQueryDom GetQueryDom(){
			// The tree selections are passed to the container before Build so that they take part
			// in the built query.
			Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
			Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
			Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
			Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
			Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
			Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
			var dom = mQueryContainer.Build();
			// The columns produced by Build are dropped. Only the fields ticked in ShowFieldList
			// become columns.
			dom.Columns.Clear();
			foreach (System.Web.UI.WebControls.ListItem item in ShowFieldList.Items){
				if (item.Selected){
					// Quantity and money fields become three aggregated columns each: outbound,
					// booked and difference. Price fields use averages instead. Tree names get a
					// tree column. Any other field is both selected and grouped by.
					switch (item.Value){
						case "StatisticUnitNum":
							// Ticking StatisticUnitNum, for example, adds the columns 发货统计单位数量,
							// 入帐统计单位数量 and 差异统计单位数量, in that order.
							BuildSumColumn(dom, 出库, item.Value, "发货统计单位数量");
							BuildSumColumn(dom, 帐单, item.Value, "入帐统计单位数量");
							BuildDiffColumn(dom, item.Value, "差异统计单位数量");
							continue;
						case "StatisticPrice":
							BuildAvgColumn(dom, 出库, item.Value, "发货统计单位价格");
							BuildAvgColumn(dom, 帐单, item.Value, "入帐统计单位价格");
							BuildAvgDiffColumn(dom, item.Value, "差异统计单位价格");
							continue;
						case "MainUnitNum":
							BuildSumColumn(dom, 出库, item.Value, "发货主数量");
							BuildSumColumn(dom, 帐单, item.Value, "入帐主数量");
							BuildDiffColumn(dom, item.Value, "差异主数量");
							continue;
						case "SecondaryUnit1Num":
							BuildSumColumn(dom, 出库, item.Value, "发货辅数量");
							BuildSumColumn(dom, 帐单, item.Value, "入帐辅数量");
							BuildDiffColumn(dom, item.Value, "差异辅数量");
							continue;
						case "UnitNum":
							BuildSumColumn(dom, 出库, item.Value, "发货报价数量");
							BuildSumColumn(dom, 帐单, item.Value, "入帐报价数量");
							BuildDiffColumn(dom, item.Value, "差异报价数量");
							continue;
						case "Money":
							BuildSumColumn(dom, 出库, item.Value, "发货金额");
							BuildSumColumn(dom, 帐单, item.Value, "入帐金额");
							BuildDiffColumn(dom, item.Value, "差异金额");
							continue;
						case "RebatedMoney":
							BuildSumColumn(dom, 出库, item.Value, "发货折扣后金额");
							BuildSumColumn(dom, 帐单, item.Value, "入帐折扣后金额");
							BuildDiffColumn(dom, item.Value, "差异折扣后金额");
							continue;
						case "Price":
							BuildAvgColumn(dom, 出库, item.Value, "发货单价");
							BuildAvgColumn(dom, 帐单, item.Value, "入帐单价");
							BuildAvgDiffColumn(dom, item.Value, "差异单价");
							continue;
						case "BuyerClass_Name":
							// The tree column's depth comes from GetDepth, which combines the
							// page's depth setting for that tree with the selection made in the
							// matching choice box.
							dom.AddTreeColumn("BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue));
							continue;
						case "Zone_Name":
							dom.AddTreeColumn("Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue));
							continue;
						case "Dept_Name":
							dom.AddTreeColumn("Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue));
							continue;
						case "GoodsClass_Name":
							dom.AddTreeColumn("GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue));
							continue;
						case "Catalog33_Name":
							dom.AddTreeColumn("Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue));
							continue;
						case "Catalog34_Name":
							dom.AddTreeColumn("Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue));
							continue;
						default:
							// Only fields from this branch enter GROUP BY. Aggregated columns stay
							// out of it, so each result row is one combination of the plain fields
							// that were ticked.
							dom.Columns.Add(DQSelectColumn.Field(item.Value));
							dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
							break;
					}
				}
			}
			//权限分析构造
			dom = dom.AddOrganizationAuthorising("Buyer_Organization_ID", "Store_Organization_ID",
				"AccountingUnit_Organization_ID", "OtherAccountingUnit_Organization_ID");
			// These conditions are added to the dom returned by AddOrganizationAuthorising, which
			// has replaced the earlier one.
			BuildDiffConditon(dom);
			// The difference filter is always judged on UnitNum, whichever quantity columns are
			// shown.
			BuildDiffHaving(dom, "UnitNum");
			// The grid is rebuilt with a single auto column on every query, so it follows whatever
			// columns the dom now holds.
			mResultGrid.Columns.Clear();
			CreateGridColumns(mResultGrid);
			mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
			mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
			return dom;
		}

		protected override void CreateQueryResult(VLayoutPanel vPanel){
			base.CreateQueryResult(vPanel);
			// The filter runs on each result table. It replaces the totals-row cells of the paired
			// quantity and money columns with values computed from the rows.
			mResultGrid.DataFilter = table =>{
				// The numbers are positions in ShowFieldList: 23 is SecondaryUnit1Num, 24
				// MainUnitNum, 26 UnitNum, 28 Money, 29 RebatedMoney and 31 StatisticUnitNum. An
				// unticked field has no columns, so it is skipped.
				RebuildSumRowForNum(table, "发货辅数量", "入帐辅数量", "差异辅数量", 23);
				RebuildSumRowForNum(table, "发货主数量", "入帐主数量", "差异主数量", 24);
				RebuildSumRowForNum(table, "发货报价数量", "入帐报价数量", "差异报价数量", 26);
				RebuildSumRowForMoney(table, "发货金额", "入帐金额", "差异金额", 28);
				RebuildSumRowForMoney(table, "发货折扣后金额", "入帐折扣后金额", "差异折扣后金额", 29);
				RebuildSumRowForNum(table, "发货统计单位数量", "入帐统计单位数量", "差异统计单位数量", 31);
			};
		}

		/// <summary>
		/// This builds SUM(CASE WHEN BillType = billType THEN column ELSE NULL END), so each group
		/// totals only the rows of one bill type.
		/// </summary>
		private void BuildSumColumn(DQueryDom dom, int billType, string colName, string rename){
			IDQSelectColumn col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(new IDQExpression[]{
				DQCondition.EQ("BillType", billType),
				DQExpression.Field(colName), DQExpression.NULL
			})), rename);
			dom.Columns.Add(col);
			// The column's position is recorded in SumColumnsIndex, which marks it as a column to
			// total.
			SumColumnsIndex.Add(dom.Columns.IndexOf(col));
		}

		/// <summary>
		/// For each row, the booked value, or 0 when the row is not a bill, is subtracted from the
		/// outbound value, or 0 when the row is not an out-store record. The results are then
		/// summed. Example: an out row of 10 and a bill row of 8 give (10 − 0) + (0 − 8) = 2.
		/// Unlike BuildSumColumn, this column is not added to SumColumnsIndex.
		/// </summary>
		private void BuildDiffColumn(DQueryDom dom, string colName, string rename){
			IDQExpression outbondSum = DQExpression.IfNull(DQExpression.LogicCase(new IDQExpression[]{
				DQCondition.EQ("BillType", 出库),
				DQExpression.Field(colName), DQExpression.NULL
			}), DQExpression.Value(0));

			IDQSelectColumn col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(outbondSum,
				DQExpression.IfNull(DQExpression.LogicCase(new IDQExpression[]{
					DQCondition.EQ("BillType", 帐单),
					DQExpression.Field(colName), DQExpression.NULL
				}), DQExpression.Value(0)))), rename);
			dom.Columns.Add(col);
		}

		/// <summary>
		/// Each bill type is averaged separately. The case passes no else branch, so rows of the
		/// other type are meant to drop out of the average. Like the difference column, this column
		/// is not added to SumColumnsIndex.
		/// </summary>
		private static void BuildAvgColumn(DQueryDom dom, int billType, string colName, string rename){
			//单位价格不可以直接汇总（7-9-1）
			dom.Columns.Add(DQSelectColumn.Create(DQExpression.Avg(DQExpression.LogicCase(new IDQExpression[]{
				DQCondition.EQ("BillType", billType),
				DQExpression.Field(colName)
			})), rename));
		}

		/// <summary>
		/// The difference is the outbound average minus the booked average, each replaced by 0 when
		/// absent. Example: an outbound average of 5 with no bill rows gives 5 − 0 = 5.
		/// </summary>
		private void BuildAvgDiffColumn(DQueryDom dom, string colName, string rename){
			//单位价格不可以直接汇总（7-9-1）
			dom.Columns.Add(DQSelectColumn.Create(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Avg(
				DQExpression.LogicCase(new IDQExpression[]{
					DQCondition.EQ("BillType", 出库),
					DQExpression.Field(colName)
				})), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Avg(
					DQExpression.LogicCase(new IDQExpression[]{
						DQCondition.EQ("BillType", 帐单),
						DQExpression.Field(colName)
					})), DQExpression.Value(0))), rename));
		}

		/// <summary>
		/// This applies only to the "part" and "alreadyPart" choices. It adds a HAVING condition
		/// that compares the group's outbound total minus its booked total for colName against 0,
		/// using InEQ.
		/// </summary>
		private void BuildDiffHaving(DQueryDom dom, string colName){
			if (rbtContent.Items[0].Selected || rbtContent.Items[3].Selected){
				dom.Having.Conditions.Add(DQCondition.InEQ(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Sum(
					DQExpression.LogicCase(new IDQExpression[]{
						DQCondition.EQ("BillType", 出库), DQExpression.Field(colName), DQExpression.NULL
					})), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Sum(
						DQExpression.LogicCase(new IDQExpression[]{
							DQCondition.EQ("BillType", 帐单), DQExpression.Field(colName), DQExpression.NULL
						})), DQExpression.Value(0)))
					,
					DQExpression.Value(0)));
			}
		}

		private void BuildDiffAvgHaving(DQueryDom dom, string colName){
			if (rbtContent.Items[0].Selected || rbtContent.Items[3].Selected){
				dom.Having.Conditions.Add(DQExpression.InEQ(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Avg(
					DQExpression.LogicCase(new IDQExpression[]{
						DQCondition.EQ("BillType", 出库), DQExpression.Field(colName)
					})), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Avg(
						DQExpression.LogicCase(new IDQExpression[]{
							DQCondition.EQ("BillType", 帐单), DQExpression.Field(colName)
						})), DQExpression.Value(0)))
					,
					DQExpression.Value(0)));
			}
		}

		/// <summary>
		/// This applies only to the "already" and "alreadyPart" choices. It adds a WHERE condition
		/// that compares State with "未入帐出库" using InEQ, before grouping takes place.
		/// </summary>
		private void BuildDiffConditon(DQueryDom dom){
			if (rbtContent.Items[2].Selected || rbtContent.Items[3].Selected){
				dom.Where.Conditions.Add(DQCondition.InEQ("State", "未入帐出库"));
			}
		}

		/// <summary>
		/// index is the field's position in ShowFieldList. The three column names must be the ones
		/// GetQueryDom gave that field.
		/// </summary>
		private void RebuildSumRowForNum(DFDataTable table, string outName, string entryName, string balanceName,
			int index){
			if (!ShowFieldList.Items[index].Selected){
				return;
			}
			// A null cell counts as 0. Example: outbound cells of 10, 5 and null add up to 15.
			decimal outNum = table.Rows.Sum(row => (row[outName] == null) ? 0 : ((Money<decimal>?)row[outName]).Value.Value);
			// A total of 0 is shown as an empty cell rather than 0.
			table.SumRow[outName] = (outNum == 0) ? new Money<decimal>?() : (Money<decimal>)outNum;
			decimal entryNum = table.Rows.Sum(row => (row[entryName] == null) ? 0 : ((Money<decimal>?)row[entryName]).Value.Value);
			table.SumRow[entryName] = (entryNum == 0) ? new Money<decimal>?() : (Money<decimal>)entryNum;
			// The difference cell is always filled, even when it is 0. It equals the outbound
			// total minus the booked total, for example 15 − 8 = 7.
			table.SumRow[balanceName] = (Money<decimal>)(outNum - entryNum);
		}

		/// <summary>
		/// This does the same as RebuildSumRowForNum, but reads and writes cells typed as
		/// Money&lt;金额&gt;, to match the money columns.
		/// </summary>
		private void RebuildSumRowForMoney(DFDataTable table, string outName, string entryName, string balanceName,
			int index){
			if (!ShowFieldList.Items[index].Selected){
				return;
			}
			decimal outNum = table.Rows.Sum(row => (row[outName] == null) ? 0 : ((Money<金额>?)row[outName]).Value.Value);
			table.SumRow[outName] = (outNum == 0) ? new Money<金额>?() : (Money<金额>)outNum;
			decimal entryNum =
				table.Rows.Sum(row => (row[entryName] == null) ? 0 : ((Money<金额>?)row[entryName]).Value.Value);
			table.SumRow[entryName] = (entryNum == 0) ? new Money<金额>?() : (Money<金额>)entryNum;
			table.SumRow[balanceName] = (Money<金额>)(outNum - entryNum);
		}
	}
}
