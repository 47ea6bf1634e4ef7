/*
 * Builds a sales ledger report page over AccountBill_View rows. AddQueryControls lays out the
 * filter inputs and two checkbox option lists. GetQueryDom turns those filters into a DQueryDom
 * with fixed, summed and optional columns, plus organisation and date authorisation, and
 * DataFilter then fills the optional columns row by row. reportOption is read in both places, once
 * to choose which optional columns to select and once to choose which of them DataFilter
 * overwrites, so both must use the same keys. DataFilter is attached to both the Excel export and
 * the result grid, and each of its per-row lookups runs a small query through one shared session
 * and joins the results into a comma-separated string.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WPFFrameworks.NameValueTemplate;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page typed on AccountBill_View; it overrides the caption, role name and the query and
    /// grid hooks of ReportPageAuthorized.
    /// </summary>
    public class AccountBillAnalyse : ReportPageAuthorized<AccountBill_View>
    {
        /// <summary>
        /// DeptSelect, BuyerClassSelect and ZoneSelect are kept as fields because GetQueryDom reads
        /// their DisplayValue both to set container parameters and to pick the tree depth of the
        /// matching name column.
        /// </summary>
        DFChoiceBox DeptSelect;
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox ZoneSelect;
        /// <summary>
        /// reportOption holds the optional column keys and reportOption2 holds the grid format
        /// switches; both stay null until AddQueryControls creates them, so GetQueryDom and
        /// DataFilter depend on that method having run first.
        /// </summary>
        ReportOptions reportOption;
        ReportOptions reportOption2;

        protected override string Caption
        {
            get { return "销售台帐"; }
        }
        /// <summary>
        /// RoleName joins a fixed prefix with Caption, giving "财务报表.销售台帐", so renaming Caption also
        /// changes RoleName.
        /// </summary>
        protected override string RoleName
        {
            get
            {
                return "财务报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            // The export settings are assigned before base.InitForm so they are already in place
            // while base initialisation runs; FiltExportData gets the same DataFilter as the grid,
            // so exported rows receive the same optional column values.
            EnableExcelExport = true;
            FiltExportData = DataFilter;
            base.InitForm(form);
        }

        /// <summary>
        /// Each get returns a new delegate. Each call of that delegate opens one read-committed
        /// session and reuses it for every lookup on every row, so a table of N rows with all five
        /// options checked runs 6N queries, because reckon accounts take two (credit and debit).
        /// </summary>
        Action<DFDataTable> DataFilter
        {
            get
            {
                return (tbl) =>
                {
                    using (IDmoSession session = Dmo.NewSession(0, SessionBehaviors.Default, IsolationLevel.ReadCommitted))
                    {
                        for (int i = 0; i < tbl.Rows.Count; i++)
                        {
                            DFDataRow row = tbl.Rows[i];

                            // Each option is checked per row through the reportOption indexer, and
                            // an unchecked option leaves that column's value as the query returned
                            // it. The keys must match the item values added in AddQueryControls,
                            // or the indexer throws.
                            if (reportOption["ReckonAccounts_IDs"])
                                row["ReckonAccounts_IDs"] = GetReckonAccount_IDs((long?)row["AccountBill_ID"], session);
                            if (reportOption["InvoiceAccount_IDs"])
                                row["InvoiceAccount_IDs"] = GetInvoiceAccount_IDs((long?)row["AccountBill_ID"], session);
                            if (reportOption["Drivers"])
                                row["Drivers"] = GetDrivers((long?)row["AccountBill_ID"], session);
                            if (reportOption["Invoice_ID"])
                                row["Invoice_ID"] = GetInvoiceIDs((long?)row["AccountBill_ID"], session);
                            if (reportOption["Invoice_NOs"])
                                row["Invoice_NOs"] = GetInvoiceNOs((long?)row["AccountBill_ID"], session);
                        }
                    }
                };
            }
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is the only grid column; GetQueryDom clears and recreates it on
            // every query, so the grid follows whatever select list the current options produce.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // The two-column table holds one label/input pair per row. The label uses rows r to
            // r+1, and the input call passes r then r += 1; C# evaluates arguments left to right,
            // so with r = 0 the input receives rows 0 to 1 and leaves r at 1 for the next pair.
            var panel = new TableLayoutPanel(2, 21);
            var hPanel = new HLayoutPanel();

            // hPanel sits in its own 1x1 table added below the filter table, and later receives
            // the customer tree condition control registered as "$tree".
            var vpanel = new TableLayoutPanel(1, 1);
            vpanel.Add(0, 1, 0, 1, hPanel);

            vPanel.Add(panel);
            vPanel.Add(vpanel);

            var r = 0;
            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["AccountBill_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["AccountBill_ID"]), "AccountBill_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Invoice_NOs"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Invoice_NOs"]), "Invoice_NOs"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["EntryTime"]));
            // The entry time range defaults its lower bound to today's date and leaves the upper
            // bound open; the bounds go into the container as MinEntryTime and MaxEntryTime.
            panel.Add(1, 2, r, r += 1, QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"], mQueryContainer, "MinEntryTime", "MaxEntryTime", DateTime.Now.Date, null));

            //客户分类
            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Zone_ID"]));
            // Multi-select choice boxes turn each selected string into a long with long.Parse, so
            // a non-numeric value would throw there. The cast result is stored in ZoneSelect for
            // GetQueryDom.
            ZoneSelect = panel.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"]));
            // BuyerClassSelect and DeptSelect below are kept in the same way; the other choice
            // boxes are only registered with the container under their field names.
            BuyerClassSelect = panel.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));


            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Dept_ID"]));
            DeptSelect = panel.Add(1, 2, r, r += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));


            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Staff_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["State"]));
            // State uses a name-value multi-select over 核销状态 rather than a choice box;
            // InvoiceState further down does the same with 开票状态.
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(QueryCreator.DFNameValueInputEnableMultiSelection<核销状态>(mDFInfo.Fields["State"]), "State"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["CheckOutManner_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CheckOutManner_ID"], "结算方式"), s => long.Parse(s)), "CheckOutManner_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["SystemSign_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), s => long.Parse(s)), "SystemSign_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Order_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Order_ID"]), "Order_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["SaleOutStore_IDs"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["SaleOutStore_IDs"]), "SaleOutStore_IDs"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["BuyerOrder_ID"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["Store_Names"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Store_Names"]), "Store_Names"));

            panel.Add(0, 1, r, r + 1, new DFLabel(mDFInfo.Fields["InvoiceState"]));
            panel.Add(1, 2, r, r += 1, mQueryContainer.Add(QueryCreator.DFNameValueInputEnableMultiSelection<开票状态>(mDFInfo.Fields["InvoiceState"]), "InvoiceState"));

            //客户
            mQueryContainer.Add(hPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")), "$tree");

            //报表选项
            reportOption = new ReportOptions()
            {
                RepeatDirection = RepeatDirection.Horizontal,
                RepeatColumns = 6,
            };
            // Item values are the field names that GetQueryDom and DataFilter look up, and the
            // text is what the user sees. Add(text, value) leaves Selected false, so none of the
            // five starts checked and optional columns appear only when the user checks them.
            reportOption.Add("核销单号", "ReckonAccounts_IDs");
            reportOption.Add("发票底稿号", "InvoiceAccount_IDs");
            reportOption.Add("司机", "Drivers");
            reportOption.Add("发票单据号", "Invoice_ID");
            reportOption.Add("发票号", "Invoice_NOs");

            // The two option lists take the last two rows of the filter table, after the eighteen
            // filter rows.
            panel.Add(0, 1, r, r + 1, new SimpleLabel("显示字段"));
            panel.Add(1, 2, r, r += 1, reportOption);

            //合并单元格
            reportOption2 = new ReportOptions()
            {
                RepeatDirection = RepeatDirection.Horizontal,
                RepeatColumns = 6,
            };
            // Add(text, selected) builds ListItem(text) with no explicit value, and ListItem.Value
            // then falls back to Text; that is why GetQueryDom can read reportOption2["合并单元格"] by
            // its display text. Both switches start checked.
            reportOption2.Add("合并单元格", true);
            reportOption2.Add("分页", true);

            panel.Add(0, 1, r, r + 1, new SimpleLabel("显示格式"));
            panel.Add(1, 2, r, r += 1, reportOption2);

            // Both option lists are also registered with mQueryControls under their label text.
            mQueryControls.Add("显示格式", reportOption2);
            mQueryControls.Add("显示字段", reportOption);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The display values of the three tree-backed choice boxes are pushed into
            // mQueryContainer under "Dept", "BuyerClass" and "Zone" before base.GetQueryDom()
            // builds the query from that container.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            var query = base.GetQueryDom();
            // This first authorisation pass covers department, staff and system-sign
            // organisations; a second pass near the end adds head office and accounting unit.
            query = AuthorizeUtil.AddOrganizationAuthorising(query,
                "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID");

            //添加查询列
            var fieldNames = new string[]
            {
                "EntryTime",
                "AccountBill_ID",
                "Order_ID",
                "SaleOutStore_IDs",
                "BuyerOrder_ID",
                "SystemSign_Name",
                "Zone_Name",
                "AccountingUnit_Name",
                "BuyerClass_Name",
                "Dept_Name",
                "Staff_Name",
                "HeadOffice_Code",
                "HeadOffice_Name",
                "Buyer_Code",
                "Buyer_Name",
                "Store_Names",
                "CheckOutManner_Name",
                "InvoiceState",
            };
            // Fixed columns are added in array order. The three name fields of tree-backed
            // dimensions are not selected directly; Util.AddTreeColumn adds them instead, with a
            // depth from GetDepth that uses the same DisplayValue pushed into the container above.
            foreach (var fieldName in fieldNames)
            {
                if (fieldName.Equals("Dept_Name"))
                {
                    Util.AddTreeColumn(query, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), false);
                    continue;
                }
                if (fieldName.Equals("BuyerClass_Name"))
                {
                    Util.AddTreeColumn(query, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), false);
                    continue;
                }
                if (fieldName.Equals("Zone_Name"))
                {
                    Util.AddTreeColumn(query, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), false);
                    continue;
                }
                query.Columns.Add(DQSelectColumn.Field(fieldName));
            }

            // Each money column's position is recorded in SumColumnsIndex right after it is
            // appended. IndexOf gives its final position only because later columns are appended
            // after it; inserting a column earlier in the list would shift the recorded indexes.
            var moneyFieldNames = new[] { "Money", "AlreadyCanceledMoney", "LeftMoney", }; //已核销 已核金额 剩余核销金额
            foreach (var fieldName in moneyFieldNames)
            {
                var fieldMemberColumn = DQSelectColumn.Field(fieldName);
                query.Columns.Add(fieldMemberColumn);
                SumColumnsIndex.Add(query.Columns.IndexOf(fieldMemberColumn));
            }

            // ReckonAccounts_IDs is selected between the money and invoiced columns only when
            // checked, and DataFilter then replaces its value row by row.
            if (reportOption["ReckonAccounts_IDs"])
                query.Columns.Add(DQSelectColumn.Field("ReckonAccounts_IDs"));

            //已开票金额 剩余开票金额
            var InvoicedMoney = DQSelectColumn.Field("InvoicedMoney");
            // InvoicedMoney and UnInvoicedMoney are always selected and summed, in the same way as
            // the money columns above.
            query.Columns.Add(InvoicedMoney);
            SumColumnsIndex.Add(query.Columns.IndexOf(InvoicedMoney));
            var UnInvoicedMoney = DQSelectColumn.Field("UnInvoicedMoney");
            query.Columns.Add(UnInvoicedMoney);
            SumColumnsIndex.Add(query.Columns.IndexOf(UnInvoicedMoney));

            // The remaining optional columns are appended in this order, which differs from the
            // checkbox order; they appear in the grid and export where they are selected.
            if (reportOption["InvoiceAccount_IDs"])
                query.Columns.Add(DQSelectColumn.Field("InvoiceAccount_IDs"));
            if (reportOption["Invoice_ID"])
                query.Columns.Add(DQSelectColumn.Field("Invoice_ID"));
            if (reportOption["Invoice_NOs"])
                query.Columns.Add(DQSelectColumn.Field("Invoice_NOs"));
            if (reportOption["Drivers"])
                query.Columns.Add(DQSelectColumn.Field("Drivers"));


            // The second authorisation pass runs after every column is added and returns the query
            // that is used from here on.
            query = AuthorizeUtil.AddOrganizationAuthorising(query,
                "HeadOffice_Organization_ID", "AccountingUnit_Organization_ID");
            // Bill date authorisation is applied to EntryTime, the same field that the time range
            // filters.
            SaleAuthorizeUtil.AddBillDateAuthorising(query, "EntryTime");

            //更新网格结果列
            mResultGrid.Columns.Clear();
            // Grid columns are rebuilt and both format switches reapplied on every query, so
            // toggling 合并单元格 or 分页 takes effect on the next search.
            CreateGridColumns(mResultGrid);
            mResultGrid.EnableRowsGroup = reportOption2["合并单元格"];
            mResultGrid.AllowPaging = reportOption2["分页"];


            return query;
        }


        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);

            // The grid gets the same filter as export. It is assigned after base.CreateQueryResult
            // so that it lands on mResultGrid as the base call leaves it.
            mResultGrid.DataFilter = DataFilter;
        }

        #region 私有静态方法
        /// <summary>
        /// Joins the bill's invoice-detail rows to their invoices, keeps only 已审核 invoices, and
        /// selects distinct Invoice_NO values. Each value is prefixed with a comma and the first
        /// comma is then cut, so numbers A1 and B2 give ",A1,B2" and then "A1,B2"; no rows gives an
        /// empty string.
        /// </summary>
        private static string GetInvoiceNOs(long? accountBill_ID, IDmoSession session)
        {
            var detail = new JoinAlias(typeof(Invoice_AccountBill_Detail));//发票管理票据明显表
            var invoice = new JoinAlias(typeof(Invoice));

            var query = new DQueryDom(detail);
            query.From.AddJoin(JoinType.JoinInner, new DQDmoSource(invoice), DQCondition.EQ(detail, "Invoice_ID", invoice, "ID"));
            query.Columns.Add(DQSelectColumn.Field("Invoice_NO", invoice));
            query.Where.Conditions.Add(DQCondition.EQ(detail, "AccountBill_ID", accountBill_ID));
            query.Where.Conditions.Add(DQCondition.EQ(invoice, "BillState", 单据状态.已审核));
            query.Distinct = true;

            var result = new System.Text.StringBuilder();
            using (var reader = session.ExecuteReader(query))
            {
                // Null values are skipped, so they add neither a comma nor text.
                while (reader.Read())
                    if (reader[0] != null)
                    {
                        result.Append(",");
                        result.Append(reader[0]);
                    }
            }
            if (result.Length > 0)
                return result.ToString().Substring(1);
            return string.Empty;
        }

        /// <summary>
        /// Reads Staff_Name3 from the sale-out-store rows linked to the bill through
        /// AccountBill_Detail, only for details whose SaleOutStoreType is 销售出库单; GROUP BY removes
        /// duplicate names. The result is returned as an object: an empty string when nothing
        /// matched, otherwise the list without its leading comma.
        /// </summary>
        private static object GetDrivers(long? accountBill_ID, IDmoSession session)
        {
            var saleOutStore_Join = new JoinAlias(typeof(SaleOutStore)); //销售出库
            var accountBillDetail_Join = new JoinAlias(typeof(AccountBill_Detail));//销售票据

            DQueryDom query = new DQueryDom(accountBillDetail_Join);
            query.From.AddJoin(JoinType.JoinInner, new DQDmoSource(saleOutStore_Join), DQCondition.EQ(accountBillDetail_Join, "SaleOutStore_ID", saleOutStore_Join, "ID"));
            query.Columns.Add(DQSelectColumn.Field("Staff_Name3", saleOutStore_Join));
            query.Where.Conditions.Add(DQCondition.EQ(accountBillDetail_Join, "SaleOutStoreType", 出库单类型.销售出库单));
            query.Where.Conditions.Add(DQCondition.EQ(accountBillDetail_Join, "AccountBill_ID", accountBill_ID));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStore_Join, "Staff_Name3"));
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            using (IDQDataReader dataReader = session.ExecuteReader(query))
            {
                while (dataReader.Read())
                {
                    str.Append(",");
                    str.Append(dataReader[0]);
                }
            }
            string value = str.ToString();
            return value.Length == 0 ? (object)value : value.Substring(1);
        }
        /// <summary>
        /// Collects cancel-account IDs from the credit and debit links separately, strips the
        /// leading comma of each, and joins the two with a comma only when both are non-empty. For
        /// example, credit ",12,15" and debit ",20" give "12,15" and "20", then "12,15,20"; with no
        /// credit rows the result is just "20".
        /// </summary>
        private static string GetReckonAccount_IDs(long? accountBill_ID, IDmoSession session)
        {
            var cancelAccount_CreditJoin = new JoinAlias(typeof(CancelAccount_Credit));//核销_贷项
            var cancelAccount_DebitJoin = new JoinAlias(typeof(CancelAccount_Debit));//核销_借项

            var creditResult = GetCancelAccountID(accountBill_ID, session, cancelAccount_CreditJoin);
            var debitResult = GetCancelAccountID(accountBill_ID, session, cancelAccount_DebitJoin);
            var result1 = creditResult.ToString();
            var result2 = debitResult.ToString();
            if (result1.Length > 0)
                result1 = result1.Substring(1);
            if (result2.Length > 0)
                result2 = result2.Substring(1);
            if (result1.Length > 0 && result2.Length > 0)
                return result1 + "," + result2;
            return result1 + result2;
        }

        /// <summary>
        /// The passed alias is the query root and is joined to CancelAccount on its
        /// CancelAccount_ID, so one query shape serves both link tables. A row counts only when the
        /// cancel account is 已审核 or 已完毕, the link's BillID equals the bill and its TypeID equals
        /// 0xc4; grouping lists each ID once. The builder is returned with a comma before every ID,
        /// and the caller strips the first one.
        /// </summary>
        private static System.Text.StringBuilder GetCancelAccountID(long? accountBill_ID, IDmoSession session, JoinAlias cancelAccount_Join)
        {
            var cancelAccountJoin = new JoinAlias(typeof(CancelAccount));//核销
            var query = new DQueryDom(cancelAccount_Join);
            query.From.AddJoin(JoinType.JoinInner, new DQDmoSource(cancelAccountJoin), DQCondition.EQ(cancelAccountJoin, "ID", cancelAccount_Join, "CancelAccount_ID"));
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(cancelAccountJoin, "BillState", 单据状态.已审核), DQCondition.EQ(cancelAccountJoin, "BillState", 单据状态.已完毕)));
            query.Columns.Add(DQSelectColumn.Field("CancelAccount_ID", cancelAccount_Join));
            query.Where.Conditions.Add(DQCondition.EQ(cancelAccount_Join, "BillID", accountBill_ID));
            query.Where.Conditions.Add(DQCondition.EQ(cancelAccount_Join, "TypeID", 0xc4));
            query.GroupBy.Expressions.Add(DQExpression.Field(cancelAccount_Join, "CancelAccount_ID"));
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            using (IDQDataReader dataReader = session.ExecuteReader(query))
            {
                while (dataReader.Read())
                {
                    str.Append(",");
                    str.Append(dataReader[0]);
                }
            }
            return str;
        }

        /// <summary>
        /// Uses the same join and 已审核 filter as GetInvoiceNOs but selects the distinct Invoice_ID
        /// from the detail side. Unlike that method it appends every value without a null check; an
        /// empty result stays an empty string.
        /// </summary>
        private static string GetInvoiceIDs(long? accountBill_ID, IDmoSession session)
        {
            var detail = new JoinAlias(typeof(Invoice_AccountBill_Detail));//发票管理票据明显表
            var invoice = new JoinAlias(typeof(Invoice));

            var query = new DQueryDom(detail);
            query.From.AddJoin(JoinType.JoinInner, new DQDmoSource(invoice), DQCondition.EQ(detail, "Invoice_ID", invoice, "ID"));
            query.Columns.Add(DQSelectColumn.Field("Invoice_ID", detail));
            query.Where.Conditions.Add(DQCondition.EQ(detail, "AccountBill_ID", accountBill_ID));
            query.Where.Conditions.Add(DQCondition.EQ(invoice, "BillState", 单据状态.已审核));
            query.Distinct = true;

            var result = new System.Text.StringBuilder();
            using (var reader = session.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    result.Append(",");
                    result.Append(reader[0]);
                }
            }
            var tmp = result.ToString();
            if (tmp.Length > 0)
                tmp = tmp.Substring(1);
            return tmp;
        }
        /// <summary>
        /// Queries InvoiceAccount_Detail directly for the bill, limited to InvoiceAccount_BillState
        /// 已审核, and groups by bill and invoice account so each invoice account appears once. Only
        /// column 1, InvoiceAccount_ID, is appended to the list.
        /// </summary>
        private static string GetInvoiceAccount_IDs(long? accountBill_ID, IDmoSession session)
        {
            var invoicedMoney_ID = new DQueryDom(new JoinAlias(typeof(InvoiceAccount_Detail)));
            invoicedMoney_ID.Columns.Add(DQSelectColumn.Field("AccountBill_ID"));
            invoicedMoney_ID.Columns.Add(DQSelectColumn.Field("InvoiceAccount_ID"));
            invoicedMoney_ID.Where.Conditions.Add(DQCondition.EQ("AccountBill_ID", accountBill_ID));//和票据id关联
            invoicedMoney_ID.Where.Conditions.Add(DQCondition.EQ("InvoiceAccount_BillState", 单据状态.已审核));
            invoicedMoney_ID.GroupBy.Expressions.Add(DQExpression.Field("AccountBill_ID"));
            invoicedMoney_ID.GroupBy.Expressions.Add(DQExpression.Field("InvoiceAccount_ID"));
            var str = new System.Text.StringBuilder();
            using (var reader = session.ExecuteReader(invoicedMoney_ID))
            {
                while (reader.Read())
                {
                    str.Append(",");
                    str.Append(reader[1]);
                }
            }
            var tmp = str.ToString();
            if (tmp.Length > 0)
                tmp = tmp.Substring(1);
            return tmp;
        }
        #endregion

        /// <summary>
        /// A CheckBoxList whose string indexer returns whether the item with that value is checked.
        /// The lookup scans items linearly by ListItem.Value, and the first match wins if values
        /// repeat; an unknown key throws an Exception naming the key instead of returning false.
        /// </summary>
        public class ReportOptions : CheckBoxList
        {
            public bool this[string key]
            {
                get
                {
                    foreach (ListItem item in Items)
                        if (item.Value == key)
                            return item.Selected;
                    throw new Exception("Not Define Key:" + key);
                }
            }
            /// <summary>
            /// Add(text) and Add(text, selected) set no value, so ListItem.Value equals the text
            /// and the indexer must be given the display text; items added with an explicit value
            /// are looked up by that value.
            /// </summary>
            public void Add(string text)
            {
                Items.Add(text);
            }
            public void Add(string text, bool selected)
            {
                var item = new ListItem(text);
                item.Selected = selected;
                Items.Add(item);
            }
            public void Add(string text, string value)
            {
                Items.Add(new ListItem(text, value));
            }
            public void Add(string text, string value, bool selected)
            {
                var item = new ListItem(text, value);
                item.Selected = selected;
                Items.Add(item);
            }
        }
    }
}
