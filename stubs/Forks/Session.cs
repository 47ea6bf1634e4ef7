// Stand-in for the Forks sessions: IDmoSession over Npgsql, the one place where SQL goes to the
// server (T-SQL written by the project is rewritten there), loading and saving DMO objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Npgsql;

namespace Forks.EnterpriseServices.DomainObjects2
{
    public enum SessionBehaviors { Default, None }

    /// <summary>Opens sessions on the database named by ERP_DB (or ConnectionString when set).</summary>
    public static class Dmo
    {
        public const string DefaultConnectionString = "Host=127.0.0.1;Port=5432;Username=erp;Password=erp;Database=erp";
        private static string connectionString;

        public static string ConnectionString
        {
            get { return connectionString ?? Environment.GetEnvironmentVariable("ERP_DB") ?? DefaultConnectionString; }
            set { connectionString = value; }
        }

        public static IDmoSession NewSession() { return new DmoSession(); }
        public static IDmoSession NewSession(int timeout, SessionBehaviors behaviors, IsolationLevel level) { return new DmoSession(); }
    }

    /// <summary>A unit of work: one connection and transaction, committed by Commit().</summary>
    public interface IDmoSession : IDisposable
    {
        IDQDataReader ExecuteReader(DQueryDom dom);
        object ExecuteScalar(DQueryDom dom);
        object ExecuteScalar(DmoQuery query);
        IList ExecuteList(DmoQuery query);
        int ExecuteNonQuery(DQUpdateDom dom);
        int ExecuteNonQuery(DQDeleteDom dom);
        int ExecuteSqlNonQuery(string sql);
        object ExecuteSqlScalar(string sql);
        /// <summary>SQL whose values are passed as parameters @p0, @p1 …</summary>
        int ExecuteSqlNonQuery(string sql, params object[] parameters);
        object ExecuteSqlScalar(string sql, params object[] parameters);
        void Insert(object dmo);
        void Update(object dmo);
        void AddUpdate(object dmo);
        void Delete(object dmo);
        void Commit();
    }

    internal class DmoSession : IDmoSession
    {
        private NpgsqlConnection connection;
        private NpgsqlTransaction transaction;

        public DmoSession()
        {
            connection = new NpgsqlConnection(Dmo.ConnectionString);
            connection.Open();
            transaction = connection.BeginTransaction();
        }

        /// <summary>Every statement passes here: T-SQL is rewritten, values are bound as parameters.</summary>
        internal NpgsqlCommand Command(string sql, IList<object> parameters = null)
        {
            var cmd = new NpgsqlCommand(SqlRewriter.Rewrite(sql), connection, transaction);
            cmd.CommandTimeout = 600;
            if (parameters != null)
                for (int i = 0; i < parameters.Count; i++) cmd.Parameters.AddWithValue("p" + i, parameters[i] ?? DBNull.Value);
            return cmd;
        }

        public IDQDataReader ExecuteReader(DQueryDom dom)
        {
            var c = new SqlContext(false);
            var sel = dom.BuildIn(c);
            return new DQDataReader(Command(sel.ToSql(), c.Parameters).ExecuteReader(), sel.Columns.Select(x => x.Type).ToList());
        }

        /// <summary>One row of raw values from SQL wrapped around the query (without its range and order).</summary>
        internal object[] AggregateOver(DQueryDom dom, Func<SqlDoms.SelectDom, string> wrap)
        {
            var c = new SqlContext(false);
            var sel = dom.BuildIn(c);
            sel.Range = null;
            sel.OrderBy = null;
            using (var r = Command(wrap(sel), c.Parameters).ExecuteReader())
            {
                if (!r.Read()) return new object[0];
                var row = new object[r.FieldCount];
                r.GetValues(row);
                return row;
            }
        }

        public object ExecuteScalar(DQueryDom dom)
        {
            using (var r = ExecuteReader(dom)) return r.Read() ? r[0] : null;
        }

        public object ExecuteScalar(DmoQuery query)
        {
            var list = Load(query.Type, query.Where, 1);
            return list.Count == 0 ? null : list[0];
        }

        public IList ExecuteList(DmoQuery query) { return Load(query.Type, query.Where, -1); }

