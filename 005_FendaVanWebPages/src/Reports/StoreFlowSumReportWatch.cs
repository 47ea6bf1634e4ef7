/*
 * Rebuilds two MongoDB summary collections of stock movement, one in the main unit and one in the
 * secondary unit, from every stock in/out detail row joined with its goods. A ReCalc or ReSync
 * notification runs Sync. Sync reads the rows in ID order and groups them by a key of goods,
 * store, optional batch, bill day and optional production day, summing increase and decrease. It
 * then writes the groups into temporary collections and renames them over the live ones. Register
 * must be called to subscribe, and the static ReSync raises the notification under the same query
 * name.
 */
namespace FendaVan.Web.Pages.Reports
{
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.DomainObjects2.Notification;
    using Forks.EnterpriseServices.SqlDoms;
    using MongoDB.Bson;
    using MongoDB.Driver;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework.Wpf;

    internal sealed class StoreFlowSumReportWatch : IWatch
    {
        /// <summary>
        /// ReSync and Register use this shared name, so a ReSync call reaches watchers registered
        /// here.
        /// </summary>
        private const string QUERY_NAME = "Report.StoreFlowSumReport";
        public const string MAIN_UNIT_COLL_NAME = "store_flow_sum_main_unit";
        public const string SECOND_UNIT_COLL_NAME = "store_flow_sum_second_unit";
        private readonly string mMongoConnectionString;
        private readonly int mGoodsInStoreTypeID;
        private decimal mGoodsInStoreMainUnitSum;
        private decimal mGoodsInStoreSecondUnitSum;

        /// <summary>
        /// A null argument falls back to the configured query database connection string.
        /// </summary>
        public StoreFlowSumReportWatch(string mongoConnectionString = null)
        {
            mMongoConnectionString = mongoConnectionString ?? Settings.QueryDBConnectionString;
            mGoodsInStoreTypeID = DmoTypeIDAttribute.GetID(typeof(GoodsInStore));
        }

