/*
 * Search form for stock by store, code, description, group and sub-group, for the operator given
 * as idoperatore. Each request derives a server suffix from the site path and keeps the full and
 * enabled store lists in Session. The first request fills the group and store drop-downs and
 * caches the article list for the two autocomplete page methods. Choosing a group reloads the
 * sub-groups, and the search button passes the choices to ricerca_magazzino.aspx in the query
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VodaPclib;
using WS_INGLOT;

namespace Dipendenti_viewer_asp
{
public class home : System.Web.UI.Page
{ 
    protected void Page_Load(object sender, EventArgs e)
    {
        // Takes the four characters before the last one of the physical root path. For example, a
        // root ending in app3307\ yields 3307. A value without 33 falls back to 3306. The path
        // must be at least five characters long for Substring.
        string master = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);

        if (!master.Contains("33"))
        {
            master = "3306";
        }
        string idoperatore = Request.QueryString["idoperatore"];
        // Response.End ends the request, so the Equals below only sees a non-null value.
        if (idoperatore == null)
        {
            Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p>"+
                "<strong>OPERATORE MANCANTE.</br></strong></center></body>");
            Response.End();
        }
        if (idoperatore.Equals(""))
        {
            Response.Write("<body><center><p><img src=\"../image/logo.png\" alt=\"SUITE MOBILE\" height=\"180\" width=\"274\"></p>"+
                "<strong>OPERATORE MANCANTE.</br></strong></center></body>");
            Response.End();
        }
        DB_Utility db = new DB_Utility("localhost:" + master, new DataTable());
        DataTable centri_totali = db.dammi_elenco_negozi_ByRagsoc("", new DataTable());
        // Both Session tables are read later by dcategoria_SelectedIndexChanged and by
        // ricerca_magazzino.aspx.
        Session["negozi_totali"] = centri_totali;

        //CARICO I NEGOZI ASSOCIATI ALL'OPERATORE
        DataTable negAbilitati = new DataTable();
        operatori op = new operatori("localhost:" + master, centri_totali,centri_totali);
        DataTable confronto = new DataTable();
        DataTable dtNeg = op.carica_tabella_daticentri_abilitati(idoperatore, false, ref confronto);
        Session["negozi_abilitati"] = dtNeg;
        //categorie
        cls_gruppo_sottogruppo_marche cc = new cls_gruppo_sottogruppo_marche("localhost:" + master, dtNeg, centri_totali);
        articolo obj_art = new articolo("localhost:" + master,dtNeg,centri_totali);
        agenzie_target ag = new agenzie_target("localhost:" + master, dtNeg, centri_totali);         
        if (!Page.IsPostBack)
        {
            DataTable dtGruppi = cc.gruppi();
            // The empty row at index 0 gives the list a blank first item, so SelectedIndex 0 in
            // tcerca_Click means no group.
            DataRow Riga = dtGruppi.NewRow();
            dtGruppi.Rows.InsertAt(Riga, 0);
            dcategoria.DataSource = dtGruppi;
            dcategoria.DataBind();

            //NEGOZI
            DataTable negozi = ((DataTable)Session["negozi_abilitati"]).Copy();

            if (negozi.Rows.Count>1)
            {
                DataRow Riga2 = negozi.NewRow();
                negozi.Rows.InsertAt(Riga2, 0);
            }

            pdv.DataSource = negozi;
            pdv.DataBind();

     

            Session["articoli"] = obj_art.getElencoArticoli("","","");
        }

    }

    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> GetEan(string prefixText, int count)
    { 
        System.Data.DataTable dtArt = (System.Data.DataTable)HttpContext.Current.Session["articoli"];
        // Single quotes are doubled, and [, ], * and % are wrapped in brackets so they match
        // literally in the DataTable.Select LIKE pattern. For example, 50% becomes 50[%], giving
        // codice like '%50[%]%'. A null prefix concatenates as empty and matches every code.
        string filtro = prefixText == null ? null : System.Text.RegularExpressions.Regex.Replace(prefixText.Replace("'", "''"), @"[\[\]*%]", "[$0]");
        System.Data.DataRow[] dtArticoli =dtArt.Select("codice like '%"+ filtro+"%'");
        List<string> codici = new List<string>();
        foreach (DataRow dr in dtArticoli)
            codici.Add(dr["codice"].ToString());
            return codici;
     
    }

    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod]
    public static List<string> GetDesc(string prefixText, int count)
    {
        System.Data.DataTable dtArt = (System.Data.DataTable)HttpContext.Current.Session["articoli"];
        // Same escaping as GetEan, applied to the descrizione column.
        string filtro = prefixText == null ? null : System.Text.RegularExpressions.Regex.Replace(prefixText.Replace("'", "''"), @"[\[\]*%]", "[$0]");
        System.Data.DataRow[] dtArticoli = dtArt.Select("descrizione like '%" + filtro + "%'");
        List<string> descrizioni = new List<string>();
        foreach (DataRow dr in dtArticoli)
            descrizioni.Add(dr["descrizione"].ToString());
        return descrizioni;

    }
    protected Panel pricerca;
    protected DropDownList pdv;
    protected DropDownList dcategoria;
    protected DropDownList dsottogruppo;
    protected ScriptManager SM;
    protected AjaxControlToolkit.AutoCompleteExtender AutoCompleteEAN;
    protected TextBox codice_ean;
    protected AjaxControlToolkit.AutoCompleteExtender AutoCompleteDESC;
    protected TextBox descrizione;
    protected CheckBox chk_disponibili;
    protected Button tcerca;
    protected HtmlGenericControl palert;

    protected void tcerca_Click(object sender, EventArgs e)
    {
        // DropDownList.Text is the selected value, which is empty for the blank first rows. The
        // alert therefore shows only when nothing was typed or chosen.
        if(codice_ean.Text.Equals("") && descrizione.Text.Equals("") && dcategoria.Text.Equals("") && dsottogruppo.Text.Equals(""))
        {
            palert.Visible = true;
        }
        else
        {
            string gruppo = "";
            string id_gruppo = "";
            string sottogruppo = "";
            string id_sottogruppo = "";
            // Index 0 is the blank row, so only a real choice supplies a group; only the names,
            // not the ids, go into the link.
            if (dcategoria.SelectedIndex > 0)
            {
                gruppo = dcategoria.SelectedItem.Text;
                id_gruppo = dcategoria.SelectedItem.Value; 
            }
            if (dsottogruppo.SelectedIndex > 0)
            {
                sottogruppo = dsottogruppo.SelectedItem.Text;
                id_sottogruppo = dsottogruppo.SelectedItem.Value;
            }
            string solo_disponibili = "";
            if (chk_disponibili.Checked)
            {
                solo_disponibili = "1";
            }
            else
            {
                solo_disponibili = "0";
            }
            // Typed and chosen values are URL-encoded. idoperatore is carried over so the results
            // page can link back here.
            string idoperatore = Request.QueryString["idoperatore"];
            string link = "ricerca_magazzino.aspx?idoperatore=" + idoperatore;
            link = link + "&pdv="+HttpUtility.UrlEncode(pdv.Text);
            link = link + "&codice="+HttpUtility.UrlEncode(codice_ean.Text);
            link = link + "&desc=" + HttpUtility.UrlEncode(descrizione.Text);
            link = link + "&gruppo="+ HttpUtility.UrlEncode(gruppo);
            link = link + "&sottogruppo="+ HttpUtility.UrlEncode(sottogruppo);
            link = link + "&disponibili=" + solo_disponibili;
            Response.Redirect(link);
        }
    }
    protected void dcategoria_SelectedIndexChanged(object sender, EventArgs e)
    {
        string master = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);

        if (!master.Contains("33"))
        {
            master = "3306";
        }
        // Loads the sub-groups of the chosen group's value, again with a blank first row so that
        // index 0 of dsottogruppo means none.
        cls_gruppo_sottogruppo_marche cc = new cls_gruppo_sottogruppo_marche("localhost:" + master, ((DataTable)Session["negozi_totali"]), ((DataTable)Session["negozi_totali"]));
        DataTable dtSottogruppi = cc.sottoGruppi(dcategoria.SelectedItem.Value);
        DataRow Riga = dtSottogruppi.NewRow();
        dtSottogruppi.Rows.InsertAt(Riga, 0);
        dsottogruppo.DataSource = dtSottogruppi;
        dsottogruppo.DataBind();
    }
}
}
