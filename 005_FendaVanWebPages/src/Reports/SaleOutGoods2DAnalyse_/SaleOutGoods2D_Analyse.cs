/*
 * Builds a sales-out stock report with one row per buyer and one quantity column per goods item.
 * AddQueryControls must run first. It creates the filter controls, registers them with
 * mQueryContainer, and keeps the choice boxes, display options and field picker in fields that
 * GetQueryDom reads later. GetQueryDom then builds the filtered query and runs it once as a
 * distinct goods list to find which goods columns exist, stopping at more than 100. After that it
 * builds a second, grouped query that adds one conditional sum column per goods, a total and
 * Summary, and records each column in ColumnNames and SumColumnNames for the grid.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using QUASALIA.Report.BO.Views;
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
namespace FendaVan.Web.Pages.Reports.SaleOutGoods2DAnalyse_ {
    public class SaleOutGoods2D_Analyse : DFGridReportPageAuthorized
    {
        /// <summary>
        /// Field metadata for SaleOutGoods2D_View supplies the labels, choice-box definitions and
        /// prompts used by every query control below.
        /// </summary>
        private readonly DFInfo _dFInfo = DFInfo.Get(typeof (SaleOutGoods2D_View));
        private DFChoiceBox _buyerClassSelect;
        private DFChoiceBox _goodsClassSelect;
        private DFChoiceBox _catalog34Select;
        private DFChoiceBox _catalog33Select;
        private DFChoiceBox _zoneSelect;
        private ChoiceBoxMultiSelectLink _selectGoods;
        /// <summary>
        /// Defaults to true, which makes GetQueryDom sum UnitNum; false switches every goods column
        /// and the total to SecondaryUnit1Num.
        /// </summary>
        private DFBoolRadioBox _displayType = new DFBoolRadioBox {TrueDisplayValue = "按报价单位", FalseDisplayValue = "按辅单位", TrueIsFirst = true, Value = true};
        private System.Web.UI.Control _dateRange;
        /// <summary>
        /// GetQueryDom reads this list by position, so item 0 must stay Zone_Name and item 1 must
        /// stay SendLine_Name, in the order AddQueryControls adds them.
        /// </summary>
        private CheckBoxList _showFieldList = new CheckBoxList { RepeatColumns = 5, RepeatDirection = RepeatDirection.Horizontal };

        protected override string Caption
        {
            get { return "备货二维表"; }
        }
        protected override string RoleName
        {
            get { return "销售报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form) {
            base.InitForm(form);
            mDFGrid.AllowSorting = true;
            mDFGrid.AllowColGroup = true;
            mDFGrid.IgnoreItemsCount = true;
        }

        protected override bool AllDataMode {
            get { return false; }
        }

        protected override void AddQueryControls(VLayoutPanel vPanel) {
            // Each filter takes one row, with the label in column 0 and the control in column 1;
            // with the send-line filter and the skipped row there are 19 rows (indices 0 to 18),
            // so the last control ends at row index 19.
            TableLayoutPanel tlp = new TableLayoutPanel(2, 20);
            vPanel.Add(tlp);
            int rowIndex = 0;
            // The load-time range starts at today's date, so an untouched form shows only today's
            // loads.
            _dateRange = QueryCreator.TimeRange(_dFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime", DateTime.Now.Date);
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["LoadTime"], 4));
            // Arguments are evaluated left to right, so the row span is old rowIndex to old
            // rowIndex + 1, and rowIndex has advanced for the next label; with rowIndex 0 the
            // control spans rows 0 to 1 and rowIndex becomes 1.
            tlp.Add(1, 2, rowIndex, ++rowIndex, _dateRange);
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["OrderTime"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, QueryCreator.TimeRange(_dFInfo.Fields["OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime"));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Store_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(_dFInfo.Fields["Store_ID"], "授权仓库", true), s => long.Parse(s)), "Store_ID"));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["TransferBillID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, QueryCreator.DFTextBoxMultiSelect(_dFInfo.Fields["TransferBillID"], mQueryContainer, "TransferBillID"));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Car_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(_dFInfo.Fields["Car_ID"], "车辆", true), s => long.Parse(s)), "Car_ID"));
            // The send-line filter appears only when the UseCar module is present; without it,
            // every later row moves up by one.
            if(Util.HasModule("UseCar"))
            {
                tlp.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("送货线路", 4));
                tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(_dFInfo.Fields["SendLine_ID"], "UseCar_送货路线", true), s => long.Parse(s)), "SendLine_ID"));
            }
            // The buyer-class box is kept in a field because GetQueryDom reads its DisplayValue to
            // choose the class field the query uses.
            _buyerClassSelect = (DFChoiceBox) mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(_dFInfo.Fields["BuyerClass_ID"], "客户分类"),
                    s => long.Parse(s)), "BuyerClass_ID");
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["BuyerClass_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, _buyerClassSelect);
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Buyer_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(_dFInfo.Fields["Buyer_ID"], "购货客户", true),s => long.Parse(s)), "Buyer_ID"));
            _goodsClassSelect = (DFChoiceBox)mQueryContainer.AddLink(
                    new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(
                            _dFInfo.Fields["GoodsClass_ID"], "存货分类"),
                        s => long.Parse(s)), "GoodsClass_ID");
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["GoodsClass_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, _goodsClassSelect);
            // Catalog34 and Catalog33 are kept for the same reason as the class boxes; each is
            // filtered to its own tree-category type.
            _catalog34Select = (DFChoiceBox)mQueryContainer.AddLink(
                    new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(
                            _dFInfo.Fields["Catalog34_ID"], "树形分类",
                            树形分类类型_Sale.产品线.Name),
                        s => long.Parse(s)), "Catalog34_ID");
            _catalog34Select.EnableInputArgument = true;
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Catalog34_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, _catalog34Select);
            _catalog33Select = (DFChoiceBox)mQueryContainer.AddLink(
                        new ChoiceBoxMultiSelectLink(
                            QueryCreator.DFChoiceBoxEnableMultiSelection(
                                _dFInfo.Fields["Catalog33_ID"], "树形分类",
                                树形分类类型_Sale.存货品牌.Name),
                            s => long.Parse(s)), "Catalog33_ID");
            _catalog33Select.EnableInputArgument = true;
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Catalog33_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, _catalog33Select);
            // The goods selector is built separately and then registered under Goods_ID when it is
            // added to the layout.
            _selectGoods = new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(_dFInfo.Fields["Goods_ID"], "存货全部"), (s) => long.Parse(s));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Goods_ID"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(_selectGoods, "Goods_ID"));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["Zone_ID"], 4));
            // tlp.Add returns the control it was given, so the cast choice box is both placed in
            // the layout and kept for the zone parameters and tree depth in GetQueryDom.
            _zoneSelect = tlp.Add(1, 2, rowIndex, ++rowIndex,
                            (DFChoiceBox) mQueryContainer.AddLink(
                                new ChoiceBoxMultiSelectLink(
                                    QueryCreator.DFChoiceBoxEnableMultiSelection(
                                        _dFInfo.Fields["Zone_ID"], "地区全部"),
                                    (s) => long.Parse(s)), "Zone_ID"));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["BillState"], 4));
            DFNamedValueInput<单据状态> billStateSelect = tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.一般单据状态可多选(_dFInfo.Fields["BillState"], true, false), "BillState"));
            // Bill state starts preselected, so an unchanged form filters on that state.
            billStateSelect.Value = 单据状态.未审核;
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["IsPresent"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.DFBoolComboBox(_dFInfo.Fields["IsPresent"]), "IsPresent"));
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(_dFInfo.Fields["TakeGoods_Type"], 4));
            tlp.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.Add(QueryCreator.DFNameValueInput<提货方式>(_dFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"));
            // Leaves one empty row between the filters and the display options.
            rowIndex++;
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示字段", 4) { }, new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            tlp.Add(1, 2, rowIndex, ++rowIndex, _showFieldList);
            tlp.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示方式"));
            tlp.Add(1, 2, rowIndex, ++rowIndex, _displayType);
            _showFieldList.Items.Add(new ListItem(_dFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            _showFieldList.Items.Add(new ListItem(_dFInfo.Fields["SendLine_Name"].Prompt, "SendLine_Name"));
            // The buyer tree condition builder is placed in the panel and registered with the
            // container under "$tree" so its conditions go into the built query.
            mQueryContainer.Add(vPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")), "$tree");
            var goods = new JoinAlias(typeof (Goods));
            // The goods tree builder works against its own Goods alias; AddAlias left-joins that
            // alias to the root source on Goods_ID = ID so the tree conditions have a table to
            // refer to.
            mQueryContainer.Add(vPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件") { AddAlias = d => d.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID")) }), "$tree1");
        }

        protected override DQueryDom GetQueryDom()
        {
            // These parameters must be set before mQueryContainer.Build, because the built query
            // reads them to pick the class or catalog field matching the level chosen in each box.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(_goodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetBuyerClassField"] = "BuyerClass_" + TreeBaseInfo.GetQueryField(_buyerClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(_catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(_catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", _zoneSelect.DisplayValue);
            // This first query is used only to find the goods; GetNotCheckedSaleOutGoods replaces
            // its columns.
            var queryDom = mQueryContainer.Build();
            SaleAuthorizeUtil.AddGoodsAuthorising("Goods_ID", queryDom);
            AddOrganizationAuthorising(queryDom);
            var goodsDict = GetNotCheckedSaleOutGoods(queryDom);
            // Each goods item becomes its own column, so the report stops with an error once more
            // than 100 distinct goods match.
            if (goodsDict.Count > 100) throw new ApplicationException("查询的存货列大于100!");
            
            // The grouped query is a separate DQueryDom, so the organization restriction is
            // applied to it again.
            var dom = base.GetQueryDom();
            AddOrganizationAuthorising(dom);
            //--zone
            if (_showFieldList.Items[0].Selected)
            {
                dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("Zone_Name"));
            }
            // Rows are grouped per buyer within send line and SendQueue, and the ordering follows
            // send line, queue, then buyer name; every non-aggregate column added later also needs
            // a GroupBy entry.
            dom.GroupBy.Expressions.Add(DQExpression.Field("Buyer_Name"));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("SendLine_ID", true));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("SendQueue"));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("Buyer_Name"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("SendLine_ID"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("SendQueue"));
            if (_showFieldList.Items[0].Selected)
            {
                // The zone column's tree depth comes from Zone_TreeDepth and the level chosen in
                // the zone box.
                Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth,_zoneSelect.DisplayValue));
                ColumnNames.Add("Zone_Name");
            }
            
            if (_showFieldList.Items[1].Selected)
            {
                // Send line name is both selected and grouped; grouping by it alongside
                // SendLine_ID does not split rows further.
                dom.Columns.Add(DQSelectColumn.Field("SendLine_Name"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("SendLine_Name"));
                ColumnNames.Add("SendLine_Name");
            }
            dom.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
            ColumnNames.Add("Buyer_Name");
            //根据不同的单位字段设置值域
            var sumFieldName = "UnitNum";
            if (_displayType.Value == false) sumFieldName = "SecondaryUnit1Num";
            // For goods 7 with code A01 and name Tea, this adds SUM(CASE WHEN Goods_ID = 7 THEN
            // UnitNum ELSE NULL END) named "A01|Tea", so each buyer row shows only that goods'
            // quantity. A buyer who has none of that goods gets NULL in that column.
            foreach (var goodsName in goodsDict)
            {
                IDQExpression expression =
                    DQExpression.LogicCase(DQCondition.EQ("Goods_ID", goodsName.Key), DQExpression.Field(sumFieldName), DQExpression.NULL);
                var sum = DQExpression.Sum(expression);
                dom.Columns.Add(DQSelectColumn.Create(sum, goodsName.Value));
                ColumnNames.Add(goodsName.Value);
                // Goods columns go into SumColumnNames as well as ColumnNames, so the grid treats
                // them as summable.
                SumColumnNames.Add(goodsName.Value);
            }
            // The total sums the chosen unit field over all goods in the group, not only the
            // listed columns.
            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field(sumFieldName)), "合计" ));
            ColumnNames.Add("合计");
            SumColumnNames.Add("合计");
            dom.Columns.Add(DQSelectColumn.Field("Summary"));
            // Summary is grouped, so one buyer with different Summary values produces several
            // rows.
            dom.GroupBy.Expressions.Add(DQExpression.Field("Summary"));
            ColumnNames.Add("Summary");
            return dom;
        }

        /// <summary>
        /// Limits rows to the organizations allowed through both the buyer's and the store's
        /// organization fields.
        /// </summary>
        private static void AddOrganizationAuthorising(DQueryDom query)
        {
            AuthorizeUtil.AddOrganizationAuthorising(query, "Buyer_Organization_ID", "Store_Organization_ID");
        }

        /// <summary>
        /// Changes the dom it is given: it drops its columns and makes it a distinct Goods_ID,
        /// Goods_Code, Goods_Name query ordered by code. Keys are goods IDs and values are
        /// "code|name" headers. reader[0] must come back as a long for the cast, and Dictionary.Add
        /// throws if the same Goods_ID is read twice.
        /// </summary>
        private static Dictionary<long,string> GetNotCheckedSaleOutGoods(DQueryDom dom)
        {
            var goodsDict = new Dictionary<long, string>();
            dom.Columns.Clear();
            Util.AddSelectColumns(dom,dom.From.RootSource.Alias,new[]{"Goods_ID","Goods_Code","Goods_Name",});
            dom.Distinct = true;
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("Goods_Code"));
            // The reader is fully read and closed inside the TransactionContext before Commit is
            // called.
            using (var tc = new TransactionContext())
            {
                using (var reader = tc.Session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        goodsDict.Add((long)reader[0], string.Format("{0}|{1}", reader[1], reader[2]));
                    }
                }
                tc.Commit();
            }
            return goodsDict;
        }
        
    }
}
