namespace Dipendenti_viewer_asp
{
    public partial class DesignerPage
    {
        protected global::System.Web.UI.ScriptManager script1;
        protected global::AjaxControlToolkit.Accordion MyAccordion;
        protected global::System.Web.UI.WebControls.Panel panel_configurazione;
        protected global::System.Web.UI.WebControls.DropDownList elencod;
        protected global::System.Web.UI.WebControls.TextBox tdatada;
        protected global::System.Web.UI.WebControls.TextBox tdataa;
        protected global::System.Web.UI.WebControls.Button bt_cerca;
        protected global::DevExpress.DashboardWeb.ASPxDashboard asp_dash;
    }
}
