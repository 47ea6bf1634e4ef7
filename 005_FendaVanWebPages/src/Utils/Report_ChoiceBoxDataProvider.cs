/*
 * Supplies the option lists behind the report choice boxes. Register binds each Report_-prefixed
 * key to a provider method through ChoiceBoxSettings. Each provider receives a ChoiceBoxArgument:
 * InputArgument narrows the rows, and for the report groups CodeArgument picks a subset. Six of
 * the seven registered providers build a DQueryDom over one business type, open a session and
 * yield WordPair items lazily, so the query runs only as the caller enumerates. OutStoreType and
 * InStoreType take a bool instead and hand their query to ChoiceBoxUtil.
 */
using System;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FendaVan.Sale.BO;
using FendaVan.WebControls2;
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.Utils;
using Catalog = FendaVan.WPFFrameworks.Catalog;

namespace FendaVan.Web.Pages.Utils
{
    public static class Report_ChoiceBoxDataProvider
    {
        /// <summary>
        /// Every key below starts with Prefix, so ORDERCREATEUSER, for example, is the string
        /// "Report_订单创建人".
        /// </summary>
        internal const string Prefix = "Report_";
        public const string otherInStoreReason = Prefix + "其他入库单入库原因";
        public const string otherOutStoreReason = Prefix + "其他出库单出库原因";
        public const string TRANSFERLABELS = Prefix + "运费结算标签";
        public const string SALEUNITREPORTGROUPS = Prefix + "销售利润报表汇总项";
        public const string GOODBRAND = Prefix + "存货品牌";
        public const string GOODLINE = Prefix + "产品线";
        public const string ORDERCREATEUSER = Prefix + "订单创建人";

        /// <summary>
        /// A key can be resolved by a choice box only after this call has paired it with its
        /// provider; OutStoreType and InStoreType are not paired here.
        /// </summary>
        internal static void Register()
        {
            ChoiceBoxSettings.Register(SALEUNITREPORTGROUPS, SaleUnitReportGroups);
            ChoiceBoxSettings.Register(otherInStoreReason, GetChoiceBox_OtherInStoreReason);
            ChoiceBoxSettings.Register(otherOutStoreReason, GetChoiceBox_OtherOutStoreReason);
            ChoiceBoxSettings.Register(TRANSFERLABELS, GetTransferFeeCheckLabels);
            ChoiceBoxSettings.Register(GOODBRAND, GetGoodBrand);
            ChoiceBoxSettings.Register(GOODLINE, GetGoodLine);
            ChoiceBoxSettings.Register(ORDERCREATEUSER, GetOrderCreateUser);
        }

