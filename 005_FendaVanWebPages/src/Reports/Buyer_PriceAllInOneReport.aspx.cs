/*
 * Builds a buyer-by-goods price report for one chosen point in time. On each query the page reads
 * the distinct buyer/goods pairs that match the filters. For each pair it works out the promotion,
 * contract, class and benchmark prices and the price that applies, and writes them as report rows
 * tagged with the signed-in user. It then returns a query over that user's rows, limited by
 * organization, with the columns and grid options set from the form. AddQueryControls must run
 * before GetQueryDom, because it creates the date, buyer, goods and display-format controls that
 * GetQueryDom reads.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using QUASALIA.Report.BO;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BL.Pricing;
using FendaVan.Sale.BO;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WebPluginFramework;

namespace FendaVan.Web.Pages.Reports
{
    public class Buyer_PriceAllInOneReport : ReportPageAuthorized<QUASALIA.Report.BO.BuyerGoodsPrice>
    {     
        /// <summary>
        /// The four controls below are created in AddQueryControls and read in GetQueryDom. They
        /// are null until AddQueryControls has run.
        /// </summary>
        private CheckBoxList ShowTypeList;
        private DFDateTimeInput BeginDate;
        private DFChoiceBox buyers;
        private DFChoiceBox goods;
        /// <summary>
        /// Holds what getAllHistoryPrice works out for one buyer/goods pair. The name fields start
        /// as empty strings rather than null, while every price, id and date starts as null until
        /// the pricing steps fill it.
        /// </summary>
        protected class HistoryBuyerGoodsPrice
        {
            public HistoryBuyerGoodsPrice()
            {
                Buyer_Name = "";
                Goods_Name = "";
                Goods_Code = "";
            }

            public string Unit { get; set; }
            public long? Buyer_ID { get; set; }
            public long? Goods_ID { get; set; }
            public string Buyer_Name { get; set; }
            public string Goods_Name { get; set; }
            public string Goods_Code { get; set; }
            public Money<decimal>? Bench_Price { get; set; }
            public Money<decimal>? Class_Price { get; set; }
            public Money<decimal>? Contract_Price { get; set; }
            public Money<decimal>? Bill_Price { get; set; }
            public DateTime? ClassPrice_BeginDate { get; set; }
            public DateTime? Contract_BeginDate { get; set; }
            public DateTime? Contract_EndDate { get; set; }
            public DateTime? Bill_BeginDate { get; set; }
            public DateTime? Bill_EndDate { get; set; }
            public long? Class_ID { get; set; }
            public long? Contract_ID { get; set; }
            public long? Bill_ID { get; set; }
            public string ExecType { get; set; }
            public Money<decimal>? ExecPrice { get; set; }
        }

        /// <summary>
        /// Price factor handed to each pricing step's EnsureDefined. It is a plain holder: every
        /// property just stores and returns its backing field. GetQueryDom fills only Time,
        /// Buyer_ID and SalesReturnsFollowHistory, so Contract_ID and SystemSign_ID stay null here.
        /// </summary>
        public class PriceObject : IPriceFactor
        {
            private long? buyer;
            private long? contract;
            private bool history;
            private long? sign;
            private DateTime? time;
            public long? Buyer_ID
            {
                get { return (buyer); }
                set { buyer = value; }
            }

            public long? Contract_ID
            {
                get { return (contract); }
                set { contract = value; }
            }

            public bool SalesReturnsFollowHistory
            {
                get { return (history); }
                set { history = value; }
            }

            public long? SystemSign_ID
            {
                get { return (sign); }
                set { sign = value; }
            }

            public DateTime? Time
            {
                get { return (time); }
                set { time = value; }
            }
        }

        protected override string Caption
        {
            get { return "客户存货价格表"; }
        }

        /// <summary>
        /// The role is the fixed prefix joined with Caption, so changing Caption also changes the
        /// role this page is authorized against.
        /// </summary>
        protected override string RoleName
        {
            get
            {
                return "销售报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            EnableExcelExport = true;

            base.InitForm(form);
        }

        /// <summary>
        /// This is called again from GetQueryDom after the grid's columns are cleared, so it must
        /// rebuild the full column set from scratch each time.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());

            grid.GridSubKey = "MyList";
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // `i` is the current table row. Each control is placed with `i += 1` as its fourth
            // argument, so the third argument gets the old row and the fourth the next one. For
            // example, with i = 0 the buyer box spans rows 0 to 1 and i becomes 1 for the goods
            // row.
            int i = 0;
            //临时表，无法自动获取对应的真实表，所以，全部用硬编码,并且字头宽度设定为4
            int js = 4;

            TableLayoutPanel table;

            table = new TableLayoutPanel(2, 18);
            vPanel.Add(table);
            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], js));
            // The multi-select box is linked to the query container under "Buyer_ID", and each
            // selected value is parsed with long.Parse. Its Value is tested against "" in
            // GetQueryDom to see whether any buyer was chosen.
            buyers = (DFChoiceBox)table.Add(1, 2, i, i += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), delegate(string s) { return long.Parse(s); }), "Buyer_ID"));

            table.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], js));
            // The goods box is built from the Goods_Name field but registered under "Goods_ID", so
            // what is displayed is the name while the values parsed as longs are goods ids.
            goods = (DFChoiceBox)table.Add(1, 2, i, i += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_Name"], "存货"), delegate(string s) { return long.Parse(s); }), "Goods_ID"));

            table.Add(0, 1, i, i + 1, new SimpleLabel("查询时间点", js));
            BeginDate = new DFDateTimeInput();
            // The query date defaults to the business-layer current time, so a first query without
            // changes prices as of now.
            BeginDate.Date = FendaVan.WebPluginFramework.BLContext.Now;
            table.Add(1, 2, i, i += 1, mQueryContainer.Add(BeginDate, "BeginDate"));

            table.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", js), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, i, i += 1, ShowTypeList);
            // The checkbox list is registered under its display text. GetQueryDom finds its two
            // items by the same texts, so the item texts here and there must stay identical.
            mQueryControls.Add("显示格式", ShowTypeList);
            ListItem item;
            item = new ListItem("合并单元格");
            // Both display options start checked, so by default rows are grouped and the grid is
            // paged.
            item.Selected = true;
            ListItem item2;
            item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item);
            ShowTypeList.Items.Add(item2);
            base.AddQueryControls(vPanel);
        }

        protected override DQueryDom GetQueryDom()
        {
            // A date is required because every price is looked up as of that moment through
            // PriceObject.Time.
            if (!BeginDate.Value.HasValue)
            {
                throw new ApplicationException("时间点必须选择，购货客户和存货至少选择一个进行查询");
            }

            // An empty Value on both choice boxes means neither buyers nor goods were picked. This
            // is rejected with the same message as a missing date, so at least one filter always
            // narrows the pairs that get priced.
            if (buyers.Value == "" && goods.Value == "")
            {
                throw new ApplicationException("时间点必须选择，购货客户和存货至少选择一个进行查询");
            }

            DQueryDom dom = base.GetQueryDom();
            // The pair query copies every where-condition the base page built from the form. It
            // therefore applies the same buyer and goods filters to BuyerGoods_View. Distinct
            // makes each buyer/goods pair priced and inserted once.
            DQueryDom view = new DQueryDom(new JoinAlias(typeof(QUASALIA.Report.BO.Views.BuyerGoods_View)));
            view.Columns.Add(DQSelectColumn.Field("Buyer_ID"));
            view.Columns.Add(DQSelectColumn.Field("Goods_ID"));
            view.Distinct = true;

            foreach (IDQExpression iexpr in dom.Where.Conditions)
            {
               view.Where.Conditions.Add(iexpr);
            }

           // The whole rebuild (emptying this user's rows, one insert per buyer/goods pair, commit)
           // runs in one transaction, so the user's rows of the report table are replaced in full on
           // every query; the grid query built afterwards reads what was committed here.
           using (TransactionContext context = new TransactionContext())
            {
                //根据界面的查询条件从客户存货档案里查出客户与存货对应关系集
                List<QUASALIA.Report.BO.Views.BuyerGoods_View> iEntities = new List<QUASALIA.Report.BO.Views.BuyerGoods_View>();
                // All pairs are read into a list first, and the reader is closed before the delete
                // and the inserts run on the same session.
                using (IDQDataReader reader = context.Session.ExecuteReader(view))
                {
                    while (reader.Read())
                    {
                        QUASALIA.Report.BO.Views.BuyerGoods_View entity = new QUASALIA.Report.BO.Views.BuyerGoods_View();
                        // Column positions follow the select order above: index 0 is Buyer_ID and
                        // index 1 is Goods_ID.
                        entity.Buyer_ID = (long?)reader[0];
                        entity.Goods_ID = (long?)reader[1];
                        iEntities.Add(entity);
                    }
                }

                // The signed-in user's rows are emptied before inserting, so they only ever hold the
                // pairs of the user's current query; other users' rows are left to their own runs.
                DQDeleteDom delete = new DQDeleteDom(typeof(QUASALIA.Report.BO.BuyerGoodsPrice));
                delete.Where.Conditions.Add(DQCondition.EQ("User_ID", BLContext.User.ID));
                context.Session.ExecuteNonQuery(delete);
                //根据查出来的对应关系计算出客户存货的最终执行价格
                foreach (QUASALIA.Report.BO.Views.BuyerGoods_View entity in iEntities)
                {
                    // Each pair gets its own price factor carrying the chosen time and the pair's
                    // buyer.
                    PriceObject priceInfo = new PriceObject();
                    priceInfo.Time = BeginDate.Value;
                    priceInfo.Buyer_ID = entity.Buyer_ID;
                    priceInfo.SalesReturnsFollowHistory = false;
                    HistoryBuyerGoodsPrice historyprice = new HistoryBuyerGoodsPrice();
                    // The pricing steps run on this same transaction context, so they read within
                    // the transaction that is deleting and inserting the report rows.
                    historyprice = getAllHistoryPrice(context, priceInfo, entity.Goods_ID.Value);

                    QUASALIA.Report.BO.BuyerGoodsPrice BGPentity = new QUASALIA.Report.BO.BuyerGoodsPrice();                                
                    BGPentity.Goods_ID = entity.Goods_ID;
                    BGPentity.Buyer_ID = entity.Buyer_ID;
                    // Tagging each row with the user is what the delete above and the User_ID
                    // filter on the returned query both rely on.
                    BGPentity.User_ID = BLContext.User.ID;
                     //数据的组织
                    BGPentity.BenchMark_Price = historyprice.Bench_Price;
                    BGPentity.ClassPriceBill_ID = historyprice.Class_ID;
                    BGPentity.ClassPriceBill_GoodsPrice = historyprice.Class_Price;
                    BGPentity.Contract_ID = historyprice.Contract_ID;
                    BGPentity.Contract_GoodsPrice = historyprice.Contract_Price;
                    BGPentity.PriceBill_ID = historyprice.Bill_ID;
                    BGPentity.PriceBill_GoodsPrice = historyprice.Bill_Price;
                    BGPentity.ExecType = historyprice.ExecType;
                    BGPentity.ExecPrice = historyprice.ExecPrice;
                    BGPentity.Unit = historyprice.Unit;
                    //数据的保存                         
                    context.Session.Insert(BGPentity);
                }

                // Commit happens before the returned query is built, so the rows it lists are
                // already stored.
                context.Commit();
                
                // Organization filtering is added only to the query that lists the report table,
                // after the table is filled; the pricing loop above runs on the unfiltered pairs.
                // The list keeps to the signed-in user's rows, the ones filled above.
                dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID");
                dom.Where.Conditions.Add(DQCondition.EQ("User_ID", BLContext.User.ID));

                // The base columns are dropped so that only the fields below are selected, in the
                // order set here.
                dom.Columns.Clear();

                // Because the check above guarantees at least one filter, one of these branches
                // always applies. When only buyers are chosen, the buyer name comes first. In
                // every other case the goods name comes first; the last two branches select the
                // same order.
                if (goods.Value == "")
                {
                    dom.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
                    dom.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                }
                else if (buyers.Value == "")
                {
                    dom.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                    dom.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
                }
                else if ((goods.Value != "") && (buyers.Value != ""))
                {
                    dom.Columns.Add(DQSelectColumn.Field("Goods_Name"));
                    dom.Columns.Add(DQSelectColumn.Field("Buyer_Name"));
                }

                dom.Columns.Add(DQSelectColumn.Field("ExecPrice"));
                dom.Columns.Add(DQSelectColumn.Field("ExecType"));
                dom.Columns.Add(DQSelectColumn.Field("BenchMark_Price"));
                dom.Columns.Add(DQSelectColumn.Field("ClassPriceBill_GoodsPrice"));
                dom.Columns.Add(DQSelectColumn.Field("Contract_ID"));
                dom.Columns.Add(DQSelectColumn.Field("Contract_GoodsPrice"));
                dom.Columns.Add(DQSelectColumn.Field("Contract_BeginDate"));
                dom.Columns.Add(DQSelectColumn.Field("Contract_EndDate"));
                dom.Columns.Add(DQSelectColumn.Field("PriceBill_ID"));
                dom.Columns.Add(DQSelectColumn.Field("PriceBill_GoodsPrice"));
                dom.Columns.Add(DQSelectColumn.Field("PriceBill_BeginDate"));
                dom.Columns.Add(DQSelectColumn.Field("PriceBill_EndDate"));

                //重新建立显示项
                mResultGrid.Columns.Clear();
                CreateGridColumns(mResultGrid);

                // FindByText finds the items added in AddQueryControls by their text. The checked
                // state then decides, on every query, whether grid rows are grouped and whether
                // the grid is paged.
                if (ShowTypeList.Items.FindByText("合并单元格").Selected)
                {
                    mResultGrid.EnableRowsGroup = true;
                }
                else
                {
                    mResultGrid.EnableRowsGroup = false;
                }


                if (ShowTypeList.Items.FindByText("分页").Selected)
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

        //得到指定客户的存货集合
        private List<long> getGoodsIDByBuyerID(long buyer_ID)
        {
            // Returns the goods ids paired with one buyer in BuyerGoods_View. It reads column
            // index 1 in its own transaction, separate from the report rebuild.
            DQueryDom dom = new DQueryDom(new JoinAlias(typeof(QUASALIA.Report.BO.Views.BuyerGoods_View)));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_ID"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_ID"));
            dom.Where.Conditions.Add(DQCondition.EQ("Buyer_ID", buyer_ID));
            List<long> GoodsIDList = new List<long>();
            
            using (TransactionContext context = new TransactionContext())
            {
                IDQDataReader reader = context.Session.ExecuteReader(dom);
                while (reader.Read())
                {
                    GoodsIDList.Add(((long)reader[1]));
                }
            }
            return GoodsIDList;
        }

        //得到指定存货的客户集合
        private List<long> getBuyerIDByGoodsID(long goods_ID)
        {
            // Returns the buyer ids paired with one goods item, reading column index 0 in its own
            // transaction.
            DQueryDom dom = new DQueryDom(new JoinAlias(typeof(QUASALIA.Report.BO.Views.BuyerGoods_View)));
            dom.Columns.Add(DQSelectColumn.Field("Buyer_ID"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_ID"));
            dom.Where.Conditions.Add(DQCondition.EQ("Goods_ID", goods_ID));

            List<long> BuyerIDList = new List<long>();
            using (TransactionContext context = new TransactionContext())
            {
                IDQDataReader reader = context.Session.ExecuteReader(dom);
                while (reader.Read())
                {
                    BuyerIDList.Add(((long)reader[0]));
                }
            }
            return BuyerIDList;
        }
     
        //得到客户名称
        private void getBuyerName(long buyer_ID, out string name)
        {
            // The name stays an empty string when no buyer has this id. Otherwise it is the Name
            // column at index 1.
            name = "";
            DQueryDom dom = new DQueryDom(new JoinAlias(typeof(Buyer)));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Where.Conditions.Add(DQCondition.EQ("ID", buyer_ID));

            using (TransactionContext context = new TransactionContext())
            {
                IDQDataReader reader = context.Session.ExecuteReader(dom);
                if (reader.Read())
                    name = ((object)reader[1]).ToString();
            }
        }

        //得到存货名称和代号
        private void getGoodsName(long goods_ID, out string code, out string name)
        {
            // Code and name both stay empty strings if the goods id is not found. The code is
            // taken from the BarCode column at index 2.
            code = "";
            name = "";
            DQueryDom dom = new DQueryDom(new JoinAlias(typeof(Goods)));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Columns.Add(DQSelectColumn.Field("BarCode"));
            dom.Where.Conditions.Add(DQCondition.EQ("ID", goods_ID));

            using (TransactionContext context = new TransactionContext())
            {
                IDQDataReader reader = context.Session.ExecuteReader(dom);
                if (reader.Read())
                {
                    name = ((object)reader[1]).ToString();
                    code = ((object)reader[2]).ToString();
                }
            }
        }

        /// <summary>
        /// Runs four pricing steps for one buyer/goods pair at the factor's time and records each
        /// price found, or null. It then picks the price that applies in the fixed order promotion,
        /// contract, class, benchmark.
        /// </summary>
        private HistoryBuyerGoodsPrice getAllHistoryPrice(TransactionContext context, PriceObject priceInfo, long goodsid)
        {
            HistoryBuyerGoodsPrice historyprice = new HistoryBuyerGoodsPrice();

            PromotionPricing pricingPromotion = new PromotionPricing();
            ContractPricing pricingContract = new ContractPricing();
            ClassPricing pricingClass = new ClassPricing();
            BenchmarkPricing pricingBenchmark = new BenchmarkPricing();
            // Each step's Sequence is set to its own fixed number before it is called. The choice
            // of applied price below does not read these numbers.
            pricingPromotion.Sequence = 2;
            pricingContract.Sequence = 3;
            pricingClass.Sequence = 4;
            pricingBenchmark.Sequence = 5;

            //1.调用促销价
            long? bill_id;
            // EnsureDefined returns true when the step finds a price and gives the source bill's
            // id through the out parameter. The price itself is then read from the step's Price
            // property.
            if (pricingPromotion.EnsureDefined(context, priceInfo, goodsid, "", out bill_id))
            {
                historyprice.Bill_Price = pricingPromotion.Price;
                historyprice.Bill_ID = bill_id;
            }
            else
            {
                historyprice.Bill_Price = null;
            }

            //2.调用合同价
            long? contract_id;
            if (pricingContract.EnsureDefined(context, priceInfo, goodsid, "", out contract_id))
            {
                historyprice.Contract_Price = pricingContract.Price;
                historyprice.Contract_ID = contract_id;
            }
            else
            {
                historyprice.Contract_Price = null;
            }

            //3.调用分类价
            long? class_id;
            if (pricingClass.EnsureDefined(context, priceInfo, goodsid, "", out class_id))
            {
                historyprice.Class_Price = pricingClass.Price;
                historyprice.Class_ID = class_id;
            }
            else
            {
                historyprice.Class_Price = null;
            }

            //4.调用基准价
            long? benchmark_id;
            // For the benchmark level only the price is recorded. HistoryBuyerGoodsPrice has no
            // field for the benchmark id returned here.
            if (pricingBenchmark.EnsureDefined(context, priceInfo, goodsid, "", out benchmark_id))
            {
                historyprice.Bench_Price = pricingBenchmark.Price;
            }
            else
            {
                historyprice.Bench_Price = null;
            }

            //执行价
            if (historyprice.Bill_Price != null)
            {
                historyprice.ExecPrice = historyprice.Bill_Price;
                historyprice.ExecType = "促销";
            }
            else if (historyprice.Contract_Price != null)
            {
                historyprice.ExecPrice = historyprice.Contract_Price;
                historyprice.ExecType = "合同";
            }
            else if (historyprice.Class_Price != null)
            {
                historyprice.ExecPrice = historyprice.Class_Price;
                historyprice.ExecType = "分类";
            }
            else
            {
                historyprice.ExecPrice = historyprice.Bench_Price;
                historyprice.ExecType = "基准";
            }

            //value of Buyer_ID & Goods_ID
            historyprice.Buyer_ID = priceInfo.Buyer_ID;
            historyprice.Goods_ID = goodsid;

            return historyprice;
        }
    }
}
