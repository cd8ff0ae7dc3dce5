/*
 * Shows one article's code and description, plus a row per enabled shop with its quantity, price
 * and last cost. The rows are built from the session tables negozi_abilitati and negozi_totali,
 * which must already be filled.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using VodaPclib;

namespace Dipendenti_viewer_asp
{
    public partial class visualizza_disponibilita_centri : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                var codice = Request.QueryString["codice"];
                var descrizione = Request.QueryString["descrizione"];
                // Both values are HTML-encoded because the literal writes its text into the page
                // as markup.
                larticolo.Text = "CODICE ARTICOLO: " + HttpUtility.HtmlEncode(codice) + "<br />DESCRIZIONE ARTICOLO: " + HttpUtility.HtmlEncode(descrizione);
                DataTable dt_tutti = dammi_disponibilita_prodotto_pdv_tutti(codice);
                dgDettagli.DataSource = dt_tutti;
                dgDettagli.DataBind();
            }

        }

        protected DataTable dammi_disponibilita_prodotto_pdv_tutti(string codice)
        {
            // Takes the four-character slice before the final character of the root path as the
            // port, defaulting to 3306 when it lacks "33".
            string master = Server.MapPath("/").Substring(Server.MapPath("/").Length - 5, 4);

            if (!master.Contains("33"))
            {
                master = "3306";
            }
            DataTable dt_prod = new DataTable();
            dt_prod.Columns.Add("PDV");
            dt_prod.Columns.Add("QTA");
            dt_prod.Columns.Add("PREZZO");
            dt_prod.Columns.Add("COSTO");
            // Assumes a DataTable is already in session; when it is missing, the loop throws.
            DataTable dt_magazzino = (DataTable)Session["negozi_abilitati"];
            foreach (DataRow r in dt_magazzino.Rows)
            {
                string nome_magazzino = r["nomecentro"] + "";
                DataRow newRow = dt_prod.NewRow();
                // Each shop's store object is loaded by its "nomecentro" name, so the stock query
                // below goes to that shop's database.
                daticentri dt_mag = new daticentri((DataTable)Session["negozi_totali"]);
                dt_mag.caricaMagazzinoBynome(nome_magazzino);
                magazzino mag = new magazzino("localhost:" + master, (DataTable)Session["negozi_totali"],
                    (DataTable)Session["negozi_totali"], dt_mag);
                DataTable dt_temp = mag.dammi_magazzino_articolo(dt_mag.nomedb, codice, "", "", "", "", false, "");
                int qta = 0;
                decimal prezzo = 0;
                decimal costo = 0;
                // A shop with no row for the article still appears, with 0 quantity, price and
                // cost.
                if (dt_temp.Rows.Count > 0)
                {
                    qta = Convert.ToInt32(dt_temp.Rows[0]["dispo"] + "");
                    prezzo = Convert.ToDecimal(dt_temp.Rows[0]["prezzo"] + "");
                    costo = Convert.ToDecimal(dt_temp.Rows[0]["costo_ultimo"] + "");

                }
                newRow["PDV"] = dt_mag.magazzino;
                newRow["QTA"] = qta;
                // N2 adds group separators and two decimals in the current culture, so 1234.5
                // gives "1,234.50€" under en-US.
                newRow["PREZZO"] = prezzo.ToString("N2")+"€";
                newRow["COSTO"] = costo.ToString("N2") + "€";
                dt_prod.Rows.Add(newRow);

            }
            return dt_prod;
        }
    }
}
