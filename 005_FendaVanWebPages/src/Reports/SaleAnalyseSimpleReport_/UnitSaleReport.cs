/*
 * Builds a sales summary report over the UnitSaleReportCache object and a chain of drill-down
 * detail pages under it. The top report groups by the field picked in mGroupBySelect and sums
 * quantity, money, cost, fee and profit. FilterData then turns the 金额% column into each row's
 * share of total money. A link click packs the current query conditions and grouping field into
 * the link parameters. Each detail page reads them back, adds an equality filter on the clicked
 * value and regroups by customer or goods. The layer-two and layer-three bases read the same two
 * items under suffixed keys, so each page's conditions pass one level deeper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FendaVan.Web.Pages;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

using QUASALIA.Report.BO;
using FendaVan.WebControls2;
using Forks.EnterpriseServices.DataForm;
using System.Web.UI.HtmlControls;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework.QueueTasks;
using BO = QUASALIA.Report.BO;

namespace FendaVan.Web.Pages.Reports.SaleAnalyseSimpleReport_
{
	public class UnitSaleReport : SimpleReport
	{
		public UnitSaleReport()
			: base()
		{
			// Set in the constructor, so the base report has this cache-update task before any
			// page lifecycle method runs.
			base.UpdateCacheTask = new UpdateUnitSaleSimpleReportCache();
		}

		protected override void InitControl()
		{
			base.InitControl();
			// Keys are column header texts. The three measure columns open per-measure pages,
			// while every grouping display name opens the shared _All page.
			mGrid.ColumnLinkUrls = new Dictionary<string, string>();
			mGrid.ColumnLinkUrls.Add("销售数量", "UnitSaleReportDetail_Num.aspx");
			mGrid.ColumnLinkUrls.Add("销售均价", "UnitSaleReportDetail_Price.aspx");
			mGrid.ColumnLinkUrls.Add("销售金额", "UnitSaleReportDetail_Money.aspx");
			mGrid.ColumnLinkUrls.Add("日期", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("月份", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("会计单位", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("存货", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("客户", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("地区", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("客户分类", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("部门", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("销售人员", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("存货分类", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("存货品牌", "UnitSaleReportDetail_All.aspx");
			mGrid.ColumnLinkUrls.Add("产品线", "UnitSaleReportDetail_All.aspx");
			// Runs when a detail link is built. The keys "conditions" and "conditionFieldName"
			// must match those read by UnitSaleReportDetailBase.Conditions and ConditionFieldName.
			SetDetailLinkParam =
				obj =>
				{
					obj.SafeAdd("conditions", this.LastQueryConditions);
					obj.SafeAdd("conditionFieldName", this.mGroupBySelect.Value);
				};
		}

		protected override DQueryDom BuildQueryDom()
		{
			DQueryDom dquery = new DQueryDom(new JoinAlias(typeof(BO.UnitSaleReportCache)));
			dquery.Columns.Add(DQSelectColumn.Field(this.mGroupBySelect.Value));
			dquery.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
			// Average price is total money over total quantity, e.g. 1200 / 40 = 30. NullIfZero
			// turns a zero quantity total into null, so that group divides by null rather than by
			// zero.
			dquery.Columns.Add(
				DQSelectColumn.Create(
					DQExpression.Divide(
						DQExpression.Sum(DQExpression.Field("Money")),
						DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Num")))),
					"销售均价"));
			dquery.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
			// Only a placeholder: FilterData overwrites the AVG(Money) value in each row with a
			// percentage string.
			dquery.Columns.Add(DQSelectColumn.Avg("Money", "金额%"));
			dquery.Columns.Add(DQSelectColumn.Sum("NoTaxMoney", "不含税金额"));
			dquery.Columns.Add(DQSelectColumn.Sum("Cost", "销售成本"));
			dquery.Columns.Add(DQSelectColumn.Sum("Fee", "期间费用"));
			dquery.Columns.Add(DQSelectColumn.Sum("Profit", "价值贡献"));
			// The grouping expression must be the same field as the first select column, or the
			// plain field column would not be grouped.
			dquery.GroupBy.Expressions.Add(DQExpression.Field(this.mGroupBySelect.Value));
			dquery.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));
			//销售数量 销售金额 不含税金额 销售成本 期间费用 价值贡献
			SumColumns.Add("SUM(Num)");
			SumColumns.Add("SUM(Money)");
			SumColumns.Add("SUM(NoTaxMoney)");
			SumColumns.Add("SUM(Cost)");
			SumColumns.Add("SUM(Fee)");
			SumColumns.Add("SUM(Profit)");
			return dquery;
		}

		/// <summary>
		/// Sort keys arrive as result column names, such as "SUM(Num)", so each one is mapped back
		/// to its aggregate expression. The grouping field goes to the base, and any other key
		/// returns null.
		/// </summary>
		protected override IDQExpression GetSortFieldExpression(string sortField)
		{
			if (sortField == mGroupBySelect.Value)
			{
				return base.GetSortFieldExpression(sortField);
			}
			else if (sortField == "SUM(Num)")
			{
				return DQExpression.Sum(DQExpression.Field("Num"));
			}
			else if (sortField == "销售均价")
			{
				// Sorting by this column orders by the same Money/Num figure shown.
				return UnitSaleReport.ReturnOrderByOfAvgPrice();
			}
			else if (sortField == "SUM(Money)")
			{
				return DQExpression.Sum(DQExpression.Field("Money"));
			}
			else if (sortField == "AVG(Money)")
			{
				// The percentage column sorts by SUM(Money). Every row divides by the same total,
				// so for a positive total this gives the same order as the shown percentages.
				return DQExpression.Sum(DQExpression.Field("Money"));
			}
			else if (sortField == "SUM(NoTaxMoney)")
			{
				return DQExpression.Sum(DQExpression.Field("NoTaxMoney"));
			}
			else if (sortField == "SUM(Cost)")
			{
				return DQExpression.Sum(DQExpression.Field("Cost"));
			}
			else if (sortField == "SUM(Fee)")
			{
				return DQExpression.Sum(DQExpression.Field("Fee"));
			}
			else if (sortField == "SUM(Profit)")
			{
				return DQExpression.Sum(DQExpression.Field("Profit"));
			}
			return null;
		}

		/// <summary>
		/// Adding one day to endDate and using LessThan keeps every EntryTime on the end day,
		/// including times after midnight. The cast throws unless Where is a DQGroupCondition.
		/// </summary>
		protected override void AddDateCondition(DQueryDom dquery, DateTime beginDate, DateTime endDate)
		{
			((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.GreaterThanOrEqual("EntryTime", beginDate));
			((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.LessThan("EntryTime", endDate.AddDays(1)));
		}

		protected override short DmoTypeID
		{
			get
			{
				return DmoTypeIDAttribute.GetID(typeof(BO.UnitSaleReportCache));
			}
		}

		protected override void InitGroupBySelect()
		{
			this.mGroupBySelect.DataKind = "Report_销售利润报表汇总项";
			if (!this.IsPostBack)
			{
				mGroupBySelect.DataBind();
			}
			// AutoPostBack makes a change of grouping post the page back. The default grouping is
			// the day field shown as 日期, which InitControl also links to the _All page.
			mGroupBySelect.AutoPostBack = true;
			mGroupBySelect.Value = "DayOfEntryTime";
			mGroupBySelect.DisplayValue = "日期";
		}

		/// <summary>
		/// Each row's share is row SUM(Money) / total * 100, formatted to two decimals. For
		/// example, 500 of a 2000 total gives "25.00". A row with null money counts as 0. When the
		/// sum row is null or the total is 0, rows keep their AVG(Money) values.
		/// </summary>
		protected override void FilterData(PagedDFDataTable data)
		{
			var grid = data.Data;
			var sumMoney = (Money<金额>?)grid.SumRow["SUM(Money)"];
			decimal total = (sumMoney ?? (Money<金额>)0).Value;
			foreach (DFDataRow row in grid.Rows)
			{
				if (grid.SumRow["SUM(Money)"] != null && total != 0)
				{
					row["AVG(Money)"] = (((Money<金额>?)row["SUM(Money)"] ?? (Money<金额>)0) / total * 100).ToString("f2");
				}
			}
		}

		#region 共用代码

		/// <summary>
		/// Shared by the detail pages, so they show the same average-price column under the same
		/// 销售均价 name as the top report.
		/// </summary>
		public static void AddAvgPriceColumn(Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom dom)
		{
			dom.Columns.Add
			(
				DQSelectColumn.Create
				(
				DQExpression.Divide
					(
					DQExpression.Sum(DQExpression.Field("Money")),
					DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Num")))),
					"销售均价"
				)
			);
		}

		/// <summary>
		/// Must stay identical to the expression in AddAvgPriceColumn, so sorting by 销售均价 orders by
		/// exactly the figure shown.
		/// </summary>
		public static IDQExpression ReturnOrderByOfAvgPrice()
		{
			return DQExpression.Divide
					(
						DQExpression.Sum(DQExpression.Field("Money")),
						DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Num")))
					);
		}

		#endregion
	}

	public abstract class UnitSaleReportDetailBase : SimpleReportDetailBase
	{
		protected override void InitForm(HtmlForm form)
		{
			// Each button stores the new grouping field and rebinds the grid, so the next query
			// groups by customer or goods.
			AddChild(form, new TSButton("以客户显示", (d, e) =>
			{
				ShowFieldName = "Buyer_Name";
				mGrid.DataBind();
			}));
			AddChild(form, new TSButton("以存货显示", (d, e) =>
			{
				ShowFieldName = "Goods_Name";
				mGrid.DataBind();
			}));
			base.InitForm(form);
		}

		protected override void OnLoad(EventArgs e)
		{
			// On first load, the page defaults to customers. If the incoming filter is already on
			// Buyer_Name, grouping by that field again under an equality filter would give a
			// single row, so it shows goods instead.
			if (!this.IsPostBack)
			{
				this.ShowFieldName = "Buyer_Name";
				if (this.ConditionFieldName == "Buyer_Name")
					this.ShowFieldName = "Goods_Name";
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// Read from the link parameters written by the parent page. It is virtual so the layer
		/// bases can read their suffixed keys instead.
		/// </summary>
		protected virtual string ConditionFieldName
		{
			get
			{
				return (string)LinkParam["conditionFieldName"];
			}
		}

		/// <summary>
		/// Kept in ViewState so the toggle-button choice survives postbacks. It is null until
		/// OnLoad or a button sets it.
		/// </summary>
		protected string ShowFieldName
		{
			get
			{
				return (string)ViewState["ShowFieldName"];
			}
			set
			{
				ViewState["ShowFieldName"] = value;
			}
		}

		protected virtual IList<IDQExpression> Conditions
		{
			get
			{
				return (IList<IDQExpression>)LinkParam["conditions"];
			}
		}
	}

	/// <summary>
	/// Reads the "Layer2" keys written by UnitSaleReportDetail_All's SetDetailLinkParam.
	/// </summary>
	public abstract class UnitSaleReportDetailLayer2Base : UnitSaleReportDetailBase
	{
		protected override string ConditionFieldName
		{
			get
			{
				return (string)LinkParam["conditionFieldNameLayer2"];
			}
		}

		protected override IList<IDQExpression> Conditions
		{
			get
			{
				return (IList<IDQExpression>)LinkParam["conditionsLayer2"];
			}
		}
	}

	/// <summary>
	/// Reads the "Layer3" keys written by the two layer-two pages.
	/// </summary>
	public abstract class UnitSaleReportDetailLayer3Base : UnitSaleReportDetailBase
	{
		protected override string ConditionFieldName
		{
			get
			{
				return (string)LinkParam["conditionFieldNameLayer3"];
			}
		}

		protected override IList<IDQExpression> Conditions
		{
			get
			{
				return (IList<IDQExpression>)LinkParam["conditionsLayer3"];
			}
		}
	}

	/// <summary>
	/// Opened from the grouping columns of the top report. Its 存货 and 客户 columns lead to the two
	/// layer-two pages.
	/// </summary>
	public class UnitSaleReportDetail_All : UnitSaleReportDetailBase
	{
		protected override void InitForm(HtmlForm form)
		{
			base.InitForm(form);
			mGrid.ColumnLinkUrls = new Dictionary<string, string>();
			mGrid.ColumnLinkUrls.Add("存货", "UnitSaleReportDetail_All_Buyer.aspx");
			mGrid.ColumnLinkUrls.Add("客户", "UnitSaleReportDetail_All_Goods.aspx");
			// Passes on this page's last query conditions and current display field under the
			// Layer2 keys.
			SetDetailLinkParam =
				obj =>
				{
					obj.SafeAdd("conditionsLayer2", this.LastQueryConditions);
					obj.SafeAdd("conditionFieldNameLayer2", this.ShowFieldName);
				};
		}

		/// <summary>
		/// Inherited conditions are copied into Where first, then ConditionFieldName =
		/// ConditionFieldValue is added. For example, after clicking a row of the day-grouped top
		/// report, the page keeps the top report's filters, adds DayOfEntryTime equal to that row's
		/// value and groups by Buyer_Name.
		/// </summary>
		protected override DQueryDom BuildQueryDom()
		{
			DQueryDom dquery = new DQueryDom(new JoinAlias(typeof(BO.UnitSaleReportCache)));
			dquery.Columns.Add(DQSelectColumn.Field(ShowFieldName));
			dquery.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
			UnitSaleReport.AddAvgPriceColumn(dquery);
			dquery.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
			dquery.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
			dquery.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));
			foreach (var con in this.Conditions)
			{
				((DQGroupCondition)dquery.Where).Conditions.Add(con);
			}
			((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.EQ(this.ConditionFieldName, ConditionFieldValue));
			SumColumns.Add("SUM(Num)");
			SumColumns.Add("SUM(Money)");
			return dquery;
		}

		/// <summary>
		/// Only the display field and the three shown measures are sortable here; any other key
		/// returns null.
		/// </summary>
		protected override IDQExpression GetSortFieldExpression(string sortField)
		{
			if (sortField == this.ShowFieldName)
			{
				return base.GetSortFieldExpression(sortField);
			}
			else if (sortField == "销售均价")
			{
				return UnitSaleReport.ReturnOrderByOfAvgPrice();
			}
			else if (sortField == "SUM(Num)")
			{
				return DQExpression.Sum(DQExpression.Field("Num"));
			}
			else if (sortField == "SUM(Money)")
			{
				return DQExpression.Sum(DQExpression.Field("Money"));
			}
			return null;
		}
	}

	/// <summary>
	/// Same query shape as the _All page, but its inputs come from the Layer2 keys and it forwards
	/// its conditions under the Layer3 keys.
	/// </summary>
	public class UnitSaleReportDetail_All_Buyer : UnitSaleReportDetailLayer2Base
	{
		protected override void InitForm(HtmlForm form)
		{
			base.InitForm(form);
			mGrid.ColumnLinkUrls = new Dictionary<string, string>();
			mGrid.ColumnLinkUrls.Add("存货", "UnitSaleReportDetail_All_Buyer_Date.aspx");
			mGrid.ColumnLinkUrls.Add("客户", "UnitSaleReportDetail_All_Goods_Date.aspx");
			SetDetailLinkParam =
				obj =>
				{
					obj.SafeAdd("conditionsLayer3", this.LastQueryConditions);
					obj.SafeAdd("conditionFieldNameLayer3", this.ShowFieldName);
				};
		}

		protected override DQueryDom BuildQueryDom()
		{
			DQueryDom dquery = new DQueryDom(new JoinAlias(typeof(BO.UnitSaleReportCache)));
			dquery.Columns.Add(DQSelectColumn.Field(ShowFieldName));
			dquery.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
			UnitSaleReport.AddAvgPriceColumn(dquery);
			dquery.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
			dquery.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
			dquery.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));
			foreach (var con in this.Conditions)
			{
				((DQGroupCondition)dquery.Where).Conditions.Add(con);
			}
			((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.EQ(this.ConditionFieldName, ConditionFieldValue));
			SumColumns.Add("SUM(Num)");
			SumColumns.Add("SUM(Money)");
			return dquery;
		}

		protected override IDQExpression GetSortFieldExpression(string sortField)
		{
			if (sortField == this.ShowFieldName)
			{
				return base.GetSortFieldExpression(sortField);
			}
			else if (sortField == "销售均价")
			{
				return UnitSaleReport.ReturnOrderByOfAvgPrice();
			}
			else if (sortField == "SUM(Num)")
			{
				return DQExpression.Sum(DQExpression.Field("Num"));
			}
			else if (sortField == "SUM(Money)")
			{
				return DQExpression.Sum(DQExpression.Field("Money"));
			}
			return null;
		}
	}

	/// <summary>
	/// Adds DayOfEntryTime to both the select and the grouping, so each row is one display value on
	/// one day. It sets no column links of its own.
	/// </summary>
	class UnitSaleReportDetail_All_Buyer_Date : UnitSaleReportDetailLayer3Base
	{
		protected override DQueryDom BuildQueryDom()
		{
			DQueryDom dquery = new DQueryDom(new JoinAlias(typeof(BO.UnitSaleReportCache)));
			dquery.Columns.Add(DQSelectColumn.Field(ShowFieldName));
			dquery.Columns.Add(DQSelectColumn.Field("DayOfEntryTime"));
			dquery.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
			UnitSaleReport.AddAvgPriceColumn(dquery);
			dquery.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
			dquery.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
			dquery.GroupBy.Expressions.Add(DQExpression.Field("DayOfEntryTime"));
			dquery.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));
			foreach (var con in this.Conditions)
			{
				((DQGroupCondition)dquery.Where).Conditions.Add(con);
			}
			((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.EQ(this.ConditionFieldName, ConditionFieldValue));
			SumColumns.Add("SUM(Num)");
			SumColumns.Add("SUM(Money)");
			return dquery;
		}

		protected override IDQExpression GetSortFieldExpression(string sortField)
		{
			if (sortField == this.ShowFieldName)
			{
				return base.GetSortFieldExpression(sortField);
			}
			else if (sortField == "DayOfEntryTime")
			{
				// The day column is a plain grouped field, so it gets the same base handling as
				// the display field.
				return base.GetSortFieldExpression("DayOfEntryTime");
			}
			else if (sortField == "销售均价")
			{
				return UnitSaleReport.ReturnOrderByOfAvgPrice();
			}
			else if (sortField == "SUM(Num)")
			{
				return DQExpression.Sum(DQExpression.Field("Num"));
			}
			else if (sortField == "SUM(Money)")
			{
				return DQExpression.Sum(DQExpression.Field("Money"));
			}
			return null;
		}
	}

	/// <summary>
	/// Builds the same query as UnitSaleReportDetail_All_Buyer and links to the same two date
	/// pages; only the class it is reached through differs.
	/// </summary>
	public class UnitSaleReportDetail_All_Goods : UnitSaleReportDetailLayer2Base
	{
		protected override void InitForm(HtmlForm form)
		{
			base.InitForm(form);
			mGrid.ColumnLinkUrls = new Dictionary<string, string>();
			mGrid.ColumnLinkUrls.Add("存货", "UnitSaleReportDetail_All_Buyer_Date.aspx");
			mGrid.ColumnLinkUrls.Add("客户", "UnitSaleReportDetail_All_Goods_Date.aspx");
			SetDetailLinkParam =
				obj =>
				{
					obj.SafeAdd("conditionsLayer3", this.LastQueryConditions);
					obj.SafeAdd("conditionFieldNameLayer3", this.ShowFieldName);
				};
		}

		protected override DQueryDom BuildQueryDom()
		{
			DQueryDom dquery = new DQueryDom(new JoinAlias(typeof(BO.UnitSaleReportCache)));
			dquery.Columns.Add(DQSelectColumn.Field(ShowFieldName));
			dquery.Columns.Add(DQSelectColumn.Sum("Num", "销售数量"));
			UnitSaleReport.AddAvgPriceColumn(dquery);
			dquery.Columns.Add(DQSelectColumn.Sum("Money", "销售金额"));
			dquery.GroupBy.Expressions.Add(DQExpression.Field(ShowFieldName));
			dquery.OrderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.Sum(DQExpression.Field("Num")), true));
			foreach (var con in this.Conditions)
			{
				((DQGroupCondition)dquery.Where).Conditions.Add(con);
			}
			((DQGroupCondition)dquery.Where).Conditions.Add(DQCondition.EQ(this.ConditionFieldName, ConditionFieldValue));
			SumColumns.Add("SUM(Num)");
			SumColumns.Add("SUM(Money)");
			return dquery;
		}

		/// <summary>
		/// Same mapping as the other layer-two page; keys outside these four return null.
		/// </summary>
		protected override IDQExpression GetSortFieldExpression(string sortField)
		{
			if (sortField == this.ShowFieldName)
			{
				return base.GetSortFieldExpression(sortField);
			}
			else if (sortField == "销售均价")
			{
				return UnitSaleReport.ReturnOrderByOfAvgPrice();
			}
			else if (sortField == "SUM(Num)")
			{
				return DQExpression.Sum(DQExpression.Field("Num"));
			}
			else if (sortField == "SUM(Money)")
			{
				return DQExpression.Sum(DQExpression.Field("Money"));
			}
			return null;
		}
	}
}
