// Stand-in for the vendor's report-page helpers (FendaVan.Web.Pages.Utils): query-input factories,
// data-authorisation filters, and small list/tree/url helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.WebControls2;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Web.Pages.Utils
{
    /// <summary>Query inputs made from a data-form field.</summary>
    public static class QueryCreator
    {
        /// <summary>A choice box of the list allItemText (its data kind) for the field; codeArgument goes to the list provider.</summary>
        public static DFChoiceBox DFChoiceBox(IDFField field, string allItemText, string codeArgument = null, bool enableInputArgument = false)
        {
            return new DFChoiceBox(field, allItemText) { CodeArgument = codeArgument, EnableInputArgument = enableInputArgument };
        }

        public static DFChoiceBox DFChoiceBox(IDFField field, string allItemText, bool enableInputArgument)
        {
            return DFChoiceBox(field, allItemText, null, enableInputArgument);
        }

        public static DFChoiceBox DFChoiceBoxEnableMultiSelection(IDFField field, string allItemText, string codeArgument = null, bool enableInputArgument = false)
        {
            var box = DFChoiceBox(field, allItemText, codeArgument, enableInputArgument);
            box.EnableMultiSelection = true;
            return box;
        }

        public static DFChoiceBox DFChoiceBoxEnableMultiSelection(IDFField field, string allItemText, bool enableInputArgument)
        {
            return DFChoiceBoxEnableMultiSelection(field, allItemText, null, enableInputArgument);
        }

        public static DFTextBox DFTextBox(IDFField field) { return new DFTextBox(field); }

        public static DFBoolComboBox DFBoolComboBox(IDFField field) { return new DFBoolComboBox(field); }

        public static DFNamedValueInput<T> DFNameValueInput<T>(IDFField field) { return new DFNamedValueInput<T>(field); }

        public static DFNamedValueInput<T> DFNameValueInputEnableMultiSelection<T>(IDFField field)
        {
            return new DFNamedValueInput<T>(field) { EnableMultiSelection = true };
        }

        /// <summary>The usual bill states (未审核, 已审核, 已作废, 已完毕 …), one of them.</summary>
        public static DFNamedValueInput<单据状态> 一般单据状态(IDFField field, bool allowNullToAll = true, bool allowNullIfSelect = false)
        {
            return new DFNamedValueInput<单据状态>(field);
        }

        /// <summary>The usual bill states, several of them.</summary>
        public static DFNamedValueInput<单据状态> 一般单据状态可多选(IDFField field, bool allowNullToAll = true, bool allowNullIfSelect = false)
        {
            return new DFNamedValueInput<单据状态>(field) { EnableMultiSelection = true };
        }

        /// <summary>The bill states of a given kind of bill, several of them.</summary>
        public static DFNamedValueInput<单据状态> 特殊单据状态可多选(IDFField field, string billKind, bool allownulltoall = true, bool allownullifselect = false)
        {
            return new DFNamedValueInput<单据状态>(field) { EnableMultiSelection = true, InputArgument = billKind };
        }

        /// <summary>From–to inputs of a date-time field, kept as minName/maxName: field ≥ from and ≤ to (to: end of its day).</summary>
        public static HLayoutPanel TimeRange(IDFField field, QueryContainer container, string minName, string maxName, DateTime? defaultBegin = null, DateTime? defaultEnd = null)
        {
            return Range(field, container, minName, maxName, defaultBegin, defaultEnd);
        }

        /// <summary>From–to inputs of a date field: field ≥ from and ≤ the end of the to day.</summary>
        public static HLayoutPanel DateRange(IDFField field, QueryContainer container, string minName, string maxName, DateTime? defaultBegin = null, DateTime? defaultEnd = null)
        {
            return Range(field, container, minName, maxName, defaultBegin, defaultEnd);
        }

        private static HLayoutPanel Range(IDFField field, QueryContainer container, string minName, string maxName, DateTime? min, DateTime? max)
        {
            var panel = new HLayoutPanel();
            var from = panel.Add(new DFDateInput(field) { Value = min });
            panel.Add(new LiteralControl("—"));
            var to = panel.Add(new DFDateInput(field) { DefaultTime = DateInputDefaultTime.EndOfDay });
            to.Value = max;
            var name = field.Name;
            container.AddInput(from, minName, v => DQCondition.GreaterThanOrEqual(DQExpression.Field(name), DQExpression.Value(v)));
            container.AddInput(to, maxName, v => DQCondition.LessThanOrEqual(DQExpression.Field(name), DQExpression.Value(v)));
            return panel;
        }

        /// <summary>A text box taking several values separated by "," (field in the list).</summary>
        public static DFTextBox DFTextBoxMultiSelect(IDFField field, QueryContainer container, string name)
        {
            var box = new DFTextBox(field);
            var type = field.Type;
            container.AddInput(box, name, v =>
            {
                var values = ((string)v).Split(new[] { ',', '，', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => QueryContainer.Convert(s, SqlTypes.Underlying(type))).Where(x => x != null).ToArray();
                return values.Length == 0 ? null : DQCondition.InList(DQExpression.Field(field.Name), values);
            });
            return box;
        }
    }

    /// <summary>Other query-input factories.</summary>
    public static class DFControlCreator
    {
        /// <summary>From–to number inputs of a field, kept as minName/maxName.</summary>
        public static HLayoutPanel NumRange(IDFField field, QueryContainer container, string minName, string maxName, int width)
        {
            var panel = new HLayoutPanel();
            var from = panel.Add(new DFTextBox(field) { Width = width });
            panel.Add(new LiteralControl("—"));
            var to = panel.Add(new DFTextBox(field) { Width = width });
            var type = SqlTypes.Underlying(field.Type);
            container.AddInput(from, minName, v => Compare(field.Name, v, type, true));
            container.AddInput(to, maxName, v => Compare(field.Name, v, type, false));
            return panel;
        }

        private static IDQExpression Compare(string field, object text, Type type, bool min)
        {
            var v = QueryContainer.Convert(text, type);
            if (v == null) return null;
            return min ? DQCondition.GreaterThanOrEqual(DQExpression.Field(field), DQExpression.Value(v)) : DQCondition.LessThanOrEqual(DQExpression.Field(field), DQExpression.Value(v));
        }
    }

    /// <summary>
    /// Organisation authorisation of report rows. The sign-in stand-in gives the user every organisation, so
    /// the query is returned as it is.
    /// </summary>
    public static class AuthorizeUtil
    {
        /// <summary>Role prefix of report pages that name no group of their own.</summary>
        public static string ReportPageRoleRoot { get { return "销售报表"; } }

        public static DQueryDom AddOrganizationAuthorising(this DQueryDom dom, params string[] organizationFields) { return dom; }

        public static DQueryDom AddOrganizationAuthorising(string organizationField, DQueryDom dom) { return dom; }
    }

    /// <summary>
    /// Goods and bill-date authorisation of report rows. The sign-in stand-in may see every goods item and every
    /// bill date, so the query is returned as it is.
    /// </summary>
    public static class SaleAuthorizeUtil
    {
        public static DQueryDom AddGoodsAuthorising(this DQueryDom dom) { return dom; }

        public static DQueryDom AddGoodsAuthorising(string goodsField, DQueryDom dom) { return dom; }

        public static DQueryDom AddBillDateAuthorising(this DQueryDom dom, string dateField) { return dom; }
    }

    /// <summary>Helpers of the sales report pages.</summary>
    public static class SaleUtil
    {
        /// <summary>The bill state a report shows by default: 已审核 (checked bills).</summary>
        public static NamedValue<单据状态>? SetBillState(DFNamedValueInput<单据状态> input)
        {
            return 单据状态.已审核;
        }

        /// <summary>
        /// With the option ticked in the list: an average price column SUM(money) / SUM(num) named caption;
        /// otherwise the item's field, shown and grouped as it is. Adds exactly one column.
        /// </summary>
        public static void CreateAvgPriceColumn_WhenNeed(DQueryDom dom, CheckBoxList showTypeList, string optionText, string moneyField, string numField, string caption, ListItem item)
        {
            var option = showTypeList == null ? null : showTypeList.Items.FindByText(optionText);
            if (option != null && option.Selected)
            {
                dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field(moneyField)),
                    DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field(numField)))), caption));
            }
            else
            {
                dom.Columns.Add(DQSelectColumn.Field(item.Value));
                dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
            }
        }
    }

    /// <summary>Tree columns of the report grids.</summary>
    public static class ReportUtil
    {
        /// <summary>Joins the tree class T on otherJoinAlias.otherJoinField = T.ID and shows its name as displayName.</summary>
        public static void AddTreeBaseInfoShowFields<T>(DQueryDom query, JoinAlias otherJoinAlias, string otherJoinField, string displayName, bool group, Action<string> addField)
        {
            var alias = new JoinAlias(typeof(T).Name + "_" + displayName, typeof(T));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(alias), DQCondition.EQ(otherJoinAlias, otherJoinField, alias, "ID"));
            query.Columns.Add(DQSelectColumn.Field("Name", alias, displayName));
            if (group) query.GroupBy.Expressions.Add(DQExpression.Field(alias, "Name"));
            if (addField != null) addField(displayName);
        }
    }

    public static class UrlUtility
    {
        /// <summary>The url with name=value appended to its query string (the value is taken as already encoded).</summary>
        public static string AppendParam(string url, string name, string value)
        {
            return url + (url.Contains("?") ? "&" : "?") + HttpUtility.UrlEncode(name) + "=" + value;
        }
    }
}

