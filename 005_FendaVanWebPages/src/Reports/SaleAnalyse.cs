/*
 * Builds a sales-analysis report over sale-detail rows: a long query form, a choice of which
 * fields to show, and a result grid. AddQueryControls registers the filter inputs with
 * mQueryContainer and keeps the tree-style selectors, the weekday picker and the two check-box
 * lists in fields. GetQueryDom then reads those fields, turns each ticked display field into a
 * grouped, summed or averaged column, and adds authorisation and weekday conditions. The grid's
 * DataFilter, set in CreateQueryResult, reformats money columns and clips week labels to the
 * entry-time range that GetQueryDom copied into queryRange. AddQueryControls and AddQueryDateRange
 * must both have run before GetQueryDom, and GetQueryDom must run before the filter.
 */
namespace FendaVan.Web.Pages.Reports {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using FendaVan.WebControls2;
    using TSS = Forks.EnterpriseServices.SqlDoms;
    using Money = Forks.Utils.Money<FendaVan.WPFFrameworks.金额>;
    using FendaVan.Web.Pages;
    using FendaVan.Web.Pages.WebControls;
    
    
    /// <summary>
    /// SaleAnalyse。销售分析报表
    /// </summary>
    public class SaleAnalyse : ReportPageAuthorized<FendaVan.Sale.BO.Views.AccountBill_Detail_Analyse_View> {
        
        /// <summary>
        /// Kept as a field rather than only registered in the container, because GetQueryDom reads
        /// its DisplayValue twice: once for the container parameter and once for the tree depth of
        /// the Dept_Name column.
        /// </summary>
        private DFChoiceBox DeptSelect;
        
        /// <summary>
        /// Zone selector; GetQueryDom reads its DisplayValue for the "Zone" container parameter and
        /// for the depth passed to the Zone_Name tree column.
        /// </summary>
        private DFChoiceBox ZoneSelect;
        
        /// <summary>
        /// Goods-class selector; its DisplayValue feeds the "GoodsClass" container parameter and
        /// the depth of the GoodsClass_Name tree column.
        /// </summary>
        private DFChoiceBox GoodsClassSelect;
        
        /// <summary>
        /// Tree-category selector for Catalog33_ID; GetQueryDom uses its DisplayValue for the
        /// "Catalog33" parameter and the Catalog33_Name column depth.
        /// </summary>
        private DFChoiceBox Catalog33Select;
        
        /// <summary>
        /// Weekday picker that is never added to mQueryContainer, so it adds no condition by
        /// itself; GetQueryDom adds a weekday test on EntryTime only when it holds a value.
        /// </summary>
        private DFNamedValueInput<FendaVan.Sale.NamedValueTemplate.星期列表> WeekSelect;
        
        /// <summary>
        /// Tree-category selector for Catalog34_ID; read in GetQueryDom the same way as
        /// Catalog33Select, under the "Catalog34" name.
        /// </summary>
        private DFChoiceBox Catalog34Select;
        
        /// <summary>
        /// Buyer-class selector; GetQueryDom reads its DisplayValue for the "BuyerClass" parameter
        /// and the BuyerClass_Name column depth.
        /// </summary>
        private DFChoiceBox BuyerClassSelect;
        
        /// <summary>
        /// Each item's Value is a field name or a computed-column key, and GetQueryDom walks the
        /// items in list order, so the order here is the column order of the result.
        /// </summary>
        private CheckBoxList ShowFieldList;
        
        /// <summary>
        /// Holds two options looked up by their text in GetQueryDom and the two price helpers, so
        /// renaming either text makes FindByText return null and those reads throw.
        /// </summary>
        private CheckBoxList ShowTypeList;
        
        /// <summary>
        /// Created in AddQueryDateRange; GetQueryDom stores the entry-time bounds in it and the
        /// grid's DataFilter reads them to clip week labels.
        /// </summary>
        private QueryDateRange queryRange;
        
        /// <summary>
        /// 获取报表名称
        /// </summary>
        protected override string Caption {
            get {
                return "销售分析";
            }
        }
        
        /// <summary>
        /// 获取报表权限名
        /// </summary>
        protected override string RoleName {
            get {
                // The permission name is a fixed prefix joined to Caption, so changing the caption
                // also changes the role the user must hold.
                return ("财务报表." + Caption);
            }
        }
        
        /// <summary>
        /// 主窗体初始化事件处理器
        /// </summary>
        /// <param name="form">主窗体对象</param>
        protected override void InitForm(HtmlForm form) {
            // Turned on ahead of base.InitForm, so the flag is already true while that call runs.
            EnableExcelExport = true;
            base.InitForm(form);
        }
        
