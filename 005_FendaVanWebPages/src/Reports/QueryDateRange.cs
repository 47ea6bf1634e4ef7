/*
 * Shows a read-only query period as two labels joined by an arrow. The dates live in ViewState so
 * they survive postbacks, and the label text is set just before rendering.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using FendaVan.WebControls2;

//不在.View工程里面放置web的东西
namespace FendaVan.Web.Pages.Reports {
    public class QueryDateRange : HLayoutPanel {

        private readonly Label mQueryBeginDateLiteral;
        private readonly Label mQueryEndDateLiteral;

        public QueryDateRange() {
            // Controls are added in display order: begin label, arrow, end label.
            mQueryBeginDateLiteral = Add(new Label());
            Add(new LiteralControl("→"));
            mQueryEndDateLiteral = Add(new Label());
        }

        /// <summary>
        /// 查询期初
        /// </summary>
        public DateTime? QueryBeginDate {
            // A missing ViewState entry reads back as null, which the cast turns into a DateTime?
            // without a value.
            get { return (DateTime?)ViewState["QueryBeginDate"]; }
            set { ViewState["QueryBeginDate"] = value; }
        }

        /// <summary>
        /// 查询期末
        /// </summary>
        public DateTime? QueryEndDate {
            get { return (DateTime?)ViewState["QueryEndDate"]; }
            set { ViewState["QueryEndDate"] = value; }
        }

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);
            mQueryBeginDateLiteral.Font.Size = 14;
            mQueryEndDateLiteral.Font.Size = 14;
            // Set dates use the current culture's long date pattern, and a missing date shows
            // fixed placeholder text instead.
            mQueryBeginDateLiteral.Text = QueryBeginDate.HasValue ? QueryBeginDate.Value.ToString("D") : "期初";
            mQueryEndDateLiteral.Text = QueryEndDate.HasValue ? QueryEndDate.Value.ToString("D") : "期末";
        }
    }
}
