// Stand-in for the legacy MongoDB driver's MongoServer (1.x API): names a server by its connection string.
namespace MongoDB.Driver
{
    using System;

    /// <summary>
    /// A MongoDB server as named by a connection string such as "mongodb://127.0.0.1/Sale".
    /// Its data lives in the in-process stand-in store (see <see cref="MongoStore"/>).
    /// </summary>
    public sealed class MongoServer
    {
        internal MongoServer(string address)
        {
            Address = address;
        }

        /// <summary>host:port list of the connection string, e.g. "127.0.0.1:27017".</summary>
        internal string Address { get; }

        /// <summary>The server named by the connection string (its database part is ignored here).</summary>
        public static MongoServer Create(string connectionString)
        {
            return new MongoServer(Parse(connectionString, out _));
        }

        /// <summary>A database of this server; it exists once a collection in it gets a document.</summary>
        public MongoDatabase GetDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentNullException(nameof(databaseName));
            return new MongoDatabase(this, databaseName);
        }

        /// <summary>
        /// Splits "mongodb://[user:pass@]host[:port][,host…][/database][?options]" into the server
        /// address (hosts with default port 27017, lower case) and the database name (null if none).
        /// </summary>
        internal static string Parse(string connectionString, out string databaseName)
        {
            const string scheme = "mongodb://";
            if (connectionString == null || !connectionString.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid connection string '" + connectionString + "': it must start with " + scheme + ".");
            var rest = connectionString.Substring(scheme.Length);
            var q = rest.IndexOf('?');
            if (q >= 0)
                rest = rest.Substring(0, q);
            var slash = rest.IndexOf('/');
            databaseName = slash >= 0 ? rest.Substring(slash + 1) : "";
            if (databaseName.Length == 0)
                databaseName = null;
            var hosts = slash >= 0 ? rest.Substring(0, slash) : rest;
            var at = hosts.LastIndexOf('@');
            if (at >= 0)
                hosts = hosts.Substring(at + 1);
            var list = hosts.ToLowerInvariant().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (list.Length == 0)
                throw new ArgumentException("Invalid connection string '" + connectionString + "': no server.");
            for (int i = 0; i < list.Length; i++)
                if (list[i].IndexOf(':') < 0)
                    list[i] += ":27017";
            return string.Join(",", list);
        }
    }
}
