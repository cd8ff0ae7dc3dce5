-- Database master: negozi, operatori, articoli e dashboard.
CREATE DATABASE IF NOT EXISTS npuntocassa;
USE npuntocassa;
-- Un negozio (pdv); nomedb e' il database con la sua giacenza (vedi negozio.sql).
CREATE TABLE IF NOT EXISTS daticentri (
  id INT AUTO_INCREMENT PRIMARY KEY,
  nomecentro VARCHAR(100) NOT NULL,
  ragsoc VARCHAR(100) NOT NULL DEFAULT '',
  nomedb VARCHAR(64) NOT NULL
);
-- I negozi abilitati per ogni operatore.
CREATE TABLE IF NOT EXISTS operatori_centri (
  idoperatore INT NOT NULL,
  idcentro INT NOT NULL,
  PRIMARY KEY (idoperatore, idcentro)
);
CREATE TABLE IF NOT EXISTS gruppi (
  id INT AUTO_INCREMENT PRIMARY KEY,
  descrizione VARCHAR(100) NOT NULL
);
CREATE TABLE IF NOT EXISTS sottogruppi (
  id INT AUTO_INCREMENT PRIMARY KEY,
  idgruppo INT NOT NULL,
  descrizione VARCHAR(100) NOT NULL
);
-- gruppo e sottogruppo sono le descrizioni di gruppi e sottogruppi.
CREATE TABLE IF NOT EXISTS articoli (
  codice VARCHAR(50) PRIMARY KEY,
  descrizione VARCHAR(200) NOT NULL,
  marca VARCHAR(100) NOT NULL DEFAULT '',
  gruppo VARCHAR(100) NOT NULL DEFAULT '',
  sottogruppo VARCHAR(100) NOT NULL DEFAULT '',
  visibile INT NOT NULL DEFAULT 1,
  artServizio INT NOT NULL DEFAULT 0,
  isTarget INT NOT NULL DEFAULT 0,
  jit VARCHAR(2) NOT NULL DEFAULT 'NO',
  blocca_cambio_prezzo_daListino VARCHAR(2) NOT NULL DEFAULT ''
);
-- tipo: 'web' o 'app'; documento: l'XML della dashboard, con i parametri dal, al, iddip, idcentro.
CREATE TABLE IF NOT EXISTS dashboard (
  id INT AUTO_INCREMENT PRIMARY KEY,
  nome VARCHAR(100) NOT NULL,
  tipo VARCHAR(3) NOT NULL,
  prioritaria INT NOT NULL DEFAULT 0,
  abilitata INT NOT NULL DEFAULT 1,
  documento TEXT NOT NULL
);
