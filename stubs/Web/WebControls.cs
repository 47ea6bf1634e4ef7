// Stand-in for the vendor's report-page controls (FendaVan.Web.Pages.WebControls): the configured query-panel
// layout, day-range (ageing band) selectors and the entity-classification condition box.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;

namespace FendaVan.Web.Pages.WebControls
{
    /// <summary>One item of a layout: the key it was added under, and how many items wide it is.</summary>
    public class AutoLayoutFieldConfig
    {
        public AutoLayoutFieldConfig(string name) { Name = name; ColSpan = 1; }
        public string Name { get; private set; }
        public int ColSpan { get; set; }
    }

    /// <summary>Items per row and their order.</summary>
    public class AutoLayoutConfig
    {
        public AutoLayoutConfig() { Cols = 2; Items = new List<AutoLayoutFieldConfig>(); }
        public int Cols { get; set; }
        public List<AutoLayoutFieldConfig> Items { get; set; }
    }

    /// <summary>
    /// Label/input pairs added by key and laid out by a config: Cols pairs per row in the config's order, then
    /// the pairs the config does not name.
    /// </summary>
    public class CustomLayoutPanel
    {
        private class Item { public string Key; public Control Label; public Control Input; }
        private readonly List<Item> items = new List<Item>();

        public CustomLayoutPanel(string name) : this(name, null) { }
        public CustomLayoutPanel(string name, DFInfo info) { Name = name; DFInfo = info; }

        public string Name { get; private set; }
        public DFInfo DFInfo { get; private set; }
        /// <summary>Whether the user may rearrange the panel (kept; the layout follows Config).</summary>
        public bool EnableCustom { get; set; }
        public AutoLayoutConfig Config { get; set; }

        public void Add(string key, Control label, Control input) { Add(key, label, input, false); }

        public void Add(string key, Control label, Control input, bool insertSplit)
        {
            items.Add(new Item { Key = key, Label = label, Input = input });
        }

        public Control CreateLayout()
        {
            var config = Config ?? new AutoLayoutConfig();
            int cols = Math.Max(1, config.Cols);
            var order = new List<KeyValuePair<Item, int>>();
            foreach (var c in config.Items)
            {
                var it = items.FirstOrDefault(x => x.Key == c.Name && !order.Any(o => o.Key == x));
                if (it != null) order.Add(new KeyValuePair<Item, int>(it, Math.Min(cols, Math.Max(1, c.ColSpan))));
            }
            foreach (var it in items) if (!order.Any(o => o.Key == it)) order.Add(new KeyValuePair<Item, int>(it, 1));
            var table = new TableLayoutPanel(cols * 2, 0);
            int row = 0, col = 0;
            foreach (var o in order)
            {
                if (col + o.Value > cols) { row++; col = 0; }
                if (o.Key.Label != null) table.Add(col * 2, col * 2 + 1, row, row + 1, o.Key.Label, new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
                if (o.Key.Input != null) table.Add(col * 2 + 1, (col + o.Value) * 2, row, row + 1, o.Key.Input);
                col += o.Value;
                if (col >= cols) { row++; col = 0; }
            }
            return table;
        }
    }

    /// <summary>How a DayRangeSelect's number(s) bound the days.</summary>
    public enum DayRangeSelectType
    {
        /// <summary>min ≤ days ≤ max.</summary>
        MinToMax,
        /// <summary>days &lt; max.</summary>
        LessThanMax,
        /// <summary>days &gt; min.</summary>
        GreaterThanMin,
        /// <summary>days ≤ max.</summary>
        LessThanOrEqualMax,
        /// <summary>days ≥ min.</summary>
        GreaterThanOrEqualMin,
        GreaterThanOrEqual,
        NPlus,
        大于,
        第一项比数值小,
        第二项比数值大,
        /// <summary>The first band: days &lt; n.</summary>
        B_1,
        /// <summary>The whole period: days ≥ n.</summary>
        B_N,
        /// <summary>The last band: days &gt; n.</summary>
        B_Now,
    }

    /// <summary>
    /// An ageing band: a check box and the day bounds (editable). Type gives the comparison (the one-number kinds
    /// are reported as LessThanMax, GreaterThanMin or GreaterThanOrEqualMin).
    /// </summary>
    public class DayRangeSelect : WebControl
    {
        private readonly CheckBox check = new CheckBox();
        private readonly TextBox minBox = new TextBox { Columns = 4 };
        private readonly TextBox maxBox = new TextBox { Columns = 4 };
        private readonly DayRangeSelectType kind;

        public DayRangeSelect(int min, int max) : this(min, max, DayRangeSelectType.MinToMax) { }

        public DayRangeSelect(int value, DayRangeSelectType type) : this(value, value, type) { }

        private DayRangeSelect(int min, int max, DayRangeSelectType type) : base(HtmlTextWriterTag.Span)
        {
            kind = type;
            minBox.Text = min.ToString(CultureInfo.InvariantCulture);
            maxBox.Text = max.ToString(CultureInfo.InvariantCulture);
            check.Checked = true;
            Controls.Add(check);
            Controls.Add(minBox);
            Controls.Add(maxBox);
        }

