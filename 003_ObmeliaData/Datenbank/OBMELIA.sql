-- Schema und Stammdaten der Vorlage OBMELIA.mdb.Vorlage (SQLite, gelesen über den Jet-Ersatz in stubs/OleDb).
-- Erzeugen: sqlite3 003_ObmeliaData/Datenbank/OBMELIA.mdb.Vorlage < 003_ObmeliaData/Datenbank/OBMELIA.sql
-- Typnamen wie in Access: Zähler = INTEGER PRIMARY KEY AUTOINCREMENT, LONG, BYTE, TEXT, DATETIME,
-- YESNO, DOUBLE, CURRENCY. Datumswerte als Text 'yyyy-MM-dd HH:mm:ss', Ja/Nein als 1/0.
-- Stand: DBVersion 2.4 (alle Schritte von UpdateDb.CheckDb sind enthalten).

PRAGMA encoding = 'UTF-8';

BEGIN TRANSACTION;

-- Tabellen -----------------------------------------------------------------------------------

CREATE TABLE Lehrerstammdaten (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Schulnummer LONG,
    Lehrername TEXT,
    Kuerzel TEXT,
    Geburtsdatum DATETIME,
    Geschlecht_Id LONG,
    RV_Id LONG,
    Paktnr TEXT,
    PlausiFehler LONG,
    HatGesundMeldung YESNO NOT NULL DEFAULT 0,
    HatBEM YESNO NOT NULL DEFAULT 0,
    HatFortzahlung YESNO NOT NULL DEFAULT 0,
    NettoUnterichtstage LONG,
    Stichtagsalter BYTE,
    Personalnummer TEXT,
    Zfsl LONG
);

CREATE TABLE Lehrerkrankheitstage (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Schulnummer LONG,
    LehrerId LONG,
    AbwTage LONG,
    DatumBeginn DATETIME,
    DatumEnde DATETIME,
    AbwArt LONG,
    PlausiRelevanteKrankheitstage LONG,
    MassnahmenRelevanteKrankheitstage LONG,
    MassnahmenStatus LONG,
    PlausiStatus LONG,
    LfdNr LONG
);

CREATE TABLE Wochenarbeitstage (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Schulnummer LONG,
    LehrerId LONG,
    DatumBeginn DATETIME,
    DatumEnde DATETIME,
    Mo YESNO NOT NULL DEFAULT 0,
    Di YESNO NOT NULL DEFAULT 0,
    Mi YESNO NOT NULL DEFAULT 0,
    Do YESNO NOT NULL DEFAULT 0,
    Fr YESNO NOT NULL DEFAULT 0,
    Sa YESNO NOT NULL DEFAULT 0,
    PlausiStatus LONG
);

CREATE TABLE Benutzer (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Benutzerkennung TEXT COLLATE NOCASE,
    Nachname TEXT,
    Vorname TEXT,
    LetztesLogin DATETIME,
    Kennwort TEXT,
    AnzahlAnmeldungen LONG,
    MussAendernPWD YESNO NOT NULL DEFAULT 0,
    BenutzerAktiv YESNO NOT NULL DEFAULT 0
);

CREATE TABLE Einstellungen (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Kennwort TEXT,
    AnzahlAnmeldungen LONG,
    ErhebungszeitraumBegin DATETIME,
    ErhebungszeitraumEnde DATETIME,
    ErhebungsStichtag DATETIME,
    Debug YESNO NOT NULL DEFAULT 0,
    SchulNummer LONG,
    ScaleFactor DOUBLE,
    AutomatischeSicherung YESNO NOT NULL DEFAULT 0,
    StdMontag YESNO NOT NULL DEFAULT 0,
    StdDienstag YESNO NOT NULL DEFAULT 0,
    StdMittwoch YESNO NOT NULL DEFAULT 0,
    StdDonnerstag YESNO NOT NULL DEFAULT 0,
    StdFreitag YESNO NOT NULL DEFAULT 0,
    StdSamstag YESNO NOT NULL DEFAULT 0,
    BEMabTage LONG,
    DBVersion DOUBLE,
    Schulauflösung YESNO NOT NULL DEFAULT 0,
    Probeerhebung YESNO NOT NULL DEFAULT 0,
    StatistikNichtAktualisieren YESNO NOT NULL DEFAULT 0
);

