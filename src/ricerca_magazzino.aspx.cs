/*
 * Shows the stock search requested through the query string. With a store name in pdv,
 * carica_prodotti_pdv lists each matching article with quantity, price and last cost in that
 * store. With pdv empty, carica_prodotti_pdv_tutti builds one row per article and one quantity
 * column per enabled store. unisci_quantita_dispo_centri then sums those columns into qta, and
 * filtra_solo_disponibili can keep only positive totals. The expand button shows the per-store
 * table in a GridView, and the hide button restores the summary; store lists come from Session.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VodaPclib;
using WS_INGLOT;
using Dashboard_dll;

namespace Dipendenti_viewer_asp
{
public class ricerca_magazzino : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Same suffix rule as the search page: the four characters before the trailing one of the
        // root path, or 3306 when they lack 33.
        string master = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);

        if (!master.Contains("33"))
        {
            master = "3306";
        }
        if (!Page.IsPostBack)
        {
            // Every key read here must be present, as the search page's link provides. A missing
            // key leaves null, and the Equals calls below throw.
            string pdv = Request.QueryString["pdv"];
            string codice = Request.QueryString["codice"];
            string desc = Request.QueryString["desc"];
            string gruppo = Request.QueryString["gruppo"];
            string sottogruppo = Request.QueryString["sottogruppo"];
            string disponibili = Request.QueryString["disponibili"];
            bool solo_disponibili = false;
            //ricerca prodotti nel singolo pdv
            if (!pdv.Equals(""))
            {
                // Values are HTML-encoded because the Literal writes its Text into the page as
                // markup.
                lricerca.Text = lricerca.Text + "<b>Punto Vendita:</b> " + HttpUtility.HtmlEncode(pdv);
                tespandi.Enabled = false;
            }
            if (!codice.Equals(""))
            {
                lricerca.Text = lricerca.Text + " <b>Codice:</b> " + HttpUtility.HtmlEncode(codice);
            }
            if (!desc.Equals(""))
            {
                lricerca.Text = lricerca.Text + " <b>Descrizione:</b> " + HttpUtility.HtmlEncode(desc);
            }
            if (!gruppo.Equals(""))
            {
                lricerca.Text = lricerca.Text + " <b>Gruppo:</b> " + HttpUtility.HtmlEncode(gruppo);
            }
            if (!sottogruppo.Equals(""))
            {
                lricerca.Text = lricerca.Text + " <b>Sotto Gruppo:</b> " + HttpUtility.HtmlEncode(sottogruppo);
            }
            // Only the value 1 turns on the available-only filter; the search page sends 1 or 0.
            if (!disponibili.Equals("") && disponibili.Equals("1"))
            {
                lricerca.Text = lricerca.Text + " <b> Solo Disponibili </b>";
                solo_disponibili = true;
            }
            DataTable dtListe = new DataTable();
            if (!pdv.Equals(""))
            {
                dtListe = carica_prodotti_pdv(pdv, codice, desc, gruppo, sottogruppo, solo_disponibili);
            }
            //ricerca prodotti su tutti i pdv
            else
            {
                dtListe = carica_disponibilita_magazzini(codice, desc, gruppo, sottogruppo, solo_disponibili);
            }
            // With zero rows the alert shows. Otherwise the expand button is offered only for the
            // all-stores search, where per-store columns exist.
            if (dtListe.Rows.Count == 0)
            {
                palert.Visible = true;
                tespandi.Enabled = false;
            }
            else
            {
                palert.Visible = false;
                if (pdv.Equals("")){
                tespandi.Enabled = true;
                    tespandi.Visible = true;
                }
                else
                {
                    tespandi.Enabled = false;
                    tespandi.Visible = false;
                }
                rdettagli.DataSource = dtListe;
                rdettagli.DataBind();
                lricerca.Text = lricerca.Text + " <b>. Risultati ricerca: </b>" + dtListe.Rows.Count.ToString();
            }
        }

    }

    /// <summary>
    /// One articolo query with the search filters gives the article list. Then, for each article, a
    /// magazzino query for that code reads dispo, prezzo and costo_ultimo from its first row, using
    /// 0 for all three when there is none. Prices use N2 in the current culture plus a euro sign,
    /// e.g. 12.5 becomes 12.50€ under en-US. With solo_disponibili, only rows with qta above 0 are
    /// kept.
    /// </summary>
    protected DataTable carica_prodotti_pdv(string pdv, string codice, string desc, string gruppo, string sottogruppo, bool solo_disponibili)
    {
        string master = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);

        if (!master.Contains("33"))
        {
            master = "3306";
        }
        DataTable dgtemp = new DataTable();
        dgtemp.Columns.Add("codice");
        dgtemp.Columns.Add("descrizione");
        dgtemp.Columns.Add("prezzo");
        dgtemp.Columns.Add("costo");
        dgtemp.Columns.Add("qta");

        
        articolo articoli_new = new articolo("localhost:" + master, (DataTable)Session["negozi_totali"], (DataTable)Session["negozi_totali"]);
        
        articoli_new.codice = codice;
        articoli_new.descrizione = desc;
        articoli_new.gruppo = gruppo;
        articoli_new.sottogruppo = sottogruppo;
        articoli_new.visibile = 1;
        articoli_new.artServizio = 0;
        articoli_new.isTarget = 0;
        articoli_new.jit = "NO";
        articoli_new.blocca_cambio_prezzo_daListino = "";
        // negfilter is loaded by store name, and its nomedb is passed to each stock query.
        daticentri negfilter = new daticentri((DataTable)Session["negozi_totali"]);
        negfilter.caricaMagazzinoBynome(pdv);

        DataTable dtArt = articoli_new.getElencoArticoli_for_giacenze("",negfilter);

        foreach (DataRow riga in dtArt.Rows){
            string codiceArt = riga["codice"].ToString();
            string descrizioneArt = riga["descrizione"].ToString();
            
              magazzino m = new magazzino("localhost:" + master, (DataTable)Session["negozi_totali"], (DataTable)Session["negozi_totali"], negfilter);
            DataTable dtGiacenzaPdv = m.dammi_magazzino_articolo(negfilter.nomedb, riga["codice"].ToString(),"", gruppo,
                 sottogruppo,"", false, desc);
            DataRow newrow = dgtemp.NewRow();
            newrow["codice"] = codiceArt;
            newrow["descrizione"] = descrizioneArt;
            int qta = 0;
            decimal Prezzo = 0;
            decimal Costo_ultimo = 0;
            //GIACENZE
            if (dtGiacenzaPdv.Rows.Count > 0)
            {
                // dispo must convert to an integer, and prezzo and costo_ultimo to decimals in the
                // current culture, since each goes through ToString first.
                qta = Convert.ToInt32(dtGiacenzaPdv.Rows[0]["dispo"].ToString());
                Prezzo = Convert.ToDecimal(dtGiacenzaPdv.Rows[0]["prezzo"].ToString());
                Costo_ultimo = Convert.ToDecimal(dtGiacenzaPdv.Rows[0]["costo_ultimo"].ToString());
            }
            newrow["qta"] = qta;
            newrow["prezzo"] = Prezzo.ToString("N2") + "€";
            newrow["costo"] = Costo_ultimo.ToString("N2")+"€";
            if (solo_disponibili)
            {
                if (qta > 0)
                {
                    dgtemp.Rows.Add(newrow);
                }
            }
            else
            {
                dgtemp.Rows.Add(newrow);
            }
            
        }

        return dgtemp;
    }

    /// <summary>
    /// Chains the all-stores steps: per-store pivot, sum into qta, then the optional positive
    /// filter.
    /// </summary>
    protected DataTable carica_disponibilita_magazzini(string codice, string desc, string gruppo, string sottogruppo, bool solo_disponibili)
    {
        DataTable elencoArt_tot = carica_prodotti_pdv_tutti(codice, desc, gruppo, sottogruppo);
        DataTable elencoArt_somma =  unisci_quantita_dispo_centri(elencoArt_tot);
        //SE E' SPUNTATA IL FILTRO STAMPO SOLO I PRODOTTI DISPONIBILI (MAGGIORI DI 0)
        DataTable elencoArt_finale = new DataTable();
        if (solo_disponibili)
        {
            elencoArt_finale = filtra_solo_disponibili(elencoArt_somma);
        }
        else
        {
            elencoArt_finale = elencoArt_somma;
        }
        return elencoArt_finale;
    }

    protected DataTable filtra_solo_disponibili(DataTable dtMag)
    {
        DataTable filtrato = new DataTable();
        // CopyToDataTable throws on an empty sequence, so with no match an empty table without
        // columns is returned.
        DataRow[] rows = dtMag.Select("qta > 0");
        if (rows.Length > 0)
        {
            filtrato = rows.CopyToDataTable();
        }
        return filtrato;
    }

    /// <summary>
    /// Relies on the pivot's column order: column 0 is the code, column 1 the description, and
    /// every later column a store quantity. A row X, Cover, 2, 0, 3 becomes codice X, qta 5, while
    /// costo and prezzo stay empty. Each store cell must convert to an integer.
    /// </summary>
    protected DataTable unisci_quantita_dispo_centri(DataTable elencoArt_finale)
    {
        DataTable elencoArt = new DataTable();
        elencoArt.Columns.Add("codice");
        elencoArt.Columns.Add("descrizione");
        elencoArt.Columns.Add("costo");
        elencoArt.Columns.Add("prezzo");
        elencoArt.Columns.Add("qta");
        for (int i = 0; i < elencoArt_finale.Rows.Count; i++)
        {
            string codice = "";
            string descrizione = "";
            int qta = 0;

            for (int j = 0; j < elencoArt_finale.Columns.Count; j++)
            {
                if (j == 0)
                {
                    codice = elencoArt_finale.Rows[i][j].ToString();
                }
                else if (j == 1)
                {
                    descrizione = elencoArt_finale.Rows[i][j].ToString();
                }
                else
                {
                    qta = qta + Convert.ToInt32(elencoArt_finale.Rows[i][j].ToString());
                }
            }
            DataRow newrow_new = elencoArt.NewRow();
            newrow_new["codice"] = codice;
            newrow_new["descrizione"] = descrizione;
            newrow_new["qta"] = qta;
            elencoArt.Rows.Add(newrow_new);
        }
        return elencoArt;
    }
    /// <summary>
    /// Builds a pivot with columns Codice, Descrizione and one column named after each enabled
    /// store. The article list is read once with no store filter. Then each store's stock for the
    /// same filters is read once and matched by code. With no enabled stores no rows are produced,
    /// and two stores with the same name make Columns.Add throw.
    /// </summary>
    protected DataTable carica_prodotti_pdv_tutti(string codice, string desc, string gruppo , string sottogruppo)
    {
        string master = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);

        if (!master.Contains("33"))
        {
            master = "3306";
        }
        
        //CARICO NEGOZI ABILITATI
        DataTable elencoArt = new DataTable();
        elencoArt.Columns.Add("Codice");
        elencoArt.Columns.Add("Descrizione");
        DataTable servers = (DataTable)Session["negozi_abilitati"];
        foreach (DataRow row in servers.Rows)
        {
            string nomecentro = row["nomecentro"].ToString();
            elencoArt.Columns.Add(nomecentro);

        }
        daticentri negfilter = null;

        articolo articoli_new = new articolo("localhost:" + master, (DataTable)Session["negozi_totali"], (DataTable)Session["negozi_totali"]);
        
        articoli_new.gruppo = gruppo;
        articoli_new.codice = codice;
        articoli_new.descrizione = desc;
        articoli_new.sottogruppo = sottogruppo;
        articoli_new.visibile = 1;
        articoli_new.artServizio = 0;
        articoli_new.isTarget = 0;
        articoli_new.jit = "NO";
        articoli_new.blocca_cambio_prezzo_daListino = "";
        
        DataTable prodotti_tutti = articoli_new.getElencoArticoli_for_giacenze("",negfilter);
        for (int j = 0; j < servers.Rows.Count; j++)
        {
        // Column lookup by name ignores case when there is no exact match, so NomeCentro and
        // nomecentro reach the same column.
        string nomecentro = servers.Rows[j]["NomeCentro"].ToString();

            negfilter = new daticentri((DataTable)Session["negozi_totali"]);
            negfilter.caricaMagazzinoBynome(nomecentro); 
             
         magazzino obj_mag = new magazzino("localhost:" + master,
             (DataTable)Session["negozi_totali"],
         (DataTable)Session["negozi_totali"], negfilter);

            DataTable dtMag = obj_mag.dammi_magazzino_articolo(negfilter.nomedb, codice,"", gruppo,
                 sottogruppo,"", false, desc);

        for (int i = 0; i < prodotti_tutti.Rows.Count; i++)
        {
            string codiceArt = prodotti_tutti.Rows[i]["codice"].ToString();
            string descrizioneArt = prodotti_tutti.Rows[i]["descrizione"].ToString();
            // Only the first stock row with this code counts; no row records 0 for this store.
            DataRow[] mag = dtMag.Select("codice='" + codiceArt + "'");
               
            // The first store creates rows in article order, and later stores write into row i, so
            // both tables must keep the same order. Example with stores A and B and article X
            // stocked 2 in A only: row X, description, 2, 0.
            if (j == 0)
            {
                DataRow newrow = elencoArt.NewRow();
                newrow["Codice"] = codiceArt;
                newrow["Descrizione"] = descrizioneArt;
                int qta = 0;
                if (mag.Length > 0)
                {
                    DataRow riga = mag[0];
                    qta = Convert.ToInt32(riga["dispo"]);
                    newrow[nomecentro] = qta;
                }
                else
                {
                    newrow[nomecentro] = 0;
                }
                elencoArt.Rows.InsertAt(newrow, elencoArt.Rows.Count);
            }
            else
            {
                    int qta = 0;
                    if (mag.Length > 0)
                    {
                        DataRow riga = mag[0];
                        qta = Convert.ToInt32(riga["dispo"]);
                        elencoArt.Rows[i][nomecentro] = qta;
                    }
                    else
                    {
                        elencoArt.Rows[i][nomecentro] = 0;
                    }


                }
            }
        }
        return elencoArt;
    }
     
    protected void tcancella_Click(object sender, EventArgs e)
    {

        // Returns to the search page for the same operator.
        string idoperatore = Request.QueryString["idoperatore"];
        Response.Redirect("home.aspx?idoperatore=" + idoperatore);

    }
    protected void tespandi_Click(object sender, EventArgs e)
    {
        // This runs on a postback, so the filters are reread from the query string and the pivot
        // is rebuilt. Clone copies only the schema, so dtListe starts empty. With the filter on,
        // rows whose store columns (index 2 onward) sum above 0 are imported.
        div_tabella_dati.Visible = false;
        string codice = Request.QueryString["codice"];
        string desc = Request.QueryString["desc"];
        string gruppo = Request.QueryString["gruppo"];
        string sottogruppo = Request.QueryString["sottogruppo"];
        bool solo_disponibili = "1".Equals(Request.QueryString["disponibili"]);
        DataTable appoggio = carica_prodotti_pdv_tutti(codice,desc,gruppo,sottogruppo);
        DataTable dtListe = appoggio.Clone();
       
        if (solo_disponibili)
        {
            for (int j = 0; j < appoggio.Rows.Count; j++)
            {
                int somma = 0;
                for (int i = 0; i < appoggio.Columns.Count; i++)
                {
                    if (i > 1)
                    {
                        somma = somma + Convert.ToInt32(appoggio.Rows[j][i].ToString());
                    }
                }
                if (somma > 0)
                {
                    dtListe.ImportRow(appoggio.Rows[j]);
                }
            }
        }
        else
        {
            dtListe = appoggio;
        }
        dgDettagliOld.Visible = true;
        dgDettagliOld.DataSource = dtListe;
        dgDettagliOld.DataBind();
        tespandi.Enabled = false;
        tespandi.Visible = false;
        tnascondi.Visible = true;
        tnascondi.Enabled = true;
    }

    /// <summary>
    /// Centers every store quantity cell, that is, all cells after code and description.
    /// </summary>
    protected void dgDettagliOld_RowDataBound(object sender, GridViewRowEventArgs e){
       if(e.Row.RowType == DataControlRowType.DataRow)
        {

            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                if (i > 1)
                {
                    e.Row.Cells[i].HorizontalAlign = HorizontalAlign.Center;
                }
            }
        }
    }
    protected Literal lricerca;
    protected Button tnascondi;
    protected Button tespandi;
    protected HtmlGenericControl div_tabella_dati;
    protected Repeater rdettagli;
    protected GridView dgDettagliOld;
    protected HtmlGenericControl palert;
    protected Button tcancella;

    /// <summary>
    /// Reverses tespandi_Click without reloading data: the pivot grid hides and the summary shows
    /// again.
    /// </summary>
    protected void tnascondi_Click(object sender, EventArgs e)
    {
        dgDettagliOld.Visible = false;
        div_tabella_dati.Visible = true;
        tnascondi.Enabled = false;
        tnascondi.Visible = false;
        tespandi.Visible = true;
        tespandi.Enabled = true;
    }
}
}
