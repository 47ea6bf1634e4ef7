/*
 * Builds the query area of a cached report page: subclass controls come first, then a row showing
 * when the cache was last updated and, optionally, a button that refreshes it. The time comes from
 * a Words record whose key is the name of the task's runtime type.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WebPluginFramework.QueueTasks;
using FendaVan.WebControls2;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.BusinessInterfaces;

namespace FendaVan.Web.Pages.Reports
{
    public abstract class ReportPageAuthorizedWithUpdateCache<T> : ReportPageAuthorized<T>
    {
        protected Literal mLastUpdateCacheTime;

        /// <summary>
        /// Must be set before AddQueryControls runs; if it is null, the update row stays empty.
        /// </summary>
        protected ITask UpdateCacheTask { get; set; }

        protected virtual bool ManualUpdateCacheEnabled { get { return true; } }

        protected override void InitForm(HtmlForm form)
        {
            base.InitForm(form);
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Subclass controls come first, so the cache row always appears last.
            AddQueryControlsBefore(vPanel);
            AddQueryControlsAfter(vPanel);
        }

        protected virtual void AddQueryControlsBefore(VLayoutPanel vPanel)
        {
        }

        protected virtual void AddQueryControlsAfter(VLayoutPanel vPanel)
        {
            var updatePanel = vPanel.Add(new HLayoutPanel());
          
            // The button needs both the switch and a task.
            if (this.ManualUpdateCacheEnabled && this.UpdateCacheTask != null)
            {
                updatePanel.Add(new TSButton("更新缓存", delegate 
                {
                    UpdateCacheTask.Execute();
                    // The label is created further down in this method, so it exists before any
                    // click can reach this handler.
                    mLastUpdateCacheTime.Text = GetLastUpdateCacheTime();
                }));
            }

            if (this.UpdateCacheTask != null)
            {
                updatePanel.Add(new LiteralControl("数据截止到："));

                mLastUpdateCacheTime = new Literal();
                updatePanel.Add(mLastUpdateCacheTime);

                mLastUpdateCacheTime.Text = GetLastUpdateCacheTime();
            }
        }

        private string GetLastUpdateCacheTime()
        {
            // Two different task classes read two different records.
            string wordsName = this.UpdateCacheTask.GetType().Name;

            Words words = BIFactory.Create<IWordsBL>().Load(wordsName);
            if (words != null)
            {
                return words.Value;
            }
            else
            {
                // Null leaves the label blank.
                return null;
            }
        }
    }
}
