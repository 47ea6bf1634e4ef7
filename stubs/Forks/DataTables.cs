// Stand-in for the Forks data-form tables: query results loaded into rows and typed columns
// (DFDataTable), pages of them (PagedDFDataTable) and the adapter that runs a LoadArguments query.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace Forks.EnterpriseServices.DataForm
{
    /// <summary>A query to load into a table: the DQuery, the indexes of the columns to total, a known total row count.</summary>
    public class LoadArguments
    {
        public LoadArguments(DQueryDom query)
        {
            DQuery = query;
            SumColumns = new List<int>();
        }

        public DQueryDom DQuery { get; private set; }
        /// <summary>Indexes in DQuery.Columns whose totals go into the table's SumRow.</summary>
        public IList<int> SumColumns { get; private set; }
        /// <summary>When above 0, PagedFill takes it as the row count instead of counting again.</summary>
        public int TotalCount { get; set; }
    }

    /// <summary>Loads tables from data-form queries.</summary>
    public interface IDFDataTableEditor
    {
        PagedDFDataTable Load(LoadArguments args);
    }

    /// <summary>An editor of a list of objects shown in a data-form grid.</summary>
    public interface IDFCollectionEditor
    {
        bool AllowDeletion { get; }
        bool CanDelete(object obj);
        bool CanSelect(object obj);
        Type DFClass { get; }
        IList GetData();
        bool IsEditable(IDFField dfFieldInfo, object obj);
    }

    /// <summary>A column of a DFDataTable: its name, value type and total (null when not totalled).</summary>
    public interface IDFDataColumn
    {
        string Name { get; }
        Type Type { get; }
        object Sum { get; set; }
    }

    public class DFDataColumnBase : IDFDataColumn
    {
        public DFDataColumnBase(string name, Type type) { Name = name; Type = type; }
        public string Name { get; private set; }
        public Type Type { get; private set; }
        public object Sum { get; set; }
        /// <summary>The field the column shows when it is named otherwise (see DQSelectColumn.SourceField).</summary>
        public string SourceField { get; set; }
        public override string ToString() { return Name; }
    }

    /// <summary>A column made in code rather than from a query.</summary>
    public class DFCustomDataColumn : DFDataColumnBase
    {
        public DFCustomDataColumn(string name, Type type) : base(name, type) { }
    }

    /// <summary>The columns of a table; removing one also removes its cells from every row.</summary>
    public class DFDataColumnCollection : Collection<IDFDataColumn>
    {
        private readonly DFDataTable table;
        internal DFDataColumnCollection(DFDataTable table) { this.table = table; }

        public IDFDataColumn this[string name] { get { var i = IndexOf(name); return i < 0 ? null : this[i]; } }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public bool Contains(string name) { return IndexOf(name) >= 0; }

        public bool Remove(string name)
        {
            var i = IndexOf(name);
            if (i < 0) return false;
            RemoveAt(i);
            return true;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            foreach (var r in table.Rows) r.RemoveCell(index);
            table.SumRow.RemoveCell(index);
        }
    }

    /// <summary>A row: cells by column index or name, holding CLR values (Money&lt;T&gt;, NamedValue&lt;T&gt;, long …) or null.</summary>
    [Serializable]
    public class DFDataRow
    {
        private readonly List<object> cells = new List<object>();
        internal DFDataRow(DFDataTable table) { Table = table; }

        public DFDataTable Table { get; private set; }

        public object this[int index]
        {
            get { return index >= 0 && index < cells.Count ? cells[index] : null; }
            set
            {
                if (index < 0) throw new ArgumentOutOfRangeException("index");
                while (cells.Count <= index) cells.Add(null);
                cells[index] = value;
            }
        }

        public object this[string column]
        {
            get { return this[ColumnIndex(column)]; }
            set { this[ColumnIndex(column)] = value; }
        }

        private int ColumnIndex(string column)
        {
            var i = Table.Columns.IndexOf(column);
            if (i < 0) i = Table.Columns.ToList().FindIndex(c => (c as DFDataColumnBase)?.SourceField == column);
            if (i < 0) throw new ArgumentException("No column " + column);
            return i;
        }

        internal void RemoveCell(int index) { if (index < cells.Count) cells.RemoveAt(index); }
    }

    /// <summary>The rows of a table; NewRow() appends an empty row.</summary>
    public class DFDataRowCollection : List<DFDataRow>
    {
        private readonly DFDataTable table;
        internal DFDataRowCollection(DFDataTable table) { this.table = table; }

        public DFDataRow NewRow()
        {
            var row = new DFDataRow(table);
            Add(row);
            return row;
        }
    }

    /// <summary>An in-memory result: columns, rows, and a row of column totals.</summary>
    public class DFDataTable
    {
        public DFDataTable()
        {
            Columns = new DFDataColumnCollection(this);
            Rows = new DFDataRowCollection(this);
            SumRow = new DFDataRow(this);
        }

        public DFDataColumnCollection Columns { get; private set; }
        public DFDataRowCollection Rows { get; private set; }
        /// <summary>Totals of the summed columns (null in the others).</summary>
        public DFDataRow SumRow { get; private set; }
    }

    /// <summary>One page of rows and the number of rows in all pages.</summary>
    public class PagedDFDataTable
    {
        public PagedDFDataTable(int totalCount, DFDataTable data) { TotalCount = totalCount; Data = data; }
        public int TotalCount { get; private set; }
        public DFDataTable Data { get; private set; }
    }

    /// <summary>Runs the query of a LoadArguments in the given session (or a session of its own) into a DFDataTable.</summary>
    public class DFDataAdapter
    {
        private readonly LoadArguments args;
        private readonly IDmoSession session;

        public DFDataAdapter(LoadArguments args) : this(args, null) { }
        public DFDataAdapter(LoadArguments args, IDmoSession session) { this.args = args; this.session = session; }

        /// <summary>Every row of the query (its Range, when set, still applies); totals over those rows.</summary>
        public DFDataTable Fill()
        {
            return WithSession(s =>
            {
                var table = Read(s);
                foreach (var i in args.SumColumns.Where(i => i >= 0 && i < table.Columns.Count))
                {
                    decimal? total = null;
                    // A running total's total is its last value (the sum of what it runs over).
                    var running = (args.DQuery.Columns[i] as DQSelectColumn)?.RunningTotal == true;
                    foreach (var r in table.Rows)
                    {
                        var v = SqlTypes.ToDb(r[i]);
                        if (v is DBNull) continue;
                        total = (running ? 0 : total ?? 0) + Convert.ToDecimal(v);
                    }
                    SetSum(table, i, total);
                }
                return table;
            });
        }

        /// <summary>The rows in the query's Range; the total count and the totals cover all rows.</summary>
        public PagedDFDataTable PagedFill()
        {
            return WithSession(s =>
            {
                var table = Read(s);
                var dmoSession = (DmoSession)s;
                var sums = args.SumColumns.Where(i => i >= 0 && i < table.Columns.Count).ToList();
                var total = args.TotalCount;
                var names = new List<string>();
                // A running total's total is the sum of what it runs over: total that, not the running values.
                var cols = args.DQuery.Columns.ToList();
                foreach (var i in sums)
                    if ((cols[i] as DQSelectColumn)?.RunningTotal == true) args.DQuery.Columns[i] = new DQSelectColumn(cols[i].Expression, cols[i].Name);
                object[] row;
                try
                {
                    row = dmoSession.AggregateOver(args.DQuery, sel =>
                    {
                        names = sel.Columns.Select(c => c.Alias).ToList();
                        return "SELECT COUNT(*)" + string.Concat(sums.Select(i => ", SUM(t." + Forks.EnterpriseServices.SqlDoms.SelectDom.Label(names[i]) + ")")) + " FROM (" + sel.ToSql() + ") t";
                    });
                }
                finally { for (int i = 0; i < cols.Count; i++) args.DQuery.Columns[i] = cols[i]; }
                if (total <= 0) total = Convert.ToInt32(row[0]);
                for (int k = 0; k < sums.Count; k++)
                    SetSum(table, sums[k], row[k + 1] is DBNull || row[k + 1] == null ? (decimal?)null : Convert.ToDecimal(row[k + 1]));
                return new PagedDFDataTable(total, table);
            });
        }

        private T WithSession<T>(Func<IDmoSession, T> work)
        {
            if (session != null) return work(session);
            using (var own = Dmo.NewSession()) return work(own);
        }

        private DFDataTable Read(IDmoSession s)
        {
            var table = new DFDataTable();
            var types = args.DQuery.ColumnTypes(new SqlContext(true) { Root = args.DQuery.From.RootSource.Alias });
            for (int i = 0; i < args.DQuery.Columns.Count; i++)
                table.Columns.Add(new DFDataColumnBase(args.DQuery.Columns[i].Name, types[i] ?? typeof(object)) { SourceField = (args.DQuery.Columns[i] as DQSelectColumn)?.SourceField });
            using (var r = s.ExecuteReader(args.DQuery))
                while (r.Read())
                {
                    var row = table.Rows.NewRow();
                    for (int i = 0; i < r.FieldCount; i++) row[i] = r[i];
                }
            return table;
        }

        private static void SetSum(DFDataTable table, int index, decimal? total)
        {
            var col = table.Columns[index];
            var value = total == null ? null : SqlTypes.FromDb(total.Value, col.Type == typeof(object) ? typeof(decimal) : col.Type);
            col.Sum = value;
            table.SumRow[index] = value;
        }
    }
}
