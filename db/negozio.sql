-- Database di un negozio (daticentri.nomedb): la sua giacenza per articolo.
CREATE TABLE IF NOT EXISTS magazzino (
  codice VARCHAR(50) PRIMARY KEY,
  dispo INT NOT NULL DEFAULT 0,
  prezzo DECIMAL(10,2) NOT NULL DEFAULT 0,
  costo_ultimo DECIMAL(10,2) NOT NULL DEFAULT 0
);
