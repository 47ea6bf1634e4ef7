// Stand-in for the vendor's pick lists (FendaVan.WebControls2): the list registry, its items, and the
// choice boxes that show a list as a <select> (several values when multi-select) and post the choice back, and the
// memo input that takes a text from a list.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.WebControls2
{
    /// <summary>One entry of a pick list: the text shown and the value posted.</summary>
    [Serializable]
    public class WordPair
    {
        public WordPair(string displayName, string phyName) { DisplayName = displayName; PhyName = phyName; }
        public string DisplayName { get; private set; }
        /// <summary>The value posted for the entry.</summary>
        public string PhyName { get; private set; }
        public string Value { get { return PhyName; } }
        public override string ToString() { return DisplayName; }
    }

    /// <summary>What a list provider is asked for: the text typed into the box and the box's code argument.</summary>
    public class ChoiceBoxArgument
    {
        public ChoiceBoxArgument() { InputArgument = ""; }
        public string InputArgument { get; set; }
        public string CodeArgument { get; set; }
    }

    /// <summary>The pick lists by name ("data kind"): those the plug-ins register and the platform's own.</summary>
    public static class ChoiceBoxSettings
    {
        private static readonly Dictionary<string, Func<ChoiceBoxArgument, IEnumerable<WordPair>>> providers =
            new Dictionary<string, Func<ChoiceBoxArgument, IEnumerable<WordPair>>>();

        public static void Register(string dataKind, Func<ChoiceBoxArgument, IEnumerable<WordPair>> provider)
        {
            lock (providers) providers[dataKind] = provider;
        }

        /// <summary>The entries of a list; a registered provider wins over the platform list of that name.</summary>
        public static IList<WordPair> GetWordPairs(string dataKind, ChoiceBoxArgument argument)
        {
            if (string.IsNullOrEmpty(dataKind)) return new List<WordPair>();
            Func<ChoiceBoxArgument, IEnumerable<WordPair>> provider;
            lock (providers) providers.TryGetValue(dataKind, out provider);
            var arg = argument ?? new ChoiceBoxArgument();
            if (arg.InputArgument == null) arg.InputArgument = "";
            if (provider != null) return provider(arg).ToList();
            return PlatformChoiceLists.Get(dataKind, arg);
        }

        public static bool IsKnown(string dataKind)
        {
            lock (providers) if (providers.ContainsKey(dataKind)) return true;
            return PlatformChoiceLists.IsKnown(dataKind);
        }
    }

    /// <summary>A control bound to a data-form field.</summary>
    public interface IDFFieldControl
    {
        IDFField Field { get; }
    }

    /// <summary>A query input: the value the user gave (null when none).</summary>
    public interface IQueryInput
    {
        object QueryValue { get; }
    }

    /// <summary>
    /// A pick list shown as a select box. Value holds the chosen values joined by ","; DisplayValue their texts.
    /// The list is read from ChoiceBoxSettings by DataKind (CodeArgument and the typed text go to the provider).
    /// </summary>
    public class ChoiceBox : WebControl, IPostBackDataHandler, IQueryInput
    {
        private IList<WordPair> items;

        public ChoiceBox() : base(HtmlTextWriterTag.Span) { CssClass = "choicebox"; }
        public ChoiceBox(string dataKind) : this() { DataKind = dataKind; }

        public event EventHandler SelectedValueChanged;

        public string DataKind { get { return (string)ViewState["DataKind"]; } set { ViewState["DataKind"] = value; items = null; } }
        public string CodeArgument { get { return (string)ViewState["CodeArgument"]; } set { ViewState["CodeArgument"] = value; items = null; } }
        public string InputArgument { get { return (string)ViewState["InputArgument"] ?? ""; } set { ViewState["InputArgument"] = value; items = null; } }
        public bool EnableMultiSelection { get { return (bool?)ViewState["Multi"] ?? false; } set { ViewState["Multi"] = value; } }
        public bool EnableMultiSelectionViewer { get; set; }
        public bool EnableInputArgument { get { return (bool?)ViewState["InputArg"] ?? false; } set { ViewState["InputArg"] = value; } }
        public bool EnableTopItem { get; set; }
        public bool AutoPostBack { get; set; }

        /// <summary>The chosen values joined by "|" (read back split on "|" or ","); empty when nothing is chosen.</summary>
        public string Value
        {
            get { return (string)ViewState["Value"] ?? ""; }
            set { ViewState["Value"] = value ?? ""; ViewState["Texts"] = null; }
        }

        /// <summary>The texts of the chosen entries joined by ","; settable for a choice made in code.</summary>
        public string DisplayValue
        {
            get
            {
                var s = (string)ViewState["DisplayValue"];
                if (s != null) return s;
                var values = GetValues();
                if (values.Length == 0) return "";
                var list = Items;
                return string.Join(",", values.Select(v => { var w = list.FirstOrDefault(x => x.Value == v); return w == null ? v : w.DisplayName; }));
            }
            set { ViewState["DisplayValue"] = value; }
        }

        public string[] GetValues()
        {
            return Value.Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).Where(v => v.Length > 0).ToArray();
        }

        public virtual object QueryValue
        {
            get
            {
                var v = GetValues();
                if (v.Length == 0) return null;
                return EnableMultiSelection ? (object)v : v[0];
            }
        }

        /// <summary>The entries of the list (read once per request; DataBind reads again).</summary>
        public IList<WordPair> Items
        {
            get
            {
                if (items == null)
                {
                    try { items = ChoiceBoxSettings.GetWordPairs(DataKind, new ChoiceBoxArgument { InputArgument = InputArgument, CodeArgument = CodeArgument }); }
                    catch (Exception e) { items = new List<WordPair>(); ListError = e.Message; }
                }
                return items;
            }
        }

        private string ListError { get; set; }

        public override void DataBind()
        {
            items = null;
            base.DataBind();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null && AutoPostBack) Page.ClientScript.GetPostBackEventReference(this, "");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var multi = EnableMultiSelection;
            if (EnableInputArgument)
                writer.Write("<input type=\"text\" class=\"choicearg\" name=\"" + UniqueID + "$arg\" value=\"" + HttpUtility.HtmlAttributeEncode(InputArgument)
                    + "\" placeholder=\"筛选\" size=\"6\" onchange=\"" + PostBackScript() + "\" />");
            // A hidden entry makes the key always posted, so choosing nothing clears the value.
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" value=\"\" />");
            writer.Write("<select id=\"" + ClientID + "_list\" name=\"" + UniqueID + "\"");
            if (multi) writer.Write(" multiple=\"multiple\" size=\"" + Math.Min(6, Math.Max(2, Items.Count + 1)) + "\"");
            if (!Width.IsEmpty) writer.Write(" style=\"width:" + Width + "\"");
            if (AutoPostBack) writer.Write(" onchange=\"" + PostBackScript() + "\"");
            if (!Enabled) writer.Write(" disabled=\"disabled\"");
            writer.Write(">");
            var chosen = new HashSet<string>(GetValues());
            if (!multi) writer.Write("<option value=\"\"></option>");
            var shown = new HashSet<string>();
            foreach (var w in Items)
            {
                if (!shown.Add(w.Value ?? "")) continue;
                Option(writer, w.Value, w.DisplayName, chosen.Contains(w.Value ?? ""));
            }
            // Chosen entries hidden by the typed filter stay chosen.
            var texts = (ViewState["Texts"] as string[]) ?? new string[0];
            var values = GetValues();
            for (int i = 0; i < values.Length; i++)
                if (!shown.Contains(values[i])) Option(writer, values[i], i < texts.Length ? texts[i] : values[i], true);
            writer.Write("</select>");
            if (ListError != null) writer.Write("<span class=\"error\" title=\"" + HttpUtility.HtmlAttributeEncode(ListError) + "\">!</span>");
        }

        private string PostBackScript() { return Page == null ? "" : HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, "")); }

        private static void Option(HtmlTextWriter writer, string value, string text, bool selected)
        {
            writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(value ?? "") + "\"" + (selected ? " selected=\"selected\"" : "") + ">"
                + HttpUtility.HtmlEncode(text ?? "") + "</option>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            var arg = postCollection[postDataKey + "$arg"];
            if (arg != null && arg != InputArgument) InputArgument = arg;
            var posted = (postCollection.GetValues(postDataKey) ?? new string[0]).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToArray();
            if (!EnableMultiSelection && posted.Length > 1) posted = new[] { posted[posted.Length - 1] };
            var value = string.Join("|", posted); // the platform's multi-choice value: IDs joined by '|' (as the pages split it)
            if (value == Value) return false;
            var old = Value;
            Value = value;
            ViewState["DisplayValue"] = null;
            ViewState["Texts"] = posted.Select(v => { var w = Items.FirstOrDefault(x => x.Value == v); return w == null ? v : w.DisplayName; }).ToArray();
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            if (SelectedValueChanged != null) SelectedValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A one-line text picked from the list DataKind (Value is the text chosen, empty when none). CanEditItem: whether
    /// a text not in the list may be typed; the stand-in offers the list's entries only.
    /// </summary>
    public class DFMemoInfo : ChoiceBox
    {
        public bool CanEditItem { get; set; }
    }

    /// <summary>A choice box bound to a data-form field.</summary>
    public class DFChoiceBox : ChoiceBox, IDFFieldControl
    {
        public DFChoiceBox(IDFField field) { Field = field; }
        public DFChoiceBox(IDFField field, string dataKind) : this(field) { DataKind = dataKind; }
        public IDFField Field { get; private set; }
    }
}
