/*
 * Lists requests in a repeater so the operator given as operatore can accept or refuse each one.
 * Page_Load refuses to render without a non-empty operatore and binds the list only on the first
 * request. autorizza handles the buttons inside each repeater row, and tcancella leaves the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VodaPclib;
using WS_INGLOT;

namespace Dipendenti_viewer_asp
{
public class autorizzazione_token : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            string operatore = "";
            try
            {
                operatore = Request["operatore"];

            }
            catch (Exception)
            {

            }

            // Response.End stops processing, so the Equals check below is never reached with a
            // null value.
            if (operatore == null)
            {
                Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
                Response.End();
            }
            if (operatore.Equals(""))
            {
                Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p><strong>PARAMETRI MANCANTI.</br></strong></center></body>");
                Response.End();
            }
            //CARICA RICHIESTE

            Contatti cnt = new Contatti();
            DataTable dtRichieste = cnt.dammi_richieste("", 0);
            rliste.DataSource = dtRichieste;
            rliste.DataBind();
        }

    }
    protected Literal lricerca;
    protected HtmlGenericControl div_tabella_dati;
    protected Repeater rliste;
    protected HtmlGenericControl p_ok;
    protected Button tcancella;

    public void autorizza(Object sender, RepeaterCommandEventArgs e)
    {
        string operatore = "";
        try
        {
            operatore = Request["operatore"];

        }
        catch (Exception)
        {

        }
        // The clicked button's ID decides the action: taccetta accepts and trifiuta refuses the
        // request whose id is the Text of the row's lid label. Convert.ToInt32 throws on
        // non-numeric text. Any other button changes no request but still disables the row.
        Button b = (Button)e.CommandSource;
        Label l = (Label)e.Item.FindControl("lid");
        string id = l.Text;
        Contatti cnt = new Contatti();
        Label lesito = (Label)e.Item.FindControl("lesito");

        if (b.ID.Equals("taccetta"))
        {
            cnt.autorizza_richiesta(Convert.ToInt32(id), operatore);
            lesito.Text = "ACCETTATA";
        }
        else if (b.ID.Equals("trifiuta"))
        {
            cnt.declina_richiesta(Convert.ToInt32(id), operatore);
            lesito.Text = "RIFIUTATA";

        }
        // Both buttons of the handled row are disabled, so the same request cannot be acted on
        // again from this render.
        p_ok.Visible = true;
        Button b1 = (Button)e.Item.FindControl("taccetta");
        b1.Enabled = false;
        Button b2 = (Button)e.Item.FindControl("trifiuta");
        b2.Enabled = false;

      
    }

    protected void tcancella_Click(object sender, EventArgs e)
    {
        Response.Redirect("http://app.portal.example/web/home.aspx");
    }
}
}
