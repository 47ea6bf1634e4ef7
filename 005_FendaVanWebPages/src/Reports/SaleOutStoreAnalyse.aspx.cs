/*
 * Serves a report on sales outbound-store detail rows, with user-chosen filters, display fields
 * and formats. AddQueryControls and AddQueryDateRange create the controls and keep the tree
 * selects, the checkbox lists and the date range in fields. GetQueryDom needs those fields: it
 * reads the filters from the shared mQueryContainer, turns each ticked display field into grouped,
 * summed, averaged or tree columns, and adds organization and bill-date limits. GetQueryDom also
 * saves the load-time bounds in ViewState, where the filter set up by CreateQueryResult reads them
 * to trim the week labels of returned rows. OnLoad fills the three wrappage captions on the first
 * request, and GetQueryDom uses them to name the wrappage columns.
 */
namespace FendaVan.Web.Pages.Reports {

    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using FendaVan.Sale;
    using FendaVan.Sale.BL;
    using FendaVan.Sale.BO;
    using FendaVan.Sale.BO.Views;
    using FendaVan.Sale.NamedValueTemplate;
    using FendaVan.WebControls2;
    using FendaVan.WebControls2.QBELinks;
    using FendaVan.Web.Pages.Utils;
    using FendaVan.Web.Pages.WebControls;
    using FendaVan.WPFFrameworks.NameValueTemplate;

    /// <summary>
    /// 销售出库分析报表
    /// </summary>
    class SaleOutStoreAnalyse : ReportPageAuthorized<SaleOutStore_Detail_Analyse_View> {

        /// <summary>
        /// Lower load-time bound of the last query, held as text in ViewState so the value survives
        /// postbacks and the week-label filter installed by CreateQueryResult can read it.
        /// GetQueryDom stores the query input's ToString() here, and null means the user gave no
        /// lower bound.
        /// </summary>
        public string MinLoadTime {
            get {
                if (ViewState["MinLoadTime"] != null) {
                    string dr = ViewState["MinLoadTime"].ToString();
                    // The getter returns the stored text minus its last eight characters, so only
                    // that shorter prefix is compared with the week labels. Stored text shorter
                    // than eight characters makes Remove throw ArgumentOutOfRangeException,
                    // because its start index would be negative.
                    return dr.Remove(dr.Length - 8);
                }
                else {
                    return null;
                }
            }
            // The setter keeps the full text and trimming happens only on read, so each get trims
            // the same stored value afresh and never trims it twice.
            set { ViewState["MinLoadTime"] = value; }
        }
        /// <summary>
        /// Upper load-time bound, stored and trimmed the same way as MinLoadTime. The week-label
        /// filter uses it to cut off the end of a week that runs past the queried range.
        /// </summary>
        public string MaxLoadTime {
            get {
                if (ViewState["MaxLoadTime"] != null) {
                    string dr = ViewState["MaxLoadTime"].ToString();
                    return dr.Remove(dr.Length - 8);
                }
                else {
                    return null;
                }
            }
            set { ViewState["MaxLoadTime"] = value; }
        }
        /// <summary>
        /// Caption for the first wrappage column. It is set once in OnLoad on the first request and
        /// carried through postbacks by ViewState, so GetQueryDom can label the column without
        /// reading the name again.
        /// </summary>
        public string mTitle1 {
            get { return (string)ViewState["mTitle1"]; }
            set { ViewState["mTitle1"] = value; }
        }
        /// <summary>
        /// Caption for the second wrappage column, filled and kept like mTitle1.
        /// </summary>
        public string mTitle2 {
            get { return (string)ViewState["mTitle2"]; }
            set { ViewState["mTitle2"] = value; }
        }
        /// <summary>
        /// Caption for the third wrappage column, filled and kept like mTitle1.
        /// </summary>
        public string mTitle3 {
            get { return (string)ViewState["mTitle3"]; }
            set { ViewState["mTitle3"] = value; }
        }

