/*
 * Reads the store dashboards from the dashboard table of the database given to the constructor,
 * through the inherited query helper with values bound as @p0. The two public lists share one
 * query split by tipo "web" or "app", ordered by id. dammi_documento_xml loads one stored document
 * by id and fills its date, iddip and idcentro parameters before returning it.
 */
using System;
using System.Data;
using System.Xml.Linq;
using VodaPclib;

namespace Dashboard_dll
{
    // Le dashboard dei negozi, nella tabella dashboard del database dato.
    public class Dashboard : connessione_db
    {
        private string database;

        public Dashboard(string server, string database, string iddip, DataTable negozi) : base(server)
        {
            this.database = database;
        }

        public DataTable dammi_dashboard_pdv_web()
        {
            return dammi_dashboard("web");
        }

        public DataTable dammi_dashboard_pdv_app()
        {
            return dammi_dashboard("app");
        }

        private DataTable dammi_dashboard(string tipo)
        {
            return query(database, "SELECT id, nome, prioritaria, abilitata FROM dashboard WHERE tipo = @p0 ORDER BY id", tipo);
        }

        // Il documento della dashboard con i parametri dal, al, iddip e idcentro impostati; null se non c'e'.
        public XDocument dammi_documento_xml(string entry_point, string dal, string al, string iddip, string idcentro)
        {
            DataTable dt = query(database, "SELECT documento FROM dashboard WHERE id = @p0", entry_point);
            if (dt.Rows.Count == 0)
                return null;
            XDocument documento = XDocument.Parse(dt.Rows[0]["documento"].ToString());
            string[] nomi = { "dal", "al", "iddip", "idcentro" };
            string[] valori = { dal, al, iddip, idcentro };
            foreach (XElement parametro in documento.Descendants("Parameter"))
            {
                // Only Parameter elements whose Name is one of the four names get a Value; any
                // others keep theirs. For example Name="iddip" gives index 2 and takes the iddip
                // argument, and a null argument writes an empty Value. An element with no Name
                // casts to null, which is not in nomi, so it is skipped.
                int i = Array.IndexOf(nomi, (string)parametro.Attribute("Name"));
                if (i >= 0)
                    parametro.SetAttributeValue("Value", valori[i] ?? "");
            }
            return documento;
        }
    }
}