        public CheckBox CheckBox { get { return check; } }
        public bool Selected { get { return check.Checked; } set { check.Checked = value; } }
        public int MinDay { get { return Number(minBox); } }
        public int MaxDay { get { return Number(maxBox); } }

        public DayRangeSelectType Type
        {
            get
            {
                switch (kind)
                {
                    case DayRangeSelectType.第一项比数值小: case DayRangeSelectType.B_1: return DayRangeSelectType.LessThanMax;
                    case DayRangeSelectType.第二项比数值大: case DayRangeSelectType.大于: case DayRangeSelectType.B_Now: return DayRangeSelectType.GreaterThanMin;
                    case DayRangeSelectType.GreaterThanOrEqual: case DayRangeSelectType.NPlus: case DayRangeSelectType.B_N: return DayRangeSelectType.GreaterThanOrEqualMin;
                    default: return kind;
                }
            }
        }

        private static int Number(TextBox box)
        {
            int n;
            return int.TryParse((box.Text ?? "").Trim(), out n) ? n : 0;
        }

        /// <summary>The column header of the band ("31~60天", "180天以上" …).</summary>
        public string Header
        {
            get
            {
                switch (Type)
                {
                    case DayRangeSelectType.LessThanMax: return MaxDay + "天以下";
                    case DayRangeSelectType.LessThanOrEqualMax: return MaxDay + "天以下(含)";
                    case DayRangeSelectType.GreaterThanMin: return MinDay + "天以上";
                    case DayRangeSelectType.GreaterThanOrEqualMin: return MinDay + "天以上(含)";
                    default: return MinDay + "~" + MaxDay + "天";
                }
            }
        }

        /// <summary>The condition "days within the band".</summary>
        public IDQExpression RangeCondition(IDQExpression days)
        {
            switch (Type)
            {
                case DayRangeSelectType.LessThanMax: return DQExpression.LessThan(days, DQExpression.Value(MaxDay));
                case DayRangeSelectType.LessThanOrEqualMax: return DQExpression.LessThanOrEqual(days, DQExpression.Value(MaxDay));
                case DayRangeSelectType.GreaterThanMin: return DQExpression.GreaterThan(days, DQExpression.Value(MinDay));
                case DayRangeSelectType.GreaterThanOrEqualMin: return DQExpression.GreaterThanOrEqual(days, DQExpression.Value(MinDay));
                default: return DQCondition.And(DQExpression.GreaterThanOrEqual(days, DQExpression.Value(MinDay)), DQExpression.LessThanOrEqual(days, DQExpression.Value(MaxDay)));
            }
        }

        /// <summary>CASE WHEN days within the band THEN value END; header gives the band's column header.</summary>
        public IDQExpression CreateRangeExpression(IDQExpression days, IDQExpression value, out string header)
        {
            header = Header;
            return DQExpression.LogicCase(RangeCondition(days), value, DQExpression.NULL);
        }

        /// <summary>
        /// When ticked, adds the column SUM(CASE WHEN days from dateField to endDate are within the band THEN sumField END)
        /// headed by the band and returns true.
        /// </summary>
        public bool CreateCaseSumByDayRangeSelect(DQueryDom dom, string dateField, string sumField, DateTime endDate)
        {
            if (!Selected) return false;
            string header;
            var e = CreateRangeExpression(DQExpression.DateDiff(DQExpression.Field(dateField), DQExpression.Value(endDate)), DQExpression.Field(sumField), out header);
            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(e), header));
            return true;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            check.RenderControl(writer);
            switch (Type)
            {
                case DayRangeSelectType.LessThanMax: case DayRangeSelectType.LessThanOrEqualMax:
                    writer.Write(" ≤ "); maxBox.RenderControl(writer); writer.Write(" 天"); break;
                case DayRangeSelectType.GreaterThanMin: case DayRangeSelectType.GreaterThanOrEqualMin:
                    writer.Write(" ≥ "); minBox.RenderControl(writer); writer.Write(" 天"); break;
                default:
                    writer.Write(" "); minBox.RenderControl(writer); writer.Write(" ~ "); maxBox.RenderControl(writer); writer.Write(" 天"); break;
            }
        }
    }

    /// <summary>
    /// The "add a classification condition" box of an entity (customers, goods …). Shows its caption; it adds no
    /// condition until a classification is chosen (the choice itself is not offered by the stand-in).
    /// </summary>
    public class EntityTreeQbe : WebControl, IQueryConditionSource
    {
        public EntityTreeQbe(short dmoTypeID) : this(dmoTypeID, null, null) { }
        public EntityTreeQbe(short dmoTypeID, string caption) : this(dmoTypeID, null, caption) { }

        public EntityTreeQbe(short dmoTypeID, JoinAlias alias, string caption) : base(HtmlTextWriterTag.Span)
        {
            DmoTypeID = dmoTypeID;
            Alias = alias;
            Caption = caption;
        }

        public short DmoTypeID { get; private set; }
        public JoinAlias Alias { get; private set; }
        public string Caption { get; private set; }
        /// <summary>Joins the entity into the query when a condition on it is added.</summary>
        public Action<DQueryDom> AddAlias { get; set; }

        public void AddConditions(DQueryDom dom) { }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<span class=\"treeqbe\">" + HttpUtility.HtmlEncode(Caption ?? "") + "</span>");
        }
    }
}
