/*
 * Builds a web report page that lists available stock from StorageDeclareCachePlus_View, grouped
 * per goods, with optional extra grouping and total columns. AddQueryControls lays out the filter
 * controls, which it registers in mQueryContainer, and the check-box lists that choose extra
 * columns, the unit and the grid format. GetQueryDom reads those controls and extends the base
 * query with grouped columns and summed quantity columns, recording each summed column's position
 * in SumColumnsIndex. For per-accounting-unit totals, GetDictionarys loads the accounting units
 * and SetSumStore adds one conditional sum column per unit plus their total. Each query also
 * rebuilds the grid columns and resets row grouping and paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;

using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.Utils;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports.CanUsedStore
{
    /// <summary>
    /// Report page over StorageDeclareCachePlus_View; the query controls are built once in
    /// AddQueryControls and read back on each query in GetQueryDom.
    /// </summary>
    class CanUsedStoreReport : ReportPageAuthorized<StorageDeclareCachePlus_View>
    {
        /// <summary>
        /// Kept as fields because GetQueryDom reads their DisplayValue for tree depth and
        /// parameters, and GetDictionarys reads the selected accounting unit IDs.
        /// </summary>
        DFChoiceBox chbGoodsClass, chbCatalog33, chbCatalog34, chbAccountingUnit;

        /// <summary>
        /// cblFile picks the optional columns and cblType the grid format; rblUnit chooses whether
        /// main-unit or secondary-unit fields are queried.
        /// </summary>
        CheckBoxList cblFile, cblType;
        RadioButtonList rblUnit;

        protected override string Caption
        {
            get
            {
                return "可用库存二维查询";
            }
        }

        protected override string RoleName
        {
            // The role name is built from Caption, so changing the caption text also changes the
            // role this page is authorised against.
            get
            {
                return "储运报表." + Caption;
            }
        }

        #region 添加窗体
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            // Export is switched on before base.InitForm runs, so the flag is already set when the
            // base sets up the form.
            base.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is used, so the grid takes its columns from whatever the query
            // selects; GetQueryDom clears and re-adds it on each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        #endregion

        #region 添加查询条件及生成查询条件
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Labels go in column 0 and their controls in column 1 of this table, one row per
            // filter.
            TableLayoutPanel tlpPanel = new TableLayoutPanel(2, 12);
            HLayoutPanel hlpPanel = new HLayoutPanel();

            TableLayoutPanel tlpCheckbox = new TableLayoutPanel(1, 2);
            tlpCheckbox.Add(0, 1, 0, 1, hlpPanel);

            vPanel.Add(tlpPanel);
            vPanel.Add(tlpCheckbox);

            int LableWidth = 4;

            // index is the current row; each control call uses "index = index + 1" as its end row,
            // which both spans one row and advances index for the next label.
            int index = 0;

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.AccountingUnit_ID], LableWidth));
            // Stored in chbAccountingUnit because GetDictionarys reads its selected values; the
            // lambda turns each selected string into a long.
            chbAccountingUnit = tlpPanel.Add(1, 2, index, index = index + 1, (DFChoiceBox)mQueryContainer.AddLink(
                                                                                                new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.AccountingUnit_ID], "授权会计单位"),
                                                                                                             (string s) =>
                                                                                                             {
                                                                                                                 // long.Parse throws FormatException if a selected
                                                                                                                 // value is not a whole number.
                                                                                                                 return long.Parse(s);
                                                                                                             }), "AccountingUnit_ID"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_ID], LableWidth));
            tlpPanel.Add(1, 2, index, index = index + 1, (DFChoiceBox)mQueryContainer.AddLink(
                                                                     new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_ID], "存货全部"),
                                                                                                  (string s) =>
                                                                                                  {
                                                                                                      return long.Parse(s);
                                                                                                  }), "Goods_ID"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.GoodsClass_ID], LableWidth));
            // The goods class, Catalog33 and Catalog34 boxes are single-select and kept as fields
            // so their DisplayValue can drive tree depth in GetQueryDom.
            chbGoodsClass = tlpPanel.Add(1, 2, index, index = index + 1, mQueryContainer.Add(
                                                                     QueryCreator.DFChoiceBox(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.GoodsClass_ID], "存货分类全部"), "GoodsClass_ID"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Catalog33_ID], LableWidth));
            // Catalog33 and Catalog34 use the same tree category choice box, told apart only by
            // the template name passed in.
            chbCatalog33 = tlpPanel.Add(1, 2, index, index = index + 1, mQueryContainer.Add(
                                                                    QueryCreator.DFChoiceBox(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Catalog33_ID], "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), "Catalog33_ID"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Catalog34_ID], LableWidth));
            chbCatalog34 = tlpPanel.Add(1, 2, index, index = index + 1, mQueryContainer.Add(
                                                                    QueryCreator.DFChoiceBox(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Catalog34_ID], "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), "Catalog34_ID"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_Code], LableWidth));
            tlpPanel.Add(1, 2, index, index = index + 1, mQueryContainer.Add(
                                                                    QueryCreator.DFTextBox(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_Code]), "Goods_Code"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_Name], LableWidth));
            tlpPanel.Add(1, 2, index, index = index + 1, mQueryContainer.Add(
                                                                    QueryCreator.DFTextBox(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_Name]), "Goods_Name"));

            tlpPanel.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_DisplayName], LableWidth));
            tlpPanel.Add(1, 2, index, index = index + 1, mQueryContainer.Add(
                                                                    QueryCreator.DFTextBox(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_DisplayName]), "Goods_DisplayName"));

            // The goods alias lets the tree condition filter on goods properties; AddAlias
            // inner-joins Goods on the root's Goods_ID equal to Goods.ID.
            JoinAlias goods = new JoinAlias(typeof(FendaVan.Sale.BO.Goods));
            mQueryContainer.Add(hlpPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Goods)), goods, "添加存货分类条件")
            { AddAlias = d => d.From.AddJoin(JoinType.Inner, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID")) }), "$tree");

            tlpPanel.Add(0, 1, index, index + 1, new SimpleLabel("显示字段", LableWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            cblFile = new CheckBoxList() { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            tlpPanel.Add(1, 2, index, index = index + 1, cblFile);
            // These items use view field names as values, which GetQueryDom matches with
            // FindByValue and in its switch.
            cblFile.Items.Add(new ListItem(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.GoodsClass_Name].Prompt, StorageDeclareCachePlus_View.Attribute.GoodsClass_Name));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Catalog33_Name].Prompt, StorageDeclareCachePlus_View.Attribute.Catalog33_Name));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Catalog34_Name].Prompt, StorageDeclareCachePlus_View.Attribute.Catalog34_Name));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.Goods_Type].Prompt, StorageDeclareCachePlus_View.Attribute.Goods_Type));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields[StorageDeclareCachePlus_View.Attribute.BatchNo_Name].Prompt, StorageDeclareCachePlus_View.Attribute.BatchNo_Name));
            cblFile.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            // Items made from text alone have Value equal to Text, which is why the switch in
            // GetQueryDom can match these four by their text.
            cblFile.Items.Add(new ListItem("显示单位"));
            cblFile.Items.Add(new ListItem("总可用库存"));
            cblFile.Items.Add(new ListItem("正数总可用库存"));
            cblFile.Items.Add(new ListItem("显示会计单位可用库存合计"));

            // "0" selects the main unit and is the default; any other value selects the secondary
            // unit fields in GetQueryDom.
            rblUnit = new RadioButtonList();
            rblUnit.Items.Add(new ListItem("主单位", "0"));
            rblUnit.Items.Add(new ListItem("辅单位", "1"));
            rblUnit.SelectedValue = "0";
            rblUnit.RepeatDirection = RepeatDirection.Horizontal;
            tlpPanel.Add(0, 1, index, index + 1, new SimpleLabel("显示单位"));
            tlpPanel.Add(1, 2, index, index = index + 1, rblUnit);

            tlpPanel.Add(0, 1, index, index + 1, new SimpleLabel("显示格式", LableWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            cblType = new CheckBoxList { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            tlpPanel.Add(1, 2, index, index = index + 1, cblType);
            // Both lists are registered in mQueryControls under their label text.
            mQueryControls.Add("显示格式", cblType);

            mQueryControls.Add("显示字段", cblFile);
            ListItem liLine = new ListItem("合并单元格");
            liLine.Selected = false;
            ListItem liPaging = new ListItem("分页");
            // By default cell merging is off and paging is on.
            liPaging.Selected = true;
            cblType.Items.Add(liLine);
            cblType.Items.Add(liPaging);
        }

        protected override DQueryDom GetQueryDom()
        {
            // Passes the chosen tree values for goods class and the two catalogs to the container
            // before the base query is built.
            Util.SetContainerParameters(mQueryContainer, StorageDeclareCachePlus_View.Attribute.GoodsClass, chbGoodsClass.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, StorageDeclareCachePlus_View.Attribute.Catalog33, chbCatalog33.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, StorageDeclareCachePlus_View.Attribute.Catalog34, chbCatalog34.DisplayValue);

            string strUnit = string.Empty;
            string strNum = string.Empty;
            // Picks the unit field and the quantity field as a pair so the displayed unit always
            // matches the summed quantity.
            if (rblUnit.SelectedValue.Equals("0"))
            {
                strUnit = StorageDeclareCachePlus_View.Attribute.Goods_MainUnit;
                strNum = StorageDeclareCachePlus_View.Attribute.CanUsedStoreNum;
            }
            else
            {
                strUnit = StorageDeclareCachePlus_View.Attribute.Goods_SecondaryUnit1;
                strNum = StorageDeclareCachePlus_View.Attribute.CanUsedStoreSecondaryNum;
            }

            DQueryDom dom = base.GetQueryDom();
            // count tracks the index the next added column will get, so the positions put into
            // SumColumnsIndex point at the summed columns.
            int count = dom.Columns.Count;

            // Tree columns go first, at the depth GetDepth derives from the selected value; count
            // is passed by ref so AddTreeColumn can move it.
            if (cblFile.Items.FindByValue(StorageDeclareCachePlus_View.Attribute.GoodsClass_Name).Selected)
            {
                Util.AddTreeColumn(dom, StorageDeclareCachePlus_View.Attribute.GoodsClass, GetDepth(GoodsClass_TreeDepth, chbGoodsClass.DisplayValue), ref count);
                count++;
            }
            if (cblFile.Items.FindByValue(StorageDeclareCachePlus_View.Attribute.Catalog33_Name).Selected)
            {
                Util.AddTreeColumn(dom, StorageDeclareCachePlus_View.Attribute.Catalog33, GetDepth(Catalog33_TreeDepth, chbCatalog33.DisplayValue), ref count);
                count++;
            }
            if (cblFile.Items.FindByValue(StorageDeclareCachePlus_View.Attribute.Catalog34_Name).Selected)
            {
                Util.AddTreeColumn(dom, StorageDeclareCachePlus_View.Attribute.Catalog34, GetDepth(Catalog34_TreeDepth, chbCatalog34.DisplayValue), ref count);
                count++;
            }

            // Goods code and name are always selected and grouped, so each row is one goods item
            // plus any further grouping chosen below.
            dom.Columns.Add(DQSelectColumn.Field(StorageDeclareCachePlus_View.Attribute.Goods_Code));
            dom.GroupBy.Expressions.Add(DQExpression.Field(StorageDeclareCachePlus_View.Attribute.Goods_Code));
            count++;
            dom.Columns.Add(DQSelectColumn.Field(StorageDeclareCachePlus_View.Attribute.Goods_Name));
            dom.GroupBy.Expressions.Add(DQExpression.Field(StorageDeclareCachePlus_View.Attribute.Goods_Name));
            count++;

            // Items are handled in list order, so column order follows cblFile. Example: base has
            // 2 columns, only type and total stock checked, no tree columns: code 2, name 3, type
            // 4, total 5, and 5 goes into SumColumnsIndex.
            foreach (ListItem item in cblFile.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Tree name items have no case here; they were handled above and fall
                        // through the switch.
                        case StorageDeclareCachePlus_View.Attribute.Goods_Type:
                        case StorageDeclareCachePlus_View.Attribute.BatchNo_Name:
                        case "Goods_DisplayName":
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            count++;
                            break;
                        // Shown under the alias "显示单位" and grouped, so rows with different units
                        // stay separate.
                        case "显示单位":
                            dom.Columns.Add(DQSelectColumn.Field(strUnit, "显示单位"));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(strUnit));
                            count++;
                            break;
                        // Plain sum of the chosen quantity field; its index is recorded as a
                        // summed column.
                        case "总可用库存":
                            dom.Columns.Add(DQSelectColumn.Sum(strNum, "总可用库存"));
                            SumColumnsIndex.Add(count);
                            count++;
                            break;
                        // Sums strNum only where it is zero or more, so negative balances do not
                        // lower this total.
                        case "正数总可用库存":
                            dom.Columns.Add(
                                DQSelectColumn.Create(
                                    DQExpression.Sum(
                                           DQExpression.LogicCase(DQCondition.GreaterThanOrEqual(DQExpression.Field(strNum), DQExpression.Value(0)), DQExpression.Field(strNum)))
                                           ,"正数总可用库存")
                                  );
                            SumColumnsIndex.Add(count);
                            count++;
                            break;
                        case "显示会计单位可用库存合计":
                            // count is passed by value and not updated here; this is the last item
                            // in cblFile, so no later column needs it.
                            SetSumStore(dom, strNum, count);
                            break;
                    }
                }
            }
            // Restricts rows to accounting units whose organisation the current user is authorised
            // for.
            AuthorizeUtil.AddOrganizationAuthorising(dom, StorageDeclareCachePlus_View.Attribute.AccountingUnit_Organization_ID);
            // Grid columns are rebuilt on each query so the auto column reflects the new select
            // list.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Row grouping and paging are set from the format check boxes every time, so clearing
            // a box turns the feature off again.
            if (cblType.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (cblType.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }

        /// <summary>
        /// Turns the accounting unit IDs from GetDictionarys into value expressions for an IN list;
        /// this runs the database lookup again on each call.
        /// </summary>
        IDQExpression[] GetExpressions()
        {
            List<IDQExpression> ieValue = new List<IDQExpression>();
            foreach (long val in GetDictionarys().Keys)
            {
                ieValue.Add(DQExpression.Value(val));
            }
            return ieValue.ToArray();
        }

        /// <summary>
        /// Maps accounting unit ID to name: the units picked in chbAccountingUnit, or, when none is
        /// picked, every unit the user's organisation rights allow.
        /// </summary>
        Dictionary<long, string> GetDictionarys()
        {
            Dictionary<long, string> dictionarys = new Dictionary<long, string>();
            string[] values = chbAccountingUnit.GetValues();
            using (IDmoSession session = Dmo.NewSession())
            {
                // With no selection, all authorised accounting units are read, ordered by ID.
                if (values.Length == 0)
                {
                    DQueryDom dom1 = new DQueryDom(new JoinAlias(typeof(AccountingUnit)));
                    dom1.Columns.Add(DQSelectColumn.Field("ID"));
                    dom1.Columns.Add(DQSelectColumn.Field("Name"));
                    dom1.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID"));
                    AuthorizeUtil.AddOrganizationAuthorising(AccountingUnit.Attribute.Organization_ID, dom1);
                    using (IDQDataReader dr1 = session.ExecuteReader(dom1))
                    {
                        while (dr1.Read())
                        {
                            // Column 0 is ID and column 1 is Name, matching the order the select
                            // columns were added.
                            dictionarys.Add(Convert.ToInt64(dr1[0]), (string)dr1[1]);
                        }
                    }
                }
                else
                {
                    // Each selected value is converted to long, and its name is read through
                    // BLUtil in the same session.
                    foreach (string value in chbAccountingUnit.GetValues())
                    {
                        long id = Convert.ToInt64(value);
                        string name = BLUtil.GetEntityProperty<AccountingUnit, string>(id, "Name", session);
                        dictionarys.Add(id, name);
                    }
                }
                // The session is committed after the reads, before it is disposed.
                session.Commit();
            }
            return dictionarys;
        }

        /// <summary>
        /// Adds a total over all listed accounting units and then one sum column per unit, titled
        /// with the unit's name; each column's index goes into SumColumnsIndex starting at index.
        /// </summary>
        void SetSumStore(DQueryDom dom, string strNumName, int index)
        {
            // Quantities from units outside the list give null and do not add to this total.
            dom.Columns.Add(
                            DQSelectColumn.Create(
                                        DQExpression.Sum(
                                                DQExpression.LogicCase(DQCondition.InList(DQExpression.Field(StorageDeclareCachePlus_View.Attribute.AccountingUnit_ID), this.GetExpressions()),
                                                DQExpression.Field(strNumName), DQExpression.Value(null)))
                                                , "显示会计单位可用库存合计"));
            SumColumnsIndex.Add(index);
            index++;
            // Example: units 5 and 8 with index 6 gives the total at 6, unit 5 at 7 and unit 8 at
            // 8, in the dictionary's key order.
            Dictionary<long, string> dictionarys = GetDictionarys();
            foreach (long item in dictionarys.Keys)
            {
                // Each column sums strNumName only for rows of this one accounting unit; other
                // rows give null.
                dom.Columns.Add(
                            DQSelectColumn.Create(
                                        DQExpression.Sum(
                                                DQExpression.LogicCase(DQCondition.EQ(StorageDeclareCachePlus_View.Attribute.AccountingUnit_ID, item),
                                                DQExpression.Field(strNumName), DQExpression.Value(null)))
                                                , dictionarys[item]));
                SumColumnsIndex.Add(index);
                index++;
            }
        }
        #endregion
    }
}
