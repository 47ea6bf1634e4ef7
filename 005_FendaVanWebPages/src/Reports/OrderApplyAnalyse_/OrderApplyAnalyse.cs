/*
 * Builds the order-apply analysis report page: a query panel of filters and display options over
 * OrderApplyAnalyse_View, and a grouped, summed query shaped by the user's choices.
 * AddQueryControls creates every filter and registers it in mQueryContainer. It keeps the
 * tree-type choice boxes and the two option lists in fields, while AddQueryDateRange keeps the
 * date-range control. GetQueryDom later reads those fields and copies the order-time bounds into
 * the date range. It then lets the base class build the query, appends one select column per
 * ticked display field, adds organization and bill-date authorization, and reconfigures the result
 * grid. Because GetQueryDom dereferences these fields, both setup methods must have run on the
 * page before a query is built.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using QUASALIA.Report.BO.Views;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using MongoDB.Bson;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Reports;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Web.Pages.Reports.OrderApplyAnalyse_
{
    /// <summary>
    /// 页面名称：订单申请分析
    /// 页面描述：根据多种条件组合来查看订单申请信息
    /// 权限角色申明：销售报表.订单申请分析
    /// 菜单匹配项<MenuMatchInclude></MenuMatchInclude>
    /// 编码时间：2013-07-30
    /// </summary>
    internal class OrderApplyAnalyse : ReportPageAuthorized<OrderApplyAnalyse_View>
    {
        #region ---------控件注册-----------

        /// <summary>
        /// These choice boxes are kept as fields because GetQueryDom reads their DisplayValue
        /// twice: to pass tree parameters into the query container, and to pick the depth of the
        /// matching tree name column. They are assigned only in AddQueryControls.
        /// </summary>
        DFChoiceBox DeptSelect;
        DFChoiceBox GoodsClassSelect;
        DFChoiceBox Catalog33Select;
        DFChoiceBox Catalog34Select;
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox ZoneSelect;

        /// <summary>
        /// Ticked items decide the result columns. Each item's Value is the key matched in the
        /// GetQueryDom switch, and the order items are added in becomes the column order of the
        /// query.
        /// </summary>
        CheckBoxListWithReverseSelect ShowFieldList;
        /// <summary>
        /// These option flags are looked up by their visible text in GetQueryDom and passed by text
        /// to the average-price helper, so renaming an item's text breaks those lookups.
        /// </summary>
        CheckBoxList ShowTypeList;
        #endregion

        /// <summary>
        /// 标题
        /// </summary>
        protected override string Caption
        {
            // The caption also feeds RoleName, so changing it changes the required role too.
            get { return "订单申请分析"; }
        }

        protected override string RoleName
        {
            // The role is the caption prefixed with the report group, which gives "销售报表.订单申请分析"
            // for this page.
            get { return "销售报表." + Caption; }
        }

        /// <summary>
        /// 查询时间范围
        /// </summary>
        QueryDateRange queryRange;

        /// <summary>
        /// 查询菜单栏位定义的初始化处理
        /// </summary>
        /// <param name="vPanel"></param>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            HLayoutPanel hLayout = new HLayoutPanel();
            // The string keys passed to Add are the names the AutoLayoutConfig below refers to
            // when it places each label and control in the four-column grid.
            CustomLayoutPanel MainCustomLayout = new CustomLayoutPanel("infor") { EnableCustom = true };
            // Each filter is registered in mQueryContainer under the view field name, and the same
            // key is how the value is read back later, as GetQueryDom does for MinOrderTime and
            // MaxOrderTime.
            MainCustomLayout.Add("BillID", new DFLabel(mDFInfo.Fields["BillID"], 4), mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"), false);
            // Multi-select links convert each selected string value with long.Parse, so the chosen
            // values must be numeric IDs. A non-numeric value would throw a FormatException.
            MainCustomLayout.Add("HeadOffice_ID", new DFLabel(mDFInfo.Fields["HeadOffice_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"), false);
            MainCustomLayout.Add("Buyer_ID", new DFLabel(mDFInfo.Fields["Buyer_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"), false);
            MainCustomLayout.Add("Buyer_Code", new DFLabel(mDFInfo.Fields["Buyer_Code"], 4), mQueryContainer.Add<DFTextBox>(new DFTextBox(mDFInfo.Fields["Buyer_Code"]), "Buyer_Code"), false);
            MainCustomLayout.Add("Buyer_Name", new DFLabel(mDFInfo.Fields["Buyer_Name"], 4), mQueryContainer.Add<DFTextBox>(new DFTextBox(mDFInfo.Fields["Buyer_Name"]), "Buyer_Name"), false);
            MainCustomLayout.Add("BuyerOrder_ID", new DFLabel(mDFInfo.Fields["BuyerOrder_ID"], 4), mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"), false);
            // Department is a single-choice box added directly, unlike the multi-select links used
            // for most other ID filters. It is kept in DeptSelect for GetQueryDom.
            DeptSelect = mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(mDFInfo.Fields["Dept_ID"], "授权部门"), "Dept_ID");
            MainCustomLayout.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"], 4), DeptSelect);
            // AddLink's return value is cast back to DFChoiceBox so the control can be kept in a
            // field and its DisplayValue read when the query is built.
            ZoneSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID");
            MainCustomLayout.Add("Zone_ID", new DFLabel(mDFInfo.Fields["Zone_ID"], 4), ZoneSelect);
            BuyerClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID");
            MainCustomLayout.Add("BuyerClass_ID", new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4), BuyerClassSelect);
            GoodsClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID");
            MainCustomLayout.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4), GoodsClassSelect);
            // Catalog33 and Catalog34 use the same tree-classification source and are told apart
            // only by the tree type name passed in: 存货品牌 here and 产品线 for Catalog34.
            Catalog33Select = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类",Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name,true), s => long.Parse(s)), "Catalog33_ID");
            MainCustomLayout.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), Catalog33Select);
            MainCustomLayout.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"), false);
            MainCustomLayout.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"), false);
            MainCustomLayout.Add("Store_ID", new DFLabel(mDFInfo.Fields["Store_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库"), s => long.Parse(s)), "Store_ID"), false);
            MainCustomLayout.Add("DeliverAddress", new DFLabel(mDFInfo.Fields["DeliverAddress"], 4), mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields["DeliverAddress"]), "DeliverAddress"), false);
            MainCustomLayout.Add("IsPresent", new DFLabel(mDFInfo.Fields["IsPresent"], 4), mQueryContainer.Add<DFBoolComboBox>(QueryCreator.DFBoolComboBox(mDFInfo.Fields["IsPresent"]), "IsPresent"), false);
            // The time is truncated to midnight and passed only to the OrderTime range, so order
            // time gets today as its default while the LoadTime and ArriveTime ranges get none.
            DateTime todayDate = DateTime.Now.Date;
            // The range's two bounds are registered as MinOrderTime and MaxOrderTime. GetQueryDom
            // reads those exact keys, so the names must stay in step.
            MainCustomLayout.Add("OrderTime", new DFLabel(mDFInfo.Fields["OrderTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime", todayDate), false);
            MainCustomLayout.Add("LoadTime", new DFLabel(mDFInfo.Fields["LoadTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime"), false);
            MainCustomLayout.Add("ArriveTime", new DFLabel(mDFInfo.Fields["ArriveTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["ArriveTime"], mQueryContainer, "MinArriveTime", "MaxArriveTime"), false);
            MainCustomLayout.Add("ProductionUnit_ID", new DFLabel(mDFInfo.Fields["ProductionUnit_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ProductionUnit_ID"], "授权生产单位全部"), s => long.Parse(s)), "ProductionUnit_ID"), false);
            MainCustomLayout.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"), false);
            MainCustomLayout.Add("Goods_Code", new DFLabel(mDFInfo.Fields["Goods_Code"], 4), mQueryContainer.Add<DFTextBox>(new DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            MainCustomLayout.Add("Goods_Name", new DFLabel(mDFInfo.Fields["Goods_Name"], 4), mQueryContainer.Add<DFTextBox>(new DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"), false);
            // The bill-state input allows several states. Its starting value is computed by
            // SaleUtil.SetBillState from the input itself, so it is set after the control exists
            // and before it is placed in the layout.
            DFNamedValueInput<单据状态> stateInput = mQueryContainer.Add<DFNamedValueInput<单据状态>>(QueryCreator.特殊单据状态可多选(mDFInfo.Fields["BillState"], "销售订单", true, true), "BillState");
            stateInput.Value = SaleUtil.SetBillState(stateInput);
            MainCustomLayout.Add("BillState", new DFLabel(mDFInfo.Fields["BillState"], 4), stateInput);
            Catalog34Select = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID");
            MainCustomLayout.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4), Catalog34Select);
            MainCustomLayout.Add("SystemSign_ID", new DFLabel(mDFInfo.Fields["SystemSign_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), s => long.Parse(s)), "SystemSign_ID"));
            MainCustomLayout.Add("TakeGoods_Type", new DFLabel(mDFInfo.Fields["TakeGoods_Type"], 4), mQueryContainer.Add<DFNamedValueInput<提货方式>>(QueryCreator.DFNameValueInput<提货方式>(mDFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"), false);
            MainCustomLayout.Add("OrderApplyRemark", new DFLabel(mDFInfo.Fields["OrderApplyRemark"], 4), mQueryContainer.Add<DFTextBox>(new DFTextBox(mDFInfo.Fields["OrderApplyRemark"]), "OrderApplyRemark"), false);
            MainCustomLayout.Add("Labels", new DFLabel(mDFInfo.Fields["Labels"], 4), mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"), false);
            MainCustomLayout.Add("DetailRemark", new DFLabel(mDFInfo.Fields["DetailRemark"], 4), mQueryContainer.Add<DFTextBox>(new DFTextBox(mDFInfo.Fields["DetailRemark"]), "DetailRemark"), false);
            // Two entity tree filters go into hLayout, which is added centered under the field
            // grid at the end. The buyer tree works on the query root directly, while the goods
            // tree needs its own alias.
            mQueryContainer.Add<EntityTreeQbe>(hLayout.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")), "$tree");
            // This alias for Goods is shared by the tree filter and the join in AddAlias, so
            // conditions the tree adds on it resolve against the joined table.
            JoinAlias goods = new JoinAlias(typeof(Goods));
            mQueryContainer.Add<EntityTreeQbe>(hLayout.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件")
            {
                // This is a left outer join from the root's Goods_ID to Goods.ID. Without it, the
                // goods alias used by the tree condition would not exist in the query.
                AddAlias = d => d.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID"))
            }), "$tree1");
            // Only these items can become result columns. Each value must be a view field name or
            // a case handled in the GetQueryDom switch.
            ShowFieldList = new CheckBoxListWithReverseSelect { RepeatColumns = 5, RepeatDirection = RepeatDirection.Horizontal };
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionUnit_Name"].Prompt, "ProductionUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TakeGoods_Type"].Prompt, "TakeGoods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderApplyRemark"].Prompt, "OrderApplyRemark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApproveSecondaryUnit1Num"].Prompt, "ApproveSecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApproveUnitNum"].Prompt, "ApproveUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApprovePrice"].Prompt, "ApprovePrice"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApproveMoney"].Prompt, "ApproveMoney"));
            // This entry has a plain text caption instead of a field prompt. Its value is caught
            // by the 折扣后单价 case in GetQueryDom, which computes it from summed rebated money and
            // summed units.
            ShowFieldList.Items.Add(new ListItem("折扣后单价", "折扣后单价"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DetailRemark"].Prompt, "DetailRemark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DeliverAddress"].Prompt, "DeliverAddress"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["IsPresent"].Prompt, "IsPresent"));
            MainCustomLayout.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);
            // By default, average price and paging are ticked and merged cells are off.
            ShowTypeList = new CheckBoxList { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            ShowTypeList.Items.Add(new ListItem("平均单价") { Selected = true });
            ShowTypeList.Items.Add(new ListItem("合并单元格") { Selected = false });
            ShowTypeList.Items.Add(new ListItem("分页") { Selected = true });
            MainCustomLayout.Add("ShowTypeList", new SimpleLabel("显示格式", 4), ShowTypeList);
            // Both lists are also registered under their captions in mQueryControls, apart from
            // mQueryContainer, since they shape the output rather than filter it.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Keys fill the four columns left to right in the order listed, for example BillID,
            // HeadOffice_ID, OrderTime and Buyer_ID form the first row. The two option lists span
            // all four columns so each sits on its own row.
            AutoLayoutConfig weightConfig = new AutoLayoutConfig()
            {
                Cols = 4,
                Items = {
                    new AutoLayoutFieldConfig("BillID"),
                    new AutoLayoutFieldConfig("HeadOffice_ID"),
                    new AutoLayoutFieldConfig("OrderTime"),
                    new AutoLayoutFieldConfig("Buyer_ID"),
                    new AutoLayoutFieldConfig("LoadTime"),
                    new AutoLayoutFieldConfig("Buyer_Code"),
                    new AutoLayoutFieldConfig("ArriveTime"),
                    new AutoLayoutFieldConfig("Buyer_Name"),
                    new AutoLayoutFieldConfig("ProductionUnit_ID"),
                    new AutoLayoutFieldConfig("BuyerOrder_ID"),
                    new AutoLayoutFieldConfig("Goods_ID"),
                    new AutoLayoutFieldConfig("Dept_ID"),
                    new AutoLayoutFieldConfig("Goods_Code"),
                    new AutoLayoutFieldConfig("Zone_ID"),
                    new AutoLayoutFieldConfig("Goods_Name"),
                    new AutoLayoutFieldConfig("BuyerClass_ID"),
                    new AutoLayoutFieldConfig("BillState"),
                    new AutoLayoutFieldConfig("GoodsClass_ID"),
                    new AutoLayoutFieldConfig("Catalog34_ID"),
                    new AutoLayoutFieldConfig("Catalog33_ID"),
                    new AutoLayoutFieldConfig("SystemSign_ID"),
                    new AutoLayoutFieldConfig("Staff_ID"),
                    new AutoLayoutFieldConfig("TakeGoods_Type"),
                    new AutoLayoutFieldConfig("AccountingUnit_ID"),
                    new AutoLayoutFieldConfig("OrderApplyRemark"),
                    new AutoLayoutFieldConfig("Store_ID"),
                    new AutoLayoutFieldConfig("Labels"),
                    new AutoLayoutFieldConfig("DeliverAddress"),
                    new AutoLayoutFieldConfig("IsPresent"),
                    new AutoLayoutFieldConfig("DetailRemark"),
                    new AutoLayoutFieldConfig("ShowFieldList"){ ColSpan = 4 },
                    new AutoLayoutFieldConfig("ShowTypeList"){ColSpan = 4}
                }
            };
            MainCustomLayout.Config = weightConfig;
            vPanel.Add(MainCustomLayout.CreateLayout());
            // The tree filters are added after the field grid and centered.
            vPanel.Add(hLayout, new VLayoutOption(HorizontalAlign.Center));
        }

        /// <summary>
        /// 表格定义的初始化处理
        /// </summary>
        /// <param name="grid"></param>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only a single auto column is added. GetQueryDom clears the grid and calls this again
            // on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// 创建专用的DQuery查询
        /// </summary>
        /// <returns></returns>
        protected override DQueryDom GetQueryDom()
        {
            #region 字段设置
            // These run before base.GetQueryDom, so the tree selectors' display values are already
            // in the container under these short names when the base query is built.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // Either bound may be null when left empty. queryRange is assigned only in
            // AddQueryDateRange, so that method must have run first.
            queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinOrderTime");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxOrderTime");
            Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom result = base.GetQueryDom();
            // The first organization filter covers department, staff and system sign, and the
            // query it returns replaces result.
            result = AuthorizeUtil.AddOrganizationAuthorising(result, new string[] { "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID" });
            // index tracks where the next added column will sit, starting after the columns the
            // base query already has, so sum columns can be recorded by position. For example,
            // with 0 base columns and BillID and Money ticked, BillID becomes column 0 and is
            // grouped, then Money becomes summed column 1 and 1 goes into SumColumnsIndex.
            int index = result.Columns.Count;
            foreach (ListItem item in ShowFieldList.Items)
            {
                // Items are visited in list order and unticked ones add nothing, so with nothing
                // ticked the query keeps only the base columns.
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Quantities and amounts are aggregated with SUM and not grouped, and
                        // their positions go into SumColumnsIndex.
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
                        case "ApproveSecondaryUnit1Num":
                        case "ApproveUnitNum":
                        case "ApproveMoney":
                        case "Money":
                        case "UnitNum":
                        case "SecondaryUnit1Num":
                            result.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(index);
                            break;
                        // Price columns are delegated to SaleUtil.CreateAvgPriceColumn_WhenNeed.
                        // It gets the option list, the "平均单价" text, the money and quantity fields
                        // and a caption, so the price column depends on that option.
                        case "Price":
                            SaleUtil.CreateAvgPriceColumn_WhenNeed(result, ShowTypeList, "平均单价", "Money", "UnitNum", "订单申请价格", item);
                            break;
                        case "ApprovePrice":
                            SaleUtil.CreateAvgPriceColumn_WhenNeed(result, ShowTypeList, "平均单价", "ApproveMoney", "ApproveMainUnitNum", "审批价格", item);
                            break;
                        case "折扣后单价":
                            // The discounted unit price is sum(RebatedMoney) divided by
                            // sum(UnitNum), so 900 over 10 units gives 90. NullIfZero turns a zero
                            // unit total into null, so that row gets null instead of a
                            // division-by-zero error.
                            result.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("RebatedMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("UnitNum")))), "折扣后单价"));
                            break;
                        case "Dept_Name":
                            // Tree name columns go through Util.AddTreeColumn with a depth from
                            // GetDepth based on the selector's current display value. index is
                            // passed by ref so the helper may change it for the columns it adds.
                            Util.AddTreeColumn(result, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref index);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(result, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref index);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(result, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref index);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(result, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref index);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(result, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref index);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(result, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref index);
                            break;
                        // Any other ticked field is selected as is and also added to GROUP BY.
                        // This splits the summed columns into one row per distinct combination of
                        // these fields.
                        default:
                            result.Columns.Add(DQSelectColumn.Field(item.Value));
                            result.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;

                    }
                    // index advances once per ticked item, after the switch, whichever case ran.
                    index++;
                }
            }
            // A second organization filter is added after the columns, covering buyer, production
            // unit, accounting unit and head office.
            AuthorizeUtil.AddOrganizationAuthorising(result, new string[] { "Buyer_Organization_ID", "ProductionUnit_Organization_ID", "AccountingUnit_Organization_ID", "HeadOffice_Organization_ID" });
            // Bill-date authorization is applied on the OrderTime field.
            SaleAuthorizeUtil.AddBillDateAuthorising(result, "OrderTime");
            #endregion
            // Clearing first keeps repeated queries from stacking extra auto columns on the grid.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Row grouping and paging follow the ticked flags. FindByText returns null if the text
            // no longer matches an item, which would throw here.
            mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
            return result;
        }
        /// <summary>
        /// 添加时间分隔
        /// </summary>
        /// <param name="vbox"></param>
        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // The control is kept so GetQueryDom can write the order-time bounds into it, and this
            // is the only place queryRange is assigned.
            queryRange = vbox.Add(new QueryDateRange());
        }

        /// <summary>
        /// 表格和汇总区域初始化处理
        /// </summary>
        /// <param name="form"></param>
        protected override void InitForm(HtmlForm form)
        {
            // The flag is set before base.InitForm so it is already on while the base sets up the
            // form.
            EnableExcelExport = true;
            base.InitForm(form);
        }
    }
}
