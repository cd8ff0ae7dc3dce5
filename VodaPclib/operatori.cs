using System.Data;

namespace VodaPclib
{
    public class operatori : connessione_db
    {
        public operatori(string server, DataTable negozi_abilitati, DataTable negozi_totali)
            : base(server)
        {
        }

        // I negozi abilitati per l'operatore (tutti con tutti = true); in confronto le sue righe di operatori_centri.
        public DataTable carica_tabella_daticentri_abilitati(string idoperatore, bool tutti, ref DataTable confronto)
        {
            confronto = query(master, "SELECT * FROM operatori_centri WHERE idoperatore = @p0", idoperatore);
            return query(master, "SELECT * FROM daticentri WHERE @p1 OR id IN " +
                "(SELECT idcentro FROM operatori_centri WHERE idoperatore = @p0) ORDER BY nomecentro", idoperatore, tutti);
        }
    }
}
