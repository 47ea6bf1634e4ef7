/*
 * Builds a query-and-report page over ProduceAssign_Detail rows, with Excel export turned on.
 * AddQueryControls lays the filter controls out in a label/control table and registers most of
 * them with mQueryContainer. It also keeps the dept and category pickers, the two checkbox lists
 * and the memo box in fields. GetQueryDom reads those fields to set query parameters, then
 * rebuilds the select list from the checked display fields. It sums the two quantity fields,
 * groups by every other chosen field and adds authorization filters. It also sets row merging and
 * paging on the result grid, so it relies on AddQueryControls having already filled those fields.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using FendaVan.Sale.BL;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Sale;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    class ProduceAssignAnalyse : ReportPageAuthorized<ProduceAssign_Detail>
    {
        /// <summary>
        /// Kept as a field because GetQueryDom reads its DisplayValue to build the GetDeptField
        /// query parameter.
        /// </summary>
        DFChoiceBox DeptSelect;        //部门
        DFChoiceBox GoodsClassSelect;        //存货大类
        /// <summary>
        /// Catalog33Select and Catalog34Select are likewise read in GetQueryDom to build the
        /// GetCatalog33Field and GetCatalog34Field parameters.
        /// </summary>
        DFChoiceBox Catalog33Select;    // 33分类（品牌）
        DFChoiceBox Catalog34Select;   // 34分类（存货类）
        /// <summary>
        /// Each checked item's Value is used verbatim as a query column name, and item order sets
        /// column order in the result.
        /// </summary>
        CheckBoxList ShowFieldList; //指定显示字段
        /// <summary>
        /// GetQueryDom looks its items up by text, so renaming either item text makes FindByText
        /// return null there.
        /// </summary>
        CheckBoxList ShowTypeList; //指定显示样式
        DFChoiceBox billType;
        /// <summary>
        /// Not added to mQueryContainer; GetQueryDom applies its Value itself as an equality
        /// condition on ProduceAssign_BillType.
        /// </summary>
        DFMemoInfo str_billType;

        protected override string Caption
        {
            get { return "生产通知单分析"; }
        }

        protected override string RoleName
        {
            // The role name embeds Caption, so changing the caption text also changes which role
            // grants access.
            get { return "生产报表." + this.Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm so the flag is already in place during the base form setup.
            base.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only one auto column is added; GetQueryDom clears the grid's columns and calls this
            // again on every query, so columns never pile up.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {

            // Each label/control pair below takes one row, and there are exactly 19 such rows,
            // matching the second argument; a new condition needs this raised.
            TableLayoutPanel mPanel = new TableLayoutPanel(2, 19);     //查询条件整体面板
            vPanel.Add(mPanel);
            int width = 4;
            // i is the current row: the label spans i to i+1 without moving it, then ++i in the
            // control's call advances it. For example the BillDate pair sits in row 0 and leaves i
            // at 1.
            int i = 0;
     
            // 查询条件（单据日期）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BillDate"], width));
            // The bill date range starts at today's date with no upper bound, and its ends are
            // stored under MinBillDate and MaxBillDate.
            mPanel.Add(1, 2, i, ++i, QueryCreator.TimeRange(mDFInfo.Fields["BillDate"], mQueryContainer, "MinBillDate", "MaxBillDate", DateTime.Now.Date, null));

            // 查询条件（要求开始日期）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BeginDate"], width));
            mPanel.Add(1, 2, i, ++i, QueryCreator.DateRange(mDFInfo.Fields["BeginDate"], mQueryContainer, "MinBeginDate", "MaxBeginDate"));

            // 查询条件（要求齐料日期）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["EndDate"], width));
            mPanel.Add(1, 2, i, ++i, QueryCreator.DateRange(mDFInfo.Fields["EndDate"], mQueryContainer, "MinEndDate", "MaxEndDate"));

            // 查询条件（生产单位）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ProductionUnit_ID"], width));
            // Multi-select values are parsed with long.Parse, which throws on any value that is
            // not an integer.
            mPanel.Add(1, 2, i, ++i, mQueryContainer.AddLink
                (new ChoiceBoxMultiSelectLink
                (QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ProductionUnit_ID"], "授权生产单位全部"),
                s => long.Parse(s)
                ), "ProductionUnit_ID"));

            // 查询条件（部门）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], width));
             // Unlike production unit and staff, department is a single-select box, and its
             // control is kept for GetQueryDom.
             DeptSelect = mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.
                 DFChoiceBox(mDFInfo.Fields["Dept_ID"], "授权部门"), "Dept_ID"));

            // 查询条件（业务员）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], width));
            mPanel.Add(1, 2, i, ++i, mQueryContainer.AddLink
                (new ChoiceBoxMultiSelectLink
                (QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"),
                s => long.Parse(s)
                ), "Staff_ID"));

            // 查询条件（生产通知单编号）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BillID"], width));
            mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"));
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ProduceAssign_BillType"], width));
            // CanEditItem is false, and the value is filtered by hand in GetQueryDom rather than
            // through mQueryContainer.
            str_billType = mPanel.Add(1, 2, i, ++i, new DFMemoInfo() { DataKind = "ProduceAssign_BillType", Width = 130, CanEditItem = false });

            // 查询条件（单据类型）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BillType"], width));
            // The bill type box has its top item disabled, and its CodeArgument limits the choices
            // to what CanSelectBillType.ProduceAssignDetail() returns.
            billType = mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["BillType"], "Wpfs_BillType"), "BillType"));
            billType.EnableTopItem = false;
            billType.EnableInputArgument = true;
            billType.CodeArgument = CanSelectBillType.ProduceAssignDetail();
            // 查询条件（购货客户）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], width));
            mPanel.Add(1, 2, i, ++i, mQueryContainer.AddLink
                (new ChoiceBoxMultiSelectLink
                 (QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"),
                s => long.Parse(s)
                ), "Buyer_ID"));


            // 查询条件（存货编号）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_Code"], width));
            mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"));

            // 查询条件（存货名称）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_Name"], width));
            mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"));

            // 查询条件（存货大类）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], width));
            GoodsClassSelect = mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID")); 

            // 查询条件（33分类）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], width));
            // Both catalog boxes use the same "树形分类" source, told apart only by the template type
            // name passed as the third argument.
            Catalog33Select = mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFChoiceBox(
                              mDFInfo.Fields["Catalog33_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name), "Catalog33_ID"));
            Catalog33Select.EnableInputArgument = true;

            // 查询条件（34分类）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], width));
            Catalog34Select = mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.DFChoiceBox(
                              mDFInfo.Fields["Catalog34_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name), "Catalog34_ID"));
            Catalog34Select.EnableInputArgument = true;

            // 查询条件（存货）
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], width));
            mPanel.Add(1, 2, i, ++i, mQueryContainer.AddLink
                (new ChoiceBoxMultiSelectLink
                (QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"),
                s => long.Parse(s)
                ), "Goods_ID"));

            // 查询条件（单据状态）
           
            mPanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BillState"], width));
            // The default state selection comes from SaleUtil.SetBillState applied to the freshly
            // created control.
            var billState = mPanel.Add(1, 2, i, ++i, mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true, false), "BillState"));
            billState.Value = SaleUtil.SetBillState(billState);

            // 查询条件（显示字段）
            mPanel.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // This list is registered only in mQueryControls (below), not in mQueryContainer, so
            // it adds no WHERE condition by itself.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            mPanel.Add(1, 2, i, ++i, ShowFieldList);
            // Every Value here must be a field name of the detail query, since GetQueryDom selects
            // and groups by it directly.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceAssign_ID"].Prompt, "ProduceAssign_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceAssign_BillType"].Prompt, "ProduceAssign_BillType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillDate"].Prompt, "BillDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionUnit_Name"].Prompt, "ProductionUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginDate"].Prompt, "BeginDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EndDate"].Prompt, "EndDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            // SecondaryUnit1Num and MainUnitNum are the only items GetQueryDom sums; all other
            // checked items become GROUP BY fields.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            // 查询条件（显示类型）
            mPanel.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            mPanel.Add(1, 2, i, ++i, ShowTypeList);
            // Registered in mQueryControls under these keys rather than in mQueryContainer.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // These items have no explicit value, which is why GetQueryDom finds them by their
            // text.
            ListItem li1 = new ListItem("合并单元格");
            li1.Selected = false;//默认去掉合并单元格
            ListItem li2 = new ListItem("分页");
            li2.Selected = true;//默认选择了分页
            ShowTypeList.Items.Add(li1);
            ShowTypeList.Items.Add(li2);
        }

        protected override DQueryDom GetQueryDom()
        {

            // The parameters are set before base.GetQueryDom, because they must be in place when
            // the base query is built from mQueryContainer.
            mQueryContainer.Parameters["GetDeptField"] = FendaVan.WPFFrameworks.DeptBill.GetDeptQueryField(DeptSelect.DisplayValue);
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);

            DQueryDom mQueryDom = base.GetQueryDom();

            // Department and staff organization authorization is applied to the base query before
            // its columns are replaced.
            mQueryDom = AuthorizeUtil.AddOrganizationAuthorising(mQueryDom, new string[] { 
                "Dept_Organization_ID",          //部门
                "Staff_Organization_ID"          //业务员
            });

            // The base query's columns are dropped, and the select list is rebuilt only from the
            // checked display fields, in list order.
            mQueryDom.Columns.Clear();
            // i is the position of each selected column. For example, checking ProduceAssign_ID,
            // BillDate and MainUnitNum gives columns 0, 1 and 2, and 2 is added to
            // SumColumnsIndex.
            var i = 0;
            foreach (var cb in ShowFieldList.Items)
            {
                if (((ListItem)cb).Selected)
                {
                    switch (((ListItem)cb).Value)
                    {
                        case "MainUnitNum":
                        case "SecondaryUnit1Num":
                            // The quantity columns are aggregated with Sum and not grouped. If
                            // only these are checked, the query has no GROUP BY and returns a
                            // single total row.
                            mQueryDom.Columns.Add(DQSelectColumn.Sum(((ListItem)cb).Value, null));
                            SumColumnsIndex.Add(i);
                            break;
                        default:
                            mQueryDom.Columns.Add(DQSelectColumn.Field(((ListItem)cb).Value));
                            // Each non-summed field is also grouped on, so the sums are per
                            // distinct combination of the chosen fields.
                            mQueryDom.GroupBy.Expressions.Add(DQExpression.Field(((ListItem)cb).Value));
                            break;
                    }
                    i++;
                }
            }
            // Production unit authorization is added after the column rebuild, so it also applies
            // to the new select list.
            mQueryDom = AuthorizeUtil.AddOrganizationAuthorising(mQueryDom, new string[] {
                 "ProductionUnit_Organization_ID" //生产单位
            });

            // Restricts BillDate by the user's authorized cutoff date.
            mQueryDom.AddBillDateAuthorising("BillDate");     //授权截断日期

            // An empty memo value adds no bill type filter.
            if (!string.IsNullOrEmpty(str_billType.Value))
            {
                mQueryDom.Where.Conditions.Add(DQCondition.EQ("ProduceAssign_BillType", str_billType.Value));
            }

            // The columns are cleared and recreated on every query, so repeated searches do not
            // stack auto columns.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);

            // Row merging is set from the current check state on each query; the item is unchecked
            // by default.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }

            // Paging follows the "分页" checkbox, which is checked by default; unchecking it shows
            // every row on one page.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return mQueryDom;
        }
    }
}
