// Stand-in for the vendor's query-by-example plumbing (FendaVan.WebControls2): the container that binds
// query inputs to fields of a class and builds a DQueryDom from what the user entered, and its links.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebControls2.QBELinks;

namespace FendaVan.WebControls2
{
    /// <summary>
    /// Query inputs by name. An input whose name is a field of the root class filters that field (text: contains,
    /// otherwise equals; several values: in the list); links and ranges add their own conditions; other names are
    /// only kept for GetInput. Build() gives FROM (the root class) WHERE (those conditions); the pages add the columns.
    /// </summary>
    public class QueryContainer : FendaVan.WPFFrameworks.IQueryParameterContainer
    {
        private class Entry
        {
            public string Name;
            public Control Control;
            public Func<object> Value;
            public Func<QueryContainer, IDQExpression> Condition;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public QueryContainer() { Parameters = new Dictionary<string, object>(); }
        public QueryContainer(Type rootType) : this() { RootType = rootType; }

        /// <summary>The class queried; when not given, the class of the first field-bound input.</summary>
        public Type RootType { get; set; }

        /// <summary>Named values handed to the query definition.</summary>
        public IDictionary<string, object> Parameters { get; private set; }

        /// <summary>A container defined by an embedded XML resource; none ships with the plug-ins, so it starts empty.</summary>
        public static QueryContainer FromResource(string resourceName, Assembly assembly)
        {
            var c = new QueryContainer();
            c.ResourceName = resourceName;
            return c;
        }

        public string ResourceName { get; private set; }

        public T Add<T>(T control, string name) where T : Control
        {
            Register(control);
            entries.Add(new Entry { Name = name, Control = control, Value = () => ValueOf(control), Condition = c => c.FieldCondition(name, ValueOf(control), control is System.Web.UI.WebControls.TextBox) });
            return control;
        }

        /// <summary>Binds a link (a choice box and how its values become a condition) to a field; returns the box.</summary>
        public DFChoiceBox AddLink(IQBELink link, string field)
        {
            Register(link.Control);
            entries.Add(new Entry { Name = field, Control = link.Control, Value = () => ValueOf(link.Control), Condition = c => link.CreateCondition(c.Expression(field)) });
            return link.Control as DFChoiceBox;
        }

        /// <summary>An input kept under a name, with the condition it adds (none when the builder gives null).</summary>
        public T AddInput<T>(T control, string name, Func<object, IDQExpression> condition) where T : Control
        {
            Register(control);
            entries.Add(new Entry { Name = name, Control = control, Value = () => ValueOf(control), Condition = c => { var v = ValueOf(control); return v == null ? null : condition(v); } });
            return control;
        }

        private void Register(Control control)
        {
            if (RootType != null) return;
            var f = control as IDFFieldControl;
            if (f != null && f.Field != null && f.Field.DFInfo != null) RootType = f.Field.DFInfo.Type;
        }

        /// <summary>The value entered in the input of that name (DateTime?, string, string[], NamedValue …); null when none.</summary>
        public object GetInput(string name)
        {
            var e = entries.LastOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            return e == null ? null : e.Value();
        }

        public Control GetControl(string name)
        {
            var e = entries.LastOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            return e == null ? null : e.Control;
        }

        public IEnumerable<string> Names { get { return entries.Select(e => e.Name); } }

        /// <summary>The query of the inputs: FROM the root class WHERE their conditions, no columns yet (the pages add theirs).</summary>
        public DQueryDom Build()
        {
            if (RootType == null) throw new InvalidOperationException("The query has no class to query" + (ResourceName == null ? "." : " (resource " + ResourceName + " is not available)."));
            var dom = new DQueryDom(new JoinAlias(RootType));
            foreach (var e in entries)
            {
                var source = e.Control as IQueryConditionSource;
                if (source != null) { source.AddConditions(dom); continue; }
                var c = e.Condition(this);
                if (c != null) dom.Where.Conditions.Add(c);
            }
            return dom;
        }

        /// <summary>Selects every field of the root class (a report that chose no columns shows them all).</summary>
        public void SelectAllFields(DQueryDom dom)
        {
            if (RootType == null) return;
            var info = DmoInfo.Get(RootType);
            var made = info.IsView ? ViewColumns(info.TableName) : null;
            foreach (var f in DFInfo.Get(RootType).Fields)
                if (HasField(f.Name) && (made == null || info.Column(f.Name) == null || made.Contains(f.Name.ToLowerInvariant())))
                    dom.Columns.Add(DQSelectColumn.Field(f.Name));
        }

        /// <summary>The columns a view makes (a view class's properties that no column fills keep their default values).</summary>
        private static HashSet<string> ViewColumns(string view)
        {
            using (var session = Dmo.NewSession())
            {
                var s = session.ExecuteSqlScalar("SELECT string_agg(lower(column_name), ',') FROM information_schema.columns"
                    + " WHERE table_schema = current_schema() AND table_name = lower(@p0)", view) as string;
                return new HashSet<string>((s ?? "").Split(','));
            }
        }