CREATE TABLE Importe (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Importdatum DATETIME,
    Importtabelle LONG,
    Geprüft YESNO NOT NULL DEFAULT 0
);

CREATE TABLE FerienZeitRaeume (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Schulnummer LONG,
    Beginn DATETIME,
    Ende DATETIME,
    FreizeitArt LONG,
    ID_Tabs LONG,
    Beschreibung TEXT
);

CREATE TABLE Historie (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    [User] LONG,
    Datum DATETIME,
    AlterWert TEXT,
    NeuerWert TEXT,
    Aktion LONG
);

CREATE TABLE FreizeitArten (
    ID LONG PRIMARY KEY,
    Bezeichnung TEXT
);

CREATE TABLE Krankheitsgruende (
    ID LONG PRIMARY KEY,
    Sort LONG,
    Kennung TEXT,
    Klartext TEXT,
    Stat_Relevant YESNO NOT NULL DEFAULT 0,
    GM_Relevant LONG,
    BEM_Relevant YESNO NOT NULL DEFAULT 0,
    LFZ_Relevant YESNO NOT NULL DEFAULT 0,
    RV_Kennungen TEXT,
    Gueltig YESNO NOT NULL DEFAULT 0,
    Gueltig_ab DATETIME,
    Gueltig_bis DATETIME
);

CREATE TABLE RechtsVerhaeltnisse (
    ID LONG PRIMARY KEY,
    Sort LONG,
    Kennung TEXT,
    Klartext TEXT,
    Stat_Relevant YESNO NOT NULL DEFAULT 0,
    GM_Relevant YESNO NOT NULL DEFAULT 0,
    BEM_Relevant YESNO NOT NULL DEFAULT 0,
    LFZ_Relevant YESNO NOT NULL DEFAULT 0,
    Gueltig YESNO NOT NULL DEFAULT 0,
    Gueltig_ab DATETIME,
    Gueltig_bis DATETIME
);

CREATE TABLE Maßnahmenarten (
    ID LONG PRIMARY KEY,
    Bezeichnung TEXT
);

CREATE TABLE Maßnahmenübersicht (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Schulnummer LONG,
    Lehrer LONG,
    Erledigt YESNO NOT NULL DEFAULT 0,
    MaßnahmenArt LONG,
    GültigAb DATETIME
);

CREATE TABLE Maßnahmendetails (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    MaßnameId LONG,
    KrankheitstageId LONG
);

CREATE TABLE Statistik (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Schulnummer LONG,
    Gruppe LONG,
    Spalte LONG,
    AnzahlLehrer LONG,
    TagesSumme CURRENCY,
    NettoTage LONG,
    Quote DOUBLE
);

CREATE TABLE StatistikGruppen (
    ID LONG PRIMARY KEY,
    Bezeichnung TEXT
);

CREATE TABLE StatistikSpalten (
    ID LONG PRIMARY KEY,
    Bezeichnung TEXT,
    VonTage LONG,
    BisTage LONG
);

-- Abfragen (neueste Fassung aus UpdateDb.cs; Yes/No als 1/0, DateDiff/Now/Date liefert der Jet-Ersatz)

CREATE VIEW abfrGemeldetBEM AS SELECT Maßnahmendetails.KrankheitstageId
FROM Maßnahmendetails INNER JOIN Maßnahmenübersicht ON Maßnahmendetails.MaßnameId = Maßnahmenübersicht.Id
WHERE Maßnahmenübersicht.MaßnahmenArt = 2;