namespace FendaVan.WPFFrameworks.Utils
{
    using FendaVan.WebControls2;

    /// <summary>Pick-list helpers.</summary>
    public static class ChoiceBoxUtil
    {
        /// <summary>The rows of a query as list entries: column 0 the text, column 1 the value.</summary>
        public static IEnumerable<WordPair> ReturnWordPairsFromDQueryDom(DQueryDom dom)
        {
            var list = new List<WordPair>();
            using (var s = Dmo.NewSession())
            using (var r = s.ExecuteReader(dom))
                while (r.Read()) list.Add(new WordPair(Convert.ToString(r[0]), Convert.ToString(r[1])));
            return list;
        }
    }

    /// <summary>Tree (classification) helpers.</summary>
    public static class TreeUtil
    {
        /// <summary>Orders tree nodes so that each node follows its parent (by TreeDeep1ID … TreeDeep8ID).</summary>
        public static void AddTreeOrderBy(DQOrderBy orderBy)
        {
            for (int i = 1; i <= 8; i++)
                orderBy.Expressions.Add(DQOrderByExpression.Create(DQExpression.IfNull(DQExpression.Field("TreeDeep" + i + "ID"), DQExpression.Value(0L))));
        }

        /// <summary>Indent of a node of that depth in a list.</summary>
        public static string GetTreePrefix(int depth)
        {
            return depth <= 1 ? "" : new string('\u3000', depth - 1);
        }
    }
}

namespace FendaVan.PHelper
{
    /// <summary>Menu helpers.</summary>
    public static class G
    {
        /// <summary>The caption of a menu group (the group name itself).</summary>
        public static string GetCaptionOfMenu(string menu) { return menu; }
    }
}
