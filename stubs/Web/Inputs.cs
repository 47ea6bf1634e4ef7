// Stand-in for the vendor's input controls (FendaVan.WebControls2): text, date, named-value and yes/no inputs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;

namespace FendaVan.WebControls2
{
    /// <summary>A text box bound to a data-form field.</summary>
    public class DFTextBox : TextBox, IDFFieldControl, IQueryInput
    {
        public DFTextBox() { CssClass = "text"; }
        public DFTextBox(IDFField field) : this() { Field = field; }
        public IDFField Field { get; private set; }
        public object QueryValue { get { var t = (Text ?? "").Trim(); return t.Length == 0 ? null : t; } }
    }

    /// <summary>The time of day a date typed without a time gets.</summary>
    public enum DateInputDefaultTime { None, Now, EndOfDay, EndDateTime, MaxTime }

    /// <summary>A date box (yyyy-MM-dd, a time may follow).</summary>
    public class DateInput : TextBox, IQueryInput
    {
        private static readonly string[] formats = { "yyyy-MM-dd", "yyyy-M-d", "yyyy/M/d", "yyyyMMdd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss", "yyyy-M-d H:m", "yyyy-M-d H:m:s", "yyyy/M/d H:m:s" };

        public DateInput() { CssClass = "date"; Columns = 10; Attributes["placeholder"] = "yyyy-mm-dd"; }

        public DateInputDefaultTime DefaultTime { get; set; }
        protected virtual bool ShowTime { get { return false; } }

        public bool IsEmpty { get { return string.IsNullOrWhiteSpace(Text); } }
        public bool IsValid { get { return IsEmpty || Parse(Text).HasValue; } }

        public DateTime? Value
        {
            get { return Parse(Text); }
            set { Text = value == null ? "" : value.Value.ToString(ShowTime || value.Value.TimeOfDay != TimeSpan.Zero && DefaultTime == DateInputDefaultTime.None ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture); }
        }

        /// <summary>The date typed, or today when none.</summary>
        public DateTime Date
        {
            get { return Value ?? WithDefaultTime(DateTime.Today); }
            set { Value = value; }
        }

        public object QueryValue { get { return Value; } }

        private DateTime? Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            DateTime d;
            text = text.Trim();
            if (!DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                && !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return null;
            return text.Length <= 10 ? WithDefaultTime(d.Date) : d;
        }

        private DateTime WithDefaultTime(DateTime day)
        {
            switch (DefaultTime)
            {
                case DateInputDefaultTime.Now: return day + DateTime.Now.TimeOfDay;
                case DateInputDefaultTime.EndOfDay:
                case DateInputDefaultTime.EndDateTime: return day.AddDays(1).AddSeconds(-1);
                case DateInputDefaultTime.MaxTime: return day.AddDays(1).AddMilliseconds(-3);
                default: return day;
            }
        }
    }

    public class DFDateInput : DateInput
    {
        public DFDateInput() { }
        public DFDateInput(IDFField field) { Field = field; }
        public IDFField Field { get; private set; }
    }

    /// <summary>A date-and-time box (yyyy-MM-dd HH:mm:ss).</summary>
    public class DFDateTimeInput : DateInput
    {
        public DFDateTimeInput() { Columns = 19; Attributes["placeholder"] = "yyyy-mm-dd hh:mm"; }
        protected override bool ShowTime { get { return true; } }
    }

    /// <summary>Choice among the members of a named-value template T (several when multi-select).</summary>
    public class DFNamedValueInput<T> : WebControl, IPostBackDataHandler, IDFFieldControl, IQueryInput
    {
        public DFNamedValueInput() : base(HtmlTextWriterTag.Span) { CssClass = "namedvalue"; }
        public DFNamedValueInput(IDFField field) : this() { Field = field; }

        public IDFField Field { get; private set; }
        public bool EnableMultiSelection { get { return (bool?)ViewState["Multi"] ?? false; } set { ViewState["Multi"] = value; } }
        public bool EnableInputArgument { get; set; }
        public bool EnableTopItem { get; set; }
        /// <summary>Argument of the list (a category of members); kept, the list shows every member.</summary>
        public string InputArgument { get; set; }
        /// <summary>Members offered; all members of T when not set.</summary>
        public IList<NamedValue<T>> Members { get; set; }

        private int[] Chosen
        {
            get { return (int[])ViewState["Chosen"] ?? new int[0]; }
            set { ViewState["Chosen"] = value; }
        }

