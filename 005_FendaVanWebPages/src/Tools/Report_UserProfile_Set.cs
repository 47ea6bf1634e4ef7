/*
 * Edit page that lets the user pick, for seven classification trees, which display levels to use,
 * and stores the choices on a UserProfile object. InitForm lays out the page and wires the save
 * button, and BuildBody creates one ten-item CheckBoxList per tree. OnLoad, on the first request
 * only, puts the result of BL.Load into the container and ticks the stored levels. Each level set
 * is kept as a '|'-separated string: ApplyToCheckBoxList turns it into ticked items, and
 * GetTreeDepthValues turns ticked items back into the string before the object is passed to
 * BL.Save.
 */
using FendaVan.Sale;
using FendaVan.WebControls2;
using QUASALIA.Report.BO;
using QUASALIA.Report.BL;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FendaVan.Web.Pages.Tools
{
    class Report_UserProfile_Set : UserProfileEditPage<UserProfile, IUserProfileBL>
    {
        //分类显示级别
        private CheckBoxList cblDept;
        /// <summary>
        /// Each list is created in BuildBody and must exist before OnLoad and the save handler read
        /// it.
        /// </summary>
        private CheckBoxList cblZone;
        private CheckBoxList cblGoodsClass;
        private CheckBoxList cblCatalog33;
        private CheckBoxList cblCatalog34;
        private CheckBoxList cblBuyerClass;
        private CheckBoxList cblSubject;
        /// <summary>
        /// mDFContainer is added to the form first and the caption panel after it; BuildBody then
        /// fills that panel before the button row is appended at the bottom.
        /// </summary>
        protected override void InitForm(HtmlForm form)
        {
            //初始化UI
            form.Controls.Add(this.mDFContainer);
            VLayoutPanel vPanel = new VLayoutPanel();
            vPanel.Add(new LiteralControl("<h1>" + Caption + "</h1>"),
                       new VLayoutOption(HorizontalAlign.Center));
            form.Controls.Add(vPanel);

            BuildBody(vPanel);

            TSButton btnSave = new TSButton("保存");

            btnSave.Click += (sender, e) =>
            {
                // GetFromUI copies the bound fields into DFObject, and the depth strings are then
                // filled from the checkbox lists; both steps must come before the object is passed
                // to BL.Save.
                mDFContainer.GetFromUI();
                SetTreeDepthValues();
                BL.Save(this.mDFContainer.DFObject);
                AspUtil.Alert(this, "保存成功!");
            };

            HLayoutPanel hPanel = new HLayoutPanel();
            hPanel.Add(btnSave);
            hPanel.Add(new RedirectTSButton("重置"));
            vPanel.Add(hPanel, new VLayoutOption(HorizontalAlign.Center));
        }

        /// <summary>
        /// 设置分类显示级别
        /// </summary>
        private void SetTreeDepthValues()
        {
            mDFContainer.DFObject.ZoneTreeDepths = GetTreeDepthValues(cblZone.Items);
            mDFContainer.DFObject.DeptTreeDepths = GetTreeDepthValues(cblDept.Items);
            mDFContainer.DFObject.GoodsClassTreeDepths = GetTreeDepthValues(cblGoodsClass.Items);
            mDFContainer.DFObject.Catalog33TreeDepths = GetTreeDepthValues(cblCatalog33.Items);
            mDFContainer.DFObject.Catalog34TreeDepths = GetTreeDepthValues(cblCatalog34.Items);
            mDFContainer.DFObject.BuyerClassTreeDepths = GetTreeDepthValues(cblBuyerClass.Items);
            mDFContainer.DFObject.SubjectTreeDepths = GetTreeDepthValues(cblSubject.Items);
        }

        /// <summary>
        /// 获取树深度值（0|1|2）
        /// </summary>
        /// <param name="listItem">cblBox</param>
        /// <returns>拼串后的树深度值</returns>
        private string GetTreeDepthValues(ListItemCollection listItem)
        {
            // Each ticked item appends a leading '|' plus its value, and the first character is
            // dropped at the end; for example ticked values 1 and 3 build "|1|3" and return "1|3",
            // while nothing ticked returns an empty string rather than null.
            var sbDepths = new System.Text.StringBuilder();
            foreach (ListItem liDept in listItem)
            {
                if (liDept.Selected)
                {
                    sbDepths.Append("|");
                    sbDepths.Append(liDept.Value);
                }
            }

            var result = string.Empty;
            if (sbDepths.Length > 0) result = sbDepths.ToString().Substring(1);
            return result;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Only the first request loads the profile and ticks the lists; on a postback ASP.NET
            // view state keeps the user's current ticks, and the save handler reads those.
            if (!IsPostBack)
            {
                mDFContainer.DFObject = BL.Load();
                UserProfile user = mDFContainer.DFObject;
                ApplyToCheckBoxList(user.BuyerClassTreeDepths, cblBuyerClass);
                ApplyToCheckBoxList(user.Catalog33TreeDepths, cblCatalog33);
                ApplyToCheckBoxList(user.Catalog34TreeDepths, cblCatalog34);
                ApplyToCheckBoxList(user.DeptTreeDepths, cblDept);
                ApplyToCheckBoxList(user.GoodsClassTreeDepths, cblGoodsClass);
                ApplyToCheckBoxList(user.SubjectTreeDepths, cblSubject);
                ApplyToCheckBoxList(user.ZoneTreeDepths, cblZone);
            }
        }

        /// <summary>
        /// 加载树深度值到CheckBoxList
        /// </summary>
        /// <param name="field">树深度值</param>
        /// <param name="cbl">checkboxlist</param>
        private void ApplyToCheckBoxList(string field, CheckBoxList cbl)
        {
            // A null or empty string leaves every item as it is; this method only ticks items and
            // never clears any.
            if (string.IsNullOrEmpty(field)) return;

            var depthArray = field.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string depth in depthArray)
            {
                // A stored n from 1 to 9 ticks index n-1, and 0 ticks index 9, the last of the ten
                // items from InitCheckBoxList; for example "2|0" ticks indexes 1 and 9. A part
                // that is not a number, or a number outside 0 to 9, throws.
                cbl.Items[(int.Parse(depth) == 0 ? 9 : int.Parse(depth) - 1)].Selected = true;
            }
        }

        protected override void BuildBody(VLayoutPanel vPanel)
        {
            // Two columns and eight rows: row 0 holds the heading across both columns, and rows 1
            // to 7 each hold a label in column 0 and a checkbox list in column 1.
            TableLayoutPanel layoutPanel = new TableLayoutPanel(2, 8);
            VLayoutPanel vLayoutPanel = new VLayoutPanel();
            vPanel.Add(vLayoutPanel);
            vLayoutPanel.Add(layoutPanel, new VLayoutOption(HorizontalAlign.Left));

            int RowIndex = 0;
            layoutPanel.Add(0, 2, RowIndex, RowIndex + 1, new LiteralControl("<strong>分类显示级别：</strong>"));
            RowIndex = 1;

            //设置为‘营业组织’分类显示级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("DeptTreeDepths", 4));
            cblDept = InitCheckBoxList();
            // Arguments are evaluated left to right, so the row start receives the current
            // RowIndex, while the assignment passes RowIndex + 1 as the row end and also advances
            // RowIndex for the next pair; this first pair spans rows 1 to 2 and leaves RowIndex at
            // 2.
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblDept);

            //设置为‘采购类型’显示级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("BuyerClassTreeDepths", 4));
            cblBuyerClass = InitCheckBoxList();
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblBuyerClass);

            //设置为‘地区’显示级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("ZoneTreeDepths", 4));
            cblZone = InitCheckBoxList();
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblZone);

            //设置为‘科目’显示级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("SubjectTreeDepths", 4));
            cblSubject = InitCheckBoxList();
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblSubject);

            //设置为‘部门分类’级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("GoodsClassTreeDepths", 4));
            cblGoodsClass = InitCheckBoxList();
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblGoodsClass);

            //设置为‘品类分类’级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("Catalog33TreeDepths", 4));
            cblCatalog33 = InitCheckBoxList();
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblCatalog33);

            //设置为‘类别分类’级别
            layoutPanel.Add(0, 1, RowIndex, RowIndex + 1, mDFContainer.CreateLabelFor("Catalog34TreeDepths", 4));
            cblCatalog34 = InitCheckBoxList();
            // After this seventh pair RowIndex is 8, matching the eight rows the table was created
            // with.
            layoutPanel.Add(1, 2, RowIndex, RowIndex = RowIndex + 1, cblCatalog34);
        }

        /// <summary>
        /// 初始化CheckBoxList
        /// </summary>
        /// <returns>CheckBoxList</returns>
        private CheckBoxList InitCheckBoxList()
        {
            // Ten items sit in one horizontal row because RepeatColumns equals the item count;
            // their order fixes the indexes ApplyToCheckBoxList ticks, so inserting or reordering
            // items changes which item a stored number selects.
            var cbl = new CheckBoxList();
            cbl.RepeatColumns = 10;
            cbl.RepeatDirection = RepeatDirection.Horizontal;
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第一级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第一级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第二级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第二级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第三级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第三级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第四级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第四级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第五级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第五级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第六级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第六级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第七级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第七级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.第八级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.第八级.Value.ToString()));
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.所选级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.所选级.Value.ToString()));
            // This is the item at index 9, the one a stored 0 ticks.
            cbl.Items.Add(new ListItem(FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Name, FendaVan.Sale.NamedValueTemplate.分类显示级别.末级.Value.ToString()));
            return cbl;
        }
    }
}