        /// <summary>
        /// Display-field choices. Each item's value names a view field or the computed 价格差率 column,
        /// and GetQueryDom turns every selected item into result columns in list order.
        /// </summary>
        CheckBoxList ShowFieldList;
        /// <summary>
        /// Display-format choices read by GetQueryDom. The 平均单价 item is handed to the average-price
        /// helper, and the 合并单元格 item switches row grouping in the result grid.
        /// </summary>
        CheckBoxList ShowTypeList;
        /// <summary>
        /// Tree-classified selects kept as fields because GetQueryDom reads their DisplayValue
        /// twice: once to set container parameters and once to pick the depth of the matching tree
        /// column. They are assigned only in AddQueryControls, which must have run before any
        /// query.
        /// </summary>
        DFChoiceBox DeptSelect, GoodsClassSelect, Catalog33Select, Catalog34Select, BuyerClassSelect, ZoneSelect;
        /// <summary>
        /// 日期范围
        /// </summary>
        QueryDateRange queryRange;

        /// <summary>
        /// Page caption. RoleName is built from it, so changing the caption also changes the role
        /// name.
        /// </summary>
        protected override string Caption {
            get { return "销售出库单分析"; }
        }

        /// <summary>
        /// The role name is the storage-report prefix plus the caption, so the two always stay in
        /// step.
        /// </summary>
        protected override string RoleName {
            get { return "储运报表." + Caption; }
        }

        /// <summary>
        /// Excel export is switched on before the base form set-up runs, so the flag is already
        /// true during base initialization.
        /// </summary>
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form) {
            EnableExcelExport = true;
            base.InitForm(form);
        }

