/*
 * Holds a store picked from the given DataTable by caricaMagazzinoBynome, which sets nomedb from
 * the row whose nomecentro matches.
 */
using System.Data;

namespace VodaPclib
{
    // Un negozio scelto tra quelli dati.
    public class daticentri
    {
        public string nomedb;
        public string magazzino;
        private DataTable negozi;

        public daticentri(DataTable negozi)
        {
            this.negozi = negozi;
        }

        public void caricaMagazzinoBynome(string nomecentro)
        {
            foreach (DataRow r in negozi.Rows)
            {
                // If no row matches, both fields keep their previous values; with duplicate names
                // the last matching row wins.
                if (r["nomecentro"].ToString() == nomecentro)
                {
                    nomedb = r["nomedb"].ToString();
                    magazzino = nomecentro;
                }
            }
        }
    }
}
