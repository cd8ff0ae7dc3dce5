/*
 * Picks a dashboard for the caller and shows it in the embedded dashboard control. On a first
 * visit without entry_point, Page_Load reads the list of dashboards and redirects to
 * ViewerPage.aspx with the preferred one. Otherwise it checks the query parameters and keeps the
 * XML document in Session["obj_document"], building it once per first load and reusing it on
 * postbacks. bt_cerca_Click replaces that cached document with one built for the typed date range.
 * bt_cerca_Click relies on Page_Load having already set ip_server during the same request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.DashboardWeb;
using System.Data;
using System.Xml.Linq;
using VodaPclib;
using Dashboard_dll;



namespace Dipendenti_viewer_asp
{
    public partial class DesignerPage : System.Web.UI.Page
    {
       
        /// <summary>
        /// Stays plain "localhost" unless Page_Load finds a port in the root path, so any handler
        /// that reads it depends on Page_Load running first in the same request.
        /// </summary>
        private string ip_server = "localhost";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Takes four characters ending one before the last character of the physical root
            // path; for a root ending in "app3307\" that gives "3307".
            string str_porta = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);
            // Any slice without "33" falls back to 3306 and leaves ip_server with no port, while
            // the Dashboard below always gets an explicit port.
            if (!str_porta.Contains("33"))
            {
                str_porta = "3306";
            }
            else
                ip_server = "localhost:" + str_porta;

            DB_Utility dbUtility = new DB_Utility(ip_server, null);
                DataTable dt_negozi = dbUtility.dammi_elenco_negozi_ByRagsoc("", null);
            var idDip = Request.QueryString["idDip"];
            var entry_point = Request.QueryString["entry_point"];
            String visibile = Request.QueryString["visibile"] ?? "";
            String dal = Request.QueryString["dal"] ?? "";
            String al = Request.QueryString["al"] ?? "";
            String idcentro = Request.QueryString["idcentro"]??"";
            Dashboard_dll.Dashboard mydash = new Dashboard_dll.Dashboard("localhost:" + str_porta, "npuntocassa",idDip, dt_negozi);
            // Only the first GET fills the dropdown, so a postback keeps the user's selection from
            // view state.
            if (!Page.IsPostBack)
            {
                DataTable dt_dash_pdv = mydash.dammi_dashboard_pdv_web();
                elencod.DataSource = dt_dash_pdv;
                elencod.DataBind(); 
                // The dropdown shows the requested dashboard when one came in the query string.
                elencod.SelectedValue = entry_point;
                // A missing entry_point is resolved here and the request always ends, either by
                // redirect or by the message below.
                if (entry_point == null)
                {
                    // The first row becomes the default and the first row marked prioritaria == 1
                    // replaces it and stops the scan; rows (5,0),(8,1),(9,1) give 8.
                    for (int p = 0; p < dt_dash_pdv.Rows.Count; p++)
                    {
                        int id_pdv = (int)dt_dash_pdv.Rows[p]["id"];
                        int prioritaria = (int)dt_dash_pdv.Rows[p]["prioritaria"];


                        // Only the first iteration finds entry_point still null, so later rows
                        // never replace the default.
                        if (entry_point == null)
                            entry_point = id_pdv+"";


                        if (prioritaria == 1)
                        {
                            entry_point = dt_dash_pdv.Rows[p]["id"]+"";
                            break;
                        }
                    }
                    // An empty list leaves entry_point null and falls through to the
                    // missing-parameters message.
                    if (entry_point != null)
                        Response.Redirect("ViewerPage.aspx?entry_point=" + entry_point + "&iddip=" + idDip + "&idcentro=" + idcentro + "&visibile=1");
                    else
                    {
                        Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
                        Response.End();
                    }
                }
            }

            

            

            if (!Page.IsPostBack)
            {
               // Clearing the cache on a first load makes the document below follow the current
               // query string rather than a previous visit in the same session.
               Session["obj_document"] = null;
            }
            DashboardConfigurator.PassCredentials = true;


            // A request needs at least one of idDip or idcentro to identify whose data to show.
            if (idDip==null&& idcentro.Equals(""))
            {
                Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
                Response.End();
            }
            else
            {
                if (entry_point == null)
                {
                    Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
                    Response.End();
                }
                else
                {
                    // The configuration panel is shown for any visibile value other than "0" or
                    // absent.
                    if (visibile.Equals("0")||visibile.Equals(""))
                    {
                        panel_configurazione.Visible = false;
                    }
                    // On postbacks the cached document is reused, so dal and al from the query
                    // string only count on a first load.
                    if (Session["obj_document"] == null)
                    {
                        Session["obj_document"] = mydash.dammi_documento_xml(entry_point, dal, al, idDip,idcentro);
                    }
                    if (Session["obj_document"] == null)
                    {
                        Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>ERRORE DURANTE IL CARICAMENTO DELLA DASHBOARD. CONTATTARE L'ASSISTENZA.</br></strong></center></body>");
                        Response.End();
                    }
                    else
                    {
                        // On a bt_cerca postback this opens the cached document first, and the
                        // click handler then opens the newly built one.
                        asp_dash.OpenDashboard((XDocument)Session["obj_document"]);


                    }
                }
            }
        }

        protected void asp_dash_DataLoading(object sender, DataLoadingWebEventArgs e)
        {
          
        }

        protected void bt_cerca_Click(object sender, EventArgs e)
        {
            // Computes the port the same way as Page_Load, for the Dashboard connection.
            string str_porta = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);
            if (!str_porta.Contains("33"))
            {
                str_porta = "3306";
            }
            DB_Utility dbUtility = new DB_Utility(ip_server, null);
            DataTable dt_negozi = dbUtility.dammi_elenco_negozi_ByRagsoc("", null);
            var idDip = Request.QueryString["idDip"];
            var entry_point = Request.QueryString["entry_point"];
            var idcentro = Request.QueryString["idcentro"];
            DateTime data;
            // Each parsed date becomes eight digits, year then month then day; empty or unparsable
            // text gives "", the same value Page_Load uses when dal or al is absent.
            String da = DateTime.TryParse(tdatada.Text, out data) ? data.ToString("yyyyMMdd") : "";
            String a= DateTime.TryParse(tdataa.Text, out data) ? data.ToString("yyyyMMdd") : "";
            var mydash = new Dashboard_dll.Dashboard("localhost:" + str_porta, "npuntocassa", idDip, dt_negozi);
            // Overwrites the cache, so later postbacks keep showing this date range until a new
            // first load clears it.
            Session["obj_document"] = mydash.dammi_documento_xml(entry_point,da, a, idDip,idcentro);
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

        protected void elencod_SelectedIndexChanged(object sender, EventArgs e)
        {
            var idDip = Request.QueryString["idDip"];
            // The selected item's value is the dashboard id, and the redirect always reopens the
            // viewer with the configuration panel visible.
            var entry_point = elencod.SelectedItem.Value;
            String idcentro = Request.QueryString["idcentro"] ?? "";
            Response.Redirect("ViewerPage.aspx?entry_point=" + entry_point + "&iddip=" + idDip+ "&idcentro=" + idcentro + "&visibile=1");
        }
     

       



    }
}
