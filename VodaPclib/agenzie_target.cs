/*
 * Only passes the server to the connessione_db base and declares no queries.
 */
using System.Data;

namespace VodaPclib
{
    public class agenzie_target : connessione_db
    {
        public agenzie_target(string server, DataTable negozi_abilitati, DataTable negozi_totali)
            : base(server)
        {
        }
    }
}