        /// <summary>Objects of a class whose rows meet the conditions (in orderField order, then by ID), with their looked-up fields and details.</summary>
        internal IList Load(Type type, DQGroupCondition where, int top, string orderField = null)
        {
            var info = DmoInfo.Get(type);
            var alias = new JoinAlias(type);
            var dom = new DQueryDom(alias);
            var props = info.Columns.Select(x => x.Property).Concat(info.References.Values.Select(r => r.Property)).ToList();
            foreach (var p in props) dom.Columns.Add(DQSelectColumn.Field(p.Name, alias));
            dom.Where.Conditions.AddRange(where.Conditions);
            if (orderField != null) dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(alias, orderField));
            if (info.Column("ID") != null) dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(alias, "ID"));
            if (top > 0) dom.Range = SqlDoms.SelectRange.Top(top);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            using (var r = ExecuteReader(dom))
                while (r.Read())
                {
                    var o = Activator.CreateInstance(type, true);
                    for (int i = 0; i < props.Count; i++) props[i].SetValue(o, SqlTypes.FromDb(r[i], props[i].PropertyType));
                    list.Add(o);
                }
            foreach (var o in list) LoadDetails(o, info);
            return list;
        }

        private void LoadDetails(object o, DmoInfo info)
        {
            foreach (var d in info.Details)
            {
                var key = info.Type.GetProperty(d.LocalField).GetValue(o);
                var where = new DQGroupCondition();
                where.Conditions.Add(DQCondition.EQ(new JoinAlias(d.DetailType), d.ForeignField, key));
                var rows = Load(d.DetailType, where, -1, d.OrderField);
                var coll = d.Property.GetValue(o) as IList;
                if (coll == null) { coll = (IList)Activator.CreateInstance(d.Property.PropertyType); d.Property.SetValue(o, coll); }
                coll.Clear();
                foreach (var row in rows) coll.Add(row);
            }
        }

        public int ExecuteNonQuery(DQUpdateDom dom)
        {
            var c = new SqlContext(false) { Root = new JoinAlias(DmoInfo.TableNameOf(dom.Type), dom.Type) };
            var sets = string.Join(", ", dom.Columns.Select(x => SqlTypes.Name(x.Field) + " = " + c.Param(x.Value)));
            var where = dom.Where.Sql(c);
            return Command("UPDATE " + c.Root.Name + " SET " + sets + (where == "" ? "" : " WHERE " + where), c.Parameters).ExecuteNonQuery();
        }

        public int ExecuteNonQuery(DQDeleteDom dom)
        {
            var c = new SqlContext(false) { Root = new JoinAlias(DmoInfo.TableNameOf(dom.Type), dom.Type) };
            var where = dom.Where.Sql(c);
            return Command("DELETE FROM " + c.Root.Name + (where == "" ? "" : " WHERE " + where), c.Parameters).ExecuteNonQuery();
        }

        public int ExecuteSqlNonQuery(string sql) { return Command(sql).ExecuteNonQuery(); }

        public object ExecuteSqlScalar(string sql)
        {
            var v = Command(sql).ExecuteScalar();
            return v is DBNull ? null : v;
        }

        public int ExecuteSqlNonQuery(string sql, params object[] parameters)
        {
            return Command(sql, parameters.Select(SqlTypes.ToDb).ToList()).ExecuteNonQuery();
        }

        public object ExecuteSqlScalar(string sql, params object[] parameters)
        {
            var v = Command(sql, parameters.Select(SqlTypes.ToDb).ToList()).ExecuteScalar();
            return v is DBNull ? null : v;
        }

        /// <summary>Inserts the object's row (ID from the table's identity when 0) and its details.</summary>
        public void Insert(object dmo)
        {
            var info = DmoInfo.Get(dmo.GetType());
            var idCol = info.Column("ID");
            var cols = info.Columns.Where(x => x != idCol || !IsEmptyId(x.Property.GetValue(dmo))).ToList();
            var c = new SqlContext(false);
            var sql = "INSERT INTO " + info.TableName + " (" + string.Join(", ", cols.Select(x => SqlTypes.Name(x.Name))) + ") VALUES ("
                + string.Join(", ", cols.Select(x => c.Param(x.Property.GetValue(dmo)))) + ")";
            if (cols.Count == 0) sql = "INSERT INTO " + info.TableName + " DEFAULT VALUES";
            if (idCol != null)
            {
                var id = Command(sql + " RETURNING ID", c.Parameters).ExecuteScalar();
                idCol.Property.SetValue(dmo, SqlTypes.FromDb(id, idCol.Type));
            }
            else Command(sql, c.Parameters).ExecuteNonQuery();
            SaveDetails(dmo, info);
            Notification.DmoNotification.Notify(Notification.OpTypes.Insert, info.Type, dmo);
        }

        /// <summary>Updates the object's row by ID and replaces its details.</summary>
        public void Update(object dmo)
        {
            var info = DmoInfo.Get(dmo.GetType());
            var idCol = info.Column("ID");
            var c = new SqlContext(false);
            var sets = string.Join(", ", info.Columns.Where(x => x != idCol).Select(x => SqlTypes.Name(x.Name) + " = " + c.Param(x.Property.GetValue(dmo))));
            if (sets.Length > 0)
                Command("UPDATE " + info.TableName + " SET " + sets + " WHERE " + KeyCondition(dmo, info, c), c.Parameters).ExecuteNonQuery();
            SaveDetails(dmo, info);
            Notification.DmoNotification.Notify(Notification.OpTypes.Update, info.Type, dmo);
        }

        public void AddUpdate(object dmo)
        {
            var id = DmoInfo.Get(dmo.GetType()).Column("ID");
            if (id != null && !IsEmptyId(id.Property.GetValue(dmo))) Update(dmo); else Insert(dmo);
        }

        public void Delete(object dmo)
        {
            var info = DmoInfo.Get(dmo.GetType());
            foreach (var d in info.Details) DeleteDetails(dmo, info, d);
            var c = new SqlContext(false);
            Command("DELETE FROM " + info.TableName + " WHERE " + KeyCondition(dmo, info, c), c.Parameters).ExecuteNonQuery();
            Notification.DmoNotification.Notify(Notification.OpTypes.Delete, info.Type, dmo);
        }

        /// <summary>The row of an object: its ID, and for a linker also its UniqueID.</summary>
        private static string KeyCondition(object dmo, DmoInfo info, SqlContext c)
        {
            var sql = "ID = " + c.Param(info.Column("ID").Property.GetValue(dmo));
            if (info.IsLinker) sql += " AND UniqueID = " + c.Param(info.Column("UniqueID").Property.GetValue(dmo));
            return sql;
        }

        private void DeleteDetails(object dmo, DmoInfo info, DmoDetail d)
        {
            var c = new SqlContext(false);
            var key = info.Type.GetProperty(d.LocalField).GetValue(dmo);
            Command("DELETE FROM " + DmoInfo.TableNameOf(d.DetailType) + " WHERE " + SqlTypes.Name(d.ForeignField) + " = " + c.Param(key), c.Parameters).ExecuteNonQuery();
        }

        private void SaveDetails(object dmo, DmoInfo info)
        {
            foreach (var d in info.Details)
            {
                DeleteDetails(dmo, info, d);
                var coll = d.Property.GetValue(dmo) as IEnumerable;
                if (coll == null) continue;
                var key = info.Type.GetProperty(d.LocalField).GetValue(dmo);
                var fk = d.DetailType.GetProperty(d.ForeignField);
                var detailId = DmoInfo.Get(d.DetailType).Column("ID");
                foreach (var row in coll.Cast<object>().ToList())
                {
                    if (fk != null) fk.SetValue(row, SqlTypes.FromDb(key, fk.PropertyType));
                    Insert(row);
                }
            }
        }

        private static bool IsEmptyId(object id) { return id == null || Convert.ToInt64(id) == 0; }

        public void Commit()
        {
            if (transaction == null) return;
            transaction.Commit();
            transaction = connection.BeginTransaction();
        }

        public void Dispose()
        {
            if (connection == null) return;
            try { if (transaction != null) transaction.Rollback(); } catch (Exception) { }
            connection.Dispose();
            connection = null;
        }
    }
}

