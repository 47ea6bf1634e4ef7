/*
 * Builds a transfer-out analysis report over TransferOut_View that can be exported to Excel.
 * AddQueryControls places the filters in a two-column table: a required out-store, transfer and
 * apply date ranges, bill state and display options. GetQueryDom first runs a distinct side query
 * on the same filters to find which in-stores received goods. It then rebuilds the main query
 * grouped by goods, with a main-quantity and a secondary-quantity column for the chosen out-store
 * and for each in-store. It also records which column indices are sums, and rebuilds the grid's
 * columns and merge/paging settings. The store and ShowTypeList fields are shared between the two
 * methods, so AddQueryControls must run first.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using FendaVan.WebControls2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using QUASALIA.GalvaLor.BO.Views;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Reports;
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.Web.Pages.Reports.TransferOutAnalyse_
{
    /// <summary>
    /// TransferOutAnalyse 的摘要说明。
    /// </summary>
    class TransferOutAnalyse : ReportPageAuthorized<TransferOut_View>
    {
        protected override string Caption
        {
            get { return "调拨出库分析"; }
        }

        private System.Web.UI.WebControls.CheckBoxList ShowTypeList;

        protected override string RoleName
        {
            get { return "宝迪报表." + this.Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column lets the grid take its columns from the query result, which
            // changes with the set of in-stores.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        private DFChoiceBox store;
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel tbl = new TableLayoutPanel(2, 6);
            vPanel.Add(tbl);
            int defaultWidth = 4;
            // i is the current row. In each control call, i is read as the start row before i = i
            // + 1 runs as the end argument. With i = 0, both the label and the control span rows 0
            // to 1, and i then becomes 1.
            int i = 0;
            //仓库                
            tbl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["OutStore_ID"], defaultWidth));
            // The out-store box is single-select and kept in a field, because GetQueryDom reads
            // its value and display text.
            this.store = tbl.Add(1, 2, i, i = i + 1,
              this.mQueryContainer
              .Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["OutStore_ID"], "授权仓库全部")
              , "OutStore_ID"));

            tbl.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["TransferDate"], defaultWidth));
            tbl.Add(1, 2, i, i = i + 1,
              QueryCreator.DateRange(this.mDFInfo.Fields["TransferDate"], this.mQueryContainer, "MinTransferDate", "MaxTransferDate"));

            
            //申请日期
            tbl.Add(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["ApplyDate"], defaultWidth));
            tbl.Add(1, 2, i, i = i + 1,
              QueryCreator.DateRange(this.mDFInfo.Fields["ApplyDate"], this.mQueryContainer, "MinApplyDate", "MaxApplyDate"));

            //单据状态
            DFNamedValueInput<单据状态> ct = this.mQueryContainer
              .Add(QueryCreator.一般单据状态可多选(this.mDFInfo.Fields["BillState"],true,false), "BillState");

            // The bill-state input starts with the value SaleUtil.SetBillState derives from it.
            ct.Value = SaleUtil.SetBillState(ct);
            tbl.Add(0, 1, i, i + 1, new DFLabel(this.mDFInfo.Fields["BillState"], defaultWidth));
            tbl.Add(1, 2, i, i = i + 1, ct);

            // The display-options label is aligned left and top, so it lines up with the first row
            // of checkboxes.
            tbl.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", defaultWidth),
              new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            this.ShowTypeList = new System.Web.UI.WebControls.CheckBoxList();
            this.ShowTypeList.RepeatColumns = 6;
            this.ShowTypeList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;

            tbl.Add(1, 2, i, i = i + 1, ShowTypeList);

            this.mQueryControls.Add("显示格式", this.ShowTypeList);

            // The merge-cells option starts unchecked and the paging option starts checked.
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem("合并单元格");
            item.Selected = false;
            System.Web.UI.WebControls.ListItem itempage = new System.Web.UI.WebControls.ListItem("分页");
            itempage.Selected = true;
            this.ShowTypeList.Items.Add(item);
            this.ShowTypeList.Items.Add(itempage);
        }

        protected override DQueryDom GetQueryDom()
        {

            // An empty store selection stops the query with an ApplicationException before any
            // database work.
            if (string.IsNullOrEmpty(store.Value))
            {
                throw new ApplicationException("请选择仓库!");
            }

            DQueryDom result = base.GetQueryDom();

            // The bill-date and organization filters are applied to the main query. The side query
            // below gets the same filters, so both cover the same rows.
            SaleAuthorizeUtil.AddBillDateAuthorising(result, "TransferDate");
            result = AuthorizeUtil.AddOrganizationAuthorising(result, new string[] { "OutStore_Organization_ID", "InStore_Organization_ID" });

            //仓库动态列查询
            IDictionary dic = new Dictionary<long, string>();
            using (TransactionContext tc = new TransactionContext())
            {
                // The side query starts from the base dom, so it uses the same user filters, and
                // Distinct returns each in-store ID and name pair once.
                DQueryDom InStoreDom = base.GetQueryDom();
                InStoreDom.Columns.Add(DQSelectColumn.Field("InStore_ID"));
                InStoreDom.Columns.Add(DQSelectColumn.Field("InStore_Name"));
                InStoreDom.Distinct = true; ;
                SaleAuthorizeUtil.AddBillDateAuthorising(InStoreDom, "TransferDate");
                AuthorizeUtil.AddOrganizationAuthorising(InStoreDom, new string[] { "OutStore_Organization_ID", "InStore_Organization_ID" });
                using (IDQDataReader reader = tc.Session.ExecuteReader(InStoreDom))
                {
                    while (reader.Read())
                    {
                        // Rows with no in-store ID are skipped. The same ID coming back with two
                        // different names would make Add throw.
                        if (reader[0] != null)
                        {
                            dic.Add(reader[0], reader[1]);
                        }
                    }
                }

            }
            //重置主查询结果
            result.Columns.Clear();

            // Counts the select columns so that SumColumnsIndex gets the positions of the quantity
            // columns. The five goods columns take 0 to 4, the out-store pair takes 5 and 6, and
            // the first in-store pair takes 7 and 8.
            int columnIdx = 0;
            ////增加主查询的列
            result.Columns.Add(DQSelectColumn.Field("Goods_Code"));
            result.GroupBy.Expressions.Add(DQExpression.Field("Goods_Code"));
            columnIdx++;

            result.Columns.Add(DQSelectColumn.Field("Goods_Name"));
            result.GroupBy.Expressions.Add(DQExpression.Field("Goods_Name"));
            columnIdx++;

            result.Columns.Add(DQSelectColumn.Field("Goods_Type"));
            result.GroupBy.Expressions.Add(DQExpression.Field("Goods_Type"));
            columnIdx++;

            result.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1"));
            result.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1"));
            columnIdx++;

            result.Columns.Add(DQSelectColumn.Field("Catalog33_Name"));
            result.GroupBy.Expressions.Add(DQExpression.Field("Catalog33_Name"));
            columnIdx++;
            //舒适化分组|仓库的标题
            result.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("OutStore_ID", this.store.Value), DQExpression.Field("MainUnitNum"),DQExpression.NULL)), this.store.DisplayValue + "|主数量"));
            this.SumColumnsIndex.Add(columnIdx);
            columnIdx++;
            result.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("OutStore_ID", this.store.Value), DQExpression.Field("SecondaryUnit1Num"), DQExpression.NULL)), this.store.DisplayValue + "|辅数量"));
            this.SumColumnsIndex.Add(columnIdx);
            columnIdx++;
            // Each in-store adds a main-quantity and a secondary-quantity column, summed only over
            // rows with that InStore_ID.
            foreach (long s in dic.Keys)
            {
                result.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("InStore_ID", s), DQExpression.Field("MainUnitNum"),DQExpression.Value(null))), dic[s] + "|主数量"));
                this.SumColumnsIndex.Add(columnIdx);
                columnIdx++;
                result.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("InStore_ID", s), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), dic[s] + "|辅数量"));
                this.SumColumnsIndex.Add(columnIdx);
                columnIdx++;
            }

            result.OrderBy.Expressions.Add(DQOrderByExpression.Create("Goods_Code"));

            // Grid columns are cleared and rebuilt on every query, so the auto column matches the
            // current dynamic column set.
            this.mResultGrid.Columns.Clear();
            base.CreateGridColumns(this.mResultGrid);
            // Row merging and paging follow the display checkboxes, looked up by their captions.
            if (this.ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }

            if (this.ShowTypeList.Items.FindByText("分页").Selected)
            {
                this.mResultGrid.AllowPaging = true;
            }
            else
            {
                this.mResultGrid.AllowPaging = false;
            }
            return result;
        }
    }
}
