using System;
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;

namespace FendaVan.Sale.BL
{
    public static partial class Util
    {
        /// <summary>分类显示级别.末级: the class's own level.</summary>
        private const int LastLevel = 0;

        /// <summary>
        /// Hands the choice of a tree (Dept, Zone, BuyerClass, GoodsClass, Catalog33, Catalog34, Catalog, Subject) to the
        /// query container: parameter "Get&lt;tree&gt;Field" is the tree's field the choice filters on
        /// ("&lt;tree&gt;_" + TreeBaseInfo.GetQueryField(displayValue)).
        /// </summary>
        public static void SetContainerParameters(IQueryParameterContainer container, string treeName, string displayValue)
        {
            container.Parameters["Get" + treeName + "Field"] = treeName + "_" + TreeBaseInfo.GetQueryField(displayValue);
        }

        /// <summary>
        /// Shows a tree class at the levels given (each "1" … "8", or "0" 末级 for the class's own level): one column per
        /// level, &lt;tree&gt;_TreeDeepNName (or &lt;tree&gt;_Name when the queried class has no such field), grouped by.
        /// No level given shows the class's own level.
        /// </summary>
        public static void AddTreeColumn(this DQueryDom dom, string treeName, string[] depths)
        {
            AddTreeColumn(dom, treeName, depths, true);
        }

        /// <summary>AddTreeColumn, grouped by the columns or not.</summary>
        public static void AddTreeColumn(DQueryDom dom, string treeName, string[] depths, bool groupBy)
        {
            var root = dom.From.RootSource.Alias.Type;
            var info = root == null ? null : DmoInfo.Get(root);
            foreach (var field in TreeFields(treeName, depths).Select(f => info == null || info.FieldType(f) != null ? f : treeName + "_Name").Distinct())
            {
                dom.Columns.Add(DQSelectColumn.Field(field));
                if (groupBy) dom.GroupBy.Expressions.Add(DQExpression.Field(field));
            }
        }

        /// <summary>
        /// AddTreeColumn for a caller that counts the grid's columns: columnIndex is moved past all but the last column
        /// added (the caller steps over that one itself).
        /// </summary>
        public static void AddTreeColumn(DQueryDom dom, string treeName, string[] depths, ref int columnIndex)
        {
            var before = dom.Columns.Count;
            AddTreeColumn(dom, treeName, depths, true);
            columnIndex += Math.Max(0, dom.Columns.Count - before - 1);
        }

        private static IEnumerable<string> TreeFields(string treeName, string[] depths)
        {
            var levels = (depths ?? new string[0]).Select(d => { int n; return int.TryParse(d, out n) ? n : -1; }).Where(n => n >= 0).ToList();
            if (levels.Count == 0) levels.Add(LastLevel);
            return levels.Select(n => n < 1 || n > 8 ? treeName + "_Name" : treeName + "_TreeDeep" + n + "Name");
        }

        /// <summary>
        /// The deepest level of the tree of that name (Dept, Zone, BuyerClass, GoodsClass, Subject, Catalog33, Catalog34);
        /// 0 (末级, the class's own level) for any other name or an empty tree.
        /// </summary>
        public static int GetDeepByTreeName(string treeName)
        {
            Type type = null;
            int? kind = null;
            switch (treeName ?? "")
            {
                case "Dept": type = typeof(Dept); break;
                case "Zone": type = typeof(Zone); break;
                case "BuyerClass": type = typeof(BuyerClass); break;
                case "GoodsClass": type = typeof(GoodsClass); break;
                case "Subject": type = typeof(Subject); break;
                case "Catalog33": type = typeof(Catalog); kind = 33; break;
                case "Catalog34": type = typeof(Catalog); kind = 34; break;
            }
            if (type == null) return LastLevel;
            var dom = new DQueryDom(new JoinAlias(type));
            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Max(DQExpression.Field("Depth")), "Depth"));
            if (kind != null) dom.Where.Conditions.Add(DQCondition.EQ("Kind", kind.Value));
            using (var s = Dmo.NewSession())
            {
                var v = s.ExecuteScalar(dom);
                return v == null || v is DBNull ? LastLevel : Convert.ToInt32(v);
            }
        }

        /// <summary>The configured name of packaging item key ("Name1" … "Name3"); null when no packaging is configured.</summary>
        public static string GetWrappageName(string key)
        {
            return null;
        }
    }

    public static partial class DipCenter
    {
        /// <summary>The packaging module's hook; null, as no packaging module is installed.</summary>
        public static object WrappageManageDip { get { return null; } }
    }

    /// <summary>Kinds of the financial bills, as the BillType fields of the report views hold them (the bills' DmoTypeIDs).</summary>
    public enum BillType
    {
        /// <summary>The receivable: AccountBill, DmoTypeID(192, 4).</summary>
        财务收款单 = 196,
        /// <summary>The write-off: CancelAccount, DmoTypeID(1536, 16).</summary>
        财务核销单 = 1552,
    }

    /// <summary>Bill kinds a choice box may offer.</summary>
    public static class CanSelectBillType
    {
        /// <summary>The code argument of the "Wpfs_BillType" list for produce-assign details: the produce-assign bill kind.</summary>
        public static string ProduceAssignDetail()
        {
            return DmoTypeIDAttribute.GetID(typeof(ProduceAssign)).ToString();
        }
    }
}

namespace FendaVan.Sale.BO
{
    /// <summary>Levels of a goods item's secondary units; fields are named SecondaryUnit + level (SecondaryUnit1, SecondaryUnit1Num).</summary>
    public static class SecondaryUnit
    {
        public const string Level1 = "1";
    }
}

namespace FendaVan.Sale
{
    using Forks.Utils.Configuration;
    using Forks.EnterpriseServices;

    /// <summary>Settings of the sales module.</summary>
    [ConfigurationEnabled]
    public class SaleOnlineConfig
    {
        public SaleOnlineConfig() { ConfigurationUtil.Fill(this); }

        private DecimalConfigRef transferFeeTax = new DecimalConfigRef(0);

        /// <summary>Tax on freight, in percent of the freight.</summary>
        [LogicName("运费税率(%)")]
        public DecimalConfigRef TransferFeeTax { get { return transferFeeTax; } set { transferFeeTax = value; } }
    }
}

namespace FendaVan.Sale.Ioc.AccountBillAgeReadIn
{
    /// <summary>One configured age section of the receivable ageing (days from MinValue to MaxValue).</summary>
    [Serializable]
    public class AccountAgeSectionService
    {
        public int? MinValue { get; set; }
        public int? MaxValue { get; set; }
    }
}
