/*
 * Reads one store's stock from that store's own database, joining each magazzino row to its
 * article in the master articoli table for the description and the filter columns.
 */
using System.Data;

namespace VodaPclib
{
    public class magazzino : connessione_db
    {
        public magazzino(string server, DataTable negozi_abilitati, DataTable negozi_totali, daticentri negozio)
            : base(server)
        {
        }

        // La giacenza (dispo, prezzo, costo_ultimo) degli articoli nel database del negozio; un filtro vuoto non filtra.
        public DataTable dammi_magazzino_articolo(string nomedb, string codice, string marca, string gruppo,
            string sottogruppo, string jit, bool solo_disponibili, string descrizione)
        {
            // solo_disponibili is bound as a boolean: false makes NOT @p5 true and keeps every
            // row, while true keeps only rows with dispo above zero. Each text filter is skipped
            // when empty.
            return query(nomedb, "SELECT m.*, a.descrizione FROM magazzino m JOIN " + master + ".articoli a ON a.codice = m.codice " +
                "WHERE (@p0 = '' OR m.codice = @p0) AND (@p1 = '' OR a.marca = @p1) AND (@p2 = '' OR a.gruppo = @p2) " +
                "AND (@p3 = '' OR a.sottogruppo = @p3) AND (@p4 = '' OR a.jit = @p4) AND (NOT @p5 OR m.dispo > 0) " +
                "AND (@p6 = '' OR a.descrizione LIKE CONCAT('%', @p6, '%')) ORDER BY m.codice",
                codice, marca, gruppo, sottogruppo, jit, solo_disponibili, descrizione);
        }
    }
}
