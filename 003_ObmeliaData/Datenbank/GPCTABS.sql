-- Schlüsseltabellen GPCTABS.mdb (SQLite, nur gelesen): Schulen, Schulformschlüssel, allgemeiner Ferienkalender.
-- Erzeugen: sqlite3 003_ObmeliaData/Datenbank/GPCTABS.mdb < 003_ObmeliaData/Datenbank/GPCTABS.sql
-- Alle Schulen und Anschriften sind erfunden.

PRAGMA encoding = 'UTF-8';

BEGIN TRANSACTION;

CREATE TABLE Schulen (
    Schulnummer LONG PRIMARY KEY,
    SchulName1 TEXT,
    SchulName2 TEXT,
    SchulName3 TEXT,
    Straße TEXT,
    PLZ TEXT,
    Ort TEXT,
    SCF021 TEXT,
    SCF008 TEXT,
    SCK005 TEXT,
    SCK007SF TEXT,
    SCK0062 LONG,
    SCK0063 LONG
);

CREATE TABLE Schulformschluessel (
    ID LONG PRIMARY KEY,
    SCHLUESSEL TEXT,
    SCHULFORM TEXT
);

CREATE TABLE FerienZeitRaeume (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Beginn DATETIME,
    Ende DATETIME,
    FreizeitArt LONG,
    Beschreibung TEXT
);

-- Die Schule der Vorlage (Einstellungen.SchulNummer 188888); Aufsicht 600000 + SCK0062 * 100 = 600500
INSERT INTO Schulen VALUES (188888, 'Städtisches Gymnasium', 'am Musterpark', '', 'Musterstraße 1', '12345', 'Musterstadt', 'Gymnasium', 'Gym. Musterpark', '20', '01', 5, 0);
-- Eine Schule mit SCK007SF '02'; Aufsicht 600000 + SCK0063 = 600007
INSERT INTO Schulen VALUES (177777, 'Städtische Grundschule', 'Am Bach', '', 'Bachweg 7', '12346', 'Musterdorf', 'Grundschule', 'GS Am Bach', '02', '02', 5, 7);
INSERT INTO Schulen VALUES (600500, 'Bezirksregierung Musterstadt', 'Dezernat 47', '', 'Regierungsplatz 3', '12340', 'Musterstadt', 'Schulaufsicht', 'BezReg Musterstadt', '90', '01', 5, 0);
INSERT INTO Schulen VALUES (600007, 'Schulamt für den Musterkreis', 'Untere Schulaufsicht', '', 'Kreishausstraße 2', '12350', 'Musterkreisstadt', 'Schulaufsicht', 'Schulamt Musterkreis', '91', '01', 5, 0);
-- Ein Zentrum für schulpraktische Lehrerausbildung (SCK005 '50')
INSERT INTO Schulen VALUES (150050, 'Zentrum für schulpraktische', 'Lehrerausbildung Musterstadt', '', 'Seminarweg 5', '12341', 'Musterstadt', 'ZfsL', 'ZfsL Musterstadt', '50', '01', 5, 0);

INSERT INTO Schulformschluessel (ID, SCHLUESSEL, SCHULFORM) VALUES (1, '02', 'Grundschule');
INSERT INTO Schulformschluessel (ID, SCHLUESSEL, SCHULFORM) VALUES (2, '20', 'Gymnasium');
INSERT INTO Schulformschluessel (ID, SCHLUESSEL, SCHULFORM) VALUES (3, '50', 'Zentrum für schulpraktische Lehrerausbildung');
INSERT INTO Schulformschluessel (ID, SCHLUESSEL, SCHULFORM) VALUES (4, '90', 'Bezirksregierung');
INSERT INTO Schulformschluessel (ID, SCHLUESSEL, SCHULFORM) VALUES (5, '91', 'Schulamt');

-- Allgemeiner Ferienkalender 2026 und 2027 (FreizeitArt 1 Ferien, 2 Feiertag)
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-01-01 00:00:00', '2026-01-06 00:00:00', 1, 'Weihnachtsferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-03-30 00:00:00', '2026-04-11 00:00:00', 1, 'Osterferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-04-03 00:00:00', '2026-04-03 00:00:00', 2, 'Karfreitag');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-04-06 00:00:00', '2026-04-06 00:00:00', 2, 'Ostermontag');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-05-01 00:00:00', '2026-05-01 00:00:00', 2, 'Tag der Arbeit');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-05-14 00:00:00', '2026-05-14 00:00:00', 2, 'Christi Himmelfahrt');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-05-25 00:00:00', '2026-05-25 00:00:00', 2, 'Pfingstmontag');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-06-04 00:00:00', '2026-06-04 00:00:00', 2, 'Fronleichnam');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-07-20 00:00:00', '2026-09-01 00:00:00', 1, 'Sommerferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-10-03 00:00:00', '2026-10-03 00:00:00', 2, 'Tag der Deutschen Einheit');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-10-17 00:00:00', '2026-10-31 00:00:00', 1, 'Herbstferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-11-01 00:00:00', '2026-11-01 00:00:00', 2, 'Allerheiligen');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2026-12-23 00:00:00', '2027-01-06 00:00:00', 1, 'Weihnachtsferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-03-22 00:00:00', '2027-04-03 00:00:00', 1, 'Osterferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-03-26 00:00:00', '2027-03-26 00:00:00', 2, 'Karfreitag');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-03-29 00:00:00', '2027-03-29 00:00:00', 2, 'Ostermontag');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-05-01 00:00:00', '2027-05-01 00:00:00', 2, 'Tag der Arbeit');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-05-06 00:00:00', '2027-05-06 00:00:00', 2, 'Christi Himmelfahrt');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-05-17 00:00:00', '2027-05-17 00:00:00', 2, 'Pfingstmontag');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-05-27 00:00:00', '2027-05-27 00:00:00', 2, 'Fronleichnam');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-07-19 00:00:00', '2027-08-31 00:00:00', 1, 'Sommerferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-10-03 00:00:00', '2027-10-03 00:00:00', 2, 'Tag der Deutschen Einheit');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-10-11 00:00:00', '2027-10-23 00:00:00', 1, 'Herbstferien');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-11-01 00:00:00', '2027-11-01 00:00:00', 2, 'Allerheiligen');
INSERT INTO FerienZeitRaeume (Beginn, Ende, FreizeitArt, Beschreibung) VALUES ('2027-12-24 00:00:00', '2028-01-08 00:00:00', 1, 'Weihnachtsferien');

COMMIT;