        /// <summary>The (first) chosen member; setting it chooses that member only.</summary>
        public NamedValue<T>? Value
        {
            get { var c = Chosen; return c.Length == 0 ? (NamedValue<T>?)null : new NamedValue<T>(c[0]); }
            set { Chosen = value.HasValue ? new[] { value.Value.Value } : new int[0]; }
        }

        public IList<NamedValue<T>> GetValues() { return Chosen.Select(v => new NamedValue<T>(v)).ToList(); }

        public void SetValues(IEnumerable<NamedValue<T>> values) { Chosen = values.Select(v => v.Value).Distinct().ToArray(); }

        public object QueryValue
        {
            get
            {
                var c = Chosen;
                if (c.Length == 0) return null;
                return EnableMultiSelection ? (object)c.Select(v => (object)new NamedValue<T>(v)).ToArray() : new NamedValue<T>(c[0]);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var multi = EnableMultiSelection;
            var members = Members ?? NamedValue<T>.Members;
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" value=\"\" />");
            writer.Write("<select name=\"" + UniqueID + "\"" + (multi ? " multiple=\"multiple\" size=\"" + Math.Min(6, members.Count) + "\"" : "") + ">");
            if (!multi) writer.Write("<option value=\"\"></option>");
            var chosen = new HashSet<int>(Chosen);
            foreach (var m in members)
                writer.Write("<option value=\"" + m.Value + "\"" + (chosen.Contains(m.Value) ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(m.Name) + "</option>");
            writer.Write("</select>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            var posted = new List<int>();
            foreach (var s in postCollection.GetValues(postDataKey) ?? new string[0])
            {
                int v;
                if (int.TryParse(s, out v) && !posted.Contains(v)) posted.Add(v);
            }
            if (!EnableMultiSelection && posted.Count > 1) posted.RemoveRange(0, posted.Count - 1);
            if (posted.SequenceEqual(Chosen)) return false;
            Chosen = posted.ToArray();
            return true;
        }

        public void RaisePostDataChangedEvent() { }
    }

    /// <summary>Yes / no / (any) for a bool field.</summary>
    public class DFBoolComboBox : DropDownList, IDFFieldControl, IQueryInput
    {
        public DFBoolComboBox() { Items.Add(new ListItem("", "")); Items.Add(new ListItem("是", "1")); Items.Add(new ListItem("否", "0")); }
        public DFBoolComboBox(IDFField field) : this() { Field = field; }
        public IDFField Field { get; private set; }

        public bool? Value
        {
            get { return SelectedValue == "1" ? true : SelectedValue == "0" ? (bool?)false : null; }
            set { SelectedValue = value == null ? "" : value.Value ? "1" : "0"; }
        }

        public object QueryValue { get { return Value; } }
    }

    /// <summary>Two radio buttons for true and false.</summary>
    public class DFBoolRadioBox : WebControl, IPostBackDataHandler, IQueryInput
    {
        public DFBoolRadioBox() : base(HtmlTextWriterTag.Span) { TrueDisplayValue = "是"; FalseDisplayValue = "否"; TrueIsFirst = true; }

        public string TrueDisplayValue { get; set; }
        public string FalseDisplayValue { get; set; }
        public bool TrueIsFirst { get; set; }
        public bool Value { get { return (bool?)ViewState["Value"] ?? false; } set { ViewState["Value"] = value; } }
        public object QueryValue { get { return Value; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var order = TrueIsFirst ? new[] { true, false } : new[] { false, true };
            foreach (var b in order)
            {
                var id = ClientID + (b ? "_t" : "_f");
                writer.Write("<input type=\"radio\" id=\"" + id + "\" name=\"" + UniqueID + "\" value=\"" + (b ? "1" : "0") + "\"" + (Value == b ? " checked=\"checked\"" : "") + " />");
                writer.Write("<label for=\"" + id + "\">" + HttpUtility.HtmlEncode(b ? TrueDisplayValue : FalseDisplayValue) + "</label> ");
            }
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            var s = postCollection[postDataKey];
            if (s == null) return false;
            var v = s == "1";
            if (v == Value) return false;
            Value = v;
            return true;
        }

        public void RaisePostDataChangedEvent() { }
    }

    /// <summary>A check-box list with a "反选" (invert the ticks) link after it.</summary>
    public class CheckBoxListWithReverseSelect : CheckBoxList
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<span id=\"" + ClientID + "_wrap\">");
            base.Render(writer);
            writer.Write("</span> <a href=\"#\" onclick=\"var c=document.getElementById('" + ClientID
                + "_wrap').getElementsByTagName('input');for(var i=0;i<c.length;i++){if(c[i].type=='checkbox')c[i].checked=!c[i].checked;}return false;\">反选</a>");
        }
    }
}