        internal bool HasField(string field)
        {
            return RootType != null && !string.IsNullOrEmpty(field) && DmoInfo.Get(RootType).FieldType(field) != null;
        }

        internal Type FieldType(string field) { return RootType == null ? null : DmoInfo.Get(RootType).FieldType(field); }

        internal IDQExpression Expression(string field) { return DQExpression.Field(field); }

        internal static object ValueOf(Control control)
        {
            var q = control as IQueryInput;
            if (q != null) return q.QueryValue;
            var cb = control as System.Web.UI.WebControls.CheckBox;
            if (cb != null) return cb.Checked;
            var lc = control as System.Web.UI.WebControls.ListControl;
            if (lc != null)
            {
                var sel = lc.Items.Cast<System.Web.UI.WebControls.ListItem>().Where(i => i.Selected).Select(i => i.Value).ToArray();
                if (sel.Length == 0) return null;
                return lc is System.Web.UI.WebControls.CheckBoxList || lc is System.Web.UI.WebControls.ListBox ? (object)sel : sel[0];
            }
            var tb = control as System.Web.UI.WebControls.TextBox;
            if (tb != null) return string.IsNullOrWhiteSpace(tb.Text) ? null : tb.Text.Trim();
            return null;
        }

        /// <summary>The condition an input of a field's name adds: typed text contains; one value equals; several are a list.</summary>
        private IDQExpression FieldCondition(string field, object value, bool typed)
        {
            if (value == null || !HasField(field)) return null;
            var type = SqlTypes.Underlying(FieldType(field));
            var e = Expression(field);
            var many = value as IEnumerable;
            if (many != null && !(value is string))
            {
                var list = many.Cast<object>().Select(v => Convert(v, type)).Where(v => v != null).ToArray();
                return list.Length == 0 ? null : DQCondition.InList(e, list);
            }
            var s = value as string;
            if (s != null && type == typeof(string) && typed) return DQCondition.Like(e, s, true);
            var one = Convert(value, type);
            return one == null ? null : DQCondition.EQ(e, DQExpression.Value(one));
        }

        /// <summary>A value entered as text converted to the field's type (null when it does not convert).</summary>
        internal static object Convert(object value, Type type)
        {
            if (value == null) return null;
            var s = value as string;
            if (s == null || type == null || type == typeof(string)) return value;
            s = s.Trim();
            try
            {
                if (type == typeof(long)) return long.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(int) || type == typeof(short) || type == typeof(byte)) return int.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(decimal) || SqlTypes.IsMoney(type)) return decimal.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(double) || type == typeof(float)) return double.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "是";
                if (type == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
                if (SqlTypes.IsNamedValue(type)) return int.Parse(s, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { return null; }
            catch (OverflowException) { return null; }
            return value;
        }
    }

    /// <summary>An input that adds its own conditions (and joins) to the query.</summary>
    public interface IQueryConditionSource
    {
        void AddConditions(DQueryDom dom);
    }

    /// <summary>Named controls the page keeps with its query inputs (display options and the like).</summary>
    public class QueryControls : IEnumerable<KeyValuePair<string, Control>>
    {
        private readonly List<KeyValuePair<string, Control>> items = new List<KeyValuePair<string, Control>>();

        public T Add<T>(string key, T control) where T : Control
        {
            items.RemoveAll(x => x.Key == key);
            items.Add(new KeyValuePair<string, Control>(key, control));
            return control;
        }

        public Control this[string key] { get { return items.Where(x => x.Key == key).Select(x => x.Value).FirstOrDefault(); } }
        public IEnumerator<KeyValuePair<string, Control>> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace FendaVan.WebControls2.QBELinks
{
    /// <summary>A query input bound to a field: its control, and the condition its values make on the field.</summary>
    public interface IQBELink
    {
        Control Control { get; }
        IDQExpression CreateCondition(IDQExpression field);
    }

    /// <summary>The values chosen in a (multi-select) choice box, each converted, make "field IN (…)".</summary>
    public class ChoiceBoxMultiSelectLink : IQBELink
    {
        private readonly Func<string, object> convert;

        public ChoiceBoxMultiSelectLink(ChoiceBox box, Func<string, object> convert)
        {
            ChoiceBox = box;
            this.convert = convert ?? (s => s);
        }

        public ChoiceBox ChoiceBox { get; private set; }
        public Control Control { get { return ChoiceBox; } }

        public IDQExpression CreateCondition(IDQExpression field)
        {
            var values = ChoiceBox.GetValues();
            if (values.Length == 0) return null;
            return DQCondition.InList(field, values.Select(v => convert(v)).ToArray());
        }
    }
}

namespace FendaVan.Web.Pages.QBELinks
{
    using System;
    using FendaVan.WebControls2;

    /// <summary>The choice-box link as some report pages name it (QBELinks.ChoiceBoxMultiSelectLink inside FendaVan.Web.Pages).</summary>
    public class ChoiceBoxMultiSelectLink : FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink
    {
        public ChoiceBoxMultiSelectLink(ChoiceBox box, Func<string, object> convert) : base(box, convert) { }
    }
}
