// Stand-in for the legacy MongoDB driver's MongoDatabase (1.x API): collections by name, rename.
namespace MongoDB.Driver
{
    using System;
    using MongoDB.Bson;

    /// <summary>A database on a <see cref="MongoServer"/>.</summary>
    public sealed class MongoDatabase
    {
        internal MongoDatabase(MongoServer server, string name)
        {
            Server = server;
            Name = name;
        }

        internal MongoServer Server { get; }

        internal string Name { get; }

        /// <summary>The database named in the connection string, e.g. "Sale" in "mongodb://127.0.0.1/Sale".</summary>
        public static MongoDatabase Create(string connectionString)
        {
            var address = MongoServer.Parse(connectionString, out var databaseName);
            if (databaseName == null)
                throw new ArgumentException("Connection string must have database name.");
            return new MongoServer(address).GetDatabase(databaseName);
        }

        /// <summary>The collection of that name (default safe mode: unacknowledged writes).</summary>
        public MongoCollection<BsonDocument> GetCollection(string collectionName)
        {
            return GetCollection(collectionName, SafeMode.False);
        }

        /// <summary>The collection of that name; it exists once it gets a document.</summary>
        public MongoCollection<BsonDocument> GetCollection(string collectionName, SafeMode safeMode)
        {
            if (string.IsNullOrEmpty(collectionName))
                throw new ArgumentNullException(nameof(collectionName));
            return new MongoCollection<BsonDocument>(MongoStore.PathOf(Server.Address, Name, collectionName), safeMode);
        }

        /// <summary>
        /// Renames a collection; with <paramref name="dropTarget"/> an existing collection of the new
        /// name is replaced. Fails (as the server does) when the old collection does not exist, or
        /// when the new one exists and dropTarget is false.
        /// </summary>
        public void RenameCollection(string oldCollectionName, string newCollectionName, bool dropTarget)
        {
            MongoStore.Rename(MongoStore.PathOf(Server.Address, Name, oldCollectionName),
                MongoStore.PathOf(Server.Address, Name, newCollectionName), dropTarget);
        }
    }
}
