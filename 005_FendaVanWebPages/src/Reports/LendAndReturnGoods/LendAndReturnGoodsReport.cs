/*
 * Builds a lend-and-return goods ledger report page where the user filters by date range and
 * several multi-select lists, picks which descriptive fields to group by, and chooses whether
 * cells are merged and whether the grid is paged. On each query, GetQueryDom rebuilds the select
 * list from the chosen fields and appends debit, credit and balance columns. While adding those
 * columns it runs separate scalar queries for the opening quantity and amount before the start
 * date, and keeps both in ViewState. DataFilter then adds these opening values to the balance
 * columns of the loaded table, for both the grid and the Excel export.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;

namespace FendaVan.Web.Pages.Reports.LendAndReturnGoods
{
    internal class LendAndReturnGoodsReport : ReportPageAuthorized<LendAndReturnGoods_Union_View>
    {
        /// <summary>
        /// Kept as a field because its display value feeds the Dept container parameter and the
        /// department tree depth on every query.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;

        /// <summary>
        /// Also used to build RoleName, so changing this text changes the role the page is
        /// authorised against.
        /// </summary>
        protected override string Caption
        {
            get { return "借还货明细帐"; }
        }
        
        protected override string RoleName
        {
            get { return "储运报表." + Caption; }
        }

        protected override void InitForm( HtmlForm form )
        {
            EnableExcelExport = true;
            // Export passes through the same DataFilter as the grid, so exported balances also
            // include the opening values.
            FiltExportData = DataFilter;
            base.InitForm( form );
        }

        protected override void CreateQueryResult( VLayoutPanel vPanel )
        {
            base.CreateQueryResult( vPanel );
            // Runs after the base creates mResultGrid; before that the grid field is not ready to
            // receive the filter.
            mResultGrid.DataFilter = DataFilter;
        }

        protected override void CreateGridColumns( DFBrowseGrid grid )
        {
            // A single auto column is used because the selected columns change per query;
            // GetQueryDom clears and re-adds it each time.
            grid.Columns.Add( new DFBrowseGridAutoColumn() );
        }

        protected override void AddQueryControls( VLayoutPanel vPanel )
        {
            // Each row puts a label in cell 0–1 and its control in cell 1–2.
            TableLayoutPanel tlPanel = new TableLayoutPanel( 2 , 16 );
            vPanel.Add( tlPanel );
            HLayoutPanel hpanel_button = new HLayoutPanel();
            vPanel.Add( hpanel_button , new VLayoutOption( HorizontalAlign.Center ) );
            int labelFormatType = 4;
            int row = 0;
            //添加界面的信息
            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Date" ] , labelFormatType ) );
            // The fourth argument `row = row + 1` evaluates to the end row and advances row for
            // the next pair, e.g. row 0 gives span 0–1 and leaves row at 1.
            tlPanel.Add( 1 , 2 , row , row = row + 1,
                QueryCreator.TimeRange(
                    mDFInfo.Fields[ "Date" ], mQueryContainer, "MinDate", "MaxDate", DateTime.Now.Date, null ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "AccountingUnit_ID" ] , labelFormatType ) );
            // Each selected value is turned into an ID with long.Parse, so a non-numeric value
            // throws FormatException.
            tlPanel.Add( 1 , 2 , row , row = row + 1 , mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "AccountingUnit_ID" ] , "授权会计单位全部" ) ,
                s => long.Parse( s ) ) , "AccountingUnit_ID" ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Dept_ID" ] , labelFormatType ) );
            DeptSelect = tlPanel.Add( 1 , 2 , row , row = row + 1 ,
                ( DFChoiceBox )mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "Dept_ID" ] , "授权部门" ) ,
                    s => long.Parse( s ) ) , "Dept_ID" ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Store_ID" ] , labelFormatType ) );
            tlPanel.Add( 1 , 2 , row , row = row + 1 , mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "Store_ID" ] , "授权仓库全部" ) ,
                s => long.Parse( s ) ) , "Store_ID" ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Goods_ID" ] , labelFormatType ) );
            tlPanel.Add( 1 , 2 , row , row = row + 1 , mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "Goods_ID" ] , "存货全部" ) ,
                s => long.Parse( s ) ) , "Goods_ID" ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Buyer_ID" ] , labelFormatType ) );
            tlPanel.Add( 1 , 2 , row , row = row + 1 , mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "Buyer_ID" ] , "授权购货客户全部" ) ,
                s => long.Parse( s ) ) , "Buyer_ID" ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Car_ID" ] , labelFormatType ) );
            tlPanel.Add( 1 , 2 , row , row = row + 1 , mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "Car_ID" ] , "车辆" ) ,
                s => long.Parse( s ) ) , "Car_ID" ) );

            tlPanel.Add( 0 , 1 , row , row + 1 , new DFLabel( mDFInfo.Fields[ "Carrying_ID" ] , labelFormatType ) );
            tlPanel.Add( 1 , 2 , row , row = row + 1 , mQueryContainer.AddLink( new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection( mDFInfo.Fields[ "Carrying_ID" ] , "承运方" ) ,
                s => long.Parse( s ) ) , "Carrying_ID" ) );

          
            tlPanel.Add( 0 , 1 , row , row + 1 , new SimpleLabel( "显示字段" , labelFormatType ) , new TableLayoutOption( HorizontalAlign.Left , VerticalAlign.Top ) );
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 5;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tlPanel.Add( 1 , 2 , row , row = row + 1, ShowFieldList );
            // Each item value is a view field name that GetQueryDom uses directly as both a select
            // column and a group-by expression.
            ShowFieldList.Items.Add( new ListItem( mDFInfo.Fields[ "BillID" ].Prompt , "BillID" ) );
            ShowFieldList.Items.Add( new ListItem( mDFInfo.Fields[ "BillType" ].Prompt , "BillType" ) );
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Date"].Prompt, "Date"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Carrying_Name"].Prompt, "Carrying_Name"));

            tlPanel.Add( 0 , 1 , row , row + 1 , new SimpleLabel( "显示格式" , labelFormatType ) , new TableLayoutOption( HorizontalAlign.Left , VerticalAlign.Top ) );
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tlPanel.Add(1, 2, row, row = row + 1, ShowTypeList);
            mQueryControls.Add( "显示格式" , ShowTypeList );
            mQueryControls.Add("显示字段", ShowFieldList);
            // Merging cells is off by default and paging is on; GetQueryDom finds these items by
            // their exact text, so the texts must stay in step.
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }

        protected override DQueryDom GetQueryDom()
        {
            IDQSelectColumn col = null;

            // Set before the base query is built so that query is built with the current
            // department selection.
            Util.SetContainerParameters( mQueryContainer , "Dept" , DeptSelect.DisplayValue );

            var dom = base.GetQueryDom();
            //增加查询字段
            dom.Columns.Clear();
            var i = 0;
            foreach ( ListItem l in ShowFieldList.Items )
            {
                if ( l.Selected == true )
                {
                    switch ( l.Value )
                    {
                        case "Dept_Name":
                            // Department is added as a tree column whose depth depends on the
                            // selected departments instead of a plain group-by field; i is passed
                            // by ref so the helper can read and change the running column
                            // position.
                            Util.AddTreeColumn( dom , "Dept" ,
		                            GetDepth( Dept_TreeDepth , DeptSelect.DisplayValue ) , ref i );
	                        break;
                        default:
                            // Every other checked field is both selected and grouped on, so rows
                            // are aggregated per distinct combination of checked fields.
                            dom.Columns.Add( DQSelectColumn.Field( l.Value ) );
                            dom.GroupBy.Expressions.Add( DQExpression.Field( l.Value ) );
                            break;
                    }
                // Counts only checked items, so i tracks the position among selected columns.
                i++;
                }
            }
            // Goods columns go last, so the two balance columns are always the final two columns,
            // which DataFilter relies on.
            AddGoodsColumns(dom, col);

            dom = AuthorizeUtil.AddOrganizationAuthorising( dom ,
                        "AccountingUnit_Organization_ID" ,
                        "Buyer_Organization_ID" ,
                        "Dept_Organization_ID" ,
                        "Staff_Organization_ID" );
            SaleAuthorizeUtil.AddBillDateAuthorising( dom , "Date" );
            // The grid columns are recreated because the column set can differ from the previous
            // query.
            mResultGrid.Columns.Clear();
            CreateGridColumns( mResultGrid );
            // FindByText returns null if no item has this text, which would throw here.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected == true)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (ShowTypeList.Items.FindByText("分页").Selected == true)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }

        /// <summary>
        /// 添加存货栏
        /// </summary>
        private void AddGoodsColumns(DQueryDom dom, IDQSelectColumn col)
        {
            // Quantity and amount columns are recorded in SumColumnsIndex; unit price columns are
            // not, since a sum of prices is meaningless.
            col = DQSelectColumn.Create( DQExpression.Sum( DQExpression.Field( "DebitNum" ) ) , "借方|数量" );
            dom.Columns.Add( col );
            SumColumnsIndex.Add( dom.Columns.IndexOf( col ) );

            // Unit price is total debit over total debit quantity, with a zero quantity turned
            // into null, e.g. 300 / 20 = 15, and 300 / 0 gives null.
            dom.Columns.Add( DQSelectColumn.Create( DQExpression.Divide( DQExpression.Sum( DQExpression.Field( "Debit" ) ) , DQExpression.NullIfZero( DQExpression.Sum( DQExpression.Field( "DebitNum" ) ) ) ) , "借方|单价" ) );

            col = DQSelectColumn.Create( DQExpression.Sum( DQExpression.Field( "Debit" ) ) , "借方|金额" );
            dom.Columns.Add( col );
            SumColumnsIndex.Add( dom.Columns.IndexOf( col ) );

            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("CreditNum")), "贷方|数量");
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            dom.Columns.Add( DQSelectColumn.Create( DQExpression.Divide( DQExpression.Sum( DQExpression.Field( "Credit" ) ) , DQExpression.NullIfZero( DQExpression.Sum( DQExpression.Field( "CreditNum" ) ) ) ) , "贷方|单价" ) );
            col = DQSelectColumn.Create( DQExpression.Sum( DQExpression.Field( "Credit" ) ) , "贷方|金额" );
            dom.Columns.Add( col );
            SumColumnsIndex.Add( dom.Columns.IndexOf( col ) );

            // Opening values are computed on each query and saved to ViewState so DataFilter,
            // which runs later when the table is filled, can add them; a null sum falls back to 0.
            InitialBalance = GetInitialBalance<Money<金额>?>("Balance") ?? ( Money<金额> )0;
            InitialBalanceNum = GetInitialBalance<Money<decimal>?>("BalanceNum") ?? ( Money<decimal> )0;

            // The opening value is written into the column caption so the header shows the
            // starting balance.
            col = DQSelectColumn.SumUp( DQExpression.Sum( DQExpression.Field( "BalanceNum" ) ) , "余额|数量|期初:" + InitialBalanceNum);
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));

            col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("Balance")), "余额|金额|期初:" + InitialBalance);
            dom.Columns.Add(col);
            SumColumnsIndex.Add(dom.Columns.IndexOf(col));
        }
        /// <summary>
        /// 获取一个表达式的期初值，通过查询请求范围之前所有数据的这个表达式的累加值来获得
        /// </summary>
        /// <typeparam name="T">指定表达式的结果类型</typeparam>
        /// <param name="col">表达式</param>
        private T GetInitialBalance<T>( String col )
        {
            // Without a start date, 1900-01-01 noon is used as the cut-off.
            var min = mQueryContainer.GetInput( "MinDate" );
            var from = min ?? new DateTime( 1900, 1, 1, 12, 0, 0 );

            Util.SetContainerParameters( mQueryContainer , "Dept" , DeptSelect.DisplayValue );
            // Starts from the same filtered and authorised base query as the report so the opening
            // value covers the same scope.
            var dom = base.GetQueryDom();
            dom = AuthorizeUtil.AddOrganizationAuthorising( dom ,
                        "AccountingUnit_Organization_ID" ,
                        "Buyer_Organization_ID" ,
                        "Dept_Organization_ID" ,
                        "Staff_Organization_ID" );
            SaleAuthorizeUtil.AddBillDateAuthorising( dom , "Date" );
            dom.Columns.Clear();
            dom.Columns.Add( DQSelectColumn.Sum( col ) );
            // When a start date was entered, the first where condition is removed before adding
            // the strictly-before-start condition below.
            if ( min != null ) dom.Where.Conditions.RemoveAt( 0 );
            dom.Where.Conditions.Add( DQExpression.LessThan( DQExpression.Field( "Date" ) , DQExpression.Value( from ) ) );
            using ( var session = Dmo.NewSession() )
            {
                // T is a nullable type at both call sites, so an empty sum comes back as null and
                // the caller substitutes 0.
                return ( T )session.ExecuteScalar( dom );
            }
        }

        private Action<DFDataTable> DataFilter
        {
            get
            {
                return ( tbl ) =>
                {
                    // The amount balance is the last column and the quantity balance the one
                    // before it, as laid out by AddGoodsColumns.
                    int _col = tbl.Columns.Count - 1;
                    Money<金额> _balance = ( Money<金额> )0;

                    for ( var i = 0; i < tbl.Rows.Count; i++ )
                    {
                        // Each row's quantity balance becomes the opening quantity plus that row's
                        // own value; a null cell counts as 0.
                        tbl.Rows[ i ][ _col - 1 ] = InitialBalanceNum + ( ( Money<decimal>? )tbl.Rows[ i ][ _col - 1 ] ?? ( Money<decimal> )0 );
                        // The amount balance becomes a running total down the rows, e.g. row
                        // values 10 and −5 become 10 and 5.
                        _balance += ( Money<金额>? )tbl.Rows[ i ][ _col ] ?? ( Money<金额> )0;
                        tbl.Rows[ i ][ _col ] = _balance;
                    }

                    // The opening amount is added after the running total, so with an opening of
                    // 100 the rows above become 110 and 105.
                    for ( var i = 0; i < tbl.Rows.Count; i++ )
                    {
                        tbl.Rows[ i ][ _col ] = InitialBalance + ( ( Money<金额>? )tbl.Rows[ i ][ _col ] ?? ( Money<金额> )0 );
                    }
                    // The sum row gets the same opening values added, so the totals line shows the
                    // closing balances.
                    tbl.SumRow[ _col ] = InitialBalance + ( ( Money<金额>? )tbl.SumRow[ _col ] ?? ( Money<金额> )0 );
                    tbl.SumRow[ _col - 1 ] = InitialBalanceNum + ( ( Money<decimal>? )tbl.SumRow[ _col - 1 ] ?? ( Money<decimal> )0 );
                };
            }
        }

        private Money<decimal> InitialBalanceNum
        {
            get {
                // Falls back to 0 when nothing has been stored yet, for example before the first
                // query on the page.
                var o = ViewState[ "BalanceNum" ] ;
                if ( o != null )
                    return ( Money<decimal> )o ;
                return ( Money<decimal> )0 ;
            }
            set {
                ViewState[ "BalanceNum" ] = value ; }
        }
        private Money<金额> InitialBalance
        {
            get {
                var o = ViewState[ "InitialBalance" ] ;
                if ( o != null )
                    return ( Money<金额> )o ;
                return ( Money<金额> )0 ;
            }
            set {
                ViewState[ "InitialBalance" ] = value ;
            }
        }
    }
}
