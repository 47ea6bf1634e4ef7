/*
 * Builds a stock ledger report for one goods item at a time, showing dated increases, decreases
 * and balances in main and secondary units, filtered by date, store, cargo space, class, brand,
 * series, goods and batch. AddQueryControls registers the filters. GetQueryDom turns them into a
 * query for the current goods item and computes the opening balances. DataFilter adds those
 * opening balances to grid and export rows. The current item is goods_ID, kept in ViewState: a
 * 1-based position in the selected goods list, or the goods ID itself when nothing is selected.
 * The prior and next buttons move it and rebind the grid.
 */
using System;
using System.Data;

using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;

using FendaVan.Sale.BO;

using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BO.Views;

using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;

using Forks.Utils;

namespace FendaVan.Web.Pages.Reports
{
	public partial class StoreAccountReport : ReportPageAuthorized<StoreFlow_View>
	{
		/// <summary>
		/// Header labels for the current goods item; they are created in AddQueryDateRange and
		/// filled by GetGoodsNameAndType.
		/// </summary>
		System.Web.UI.WebControls.Label labelGoodsName;
		System.Web.UI.WebControls.Label labelGoodsCode;


		/// <summary>
		/// Shows the queried date range; GetQueryDom sets its text.
		/// </summary>
		System.Web.UI.WebControls.Label labelBillDate;
		
		System.Web.UI.WebControls.Label labelType;

		#region 选择条件
		/// <summary>
		/// Kept so GetQueryDom can read the goods selection and the tree display values after the
		/// controls are built.
		/// </summary>
		private DFChoiceBox _goodsSelect;
		private DFChoiceBox _goodsClassSelect;
		private DFChoiceBox _catalog33Select;
		private DFChoiceBox _catalog34Select;
		#endregion
		protected override string Caption
		{
			get {
				return "库存台帐"; 
			}
		}
		protected override string RoleName
		{
			get
			{
				// The required role is this prefix plus the caption, so changing Caption also
				// changes the role a user needs.
				return "储运报表." + Caption;
			}
		}
		/// <summary>
		/// 报表添加导出按钮
		/// </summary>
		/// <param name="form"></param>
		protected override void InitForm(HtmlForm form)
		{
			 //添加导出和筛选   
			EnableExcelExport = true;		//可以导出			 
			// Export runs through the same DataFilter as the grid, so exported balances also
			// include the opening balance.
			FiltExportData = DataFilter; //导出数据筛选     
			base.InitForm(form);
		}

		protected override void CreateGridColumns(DFBrowseGrid grid)
		{
			// Columns are generated from the query result, so headers that carry the per-query
			// opening balance show up without fixed column definitions.
			grid.Columns.Add(new DFBrowseGridAutoColumn());
		}
	   
		 /// <summary>
		 /// Goods IDs parsed from the goods selection, kept in ViewState so the prior/next buttons
		 /// can step through them on later postbacks; the getter creates an empty list on first
		 /// access.
		 /// </summary>
		 public   List<long> list
        {
            get
            {
                if (ViewState["list"] == null)
                {
                    ViewState["list"] = new List<long>();
                }

                return (List<long>)ViewState["list"];
            }
            set
            {
                ViewState["list"] = value;

            }
        }

		protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
		{
			TableLayoutPanel tbl = new TableLayoutPanel(2, 9);

			HLayoutPanel panel = new HLayoutPanel();
			TableLayoutPanel itbl = new TableLayoutPanel(1, 1);
			itbl.Add(0, 1, 0, 1, panel);
			vPanel.Add(tbl);
			vPanel.Add(itbl);

			//日期控件
			int vIndex = 0;
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["BillTime"], 3));
			// The inner assignment passes vIndex + 1 as the end row and advances vIndex in the
			// same call, so each label and its control share a row and the next pair lands one row
			// lower: dates span rows 0–1, stores 1–2, and so on.
			tbl.Add(1, 2, vIndex, vIndex = vIndex + 1, QueryCreator.TimeRange(mDFInfo.Fields["BillTime"], mQueryContainer, "MinDate", "MaxDate"
				, DateTime.Now.Date
				));
			//仓库
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["Store_ID"], 4));

			// Store values are parsed to long, while the cargo space link below keeps the raw
			// strings.
			tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
				mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库全部"), s => long.Parse(s)), "Store_ID"));

			//货位
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["CargoSpace"], 4));

			tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
				mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"], "Sale_货位"), s => s), "CargoSpace"));									


			//存货分类
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4));

			// Single choice box; its display value is read again in GetQueryDom to build the class
			// field name.
			_goodsClassSelect=tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
				mQueryContainer.Add
				(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部")
				, "GoodsClass_ID"));


			//存货品牌
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4));
			_catalog33Select = tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
				mQueryContainer.Add(
					QueryCreator
						.DFChoiceBox(
							mDFInfo.Fields["Catalog33_ID"],
							"树形分类"
							, 树形分类类型_Sale.存货品牌.Name
						)
					,
					"Catalog33_ID"));
			_catalog33Select.EnableInputArgument = true;
			//存货系列
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4));
			_catalog34Select = tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
					mQueryContainer.Add(
						QueryCreator
							.DFChoiceBox(
								mDFInfo.Fields["Catalog34_ID"],
								"树形分类"
								, 树形分类类型_Sale.产品线.Name
						)
					,
					"Catalog34_ID"));
			_catalog34Select.EnableInputArgument = true;
			//存货
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], 4));

			// Cast so the box can be kept in _goodsSelect; its Value is a '|'-separated list of
			// IDs that GetQueryDom parses.
			_goodsSelect = tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
				(DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
				QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部")
				, s => long.Parse(s)), "Goods_ID"));

			//批号
			tbl.Add(0, 1, vIndex, vIndex + 1, new DFLabel(mDFInfo.Fields["BatchNo_ID"], 4));

			tbl.Add(1, 2, vIndex, vIndex = vIndex + 1,
				mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"));	
			

			// The tree QBE filters on Goods fields, so AddAlias inner-joins Goods where the root
			// source's Goods_ID equals Goods.ID; rows without a matching goods row drop out.
			JoinAlias goods = new JoinAlias(typeof(Goods));
			mQueryContainer.Add(
				panel.Add(
				new EntityTreeQbe(
					DmoTypeIDAttribute.GetID(typeof(Goods)),
					goods,
					"添加存货分类条件")
				{
					AddAlias = (d) =>
					{
						d.From.AddJoin(
							JoinType.InnerJoin,
							new DQDmoSource(goods),
							DQCondition.EQ(
							   d.From.RootSource.Alias,
							   "Goods_ID",
							   goods,
							   "ID"
							   )
						  );
					}
				}), "$tree"
			  );

		}

		protected override DQueryDom GetQueryDom()
		{

			// These field names are put into the parameters before base.GetQueryDom is called;
			// each is a fixed prefix plus what TreeBaseInfo.GetQueryField returns for the chosen
			// display value.
			mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(_goodsClassSelect.DisplayValue);
			mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(_catalog33Select.DisplayValue);
			mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(_catalog34Select.DisplayValue);
			
			//标题
			object minDate = mQueryContainer.GetInput("MinDate");
			object maxDate = mQueryContainer.GetInput("MaxDate");
			// An open end of the range shows a placeholder in the header instead of a date.
			if (minDate == null)
			{
				minDate = "期初";
			}
			if (maxDate == null)
			{
				maxDate = "期末";
			}
			labelBillDate.Text = minDate.ToString() + "--" + maxDate.ToString();

	

			DQueryDom dom;
			IDQSelectColumn c = null;
			// The goods list is rebuilt from the current selection on every call, so the check
			// below finds it empty and reparses.
			list.Clear();
			dom = base.GetQueryDom();

			//排序
			dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("BillTime"));
			dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("Sort"));

			// Adds the organization authorization filter on Store_Organization_ID before the
			// columns are added.
			dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Store_Organization_ID");

			dom.Columns.Add(DQSelectColumn.Field("BillTime"));
			dom.Columns.Add(DQSelectColumn.Field("CargoSpace"));
			dom.Columns.Add(DQSelectColumn.Field("BatchNo_Name"));
			dom.Columns.Add(DQSelectColumn.Field("Summary"));
			c = DQSelectColumn.Field("SecondaryUnit1Increase", "增加|辅单位");
			dom.Columns.Add(c);
			// Index recorded so the sum row totals this column; DataFilter later reads these
			// increase and decrease totals by their position from the end.
			SumColumnsIndex.Add(dom.Columns.IndexOf(c)); //统计索引         
			c = DQSelectColumn.Field("MainUnitIncrease", "增加|主单位");
			dom.Columns.Add(c);
			SumColumnsIndex.Add(dom.Columns.IndexOf(c)); 
			c = DQSelectColumn.Field("SecondaryUnit1Reduce", "减少|辅单位");
			dom.Columns.Add(c);
			SumColumnsIndex.Add(dom.Columns.IndexOf(c));
			c = DQSelectColumn.Field("MainUnitReduce", "减少|主单位");
			dom.Columns.Add(c);
			SumColumnsIndex.Add(dom.Columns.IndexOf(c));

			// A value such as "12|15|" gives [12, 15]; empty pieces are skipped.
			if (list.Count == 0 && _goodsSelect.Value.Length != 0)
			{

				string[] arr = _goodsSelect.Value.Split('|');
				foreach (string a in arr)
				{
					if (!string.IsNullOrEmpty(a))
					{
						list.Add(long.Parse(a));
					}
				}
			}
			// With goods picked, goods_ID is a 1-based position in list: for [12, 15] and goods_ID
			// 2 the filter is Goods_ID = 15, and a position past the end falls back to the first
			// item. With no selection, goods_ID is used as the goods ID itself.
			if (list.Count != 0 && goods_ID == 1)
			{
				dom.Where.Conditions.Add(DQCondition.EQ("Goods_ID", list[0]));
				GetGoodsNameAndType(list[0]);

			}
			else if (list.Count != 0 && goods_ID != 1)
			{
				if (goods_ID - 1 < list.Count)
				{
					dom.Where.Conditions.Add(DQCondition.EQ("Goods_ID", list[goods_ID - 1]));
					GetGoodsNameAndType(list[goods_ID - 1]);
				}
				else
				{
					 dom.Where.Conditions.Add(DQCondition.EQ("Goods_ID", list[0]));
					GetGoodsNameAndType(list[0]);
				}
			}
			else if (list.Count == 0)
			{
				dom.Where.Conditions.Add(DQCondition.EQ("Goods_ID", goods_ID));

				GetGoodsNameAndType(goods_ID);
			}
			//期初
			InitialBalanceSecondaryUnit1 = GetInitialBalance(dom, "SecondaryUnit1Balance");
			// The opening balance is part of the header text, which is why the grid columns are
			// cleared and rebuilt below.
			c = DQSelectColumn.SumUp("SecondaryUnit1Balance", "余额|辅单位期初:" + InitialBalanceSecondaryUnit1);
			dom.Columns.Add(c);
			SumColumnsIndex.Add(dom.Columns.IndexOf(c));

			InitialBalanceMainUnit = GetInitialBalance(dom, "MainUnitBalance");
			c = DQSelectColumn.SumUp("MainUnitBalance", "余额|主单位期初:" + InitialBalanceMainUnit);
			dom.Columns.Add(c);
			SumColumnsIndex.Add(dom.Columns.IndexOf(c));
			mResultGrid.Columns.Clear();
			CreateGridColumns(mResultGrid);
			return dom;

		}

		/// <summary>
		/// 求出期初余额
		/// </summary>
		private Money<decimal> GetInitialBalance(DQueryDom dom, string fields)
		{

			object minDate = mQueryContainer.GetInput("MinDate");
			// Without a start date the cut-off is noon on 1900-01-01, so only rows dated before
			// then are summed.
			object date = minDate ?? new DateTime(1900, 1, 1, 12, 0, 0);
			// A new query on the same source with no columns; it copies the report's conditions so
			// the opening balance sees the same store, goods and other filters.
			DQueryDom dom2 =
				new DQueryDom(dom.From, null);

			foreach (IDQExpression condition in dom.Where.Conditions)
			{
				dom2.Where.Conditions.Add(condition);
			}
			dom2.Columns.Add(DQSelectColumn.Sum(fields, null));
			dom2.Where.Conditions.Add(
				DQExpression.LessThan(DQExpression.Field("BillTime"),
					DQExpression.Value(date)));

			// With a start date, the condition at index 0 of the report's list is removed from the
			// copy, leaving BillTime < start plus the remaining filters.
			if (minDate != null)
			{
				foreach (IDQExpression condition in dom.Where.Conditions)
				{
					if (dom.Where.Conditions.IndexOf(condition) == 0)
					{
						dom2.Where.Conditions.Remove(condition);
						break;
					}
				}
			}
			Money<decimal> total = 0;
			using (IDmoSession session = Dmo.NewSession())
			{
				// A null sum, when no row matches, leaves the total at 0.
				Money<decimal>? tb1 = (Money<decimal>?)session.ExecuteScalar(dom2);
				total = tb1 == null ? total : tb1.GetValueOrDefault();
			}
			return total;
		}

		/// <summary>
		/// 期初余额
		/// </summary>
		private Money<decimal> InitialBalanceMainUnit
		{
			get
			{
				// Returns 0 until GetQueryDom stores a value.
				object obj = ViewState["InitialBalanceMainUnit"];
				if (obj != null)
				{
					return (Money<decimal>)obj;
				}
				return (Money<decimal>)0;
			}
			set { ViewState["InitialBalanceMainUnit"] = value; }
		}

		/// <summary>
		/// Secondary-unit counterpart of InitialBalanceMainUnit, with the same 0 default.
		/// </summary>
		private Money<decimal> InitialBalanceSecondaryUnit1
		{
			get
			{
				object obj = ViewState["InitialBalanceSecondaryUnit1"];
				if (obj != null)
				{
					return (Money<decimal>)obj;
				}
				return (Money<decimal>)0;
			}
			set { ViewState["InitialBalanceSecondaryUnit1"] = value; }
		}

		protected override void CreateQueryResult(FendaVan.WebControls2.VLayoutPanel vPanel)
		{
			base.CreateQueryResult(vPanel);
			// Grid binding uses the same filter as export.
			mResultGrid.DataFilter = DataFilter;
		}
		/// <summary>
		/// 列表及导出数据的余额加上期初余额。
		/// </summary>
		private Action<DFDataTable> DataFilter
		{
			get
			{
				return (tbl) =>
				{
					// Relies on the last six table columns being, in order, secondary and main
					// increase, secondary and main decrease, then secondary and main balance, as
					// GetQueryDom adds them; a is the main-unit balance.
					int a = tbl.Columns.Count - 1;
					for (int i = 0; i < tbl.Rows.Count; i++)
					{
						DFDataRow row = tbl.Rows[i];
						// Each row's balance becomes the opening balance plus that row's value: an
						// opening balance of 10 and a row value of 4 show 14.
						row[a] = InitialBalanceMainUnit + (Money<decimal>)row[a];
						row[a - 1] = InitialBalanceSecondaryUnit1 + (Money<decimal>)row[a - 1];

					}
					// The sum row balance is the opening balance plus the total increase minus the
					// total decrease, with a missing total read as 0: 10 + 5 − 3 = 12.
					tbl.SumRow[a] =
						InitialBalanceMainUnit + (tbl.SumRow[a - 4] == null ? 0 : (Money<decimal>)tbl.SumRow[a - 4])
						  - (tbl.SumRow[a - 2] == null ? 0 : (Money<decimal>)tbl.SumRow[a - 2]);
					tbl.SumRow[a - 1] =
						 InitialBalanceSecondaryUnit1 + (tbl.SumRow[a - 5] == null ? 0 : (Money<decimal>)tbl.SumRow[a - 5])
						   - (tbl.SumRow[a - 3] == null ? 0 : (Money<decimal>)tbl.SumRow[a - 3]);

				};
			}

		}


		protected override void AddQueryDateRange(VLayoutPanel vbox)
		{
			HLayoutPanel panel = new HLayoutPanel();
			// Starts disabled because the position begins at 1.
			TSButton priorButton = new TSButton();
			priorButton.Enabled = false;
			priorButton.Text = "上一帐本";
			TSButton nextButton = new TSButton();
			nextButton.Text = "下一帐本";
			panel.Add(priorButton);
			panel.Add(nextButton);
			// Captured by both handlers and refreshed on each click from the list size or from the
			// number of goods rows.
			long count = 0;
			goods_ID = 1;//默认第一个存货

			priorButton.Click += (sender, e) =>
			{
			    // Moves back one position and rebinds only if the new position still indexes the
			    // list; SetButtonEnable then updates both buttons.
			    if (list.Count!=0)
			       {
                       count =list.Count;            
                       goods_ID-=1;
                       if (goods_ID>0&&goods_ID - 1 < list.Count)
                       {
                           mResultGridDatabing(list[goods_ID-1]);
                       }
                       SetButtonEnable(priorButton, nextButton, goods_ID, 1, count);
			       }
			       else
			       {count = GetGoodsCount();                 
                       goods_ID-=1;
                       if (goods_ID>=1)
                       {
                           mResultGridDatabing(goods_ID);
                       }
                       SetButtonEnable(priorButton, nextButton, goods_ID, 1, count);
			       }

			    
			};
			nextButton.Click += (sender, e) =>
			{
            // A single selected item has nowhere to move, so both buttons are disabled.
            if (list.Count==1)
            {
                priorButton.Enabled = false;
                nextButton.Enabled = false;
                return;
            }
			    if (list.Count!=0)
			    {
                    count = list.Count;                                  
                    goods_ID+=1;
                    // Past the last position nothing is rebound, but SetButtonEnable still runs.
                    if (goods_ID<=count)
                    {
                        mResultGridDatabing(list[goods_ID-1]);
                    }

                    SetButtonEnable(priorButton, nextButton, goods_ID, 1, count);
			    }
			    else
			    {count = GetGoodsCount();                 
                    goods_ID+=1;
                    if (goods_ID<=count)
                    {
                        mResultGridDatabing(goods_ID);
                    }
                    
                    SetButtonEnable(priorButton, nextButton, goods_ID, 1, count);
			    }
			};

			vbox.Add(panel, new VLayoutOption(HorizontalAlign.Right));
			// GetQueryDom and GetGoodsNameAndType write to these labels, so they have to exist
			// before a query is built.
			labelBillDate = new System.Web.UI.WebControls.Label();
			labelGoodsName = new System.Web.UI.WebControls.Label();
			labelGoodsCode = new System.Web.UI.WebControls.Label();
			labelType = new System.Web.UI.WebControls.Label();
			
			HLayoutPanel panel1 = new HLayoutPanel();
			panel1.Add(new LiteralControl("存货:"));
			panel1.Add(labelGoodsName);
			panel1.Add(new LiteralControl("编号:"));
			panel1.Add(labelGoodsCode);
			panel1.Add(new LiteralControl("规格:"));
			panel1.Add(labelType);
			panel1.Add(new LiteralControl("日期:"));
			panel1.Add(labelBillDate);
			vbox.Add(panel1, new VLayoutOption(HorizontalAlign.Left));

		}

		/// <summary>
		/// With n = 1 and count = 3, position 2 enables both buttons, position 1 disables only
		/// prior, and position 3 disables only next. When no case matches, such as position 1 with
		/// count 1, the buttons keep their current state.
		/// </summary>
		private void SetButtonEnable(TSButton priorButton, TSButton nextButton, long goods_ID,int n,long count)
		{
			if (goods_ID > n && goods_ID < count)
			{
				priorButton.Enabled = true;
				nextButton.Enabled = true;
			}
			if (goods_ID <= n && goods_ID < count)
			{
				priorButton.Enabled = false;
				nextButton.Enabled = true;
			}
			if (goods_ID >= count && goods_ID > n)
			{
				priorButton.Enabled = true;
				nextButton.Enabled = false;
			}
		}

		/// <summary>
		/// GetQueryDom already filters on the goods chosen by goods_ID; the extra equality uses the
		/// ID the handlers passed, which matches when both come from the same position.
		/// </summary>
		private void mResultGridDatabing(long goods_ID)
		{
			GetGoodsNameAndType(goods_ID);
			DQueryDom dom = GetQueryDom();
			dom.Where.Conditions.Add(DQCondition.EQ("Goods_ID", goods_ID));
			mResultGrid.Query = dom;
			mResultGrid.DataBind();

		}

		/// <summary>
		/// Fills the header labels from the Goods row with this ID; if several rows are read the
		/// last wins, and if none is found the labels keep their previous text.
		/// </summary>
		private void GetGoodsNameAndType(long goods_ID)
		{
			DQueryDom dom = new DQueryDom(new JoinAlias(typeof(Goods)));
			dom.Columns.Add(DQSelectColumn.Field("Name"));
			dom.Columns.Add(DQSelectColumn.Field("Type"));
			dom.Columns.Add(DQSelectColumn.Field("Code"));
			dom.Where.Conditions.Add(DQCondition.EQ("ID", goods_ID));
			using (TransactionContext ct = new TransactionContext())
			{
				using (IDQDataReader dr = ct.Session.ExecuteReader(dom))
				{
					while (dr.Read())
					{

						labelGoodsName.Text = dr[0].ToString();
						labelType.Text = Convert.ToString(dr[1]);
						labelGoodsCode.Text = dr[2].ToString();

					}
				}
			}
		}

		/// <summary>
		/// Counts every Goods row, ignoring the query controls' filters.
		/// </summary>
		private long GetGoodsCount()
		{
			long tb1 = 0;
			DQueryDom dom = new DQueryDom(new JoinAlias(typeof(Goods)));
			dom.Columns.Add(DQSelectColumn.Count(null));
			using (TransactionContext ct = new TransactionContext()) {
				tb1 = Convert.ToInt64(ct.Session.ExecuteScalar(dom));
			}
			return tb1;
		}


		/// <summary>
		/// The current 1-based ledger position or, with no goods selected, the goods ID;
		/// AddQueryDateRange sets it to 1.
		/// </summary>
		public int goods_ID
		{
			get
			{
				return (int)ViewState["goods_ID"];
			}
			set
			{
				ViewState["goods_ID"] = value;
			}

		}
		
	}
}
