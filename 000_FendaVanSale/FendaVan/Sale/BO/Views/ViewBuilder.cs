using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Builds the SELECT of a view from the stored classes it reads. Each column of the view is taken, in this order,
    /// from: a column given explicitly; a field of that name of a source (the root, then the joins, in the order they
    /// were added); a looked-up field of a source ([ReferenceTo]); or, for a name Prefix_Field, the field of the class a
    /// source's Prefix_ID points to (joined on ID as needed, e.g. Goods_Name over Goods_ID, GoodsClass_Name over
    /// Goods.GoodsClass_ID). A column found nowhere is NULL of the property's type.
    /// </summary>
    internal class ViewBuilder
    {
        private class Source
        {
            public string Alias;
            public Type Type;
        }

        /// <summary>The class a Prefix_ID field points to, when no [ReferenceTo] on the source says so.</summary>
        private static readonly Dictionary<string, Type> Targets = new Dictionary<string, Type>
        {
            { "Goods", typeof(Goods) }, { "Store", typeof(Store) }, { "InStore", typeof(Store) }, { "OutStore", typeof(Store) },
            { "Dept", typeof(Dept) }, { "Staff", typeof(Staff) }, { "Buyer", typeof(Buyer) }, { "HeadOffice", typeof(HeadOffice) },
            { "AccountingUnit", typeof(AccountingUnit) }, { "Zone", typeof(Zone) }, { "BuyerClass", typeof(BuyerClass) },
            { "GoodsClass", typeof(GoodsClass) }, { "BatchNo", typeof(BatchNo) }, { "Car", typeof(Car) },
            { "TransportType", typeof(TransportType) }, { "Catalog33", typeof(Catalog) }, { "Catalog34", typeof(Catalog) },
            { "Catalog", typeof(Catalog) }, { "Invoice", typeof(Invoice) }, { "Tax", typeof(Tax) }, { "SystemSign", typeof(SystemSign) },
            { "CheckOutManner", typeof(CheckOutManner) }, { "ProductionUnit", typeof(ProductionUnit) }, { "InStoreType", typeof(InStoreType) },
            { "OutStoreType", typeof(OutStoreType) }, { "AccountBill", typeof(AccountBill) },
        };

        private readonly List<Source> sources = new List<Source>();
        private readonly StringBuilder from = new StringBuilder();
        private readonly Dictionary<string, string> given = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Source> joins = new Dictionary<string, Source>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> where = new List<string>();

        public ViewBuilder(string alias, Type type)
        {
            sources.Add(new Source { Alias = alias, Type = type });
            from.Append(DmoInfo.TableNameOf(type)).Append(' ').Append(alias);
        }

        /// <summary>Joins a class (LEFT JOIN unless inner) on the condition, as a source of fields.</summary>
        public ViewBuilder Join(string alias, Type type, string on, bool inner = false)
        {
            from.Append(inner ? " INNER JOIN " : " LEFT JOIN ").Append(DmoInfo.TableNameOf(type)).Append(' ').Append(alias).Append(" ON ").Append(on);
            sources.Add(new Source { Alias = alias, Type = type });
            return this;
        }

        /// <summary>Joins a query (its SQL) under an alias; its columns are named only by explicit columns.</summary>
        public ViewBuilder JoinQuery(string alias, string sql, string on)
        {
            from.Append(" LEFT JOIN (").Append(sql).Append(") ").Append(alias).Append(" ON ").Append(on);
            return this;
        }

        public ViewBuilder Column(string name, string sql) { given[name] = sql; return this; }

        public ViewBuilder Where(string condition) { where.Add(condition); return this; }

        /// <summary>The SELECT giving every column of the view class.</summary>
        public SelectDom Build(Type view)
        {
            var dom = new SelectDom();
            foreach (var c in DmoInfo.Get(view).Columns)
            {
                string sql;
                Type found = null;
                if (!given.TryGetValue(c.Name, out sql)) sql = Resolve(c.Name, sources.ToList(), 0, out found);
                if (sql != null && found != null && SqlTypes.SqlType(found) != SqlTypes.SqlType(c.Type)) sql = Cast(sql, c.Type);
                dom.Columns.AddExpression(sql ?? "CAST(NULL AS " + SqlTypes.SqlType(c.Type) + ")", c.Name);
            }
            dom.From = from.ToString();
            if (where.Count > 0) dom.Where = string.Join(" AND ", where.Select(w => "(" + w + ")"));
            return dom;
        }

        /// <summary>x as a column of the property's type (integers as SQL Server converts them: '' → 0).</summary>
        private static string Cast(string x, Type property)
        {
            var type = SqlTypes.SqlType(property);
            if (type == "bigint") return "tsql_to_bigint(" + x + ")";
            if (type == "integer") return "tsql_to_int(" + x + ")";
            return "(" + x + ")::" + (type.StartsWith("numeric") ? "numeric" : type);
        }

        /// <summary>The SQL of the field among the sources (found: the type of the stored field); null when none has it.</summary>
        private string Resolve(string field, IList<Source> among, int depth, out Type found)
        {
            found = null;
            if (depth > 3) return null;
            foreach (var s in among)
            {
                var column = DmoInfo.Get(s.Type).Column(field);
                if (column != null) { found = column.Type; return s.Alias + "." + SqlTypes.Name(field); }
            }
            foreach (var s in among)
            {
                DmoReference r;
                if (DmoInfo.Get(s.Type).References.TryGetValue(field, out r) && r.Joins.Count == 1)
                {
                    var sql = Resolve(r.RefField, new[] { JoinOn(s, r.Joins[0].LocalField, r.RefType, r.Joins[0].ForeignField) }, depth + 1, out found);
                    if (sql != null) return sql;
                }
            }
            for (int i = field.IndexOf('_'); i > 0; i = field.IndexOf('_', i + 1))
            {
                var prefix = field.Substring(0, i);
                var rest = field.Substring(i + 1);
                foreach (var s in among)
                {
                    var info = DmoInfo.Get(s.Type);
                    var key = prefix + "_ID";
                    if (info.Column(key) == null) continue;
                    var target = info.References.Values.Where(x => x.Joins.Count == 1 && x.Joins[0].LocalField == key).Select(x => x.RefType).FirstOrDefault();
                    if (target == null && !Targets.TryGetValue(prefix, out target)) continue;
                    var sql = Resolve(rest, new[] { JoinOn(s, key, target, "ID") }, depth + 1, out found);
                    if (sql != null) return sql;
                }
            }
            // A field of a class that a source points to, without the prefix (GoodsClass_ID over Goods).
            if (depth == 0)
                foreach (var s in among.ToList())
                    foreach (var key in DmoInfo.Get(s.Type).Columns.Select(c => c.Name).Where(n => n.EndsWith("_ID")))
                    {
                        Type target;
                        if (!Targets.TryGetValue(key.Substring(0, key.Length - 3), out target) || target == s.Type) continue;
                        if (DmoInfo.Get(target).Column(field) == null && !DmoInfo.Get(target).References.ContainsKey(field)) continue;
                        var sql = Resolve(field, new[] { JoinOn(s, key, target, "ID") }, depth + 1, out found);
                        if (sql != null) return sql;
                    }
            return null;
        }

        /// <summary>The join of the class on source.local = class.foreign, added once.</summary>
        private Source JoinOn(Source s, string local, Type type, string foreign)
        {
            var alias = (s.Alias + "_" + local).ToLowerInvariant();
            Source j;
            if (joins.TryGetValue(alias, out j)) return j;
            from.Append(" LEFT JOIN ").Append(DmoInfo.TableNameOf(type)).Append(' ').Append(alias)
                .Append(" ON ").Append(alias).Append('.').Append(SqlTypes.Name(foreign)).Append(" = ").Append(s.Alias).Append('.').Append(SqlTypes.Name(local));
            j = new Source { Alias = alias, Type = type };
            joins[alias] = j;
            return j;
        }
    }
}
