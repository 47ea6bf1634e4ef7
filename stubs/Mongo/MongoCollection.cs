// Stand-in for the legacy MongoDB driver's MongoCollection<T> and MongoCursor<T> (1.x API): insert, find all with skip/limit, count.
namespace MongoDB.Driver
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using MongoDB.Bson;

    /// <summary>A collection of documents in a <see cref="MongoDatabase"/>.</summary>
    public sealed class MongoCollection<TDefaultDocument> where TDefaultDocument : BsonDocument
    {
        private readonly string mPath;
        private readonly SafeMode mSafeMode;

        internal MongoCollection(string path, SafeMode safeMode)
        {
            mPath = path;
            mSafeMode = safeMode ?? SafeMode.False;
        }

        /// <summary>
        /// Stores a copy of the document, creating the collection if needed. A document without
        /// "_id" gets a new ObjectId first (in the caller's document too, as the driver does). A
        /// document whose _id is already in the collection is not stored: the server refuses it,
        /// and with SafeMode.False nobody hears of it.
        /// </summary>
        public void Insert(TDefaultDocument document)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            if (!document.Contains("_id"))
                document.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
            if (!MongoStore.Insert(mPath, (BsonDocument)document.DeepClone()) && mSafeMode.Enabled)
                throw new InvalidOperationException("E11000 duplicate key error: _id " + document["_id"]);
        }

        /// <summary>A cursor over all documents in natural (insertion) order.</summary>
        public MongoCursor<TDefaultDocument> FindAll()
        {
            return new MongoCursor<TDefaultDocument>(mPath);
        }
    }

    /// <summary>
    /// The documents a find returns; Skip and Limit apply when it is enumerated, Count ignores them.
    /// </summary>
    public sealed class MongoCursor<TDocument> : IEnumerable<TDocument> where TDocument : BsonDocument
    {
        private readonly string mPath;

        internal MongoCursor(string path)
        {
            mPath = path;
        }

        /// <summary>Number of documents to pass over first.</summary>
        public int Skip { get; set; }

        /// <summary>Most documents to return; 0 means no limit (a negative n counts as -n).</summary>
        public int Limit { get; set; }

        /// <summary>Number of documents matched, ignoring Skip and Limit.</summary>
        public long Count()
        {
            return MongoStore.Snapshot(mPath).Count;
        }

        public IEnumerator<TDocument> GetEnumerator()
        {
            IEnumerable<BsonDocument> docs = MongoStore.Snapshot(mPath);
            if (Skip > 0)
                docs = docs.Skip(Skip);
            if (Limit != 0)
                docs = docs.Take(Math.Abs(Limit));
            return docs.Select(d => (TDocument)d.DeepClone()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
