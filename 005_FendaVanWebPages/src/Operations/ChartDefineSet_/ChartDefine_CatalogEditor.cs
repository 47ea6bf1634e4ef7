/*
 * Connects the edit page's grid to the page's ViewState list. GetData returns CatalogCollection,
 * so the grid shows the same list that the page adds to and saves. Every row may be deleted, while
 * no row can be selected and no field can be edited.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Forks.EnterpriseServices.DataForm;
using QUASALIA.Report.BO;

namespace FendaVan.Web.Pages.Operations.ChartDefineSet_
{
    class ChartDefine_CatalogEditor : IDFCollectionEditor
    {
        #region constructor
        /// <summary>
        /// Holds the page so GetData can read its current CatalogCollection on each call.
        /// </summary>
        private ChartDefineSetEdit mPage;
        public ChartDefine_CatalogEditor(ChartDefineSetEdit page)
        {
            this.mPage = page;
        }
        #endregion

        #region IDFCollectionEditor 成员

        public bool AllowDeletion
        {
            get { return true; }
        }

        public bool CanDelete(object obj)
        {
            return true;
        }

        public bool CanSelect(object obj)
        {
            return false;
        }

        public Type DFClass
        {
            // Must be the same type that ChartDefineSetEdit stores in CatalogCollection and names
            // in its grid columns.
            get { return typeof(ChartDefineSet_Catalog34); }
        }

        public IList GetData()
        {
            return mPage.CatalogCollection;
        }

        public bool IsEditable(IDFField dfFieldInfo, object obj)
        {
            return false;
        }

        #endregion
    }
}
