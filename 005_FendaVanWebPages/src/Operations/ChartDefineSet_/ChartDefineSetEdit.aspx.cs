/*
 * Edits the list of product-line catalogs stored for one chart preset kind, which comes from the
 * Name query string. The working list lives in ViewState as CatalogCollection. It is loaded from
 * the database on the first request in OnPreRender, grown by the ChoiceBox handler, and shown
 * through a grid whose editor reads the same list. Save deletes every stored row of the kind and
 * then inserts each row of the list within one TransactionContext, so the list replaces what was
 * stored.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Controls;
using FendaVan.WebControls2;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.Web.Pages.Utils;
using QUASALIA.Report.BL;
using QUASALIA.Report.BO;
using FendaVan.Sale.NamedValueTemplate;
using System.Linq;
using Forks.Utils;

namespace FendaVan.Web.Pages.Operations.ChartDefineSet_
{
    [PageDescription("曲线图预设条件编辑")]
    class ChartDefineSetEdit : AppBasePage
    {
        /// <summary>
        /// Created in AddCatalog34 during InitForm. Save and CreateCatalog34 rebind it after the
        /// list changes.
        /// </summary>
        private DFEditGrid gridCatalog;
        /// <summary>
        /// These names match the ChartDefineSet_Catalog34 properties filled in CreateCatalog34.
        /// </summary>
        private string[] catalogCols = new string[] { "Catalog34_ID", "Catalog34_Name" };

        #region 属性
        /// <summary>
        /// Not kept across requests. InitForm sets it from the query string each time, and Del,
        /// GetCollection and new rows all depend on it.
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// Kept in ViewState so rows added but not yet saved survive postbacks. It is null until
        /// OnPreRender runs on the first request.
        /// </summary>
        public IList CatalogCollection
        {
            get { return (IList)ViewState["CatalogCollection"]; }
            set { ViewState["CatalogCollection"] = value; }
        }

        #endregion

        protected override void InitForm(HtmlForm form)
        {
            // Without a Name parameter the page throws before building any controls.
            if (Request.QueryString["Name"] == null)
            {
                throw new ApplicationException("链接错误");
            }

            // UrlDecode reverses the UrlEncode done by ChartDefineSetList. Query-string lookup
            // ignores case, so that page's "name" parameter is found here.
            this.Kind = Server.UrlDecode(Request.QueryString["Name"]);
            form.Controls.Add(new PageTitle(this.Kind));

            VLayoutPanel vPanel = new VLayoutPanel();
            form.Controls.Add(vPanel);

            AddCatalog34(vPanel);

            // 添加保存按钮
            TSButton btnSave = vPanel.Add(new TSButton("保存"));
            btnSave.Click += delegate
            {
                Save();
            };
        }

        private void Save()
        {
            // Commit is reached only after the delete and every insert have run.
            using (TransactionContext context = new TransactionContext())
            {
                // Deleting every row of this Kind first stops a repeated save from duplicating
                // rows. It also removes rows that are no longer in the list.
                Del(typeof(ChartDefineSet_Catalog34), context.Session);
                IChartDefineSet_Catalog34BL bl = BIFactory.Create<IChartDefineSet_Catalog34BL>(context);
                foreach (ChartDefineSet_Catalog34 detail in CatalogCollection.Cast<ChartDefineSet_Catalog34>())
                {
                    bl.Insert(detail);
                }
                context.Commit();
                gridCatalog.DataBind();
            }
            // The alert is registered only after the transaction block finishes without an
            // exception.
            AspUtil.Alert(this, "保存成功");
        }

        private void Del(Type type, IDmoSession session)
        {
            // Builds a bulk delete on the given type, filtered to the current Kind.
            DQDeleteDom dom = new DQDeleteDom(type);
            dom.Where.Conditions.Add(DQCondition.EQ("Kind", this.Kind));
            session.ExecuteNonQuery(dom);
        }


        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The list is loaded only on the first request. On postbacks the ViewState copy is
            // kept, so unsaved additions are not overwritten by stored data.
            if (!IsPostBack)
            { 
                CatalogCollection = this.GetCollection<ChartDefineSet_Catalog34>();
                this.gridCatalog.DataBind();
            }
        }

        private void AddCatalog34(VLayoutPanel vPanel)
        {
            HLayoutPanel hPanel = new HLayoutPanel();
            vPanel.Add(hPanel, new VLayoutOption(HorizontalAlign.Left));
            hPanel.Add(new SimpleLabel("添加产品线"));

            // AutoPostBack makes a selection post back and raise SelectedValueChanged.
            // Multi-selection lets GetValues return several IDs in one go.
            ChoiceBox box = new ChoiceBox("树形分类");
            box.CodeArgument = FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name;
            box.AutoPostBack = true;
            box.EnableInputArgument = true;
            box.EnableMultiSelection = true;
            box.EnableTopItem = true;
            box.Width = 130;
            ChoiceBox choice = box;
            hPanel.Add(choice);
            
            choice.SelectedValueChanged += delegate
            {
                CreateCatalog34(choice);
            };


            // The grid gets its rows through ChartDefine_CatalogEditor, which returns
            // CatalogCollection from this page.
            gridCatalog = new DFEditGrid(new ChartDefine_CatalogEditor(this));
            gridCatalog.Width = Unit.Percentage(100);
            vPanel.Add(gridCatalog);
            foreach (string s in catalogCols)
            {
                gridCatalog.Columns.Add(new DFEditGridColumn(s));
            }
        }

        private void CreateCatalog34(ChoiceBox choice)
        {
            string[] ss = choice.GetValues();
            // With nothing selected, the method returns without rebinding or clearing the box.
            if (ss.Length == 0)
            {
                return;
            }
            foreach (string s in ss)
            {
                string value = s;
                // Skips IDs already in the list. If the list holds 5 and the user picks 5 and 7,
                // only 7 is added. long.Parse throws on a non-numeric value.
                int count = this.CatalogCollection.Cast<ChartDefineSet_Catalog34>().Where(detail => detail.Catalog34_ID == long.Parse(value)).Count();
                if (count <= 0)
                {
                    // Each new row costs one database lookup, through GetName, to fetch its
                    // catalog name.
                    ChartDefineSet_Catalog34 row = new ChartDefineSet_Catalog34()
                    {
                        Catalog34_ID = long.Parse(value),
                        Catalog34_Name = GetName(value, typeof(Catalog)),
                        Kind = this.Kind
                    };
                    this.CatalogCollection.Add(row);
                }
                
            }
            gridCatalog.DataBind();
            // Clears both the shown text and the value after the rows are added.
            choice.DisplayValue = string.Empty;
            choice.Value = string.Empty;
        }

        /// <summary>
        /// Runs its own transaction and returns the Name of the row of the given type whose ID
        /// equals value, cast to string.
        /// </summary>
        private string GetName(string value, Type type)
        {
            DQueryDom dom = new DQueryDom(new JoinAlias(type));
            dom.Columns.Add(DQSelectColumn.Field("Name"));
            dom.Where.Conditions.Add(DQCondition.EQ("ID", value));
            string name = string.Empty;

            using (TransactionContext trans = new TransactionContext())
            {
                name = (string)trans.Session.ExecuteScalar(dom);
                trans.Commit();
            }
            return name;
        }

        /// <summary>
        /// Returns every stored row of type T for the current Kind. The empty List&lt;T&gt; is
        /// replaced by the list that ExecuteList returns.
        /// </summary>
        private IList GetCollection<T>()
        {
            IList list = new List<T>();
            using (TransactionContext trans = new TransactionContext())
            {
                DmoQuery query = new DmoQuery(typeof(T));
                query.Where.Conditions.Add(DQCondition.EQ("Kind", this.Kind));
                list = trans.Session.ExecuteList(query);
                trans.Commit();
            }
            return list;
        }
    }
}