        public void OnChange(NotificationRec notify)
        {
            switch (notify.OpType)
            {
                // Only these two operation types trigger a full rebuild; single-row inserts,
                // updates and deletes leave the collections as they are, and any other type
                // throws.
                case OpTypes.ReCalc:
                case OpTypes.ReSync:
                    Sync();
                    break;
                case OpTypes.Insert:
                case OpTypes.Update:
                case OpTypes.Delete:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Sync()
        {
            // Running totals start from zero on each rebuild.
            mGoodsInStoreMainUnitSum = mGoodsInStoreSecondUnitSum = 0;
            var orderDetail = new JoinAlias(typeof(OutInStoreDetail));
            var goods = new JoinAlias(typeof(Goods));
            var query = new DQueryDom(orderDetail);
            query.From.AddJoin(JoinType.Inner, new DQDmoSource(goods), 
                DQCondition.EQ(orderDetail, "Goods_ID", goods, "ID"));
            query.OrderBy.AddField("ID");
            // The readers below read by position, so this order is binding: 1 and 2 are the
            // increases, 3 goods, 4 type ID, 5 bill time, 6 store, 7 production date, 8 batch, 9
            // to 11 goods catalog fields, 12 and 13 the reductions.
            query.Columns
                .AddField("ID")
                .AddField("MainUnitIncrease")
                .AddField("SecondaryUnit1Increase")
                .AddField("Goods_ID")
                .AddField("DmoTypeID")
                .AddField("BillTime")
                .AddField("Store_ID")
                .AddField("ProductionDate")
                .AddField("BatchNo_ID")
                .AddField("Catalog34_ID", goods)
                .AddField("GoodsClass_ID", goods)
                .AddField("Catalog33_ID", goods)
                .AddField("MainUnitReduce")
                .AddField("SecondaryUnit1Reduce");

            var mongoDb = MongoDatabase.Create(mMongoConnectionString);
            // Temporary collections are filled first, so readers keep seeing the old data until
            // the rename; with SafeMode.False, inserts are sent without waiting for
            // acknowledgement.
            var mainTempCol = mongoDb.GetCollection("store_flow_sum_main_unit_temp", SafeMode.False);
            var secondUnitTempCol = mongoDb.GetCollection("store_flow_sum_second_unit_temp", SafeMode.False);
            var mainDocs = new Dictionary<BsonValue, BsonDocument>();
            var secondUnitDocs = new Dictionary<BsonValue, BsonDocument>();
            
            // Reads at ReadUncommitted inside a session that is committed after the reader is
            // closed.
            using (var s = Dmo.NewSession(0, SessionBehaviors.None, IsolationLevel.ReadUncommitted))
            {
                using (var reader = s.ExecuteReader(query))
                {
                    while (reader.Read())
                    {
                        AddUp(mainDocs, ToMainUnitDoc(reader));
                        AddUp(secondUnitDocs, ToSecondUnitDoc(reader));
                    }
                }
                s.Commit();
            }
            // With no rows, nothing is written and the existing live collections remain unchanged.
            if (mainDocs.Count == 0)
                return;
            foreach (var doc in mainDocs.Values) mainTempCol.Insert(doc);
            foreach (var doc in secondUnitDocs.Values) secondUnitTempCol.Insert(doc);

            // dropTarget true replaces the live collection in one step.
            mongoDb.RenameCollection("store_flow_sum_main_unit_temp", MAIN_UNIT_COLL_NAME, true);
            mongoDb.RenameCollection("store_flow_sum_second_unit_temp", SECOND_UNIT_COLL_NAME, true);
        }

        // Rows with the same _id (goods, store, batch, day) add up into one document.
        private static void AddUp(Dictionary<BsonValue, BsonDocument> docs, BsonDocument doc)
        {
            BsonDocument sum;
            // The first document for a key becomes the running sum and keeps its catalog fields;
            // later ones only add their increase and decrease, for example 3 plus 5 gives 8.
            if (!docs.TryGetValue(doc["_id"], out sum))
                docs.Add(doc["_id"], doc);
            else
            {
                sum["increase"] = sum["increase"].AsDouble + doc["increase"].AsDouble;
                sum["decrease"] = sum["decrease"].AsDouble + doc["decrease"].AsDouble;
            }
        }

        private static BsonDocument ToMainUnitDoc(IDQDataReader reader)
        {
            var result = new BsonDocument();
            result["_id"] = ToID(reader);
            // Readers return decimals, which are stored as BSON doubles.
            result["increase"] = (double)(decimal)reader[1];
            result["decrease"] = (double)(decimal)reader[12];
            AddCommonFields(result, reader);
            return result;
        }

        private static BsonDocument ToSecondUnitDoc(IDQDataReader reader)
        {
            var result = new BsonDocument();
            result["_id"] = ToID(reader);
            result["increase"] = (double)(decimal)reader[2];
            result["decrease"] = (double)(decimal)reader[13];
            AddCommonFields(result, reader);
            return result;
        }

        private static void AddCommonFields(BsonDocument result, IDQDataReader reader)
        {
            // The three-argument Add writes the field only when the condition is true, so null
            // catalog IDs leave the field absent.
            result.Add("catalog34_id", (long?)reader[9], reader[9] != null);
            result.Add("goodsClass_id", (long?)reader[10], reader[10] != null);
            result.Add("catalog33_id", (long?)reader[11], reader[11] != null);
        }

        private static BsonValue ToID(IDQDataReader reader)
        {
            // Goods and store IDs are read as long and stored as Int32 in the key.
            var goodsID = (long)reader[3];
            var storeID = (long)reader[6];
            var id = new BsonDocument { 
                { "goods_id", (int)goodsID }, 
                { "store_id", (int)storeID },
            };
            // A null batch omits batchno_id, so rows without a batch group separately from rows
            // with one.
            id.Add("batchno_id", (int?)(long?)reader[8], reader[8] != null);
            // Truncating to the day means every movement on the same day falls into one group.
            id["bill_date"] = ToMongoDateTime((DateTime)reader[5]);
            var productionDate = reader[7];
            if (productionDate != null)
            {
                id["production_date"] = ToMongoDateTime((DateTime)productionDate);
            }
            return id;
        }

        private static DateTime ToMongoDateTime(DateTime dateTime)
        {
            // Drops the time of day and marks the result as UTC without converting, so an
            // afternoon bill time becomes midnight of the same calendar day.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Records the running main and secondary totals before this row, then adds the row's
        /// increases only when its type ID matches GoodsInStore.
        /// </summary>
        private BsonValue GetGoodsInStore(IDQDataReader reader)
        {
            var result = new BsonDocument();
            result["main_unit_num_sum_before"] = (float)mGoodsInStoreMainUnitSum;
            result["second_unit_num_sum_before"] = (float)mGoodsInStoreSecondUnitSum;
            var dmoType = (short)reader[4];
            if (dmoType == mGoodsInStoreTypeID)
            {
                var mainUnitNum = (decimal)reader[1];
                var secondUnitNum = (decimal)reader[2];
                result["main_unit_num"] = (float)mainUnitNum;
                result["second_unit_num"] = (float)secondUnitNum;
                mGoodsInStoreMainUnitSum += mainUnitNum;
                mGoodsInStoreSecondUnitSum += secondUnitNum;
            }
            return result;
        }

        public void Register()
        {
            // Subscribes to detail changes of every listed kind, although OnChange acts only on
            // ReCalc.
            DmoInfo.Get(typeof(OutInStoreDetail)).WatchChanges(OpTypes.Insert | OpTypes.Update | OpTypes.Delete | OpTypes.ReCalc, this);
            DmoInfo.WatchReSync(QUERY_NAME, this);
        }

        public static void ReSync()
        {
            DmoNotification.ReSync(QUERY_NAME);
        }
    }

    internal static class Extensions
    {
        /// <summary>
        /// Adds a select column and returns the same list so calls can chain; a null alias uses
        /// JoinAlias.Empty, the query's root source.
        /// </summary>
        public static IList<IDQSelectColumn> AddField(this IList<IDQSelectColumn> columns, string field, JoinAlias alias = null)
        {
            columns.Add(DQSelectColumn.Field(field, alias ?? JoinAlias.Empty));
            return columns;
        }

        /// <summary>
        /// Ascending by default; returns the same object for chaining.
        /// </summary>
        public static DQOrderBy AddField(this DQOrderBy orderBy, string field, bool desc = false)
        {
            orderBy.Expressions.Add(DQOrderByExpression.Create(field, desc));
            return orderBy;
        }
    }
}