        private static IEnumerable<WordPair> GetOrderCreateUser(ChoiceBoxArgument arg)
        {
            var dom = new DQueryDom(new JoinAlias(typeof(WpfUser)));
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            // InputArgument is read through Length, so it must be non-null here; an empty string
            // adds no text filter and lists every user that is not stopped.
            if (arg.InputArgument.Length > 0)
            {
                dom.Where.Conditions.Add(
                       DQCondition.Or(
                            DQCondition.Like("Name", arg.InputArgument),
                            DQCondition.Like("Spell", arg.InputArgument)));
            }

            // Added whether or not text was typed, so a stopped user is left out even when the
            // name matches exactly.
            dom.Where.Conditions.Add(DQCondition.EQ("Stopped", false));
            // Because the method is an iterator, the session and reader stay open until
            // enumeration finishes or the enumerator is disposed.
            using (var session = Dmo.NewSession())
            {
                using (var reader = session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        // reader[0] is Name and reader[1] is ID, following the order the columns
                        // were added, so the name is shown and the ID is the value.
                        yield return new WordPair(reader[0].ToString(), reader[1].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same query as GetGoodBrand, but over the product-line Catalog nodes; both list their tree indented by depth.
        /// </summary>
        private static IEnumerable<WordPair> GetGoodLine(ChoiceBoxArgument arg)
        {
            var dom = new DQueryDom(new JoinAlias(typeof(Catalog)));
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            // Depth is the third column, read below as reader[2] to build the indent.
            dom.Columns.Add(DQSelectColumn.Field("Depth"));
            TreeUtil.AddTreeOrderBy(dom.OrderBy);
            // This Kind condition is the only difference from GetGoodBrand; it keeps only Catalog
            // nodes of the product-line kind.
            dom.Where.Conditions.Add(DQCondition.EQ("Kind", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Value));

            if (arg.InputArgument.Length > 0)
            {
                dom.Where.Conditions.Add(
                       DQCondition.Or(
                            DQCondition.Like("Name", arg.InputArgument),
                            DQCondition.Like("Spell", arg.InputArgument)));
            }

            using (var session = Dmo.NewSession())
            {
                using (var reader = session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        // Convert.ToInt32 turns the Depth column into the int GetTreePrefix takes;
                        // the returned prefix is joined to the name for display, while the value
                        // stays the plain ID.
                        yield return new WordPair(
                            TreeUtil.GetTreePrefix(Convert.ToInt32(reader[2])) + reader[0], reader[1].ToString());
                    }
                }
            }

        }

        /// <summary>
        /// Lists Catalog nodes of the brand kind as name and ID pairs, filtered by Name or Spell
        /// when text is typed.
        /// </summary>
        private static IEnumerable<WordPair> GetGoodBrand(ChoiceBoxArgument arg)
        {
            var dom = new DQueryDom(new JoinAlias(typeof(Catalog)));
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            dom.Columns.Add(DQSelectColumn.Field("Depth"));
            TreeUtil.AddTreeOrderBy(dom.OrderBy);
            // Restricts the Catalog rows to the brand kind; without it, product-line nodes would
            // appear as well.
            dom.Where.Conditions.Add(DQCondition.EQ("Kind", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Value));

            if (arg.InputArgument.Length > 0)
            {
                dom.Where.Conditions.Add(
                       DQCondition.Or(
                            DQCondition.Like("Name", arg.InputArgument),
                            DQCondition.Like("Spell", arg.InputArgument)));
            }

            using (var session = Dmo.NewSession())
            {
                using (var reader = session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        // The display text is the depth prefix joined to the name; the value is
                        // the ID.
                        yield return new WordPair(
                            TreeUtil.GetTreePrefix(Convert.ToInt32(reader[2]))+reader[0], reader[1].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Each pair joins a Chinese label with the report field it groups by; the list is fixed
        /// and needs no database access.
        /// </summary>
        internal static IEnumerable<WordPair> SaleUnitReportGroups(ChoiceBoxArgument args)
        {
            IList<WordPair> groups = new List<WordPair>()
            {
                new WordPair("日期", "DayOfEntryTime"),
                new WordPair("月份", "MonthOfEntryTime"),
                new WordPair("会计单位","AccountingUnit_Name"),
                new WordPair("客户", "Buyer_Name"),
                new WordPair("地区","Zone_Name"),
                new WordPair("客户分类", "BuyerClass_Name"),
                new WordPair("部门", "Dept_Name"),
                new WordPair("销售人员", "Staff_Name"),
                new WordPair("存货", "Goods_Name"),
                new WordPair("存货分类", "GoodsClass_Name"),
                new WordPair("存货品牌","Catalog33_Name"),
                new WordPair("产品线","Catalog34_Name"),
            };
            // A null or empty CodeArgument returns all 12 pairs; any other value goes through
            // GroupsDefaultFilter.
            return string.IsNullOrEmpty(args.CodeArgument) ? groups : GroupsDefaultFilter(args, groups);
        }

        /// <summary>
        /// Lists the distinct Labels values on TransferFeeCheckOut records, optionally narrowed by
        /// InputArgument.
        /// </summary>
        internal static IEnumerable<WordPair> GetTransferFeeCheckLabels(ChoiceBoxArgument args)
        {
            var dom = new DQueryDom(new JoinAlias(typeof(TransferFeeCheckOut)));
            dom.Columns.Add(DQSelectColumn.Field("Labels"));
            // Distinct makes each label appear once, however many records carry it.
            dom.Distinct = true;
            if (!string.IsNullOrEmpty(args.InputArgument))
            {
                dom.Where.Conditions.Add(DQCondition.Like(DQExpression.Field("Labels"), args.InputArgument, false));
            }
            // Unlike the other providers, this one reads inside a TransactionContext rather than a
            // bare session.
            using (var context = new TransactionContext())
            {
                using (var reader = context.Session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        // The label serves as both the shown text and the value.
                        yield return new WordPair((string)reader[0], (string)reader[0]);
                    }
                }
                // Reached only after the caller has enumerated every row; if enumeration stops
                // early, the context is disposed without this commit.
                context.Commit();
            }
        }

        private static IEnumerable<WordPair> GroupsDefaultFilter(ChoiceBoxArgument args, IEnumerable<WordPair> pair)
        {
            // For CodeArgument ",客户,,部门" the empty entries are dropped, leaving two names; entries
            // are not trimmed, so "客户, 部门" yields " 部门", which matches nothing.
            var arr = args.CodeArgument.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Matching is exact and case-sensitive, and the result keeps the order of the groups
            // list, not the order given in CodeArgument.
            return pair.Where(wp => arr.Contains(wp.DisplayName));
        }


        /// <summary>
        /// 返回其他入库类型的选择框
        /// </summary>
        public static IEnumerable<WordPair> GetChoiceBox_OtherInStoreReason
         (ChoiceBoxArgument argu)
        {  

            //创建一个查询
            var dom = new DQueryDom(new JoinAlias(typeof(OtherInStore)));
              //列为其他入库单的入库原因显示出来
            dom.Columns.Add(DQSelectColumn.Field("OtherInStoreReason"));
            // The second copy of the field gives the reader an index 1, so the display text and
            // the value are both the reason.
            dom.Columns.Add(DQSelectColumn.Field("OtherInStoreReason"));
            //除去入库原因为空
            dom.Where.Conditions.Add(
                DQCondition.IsNotNull(DQExpression.Field("OtherInStoreReason")));
            //除去值为空串的记录
            dom.Where.Conditions.Add(DQCondition.InEQ(DQExpression.Field("OtherInStoreReason"), DQExpression.Value("")));

            if (!string.IsNullOrEmpty(argu.InputArgument))
            {
                dom.Where.Conditions.Add(DQCondition.Like("OtherInStoreReason", argu.InputArgument));
            }

            // With both columns identical, Distinct returns each non-empty reason once.
            dom.Distinct = true;
            using (var session = Dmo.NewSession())
            {
                using (var reader = session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        // reader[0] and reader[1] hold the same reason string.
                        yield return new WordPair(reader[0].ToString(), reader[1].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 返回其他出库类型的选择框
        /// </summary>
        public static IEnumerable<WordPair> GetChoiceBox_OtherOutStoreReason
         (ChoiceBoxArgument argu)
        {

            //创建一个查询
            var dom = new DQueryDom(new JoinAlias(typeof(OtherOutStore)));
            //列为其他出库单的出库原因显示出来
            dom.Columns.Add(DQSelectColumn.Field("OtherOutStoreReason"));
            // Selected twice for the same reason as in the inbound method: the shown text and the
            // value are both the outbound reason.
            dom.Columns.Add(DQSelectColumn.Field("OtherOutStoreReason"));
            //除去出库原因为空
            dom.Where.Conditions.Add(
                DQCondition.IsNotNull(DQExpression.Field("OtherOutStoreReason")));
            //除去值为空串的记录
            dom.Where.Conditions.Add(DQCondition.InEQ(DQExpression.Field("OtherOutStoreReason"), DQExpression.Value("")));

            if (!string.IsNullOrEmpty(argu.InputArgument))
            {
                dom.Where.Conditions.Add(DQCondition.Like("OtherOutStoreReason", argu.InputArgument));
            }

            // Collapses repeated reasons across outbound records into one entry each.
            dom.Distinct = true;
            using (var session = Dmo.NewSession())
            {
                using (var reader = session.ExecuteReader(dom))
                {
                    while (reader.Read())
                    {
                        yield return new WordPair(reader[0].ToString(), reader[1].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 返回出库类型
        /// </summary>
        public static IEnumerable<WordPair> OutStoreType(bool onlyAvailable)
        {
            // Lists outbound types as Name and ID pairs, ordered by ID; the caller decides whether
            // inactive types are included.
            var join = new JoinAlias(typeof(OutStoreType));
            var dom = new DQueryDom(join);
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID", false));

            // When onlyAvailable is false, no condition is added and every outbound type is
            // returned.
            if (onlyAvailable)
            {
                dom.Where.Conditions.Add(DQCondition.EQ("Available", true));
            }

            // The query goes to ChoiceBoxUtil with Name as the first column and ID as the second.
            return ChoiceBoxUtil.ReturnWordPairsFromDQueryDom(dom);
        }

        /// <summary>
        /// 返回入库类型
        /// </summary>
        public static IEnumerable<WordPair> InStoreType(bool onlyAvailable)
        {
            // Mirrors OutStoreType over InStoreType: Name and ID ordered by ID, limited to
            // Available rows when onlyAvailable is true.
            var join = new JoinAlias(typeof(InStoreType));
            var dom = new DQueryDom(join);
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Columns.Add(DQSelectColumn.Field("ID"));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID", false));

            if (onlyAvailable)
            {
                dom.Where.Conditions.Add(DQCondition.EQ("Available", true));
            }

            return ChoiceBoxUtil.ReturnWordPairsFromDQueryDom(dom);
        }
    }

}
