/*
 * Searches the articoli table of the master database. The public fields hold one article's
 * attributes and act as the filters of getElencoArticoli_for_giacenze, while getElencoArticoli
 * filters by its arguments alone. Both bind each value in order as @p0, @p1 and so on.
 */
using System.Data;

namespace VodaPclib
{
    public class articolo : connessione_db
    {
        public string codice;
        public string descrizione;
        public string gruppo;
        public string sottogruppo;
        public int visibile;
        public int artServizio;
        public int isTarget;
        public string jit;
        public string blocca_cambio_prezzo_daListino;

        public articolo(string server, DataTable negozi_abilitati, DataTable negozi_totali)
            : base(server)
        {
        }

        // Un filtro vuoto non filtra; la descrizione basta che la contenga.
        public DataTable getElencoArticoli(string codice, string descrizione, string marca)
        {
            return query(master, "SELECT * FROM articoli WHERE (@p0 = '' OR codice = @p0) " +
                "AND (@p1 = '' OR descrizione LIKE CONCAT('%', @p1, '%')) AND (@p2 = '' OR marca = @p2) ORDER BY codice",
                codice, descrizione, marca);
        }

        // Gli articoli che rispondono ai campi di questo articolo; con un negozio, solo quelli a suo magazzino.
        public DataTable getElencoArticoli_for_giacenze(string marca, daticentri negozio)
        {
            // Text filters are skipped when empty, but visibile, artServizio and isTarget are
            // always compared exactly, so their int values (0 on a new instance) always narrow the
            // result.
            string sql = "SELECT * FROM articoli WHERE (@p0 = '' OR codice = @p0) " +
                "AND (@p1 = '' OR descrizione LIKE CONCAT('%', @p1, '%')) AND (@p2 = '' OR marca = @p2) " +
                "AND (@p3 = '' OR gruppo = @p3) AND (@p4 = '' OR sottogruppo = @p4) " +
                "AND visibile = @p5 AND artServizio = @p6 AND isTarget = @p7 " +
                "AND (@p8 = '' OR jit = @p8) AND (@p9 = '' OR blocca_cambio_prezzo_daListino = @p9)";
            if (negozio != null)
                sql += " AND codice IN (SELECT codice FROM `" + negozio.nomedb.Replace("`", "``") + "`.magazzino)";
            return query(master, sql + " ORDER BY codice", codice, descrizione, marca, gruppo, sottogruppo,
                visibile, artServizio, isTarget, jit, blocca_cambio_prezzo_daListino);
        }
    }
}
