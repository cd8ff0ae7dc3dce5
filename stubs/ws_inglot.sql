-- Stand-in del servizio WS_INGLOT: le richieste di token, in un database suo.
-- stato: 0 in attesa, 1 accettata, 2 rifiutata; operatore: chi ha deciso.
CREATE DATABASE IF NOT EXISTS ws_inglot;
CREATE TABLE IF NOT EXISTS ws_inglot.richieste (
  id INT AUTO_INCREMENT PRIMARY KEY,
  richiedente VARCHAR(100) NOT NULL DEFAULT '',
  descrizione VARCHAR(200) NOT NULL,
  stato INT NOT NULL DEFAULT 0,
  operatore VARCHAR(100),
  data_esito DATETIME
);
