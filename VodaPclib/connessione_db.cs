using System.Configuration;
using System.Data;
using MySqlConnector;

namespace VodaPclib
{
    // Base delle classi che leggono dal database master o da quello di un negozio.
    public abstract class connessione_db
    {
        public const string master = "npuntocassa";
        protected string server;

        protected connessione_db(string server)
        {
            this.server = server;
        }

        // server: "host" o "host:porta"; i valori arrivano alla query come @p0, @p1, ...
        protected DataTable query(string database, string sql, params object[] valori)
        {
            string[] parti = server.Split(':');
            string stringa = "Server=" + parti[0] + ";Port=" + (parti.Length > 1 ? parti[1] : "3306") + ";Database=" + database +
                ";Uid=" + ConfigurationManager.AppSettings["db_user"] + ";Pwd=" + ConfigurationManager.AppSettings["db_password"];
            using (MySqlDataAdapter da = new MySqlDataAdapter(sql, stringa))
            {
                for (int i = 0; i < valori.Length; i++)
                    da.SelectCommand.Parameters.AddWithValue("@p" + i, valori[i]);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }
    }
}
