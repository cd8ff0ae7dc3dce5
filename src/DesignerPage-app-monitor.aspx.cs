/*
 * Opens a DevExpress dashboard for the id passed as idDip. On a first request without entry_point,
 * Page_Load picks a dashboard id from the Dashboard helper's list and redirects to
 * ViewerPageApp.aspx instead of rendering. When entry_point is present, the dashboard XML is built
 * on the first request, kept in Session["obj_document"] across postbacks and opened in asp_dash.
 */
using DevExpress.DashboardWeb;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using VodaPclib;
using Dashboard_dll;

namespace Dipendenti_viewer_asp
{
public class DesignerPage_app_monitor : System.Web.UI.Page
{
    string ip_server = "localhost";
    protected void Page_Load(object sender, EventArgs e)
    {
        DB_Utility db = new DB_Utility(ip_server, null);
        DataTable centri_totali = db.dammi_elenco_negozi_ByRagsoc("",null);
        
        string iddip = Request.QueryString["idDip"];
        string entry_point = Request.QueryString["entry_point"];
        string dal = Request.QueryString["dal"] ?? "";
        string al = Request.QueryString["al"] ?? "";
        string idcentro = Request.QueryString["idcentro"] ?? "";
        operatori ope = new operatori(ip_server, centri_totali, centri_totali);
        DataTable d_centri_abil = new DataTable();
        ope.carica_tabella_daticentri_abilitati(iddip,false,ref d_centri_abil);
        Dashboard dash = new Dashboard("localhost", "npuntocassa", iddip, centri_totali);
        
        if (!Page.IsPostBack)
        {
            DataTable table_dash = dash.dammi_dashboard_pdv_app();
            // The first row's id becomes the default, and the first row with prioritaria 1
            // replaces it and stops the scan. With rows 4 (0), 7 (1) and 9 (1) the choice is 7.
            // Both columns must hold Int32 values for the direct casts.
            if (entry_point == null)
            {
                for (int i = 0; i < table_dash.Rows.Count; i++)
                {
                    int id = (int)table_dash.Rows[i]["id"];
                    int prioritaria = (int)table_dash.Rows[i]["prioritaria"];
                    if (entry_point == null) entry_point = id.ToString();

                    if (prioritaria == 1)
                    {//se non trova la prioritaria prende la prima

                        entry_point = table_dash.Rows[i]["id"].ToString();
                        break;
                    }
                }
                // Response.Redirect ends the response, so nothing below runs. With no dashboard
                // rows, entry_point stays null and the missing-parameter message is written
                // instead.
                if (entry_point != null) Response.Redirect("ViewerPageApp.aspx?entry_point=" + entry_point + "&iddip=" + iddip + "&visibile=1");
                else
                {
                    Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
                    Response.End();
                }

            }
        }
        // Dropping the cached document on each first request makes it rebuild from the current
        // query string, while postbacks reuse it.
        if (!Page.IsPostBack)
        {
            Session["obj_document"] = null;
        }

        DashboardConfigurator.PassCredentials = true;

        if (iddip == null)
        {
            Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
            Response.End();
        }
        else if (entry_point == null)
        {
            Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
            Response.End();
        }
        else
        {
            if (Session["obj_document"] == null)
            {
                Session["obj_document"] = dash.dammi_documento_xml(entry_point, dal, al, iddip, idcentro);
            }

            // A null result is stored as null, so the error text is shown and the next request
            // tries to build the document again.
            if (Session["obj_document"] == null)
            {
                Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>ERRORE DURANTE IL CARICAMENTO DELLA DASHBOARD. CONTATTARE L'ASSISTENZA.</br></strong></center></body>");
                Response.End();
            }
            else
            {
                asp_dash.OpenDashboard((XDocument)Session["obj_document"]);
            }
        }
    }

    protected ASPxDashboard asp_dash;

    protected void asp_dash_DataLoading(object sender, DataLoadingWebEventArgs e)
    {

    }

    protected void elencod_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
}
}
