/*
 * Builds a report page that totals Money per chosen grouping: it sets out filter controls,
 * grouping-field checkboxes, six day-range selectors and display options, then turns them into one
 * grouped query. GetQueryDom reads the entered period and sets the tree-filter parameters. It
 * calls base.GetQueryDom and adds one grouping column per ticked field. It then appends
 * aggregates: the balance before the period, receivable and write-off sums inside it, one column
 * per active day-range selector, and the balance at its end. AddQueryControls must run before
 * GetQueryDom, because GetQueryDom reads the controls that AddQueryControls stores in fields.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;



namespace FendaVan.Web.Pages.Reports
{
	public partial class MortgageAnalyse
	: ReportPageAuthorized<MortgageAnalyse_View>
	{
		/// <summary>
		/// Each parser turns a selected id string into a long for its multi-select link, so
		/// long.Parse throws on a value that is not numeric.
		/// </summary>
		Func<string, object> deptIdParser = s => long.Parse(s);
		Func<string, object> zoneIdParser = s => long.Parse(s);
		Func<string, object> staffIdParser = s => long.Parse(s);
		Func<string, object> buyerClassIdParser = s => long.Parse(s);
		Func<string, object> headOfficeIdParser = s => long.Parse(s);
		Func<string, object> buyerIdParser = s => long.Parse(s);
		/// <summary>
		/// Kept as fields because GetQueryDom reads the ticked items after AddQueryControls has
		/// created them.
		/// </summary>
		CheckBoxList ShowFieldList, ShowTypeList;
		/// <summary>
		/// Kept because GetQueryDom passes each DisplayValue both to Util.SetContainerParameters
		/// and to GetDepth.
		/// </summary>
		DFChoiceBox DeptSelect, BuyerClassSelect, ZoneSelect;
		DayRangeSelect
			dayRangeSelect1,
			dayRangeSelect2,
			dayRangeSelect3,
			dayRangeSelect4,
			dayRangeSelect5,
			dayRangeSelect6;

		protected override string Caption
		{
			get { return "回款分析"; }
		}

		protected override string RoleName
		{
			// The role name is built from Caption, so changing the caption also changes the role a
			// user needs.
			get { return "财务报表." + Caption; }
		}

		protected override void InitForm(HtmlForm form)
		{
			EnableExcelExport = true;
			base.InitForm(form);
		}

		protected override void CreateGridColumns(DFBrowseGrid grid)
		{
			// A single auto column; GetQueryDom clears the grid and calls this again, so the grid
			// follows whatever select columns that query produced.
			grid.Columns.Add(new DFBrowseGridAutoColumn());
		}

		protected override void AddQueryControls(VLayoutPanel vPanel)
		{
			TableLayoutPanel panel = new TableLayoutPanel(4, 11);
			vPanel.Add(panel);

			// q is the current row; each `q++ + 1` spans row q to q+1 and then advances q, so
			// after the eighth filter line q is 8.
			int q = 0, w = 4;

			//first line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["EntryTime"], w));
			panel.Add(1, 2, q, q++ + 1,
					  QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"],
			                         mQueryContainer, "minEntryTime", "maxEntryTime", DateTime.Now.Date, null));
			//second line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], w));
			panel.Add(1, 2, q, q++ + 1,
					  mQueryContainer.Add(
					  	QueryCreator.DFChoiceBox(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), "AccountingUnit_ID"));
			//third line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], w));
			// The choice box is kept because its DisplayValue later drives both the container
			// parameters and the tree depth of the Dept column.
			DeptSelect = panel.Add(1, 2, q, q++ + 1,
			                       mQueryContainer.AddLink(
			                       	new ChoiceBoxMultiSelectLink(
			                       		QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), deptIdParser), "Dept_ID")
			                      );
			//fourth line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], w));
			ZoneSelect = panel.Add(1, 2, q, q++ + 1,
			                       mQueryContainer.AddLink(
			                       	new ChoiceBoxMultiSelectLink(
			                       		QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), zoneIdParser), "Zone_ID")
			                      );
			//fifth line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], w));
			panel.Add(1, 2, q, q++ + 1,
			          mQueryContainer.AddLink(
			          	new ChoiceBoxMultiSelectLink(
			          		QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), staffIdParser),
			          	"Staff_ID")
			         );
			//sixth line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], w));
			BuyerClassSelect =
				panel.Add(1, 2, q, q++ + 1,
				          mQueryContainer.AddLink(
				          	new ChoiceBoxMultiSelectLink(
				          		QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), buyerClassIdParser),
				          	"BuyerClass_ID")
				         );
			//seventh line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], w));
			panel.Add(1, 2, q, q++ + 1,
			          mQueryContainer.AddLink(
			          	new ChoiceBoxMultiSelectLink(
			          		QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "往来客户全部"), headOfficeIdParser),
			          	"HeadOffice_ID")
			         );
			//eighth line
			panel.Add(0, 1, q, q + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], w));
			panel.Add(1, 2, q, q++ + 1,
			          mQueryContainer.AddLink(
			          	new ChoiceBoxMultiSelectLink(
			          		QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户"), buyerIdParser),
			          	"Buyer_ID")
			         );
			//9
			q = 0;

			panel.Add(2, 3, q, q++ + 1, new SimpleLabel("回款周期选择"));
			// The bounds are 30, 31–60, 61–90, 91–120, 121–180 and 181, with the first and last
			// left open by their DayRangeSelectType. GetQueryDom offers them in this order.
			dayRangeSelect1 =
				panel.Add(2, 3, q, q++ + 1,
					new DayRangeSelect(30, DayRangeSelectType.第一项比数值小));
			dayRangeSelect2 =
				panel.Add(2, 3, q, q++ + 1,
					new DayRangeSelect(31, 60));
			dayRangeSelect3 =
				panel.Add(2, 3, q, q++ + 1,
					new DayRangeSelect(61 , 90));
			dayRangeSelect4 =
				panel.Add(2, 3, q, q++ + 1,
					new DayRangeSelect(91 , 120));
			dayRangeSelect5 =
				panel.Add(2, 3, q, q++ + 1,
					new DayRangeSelect( 121, 180 ));
			dayRangeSelect6 =
				panel.Add(2, 3, q, q++ + 1,
					new DayRangeSelect(181 , DayRangeSelectType.第二项比数值大 ));
			// Moves q from 7 to 8, so the field list sits on row 8 and the format list on row 10,
			// below the filter lines.
			q++;

			panel.Add(0, 1, q, q + 1, new SimpleLabel("显示字段", w),
			          new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowFieldList = new CheckBoxList();
			ShowFieldList.RepeatColumns = 6;
			ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
			panel.Add(1, 4, q, q++ + 1, ShowFieldList);
			string[] showFields = new string[]
			{
				"AccountingUnit_Name",
				"Dept_Name",
				"Zone_Name",
				"Staff_Name",
				"BuyerClass_Name",
				"HeadOffice_Code",
				"HeadOffice_Name",
				"Buyer_Code",
				"Buyer_Name"
			};
			// The value of each item is the field name that GetQueryDom groups by, and its text is
			// that field's prompt.
			foreach(string field in showFields)
			{
				ShowFieldList.Items.Add(new ListItem(((IDFFieldCore)mDFInfo.Fields[field]).Prompt, field));
			}

			panel.Add(0, 1, q, q + 1, new SimpleLabel("显示格式", w),
			          new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
			ShowTypeList = new CheckBoxList();
			ShowTypeList.RepeatColumns = 6;
			ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
			panel.Add(1, 2, q, q++ + 1, ShowTypeList);

			mQueryControls.Add("显示格式", ShowTypeList);
			mQueryControls.Add("显示字段", ShowFieldList);


			// GetQueryDom looks these items up by exact text with FindByText. Renaming one here
			// makes that lookup return null and throw. Merging starts off and paging starts on.
			ListItem MergeCell = new ListItem("合并单元格");
			MergeCell.Selected = false;
			ListItem PagingCell = new ListItem("分页");
			PagingCell.Selected = true;
			ShowTypeList.Items.Add(MergeCell);
			ShowTypeList.Items.Add(PagingCell);

		}

		protected override DQueryDom GetQueryDom()
		{
			object minEntryTime = mQueryContainer.GetInput("minEntryTime");
			object maxEntryTime = mQueryContainer.GetInput("maxEntryTime");

			// With no start date, 1900 is used. The before-period balance then covers only rows
			// older than that, and the period sums reach back to it.
			if(minEntryTime == null)
			{
				minEntryTime = new DateTime(1900, 1, 1, 12, 0, 0);
			}
			// With no end date, the period ends at the current time. Because the checks are
			// inclusive of that instant, rows entered so far today fall inside the period.
			if(maxEntryTime == null)
			{
				maxEntryTime = DateTime.Now;
			}

			// These set the Dept, BuyerClass and Zone parameters from each box's DisplayValue
			// before base.GetQueryDom is called.
			Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
			Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
			Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
			DQueryDom dom = base.GetQueryDom();
			// The start date bounds the period columns, not the rows: the opening balance comes from the rows before it.
			if (mQueryContainer.GetInput("minEntryTime") != null) dom.Where.Conditions.RemoveAt(0);

			// columnIndex follows the position of each select column added after the base query,
			// so that SumColumnsIndex names the right columns to total.
			int columnIndex = 0;
			foreach(ListItem item in ShowFieldList.Items)
			{
				if(item.Selected)
				{
					switch(item.Value)
					{
						case "Dept_Name":
							// AddTreeColumn takes columnIndex by ref so it can move it past the
							// columns it adds. The increment after the switch counts the ticked
							// field itself.
							Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref columnIndex);
							break;
						case "Zone_Name":
							Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref columnIndex);
							break;
						case "BuyerClass_Name":
							Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref columnIndex);
							break;
						default:
							// Every other field is selected and grouped as it is, so each distinct
							// value gets its own row.
							dom.Columns.Add(DQSelectColumn.Field(item.Value));
							dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
							break;
					}
					columnIndex++;
				}
			}

			IDQExpression q;
			IDQSelectColumn sumcol;
			// IfNull turns an empty SUM into 0, so the subtraction below still yields a number
			// when a group has no earlier rows.
			q = DQExpression.IfNull(
				DQExpression.Sum(
				DQExpression.LogicCase(
				DQCondition.And(
				DQCondition.LessThan("EntryTime", minEntryTime),
				DQCondition.EQ("BillType", (int)BillType.财务收款单)
				),
				DQExpression.Field("Money")
				)
				),
				DQExpression.Value(0)
			);
			// Before-period balance is receivable rows entered before the start minus write-offs
			// made before it: for example 500 − 200 = 300. It is not added to SumColumnsIndex.
			sumcol = DQSelectColumn.Create(
				DQExpression.Subtract(
				q,
				DQExpression.IfNull(
				DQExpression.Sum(
				DQExpression.LogicCase(
				DQCondition.And(
				DQCondition.LessThan("CancelAccountTime", minEntryTime),
				DQCondition.EQ("BillType", (int)BillType.财务核销单)
				),
				DQExpression.Field("Money")
				)
				),
				DQExpression.Value(0)
				)
				), "期初未核销金额");
			dom.Columns.Add(sumcol);
			columnIndex++;
			// Both bounds are inclusive, so a row stamped exactly at the start or end time is
			// counted in the period.
			sumcol = DQSelectColumn.Create(DQExpression.Sum(
				DQExpression.LogicCase(
				DQCondition.And(
				DQExpression.GreaterThanOrEqual(DQExpression.Field("EntryTime"), DQExpression.Value(minEntryTime)),
				DQExpression.LessThanOrEqual(DQExpression.Field("EntryTime"), DQExpression.Value(maxEntryTime)),
				DQCondition.EQ("BillType", (int)BillType.财务收款单)),
				DQExpression.Field("Money")
				)
			), "本期应收金额");
			dom.Columns.Add(sumcol);
			this.SumColumnsIndex.Add(columnIndex);
			columnIndex++;
			sumcol = DQSelectColumn.Create(
				DQExpression.Sum(
					DQExpression.LogicCase(
						DQCondition.And(
							DQExpression.GreaterThanOrEqual(
								DQExpression.Field("CancelAccountTime"),
								DQExpression.Value(minEntryTime)
							),
							DQExpression.LessThanOrEqual(
								DQExpression.Field("CancelAccountTime"),
								DQExpression.Value(maxEntryTime)
							),
							DQCondition.EQ("BillType", (int)BillType.财务核销单)
						),
						DQExpression.Field("Money")
					)
				), "本期核销金额");
			dom.Columns.Add(sumcol);
			this.SumColumnsIndex.Add(columnIndex);
			columnIndex++;
			// One config is shared by all six selectors: the period bounds, EntryTime and
			// CancelAccountTime as the two dates, the write-off bill type and Money as the summed
			// field.
			CaseExpressionFactor calculateConfig = new CaseExpressionFactor
			{
				BeginDateField = "EntryTime",
				EndDateField = "CancelAccountTime",
				MaxDate = Convert.ToDateTime(maxEntryTime),
				MinDate = Convert.ToDateTime(minEntryTime),
				BillType = (int)BillType.财务核销单,
				SumField = "Money"
			};
			// The method returns true only when it added a column, so columnIndex moves only for
			// columns that exist.
			if(dayRangeSelect1.ECreateCaseSumByDayRangeSelect(dom, calculateConfig))
			{
				SumColumnsIndex.Add(columnIndex++);
			}
			if (dayRangeSelect2.ECreateCaseSumByDayRangeSelect(dom, calculateConfig))
			{
				SumColumnsIndex.Add(columnIndex++);
			}
			if (dayRangeSelect3.ECreateCaseSumByDayRangeSelect(dom, calculateConfig))
			{
				SumColumnsIndex.Add(columnIndex++);
			}
			if (dayRangeSelect4.ECreateCaseSumByDayRangeSelect(dom, calculateConfig))
			{
				SumColumnsIndex.Add(columnIndex++);
			}
			if (dayRangeSelect5.ECreateCaseSumByDayRangeSelect(dom, calculateConfig))
			{
				SumColumnsIndex.Add(columnIndex++);
			}
			if (dayRangeSelect6.ECreateCaseSumByDayRangeSelect(dom, calculateConfig))
			{
				SumColumnsIndex.Add(columnIndex++);
			}
			
			// Balance at the end is receivable rows up to the end minus write-offs up to it: for
			// example 800 − 450 = 350.
			q = DQExpression.IfNull(
				DQExpression.Sum(
				DQExpression.LogicCase(
				DQCondition.And(
				DQCondition.LessThanOrEqual("EntryTime", maxEntryTime),
				DQCondition.EQ("BillType", (int)BillType.财务收款单)
				),
				DQExpression.Field("Money")
				)
				),
				DQExpression.Value(0)
			);
			sumcol = DQSelectColumn.Create(
				DQExpression.Subtract(
				q,
				DQExpression.IfNull(
				DQExpression.Sum(
				DQExpression.LogicCase(
				DQCondition.And(
				DQCondition.LessThanOrEqual("CancelAccountTime", maxEntryTime),
				DQCondition.EQ("BillType", (int)BillType.财务核销单)
				),
				DQExpression.Field("Money")
				)
				),
				DQExpression.Value(0)
				)
				), "期末未核销金额");
			dom.Columns.Add(sumcol);
			columnIndex++;
			// These narrow the rows by organization and bill-date authorization after all columns
			// are set.
			AuthorizeUtil.AddOrganizationAuthorising(dom, "Staff_Organization_ID", "Buyer_Organization_ID","Dept_Organization_ID");

            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "EntryTime");
			
			// Rebuilt on every query because the column set changes with the ticked fields and
			// selectors.
			mResultGrid.Columns.Clear();
			CreateGridColumns(mResultGrid);
			// Row grouping in the result grid follows the merge checkbox.
			if(ShowTypeList.Items.FindByText("合并单元格").Selected)
			{
				mResultGrid.EnableRowsGroup = true;
			}
			else
			{
				mResultGrid.EnableRowsGroup = false;
			}

			// Paging in the result grid follows the paging checkbox, which is ticked by default.
			if(ShowTypeList.Items.FindByText("分页").Selected)
			{
				mResultGrid.AllowPaging = true;
			}
			else
			{
				mResultGrid.AllowPaging = false;
			}

			return dom;
		}
	}
}
