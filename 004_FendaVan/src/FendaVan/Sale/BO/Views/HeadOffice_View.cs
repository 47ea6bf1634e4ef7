/*
 * Builds and describes a read-only row shape for business partner (往来客户) records, one row per
 * HeadOffice row. CreateView roots a query at HeadOffice and left-joins its department, sales
 * region, customer class and salesperson. Each of department, region and customer class also gets
 * eight more joins, one per TreeDeep1ID..TreeDeep8ID column, to fetch the name of the row those
 * IDs point at. The query is then built into a SQL Server SELECT, and columns are added under
 * aliases that match the properties declared below. Keep the alias strings, the column list and
 * the properties in step.
 */
namespace FendaVan.Sale.BO.Views
{
    #region

    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils.Data;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;

    #endregion

    /// <summary>
    /// Flat view class: CreateView supplies the SELECT (through ICreateView), and each column alias
    /// it adds equals one of the property names below.
    /// </summary>
    [DFClass()]
    [LogicName("往来客户_视图")]
    [MapToView()]
    public class HeadOffice_View :ICreateView
    {
        /// <summary>
        /// Builds the join graph first and the column list second. The columns are added as
        /// "Alias.Column" strings that only resolve because the JoinAlias names created here match
        /// them exactly.
        /// </summary>
        public ISqlDom CreateView()
        {
            // Root of the query; every row of the result is one HeadOffice row, since all other
            // tables come in through left outer joins.
            var HeadOffice = new JoinAlias("HeadOffice", typeof(Sale.BO.HeadOffice));  //往来客户 
            // The same Dept table is joined nine times, so each join needs its own alias name.
            // Dept is the partner's own department; Dept1..Dept8 are the rows its
            // TreeDeep1ID..TreeDeep8ID point at.
            var Dept = new JoinAlias("Dept", typeof(Dept)); //销售部门 
				var Dept1 = new JoinAlias("Dept1", typeof(Dept)); //销售部门 
				var Dept2 = new JoinAlias("Dept2", typeof(Dept)); //销售部门 
				var Dept3 = new JoinAlias("Dept3", typeof(Dept)); //销售部门 
				var Dept4 = new JoinAlias("Dept4", typeof(Dept)); //销售部门 
				var Dept5 = new JoinAlias("Dept5", typeof(Dept)); //销售部门 
				var Dept6 = new JoinAlias("Dept6", typeof(Dept)); //销售部门 
				var Dept7 = new JoinAlias("Dept7", typeof(Dept)); //销售部门 
				var Dept8 = new JoinAlias("Dept8", typeof(Dept)); //销售部门 
            // Same pattern as Dept: Zone is the partner's region, and Zone1..Zone8 are the rows
            // referenced by its TreeDeepNID columns.
            var Zone = new JoinAlias("Zone", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone1 = new JoinAlias("Zone1", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone2 = new JoinAlias("Zone2", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone3 = new JoinAlias("Zone3", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone4 = new JoinAlias("Zone4", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone5 = new JoinAlias("Zone5", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone6 = new JoinAlias("Zone6", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone7 = new JoinAlias("Zone7", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
				var Zone8 = new JoinAlias("Zone8", typeof(FendaVan.Sale.BO.Zone)); //销售地区 
            // Same pattern again for customer class: BuyerClass is the partner's own class, and
            // BuyerClass1..BuyerClass8 are the rows its level IDs reference.
            var BuyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass)); //客户分类 
				var BuyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass)); //客户分类 
				var BuyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass)); //客户分类 
				var BuyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass)); //客户分类 
				var BuyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass)); //客户分类 
				var BuyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass)); //客户分类 
				var BuyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass)); //客户分类 
				var BuyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass)); //客户分类 
				var BuyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass)); //客户分类 
            // Staff is joined only once; it has no level joins and no level columns.
            var Staff = new JoinAlias("Staff", typeof(Staff)); //销售人员 
            // Query starts from the HeadOffice alias; the joins below are appended to its FROM
            // clause in the order they are added.
            DQueryDom dq = new DQueryDom(HeadOffice);
			
				// Left outer join so partners with no Dept_ID still appear; their Dept columns,
				// and every Dept1..Dept8 column, come back null.
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept), DQCondition.EQ(HeadOffice, "Dept_ID", Dept, "ID"));
             // The level joins refer to the Dept alias, so they must be added after the Dept join.
             // Example: if Dept.TreeDeep2ID = 15, Dept2 is the Dept row with ID 15; if TreeDeep2ID
             // is null, Dept2 matches nothing.
             dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID", Dept1, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID", Dept2, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID", Dept3, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID", Dept4, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));
						// Region join from the partner's Zone_ID; left outer, so a missing region
						// leaves Zone and Zone1..Zone8 null without dropping the row.
						dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone), DQCondition.EQ(HeadOffice, "Zone_ID", Zone, "ID"));
             // Each level join depends on the Zone alias above, so it must stay after the Zone
             // join.
             dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone1), DQCondition.EQ(Zone, "TreeDeep1ID", Zone1, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone2), DQCondition.EQ(Zone, "TreeDeep2ID", Zone2, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone3), DQCondition.EQ(Zone, "TreeDeep3ID", Zone3, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone4), DQCondition.EQ(Zone, "TreeDeep4ID", Zone4, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone5), DQCondition.EQ(Zone, "TreeDeep5ID", Zone5, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone6), DQCondition.EQ(Zone, "TreeDeep6ID", Zone6, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone7), DQCondition.EQ(Zone, "TreeDeep7ID", Zone7, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Zone8), DQCondition.EQ(Zone, "TreeDeep8ID", Zone8, "ID"));
						// Customer class join from BuyerClass_ID; left outer, as with department
						// and region.
						dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass), DQCondition.EQ(HeadOffice, "BuyerClass_ID", BuyerClass, "ID"));
             // Level joins keyed on the joined BuyerClass row's TreeDeepNID columns, so they must
             // follow the BuyerClass join.
             dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass1), DQCondition.EQ(BuyerClass, "TreeDeep1ID", BuyerClass1, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass2), DQCondition.EQ(BuyerClass, "TreeDeep2ID", BuyerClass2, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass3), DQCondition.EQ(BuyerClass, "TreeDeep3ID", BuyerClass3, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass4), DQCondition.EQ(BuyerClass, "TreeDeep4ID", BuyerClass4, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass5), DQCondition.EQ(BuyerClass, "TreeDeep5ID", BuyerClass5, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass6), DQCondition.EQ(BuyerClass, "TreeDeep6ID", BuyerClass6, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass7), DQCondition.EQ(BuyerClass, "TreeDeep7ID", BuyerClass7, "ID"));
				dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(BuyerClass8), DQCondition.EQ(BuyerClass, "TreeDeep8ID", BuyerClass8, "ID"));
						// Salesperson join; a null Staff_ID only nulls Staff_ID and Staff_Name.
						dq.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(Staff), DQCondition.EQ(HeadOffice, "Staff_ID", Staff, "ID"));

            // Turns the query into a SQL Server SELECT. The output columns are added to the built
            // SelectDom afterwards rather than through the query object.
            SelectDom dom=(SelectDom)dq.Build(DbProviderType.Net,DbmsType.SqlServer);
			
            // Partner columns. Each alias string must equal a property name below.
            dom.Columns.AddExpression("HeadOffice.ID", "HeadOffice_ID");
            dom.Columns.AddExpression("HeadOffice.Code", "HeadOffice_Code");
            dom.Columns.AddExpression("HeadOffice.Name", "HeadOffice_Name");
            dom.Columns.AddExpression("HeadOffice.Organization_ID", "HeadOffice_Organization_ID");
            // Dept_ID is read from the joined Dept row, so it is null whenever the join found no
            // department.
            dom.Columns.AddExpression("Dept.ID", "Dept_ID");
            dom.Columns.AddExpression("Dept.Name", "Dept_Name");
            		// Names of the rows referenced by each level ID, one column per level 1..8,
            		// taken from the Dept1..Dept8 joins.
            		dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
				dom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
				dom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
				dom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
				dom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
				dom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
				dom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
				dom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
						// The level IDs themselves come from the partner's own Dept row, not from
						// Dept1..Dept8, so an ID can be non-null while its name is null if no Dept
						// row has that ID.
						dom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
				dom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
				dom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
				dom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
				dom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
				dom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
				dom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
				dom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
				    // Region columns follow the same layout as department: own ID and name, eight
				    // level names, then eight level IDs.
				    dom.Columns.AddExpression("Zone.ID", "Zone_ID");
            dom.Columns.AddExpression("Zone.Name", "Zone_Name");
            		// Level names come from Zone1..Zone8. Renaming an alias here or above breaks
            		// the other.
            		dom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
				dom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
				dom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
				dom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
				dom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
				dom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
				dom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
				dom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
						dom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
				dom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
				dom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
				dom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
				dom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
				dom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
				dom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
				dom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
				    // Customer class columns, laid out the same way as department and region.
				    dom.Columns.AddExpression("BuyerClass.ID", "BuyerClass_ID");
            dom.Columns.AddExpression("BuyerClass.Name", "BuyerClass_Name");
            		dom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
				dom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
				dom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
				dom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
				dom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
				dom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
				dom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
				dom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
						dom.Columns.AddExpression("BuyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
				dom.Columns.AddExpression("BuyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
				    // Salesperson ID and name close the column list; no level columns exist for
				    // Staff.
				    dom.Columns.AddExpression("Staff.ID", "Staff_ID");
            dom.Columns.AddExpression("Staff.Name", "Staff_Name");
            
			

            // Returns the SELECT with all joins and 50 columns (4 partner, 3 × 18 for the three
            // classified tables, minus overlaps, plus 2 staff); extend it by adding a join, a
            // column and a matching property together.
            return dom;
        }

        #region 属性

        #region 往来客户属性

        /// <summary>
        /// Partner fields filled from the HeadOffice_* columns; the IDs are nullable longs to
        /// match.
        /// </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }

        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }

        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }

        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }

        #endregion

        #region 销售部门属性

        /// <summary>
        /// Department ID and name; both null when the partner has no department or the department
        /// ID matches no row.
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }

        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        #endregion

        #region 销售地区属性

        /// <summary>
        /// Region ID and name, filled from Zone_ID and Zone_Name.
        /// </summary>
        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }

        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        #endregion

        #region 客户分类属性

        /// <summary>
        /// Customer class ID and name, filled from BuyerClass_ID and BuyerClass_Name.
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }

        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        #endregion

        #region 销售人员属性

        /// <summary>
        /// Salesperson ID and name, filled from the single Staff join.
        /// </summary>
        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public long? Staff_ID { get; set; }

        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        #endregion
				    /// <summary>
				    /// Department level IDs 1..8, copied from the partner's Dept row; null for a
				    /// level that row leaves empty.
				    /// </summary>
				    public long? Dept_TreeDeep1ID { get; set; }
				public long? Dept_TreeDeep2ID { get; set; }
				public long? Dept_TreeDeep3ID { get; set; }
				public long? Dept_TreeDeep4ID { get; set; }
				public long? Dept_TreeDeep5ID { get; set; }
				public long? Dept_TreeDeep6ID { get; set; }
				public long? Dept_TreeDeep7ID { get; set; }
				public long? Dept_TreeDeep8ID { get; set; }
					/// <summary>
					/// Department level names, each taken from the Dept row whose ID equals the
					/// matching level ID above.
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
					    /// Customer class level IDs 1..8, copied from the partner's BuyerClass row.
					    /// </summary>
					    public long? BuyerClass_TreeDeep1ID { get; set; }
				public long? BuyerClass_TreeDeep2ID { get; set; }
				public long? BuyerClass_TreeDeep3ID { get; set; }
				public long? BuyerClass_TreeDeep4ID { get; set; }
				public long? BuyerClass_TreeDeep5ID { get; set; }
				public long? BuyerClass_TreeDeep6ID { get; set; }
				public long? BuyerClass_TreeDeep7ID { get; set; }
				public long? BuyerClass_TreeDeep8ID { get; set; }
					/// <summary>
					/// Customer class level names, each looked up through the
					/// BuyerClass1..BuyerClass8 joins.
					/// </summary>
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
					    /// Region level IDs 1..8, copied from the partner's Zone row.
					    /// </summary>
					    public long? Zone_TreeDeep1ID { get; set; }
				public long? Zone_TreeDeep2ID { get; set; }
				public long? Zone_TreeDeep3ID { get; set; }
				public long? Zone_TreeDeep4ID { get; set; }
				public long? Zone_TreeDeep5ID { get; set; }
				public long? Zone_TreeDeep6ID { get; set; }
				public long? Zone_TreeDeep7ID { get; set; }
				public long? Zone_TreeDeep8ID { get; set; }
					/// <summary>
					/// Region level names from the Zone1..Zone8 joins; unlike the other level
					/// names, these carry DFPrompt rather than LogicName.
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
					#endregion
	}
}
