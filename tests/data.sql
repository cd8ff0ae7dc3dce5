-- The tests' own data: it replaces the master database, the stores' databases and the WS_INGLOT stand-in's.
DROP DATABASE IF EXISTS npuntocassa;
DROP DATABASE IF EXISTS ws_inglot;
DROP DATABASE IF EXISTS pdv_roma;
DROP DATABASE IF EXISTS pdv_milano;
DROP DATABASE IF EXISTS pdv_napoli;
SOURCE db/npuntocassa.sql;
SOURCE stubs/ws_inglot.sql;
INSERT INTO daticentri (id, nomecentro, ragsoc, nomedb) VALUES
  (1, 'Roma', 'Negozi Srl', 'pdv_roma'), (2, 'Milano', 'Negozi Srl', 'pdv_milano'), (3, 'Napoli', 'Altri Srl', 'pdv_napoli');
-- operatore 1: Roma e Milano; operatore 2: solo Roma
INSERT INTO operatori_centri VALUES (1, 1), (1, 2), (2, 1);
INSERT INTO gruppi VALUES (1, 'Telefoni'), (2, 'Accessori');
INSERT INTO sottogruppi VALUES (1, 1, 'Smartphone'), (2, 1, 'Cellulari'), (3, 2, 'Cover');
INSERT INTO articoli (codice, descrizione, gruppo, sottogruppo, visibile) VALUES
  ('TEL001', 'Telefono Alfa', 'Telefoni', 'Smartphone', 1),
  ('TEL002', 'Telefono Beta', 'Telefoni', 'Cellulari', 1),
  ('COV001', 'Cover Alfa', 'Accessori', 'Cover', 1),
  ('TEL009', 'Telefono Nascosto', 'Telefoni', 'Smartphone', 0);
CREATE DATABASE pdv_roma;
USE pdv_roma;
SOURCE db/negozio.sql;
INSERT INTO magazzino VALUES ('TEL001', 3, 199.90, 120.00), ('TEL002', 0, 99.00, 60.00), ('COV001', 5, 15.00, 4.50), ('TEL009', 9, 1, 1);
CREATE DATABASE pdv_milano;
USE pdv_milano;
SOURCE db/negozio.sql;
INSERT INTO magazzino VALUES ('TEL001', 2, 189.90, 118.00), ('COV001', 0, 14.00, 4.00);
CREATE DATABASE pdv_napoli;
USE pdv_napoli;
SOURCE db/negozio.sql;
INSERT INTO magazzino VALUES ('TEL001', 7, 179.90, 115.00);
INSERT INTO ws_inglot.richieste (id, richiedente, descrizione) VALUES
  (1, 'Mario', 'Token cassa 1'), (2, 'Luigi', 'Token cassa 2'), (3, 'Anna', 'Token cassa 3');
INSERT INTO npuntocassa.dashboard (id, nome, tipo, prioritaria, documento) VALUES
  (1, 'Vendite', 'web', 0, '<Dashboard><Title Text="Vendite" /><Parameters><Parameter Name="dal" /><Parameter Name="al" /><Parameter Name="iddip" /></Parameters></Dashboard>'),
  (2, 'Incassi', 'web', 1, '<Dashboard><Title Text="Incassi" /><Parameters><Parameter Name="dal" /><Parameter Name="al" /></Parameters></Dashboard>'),
  (3, 'App uno', 'app', 0, '<Dashboard><Title Text="App uno" /><Parameters><Parameter Name="dal" /><Parameter Name="al" /></Parameters></Dashboard>'),
  (4, 'App due', 'app', 0, '<Dashboard><Title Text="App due" /><Parameters><Parameter Name="dal" /><Parameter Name="al" /></Parameters></Dashboard>');
