// Stand-in for the platform's own pick lists ("授权部门", "存货全部", "树形分类" …), each read from its entity table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;

namespace FendaVan.WebControls2
{
    /// <summary>
    /// The lists the pages name and no plug-in registers. Each is the rows of one entity class (found by its
    /// class name among the loaded assemblies): value = ID, text = Name (or the ID for bills), filtered by the
    /// typed text. The signed-in stand-in holds every role, so the "授权…" (authorised) lists are the full lists.
    /// </summary>
    internal static class PlatformChoiceLists
    {
        private const int MaxRows = 1000;

        private static readonly Dictionary<string, string> entities = new Dictionary<string, string>
        {
            { "授权员工", "Staff" }, { "员工全部", "Staff" }, { "操作员", "WpfUser" },
            { "授权部门", "Dept" }, { "部门", "Dept" },
            { "存货全部", "Goods" }, { "存货", "Goods" },
            { "存货分类全部", "GoodsClass" }, { "存货分类", "GoodsClass" },
            { "授权会计单位全部", "AccountingUnit" }, { "授权会计单位", "AccountingUnit" }, { "会计单位全部", "AccountingUnit" },
            { "地区全部", "Zone" },
            { "客户分类全部", "BuyerClass" }, { "客户分类", "BuyerClass" },
            { "授权往来客户全部", "HeadOffice" }, { "授权往来客户", "HeadOffice" }, { "往来客户全部", "HeadOffice" },
            { "授权购货客户全部", "Buyer" }, { "授权购货客户", "Buyer" }, { "购货客户全部", "Buyer" }, { "购货客户", "Buyer" },
            { "Sale_批号全部", "BatchNo" }, { "Sale_批号", "BatchNo" },
            { "授权仓库全部", "Store" }, { "授权仓库", "Store" }, { "仓库全部", "Store" }, { "仓库", "Store" }, { "授权仓库所有", "Store" },
            { "Sale_货位", "CargoSpace" }, { "Sale_系统标识", "SystemSign" },
            { "车辆", "Car" }, { "车辆全部", "Car" },
            { "授权生产单位全部", "ProductionUnit" }, { "授权生产单位", "ProductionUnit" },
            { "销售订单", "Order" }, { "税票信息", "Tax" },
            { "运输方式", "TransportType" }, { "运输方式全部", "TransportType" },
            { "结算方式", "CheckOutManner" }, { "销售合同", "Contract" },
            { "授权帐户全部", "Account" }, { "Sale_入库类型", "InStoreType" }, { "Sale_出库类型", "OutStoreType" },
            { "承运方", "TransportCompany" }, { "销售类型", "SaleKind" }, { "科目", "Subject" },
            { "帐单", "AccountBill" }, { "附加项目", "AttachFee" }, { "大客户销售预报", "BigBuyerPreOrder" },
            { "信用政策", "CreditPolicy" }, { "价格分类全部", "ClassPriceBill" }, { "价格分类", "ClassPriceBill" },
            { "Sale_收款类型", "GatheringOrRefundMentManner" }, { "Sale_收退款类型", "GatheringOrRefundMentManner" },
            { "UseCar_送货路线", "SendLine" }, { "销售出库单", "SaleOutStore" },
            { "树形分类", "Catalog" }, { "授权成本", "CostBill" }, { "成本全部", "CostBill" },
        };

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static bool IsKnown(string kind) { return entities.ContainsKey(kind); }

        public static IList<WordPair> Get(string kind, ChoiceBoxArgument arg)
        {
            string name;
            var result = new List<WordPair>();
            if (!entities.TryGetValue(kind, out name)) return result;
            var type = Find(name);
            if (type == null) return result;
            var info = DmoInfo.Get(type);
            Func<string, bool> has = f => info.FieldType(f) != null;
            var text = has("Name") ? "Name" : "ID";
            var dom = new DQueryDom(new JoinAlias(type));
            dom.Columns.Add(DQSelectColumn.Field(text));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            var tree = has("Depth");
            if (tree) dom.Columns.Add(DQSelectColumn.Field("Depth"));
            if (!string.IsNullOrEmpty(arg.InputArgument))
            {
                var likes = new List<IDQExpression> { DQCondition.Like(DQExpression.Field(text), arg.InputArgument, true) };
                foreach (var f in new[] { "Code", "Spell" }) if (has(f)) likes.Add(DQCondition.Like(DQExpression.Field(f), arg.InputArgument, true));
                dom.Where.Conditions.Add(DQCondition.Or(likes.ToArray()));
            }
            if (kind == "树形分类" && !string.IsNullOrEmpty(arg.CodeArgument) && has("Kind"))
            {
                var k = TreeKind(arg.CodeArgument);
                if (k.HasValue) dom.Where.Conditions.Add(DQCondition.EQ("Kind", k.Value));
            }
            if (tree && has("TreeDeep1ID")) FendaVan.WPFFrameworks.Utils.TreeUtil.AddTreeOrderBy(dom.OrderBy);
            else dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(has("Code") ? "Code" : "ID"));
            dom.Range = Forks.EnterpriseServices.SqlDoms.SelectRange.Top(MaxRows);
            using (var s = Dmo.NewSession())
            using (var r = s.ExecuteReader(dom))
                while (r.Read())
                {
                    var prefix = tree && r[2] != null ? FendaVan.WPFFrameworks.Utils.TreeUtil.GetTreePrefix(Convert.ToInt32(r[2])) : "";
                    result.Add(new WordPair(prefix + Convert.ToString(r[0]), Convert.ToString(r[1])));
                }
            return result;
        }

        /// <summary>The number of a tree kind (树形分类类型_Sale.存货品牌.Name → its value), looked up by member name.</summary>
        private static int? TreeKind(string name)
        {
            int n;
            if (int.TryParse(name, out n)) return n;
            foreach (var t in AllTypes().Where(t => t.Name.StartsWith("树形分类类型")))
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    var v = f.GetValue(null) as INamedValue;
                    if (v != null && (f.Name == name || v.Name == name)) return v.Value;
                }
            return null;
        }

        /// <summary>The entity class of that name; the product's and the platform's before the plug-ins'.</summary>
        private static Type Find(string name)
        {
            lock (types)
            {
                Type t;
                if (types.TryGetValue(name, out t) && t != null) return t;
                t = AllTypes().Where(x => x.Name == name && x.IsClass && !x.IsAbstract && x.IsDefined(typeof(DFClassAttribute), false))
                    .OrderBy(x => x.Namespace != null && x.Namespace.StartsWith("FendaVan.") ? 0 : 1).FirstOrDefault();
                types[name] = t;
                return t;
            }
        }

        private static IEnumerable<Type> AllTypes()
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                var n = a.GetName().Name;
                if (!(n.StartsWith("FendaVan") || n.StartsWith("QUASALIA"))) continue;
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in ts) yield return t;
            }
        }
    }
}
