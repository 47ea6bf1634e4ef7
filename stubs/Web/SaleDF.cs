// Stand-in for the product's data-form list controls (FendaVan.Sale.DF) that one report names without importing System.Web.UI.WebControls.
namespace FendaVan.Sale.DF
{
    /// <summary>A check-box list.</summary>
    public class CheckBoxList : System.Web.UI.WebControls.CheckBoxList { }

    /// <summary>A radio-button list.</summary>
    public class RadioButtonList : System.Web.UI.WebControls.RadioButtonList { }
}