CREATE VIEW abfrGemeldetEFZ AS SELECT Maßnahmendetails.KrankheitstageId
FROM Maßnahmendetails INNER JOIN Maßnahmenübersicht ON Maßnahmendetails.MaßnameId = Maßnahmenübersicht.Id
WHERE Maßnahmenübersicht.MaßnahmenArt = 3;

CREATE VIEW abfrGemeldeteGM AS SELECT Maßnahmendetails.KrankheitstageId
FROM Maßnahmendetails INNER JOIN Maßnahmenübersicht ON Maßnahmendetails.MaßnameId = Maßnahmenübersicht.Id
WHERE Maßnahmenübersicht.MaßnahmenArt = 1;

-- 2.2
CREATE VIEW abfBEMrelevanteTage AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS BEBrelTage
FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN((Lehrerkrankheitstage LEFT JOIN abfrGemeldetBEM ON Lehrerkrankheitstage.Id = abfrGemeldetBEM.KrankheitstageId)
INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID) ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId)
ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE(((abfrGemeldetBEM.KrankheitstageId)Is Null) AND((RechtsVerhaeltnisse.BEM_Relevant) = 1)
AND((DateDiff('d',[Lehrerkrankheitstage].[DatumEnde], Now())) < 366) AND((Krankheitsgruende.BEM_Relevant) = 1)) GROUP BY Lehrerkrankheitstage.LehrerId;

-- 2.2
CREATE VIEW abfrEFZrelevanteTage AS SELECT Lehrerstammdaten.Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS EFZrelTage
FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN((Lehrerkrankheitstage LEFT JOIN abfrGemeldetEFZ ON Lehrerkrankheitstage.Id = abfrGemeldetEFZ.KrankheitstageId)
INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID) ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId)
ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE(((RechtsVerhaeltnisse.LFZ_Relevant) = 1) AND((abfrGemeldetEFZ.KrankheitstageId)Is Null)
AND((DateDiff('d',[Lehrerkrankheitstage].[DatumEnde], Now())) < 366) AND((Krankheitsgruende.LFZ_Relevant) = 1)) GROUP BY Lehrerstammdaten.Id;

-- 2.2
CREATE VIEW abfrGMrelevanteTage AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS GMrelTage,
Max(Lehrerkrankheitstage.DatumEnde) AS DatumEndeKrankheit
FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN (Lehrerkrankheitstage LEFT JOIN abfrGemeldeteGM ON Lehrerkrankheitstage.Id = abfrGemeldeteGM.KrankheitstageId)
ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE (((RechtsVerhaeltnisse.GM_Relevant)=1) AND
((DateDiff('d',[Lehrerkrankheitstage].[DatumEnde],Now()))<366))
GROUP BY Lehrerkrankheitstage.LehrerId, abfrGemeldeteGM.KrankheitstageId HAVING (((abfrGemeldeteGM.KrankheitstageId) Is Null));

-- 2.3
CREATE VIEW abfrGMrelevanteTageBisHeute AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS GMrelTage,
Max(Lehrerkrankheitstage.DatumEnde) AS DatumEndeKrankheit
FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN (Lehrerkrankheitstage LEFT JOIN abfrGemeldeteGM ON Lehrerkrankheitstage.Id = abfrGemeldeteGM.KrankheitstageId)
ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE (((RechtsVerhaeltnisse.GM_Relevant)=1) AND
((Lehrerkrankheitstage.DatumBeginn)<Date()) AND ((DateDiff('d',[Lehrerkrankheitstage].[DatumEnde],Now()))<366))
GROUP BY Lehrerkrankheitstage.LehrerId, abfrGemeldeteGM.KrankheitstageId HAVING (((abfrGemeldeteGM.KrankheitstageId) Is Null));

