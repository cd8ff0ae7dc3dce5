/*
 * Lists the store rows of daticentri in the master database ordered by nomecentro, optionally
 * narrowed to one ragsoc bound as @p0.
 */
using System.Data;

namespace VodaPclib
{
    public class DB_Utility : connessione_db
    {
        public DB_Utility(string server, DataTable negozi) : base(server)
        {
        }

        // ragsoc vuota: tutti i negozi
        public DataTable dammi_elenco_negozi_ByRagsoc(string ragsoc, DataTable negozi)
        {
            return query(master, "SELECT * FROM daticentri WHERE @p0 = '' OR ragsoc = @p0 ORDER BY nomecentro", ragsoc);
        }
    }
}