namespace Forks.EnterpriseServices.DomainObjects2.DQuery
{
    /// <summary>A forward-only reader; DBNull comes back as null and values in the types of their fields.</summary>
    public interface IDQDataReader : IDisposable
    {
        bool Read();
        object this[int index] { get; }
        int FieldCount { get; }
    }

    internal class DQDataReader : IDQDataReader
    {
        private readonly IDataReader reader;
        private readonly IList<Type> types;
        public DQDataReader(IDataReader reader, IList<Type> types) { this.reader = reader; this.types = types; }
        public bool Read() { return reader.Read(); }
        public int FieldCount { get { return reader.FieldCount; } }
        public object this[int index]
        {
            get { return SqlTypes.FromDb(reader.GetValue(index), index < types.Count ? types[index] : null); }
        }
        public void Dispose() { reader.Dispose(); }
    }

    /// <summary>A query for whole objects of one class.</summary>
    public class DmoQuery
    {
        public DmoQuery(Type type) { Type = type; Where = new DQGroupCondition(); }
        public Type Type { get; private set; }
        public DQGroupCondition Where { get; private set; }
    }

    public class DQUpdateColumn
    {
        public DQUpdateColumn(string field, object value) { Field = field; Value = value; }
        public string Field { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>UPDATE of one class's table.</summary>
    public class DQUpdateDom
    {
        public DQUpdateDom(Type type) { Type = type; Where = new DQGroupCondition(); Columns = new List<DQUpdateColumn>(); }
        public Type Type { get; private set; }
        public DQGroupCondition Where { get; private set; }
        public List<DQUpdateColumn> Columns { get; private set; }
    }

    /// <summary>DELETE from one class's table.</summary>
    public class DQDeleteDom
    {
        public DQDeleteDom(Type type) { Type = type; Where = new DQGroupCondition(); }
        public Type Type { get; private set; }
        public DQGroupCondition Where { get; private set; }
    }
}
