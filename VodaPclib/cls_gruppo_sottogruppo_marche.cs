/*
 * Reads groups and subgroups from the master database, each as id and descrizione sorted by
 * descrizione; sottoGruppi narrows to one idgruppo unless it is empty.
 */
using System.Data;

namespace VodaPclib
{
    public class cls_gruppo_sottogruppo_marche : connessione_db
    {
        public cls_gruppo_sottogruppo_marche(string server, DataTable negozi_abilitati, DataTable negozi_totali)
            : base(server)
        {
        }

        public DataTable gruppi()
        {
            return query(master, "SELECT id, descrizione FROM gruppi ORDER BY descrizione");
        }

        // idgruppo vuoto: tutti i sottogruppi
        public DataTable sottoGruppi(string idgruppo)
        {
            return query(master, "SELECT id, descrizione FROM sottogruppi WHERE @p0 = '' OR idgruppo = @p0 ORDER BY descrizione", idgruppo);
        }
    }
}
