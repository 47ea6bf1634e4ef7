/*
 * Report pages built on this class filter every report query to the goods the current user is
 * authorized for, and keep tree display levels for seven category trees in ViewState. On the first
 * request OnLoad loads the user's profile and copies its seven depth strings into the properties.
 * On postbacks those values come back from ViewState. Each getter falls back to the last-level
 * value when nothing was stored. GetDepth turns one such pipe-separated string into a sorted list
 * of distinct levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BL;

namespace FendaVan.Web.Pages.Reports
{
    public abstract class ReportPageAuthorized< T > : ReportPage< T >
    {
        /// <summary>
        /// Any derived page that builds its query through this method gets the base query wrapped
        /// by the goods-authorization step.
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {
            return FendaVan.Web.Pages.Utils.SaleAuthorizeUtil.AddGoodsAuthorising(
                base.GetQueryDom()
                );
        }

        /// <summary>
        /// The returned converter calls long.Parse, so it throws on empty, non-numeric or
        /// out-of-range text.
        /// </summary>
        protected Func<string, object> Translate2Long()
        {
            return s=>long.Parse(s);
        }

        #region 辅助属性、方法
        /// <summary>
        /// Dept分类的级次
        /// </summary>
        protected string Dept_TreeDepth
        {
            get
            {
                object o = ViewState["Dept_TreeDepth"];

                // A missing key gives null, and the string cast accepts null, so both a missing
                // and an empty value fall to the default below.
                if (string.IsNullOrEmpty((string)o))
                {
                    // The default is the last-level value as text, so callers such as GetDepth
                    // never get null or an empty string from this getter.
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["Dept_TreeDepth"] = value; }
        }

        /// <summary>
        /// BuyerClass分类的级次
        /// </summary>
        protected string BuyerClass_TreeDepth
        {
            get
            {
                object o = ViewState["BuyerClass_TreeDepth"];

                if (string.IsNullOrEmpty((string)o))
                {
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["BuyerClass_TreeDepth"] = value; }
        }

        /// <summary>
        /// 区域分类的级次
        /// </summary>
        protected string Zone_TreeDepth
        {
            get
            {
                object o = ViewState["Zone_TreeDepth"];

                if (string.IsNullOrEmpty((string)o))
                {
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["Zone_TreeDepth"] = value; }
        }

        /// <summary>
        /// 商品大类分类的级次
        /// </summary>
        protected string GoodsClass_TreeDepth
        {
            get
            {
                object o = ViewState["GoodsClass_TreeDepth"];

                if (string.IsNullOrEmpty((string)o))
                {
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["GoodsClass_TreeDepth"] = value; }
        }

        /// <summary>
        /// 经营方式分类的级次
        /// </summary>
        protected string Catalog33_TreeDepth
        {
            get
            {
                object o = ViewState["Catalog33_TreeDepth"];

                if (string.IsNullOrEmpty((string)o))
                {
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["Catalog33_TreeDepth"] = value; }
        }

        /// <summary>
        /// 成本核算分类的级次
        /// </summary>
        protected string Catalog34_TreeDepth
        {
            get
            {
                object o = ViewState["Catalog34_TreeDepth"];

                if (string.IsNullOrEmpty((string)o))
                {
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["Catalog34_TreeDepth"] = value; }
        }

        /// <summary>
        /// 会计科目分类的级次
        /// </summary>
        protected string Subject_TreeDepth
        {
            get
            {
                object o = ViewState["Subject_TreeDepth"];

                if (string.IsNullOrEmpty((string)o))
                {
                    return FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString();
                }

                return (string)o;
            }
            set { ViewState["Subject_TreeDepth"] = value; }
        }

        /// <summary>
        /// The result holds levels as strings. For example, "1|9|2|1" with a tree depth of 4
        /// becomes 1, 9→4, 2, 1, which gives 1, 4, 2 after dropping duplicates and "1", "2", "4"
        /// after sorting.
        /// </summary>
        protected string[] GetDepth(string treeDepth, string treeName)
        {
            // Empty segments are dropped, so "1||2|" gives "1" and "2", and an empty string gives
            // an empty array. A null treeDepth would throw here.
            string[] depths = treeDepth.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

            List<string> rtn = new List<string>();

            foreach (string s in depths)
            {
                string temp = s;

                // An entry of exactly "9" is replaced by whatever GetDeepByTreeName returns for
                // treeName. All other entries pass through unchanged.
                if (s == "9")
                {
                    temp = FendaVan.Sale.BL.Util.GetDeepByTreeName(treeName).ToString();
                }

                // Duplicates are checked after the replacement, so a "9" that resolves to a level
                // already listed is kept only once.
                if (!rtn.Contains(temp))
                {
                    rtn.Add(temp);
                }
            }

            // The sort compares strings, not numbers, so "10" would come before "2".
            rtn.Sort();

            return rtn.ToArray();
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The profile is loaded only on the first request. Postbacks depend on ViewState
            // carrying the values forward. Null or empty profile fields still read back as the
            // last-level default.
            if (!IsPostBack)
            {

                QUASALIA.Report.BL.IUserProfileBL bl = Forks.EnterpriseServices.BusinessInterfaces.BIFactory.Create<QUASALIA.Report.BL.IUserProfileBL>();
                QUASALIA.Report.BO.UserProfile bo = bl.Load();

                Dept_TreeDepth = bo.DeptTreeDepths;
                BuyerClass_TreeDepth = bo.BuyerClassTreeDepths;
                Zone_TreeDepth = bo.ZoneTreeDepths;
                GoodsClass_TreeDepth = bo.GoodsClassTreeDepths;
                Catalog33_TreeDepth = bo.Catalog33TreeDepths;
                Catalog34_TreeDepth = bo.Catalog34TreeDepths;
                Subject_TreeDepth = bo.SubjectTreeDepths;
            }
        }
    }
}
