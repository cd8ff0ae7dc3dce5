// Stand-in for the WS_INGLOT web service, which can't be had here: Contatti keeps the token requests
// in a MariaDB table of its own (ws_inglot.sql) and records each decision with its operator.
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace WS_INGLOT
{
    public class Contatti
    {
        // stato: 0 in attesa, 1 accettata, 2 rifiutata; richiedente vuoto: tutti
        public DataTable dammi_richieste(string richiedente, int stato)
        {
            MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM richieste WHERE stato = @stato " +
                "AND (@richiedente = '' OR richiedente = @richiedente) ORDER BY id", connessione());
            da.SelectCommand.Parameters.AddWithValue("@stato", stato);
            da.SelectCommand.Parameters.AddWithValue("@richiedente", richiedente);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        public void autorizza_richiesta(int id, string operatore)
        {
            esito(id, operatore, 1);
        }

        public void declina_richiesta(int id, string operatore)
        {
            esito(id, operatore, 2);
        }

        private void esito(int id, string operatore, int stato)
        {
            using (MySqlConnection conn = new MySqlConnection(connessione()))
            {
                MySqlCommand cmd = new MySqlCommand("UPDATE richieste SET stato = @stato, operatore = @operatore, data_esito = NOW() WHERE id = @id", conn);
                cmd.Parameters.AddWithValue("@stato", stato);
                cmd.Parameters.AddWithValue("@operatore", operatore);
                cmd.Parameters.AddWithValue("@id", id);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static string connessione()
        {
            return "Server=localhost;Database=ws_inglot;Uid=" + ConfigurationManager.AppSettings["db_user"] +
                ";Pwd=" + ConfigurationManager.AppSettings["db_password"];
        }
    }
}