        /// <summary>
        /// A single auto column that lays out whatever columns the query returns. GetQueryDom
        /// clears the columns and calls this again on each run, because the selected display fields
        /// change the column set.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid) {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// Builds every filter control and both checkbox lists. Each filter is registered in
        /// mQueryContainer under a key naming the view field it limits, and is added to the custom
        /// layout under a layout key. The AutoLayoutConfig at the end lists those same layout keys
        /// by name to order them.
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel) {
            // Two cells for the tree-condition editors, placed side by side in a one-row,
            // two-column table that is added under the filter layout at the end.
            var row2CellPanels = new[] { new HLayoutPanel(), new HLayoutPanel() };
            var dateRowPanel = new TableLayoutPanel(1, 2);
            dateRowPanel.Add(0, 1, 0, 1, row2CellPanels[0]);
            dateRowPanel.Add(0, 1, 1, 2, row2CellPanels[1]);

            // Custom layout with customisation enabled. Every key added to it here is listed again
            // in the config built below.
            var useCustom = new CustomLayoutPanel("infor") { EnableCustom = true };
            // The load-time range writes its bounds to the container keys MinLoadTime and
            // MaxLoadTime and is passed today's date. GetQueryDom later reads these two keys for
            // the week-label bounds and for the date-range control.
            useCustom.Add("LoadTime", new DFLabel(mDFInfo.Fields["LoadTime"], 4),
            QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime", DateTime.Now.Date), false);
            // The arrival and production-start ranges use their own Min/Max keys and are given no
            // date argument.
            useCustom.Add("ArriveTime", new DFLabel(mDFInfo.Fields["ArriveTime"], 4),
                QueryCreator.TimeRange(mDFInfo.Fields["ArriveTime"], mQueryContainer, "MinArriveTime", "MaxArriveTime"), false);
            useCustom.Add("BeginProduceTime", new DFLabel(mDFInfo.Fields["BeginProduceTime"], 4),
                QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"), false);

            // Multi-select choice boxes convert each selected value with long.Parse, so every
            // value must be a whole number within the range of long or the parse throws. This
            // select is cast and kept in BuyerClassSelect for later use in GetQueryDom.
            BuyerClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID");
            useCustom.Add("BuyerClass_ID", new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4), BuyerClassSelect);
            // The buyer, head office, staff, store and similar ID filters follow the same pattern:
            // a multi-select choice box whose data source name is the second argument, wrapped in
            // a link that converts the values to long IDs.
            useCustom.Add("Buyer_ID", new DFLabel(mDFInfo.Fields["Buyer_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"), false);
            // Free-text filters such as buyer code and name are registered directly with Add and
            // have no value converter.
            useCustom.Add("Buyer_Code", new DFLabel(mDFInfo.Fields["Buyer_Code"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Buyer_Code"]), "Buyer_Code"), false);
            useCustom.Add("Buyer_Name", new DFLabel(mDFInfo.Fields["Buyer_Name"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Buyer_Name"]), "Buyer_Name"), false);
            useCustom.Add("Buyer_ShopNumber", new DFLabel(mDFInfo.Fields["Buyer_ShopNumber"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Buyer_ShopNumber"]), "Buyer_ShopNumber"), false);
            useCustom.Add("Goods_DisplayName", new DFLabel(mDFInfo.Fields["Goods_DisplayName"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_DisplayName"]), "Goods_DisplayName"), false);
            useCustom.Add("HeadOffice_ID", new DFLabel(mDFInfo.Fields["HeadOffice_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"), false);
            // The department and zone selects are kept as fields, like BuyerClassSelect, for the
            // tree parameters and tree depths in GetQueryDom.
            DeptSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID");
            useCustom.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"], 4), DeptSelect);
            ZoneSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID");
            useCustom.Add("Zone_ID", new DFLabel(mDFInfo.Fields["Zone_ID"], 4), ZoneSelect);
            useCustom.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"), false);
            useCustom.Add("Staff_ID2", new DFLabel(mDFInfo.Fields["Staff_ID2"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID2"], "员工全部"), s => long.Parse(s)), "Staff_ID2"), false);
            useCustom.Add("Staff_ID3", new DFLabel(mDFInfo.Fields["Staff_ID3"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID3"], "员工全部"), s => long.Parse(s)), "Staff_ID3"), false);
            useCustom.Add("Store_ID", new DFLabel(mDFInfo.Fields["Store_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库全部"), s => long.Parse(s)), "Store_ID"), false);
            // Cargo space values pass through unchanged (s => s). No numeric parse is applied, so
            // any text value is accepted.
            useCustom.Add("CargoSpace", new DFLabel(mDFInfo.Fields["CargoSpace"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"], "Sale_货位"), s => s), "CargoSpace"), false);
            useCustom.Add("TransportType_ID", new DFLabel(mDFInfo.Fields["TransportType_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["TransportType_ID"], "运输方式全部"), s => long.Parse(s)), "TransportType_ID"), false);
            useCustom.Add("Car_ID", new DFLabel(mDFInfo.Fields["Car_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Car_ID"], "车辆全部"), s => long.Parse(s)), "Car_ID"), false);
            // Pick-up type uses a name-value input built from the 提货方式 template instead of a
            // choice box.
            useCustom.Add("TakeGoods_Type", new DFLabel(mDFInfo.Fields["TakeGoods_Type"], 4), mQueryContainer.Add(QueryCreator.DFNameValueInput<Sale.NamedValueTemplate.提货方式>(mDFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"), false);
            useCustom.Add("DeliverAddress", new DFLabel(mDFInfo.Fields["DeliverAddress"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["DeliverAddress"]), "DeliverAddress"));
            useCustom.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"), false);
            useCustom.Add("CreateUser_ID", new DFLabel(mDFInfo.Fields["CreateUser_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CreateUser_ID"], "操作员"), s => long.Parse(s)), "CreateUser_ID"), false);
            // Yes/no filter built as a boolean combo box on the IsPresent field.
            useCustom.Add("IsPresent", new DFLabel(mDFInfo.Fields["IsPresent"], 4), mQueryContainer.Add(QueryCreator.DFBoolComboBox(mDFInfo.Fields["IsPresent"]), "IsPresent"), false);
            useCustom.Add("SaleKind_ID", new DFLabel(mDFInfo.Fields["SaleKind_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["SaleKind_ID"], "销售类型"), s => long.Parse(s)), "SaleKind_ID"), false);

            // Six items per row, laid out left to right.
            ShowFieldList = new CheckBoxList() {
                RepeatColumns = 6,
                RepeatDirection = RepeatDirection.Horizontal,
            };

            // The date parts of load time come first, so when chosen they lead the result columns.
            // WeekOfLoadTime yields the week label that the result filter later trims to the query
            // bounds.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["YearOfLoadTime"].Prompt, "YearOfLoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MonthOfLoadTime"].Prompt, "MonthOfLoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["WeekOfLoadTime"].Prompt, "WeekOfLoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfLoadTime"].Prompt, "DayOfLoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TenDaysOfLoadTime"].Prompt, "TenDaysOfLoadTime"));

            // Each item's text is the field prompt and its value is the field name. Plain items
            // fall to the default branch in GetQueryDom, which selects and groups by that value,
            // so the value must be a real field of the view.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_ID"].Prompt, "Order_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_ID"].Prompt, "SaleOutStore_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SystemSign_Name"].Prompt, "SystemSign_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ArriveTime"].Prompt, "ArriveTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreateDate"].Prompt, "CreateDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TakeGoods_Type"].Prompt, "TakeGoods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransportType_Name"].Prompt, "TransportType_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DriverTel"].Prompt, "DriverTel"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DeliverAddress"].Prompt, "DeliverAddress"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_ShopNumber"].Prompt, "Buyer_ShopNumber"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutStoreRemark"].Prompt, "OutStoreRemark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillFlowState"].Prompt, "BillFlowState"));

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxRate"].Prompt, "TaxRate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            // Quantity and money items such as MainUnitNum, UnitNum and Money are summed in
            // GetQueryDom rather than grouped by.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_DetailUnitNum"].Prompt, "Order_DetailUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            // Price and NotInclude_TaxPrice are not added as plain fields. GetQueryDom hands them
            // to the average-price helper instead.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["PolicyPrice"].Prompt, "PolicyPrice"));
            // A computed ratio with a literal caption and value. GetQueryDom matches the value
            // 价格差率 exactly, so this value and the case label there must stay identical.
            ShowFieldList.Items.Add(new ListItem("价格差率", "价格差率"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotInclude_TaxPrice"].Prompt, "NotInclude_TaxPrice"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotInclude_TaxMoney"].Prompt, "NotInclude_TaxMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name3"].Prompt, "Staff_Name3"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["IsLocked"].Prompt, "IsLocked"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CheckOutManner_Name"].Prompt, "CheckOutManner_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["IsPresent"].Prompt, "IsPresent"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RangWeight"].Prompt, "RangWeight"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RangMoney"].Prompt, "RangMoney"));
            // The list is placed before the optional wrappage item is added. Because the same list
            // object is passed, that later item still shows.
            useCustom.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);

            // WrappageAllNum is offered only when DipCenter.WrappageManageDip is not null.
            // Choosing it adds three columns in GetQueryDom.
            if (DipCenter.WrappageManageDip != null) {
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["WrappageAllNum"].Prompt, "WrappageAllNum"));
            }

            // Same six-per-row horizontal layout as the display-field list.
            ShowTypeList = new CheckBoxList() {
                RepeatColumns = 6,
                RepeatDirection = RepeatDirection.Horizontal,
            };
            useCustom.Add("ShowTypeList", new SimpleLabel("显示格式", 4), ShowTypeList);

            // Both lists are also registered in mQueryControls under their captions, in addition
            // to being placed in the layout.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // ListItem(text) also uses the text as its value. GetQueryDom finds this item by its
            // text, so renaming it makes FindByText return null there.
            ListItem MergeItem = new ListItem("合并单元格") {
                Selected = false
            };
            // Average unit price starts ticked.
            ListItem AvgItem = new ListItem("平均单价") {
                Selected = true
            };
            // The average-price item is listed first, then merge cells.
            ShowTypeList.Items.Add(AvgItem);
            ShowTypeList.Items.Add(MergeItem);

            // Create-date range with no date argument, stored under MinCreateDate and
            // MaxCreateDate.
            useCustom.Add("CreateDate", new DFLabel(mDFInfo.Fields["CreateDate"], 4),
                QueryCreator.TimeRange(mDFInfo.Fields["CreateDate"], mQueryContainer, "MinCreateDate", "MaxCreateDate"), false);

            // The goods class select is kept as a field for the tree parameter and depth in
            // GetQueryDom.
            GoodsClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID");
            useCustom.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4), GoodsClassSelect);
            // Both catalog selects read the shared 树形分类 source, narrowed by category type:
            // Catalog33 to 存货品牌 and Catalog34 to 产品线. Both pass the same trailing true to the
            // factory.
            Catalog33Select = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID");
            useCustom.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), Catalog33Select);
            Catalog34Select = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"],"树形分类", Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID");
            useCustom.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4), Catalog34Select);
            useCustom.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"), false);
            useCustom.Add("BatchNo_ID", new DFLabel(mDFInfo.Fields["BatchNo_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"), false);
            useCustom.Add("Goods_Code", new DFLabel(mDFInfo.Fields["Goods_Code"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            useCustom.Add("Goods_Name", new DFLabel(mDFInfo.Fields["Goods_Name"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"), false);
            useCustom.Add("TechnicalDescribe", new DFLabel(mDFInfo.Fields["TechnicalDescribe"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["TechnicalDescribe"]), "TechnicalDescribe"), false);
            useCustom.Add("Remark", new DFLabel(mDFInfo.Fields["Remark"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"), false);
            useCustom.Add("Order_ID", new DFLabel(mDFInfo.Fields["Order_ID"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Order_ID"]), "Order_ID"), false);
            useCustom.Add("CheckOutManner_ID", new DFLabel(mDFInfo.Fields["CheckOutManner_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CheckOutManner_ID"], "结算方式"), s => long.Parse(s)), "CheckOutManner_ID"), false);
            // Bill state accepts several states. Its starting value is computed by SetBillState
            // from the control itself before the control is placed.
            var BillState = mQueryContainer.Add(QueryCreator.特殊单据状态可多选(mDFInfo.Fields["BillState"], "销售出库单"), "BillState");
            BillState.Value = SaleUtil.SetBillState(BillState);
            useCustom.Add("BillState", new DFLabel(mDFInfo.Fields["BillState"], 4), BillState);
            useCustom.Add("SystemSign_ID", new DFLabel(mDFInfo.Fields["SystemSign_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), s => long.Parse(s)), "SystemSign_ID"));
            useCustom.Add("DriverTel", new DFLabel(mDFInfo.Fields["DriverTel"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["DriverTel"]), "DriverTel"), false);
            // The lock filter uses a fixed label text instead of the field prompt.
            useCustom.Add("IsLocked", new SimpleLabel("锁定", 4), mQueryContainer.Add(QueryCreator.DFBoolComboBox(mDFInfo.Fields["IsLocked"]), "IsLocked"), false);
            useCustom.Add("Labels", new DFLabel(mDFInfo.Fields["Labels"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"), false);
            useCustom.Add("OutStoreRemark", new DFLabel(mDFInfo.Fields["OutStoreRemark"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["OutStoreRemark"]), "OutStoreRemark"), false);
            useCustom.Add("BillFlowState", new DFLabel(mDFInfo.Fields["BillFlowState"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillFlowState"]), "BillFlowState"), false);
            useCustom.Add("BuyerOrder_ID", new DFLabel(mDFInfo.Fields["BuyerOrder_ID"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"));

            // Buyer tree conditions go into the left cell and are registered under $tree.
            mQueryContainer.Add(row2CellPanels[0].Add(new EntityTreeQbe(typeof(Buyer).GetID(), "添加购货客户分类条件")), "$tree");

            {
                // Goods tree conditions need their own Goods alias. AddAlias inner-joins that
                // alias where the root's Goods_ID equals Goods.ID, so conditions placed on the
                // alias limit the detail rows to the matching goods.
                var goods = new JoinAlias(typeof(Goods));
                mQueryContainer.Add(row2CellPanels[1].Add(new EntityTreeQbe(typeof(Goods).GetID(), goods, "添加存货分类条件") {
                    AddAlias = d => d.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID")),
                }), "$tree_GoodsClass");
            }
            
            // Four-column placement. The items are listed roughly in pairs, and this list sets the
            // layout order. Each name must match a key passed to useCustom.Add.
            AutoLayoutConfig cfg = new AutoLayoutConfig() { Cols = 4 };
            cfg.Items.Add(new AutoLayoutFieldConfig("LoadTime"));
            cfg.Items.Add(new AutoLayoutFieldConfig("CreateDate"));
            cfg.Items.Add(new AutoLayoutFieldConfig("ArriveTime"));
            cfg.Items.Add(new AutoLayoutFieldConfig("GoodsClass_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("BuyerClass_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Catalog33_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Buyer_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Catalog34_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Buyer_Code"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Buyer_Name"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Buyer_ShopNumber"));
            cfg.Items.Add(new AutoLayoutFieldConfig("BatchNo_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Goods_Code"));
            cfg.Items.Add(new AutoLayoutFieldConfig("HeadOffice_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Goods_Name"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Goods_DisplayName"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Dept_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("TechnicalDescribe"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Zone_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Remark"));
            cfg.Items.Add(new AutoLayoutFieldConfig("BuyerOrder_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Order_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Staff_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Staff_ID2"));
            cfg.Items.Add(new AutoLayoutFieldConfig("CheckOutManner_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Staff_ID3"));
            cfg.Items.Add(new AutoLayoutFieldConfig("BillState"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Store_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("SystemSign_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("SaleKind_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("CargoSpace"));
            cfg.Items.Add(new AutoLayoutFieldConfig("BeginProduceTime"));
            cfg.Items.Add(new AutoLayoutFieldConfig("DriverTel"));
            cfg.Items.Add(new AutoLayoutFieldConfig("TransportType_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("IsLocked"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Car_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("Labels"));
            cfg.Items.Add(new AutoLayoutFieldConfig("TakeGoods_Type"));
            cfg.Items.Add(new AutoLayoutFieldConfig("OutStoreRemark"));
            cfg.Items.Add(new AutoLayoutFieldConfig("DeliverAddress"));
            cfg.Items.Add(new AutoLayoutFieldConfig("BillFlowState"));
            cfg.Items.Add(new AutoLayoutFieldConfig("CreateUser_ID"));
            cfg.Items.Add(new AutoLayoutFieldConfig("IsPresent"));
            // The two checkbox lists span all four columns, so each takes a full row.
            cfg.Items.Add(new AutoLayoutFieldConfig("ShowFieldList") { ColSpan = 4, });
            cfg.Items.Add(new AutoLayoutFieldConfig("ShowTypeList") { ColSpan = 4, });
            // The config is attached before CreateLayout builds the panel from it.
            useCustom.Config = cfg;
            vPanel.Add(useCustom.CreateLayout());

            // The tree-condition row goes last, centered under the filters.
            vPanel.Add(dateRowPanel, new VLayoutOption(HorizontalAlign.Center));
        }
        /// <summary>
        /// Builds the query for one run, in a fixed order. First the tree parameters and load-time
        /// bounds are captured. Then the base query is built and one or more columns are added per
        /// ticked display field. Then further authorization limits are applied, and last the grid
        /// is reset to match.
        /// </summary>
        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom() {
            // Each tree select's display value is written to the container parameters under its
            // tree name before base.GetQueryDom runs. The same values set the tree-column depths
            // later in the loop.
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // The load-time bounds are saved as text for the week-label filter. A missing input
            // saves null, which the filter treats as no bound.
            this.MinLoadTime = mQueryContainer.GetInput("MinLoadTime") != null ? mQueryContainer.GetInput("MinLoadTime").ToString() : null;
            this.MaxLoadTime = mQueryContainer.GetInput("MaxLoadTime") != null ? mQueryContainer.GetInput("MaxLoadTime").ToString() : null;
            // The same bounds go to the date-range control as nullable dates. The as-cast yields
            // null when the input is absent or is not a DateTime.
            queryRange.QueryBeginDate = (mQueryContainer.GetInput("MinLoadTime") as DateTime?);
            queryRange.QueryEndDate = (mQueryContainer.GetInput("MaxLoadTime") as DateTime?);
            var dom = base.GetQueryDom();
            // Department, staff and system-sign organization limits are applied before the display
            // columns are added.
            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID");
            // colIndex tracks the position the next added column will take. It starts after the
            // columns the base query already has, so SumColumnsIndex records real column
            // positions.
            int colIndex = dom.Columns.Count;
            foreach (ListItem item in this.ShowFieldList.Items) {
                if (item.Selected) {
                    switch (item.Value) {
                        // Price goes to the average-price helper with Money over UnitNum,
                        // captioned 价格. ShowTypeList and the 平均单价 text are passed along so the
                        // helper receives the format choice.
                        case "Price": FendaVan.Web.Pages.Utils.SaleUtil.CreateAvgPriceColumn_WhenNeed(dom, this.ShowTypeList, "平均单价", "Money", "UnitNum", "价格", item); break;
                        // The tax-excluded price does the same, using NotInclude_TaxMoney over
                        // UnitNum and the caption 不含税单价.
                        case "NotInclude_TaxPrice": FendaVan.Web.Pages.Utils.SaleUtil.CreateAvgPriceColumn_WhenNeed(dom, this.ShowTypeList, "平均单价", "NotInclude_TaxMoney", "UnitNum", "不含税单价", item); break;
                        case "MainUnitNum":
                        case "SecondaryUnit1Num":
                        case "UnitNum":
                        case "Order_DetailUnitNum":
                        case "StatisticUnitNum":
                        case "Money":
                        case "RebatedMoney":
                        case "NotInclude_TaxMoney":
                        case "RangWeight":
                        case "RangMoney":
                            // Quantity and money fields are summed, not grouped, and the position
                            // of each sum column is recorded in SumColumnsIndex.
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value, null));
                            SumColumnsIndex.Add(colIndex);
                            break;
                        // Price variance is the average rebated price per unit, minus the policy
                        // price, divided by that same average. For example, 1000 rebated money
                        // over 100 units gives an average of 10; with a policy price of 8 the
                        // result is (10-8)/10 = 0.2. NullIfZero stops a division by zero when the
                        // summed units or the average are 0.
                        case "价格差率":
                            // PolicyPrice is used outside an aggregate, so it is added to GROUP
                            // BY here.
                            dom.GroupBy.Expressions.Add(DQExpression.Field("PolicyPrice"));
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Subtract(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("RebatedMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("UnitNum")))), DQExpression.Field("PolicyPrice")), DQExpression.NullIfZero(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("RebatedMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("UnitNum")))))), "价格差率"));
                            break;
                        // Each tree-name field adds a tree column at a depth that GetDepth picks
                        // from the default depth and the select's display value. colIndex is
                        // passed by ref so the helper can move it past any columns it adds, and
                        // the loop's own increment still follows.
                        case "Dept_Name": Sale.BL.Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref colIndex); break;
                        case "BuyerClass_Name": Sale.BL.Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref colIndex); break;
                        case "GoodsClass_Name": Sale.BL.Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref colIndex); break;
                        case "Zone_Name": Sale.BL.Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref colIndex); break;
                        case "Catalog33_Name": Sale.BL.Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref colIndex); break;
                        case "Catalog34_Name": Sale.BL.Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref colIndex); break;
                        // Wrappage adds three grouped columns, captioned from the ViewState
                        // titles. The two explicit increments plus the loop's one move colIndex by
                        // three, one per column.
                        case "WrappageAllNum":
                            dom.Columns.Add(DQSelectColumn.Field("WrappageAllNum", mTitle1));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("WrappageAllNum"));
                            colIndex++;
                            dom.Columns.Add(DQSelectColumn.Field("Wrappage2AllNum", mTitle2));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Wrappage2AllNum"));
                            colIndex++;
                            dom.Columns.Add(DQSelectColumn.Field("Wrappage3AllNum", mTitle3));
                            dom.GroupBy.Expressions.Add(DQExpression.Field("Wrappage3AllNum"));
                            break;
                        default:
                            // Any other field is selected and grouped by as a plain dimension.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // Advances past the column just added, so every selected item moves colIndex
                    // at least once.
                    colIndex++;
                }
            }

            // Buyer and store organization limits and the load-time bill-date limit are added
            // after the display columns.
            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID", "Store_Organization_ID");
            FendaVan.Web.Pages.Utils.SaleAuthorizeUtil.AddBillDateAuthorising(dom, "LoadTime");
            // The columns are rebuilt on each run so the auto column reflects the new selection.
            mResultGrid.Columns.Clear();
            this.CreateGridColumns(this.mResultGrid);
            // Row merging follows the 合并单元格 checkbox, found by its text. If that text changes,
            // FindByText returns null and reading Selected throws.
            this.mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            return dom;
        }

        /// <summary>
        /// Keeps the date-range control so GetQueryDom can set its begin and end dates. GetQueryDom
        /// dereferences this field, so this override must have run first.
        /// </summary>
        protected override void AddQueryDateRange(VLayoutPanel vbox) {
            this.queryRange = vbox.Add(new QueryDateRange());
        }

        /// <summary>
        /// After the base result area is built, installs a filter that rewrites the week labels in
        /// each returned table.
        /// </summary>
        protected override void CreateQueryResult(VLayoutPanel vPanel) {
            base.CreateQueryResult(vPanel);
            mResultGrid.DataFilter = (DFDataTable tbl) => {
                string minDate;
                string maxDate;
                // Walks every cell, but acts only on the WeekOfLoadTime column and only when its
                // value is non-null.
                for (int i = 0; i < tbl.Rows.Count; i++) {
                    for (int j = 0; j < tbl.Columns.Count; j++) {
                        var dr = tbl.Rows[i];
                        if ("WeekOfLoadTime" == tbl.Columns[j].Name && dr["WeekOfLoadTime"] != null) {
                            // The label is split on '～' into a start and an end. A label without
                            // that mark yields a single part, and reading weeks[1] then throws
                            // IndexOutOfRangeException.
                            string[] weeks = ((string)dr["WeekOfLoadTime"]).Split('～');
                            // The start is clamped up to the query's lower load-time bound.
                            // String.Compare orders text, so this matches date order only while
                            // both sides share the same sortable layout. A week that begins before
                            // the bound shows the bound as its start, so the label covers only the
                            // queried days.
                            if (this.MinLoadTime != null && String.Compare(weeks[0], this.MinLoadTime) < 0) {
                                minDate = this.MinLoadTime;
                            }
                            else {
                                minDate =weeks[0];
                            }
                            // The end is clamped down to the upper bound in the same way, so a
                            // week running past the queried range ends at that bound.
                            if (this.MaxLoadTime != null && String.Compare(weeks[1], this.MaxLoadTime) > 0) {
                                maxDate = this.MaxLoadTime;
                            }
                            else {
                                maxDate = weeks[1];
                            }
                            // The rewritten label keeps the same separator, so it reads like the
                            // original week text.
                            dr["WeekOfLoadTime"] = minDate + "～" + maxDate;
                        }
                    }
                }
            };
        }

        /// <summary>
        /// On the first request only, loads the three wrappage names and falls back to 包装物1, 包装物2
        /// and 包装物3 when a name is null or empty. ViewState then carries them through postbacks.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if (!IsPostBack) {
                mTitle1 = FendaVan.Sale.BL.Util.GetWrappageName("Name1");
                mTitle1 = string.IsNullOrEmpty(mTitle1) ? "包装物1" : mTitle1;
                mTitle2 = FendaVan.Sale.BL.Util.GetWrappageName("Name2");
                mTitle2 = string.IsNullOrEmpty(mTitle2) ? "包装物2" : mTitle2;
                mTitle3 = FendaVan.Sale.BL.Util.GetWrappageName("Name3");
                mTitle3 = string.IsNullOrEmpty(mTitle3) ? "包装物3" : mTitle3;
            }
        }
    }
}
