/*
 * Builds a sales-order analysis report page over Order_Detail_View. AddQueryControls lays out the
 * filter inputs, which are registered in the inherited query container, along with a checkbox list
 * that picks which fields appear and a set of display options; AddQueryDateRange supplies a
 * date-range control. When a query runs, GetQueryDom pushes the tree selectors' display values
 * into the container, copies the order-time bounds into the date range and lets the base class
 * build the filtered query. It then appends one column per ticked field: plain fields are selected
 * and grouped, quantities and money are summed, and ratio columns are computed from sums. It also
 * adds organization and bill-date authorization, filters by delivery route when the UseCar module
 * is present, and resets the grid's columns, row merging and paging from the display options. The
 * selector fields and queryRange are assigned only by the two layout methods, so GetQueryDom
 * depends on both having run first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks.NameValueTemplate;
using QUASALIA.Report;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BL;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.NamedValueTemplate;
using Forks.Utils;


namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 订单汇总表
    /// </summary>
    class OrderAnalyse : ReportPageAuthorized<Order_Detail_View>
    {

        /// <summary>
        /// Six tree selectors are kept in fields because GetQueryDom reads their DisplayValue
        /// twice: once to set container parameters and once to choose the tree depth of the
        /// matching name column. They are assigned only in AddQueryControls.
        /// </summary>
        DFChoiceBox DeptSelect;
        DFChoiceBox GoodsClassSelect;
        DFChoiceBox Catalog33Select;
        DFChoiceBox Catalog34Select;
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox ZoneSelect;
        /// <summary>
        /// Each item's Value names a view field or a computed column, and GetQueryDom switches on
        /// that Value. Ticking an item decides both which column is shown and, for plain fields,
        /// what the rows are grouped by.
        /// </summary>
        CheckBoxListWithReverseSelect ShowFieldList;
        /// <summary>
        /// GetQueryDom finds these options by their exact text ("平均单价", "合并单元格", "分页"). Renaming an
        /// item makes FindByText return null, and reading Selected on it would then throw.
        /// </summary>
        CheckBoxList ShowTypeList;
        /// <summary>
        /// Assigned by AddQueryDateRange. GetQueryDom writes the order-time bounds into it on every
        /// query, so it must exist before any query runs.
        /// </summary>
        QueryDateRange queryRange;

        /// <summary>
        /// Always constructed, even without the UseCar module, so GetQueryDom can read it. The
        /// route filter itself is applied only when the module is present and a value is chosen.
        /// </summary>
        ChoiceBox _selectSendLine;
        protected override string Caption
        {
            get { return "销售订单分析"; }
        }
        protected override string RoleName
        {
            get
            {
                // The role name is the report role root, a dot and Caption. Editing the caption
                // text therefore also changes the role that authorizes this page.
                return Utils.AuthorizeUtil.ReportPageRoleRoot + @"." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Excel export is switched on for this report before the base form initialization is
            // called.
            EnableExcelExport = true;

            base.InitForm(form);
        }
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is the only column definition. GetQueryDom clears the grid and
            // calls this again before each query, so the grid is rebuilt to fit whatever columns
            // that query selects.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// Resolves the send-line type by its assembly-qualified name at run time, so this page has
        /// no compile-time dependency on the UseCar assembly. It throws ApplicationException when
        /// the module is not installed. Type.GetType returns null rather than throwing if the name
        /// cannot be resolved.
        /// </summary>
        static Type TypeOfSendLine
        {
            get
            {
                if (!Util.HasModule("UseCar"))
                    throw new ApplicationException("没有安装UseCar模块");
                return Type.GetType("QUASALIA.UseCar.BO.SendLine, QUASALIA.UseCar");
            }
        }
        /// <summary>
        /// Same pattern as TypeOfSendLine, for the send-line detail type. GetQueryDom uses both
        /// types to build its route sub-query.
        /// </summary>
        static Type TypeOfSendLineDetail
        {
            get
            {
                if (!Util.HasModule("UseCar"))
                    throw new ApplicationException("没有安装UseCar模块");
                return Type.GetType("QUASALIA.UseCar.BO.SendLine_Detail, QUASALIA.UseCar");
            }
        }
        /// <summary>
        /// Every input is registered in mQueryContainer under a key and added to inforPanel under a
        /// name. The AutoLayoutConfig built at the end places controls by those names, so a panel
        /// name and its layout entry must match for the control to appear.
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            HLayoutPanel timePanel = new HLayoutPanel();
            CustomLayoutPanel inforPanel = new CustomLayoutPanel("infor") { EnableCustom = true };

            inforPanel.Add("BillID", new DFLabel(mDFInfo.Fields["BillID"], 4),
                    mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"), false);
            // Multi-select choice boxes are wrapped in ChoiceBoxMultiSelectLink, whose lambda
            // turns each selected string into a long id. A selected value that is not numeric
            // would throw FormatException when it is parsed.
            inforPanel.Add("CreateUser_ID", new DFLabel(mDFInfo.Fields["CreateUser_ID"], 4),
               mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CreateUser_ID"], "Report_订单创建人"), s => long.Parse(s)), "CreateUser_ID"), false);
            inforPanel.Add("HeadOffice_ID", new DFLabel(mDFInfo.Fields["HeadOffice_ID"], 4),
               mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"), false);
            inforPanel.Add("Buyer_ID", new DFLabel(mDFInfo.Fields["Buyer_ID"], 4),
               mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"), false);
            inforPanel.Add("Buyer_Code", new DFLabel(mDFInfo.Fields["Buyer_Code"], 4),
                mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Buyer_Code"]), "Buyer_Code"), false);
            inforPanel.Add("Buyer_Name", new DFLabel(mDFInfo.Fields["Buyer_Name"], 4),
                mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Buyer_Name"]), "Buyer_Name"), false);
            inforPanel.Add("Buyer_ShopNumber", new DFLabel(mDFInfo.Fields["Buyer_ShopNumber"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Buyer_ShopNumber"]), "Buyer_ShopNumber"), false);
            inforPanel.Add("BuyerOrder_ID", new DFLabel(mDFInfo.Fields["BuyerOrder_ID"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"), false);
            // Unlike most inputs, the control returned by AddLink is cast to DFChoiceBox and
            // stored, because GetQueryDom needs its DisplayValue. The same holds for Zone,
            // BuyerClass, GoodsClass, Catalog33 and Catalog34.
            DeptSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID");
            inforPanel.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"], 4), DeptSelect);
            ZoneSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID");
            inforPanel.Add("Zone_ID", new DFLabel(mDFInfo.Fields["Zone_ID"], 4), ZoneSelect);
            BuyerClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID");
            inforPanel.Add("BuyerClass_ID", new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4), BuyerClassSelect);
            GoodsClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID");
            inforPanel.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4), GoodsClassSelect);
            // Catalog33 and Catalog34 share the "树形分类" data kind. They differ only in the
            // category-type name passed in: 存货品牌 here, and 产品线 for Catalog34.
            Catalog33Select = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true),
                    s => long.Parse(s)), "Catalog33_ID");
            inforPanel.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), Catalog33Select);
            inforPanel.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"], 4),
              mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"), false);
            inforPanel.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"), false);
            inforPanel.Add("OutStore_ID", new DFLabel(mDFInfo.Fields["OutStore_ID"], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutStore_ID"], "授权仓库"), s => long.Parse(s)), "OutStore_ID"), false);
            inforPanel.Add("DeliverAddress", new DFLabel(mDFInfo.Fields["DeliverAddress"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["DeliverAddress"]), "DeliverAddress"), false);
            // The creation-date range is stored under the keys MinCreateDate and MaxCreateDate.
            // Those keys must stay distinct from the other ranges' keys.
            inforPanel.Add("CreateDate", new DFLabel(mDFInfo.Fields["CreateDate"], 4), QueryCreator.DateRange(mDFInfo.Fields["CreateDate"], mQueryContainer, "MinCreateDate", "MaxCreateDate"), false);

            inforPanel.Add("BuyerStaff_ID2", new DFLabel(mDFInfo.Fields["BuyerStaff_ID2"], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerStaff_ID2"], "授权员工"), s => long.Parse(s)), "BuyerStaff_ID2"), false);
            inforPanel.Add("OrderApplyTime", new DFLabel(mDFInfo.Fields["OrderApplyTime"], 4), QueryCreator.DateRange(mDFInfo.Fields["OrderApplyTime"], mQueryContainer, "MinOrderApplyTime", "MaxOrderApplyTime"), false);
            // The order-time range starts at today's date with no upper bound, so a first query
            // covers today onward. GetQueryDom reads MinOrderTime and MaxOrderTime back by these
            // keys.
            inforPanel.Add("OrderTime", new DFLabel(mDFInfo.Fields["OrderTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime", DateTime.Now.Date, null), false);
            inforPanel.Add("LoadTime", new DFLabel(mDFInfo.Fields["LoadTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime"), false);
            inforPanel.Add("ArriveTime", new DFLabel(mDFInfo.Fields["ArriveTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["ArriveTime"], mQueryContainer, "MinArriveTime", "MaxArriveTime"), false);
            inforPanel.Add("ProductionUnit_ID", new DFLabel(mDFInfo.Fields["ProductionUnit_ID"], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ProductionUnit_ID"], "授权生产单位全部"), s => long.Parse(s)), "ProductionUnit_ID"), false);
            inforPanel.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"), false);
            inforPanel.Add("Goods_Code", new DFLabel(mDFInfo.Fields["Goods_Code"], 4),
                mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            inforPanel.Add("Goods_Name", new DFLabel(mDFInfo.Fields["Goods_Name"], 4),
                mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"), false);
            inforPanel.Add("Goods_DisplayName", new DFLabel(mDFInfo.Fields["Goods_DisplayName"], 4),
                mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Goods_DisplayName"]), "Goods_DisplayName"), false);
            // The bill-state input is cast to its concrete type so that its Value can be pre-set
            // from SaleUtil.SetBillState before the panel shows it.
            DFNamedValueInput<单据状态> billState = (DFNamedValueInput<单据状态>)mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.特殊单据状态可多选(mDFInfo.Fields["BillState"], "销售订单", true, true), "BillState");
            billState.Value = FendaVan.Web.Pages.Utils.SaleUtil.SetBillState(billState);
            inforPanel.Add("BillState", new DFLabel(mDFInfo.Fields["BillState"], 4), billState);

            Catalog34Select = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true),
                    s => long.Parse(s)), "Catalog34_ID");
            inforPanel.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4), Catalog34Select);
            inforPanel.Add("SystemSign_ID", new DFLabel(mDFInfo.Fields["SystemSign_ID"], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), s => long.Parse(s)), "SystemSign_ID"));
           
            inforPanel.Add("TakeGoods_Type", new DFLabel(mDFInfo.Fields["TakeGoods_Type"], 4),
                mQueryContainer.Add(QueryCreator.DFNameValueInput<提货方式>(mDFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"), false);
            inforPanel.Add("OrderRemark", new DFLabel(mDFInfo.Fields["OrderRemark"], 4),
               mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["OrderRemark"]), "OrderRemark"), false);
            inforPanel.Add("Labels", new DFLabel(mDFInfo.Fields["Labels"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"), false);
            inforPanel.Add("Order_Detail_Remark", new DFLabel(mDFInfo.Fields["Order_Detail_Remark"], 4),
                mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Order_Detail_Remark"]), "Order_Detail_Remark"), false);
            inforPanel.Add("Order_Detail_IsPresent", new DFLabel(mDFInfo.Fields["Order_Detail_IsPresent"], 4),
               mQueryContainer.Add(QueryCreator.DFBoolComboBox(mDFInfo.Fields["Order_Detail_IsPresent"]), "Order_Detail_IsPresent"), false);
            // The send-line box allows multiple selection and typed input. Its values are parsed
            // as long ids in GetQueryDom.
            _selectSendLine = new ChoiceBox() { Width = Unit.Pixel(130), DataKind = "UseCar_送货路线", EnableTopItem = true, EnableInputArgument = true, EnableMultiSelection = true, EnableMultiSelectionViewer = true };
            //送货路线
            if (Util.HasModule("UseCar"))
            {
                // A plain text label is used here because SendLine is not a field of the view. The
                // panel entry is added only when the module is installed, matching the conditional
                // layout entry further down.
                inforPanel.Add("SendLine",
                    new SimpleLabel("送货路线", 4),
                    _selectSendLine, false);
            }
            //增加树形字段
            mQueryContainer.Add(timePanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")), "$tree");
            // The goods tree condition needs Goods in the query. Its AddAlias lambda inner-joins
            // Goods on the root source's Goods_ID equal to Goods.ID. The buyer tree condition
            // above adds no join of its own.
            JoinAlias goods = new JoinAlias(typeof(Goods));
            mQueryContainer.Add(timePanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件") { AddAlias = d => d.From.AddJoin(JoinType.Inner, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID")) }), "$tree1");
            // Most items show the field's prompt and carry the field name as Value. The computed
            // items "折扣后单价" and "价格差率" use the same Chinese text as both display text and Value.
            ShowFieldList = new CheckBoxListWithReverseSelect() { RepeatColumns = 5, RepeatDirection = RepeatDirection.Horizontal };
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderApply_ID"].Prompt, "OrderApply_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreateUser_ID"].Prompt, "CreateUser_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderApplyTime"].Prompt, "OrderApplyTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreateDate"].Prompt, "CreateDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutStoreLoadTime"].Prompt, "OutStoreLoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionUnit_Name"].Prompt, "ProductionUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutStore_Name"].Prompt, "OutStore_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BigBuyerPreOrder_ID"].Prompt, "BigBuyerPreOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_ShopNumber"].Prompt, "Buyer_ShopNumber"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TakeGoods_Type"].Prompt, "TakeGoods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderRemark"].Prompt, "OrderRemark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxRate"].Prompt, "TaxRate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderApply_Detail_SecondaryUnit1Num"].Prompt, "OrderApply_Detail_SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_SecondaryUnit1Num"].Prompt, "Order_Detail_SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_MainUnitNum"].Prompt, "Order_Detail_MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderApply_Detail_UnitNum"].Prompt, "OrderApply_Detail_UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_UnitNum"].Prompt, "Order_Detail_UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_Price"].Prompt, "Order_Detail_Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_Money"].Prompt, "Order_Detail_Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            // No view field with this name is added to the query; GetQueryDom computes the column
            // from summed rebated money and summed quantity.
            ShowFieldList.Items.Add(new ListItem("折扣后单价", "折扣后单价"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_PolicyPrice"].Prompt, "Order_Detail_PolicyPrice"));
            ShowFieldList.Items.Add(new ListItem("价格差率", "价格差率"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_TechnicalDescribe"].Prompt, "Order_Detail_TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_Remark"].Prompt, "Order_Detail_Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_IsPresent"].Prompt, "Order_Detail_IsPresent"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_Detail_SecondaryUnit1Num"].Prompt, "SaleOutStore_Detail_SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_Detail_UnitNum"].Prompt, "SaleOutStore_Detail_UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_Detail_Price"].Prompt, "SaleOutStore_Detail_Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_Detail_Money"].Prompt, "SaleOutStore_Detail_Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DeliverAddress"].Prompt, "DeliverAddress"));
            // ListItem built from text alone reports that text as its Value, so the switch in
            // GetQueryDom matches these four rate items by their display text.
            ShowFieldList.Items.Add(new ListItem("订单审批(%)"));
            ShowFieldList.Items.Add(new ListItem("发货(%)"));
            ShowFieldList.Items.Add(new ListItem("订单审批(%)(辅)"));
            ShowFieldList.Items.Add(new ListItem("发货(%)(辅)"));
            // The field list is registered in mQueryControls rather than mQueryContainer, so its
            // selection does not act as a filter condition.
            inforPanel.Add("ShowFieldList", new SimpleLabel("显示字段", 4), mQueryControls.Add("显示字段", ShowFieldList));

            // Defaults are average price on, merged cells off and paging on. GetQueryDom applies
            // the last two directly to the result grid.
            ShowTypeList = new CheckBoxList() { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            ShowTypeList.Items.Add(new ListItem("平均单价") { Selected = true });
            ShowTypeList.Items.Add(new ListItem("合并单元格") { Selected = false });
            ShowTypeList.Items.Add(new ListItem("分页") { Selected = true });
            inforPanel.Add("ShowTypeList", new SimpleLabel("显示格式", 4), mQueryControls.Add("显示格式", ShowTypeList));
            // The layout has four columns, and items are placed in list order. Each string must
            // equal a name used in inforPanel.Add.
            AutoLayoutConfig config = new AutoLayoutConfig
            {
                Cols = 4,
                Items =
                    {
                        new AutoLayoutFieldConfig("BillID"),
                        new AutoLayoutFieldConfig("CreateUser_ID"),

                        new AutoLayoutFieldConfig("OrderApplyTime"),
                        new AutoLayoutFieldConfig("HeadOffice_ID"),

                        new AutoLayoutFieldConfig("OrderTime"),
                        new AutoLayoutFieldConfig("Buyer_ID"),
                        new AutoLayoutFieldConfig("LoadTime"),
                        new AutoLayoutFieldConfig("Buyer_Code"),
                        new AutoLayoutFieldConfig("ArriveTime"),
                        new AutoLayoutFieldConfig("CreateDate"),

                        new AutoLayoutFieldConfig("Buyer_Name"),
                        new AutoLayoutFieldConfig("Buyer_ShopNumber"),
                        new AutoLayoutFieldConfig("ProductionUnit_ID"),
                        new AutoLayoutFieldConfig("BuyerOrder_ID"),

                        new AutoLayoutFieldConfig("Goods_ID"),
                        new AutoLayoutFieldConfig("Dept_ID"),
                        new AutoLayoutFieldConfig("Goods_Code"),
                        new AutoLayoutFieldConfig("Zone_ID"),
                        new AutoLayoutFieldConfig("Goods_Name"),
                        new AutoLayoutFieldConfig("Goods_DisplayName"),

                        new AutoLayoutFieldConfig("BuyerClass_ID"),
                        new AutoLayoutFieldConfig("BillState"),
                        new AutoLayoutFieldConfig("GoodsClass_ID"),
                        new AutoLayoutFieldConfig("Catalog34_ID"),
                        new AutoLayoutFieldConfig("Catalog33_ID"),
                        new AutoLayoutFieldConfig("SystemSign_ID"),

                        new AutoLayoutFieldConfig("Staff_ID"),

                        new AutoLayoutFieldConfig("TakeGoods_Type"),
                        new AutoLayoutFieldConfig("AccountingUnit_ID"),
                        new AutoLayoutFieldConfig("OrderRemark"),
                        new AutoLayoutFieldConfig("OutStore_ID"),
                        new AutoLayoutFieldConfig("Labels"),
                        
                        new AutoLayoutFieldConfig("DeliverAddress"),
                        new AutoLayoutFieldConfig("Order_Detail_Remark"),
                        new AutoLayoutFieldConfig("Order_Detail_IsPresent"),
                        new AutoLayoutFieldConfig("BuyerStaff_ID2")
                    

                    }
            };
            // The SendLine layout entry is added only under the same module check that added its
            // panel control.
            if (Util.HasModule("UseCar"))
            {
                config.Items.Add(new AutoLayoutFieldConfig("SendLine"));
            }
            // ColSpan 4 gives the field list and the format list a full row each, because they
            // hold many checkboxes.
            config.Items.Add(new AutoLayoutFieldConfig("ShowFieldList") { ColSpan = 4 });
            config.Items.Add(new AutoLayoutFieldConfig("ShowTypeList") { ColSpan = 4 });


            inforPanel.Config = config;
            // The tree condition buttons live in timePanel, which is added centered below the main
            // grid of inputs.
            vPanel.Add(inforPanel.CreateLayout());
            vPanel.Add(timePanel, new VLayoutOption(HorizontalAlign.Center));
        }
        /// <summary>
        /// The container parameters and date range are set first, then base.GetQueryDom builds the
        /// filtered query, then selected columns are appended. Authorization and the route filter
        /// are added last, and the grid is reset before the query is returned.
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {
            // Each tree selector's display value is handed to the container under a prefix before
            // the base query is built, so the base build can use it.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // Casts the order-time inputs to DateTime?. A bound left empty comes through as null.
            queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinOrderTime");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxOrderTime");

            // count starts at the number of columns the base query already has, and it tracks the
            // index of the next column appended. Example: with 2 base columns, ticking BillID and
            // then Order_Detail_Money places BillID at index 2 and the money sum at index 3, and
            // records 3 as a sum column.
            DQueryDom dom = base.GetQueryDom();
            int count = dom.Columns.Count;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Quantities and money are summed rather than grouped, so rows that differ
                        // only in these values collapse together. Each sum's index goes into the
                        // inherited SumColumnsIndex list.
                        case "OrderApply_Detail_SecondaryUnit1Num":
                        case "Order_Detail_SecondaryUnit1Num":
                        case "OrderApply_Detail_UnitNum":
                        case "Order_Detail_UnitNum":
                        case "StatisticUnitNum":
                        case "Order_Detail_Money":
                        case "SaleOutStore_Detail_SecondaryUnit1Num":
                        case "SaleOutStore_Detail_UnitNum":
                        case "SaleOutStore_Detail_Money":
                        case "RebatedMoney":
                        case "Order_Detail_MainUnitNum":
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(count);
                            break;
                        case "Order_Detail_Price":
                           // Order price is handed to SaleUtil together with the 平均单价 option, the
                           // money and quantity fields used for that option, and the column
                           // caption.
                           FendaVan.Web.Pages.Utils.SaleUtil.CreateAvgPriceColumn_WhenNeed(dom, ShowTypeList, "平均单价", "Order_Detail_Money", "Order_Detail_UnitNum", "订单价格", item);
                            break;
                        case "SaleOutStore_Detail_Price":
                            FendaVan.Web.Pages.Utils.SaleUtil.CreateAvgPriceColumn_WhenNeed(dom, ShowTypeList, "平均单价", "SaleOutStore_Detail_Money", "SaleOutStore_Detail_UnitNum", "出库价格", item);
                            break;
                        case "折扣后单价":
                            // Discounted unit price is summed rebated money over summed quantity.
                            // Example: 500 over 50 units gives 10. NullIfZero makes a zero
                            // quantity yield null instead of a division error.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("RebatedMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_UnitNum")))), "折扣后单价"));
                            break;
                        case "价格差率"://=（折扣后价格-政策价）/政策价
                            // Price variance is (discounted unit price − policy price) / policy
                            // price. Example: 900 over 100 units gives 9; with a policy price of
                            // 10 the result is (9 − 10) / 10 = −0.1. The policy price appears
                            // unaggregated, so it is added to GROUP BY. A zero policy price yields
                            // null.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Subtract(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("RebatedMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_UnitNum")))), DQExpression.Field("Order_Detail_PolicyPrice")), DQExpression.NullIfZero(DQExpression.Field("Order_Detail_PolicyPrice"))), "价格差率"));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Order_Detail_PolicyPrice"));
                            break;
                        case "订单审批(%)":
                            // Approval rate is summed order quantity over summed applied quantity,
                            // times 100. Example: 80 ordered of 100 applied gives 80. A zero
                            // applied total yields null.
                            DQSelectColumn rate1 = DQSelectColumn.Create(DQExpression.Multiply(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Order_Detail_UnitNum")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("OrderApply_Detail_UnitNum")))), DQExpression.Value(100)), "订单审批(%)");
                            dom.Columns.Add(rate1);
                            break;
                        case "发货(%)":
                            // Shipping rate is summed outbound quantity over summed order
                            // quantity, times 100. Example: 45 shipped of 50 ordered gives 90.
                            DQSelectColumn rate2 = DQSelectColumn.Create(DQExpression.Multiply(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("SaleOutStore_Detail_UnitNum")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_UnitNum")))), DQExpression.Value(100)), "发货(%)");
                            dom.Columns.Add(rate2);
                            break;
                        case "订单审批(%)(辅)":
                            // Same approval rate, computed on secondary-unit quantities instead of
                            // base-unit quantities.
                            DQSelectColumn rate3 = DQSelectColumn.Create(DQExpression.Multiply(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Order_Detail_SecondaryUnit1Num")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("OrderApply_Detail_SecondaryUnit1Num")))), DQExpression.Value(100)), "订单审批(%)(辅)");
                            dom.Columns.Add(rate3);
                            break;
                        case "发货(%)(辅)":
                            // Same shipping rate, computed on secondary-unit quantities.
                            DQSelectColumn rate4 = DQSelectColumn.Create(DQExpression.Multiply(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("SaleOutStore_Detail_SecondaryUnit1Num")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_SecondaryUnit1Num")))), DQExpression.Value(100)), "发货(%)(辅)");
                            dom.Columns.Add(rate4);
                            break;
                        case "Dept_Name":
                            // Tree-name columns go through Util.AddTreeColumn, with a depth taken
                            // from GetDepth and the selector's display value. count is passed by
                            // ref, so the helper can move it along with the columns it adds.
                            Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref count);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref count);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref count);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref count);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref count);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref count);
                            break;
                        case "CreateUser_ID":
                            // The creator is shown and grouped by name, not by the id that the
                            // item's Value carries.
                            dom.Columns.Add(DQSelectColumn.Field("CreateUser_Name"));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("CreateUser_Name"));
                            break;
                        default:
                            // Any other ticked field is both selected and grouped, so each
                            // distinct combination of the ticked fields yields one row.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    count++;
                }
            }

            // Organization authorization is applied over the listed organization fields of the
            // view. The date authorization after it limits rows by OrderTime.
            Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID", "ProductionUnit_Organization_ID", "AccountingUnit_Organization_ID", "HeadOffice_Organization_ID", "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID");
            //添加日期权限
            Utils.SaleAuthorizeUtil.AddBillDateAuthorising(dom, "OrderTime");
            //送货路线
            if (Util.HasModule("UseCar") && !string.IsNullOrEmpty(_selectSendLine.Value))
            {
                // The check above looks only at whether Value is non-empty. The ids themselves
                // come from GetValues and are each parsed as long.
                var sels = _selectSendLine.GetValues().Select(str => DQExpression.Value(long.Parse(str))).ToList();

                // The root source of the report query is the outer side of the correlated
                // sub-query below.
                var orderlike = dom.From.RootSource.Alias;
                var innerdetail = new JoinAlias(TypeOfSendLineDetail);
                var innersend = new JoinAlias(TypeOfSendLine);
                // The route is linked through the buyer: an order line is kept only when its
                // Buyer_ID appears on a send-line detail. The match is counted in a sub-query, so each
                // order line is counted once however many chosen route details hold the buyer.
                var subdom = new DQueryDom(innerdetail);
                // Send-line details are inner-joined to their send line so the sub-query can
                // filter on the chosen line ids and on the line's Available flag.
                subdom.From.AddJoin(JoinType.Inner, innersend, DQCondition.EQ(innerdetail, "SendLine_ID", innersend, "ID"));
                subdom.Columns.Add(DQSelectColumn.Create(DQExpression.Count(), "Num"));
                subdom.Where.Conditions.Add(DQCondition.EQ(orderlike, "Buyer_ID", innerdetail, "Buyer_ID"));

                subdom.Where.Conditions.Add(DQCondition.InList(DQExpression.Field(innersend, "ID"), sels.ToArray()));
                // Only send lines whose Available flag is true count toward the match.
                subdom.Where.Conditions.Add(DQCondition.EQ(innersend, "Available", true));
                // The outer row survives only when the correlated count is above zero, which keeps
                // the WHERE clause a single condition per order line.
                dom.Where.Conditions.Add(DQExpression.GreaterThan(DQExpression.SubQuery(subdom), DQExpression.Value(0)));
            }
            // Columns are cleared and rebuilt on every query so they follow the current selection.
            // Row merging and paging are then read from the format options by exact item text.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
            return dom;
        }
        /// <summary>
        /// Creates the date range that GetQueryDom later fills from the order-time inputs. Without
        /// this call queryRange stays null and GetQueryDom would fail.
        /// </summary>
        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            queryRange = vbox.Add(new QueryDateRange());
        }

    }
}