-- 2.0
CREATE VIEW abfrKrankheitstageStatistik AS SELECT Lehrerkrankheitstage.*
FROM Einstellungen, Lehrerkrankheitstage INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID
WHERE (((Lehrerkrankheitstage.DatumBeginn)>=[Einstellungen].[ErhebungszeitraumBegin] And
(Lehrerkrankheitstage.DatumBeginn)<=[Einstellungen].[ErhebungszeitraumEnde]) And ((Krankheitsgruende.Stat_Relevant)=1));

-- 1.7
CREATE VIEW abfrHatWochentageImZeitraum AS SELECT DISTINCT Wochenarbeitstage.LehrerId
FROM Wochenarbeitstage, Einstellungen
WHERE (((Wochenarbeitstage.DatumBeginn)<=[Einstellungen].[ErhebungszeitraumEnde])) AND (((Wochenarbeitstage.DatumEnde)>=[Einstellungen].[ErhebungszeitraumBegin]));

-- 1.3
CREATE VIEW abfrSummenbasis AS SELECT Lehrerstammdaten.Id AS LehrerId, Lehrerstammdaten.Schulnummer,
  Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, Lehrerstammdaten.Geburtsdatum,
  abfrKrankheitstageStatistik.LfdNr, Sum(abfrKrankheitstageStatistik.PlausiRelevanteKrankheitstage) AS KTage
