/*
 * Defines a database view for an operating-summary report and the row type that maps onto it.
 * CreateView starts from WorkAnalyse_Union_View, joins head office, buyer and accounting unit,
 * builds the query for SQL Server, and then appends raw column expressions. Each expression's
 * alias matches a property declared below, and the Properties constants repeat several of those
 * names. Every selected column therefore has a property of the same name. Two properties,
 * Dept_Organization_ID and Staff_Organization_ID, are not selected; they carry Join and
 * ReferenceTo attributes instead.
 */
using System;
using FendaVan.WPFFrameworks;
using QUASALIA;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using Forks.Utils;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Each row of the view is one row of WorkAnalyse_Union_View, widened with accounting unit,
    /// buyer and head office columns, including the flattened Dept, Zone and BuyerClass levels.
    /// </summary>
    [DFClass]
    [LogicName("经营汇总表_视图")]
    [MapToView]
    public class WorkAnalyse_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Names of this view's fields, as the report pages pass them to queries and data forms.
        /// </summary>
        public static class Properties
        {
            /// <summary>
            /// Each constant's value equals both a property name below and a column alias in
            /// CreateView. Renaming one of the three without the others breaks any lookup by that
            /// name. For example, Dept_ID appears as the constant here, as the property Dept_ID and
            /// as the alias in "headOffice_View.Dept_ID".
            /// </summary>
            public const string Dept_ID = "Dept_ID";
            public const string Zone_ID = "Zone_ID";
            public const string Staff_ID = "Staff_ID";
            public const string BuyerClass_ID = "BuyerClass_ID";
            public const string HeadOffice_ID = "HeadOffice_ID";
            public const string AccountingUnit_Name = "AccountingUnit_Name";
            public const string Dept_Name = "Dept_Name";
            public const string Zone_Name = "Zone_Name";
            public const string Staff_Name = "Staff_Name";
            public const string BuyerClass_Name = "BuyerClass_Name";
            public const string HeadOffice_Code = "HeadOffice_Code";
            public const string HeadOffice_Name = "HeadOffice_Name";
            public const string Buyer_Code = "Buyer_Code";
            public const string Buyer_Name = "Buyer_Name";
        }

        /// <summary>
        /// The steps run in a fixed order: declare aliases, add joins, Build, then add columns to
        /// the built SelectDom. The columns are plain SQL text that refer to the alias strings, so
        /// they can only be added once the aliases exist in the built statement.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The string given to each JoinAlias is the table prefix that the raw column
            // expressions below spell out, such as "headOffice_View.Zone_ID". Changing a string
            // here means editing every expression that uses it.
            JoinAlias workAnalyse_Union_View = new JoinAlias("workAnalyse_Union_View", typeof(WorkAnalyse_Union_View));
            JoinAlias headOffice_View = new JoinAlias("headOffice_View", typeof(HeadOffice_View));
            JoinAlias buyer = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias accountingUnit = new JoinAlias("accountingUnit", typeof(FendaVan.WPFFrameworks.AccountingUnit));

            // The query is rooted on the union view, so a result row exists only for a union row
            // that survives the inner joins added next.
            var Dqo = new DQueryDom(workAnalyse_Union_View);
            // The head office and accounting unit joins are inner joins, so a transaction row whose
            // head office or accounting unit ID finds no match is dropped from the view. The buyer
            // is left-joined, since receipts carry no buyer.
            Dqo.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(headOffice_View), DQCondition.EQ(headOffice_View, "HeadOffice_ID", workAnalyse_Union_View, "HeadOffice_ID"));
            // When Buyer_ID is null or matches no Buyer, every buyer.* column is null in that row.
            Dqo.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyer), DQCondition.EQ(workAnalyse_Union_View, "Buyer_ID", buyer, "ID"));
            // A union row whose AccountingUnit_ID is null or unmatched is dropped, even if its
            // head office matched.
            Dqo.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(accountingUnit), DQCondition.EQ(workAnalyse_Union_View, "AccountingUnit_ID", accountingUnit, "ID"));
            // The cast assumes Build returns a SelectDom for this query. The isnull calls in the
            // expressions below are SQL Server syntax, which matches the DbmsType chosen here.
            SelectDom result = (SelectDom)Dqo.Build(DbProviderType.SqlClient, DbmsType.MSSqlServer9);

            result.Columns.AddExpression("workAnalyse_Union_View.Date", "Date");
            result.Columns.AddExpression("workAnalyse_Union_View.BillType", "BillType");
            result.Columns.AddExpression("workAnalyse_Union_View.Money", "Money");
            result.Columns.AddExpression("workAnalyse_Union_View.TaxRate", "TaxRate");
            result.Columns.AddExpression("workAnalyse_Union_View.Goods_ID", "Goods_ID");
            // The same Goods_ID column is selected a second time under the alias ID. The view's ID
            // property therefore holds the goods ID, and rows for the same goods share one ID
            // value.
            result.Columns.AddExpression("workAnalyse_Union_View.Goods_ID", "ID");
            result.Columns.AddExpression("workAnalyse_Union_View.MainUnitNum", "MainUnitNum");

            // These values are read from the joined AccountingUnit row rather than from the union
            // view's AccountingUnit_ID. Because the join is inner, the two values are equal.
            result.Columns.AddExpression("accountingUnit.ID", "AccountingUnit_ID");
            result.Columns.AddExpression("accountingUnit.Name", "AccountingUnit_Name");
            result.Columns.AddExpression("accountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            // Buyer_ID is taken from buyer.ID, not from the union view. A union row with a
            // Buyer_ID that matches no Buyer therefore shows a null Buyer_ID. Buyer_Name and
            // Buyer_Code are not wrapped in isnull, so they stay null in such rows.
            result.Columns.AddExpression("buyer.ID", "Buyer_ID");
            result.Columns.AddExpression("buyer.Name", "Buyer_Name");
            result.Columns.AddExpression("buyer.Code", "Buyer_Code");
            result.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            result.Columns.AddExpression("headOffice_View.HeadOffice_ID", "HeadOffice_ID");
            // isnull turns a missing head office code or name into ''. Only the Code and Name
            // fields get this treatment; the IDs, organization IDs and TreeDeep columns pass nulls
            // through unchanged.
            result.Columns.AddExpression("isnull(headOffice_View.HeadOffice_Code,'')", "HeadOffice_Code");
            result.Columns.AddExpression("isnull(headOffice_View.HeadOffice_Name,'')", "HeadOffice_Name");
            result.Columns.AddExpression("headOffice_View.HeadOffice_Organization_ID", "HeadOffice_Organization_ID");
            // Each department is exposed as ID and name plus eight level pairs, TreeDeep1 to
            // TreeDeep8, copied straight from headOffice_View. Only Dept_Name is defaulted to ''.
            result.Columns.AddExpression("headOffice_View.Dept_ID", "Dept_ID");
            result.Columns.AddExpression("isnull(headOffice_View.Dept_Name,'')", "Dept_Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep1Name", "Dept_TreeDeep1Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep2Name", "Dept_TreeDeep2Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep3Name", "Dept_TreeDeep3Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep4Name", "Dept_TreeDeep4Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep5Name", "Dept_TreeDeep5Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep6Name", "Dept_TreeDeep6Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep7Name", "Dept_TreeDeep7Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep8Name", "Dept_TreeDeep8Name");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep1ID", "Dept_TreeDeep1ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep2ID", "Dept_TreeDeep2ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep3ID", "Dept_TreeDeep3ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep4ID", "Dept_TreeDeep4ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep5ID", "Dept_TreeDeep5ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep6ID", "Dept_TreeDeep6ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep7ID", "Dept_TreeDeep7ID");
            result.Columns.AddExpression("headOffice_View.Dept_TreeDeep8ID", "Dept_TreeDeep8ID");
            // Zone follows the same layout as Dept: ID, an isnull name, then eight name and eight
            // ID levels taken unchanged from headOffice_View.
            result.Columns.AddExpression("headOffice_View.Zone_ID", "Zone_ID");
            result.Columns.AddExpression("isnull(headOffice_View.Zone_Name,'')", "Zone_Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep1Name", "Zone_TreeDeep1Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep2Name", "Zone_TreeDeep2Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep3Name", "Zone_TreeDeep3Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep4Name", "Zone_TreeDeep4Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep5Name", "Zone_TreeDeep5Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep6Name", "Zone_TreeDeep6Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep7Name", "Zone_TreeDeep7Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep8Name", "Zone_TreeDeep8Name");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep1ID", "Zone_TreeDeep1ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep2ID", "Zone_TreeDeep2ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep3ID", "Zone_TreeDeep3ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep4ID", "Zone_TreeDeep4ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep5ID", "Zone_TreeDeep5ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep6ID", "Zone_TreeDeep6ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep7ID", "Zone_TreeDeep7ID");
            result.Columns.AddExpression("headOffice_View.Zone_TreeDeep8ID", "Zone_TreeDeep8ID");
            // BuyerClass uses the same ID, name and eight-level layout as Dept and Zone.
            result.Columns.AddExpression("headOffice_View.BuyerClass_ID", "BuyerClass_ID");
            result.Columns.AddExpression("isnull(headOffice_View.BuyerClass_Name,'')", "BuyerClass_Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep1Name", "BuyerClass_TreeDeep1Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep2Name", "BuyerClass_TreeDeep2Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep3Name", "BuyerClass_TreeDeep3Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep4Name", "BuyerClass_TreeDeep4Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep5Name", "BuyerClass_TreeDeep5Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep6Name", "BuyerClass_TreeDeep6Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep7Name", "BuyerClass_TreeDeep7Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep8Name", "BuyerClass_TreeDeep8Name");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            result.Columns.AddExpression("headOffice_View.BuyerClass_TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Staff has only an ID and a name here. Its organization ID comes from the
            // Staff_Organization_ID property's attributes, not from a selected column.
            result.Columns.AddExpression("headOffice_View.Staff_ID", "Staff_ID");
            result.Columns.AddExpression("isnull(headOffice_View.Staff_Name,'')", "Staff_Name");
            return result;
        }

        /// <summary>
        /// Filled from accountingUnit.ID. Because of the inner join it is never null in the view.
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位")]
        public Nullable<long> AccountingUnit_ID { get; set; }

        [DFPrompt("会计单位")]
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// Filled from accountingUnit.Organization_ID. It has no prompt or logic name, unlike the
        /// ID and name above.
        /// </summary>
        public Nullable<long> AccountingUnit_Organization_ID { get; set; }


        [DFPrompt("日期")]
        [LogicName("日期")]
        public Nullable<DateTime> Date { get; set; }


        [LogicName("单据类型")]
        public string BillType { get; set; }


        /// <summary>
        /// Passed through unchanged from the union view's Money column.
        /// </summary>
        [LogicName("销售金额")]
        public Nullable<Money<FendaVan.WPFFrameworks.金额>> Money { get; set; }


        /// <summary>
        /// Filled from buyer.ID through the left join, so it is null wherever no Buyer matched.
        /// </summary>
        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public Nullable<long> Buyer_ID { get; set; }


        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// Filled from buyer.Organization_ID, so it is null for the same rows as Buyer_ID.
        /// </summary>
        public Nullable<long> Buyer_Organization_ID { get; set; }


        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public Nullable<long> HeadOffice_ID { get; set; }


        /// <summary>
        /// Never null as read from the view, because CreateView wraps it in isnull(…,'').
        /// </summary>
        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }


        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }


        /// <summary>
        /// Taken from headOffice_View without isnull, so it may be null.
        /// </summary>
        [LogicName("往来客户组织")]
        public Nullable<long> HeadOffice_Organization_ID { get; set; }


        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public Nullable<long> Dept_ID { get; set; }


        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// This property has no column in CreateView. The attributes link Dept_ID to Dept.ID and
        /// name Dept's Organization_ID as the source of its value.
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
        public Nullable<long> Dept_Organization_ID { get; set; }


        /// <summary>
        /// Zone_ID is one of the names repeated in the Properties constants, so a rename must also
        /// update that constant.
        /// </summary>
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public Nullable<long> Zone_ID { get; set; }


        [LogicName("销售地区")]
        public string Zone_Name { get; set; }


        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public Nullable<long> BuyerClass_ID { get; set; }


        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }


        [LogicName("购货客户编号")]
        public string Buyer_Code { get; set; }


        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public Nullable<long> Staff_ID { get; set; }


        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Like Dept_Organization_ID, this property is not selected in CreateView. Its value is
        /// described by linking Staff_ID to Staff.ID and referring to Staff's Organization_ID.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        [Join("Staff_ID", "ID")]
        public Nullable<long> Staff_Organization_ID { get; set; }

        /// <summary>
        /// The eight Dept level IDs and the names below map one-to-one onto the Dept_TreeDeepNID
        /// and Dept_TreeDeepNName aliases in CreateView. Adding a ninth level would need both a new
        /// property and a new expression.
        /// </summary>
        public Nullable<long> Dept_TreeDeep1ID { get; set; }

        public Nullable<long> Dept_TreeDeep2ID { get; set; }

        public Nullable<long> Dept_TreeDeep3ID { get; set; }

        public Nullable<long> Dept_TreeDeep4ID { get; set; }

        public Nullable<long> Dept_TreeDeep5ID { get; set; }

        public Nullable<long> Dept_TreeDeep6ID { get; set; }

        public Nullable<long> Dept_TreeDeep7ID { get; set; }

        public Nullable<long> Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// All eight Dept level names share one logic name and carry no isnull default, so an
        /// unfilled level reads as null.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// The BuyerClass level IDs and names below mirror the Dept levels, one property per
        /// TreeDeep column selected in CreateView.
        /// </summary>
        public Nullable<long> BuyerClass_TreeDeep1ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep2ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep3ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep4ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep5ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep6ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep7ID { get; set; }

        public Nullable<long> BuyerClass_TreeDeep8ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// The Zone level IDs and names below mirror the Dept and BuyerClass levels.
        /// </summary>
        public Nullable<long> Zone_TreeDeep1ID { get; set; }

        public Nullable<long> Zone_TreeDeep2ID { get; set; }

        public Nullable<long> Zone_TreeDeep3ID { get; set; }

        public Nullable<long> Zone_TreeDeep4ID { get; set; }

        public Nullable<long> Zone_TreeDeep5ID { get; set; }

        public Nullable<long> Zone_TreeDeep6ID { get; set; }

        public Nullable<long> Zone_TreeDeep7ID { get; set; }

        public Nullable<long> Zone_TreeDeep8ID { get; set; }

        /// <summary>
        /// The Zone level names carry DFPrompt, whereas the Dept and BuyerClass level names carry
        /// LogicName.
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }

        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }


        /// <summary>
        /// Holds a copy of Goods_ID, because CreateView selects Goods_ID under the alias ID.
        /// </summary>
        public Nullable<long> ID { get; set; }


        public Nullable<long> Goods_ID { get; set; }


        /// <summary>
        /// Passed through unchanged from the union view, like TaxRate below.
        /// </summary>
        public Nullable<Money<decimal>> MainUnitNum { get; set; }


        [LogicName("税率")]
        [DFPrompt("税率")]
        public Nullable<Money<decimal>> TaxRate { get; set; }
    }
}
