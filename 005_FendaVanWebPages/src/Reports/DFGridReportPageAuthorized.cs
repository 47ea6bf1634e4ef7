/*
 * Supplies shared behaviour for grid report pages whose queries are limited by goods authorization
 * and whose grouping trees can show selected depth levels. On the first request, OnLoad reads the
 * user's profile and copies one depth string per tree into ViewState-backed properties. Those
 * properties keep the values across postbacks and fall back to the last-level default when nothing
 * is stored. Subclasses pass a property's value and a tree name to GetDepth to get the distinct,
 * sorted depth levels to display.
 */
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;
namespace FendaVan.Web.Pages.Reports
{
    using System;
    using QUASALIA.Report.BL;
    using QUASALIA.Report.BO;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.BusinessInterfaces;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using FendaVan.Sale;
    using FendaVan.Web.Pages.Utils;
    using FendaVan.WPFFrameworks;

    /// <summary>
    /// Abstract base for authorized report pages; derived pages inherit the authorized query and
    /// the depth settings.
    /// </summary>
    public abstract class DFGridReportPageAuthorized : DFGridReportPage
    {
        protected override DQueryDom GetQueryDom()
        {
            // The base query is built first and then handed to SaleAuthorizeUtil, so every derived
            // page's query gets the goods-authorization conditions added on top.
            return SaleAuthorizeUtil.AddGoodsAuthorising(base.GetQueryDom());
        }

        /// <summary>
        /// Returns a converter from string to long; long.Parse throws on null, non-numeric or
        /// out-of-range text rather than returning a default.
        /// </summary>
        protected Func<string, object> Translate2Long()
        {
            return delegate(string s)
            {
                return long.Parse(s);
            };
        }

        /// <summary>
        /// Holds a '|'-separated list of depth levels in ViewState, so it survives postbacks; a
        /// missing or empty entry reads back as the last-level value of the display-level template.
        /// </summary>
        protected string Dept_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["Dept_TreeDepth"];
                // A null ViewState entry casts to a null string, so both "never set" and "set to
                // empty" reach the default branch.
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["Dept_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Same ViewState-backed pattern as Dept_TreeDepth, under its own key.
        /// </summary>
        protected string BuyerClass_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["BuyerClass_TreeDepth"];
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["BuyerClass_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Same ViewState-backed pattern as Dept_TreeDepth, under its own key.
        /// </summary>
        protected string Zone_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["Zone_TreeDepth"];
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["Zone_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Same ViewState-backed pattern as Dept_TreeDepth, under its own key.
        /// </summary>
        protected string GoodsClass_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["GoodsClass_TreeDepth"];
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["GoodsClass_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Same ViewState-backed pattern as Dept_TreeDepth, under its own key.
        /// </summary>
        protected string Catalog33_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["Catalog33_TreeDepth"];
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["Catalog33_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Same ViewState-backed pattern as Dept_TreeDepth, under its own key.
        /// </summary>
        protected string Catalog34_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["Catalog34_TreeDepth"];
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["Catalog34_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Same ViewState-backed pattern as Dept_TreeDepth, under its own key.
        /// </summary>
        protected string Subject_TreeDepth
        {
            get
            {
                var treedepth = this.ViewState["Subject_TreeDepth"];
                if (string.IsNullOrEmpty((string)treedepth))
                {
                    return NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }
                else
                {
                    return (string)treedepth;
                }
            }
            set
            {
                this.ViewState["Subject_TreeDepth"] = value;
            }
        }

        /// <summary>
        /// Turns a depth string into distinct, sorted level strings; for example, "1|9|2|1" with a
        /// tree depth of 3 gives pieces 1, 9, 2, 1, which become 1, 3, 2 after replacement and
        /// deduplication, and then ["1","2","3"]. Empty input yields an empty array.
        /// </summary>
        protected string[] GetDepth(string treeDepth, string treeName)
        {
            string[] depthArray = treeDepth.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            System.Collections.Generic.List<string> depths = new System.Collections.Generic.List<string>();
            foreach (var Depth in depthArray)
            {
                // The piece "9" is swapped for the depth reported for the named tree, so it can
                // collapse into a level already listed.
                string depth = Depth == "9" ? FendaVan.Sale.BL.Util.GetDeepByTreeName(treeName).ToString() : Depth;
                if (!depths.Contains(depth))
                {
                    depths.Add(depth);
                }
                
            }
            // The sort compares strings, not numbers, so "10" would come before "2".
            depths.Sort();
            return depths.ToArray();
        }

        /// <summary>
        /// 载入
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The profile is loaded only on the first request; on postbacks the values already in
            // ViewState are kept, including any changed by the page.
            if (!this.IsPostBack)
            {
                IUserProfileBL userprofileBL = BIFactory.Create<IUserProfileBL>();
                QUASALIA.Report.BO.UserProfile refUserprofile = userprofileBL.Load();
                // Null or empty profile values are stored as they are, and each property's getter
                // then reports the last-level default.
                Dept_TreeDepth = refUserprofile.DeptTreeDepths;
                BuyerClass_TreeDepth = refUserprofile.BuyerClassTreeDepths;
                Zone_TreeDepth = refUserprofile.ZoneTreeDepths;
                GoodsClass_TreeDepth = refUserprofile.GoodsClassTreeDepths;
                Catalog33_TreeDepth = refUserprofile.Catalog33TreeDepths;
                Catalog34_TreeDepth = refUserprofile.Catalog34TreeDepths;
                Subject_TreeDepth = refUserprofile.SubjectTreeDepths;
            }
        }
    }
}