        /// <summary>
        /// 创建查询结果栏位
        /// </summary>
        /// <param name="grid">查询结果栏位</param>
        protected override void CreateGridColumns(DFBrowseGrid grid) {
            // The grid gets one auto column only; GetQueryDom clears the columns and calls this
            // again on every query, so the shown columns follow that query's select list.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        
        /// <summary>
        /// AddQueryControls{begin}#@Add Query Controls from here.#{end}"/>
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel) {
            // Two horizontal panels side by side in a one-row, two-column table: the buyer-class
            // tree condition goes in the left cell and the goods-class tree condition in the right
            // one; the table is placed below the field layout at the end.
            HLayoutPanel _tree = new HLayoutPanel();
            HLayoutPanel _tree_GoodsClass = new HLayoutPanel();
            TableLayoutPanel _layout = new TableLayoutPanel(1, 2);
            _layout.Add(0, 1, 0, 1, _tree);
            _layout.Add(0, 1, 1, 2, _tree_GoodsClass);
            // Every filter is added under a key that must match an entry in the AutoLayoutConfig
            // built at the end of this method; that config decides where each field appears.
            CustomLayoutPanel _infor = new CustomLayoutPanel("infor");
            _infor.EnableCustom = true;
            // Multi-select link: the lambda turns each selected value string into a long, so a
            // value that is not a number throws FormatException when parsed. The same pattern is
            // used for every ChoiceBoxMultiSelectLink in this method.
            _infor.Add("Goods_ID", new DFLabel(this.mDFInfo.Fields["Goods_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Goods_ID"], "存货全部"), ((s) => {
                        return long.Parse(s);
                    })), "Goods_ID"), false);
            // Plain text-box filters are registered in mQueryContainer under the same key as their
            // field name, so the base query can match the input to the field.
            _infor.Add("Goods_Code", new DFLabel(this.mDFInfo.Fields["Goods_Code"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            _infor.Add("Goods_Name", new DFLabel(this.mDFInfo.Fields["Goods_Name"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_Name"]), "Goods_Name"), false);
            _infor.Add("BuyerReceiptBillNo", new DFLabel(this.mDFInfo.Fields["BuyerReceiptBillNo"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["BuyerReceiptBillNo"]), "BuyerReceiptBillNo"), false);
            _infor.Add("Goods_DisplayName", new DFLabel(this.mDFInfo.Fields["Goods_DisplayName"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_DisplayName"]), "Goods_DisplayName"), false);
            _infor.Add("TechnicalDescribe", new DFLabel(this.mDFInfo.Fields["TechnicalDescribe"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["TechnicalDescribe"]), "TechnicalDescribe"), false);
            _infor.Add("Remark", new DFLabel(this.mDFInfo.Fields["Remark"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Remark"]), "Remark"), false);
            _infor.Add("Labels", new DFLabel(this.mDFInfo.Fields["Labels"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Labels"]), "Labels"), false);
            // The OrderType input gets a default InputArgument picked from two module checks: both
            // "KFC" and "Mc" present gives "快餐", only "KFC" or only "Mc" each give their own
            // string, and neither gives "分销".
            FendaVan.WebControls2.DFNamedValueInput<FendaVan.Sale.NamedValueTemplate.订单类型> OrderTypeRef = mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFNameValueInput<FendaVan.Sale.NamedValueTemplate.订单类型>(this.mDFInfo.Fields["OrderType"]), "OrderType");
            // HasModule is called again in each branch. By the third test "KFC" is already known
            // to be false, so that test in effect checks only "Mc".
            if (((FendaVan.Sale.BL.Util.HasModule("KFC") 
                        && (FendaVan.Sale.BL.Util.HasModule("Mc") == true))))
            {
                OrderTypeRef.InputArgument = "快餐";
            }
            else
            {
                if (((FendaVan.Sale.BL.Util.HasModule("KFC") 
                            && (FendaVan.Sale.BL.Util.HasModule("Mc") == false))))
                {
                    OrderTypeRef.InputArgument = "肯德基快餐";
                }
                else
                {
                    if (((FendaVan.Sale.BL.Util.HasModule("KFC") 
                                == false) 
                                && (FendaVan.Sale.BL.Util.HasModule("Mc") == true)))
                    {
                        OrderTypeRef.InputArgument = "麦当劳快餐";
                    }
                    else
                    {
                        OrderTypeRef.InputArgument = "分销";
                    }
                }
            }
            // The input is created and given its InputArgument before it is placed in the layout;
            // this Add call has no trailing false argument, unlike the text-box rows.
            _infor.Add("OrderType", new DFLabel(this.mDFInfo.Fields["OrderType"], 4), OrderTypeRef);
            // SaleOutStoreType takes the same four-way module choice as OrderType, with the same
            // strings in the same order, so the two inputs stay aligned.
            FendaVan.WebControls2.DFNamedValueInput<FendaVan.Sale.NamedValueTemplate.出库单类型> SaleOutStoreTypeRef = mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFNameValueInput<FendaVan.Sale.NamedValueTemplate.出库单类型>(this.mDFInfo.Fields["SaleOutStoreType"]), "SaleOutStoreType");
            if (((FendaVan.Sale.BL.Util.HasModule("KFC") 
                        && (FendaVan.Sale.BL.Util.HasModule("Mc") == true))))
            {
                SaleOutStoreTypeRef.InputArgument = "快餐";
            }
            else
            {
                if (((FendaVan.Sale.BL.Util.HasModule("KFC") 
                            && (FendaVan.Sale.BL.Util.HasModule("Mc") == false))))
                {
                    SaleOutStoreTypeRef.InputArgument = "肯德基快餐";
                }
                else
                {
                    if (((FendaVan.Sale.BL.Util.HasModule("KFC") 
                                == false) 
                                && (FendaVan.Sale.BL.Util.HasModule("Mc") == true)))
                    {
                        SaleOutStoreTypeRef.InputArgument = "麦当劳快餐";
                    }
                    else
                    {
                        SaleOutStoreTypeRef.InputArgument = "分销";
                    }
                }
            }
            // Placed after its InputArgument is set, in the same way as the OrderType input above.
            _infor.Add("SaleOutStoreType", new DFLabel(this.mDFInfo.Fields["SaleOutStoreType"], 4), SaleOutStoreTypeRef);
            // Store filter: multi-select choice box whose values are parsed to long ids like the
            // goods filter.
            _infor.Add("Store_ID", new DFLabel(this.mDFInfo.Fields["Store_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Store_ID"], "授权仓库全部"), ((s) => {
                        return long.Parse(s);
                    })), "Store_ID"), false);
            // AccountBill_ID is filtered through a free-text box, not a choice box, so the user
            // types the value directly.
            _infor.Add("AccountBill_ID", new DFLabel(this.mDFInfo.Fields["AccountBill_ID"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["AccountBill_ID"]), "AccountBill_ID"), false);
            _infor.Add("Contract_ID", new DFLabel(this.mDFInfo.Fields["Contract_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Contract_ID"], "销售合同"), ((s) => {
                        return long.Parse(s);
                    })), "Contract_ID"), false);
            _infor.Add("AccountingUnit_ID", new DFLabel(this.mDFInfo.Fields["AccountingUnit_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), ((s) => {
                        return long.Parse(s);
                    })), "AccountingUnit_ID"), false);
            _infor.Add("Car_ID", new DFLabel(this.mDFInfo.Fields["Car_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Car_ID"], "车辆"), ((s) => {
                        return long.Parse(s);
                    })), "Car_ID"), false);
            _infor.Add("Staff_ID2", new DFLabel(this.mDFInfo.Fields["Staff_ID2"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Staff_ID2"], "员工全部"), ((s) => {
                        return long.Parse(s);
                    })), "Staff_ID2"), false);
            _infor.Add("Staff_ID3", new DFLabel(this.mDFInfo.Fields["Staff_ID3"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Staff_ID3"], "员工全部"), ((s) => {
                        return long.Parse(s);
                    })), "Staff_ID3"), false);
            // Bill state uses a multi-select named-value input. Its starting Value comes from
            // SaleUtil.SetBillState, which is passed the control it configures.
            FendaVan.WebControls2.DFNamedValueInput<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> BillStateRef = mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.一般单据状态可多选(this.mDFInfo.Fields["BillState"], true, false), "BillState");
            BillStateRef.Value = FendaVan.Web.Pages.Utils.SaleUtil.SetBillState(BillStateRef);
            _infor.Add("BillState", new DFLabel(this.mDFInfo.Fields["BillState"], 4), BillStateRef);
            _infor.Add("Buyer_ID", new DFLabel(this.mDFInfo.Fields["Buyer_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), ((s) => {
                        return long.Parse(s);
                    })), "Buyer_ID"), false);
            _infor.Add("Buyer_Code", new DFLabel(this.mDFInfo.Fields["Buyer_Code"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Buyer_Code"]), "Buyer_Code"), false);
            _infor.Add("Buyer_Name", new DFLabel(this.mDFInfo.Fields["Buyer_Name"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Buyer_Name"]), "Buyer_Name"), false);
            _infor.Add("HeadOffice_ID", new DFLabel(this.mDFInfo.Fields["HeadOffice_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["HeadOffice_ID"], "授权往来客户"), ((s) => {
                        return long.Parse(s);
                    })), "HeadOffice_ID"), false);
            // TimeRange registers two inputs, MinCreateTime and MaxCreateTime, in mQueryContainer
            // and returns one control holding both; the other time ranges below follow the same
            // naming.
            _infor.Add("CreateTime", new DFLabel(this.mDFInfo.Fields["CreateTime"], 4), FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(this.mDFInfo.Fields["CreateTime"], mQueryContainer, "MinCreateTime", "MaxCreateTime"), false);
            _infor.Add("SourceBillID", new DFLabel(this.mDFInfo.Fields["SourceBillID"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["SourceBillID"]), "SourceBillID"), false);
            _infor.Add("SourceBillType", new DFLabel(this.mDFInfo.Fields["SourceBillType"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["SourceBillType"]), "SourceBillType"), false);
            _infor.Add("OrderTime", new DFLabel(this.mDFInfo.Fields["OrderTime"], 4), FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(this.mDFInfo.Fields["OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime"), false);
            _infor.Add("LoadTime", new DFLabel(this.mDFInfo.Fields["LoadTime"], 4), FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(this.mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime"), false);
            _infor.Add("ArriveTime", new DFLabel(this.mDFInfo.Fields["ArriveTime"], 4), FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(this.mDFInfo.Fields["ArriveTime"], mQueryContainer, "MinArriveTime", "MaxArriveTime"), false);
            _infor.Add("Order_ID", new DFLabel(this.mDFInfo.Fields["Order_ID"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["Order_ID"]), "Order_ID"), false);
            _infor.Add("SaleOutStore_ID", new DFLabel(this.mDFInfo.Fields["SaleOutStore_ID"], 4), mQueryContainer.Add(new DFTextBox(this.mDFInfo.Fields["SaleOutStore_ID"]), "SaleOutStore_ID"), false);
            // Unlike the other ranges, EntryTime also passes today's date (DateTime.Now.Date).
            // GetQueryDom reads back MinEntryTime and MaxEntryTime by these exact names into
            // queryRange.
            _infor.Add("EntryTime", new DFLabel(this.mDFInfo.Fields["EntryTime"], 4), FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(this.mDFInfo.Fields["EntryTime"], mQueryContainer, "MinEntryTime", "MaxEntryTime", System.DateTime.Now.Date), false);
            // Built directly rather than through QueryCreator and kept out of mQueryContainer;
            // EnableTopItem adds a top entry to the list, and the weekday condition is added only
            // when Value has a value.
            this.WeekSelect = new DFNamedValueInput<FendaVan.Sale.NamedValueTemplate.星期列表>();
            this.WeekSelect.EnableTopItem = true;
            // Uses a SimpleLabel with fixed text because no view field stands behind the weekday
            // picker.
            _infor.Add("WeekSelection", new SimpleLabel("星期列表", 4), WeekSelect);
            _infor.Add("CreateDate", new DFLabel(this.mDFInfo.Fields["CreateDate"], 4), FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(this.mDFInfo.Fields["CreateDate"], mQueryContainer, "MinCreateDate", "MaxCreateDate"), false);
            _infor.Add("SystemSign_ID", new DFLabel(this.mDFInfo.Fields["SystemSign_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), ((s) => {
                        return long.Parse(s);
                    })), "SystemSign_ID"));
            // Registered in mQueryContainer like the other links, and also kept in a field. The
            // cast relies on AddLink returning the DFChoiceBox it was given; any other return type
            // would throw InvalidCastException here.
            this.DeptSelect = ((DFChoiceBox)(mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Dept_ID"], "授权部门"), ((s) => {
                            return long.Parse(s);
                        })), "Dept_ID")));
            _infor.Add("Dept_ID", new DFLabel(this.mDFInfo.Fields["Dept_ID"], 4), this.DeptSelect);
            _infor.Add("DriverTel", new DFLabel(this.mDFInfo.Fields["DriverTel"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["DriverTel"]), "DriverTel"), false);
            // Zone selector is kept the same way as DeptSelect, for the Zone parameter and tree
            // depth in GetQueryDom.
            this.ZoneSelect = ((DFChoiceBox)(mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Zone_ID"], "地区全部"), ((s) => {
                            return long.Parse(s);
                        })), "Zone_ID")));
            _infor.Add("Zone_ID", new DFLabel(this.mDFInfo.Fields["Zone_ID"], 4), this.ZoneSelect);
            _infor.Add("Staff_ID", new DFLabel(this.mDFInfo.Fields["Staff_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Staff_ID"], "授权员工"), ((s) => {
                        return long.Parse(s);
                    })), "Staff_ID"), false);
            // Buyer-class selector is kept in BuyerClassSelect for the BuyerClass parameter and
            // tree depth.
            this.BuyerClassSelect = ((DFChoiceBox)(mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), ((s) => {
                            return long.Parse(s);
                        })), "BuyerClass_ID")));
            _infor.Add("BuyerClass_ID", new DFLabel(this.mDFInfo.Fields["BuyerClass_ID"], 4), this.BuyerClassSelect);
            // Goods-class selector is kept in GoodsClassSelect for the GoodsClass parameter and
            // tree depth.
            this.GoodsClassSelect = ((DFChoiceBox)(mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), ((s) => {
                            return long.Parse(s);
                        })), "GoodsClass_ID")));
            _infor.Add("GoodsClass_ID", new DFLabel(this.mDFInfo.Fields["GoodsClass_ID"], 4), this.GoodsClassSelect);
            // Both Catalog33 and Catalog34 draw from the "树形分类" source; they are told apart by the
            // tree-category kind name passed in (存货品牌 here, 产品线 for Catalog34) and the trailing
            // true argument.
            this.Catalog33Select = ((DFChoiceBox)(mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Catalog33_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), ((s) => {
                            return long.Parse(s);
                        })), "Catalog33_ID")));
            _infor.Add("Catalog33_ID", new DFLabel(this.mDFInfo.Fields["Catalog33_ID"], 4), this.Catalog33Select);
            this.Catalog34Select = ((DFChoiceBox)(mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Catalog34_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), ((s) => {
                            return long.Parse(s);
                        })), "Catalog34_ID")));
            _infor.Add("Catalog34_ID", new DFLabel(this.mDFInfo.Fields["Catalog34_ID"], 4), this.Catalog34Select);
            _infor.Add("TakeGoods_Type", new DFLabel(this.mDFInfo.Fields["TakeGoods_Type"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFNameValueInput<FendaVan.Sale.NamedValueTemplate.提货方式>(this.mDFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"), false);
            _infor.Add("TransportType_ID", new DFLabel(this.mDFInfo.Fields["TransportType_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["TransportType_ID"], "运输方式"), ((s) => {
                        return long.Parse(s);
                    })), "TransportType_ID"), false);
            _infor.Add("BillRemark", new DFLabel(this.mDFInfo.Fields["BillRemark"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["BillRemark"]), "BillRemark"), false);
            _infor.Add("InvoiceState", new DFLabel(this.mDFInfo.Fields["InvoiceState"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFNameValueInput<FendaVan.Sale.NamedValueTemplate.开票状态>(this.mDFInfo.Fields["InvoiceState"]), "InvoiceState"), false);
            // PriceSource uses a plain DFChoiceBox bound to the field, fixed at 130 pixels wide,
            // instead of a QueryCreator helper.
            _infor.Add("PriceSource", new DFLabel(this.mDFInfo.Fields["PriceSource"], 4), mQueryContainer.Add(new DFChoiceBox(this.mDFInfo.Fields["PriceSource"])
                        {
                            Width = Unit.Pixel(130)
                        }, "PriceSource"), false);
            // IsPresent is filtered through a boolean combo box from QueryCreator.
            _infor.Add("IsPresent", new DFLabel(this.mDFInfo.Fields["IsPresent"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFBoolComboBox(this.mDFInfo.Fields["IsPresent"]), "IsPresent"), false);
            _infor.Add("BuyerOrder_ID", new DFLabel(this.mDFInfo.Fields["BuyerOrder_ID"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"));
            _infor.Add("CheckOutManner_ID", new DFLabel(this.mDFInfo.Fields["CheckOutManner_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["CheckOutManner_ID"], "结算方式"), ((s) => {
                        return long.Parse(s);
                    })), "CheckOutManner_ID"), false);
            _infor.Add("SaleKind_ID", new DFLabel(this.mDFInfo.Fields["SaleKind_ID"], 4), mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["SaleKind_ID"], "销售类型"), ((s) => {
                        return long.Parse(s);
                    })), "SaleKind_ID"), false);
            // Buyer-class tree condition, placed in the left tree panel and registered under
            // "$tree"; it is keyed by the type id of Buyer.
            mQueryContainer.Add(_tree.Add(new FendaVan.Web.Pages.WebControls.EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Buyer)), "添加购货客户分类条件")), "$tree");
            // The same goods alias is passed to the tree control and captured by AddAlias, so the
            // goods-class conditions and the join refer to one alias.
            JoinAlias goods = new JoinAlias(typeof(FendaVan.Sale.BO.Goods));
            mQueryContainer.Add(_tree_GoodsClass.Add(new FendaVan.Web.Pages.WebControls.EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Goods)), goods, "添加存货分类条件") {
                        AddAlias = ((d) => {
                            // Inner-joins Goods on root Goods_ID = goods.ID so the goods-class
                            // tree conditions can refer to goods columns. With an inner join, a
                            // detail row with no matching goods row drops out of the result.
                            d.From.AddJoin(TSS.JoinType.Inner, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID"));
                        })
                    }), "$tree_GoodsClass");
            // ShopNumber is added to the layout after the tree controls; its position on the page
            // still comes from the layout config below.
            _infor.Add("ShopNumber", new DFLabel(this.mDFInfo.Fields["ShopNumber"], 4), mQueryContainer.Add(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(this.mDFInfo.Fields["ShopNumber"]), "ShopNumber"));
            // Check boxes laid out six per row, left to right. Most items use the view field's
            // Prompt as text and the field name as value, and that value is the key GetQueryDom
            // switches on.
            this.ShowFieldList = new CheckBoxList();
            this.ShowFieldList.RepeatColumns = 6;
            this.ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["YearOfEntryTime"].Prompt, "YearOfEntryTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["MonthOfEntryTime"].Prompt, "MonthOfEntryTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["WeekOfEntryTime"].Prompt, "WeekOfEntryTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["DayOfEntryTime"].Prompt, "DayOfEntryTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["TenDaysOfEntryTime"].Prompt, "TenDaysOfEntryTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["AccountBill_ID"].Prompt, "AccountBill_ID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SourceBillType"].Prompt, "SourceBillType"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SourceBillID"].Prompt, "SourceBillID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SaleOutStore_ID"].Prompt, "SaleOutStore_ID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BuyerReceiptBillNo"].Prompt, "BuyerReceiptBillNo"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["OrderType"].Prompt, "OrderType"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Order_ID"].Prompt, "Order_ID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Contract_ID"].Prompt, "Contract_ID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SystemSign_Name"].Prompt, "SystemSign_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["ArriveTime"].Prompt, "ArriveTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["CreateDate"].Prompt, "CreateDate"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Staff_Name3"].Prompt, "Staff_Name3"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["DriverTel"].Prompt, "DriverTel"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["DeliverAddress"].Prompt, "DeliverAddress"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["CheckOutManner_Name"].Prompt, "CheckOutManner_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["TakeGoods_Type"].Prompt, "TakeGoods_Type"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["CheckOutManner_ID"].Prompt, "CheckOutManner_ID"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["TransportType_Name"].Prompt, "TransportType_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BillRemark"].Prompt, "BillRemark"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Unit"].Prompt, "Unit"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["IsPresent"].Prompt, "IsPresent"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["PriceSource"].Prompt, "PriceSource"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Price"].Prompt, "Price"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SaleOfferPrice"].Prompt, "SaleOfferPrice"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["ShareExpense"].Prompt, "ShareExpense"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Money"].Prompt, "Money"));
            // This item and the three other items with Chinese values (价内费用金额, 折扣后单价, 政策差异金额) have
            // no matching view field. GetQueryDom builds them as computed columns, so their values
            // must match its case labels exactly.
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("净销售金额", "净销售金额"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["CreditPolicyNew_Name"].Prompt, "CreditPolicyNew_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("价内费用金额", "价内费用金额"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("折扣后单价", "折扣后单价"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["PolicyPrice"].Prompt, "PolicyPrice"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["PolicyMoney"].Prompt, "PolicyMoney"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["RebatePolicyMoney"].Prompt, "RebatePolicyMoney"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem("政策差异金额", "政策差异金额"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["DiscountBalance"].Prompt, "DiscountBalance"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["TaxRate"].Prompt, "TaxRate"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["NotInclude_TaxPrice"].Prompt, "NotInclude_TaxPrice"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["NotInclude_TaxMoney"].Prompt, "NotInclude_TaxMoney"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BasePrice_Price"].Prompt, "BasePrice_Price"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["BasePrice_Money"].Prompt, "BasePrice_Money"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["DiffMoney"].Prompt, "DiffMoney"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["StatisticPrice"].Prompt, "StatisticPrice"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Remark"].Prompt, "Remark"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["Labels"].Prompt, "Labels"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["SaleKind_Name"].Prompt, "SaleKind_Name"));
            this.ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(this.mDFInfo.Fields["ShopNumber"].Prompt, "ShopNumber"));
            // The display-field list is placed in the layout like any other filter, and the layout
            // config gives it the full row width.
            _infor.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);
            // The display-format list is laid out like ShowFieldList but holds only the two option
            // items added below.
            this.ShowTypeList = new CheckBoxList();
            this.ShowTypeList.RepeatColumns = 6;
            this.ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            _infor.Add("ShowTypeList", new SimpleLabel("显示格式", 4), ShowTypeList);
            // Both check-box lists are also registered in mQueryControls under their captions, in
            // addition to being placed in the layout.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Selected by default, so price fields are shown as ratios of sums (average prices)
            // unless the user clears it.
            ShowTypeList.Items.Add(new System.Web.UI.WebControls.ListItem("平均单价") {
                        Selected = true
                    });
            // Off by default; GetQueryDom copies this into the grid's EnableRowsGroup.
            ShowTypeList.Items.Add(new System.Web.UI.WebControls.ListItem("合并单元格") {
                        Selected = false
                    });
            // Four-column layout; items are listed in display order, and each key must equal a
            // name given to _infor.Add or that control has no place in the config.
            FendaVan.Web.Pages.WebControls.AutoLayoutConfig _infor_Config = new FendaVan.Web.Pages.WebControls.AutoLayoutConfig();
            _infor_Config.Cols = 4;
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Goods_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("OrderTime"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Goods_Code"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("LoadTime"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Goods_Name"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BuyerReceiptBillNo"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Goods_DisplayName"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("ArriveTime"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BuyerOrder_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Order_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("TechnicalDescribe"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Remark"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("SaleOutStore_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Labels"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("EntryTime"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("OrderType"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("WeekSelection"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("CheckOutManner_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("CreateDate"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("SaleOutStoreType"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("SystemSign_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("SaleKind_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Store_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Dept_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("AccountBill_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("DriverTel"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Contract_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Zone_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("AccountingUnit_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Staff_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Car_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BuyerClass_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Staff_ID2"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("GoodsClass_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Staff_ID3"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Catalog33_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BillState"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Catalog34_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Buyer_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("TakeGoods_Type"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Buyer_Code"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("TransportType_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Buyer_Name"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BillRemark"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("InvoiceState"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("HeadOffice_ID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("PriceSource"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("IsPresent"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("CreateTime"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("SourceBillType"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("SourceBillID"));
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("ShopNumber"));
            // The two check-box lists span all four columns so each takes a full row.
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("ShowFieldList") {
                        ColSpan = 4
                    });
            _infor_Config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("ShowTypeList") {
                        ColSpan = 4
                    });
            _infor.Config = _infor_Config;
            // The field layout goes first and the centred tree-condition table goes under it.
            vPanel.Add(_infor.CreateLayout());
            vPanel.Add(_layout, new VLayoutOption(HorizontalAlign.Center));
        }
        
        /// <summary>
        /// AddSearchClauses{begin}#@Custom SearchClause generation code#{end}"/>
        /// </summary>
        protected override DQueryDom GetQueryDom() {
            // Each tree selector's DisplayValue is written into mQueryContainer under a short name
            // before base.GetQueryDom builds the query from the container.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // Cast to DateTime? so a blank bound stays null; the DataFilter leaves a week label's
            // start or end untouched when the matching bound is null. This throws
            // NullReferenceException if AddQueryDateRange never ran.
            queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinEntryTime");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxEntryTime");
            DQueryDom dom = base.GetQueryDom();
            // Adds organisation limits on the Dept, Staff and SystemSign organisation columns for
            // every user, before any columns from the display list are added.
            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID");
            // i starts at the index the next added column will get, so SumColumnsIndex records
            // true column positions. For example, if the base query already has 3 columns and the
            // user ticks Goods_Name and Money, Goods_Name becomes column 3 and Money column 4, and
            // 4 is recorded.
            int i = dom.Columns.Count;
            foreach (System.Web.UI.WebControls.ListItem item in this.ShowFieldList.Items) {
                if (item.Selected) {
                    // Each ticked item falls into one of three kinds: summed columns recorded in
                    // SumColumnsIndex, computed or averaged columns that are not grouped, or plain
                    // fields added to both the select list and GROUP BY.
                    switch (item.Value) {
                        case "SecondaryUnit1Num":
                        case "UnitNum":
                        case "StatisticUnitNum":
                        case "Money":
                        case "RebatedMoney":
                        case "DiscountBalance":
                        case "NotInclude_TaxMoney":
                        case "BasePrice_Money":
                        case "DiffMoney":
                        case "PolicyMoney":
                        case "RebatePolicyMoney":
                        case "MainUnitNum":
                            // Quantities and amounts are summed over each group, and their index
                            // is recorded for the sum row.
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(i);
                            break;
                        case "Price":
                            // Average price is Sum(Money) / Sum(UnitNum) when the average option
                            // is on. For example, rows with Money 100, UnitNum 4 and Money 50,
                            // UnitNum 1 give 150 / 5 = 30.
                            EffectDomByAvgPriceMark(dom, "Money", "UnitNum", "单价", item);
                            break;
                        case "BasePrice_Price":
                            EffectDomByAvgPriceMark(dom, "BasePrice_Money", "UnitNum", "销售底价", item);
                            break;
                        case "NotInclude_TaxPrice":
                            EffectDomByAvgPriceMark(dom, "NotInclude_TaxMoney", "UnitNum", "不含税单价", item);
                            break;
                        case "SaleOfferPrice":
                            // Net price is weighted by quantity: Sum(SaleOfferPrice*UnitNum) /
                            // Sum(UnitNum). Prices 10 at 2 units and 20 at 3 units give (20 + 60)
                            // / 5 = 16.
                            EffectDomByAvgOtherPriceMark(dom, "SaleOfferPrice", "UnitNum", "销售净价", item);
                            break;
                        case "ShareExpense":
                            EffectDomByAvgOtherPriceMark(dom, "ShareExpense", "UnitNum", "价内费用", item);
                            break;
                        case "StatisticPrice":
                            // The statistic-unit price divides RebatedMoney, not Money, by
                            // StatisticUnitNum.
                            EffectDomByAvgPriceMark(dom, "RebatedMoney", "StatisticUnitNum", "统计单位价格", item);
                            break;
                        case "PolicyPrice":
                            // The policy price divides by RebateUnitNum, a field that does not
                            // appear in ShowFieldList and is used here only as the divisor.
                            EffectDomByAvgPriceMark(dom, "PolicyMoney", "RebateUnitNum", "政策单价", item);
                            break;
                        case "净销售金额":
                            // The raw SQL snippet rounds each row's SaleOfferPrice*UnitNum to two
                            // decimals before summing. For example, 3.333 × 3 = 9.999 counts as
                            // 10.00, so the total can differ from rounding the unrounded sum.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Snippet<Nullable<Money>>("ROUND( SaleOfferPrice*UnitNum,2)")), "净销售金额"));
                            SumColumnsIndex.Add(i);
                            break;
                        case "价内费用金额":
                            // Expense amount is the sum of ShareExpense*UnitNum with no rounding
                            // here; the DataFilter converts it to Money afterwards.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Multiply(DQExpression.Field("ShareExpense"), DQExpression.Field("UnitNum"))), "价内费用金额"));
                            SumColumnsIndex.Add(i);
                            break;
                        case "折扣后单价":
                            // Always shown as an average, whatever the average option says:
                            // Sum(RebatedMoney) over Sum(UnitNum), with NullIfZero making a
                            // zero-quantity group yield null instead of a division error. It is
                            // not recorded for the sum row.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("RebatedMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("UnitNum")))), "折扣后单价"));
                            break;
                        case "Rebate":
                            // Rebate is averaged over the group, not summed and not grouped by, so
                            // it does not split rows.
                            dom.Columns.Add(DQSelectColumn.Avg(item.Value));
                            break;
                        case "Dept_Name":
                            // AddTreeColumn takes i by ref because it adds its own columns and
                            // moves the index itself. The depth comes from GetDepth using the
                            // selector's DisplayValue, so the level shown follows what the user
                            // picked in the matching filter.
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref i);
                            break;
                        case "BuyerClass_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref i);
                            break;
                        case "GoodsClass_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref i);
                            break;
                        case "Zone_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref i);
                            break;
                        case "Catalog33_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref i);
                            break;
                        case "Catalog34_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref i);
                            break;
                        case "政策差异金额":
                            // Each row's RebatedMoney minus RebatePolicyMoney, with null treated
                            // as 0, is summed. A row with 80 and null counts as 80 instead of
                            // turning the whole difference null.
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Field("RebatedMoney"), DQExpression.Value(0m)), DQExpression.IfNull(DQExpression.Field("RebatePolicyMoney"), DQExpression.Value(0m)))), "政策差异金额"));
                            SumColumnsIndex.Add(i);
                            break;
                        default:
                            // Any other ticked field is selected and grouped by, so each distinct
                            // combination of these fields gives one result row.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // The index moves on once per ticked item, after AddTreeColumn has moved it
                    // for any columns of its own.
                    i++;
                }
            }
            // When a weekday is chosen, keeps only rows whose EntryTime falls on that weekday;
            // with no value, no weekday condition is added.
            if (this.WeekSelect.Value.HasValue) {
                dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Weekday(DQExpression.Field("EntryTime")), DQExpression.Value(this.WeekSelect.Value)));
            }
            // Extra limits depend on the role schema. "default" adds organisation limits on the
            // buyer, store and accounting-unit columns. "ho" and "by" pin HeadOffice_ID or
            // Buyer_ID to the number after the first two characters of the user name. Any other
            // schema gets no extra limit here.
            if (this.CurrentUser.RoleSchema == "default") {
                dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID", "Store_Organization_ID", "AccountingUnit_Organization_ID");
            }
            else {
                if (this.CurrentUser.RoleSchema == "ho") {
                    // For example, a user named "ho123" gives Substring(2) = "123", which becomes
                    // 123. A name shorter than two characters throws from Substring, and one with
                    // non-digits after them throws FormatException.
                    dom.Where.Conditions.Add(DQCondition.EQ("HeadOffice_ID", System.Convert.ToInt64(this.CurrentUser.Name.Substring(2))));
                }
                else {
                    if (this.CurrentUser.RoleSchema == "by") {
                        dom.Where.Conditions.Add(DQCondition.EQ("Buyer_ID", System.Convert.ToInt64(this.CurrentUser.Name.Substring(2))));
                    }
                }
            }
            // The bill-date limit on EntryTime applies to every role schema, after the
            // schema-specific conditions.
            FendaVan.Web.Pages.Utils.SaleAuthorizeUtil.AddBillDateAuthorising(dom, "EntryTime");
            // The grid columns are rebuilt on each query so they match the new select list, and
            // row merging is turned on only when its option is ticked.
            mResultGrid.Columns.Clear();
            this.CreateGridColumns(mResultGrid);
            mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            return dom;
        }
        
        /// <summary>
        /// With the average option on, adds Sum(dividend) / NullIfZero(Sum(divisor)) under the
        /// prompt text, which is not grouped. With it off, the raw field is selected and grouped,
        /// so each distinct price gets its own row. In both cases exactly one column is added,
        /// which keeps the caller's index right.
        /// </summary>
        private void EffectDomByAvgPriceMark(DQueryDom dom, string dividend, string divisor, string prompt, ListItem item) {
            if (ShowTypeList.Items.FindByText("平均单价").Selected) {
                dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field(dividend)), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field(divisor)))), prompt));
            }
            else {
                dom.Columns.Add(DQSelectColumn.Field(item.Value));
                dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
            }
        }
        
        /// <summary>
        /// For per-unit values, multiplies by the divisor before summing, which gives a
        /// quantity-weighted average instead of a plain ratio; with the option off it behaves like
        /// EffectDomByAvgPriceMark.
        /// </summary>
        private void EffectDomByAvgOtherPriceMark(DQueryDom dom, string dividend, string divisor, string prompt, ListItem item) {
            if (ShowTypeList.Items.FindByText("平均单价").Selected) {
                dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Multiply(DQExpression.Field(dividend), DQExpression.Field(divisor))), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field(divisor)))), prompt));
            }
            else {
                dom.Columns.Add(DQSelectColumn.Field(item.Value));
                dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
            }
        }
        
        /// <summary>
        /// CreateQueryResult{begin}#@Configure Query Result Columns#{end}"/>
        /// </summary>
        protected override void CreateQueryResult(VLayoutPanel vPanel) {
            base.CreateQueryResult(vPanel);
            // Runs on the finished result table before it is shown; the catch swallows any
            // exception, so a failure part-way leaves the remaining cells as they were with no
            // error shown.
            this.mResultGrid.DataFilter = new Action<Forks.EnterpriseServices.DataForm.DFDataTable>(tbl => {
                    try {
                        //格式化统计数据的显示,小数输出格式为2位
                        List<int> needFormatCols = new List<int>();
                        // Visits every cell; FormatMoney and the week check each act only when the
                        // column name matches, so the other columns pass through unchanged.
                        for (int i = 0; i < tbl.Rows.Count; i++) {
                            for (int j = 0; j < tbl.Columns.Count; j++) {
                                DFDataRow row = tbl.Rows[i];
                                FormatMoney(tbl, j, row, "净销售金额", needFormatCols);
                                FormatMoney(tbl, j, row, "价内费用金额", needFormatCols);
                                FormatMoney(tbl, j, row, "政策差异金额", needFormatCols);
                                // Expects a week label of two yyyy-MM-dd dates joined by a
                                // full-width '～'. The start is raised to the query's begin date
                                // and the end is lowered to its end date when the week runs past
                                // them. For example, a Monday-to-Sunday week with a query starting
                                // on Wednesday is shown as Wednesday to Sunday.
                                if ("WeekOfEntryTime" == tbl.Columns[j].Name && row["WeekOfEntryTime"] != null) {
                                    var week = ((string)row["WeekOfEntryTime"]).Split('～');
                                    var d1 = week[0].Split('-');
                                    var ws = new DateTime(int.Parse(d1[0]), int.Parse(d1[1]), int.Parse(d1[2]));
                                    var d2 = week[1].Split('-');
                                    var we = new DateTime(int.Parse(d2[0]), int.Parse(d2[1]), int.Parse(d2[2]));
                                    string minDate = queryRange.QueryBeginDate != null && ws.CompareTo(queryRange.QueryBeginDate.Value) < 0 ? queryRange.QueryBeginDate.Value.ToString("yyyy-MM-dd") : week[0];
                                    string maxDate = queryRange.QueryEndDate != null && we.CompareTo(queryRange.QueryEndDate.Value) > 0 ? queryRange.QueryEndDate.Value.ToString("yyyy-MM-dd") : week[1];
                                    // The clipped dates are written back in the same yyyy-MM-dd ～
                                    // yyyy-MM-dd form, so the label keeps its shape.
                                    row["WeekOfEntryTime"] = minDate + "～" + maxDate;
                                }
                            }
                        }
                        // The sum row is converted only for columns where FormatMoney changed at
                        // least one cell; empty or null totals are left as they are.
                        foreach (int i in needFormatCols) {
                            if (tbl.SumRow[i] != null && tbl.SumRow[i].ToString().Length > 0) {
                                tbl.SumRow[i] = (Money)decimal.Parse(tbl.SumRow[i].ToString());
                            }
                        }
                    }
                    catch {
                    }
                });
        }
        
        /// <summary>
        /// Acts only when column i is named filed and the cell is neither null nor empty. It parses
        /// the cell's text with decimal.Parse, stores it as Money, and records i once, so the sum
        /// row is converted once per column.
        /// </summary>
        private static void FormatMoney(Forks.EnterpriseServices.DataForm.DFDataTable tbl, int i, Forks.EnterpriseServices.DataForm.DFDataRow row, string filed, ICollection<int> needFormatCols) {
            if (filed == tbl.Columns[i].Name && row[filed] != null && row[filed].ToString().Length > 0) {
                row[filed] = (Money)decimal.Parse(row[filed].ToString());
                if (!needFormatCols.Contains(i)) {
                    needFormatCols.Add(i);
                }
            }
        }
        
        /// <summary>
        /// Keeps the date-range control in queryRange; GetQueryDom and the grid's DataFilter both
        /// read it, so it must exist before the first query.
        /// </summary>
        protected override void AddQueryDateRange(VLayoutPanel vbox) {
            this.queryRange = vbox.Add(new QueryDateRange());
        }
    }
}
