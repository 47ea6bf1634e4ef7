// Stand-in for the MongoDB server's storage: each collection is a file of BSON documents, cached in the process.
namespace MongoDB.Driver
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using MongoDB.Bson;
    using MongoDB.Bson.Serialization;

    /// <summary>
    /// Keeps collections under a folder: MONGO_STANDIN_DIR if set, else &lt;temp&gt;/mongo-standin;
    /// then one folder per server address and database, one file per collection
    /// (&lt;name&gt;.bson, the documents one after another, as mongodump writes them). A collection
    /// exists when its file does. Files are re-read when another process changed them.
    /// </summary>
    internal static class MongoStore
    {
        private sealed class Collection
        {
            public readonly List<BsonDocument> Docs = new List<BsonDocument>();
            public readonly HashSet<BsonValue> Ids = new HashSet<BsonValue>();
            public long Length = -1;
            public DateTime WriteTime;
        }

        private static readonly object Sync = new object();
        private static readonly Dictionary<string, Collection> Cache = new Dictionary<string, Collection>();

        private static string Root
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("MONGO_STANDIN_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "mongo-standin") : dir;
            }
        }

        internal static string PathOf(string address, string database, string collection)
        {
            return Path.Combine(Root, Clean(address), Clean(database), Clean(collection) + ".bson");
        }

        private static string Clean(string name)
        {
            var bad = Path.GetInvalidFileNameChars().Concat(new[] { ':', ',', '/', '\\' }).ToArray();
            return new string(name.Select(c => bad.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>The collection's documents now (the list is a copy).</summary>
        internal static List<BsonDocument> Snapshot(string path)
        {
            lock (Sync)
                return Load(path).Docs.ToList();
        }

        /// <summary>Appends the document; false (nothing stored) if its _id is taken.</summary>
        internal static bool Insert(string path, BsonDocument doc)
        {
            lock (Sync)
            {
                var c = Load(path);
                if (!c.Ids.Add(doc["_id"]))
                    return false;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var bytes = doc.ToBson();
                using (var f = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read))
                    f.Write(bytes, 0, bytes.Length);
                c.Docs.Add(doc);
                Stamp(c, path);
                return true;
            }
        }

        internal static void Rename(string from, string to, bool dropTarget)
        {
            lock (Sync)
            {
                if (!File.Exists(from))
                    throw new InvalidOperationException("Command 'renameCollection' failed: source namespace does not exist (" + Path.GetFileNameWithoutExtension(from) + ").");
                if (File.Exists(to))
                {
                    if (!dropTarget)
                        throw new InvalidOperationException("Command 'renameCollection' failed: target namespace exists (" + Path.GetFileNameWithoutExtension(to) + ").");
                    File.Delete(to);
                }
                File.Move(from, to);
                Cache.Remove(from);
                Cache.Remove(to);
            }
        }

        private static Collection Load(string path)
        {
            var file = new FileInfo(path);
            if (Cache.TryGetValue(path, out var c)
                && c.Length == (file.Exists ? file.Length : -1)
                && (!file.Exists || c.WriteTime == file.LastWriteTimeUtc))
                return c;
            c = new Collection();
            if (file.Exists)
            {
                var data = File.ReadAllBytes(path);
                for (int pos = 0; pos + 4 <= data.Length;)
                {
                    var size = BitConverter.ToInt32(data, pos);
                    if (size < 5 || pos + size > data.Length)
                        break; // a torn last write: keep what is whole
                    var bytes = new byte[size];
                    Buffer.BlockCopy(data, pos, bytes, 0, size);
                    var doc = BsonSerializer.Deserialize<BsonDocument>(bytes);
                    if (c.Ids.Add(doc["_id"]))
                        c.Docs.Add(doc);
                    pos += size;
                }
            }
            Stamp(c, path);
            Cache[path] = c;
            return c;
        }

        private static void Stamp(Collection c, string path)
        {
            var file = new FileInfo(path);
            c.Length = file.Exists ? file.Length : -1;
            c.WriteTime = file.Exists ? file.LastWriteTimeUtc : default(DateTime);
        }
    }
}