FROM RechtsVerhaeltnisse INNER JOIN ((Lehrerstammdaten LEFT JOIN abfrKrankheitstageStatistik ON
  Lehrerstammdaten.Id = abfrKrankheitstageStatistik.LehrerId) INNER JOIN abfrHatWochentageImZeitraum ON
  Lehrerstammdaten.Id = abfrHatWochentageImZeitraum.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE
(((RechtsVerhaeltnisse.Stat_Relevant) = 1))
 GROUP BY Lehrerstammdaten.Id, Lehrerstammdaten.Schulnummer, Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, Lehrerstammdaten.Geburtsdatum, abfrKrankheitstageStatistik.LfdNr;

-- 2.4
CREATE VIEW abfrOffeneMaßnahmen AS SELECT Maßnahmenübersicht.Lehrer AS Id, Count(Maßnahmenübersicht.Id) AS AnzahlOM
FROM Maßnahmenübersicht WHERE (((Maßnahmenübersicht.Erledigt)=0)) GROUP BY Maßnahmenübersicht.Lehrer;

-- Stammdaten ---------------------------------------------------------------------------------

-- Schuljahr 2026/27; die Schulnummer steht in GPCTABS.mdb (Schulen).
INSERT INTO Einstellungen (Id, Kennwort, AnzahlAnmeldungen, ErhebungszeitraumBegin, ErhebungszeitraumEnde, ErhebungsStichtag,
    Debug, SchulNummer, ScaleFactor, AutomatischeSicherung, StdMontag, StdDienstag, StdMittwoch, StdDonnerstag, StdFreitag, StdSamstag,
    BEMabTage, DBVersion, Schulauflösung, Probeerhebung, StatistikNichtAktualisieren)
VALUES (1, '', 0, '2026-08-01 00:00:00', '2027-07-31 00:00:00', '2026-10-15 00:00:00',
    0, 188888, 1.0, 1, 1, 1, 1, 1, 1, 0,
    42, 2.4, 0, 0, 0);

-- Erstanmeldung: OBMELIA-Admin / Start#2026 (Kennwort = SHA-256 von Kennwort + Benutzerkennung, wie Sicherheit.GetHash)
INSERT INTO Benutzer (Id, Benutzerkennung, Nachname, Vorname, LetztesLogin, Kennwort, AnzahlAnmeldungen, MussAendernPWD, BenutzerAktiv)
VALUES (1, 'OBMELIA-Admin', 'Administrator', 'OBMELIA', '2026-01-01 00:00:00',
    'e479c3b199f72c28a7d8fc7d7f4e5081997327b50a57a2675e1d7d8f682ba356', 0, 1, 1);

INSERT INTO FreizeitArten (ID, Bezeichnung) VALUES (1, 'Ferien');
INSERT INTO FreizeitArten (ID, Bezeichnung) VALUES (2, 'Feiertag');
INSERT INTO FreizeitArten (ID, Bezeichnung) VALUES (3, 'Beweglicher Ferientag');

-- Rechtsverhältnisse: 1 = Lehramtsanwärter (ZfsL), < 5 Beamte, >= 5 Angestellte
INSERT INTO RechtsVerhaeltnisse (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (1, 1, 'LAA', 'Lehramtsanwärter/in (ZfsL)', 1, 1, 1, 0, 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO RechtsVerhaeltnisse (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (2, 2, 'BL', 'Beamte/r auf Lebenszeit', 1, 1, 1, 0, 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO RechtsVerhaeltnisse (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (3, 3, 'BP', 'Beamte/r auf Probe', 1, 1, 1, 0, 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO RechtsVerhaeltnisse (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (4, 4, 'BW', 'Beamte/r auf Widerruf', 1, 1, 1, 0, 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO RechtsVerhaeltnisse (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (5, 5, 'TU', 'Tarifbeschäftigte/r unbefristet', 1, 1, 1, 1, 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO RechtsVerhaeltnisse (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (6, 6, 'TB', 'Tarifbeschäftigte/r befristet', 1, 1, 1, 1, 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');

-- Krankheitsgründe: Stand nach Schritt 2.4 (IDs > 2 Sort + 10, "KmE" mit den Merkmalen von ID 2, ID 4 nicht BEM-relevant)
INSERT INTO Krankheitsgruende (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, RV_Kennungen, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (1, 1, 'K', 'Krankheit ohne ärztliche Bescheinigung', 1, 1, 1, 1, '#', 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO Krankheitsgruende (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, RV_Kennungen, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (2, 2, 'KA', 'Krankheit mit ärztlicher Bescheinigung', 1, 1, 1, 1, '#', 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO Krankheitsgruende (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, RV_Kennungen, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (3, 13, 'KU', 'Kur, Heilverfahren', 1, 1, 1, 1, '#', 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO Krankheitsgruende (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, RV_Kennungen, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (4, 14, 'DU', 'Dienstunfall', 1, 1, 0, 1, '#', 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO Krankheitsgruende (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, RV_Kennungen, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (5, 15, 'KK', 'Erkrankung des Kindes', 0, 0, 0, 0, 'TU,TB', 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');
INSERT INTO Krankheitsgruende (ID, Sort, Kennung, Klartext, Stat_Relevant, GM_Relevant, BEM_Relevant, LFZ_Relevant, RV_Kennungen, Gueltig, Gueltig_ab, Gueltig_bis)
VALUES (6, 3, 'KmE', 'Krankheit mit Hinweis auf eAU', 1, 1, 1, 1, '#', 1, '2000-01-01 00:00:00', '2099-12-31 00:00:00');

INSERT INTO Maßnahmenarten (ID, Bezeichnung) VALUES (1, 'Gesundmeldung');
INSERT INTO Maßnahmenarten (ID, Bezeichnung) VALUES (2, 'BEM');
INSERT INTO Maßnahmenarten (ID, Bezeichnung) VALUES (3, 'LFZ/EFZ');

INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (0, 'Insgesamt');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (1, 'Lehrerinnen');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (2, 'Lehrer');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (3, 'Beamte');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (4, 'Angestellte');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (5, 'unter 36 Jahre');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (6, '36 bis 45 Jahre');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (7, '46 bis 55 Jahre');
INSERT INTO StatistikGruppen (ID, Bezeichnung) VALUES (8, '56 Jahre und älter');

-- Spalte 0: Gesamt (ohne Bereich), 1: mindestens 1 Tag (wird getrennt gezählt, kein Tagesbereich), 2: bis 3 Tage, 3: bis 30 Tage, 4: über 30 Tage
INSERT INTO StatistikSpalten (ID, Bezeichnung, VonTage, BisTage) VALUES (0, 'Insgesamt', 0, 0);
INSERT INTO StatistikSpalten (ID, Bezeichnung, VonTage, BisTage) VALUES (1, 'mindestens 1 Tag', 0, 0);
INSERT INTO StatistikSpalten (ID, Bezeichnung, VonTage, BisTage) VALUES (2, 'bis 3 Tage', 1, 3);
INSERT INTO StatistikSpalten (ID, Bezeichnung, VonTage, BisTage) VALUES (3, '4 bis 30 Tage', 4, 30);
INSERT INTO StatistikSpalten (ID, Bezeichnung, VonTage, BisTage) VALUES (4, 'mehr als 30 Tage', 31, 999);

-- Ferienkalender der Schule: Stand nach dem Import aus GPCTABS.mdb in Schritt 2.4 (ID_Tabs -1)
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-01-01 00:00:00', '2026-01-06 00:00:00', 1, -1, 'Weihnachtsferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-03-30 00:00:00', '2026-04-11 00:00:00', 1, -1, 'Osterferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-04-03 00:00:00', '2026-04-03 00:00:00', 2, -1, 'Karfreitag');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-04-06 00:00:00', '2026-04-06 00:00:00', 2, -1, 'Ostermontag');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-05-01 00:00:00', '2026-05-01 00:00:00', 2, -1, 'Tag der Arbeit');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-05-14 00:00:00', '2026-05-14 00:00:00', 2, -1, 'Christi Himmelfahrt');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-05-25 00:00:00', '2026-05-25 00:00:00', 2, -1, 'Pfingstmontag');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-06-04 00:00:00', '2026-06-04 00:00:00', 2, -1, 'Fronleichnam');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-07-20 00:00:00', '2026-09-01 00:00:00', 1, -1, 'Sommerferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-10-03 00:00:00', '2026-10-03 00:00:00', 2, -1, 'Tag der Deutschen Einheit');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-10-17 00:00:00', '2026-10-31 00:00:00', 1, -1, 'Herbstferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-11-01 00:00:00', '2026-11-01 00:00:00', 2, -1, 'Allerheiligen');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2026-12-23 00:00:00', '2027-01-06 00:00:00', 1, -1, 'Weihnachtsferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-03-22 00:00:00', '2027-04-03 00:00:00', 1, -1, 'Osterferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-03-26 00:00:00', '2027-03-26 00:00:00', 2, -1, 'Karfreitag');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-03-29 00:00:00', '2027-03-29 00:00:00', 2, -1, 'Ostermontag');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-05-01 00:00:00', '2027-05-01 00:00:00', 2, -1, 'Tag der Arbeit');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-05-06 00:00:00', '2027-05-06 00:00:00', 2, -1, 'Christi Himmelfahrt');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-05-17 00:00:00', '2027-05-17 00:00:00', 2, -1, 'Pfingstmontag');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-05-27 00:00:00', '2027-05-27 00:00:00', 2, -1, 'Fronleichnam');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-07-19 00:00:00', '2027-08-31 00:00:00', 1, -1, 'Sommerferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-10-03 00:00:00', '2027-10-03 00:00:00', 2, -1, 'Tag der Deutschen Einheit');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-10-11 00:00:00', '2027-10-23 00:00:00', 1, -1, 'Herbstferien');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-11-01 00:00:00', '2027-11-01 00:00:00', 2, -1, 'Allerheiligen');
INSERT INTO FerienZeitRaeume (Schulnummer, Beginn, Ende, FreizeitArt, ID_Tabs, Beschreibung) VALUES (188888, '2027-12-24 00:00:00', '2028-01-08 00:00:00', 1, -1, 'Weihnachtsferien');

COMMIT;
