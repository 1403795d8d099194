/*
 * Brings the Access database behind QueryHistorie.Connection up to the current schema version.
 * CheckDb reads DBVersion from Einstellungen once, then runs every migration block whose version
 * is higher, in ascending order. Each statement goes through RunCmd, which opens its own
 * connection, so no block is wrapped in a transaction. Each block writes its own version number
 * only after its returning statements succeed. Smaller helpers read and write the school number,
 * test for a single-day entry in FerienZeitRaeume, list the stored periods and find the program
 * folder for the GPCTABS.mdb import.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Obmelia.Data.DBManager
{
    /// <summary>
    /// Holds only static methods. Each method opens and disposes its own OleDb connection, so no
    /// connection state is shared and the helpers can be called in any order.
    /// </summary>
    public class UpdateDb
    {
        /// <summary>
        /// Runs a statement that returns no rows. Any exception from opening or executing is
        /// caught: its message goes to error and the result is false. On success error stays the
        /// empty string, which SetSchulnummer passes on as its OK value. CheckDb ignores the result
        /// for DROP VIEW, because the view may not exist yet.
        /// </summary>
        public static bool RunCmd(string query, out string error)
        {
            var cmdOk = true;
            error = "";
            using (OleDbConnection conn = new OleDbConnection(QueryHistorie.Connection))
            {
                using (OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(query, conn))
                {

                    try
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception x)
                    {
                        error = x.Message;
                        cmdOk = false;
                    }

                }
            }

            return cmdOk;
        }

        /// <summary>
        /// Returns the DBVersion field of Einstellungen. With several rows the last one read wins;
        /// with no row the result stays 0, so CheckDb runs every block. Any exception gives 99,
        /// including an unboxing cast that fails because the field is not stored as a Double. Since
        /// 99 is above every threshold, CheckDb then changes nothing.
        /// </summary>
        public static double GetDbVersion()
        {
            double dbVersion = 0;
            using (OleDbConnection conn = new OleDbConnection(QueryHistorie.Connection))
            {
                using (OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("SELECT DBVersion FROM Einstellungen;", conn))
                {

                    try
                    {
                        conn.Open();
                        var dr = cmd.ExecuteReader();
                        while (dr != null && dr.Read())
                        {
                            dbVersion = (double)dr[0];
                        }
                    }
                    catch (Exception)
                    {
                        dbVersion = 99;
                    }

                }
            }
            return dbVersion;
        }

        /// <summary>
        /// Follows the same read pattern as GetDbVersion, for SchulNummer. The last row wins, and
        /// the result is 0 when there is no row or on any error, including a field that is not a
        /// 32-bit integer.
        /// </summary>
        public static int GetSchulnummer()
        {
            int schulnummer = 0;
            using (OleDbConnection conn = new OleDbConnection(QueryHistorie.Connection))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT SchulNummer FROM Einstellungen;", conn))
                {

                    try
                    {
                        conn.Open();
                        var dr = cmd.ExecuteReader();
                        while (dr != null && dr.Read())
                        {
                            schulnummer = (int)dr[0];
                        }
                    }
                    catch (Exception)
                    {
                        schulnummer = 0;
                    }

                }
            }
            return schulnummer;
        }

        /// <summary>
        /// ankDbVersion is read once, so every block above it runs in this call. For a database at
        /// 1.3, the blocks 1.4 through 2.4 all run, each seeing the work of the ones before it.
        /// Each block ends by writing its own version. When a block returns early, the earlier
        /// blocks stay recorded, and the next call starts again at the failed block.
        /// </summary>
        public static string CheckDb()
        {
            string error;
            var ankDbVersion = GetDbVersion();
            // neue DBVersion 1.1 in Einstellungen eintragen
            // änderungen:
            //      Abfragen für BEM/EFZ-relevante Tage neu erstellt
            if (ankDbVersion < 1.1)
            {
                // The drop result is ignored because the view may be missing; only the following
                // CREATE VIEW decides whether the block goes on.
                RunCmd("DROP VIEW abfBEMrelevanteTage;", out error);
                // erstellen in db 1.0 nicht aktualisiert
                if (!RunCmd(
                     "CREATE VIEW abfBEMrelevanteTage AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS BEBrelTage " +
                     "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN((Lehrerkrankheitstage LEFT JOIN abfrGemeldetBEM ON Lehrerkrankheitstage.Id = abfrGemeldetBEM.KrankheitstageId) " +
                     "INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID) ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) " +
                     "ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE(((abfrGemeldetBEM.KrankheitstageId)Is Null) AND((RechtsVerhaeltnisse.BEM_Relevant) = YES) " +
                     "AND((DateDiff(\"m\",[Lehrerkrankheitstage].[DatumEnde], Now())) < 12) AND((Krankheitsgruende.BEM_Relevant) = YES)) GROUP BY Lehrerkrankheitstage.LehrerId;",
                     out error)
                )
                    return "Die Abfrage abfBEMrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;

                RunCmd("DROP VIEW abfrEFZrelevanteTage;", out error);
                // Builds the EFZ counterpart of the view above. It filters on the LFZ_Relevant
                // flags of RechtsVerhaeltnisse and Krankheitsgruende, removes rows found in
                // abfrGemeldetEFZ, and groups by Lehrerstammdaten.Id.
                if (!RunCmd(
                    "CREATE VIEW abfrEFZrelevanteTage AS SELECT Lehrerstammdaten.Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS EFZrelTage " +
                    "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN((Lehrerkrankheitstage LEFT JOIN abfrGemeldetEFZ ON Lehrerkrankheitstage.Id = abfrGemeldetEFZ.KrankheitstageId) " +
                    "INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID) ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) " +
                    "ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE(((RechtsVerhaeltnisse.LFZ_Relevant) = Yes) AND((abfrGemeldetEFZ.KrankheitstageId)Is Null) " +
                    "AND((DateDiff(\"m\",[Lehrerkrankheitstage].[DatumEnde], Now())) < 12) AND((Krankheitsgruende.LFZ_Relevant) = YES)) GROUP BY Lehrerstammdaten.Id;",
                    out error)
                )
                    return "Die Abfrage abfrEFZrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;

                // Writing 1.1 here marks the block as done, so a failure in a later block does not
                // repeat it on the next start.
                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.1", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;

                // Clears BEM_Relevant for the Krankheitsgruende row with ID 4, which
                // abfBEMrelevanteTage reads through its Krankheitsgruende join. The same update
                // runs again in block 2.2.
                if (!RunCmd("UPDATE Krankheitsgruende SET BEM_Relevant=NO WHERE ID=4", out error))
                    return "Die Abfrage abfrEFZrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;
            }

            // neue DBVersion 1.2 in Einstellungen eintragen
            // änderungen:
            //      abfrKrankheitstageStatistik erstellt, abfrSummenbasis darauf umgestellt

            if (ankDbVersion < 1.2)
            {
                // Created without a preceding drop. The cross join with Einstellungen keeps only
                // Lehrerkrankheitstage rows whose DatumBeginn lies between ErhebungszeitraumBegin
                // and ErhebungszeitraumEnde.
                if (!RunCmd(
                     "CREATE VIEW abfrKrankheitstageStatistik AS SELECT Lehrerkrankheitstage.* " +
                     "FROM Lehrerkrankheitstage, Einstellungen WHERE (((Lehrerkrankheitstage.DatumBeginn)>=[Einstellungen].[ErhebungszeitraumBegin] " +
                     "And (Lehrerkrankheitstage.DatumBeginn)<=[Einstellungen].[ErhebungszeitraumEnde]));",
                     out error)
                )
                    return "Die Abfrage abfrKrankheitstageStatistik kann nicht erstellt werden!\r\nFehler: " + error;


                // abfrSummenbasis is rebuilt on top of abfrKrankheitstageStatistik, so that view
                // must be created first. The LEFT JOIN keeps teachers without any row in the
                // period; their KTage sum is then null.
                RunCmd("DROP VIEW abfrSummenbasis;", out error);
                if (!RunCmd(
                    "CREATE VIEW abfrSummenbasis AS SELECT Lehrerstammdaten.Id AS LehrerId, Lehrerstammdaten.Schulnummer, " +
                    "  Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, Lehrerstammdaten.Geburtsdatum, " +
                    "  abfrKrankheitstageStatistik.LfdNr, Sum(abfrKrankheitstageStatistik.PlausiRelevanteKrankheitstage) AS KTage " +
                    "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten LEFT JOIN abfrKrankheitstageStatistik ON " +
                    "  Lehrerstammdaten.Id = abfrKrankheitstageStatistik.LehrerId) ON " +
                    "  RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE (((RechtsVerhaeltnisse.Stat_Relevant)=Yes)) " +
                    "GROUP BY Lehrerstammdaten.Id, Lehrerstammdaten.Schulnummer, Lehrerstammdaten.Geschlecht_Id, " +
                    "  Lehrerstammdaten.RV_Id, Lehrerstammdaten.Geburtsdatum, abfrKrankheitstageStatistik.LfdNr;", out error)
                )
                    return "Die Abfrage abfrSummenbasis kann nicht aktualisiert werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.2", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }


            // neue DBVersion 1.3 in Einstellungen eintragen
            // änderungen:
            //      personen werden nur in summenbasis aufgenommen,
            //      wenn in Wochentageübersicht für den Erhebungszeitraum wochentage vorhanden sind

            if (ankDbVersion < 1.3)
            {
                // Lists each LehrerId from Wochenarbeitstage once (DISTINCT) when its DatumBeginn
                // or its DatumEnde lies inside the Erhebungszeitraum of Einstellungen.
                if (!RunCmd(
                    "CREATE VIEW abfrHatWochentageImZeitraum AS SELECT DISTINCT Wochenarbeitstage.LehrerId " +
                    "FROM Wochenarbeitstage, Einstellungen " +
                    "WHERE(((Wochenarbeitstage.DatumBeginn) >=[Einstellungen].[ErhebungszeitraumBegin] " +
                    "And (Wochenarbeitstage.DatumBeginn) <=[Einstellungen].[ErhebungszeitraumEnde])) OR(((Wochenarbeitstage.DatumEnde) >=[Einstellungen].[ErhebungszeitraumBegin] " +
                    "And(Wochenarbeitstage.DatumEnde) <=[Einstellungen].[ErhebungszeitraumEnde]));",
                     out error)
                )
                    return "Die Abfrage abfrHatWochentageImZeitraum kann nicht erstellt werden!\r\nFehler: " + error;

                // The new definition adds an INNER JOIN to abfrHatWochentageImZeitraum, so
                // teachers missing from that view drop out of the sum base. That view must
                // therefore already exist before this one is created.
                RunCmd("DROP VIEW abfrSummenbasis;", out error);
                if (!RunCmd(
                    "CREATE VIEW abfrSummenbasis AS SELECT Lehrerstammdaten.Id AS LehrerId, Lehrerstammdaten.Schulnummer, " +
                    "  Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, Lehrerstammdaten.Geburtsdatum, " +
                    "  abfrKrankheitstageStatistik.LfdNr, Sum(abfrKrankheitstageStatistik.PlausiRelevanteKrankheitstage) AS KTage " +
                    "FROM RechtsVerhaeltnisse INNER JOIN ((Lehrerstammdaten LEFT JOIN abfrKrankheitstageStatistik ON " +
                    "  Lehrerstammdaten.Id = abfrKrankheitstageStatistik.LehrerId) INNER JOIN abfrHatWochentageImZeitraum ON " +
                    "  Lehrerstammdaten.Id = abfrHatWochentageImZeitraum.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE" +
                    "(((RechtsVerhaeltnisse.Stat_Relevant) = Yes))  " +
                    " GROUP BY Lehrerstammdaten.Id, Lehrerstammdaten.Schulnummer, Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, Lehrerstammdaten.Geburtsdatum, abfrKrankheitstageStatistik.LfdNr;", out error)
                )
                    return "Die Abfrage abfrSummenbasis kann nicht aktualisiert werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.3", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }


            // neue DBVersion 1.4 in Einstellungen eintragen
            // änderungen:
            //      neues Feld Zfsl in Lehrerstammdaten hinzugefügt

            if (ankDbVersion < 1.4)
            {
                // Adds the integer column Zfsl to Lehrerstammdaten; Access fills it with null for
                // existing rows.
                if (!RunCmd(
                        "ALTER TABLE Lehrerstammdaten ADD COLUMN Zfsl integer", out error)
                )
                    return "Das Feld Zfsl kann nicht erstellt werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.4", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }

            // neue DBVersion 1.5 in Einstellungen eintragen
            // änderungen:
            //      neues Feld Schulauflösung in Einstellungen hinzugefügt

            if (ankDbVersion < 1.5)
            {
                // BIT is the Access Yes/No type; blocks 1.5 and 1.6 each add one such column to
                // Einstellungen.
                if (!RunCmd(
                        "ALTER TABLE Einstellungen ADD COLUMN Schulauflösung BIT", out error)
                )
                    return "Das Feld Schulauflösung kann nicht erstellt werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.5", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }


            // neue DBVersion 1.6 in Einstellungen eintragen
            // änderungen:
            //      neues Feld Probeerhebung in Einstellungen hinzugefügt

            if (ankDbVersion < 1.6)
            {
                if (!RunCmd(
                        "ALTER TABLE Einstellungen ADD COLUMN Probeerhebung BIT", out error)
                )
                    return "Das Feld Probeerhebung kann nicht erstellt werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.6", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }

            // neue DBVersion 1.7 in Einstellungen eintragen
            // änderungen:
            //      bisheriges Zeitraumkriterich für WA-Buch angepasst

            if (ankDbVersion < 1.7)
            {
                // Replaces the 1.3 rule with an overlap test: an entry counts when it starts on or
                // before ErhebungszeitraumEnde and ends on or after ErhebungszeitraumBegin.
                // Example with a period of 01.01.2017 to 30.06.2017: an entry from 01.07.2016 to
                // 31.12.2017 has neither its begin nor its end inside the period. The old rule
                // dropped it; the new one includes it.
                RunCmd("DROP VIEW abfrHatWochentageImZeitraum;", out error);

                if (!RunCmd(
                    "CREATE VIEW abfrHatWochentageImZeitraum AS SELECT DISTINCT Wochenarbeitstage.LehrerId " +
                    "FROM Wochenarbeitstage, Einstellungen " +
                    "WHERE (((Wochenarbeitstage.DatumBeginn)<=[Einstellungen].[ErhebungszeitraumEnde])) AND (((Wochenarbeitstage.DatumEnde)>=[Einstellungen].[ErhebungszeitraumBegin]));",
                     out error)
                ) return "Die Abfrage abfrHatWochentageImZeitraum kann nicht erstellt werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.7", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }

            // neue DBVersion 1.8 in Einstellungen eintragen
            // änderungen:
            //      Überprüfung und Korrektur der Einträge im FerienZeitraum
            if (ankDbVersion < 1.8)
            {
                // Repairs Winterferien rows whose end lies before their begin by adding one year
                // to Ende. For example, Beginn 27.12.2016 with Ende 06.01.2016 becomes Ende
                // 06.01.2017. Rows already in order are left alone by the WHERE clause.
                if (!RunCmd(
                        "UPDATE FerienZeitRaeume SET FerienZeitRaeume.Ende=DateAdd('yyyy',1,FerienZeitRaeume.Ende) WHERE FerienZeitRaeume.Beginn>FerienZeitRaeume.Ende AND FerienZeitRaeume.Beschreibung='Winterferien';", out error)
                )
                    return "Die Ferienzeiträume für die Winterferien konnten nicht aktualisiert werden!\r\nFehler: " + error;

                // MessageBox.Show blocks until the user closes it, so the version write below
                // waits on the dialog; CheckDb needs a thread that can show a WPF window.
                MessageBox.Show("Der Ferienkalender wurde angepasst.\r\nBitte klicken Sie unter Bearbeiten->Ferienkalender auf 'Aktualisieren'");


                if (!RunCmd("UPDATE Einstellungen SET DBVersion=1.8", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }

            // neue DBVersion 2.0 in Einstellungen eintragen
            // änderungen:
            //      abfrKrankheitstageStatistik nur mit statistikrelevanten Krankheitsgründen
            //      Reformationstag im Ferienkalender eintragen
            if (ankDbVersion < 2.0)
            {

                // The statistics view now also joins Krankheitsgruende and keeps only reasons with
                // Stat_Relevant=Yes. abfrSummenbasis refers to this view by name, so it is not
                // recreated here.
                RunCmd("DROP VIEW abfrKrankheitstageStatistik;", out error);
                if (!RunCmd(
                     "CREATE VIEW abfrKrankheitstageStatistik AS SELECT Lehrerkrankheitstage.* " +
                     "FROM Einstellungen, Lehrerkrankheitstage INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID " + 
                     "WHERE (((Lehrerkrankheitstage.DatumBeginn)>=[Einstellungen].[ErhebungszeitraumBegin] And " +
                     "(Lehrerkrankheitstage.DatumBeginn)<=[Einstellungen].[ErhebungszeitraumEnde]) And ((Krankheitsgruende.Stat_Relevant)=Yes));",
                     out error)
                )
                    return "Die Abfrage abfrKrankheitstageStatistik kann nicht erstellt werden!\r\nFehler: " + error;

                // Reformationstag 31.10.2017 als Feiertag eintragen (kommt im REgulär Kalender der Datenbank nicht vor)
                // dann springt das WA-Berwchnung Wochenende berücksichtigen nicht da droh
                if (!IstDatumInFerienkalender("2017-10-31 00:00:00"))
                {
                    // The check above needs both Beginn and Ende to equal that day, so the row is
                    // inserted only when no single-day entry for it exists. The row is stored
                    // under the school number from Einstellungen, with Freizeitart 2 and ID_Tabs
                    // 0. All values are sent as quoted text for the database to convert.
                    if (!RunCmd(
                            "INSERT INTO FerienZeitRaeume (Schulnummer,Beginn,Ende,Freizeitart,ID_Tabs,Beschreibung) VALUES('" + GetSchulnummer().ToString() + "','31.10.2017','31.10.2017','2','0','Reformationstag')", out error)
                    )
                        return "Der Reformationstag (31.10.2017) konnte nicht eingetragen werden!\r\nFehler: " + error;
                }

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=2.0", out error))
                    return "Beim Einfügen des Reformationstages konnte die Datenbankversion nicht aktualisiert werden: " + error;

            }


            // neue DBVersion 2.1 in Einstellungen eintragen
            // änderungen:
            //      GM-relevante Tage vorübergehend bis 12 statt nur 6 Monate tatsächl

            if (ankDbVersion < 2.1)
            {

                // Recreates the GM view with a 12-month window. Grouping also on
                // abfrGemeldeteGM.KrankheitstageId, and keeping only the null group in HAVING,
                // drops rows that were already reported. DatumEndeKrankheit is the latest end date
                // among the rows kept.
                RunCmd("DROP VIEW abfrGMrelevanteTage;", out error);
                if (!RunCmd(
                     "CREATE VIEW abfrGMrelevanteTage AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS GMrelTage," +
                     "Max(Lehrerkrankheitstage.DatumEnde) AS DatumEndeKrankheit " +
                     "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN (Lehrerkrankheitstage LEFT JOIN abfrGemeldeteGM ON Lehrerkrankheitstage.Id = abfrGemeldeteGM.KrankheitstageId) " +
                     "ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE (((RechtsVerhaeltnisse.GM_Relevant)=Yes) AND " +
                     "((DateDiff(\"m\",[Lehrerkrankheitstage].[DatumEnde],Now()))<12)) " +
                     "GROUP BY Lehrerkrankheitstage.LehrerId, abfrGemeldeteGM.KrankheitstageId HAVING (((abfrGemeldeteGM.KrankheitstageId) Is Null));",
                     out error)
                )
                    return "Die Abfrage abfrGMrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=2.1", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;

            }

            // neue DBVersion 2.2 in Einstellungen eintragen
            // änderungen:
            //      BEM-, EFZ- und GM-relevante Tage von 12 Monaten auf 366 Tage umgestellt

            if (ankDbVersion < 2.2)
            {

                // Block 2.2 switches the three views from counting months to counting days.
                // DateDiff with "m" counts month boundaries crossed. DatumEnde 31.01.2017 against
                // today 01.01.2018 gives 12, so such a row fell out after only 335 days. With "d"
                // the same pair gives 335, which is below 366, so the row now counts.
                RunCmd("DROP VIEW abfBEMrelevanteTage;", out error);

                if (!RunCmd(
                     "CREATE VIEW abfBEMrelevanteTage AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS BEBrelTage " +
                     "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN((Lehrerkrankheitstage LEFT JOIN abfrGemeldetBEM ON Lehrerkrankheitstage.Id = abfrGemeldetBEM.KrankheitstageId) " +
                     "INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID) ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) " +
                     "ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE(((abfrGemeldetBEM.KrankheitstageId)Is Null) AND((RechtsVerhaeltnisse.BEM_Relevant) = YES) " +
                     "AND((DateDiff(\"d\",[Lehrerkrankheitstage].[DatumEnde], Now())) < 366) AND((Krankheitsgruende.BEM_Relevant) = YES)) GROUP BY Lehrerkrankheitstage.LehrerId;",
                     out error)
                )
                    return "Die Abfrage abfBEMrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;

                // Same change for the EFZ view: only the DateDiff unit and limit differ from block
                // 1.1.
                RunCmd("DROP VIEW abfrEFZrelevanteTage;", out error);
                if (!RunCmd(
                    "CREATE VIEW abfrEFZrelevanteTage AS SELECT Lehrerstammdaten.Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS EFZrelTage " +
                    "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN((Lehrerkrankheitstage LEFT JOIN abfrGemeldetEFZ ON Lehrerkrankheitstage.Id = abfrGemeldetEFZ.KrankheitstageId) " +
                    "INNER JOIN Krankheitsgruende ON Lehrerkrankheitstage.AbwArt = Krankheitsgruende.ID) ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) " +
                    "ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE(((RechtsVerhaeltnisse.LFZ_Relevant) = Yes) AND((abfrGemeldetEFZ.KrankheitstageId)Is Null) " +
                    "AND((DateDiff(\"d\",[Lehrerkrankheitstage].[DatumEnde], Now())) < 366) AND((Krankheitsgruende.LFZ_Relevant) = YES)) GROUP BY Lehrerstammdaten.Id;",
                    out error)
                )
                    return "Die Abfrage abfrEFZrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;


                // Same change for the GM view from block 2.1, keeping its HAVING filter and the
                // DatumEndeKrankheit column.
                RunCmd("DROP VIEW abfrGMrelevanteTage;", out error);
                if (!RunCmd(
                     "CREATE VIEW abfrGMrelevanteTage AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS GMrelTage," +
                     "Max(Lehrerkrankheitstage.DatumEnde) AS DatumEndeKrankheit " +
                     "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN (Lehrerkrankheitstage LEFT JOIN abfrGemeldeteGM ON Lehrerkrankheitstage.Id = abfrGemeldeteGM.KrankheitstageId) " +
                     "ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE (((RechtsVerhaeltnisse.GM_Relevant)=Yes) AND " +
                     "((DateDiff(\"d\",[Lehrerkrankheitstage].[DatumEnde],Now()))<366)) " +
                     "GROUP BY Lehrerkrankheitstage.LehrerId, abfrGemeldeteGM.KrankheitstageId HAVING (((abfrGemeldeteGM.KrankheitstageId) Is Null));",
                     out error)
                )
                    return "Die Abfrage abfrGMrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=2.2", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;

                // Repeats the update from block 1.1, after this block's version write.
                if (!RunCmd("UPDATE Krankheitsgruende SET BEM_Relevant=NO WHERE ID=4", out error))
                    return "Die Abfrage abfrEFZrelevanteTage kann nicht aktualisiert werden!\r\nFehler: " + error;
            }

            // neue DBVersion 2.3 in Einstellungen eintragen
            // änderungen:
            //      GM-relevante Tage von heuite ausgehend und aus GM für die Berechnung der Werktage

            if (ankDbVersion < 2.3)
            {
                // Adds a separate view next to abfrGMrelevanteTage, which stays unchanged. It uses
                // the same 366-day window plus DatumBeginn before today's Date(), so
                // Lehrerkrankheitstage rows that start today or later are not summed.
                RunCmd("DROP VIEW abfrGMrelevanteTageBisHeute;", out error);
                if (!RunCmd(
                    "CREATE VIEW abfrGMrelevanteTageBisHeute AS SELECT Lehrerkrankheitstage.LehrerId AS Id, Sum(Lehrerkrankheitstage.MassnahmenRelevanteKrankheitstage) AS GMrelTage," +
                    "Max(Lehrerkrankheitstage.DatumEnde) AS DatumEndeKrankheit " +
                    "FROM RechtsVerhaeltnisse INNER JOIN (Lehrerstammdaten INNER JOIN (Lehrerkrankheitstage LEFT JOIN abfrGemeldeteGM ON Lehrerkrankheitstage.Id = abfrGemeldeteGM.KrankheitstageId) " +
                    "ON Lehrerstammdaten.Id = Lehrerkrankheitstage.LehrerId) ON RechtsVerhaeltnisse.ID = Lehrerstammdaten.RV_Id WHERE (((RechtsVerhaeltnisse.GM_Relevant)=Yes) AND " +
                    "((Lehrerkrankheitstage.DatumBeginn)<Date()) AND ((DateDiff(\"d\",[Lehrerkrankheitstage].[DatumEnde],Now()))<366)) " +
                    "GROUP BY Lehrerkrankheitstage.LehrerId, abfrGemeldeteGM.KrankheitstageId HAVING (((abfrGemeldeteGM.KrankheitstageId) Is Null));",
                    out error)
                )
                    return "Die Abfrage abfrGMrelevanteTageBisHeute kann nicht aktualisiert werden!\r\nFehler: " + error;

                if (!RunCmd("UPDATE Einstellungen SET DBVersion=2.3", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }

            // neue DBVersion 2.4 in Einstellungen eintragen
            // änderungen:
            //      neue Ferienzeiträume importieren (mit id_tabs=-1)
            //      neuer Krankheitsgrund KmE eintragen
            //      Sortierung der Krankheitsgründe (alle +10)

            if (ankDbVersion < 2.4)
            {
                // neue FerienZeiträume importieren ( wenn es die gleichen schon gibt die gleichen nicht)
                const string gpctabsFilename = "GPCTABS.mdb";
                // GPCTABS.mdb is looked up next to the program file. When it is absent, the import
                // is skipped without a message and the rest of block 2.4 still runs.
                var gpctabsPfad = Path.Combine(GetApplicationsPath(), gpctabsFilename);
                if (File.Exists(gpctabsPfad))
                {                    
                    // Existing periods are loaded first so imported ones can be matched against
                    // them. A null result means the read failed, and the block stops before
                    // anything is written.
                    var alleZeitraeume = GetZeitraeumeImFerienkalender();
                    if (alleZeitraeume == null)
                        return "Beim Import neuer Zeiträume für den Ferienkalender ist beim Lesen bestehender Ferienzeiträume ein Fehler aufgetreten.";

                    // The import file gets its own connection, built from AccessDB's format string
                    // and separate from QueryHistorie.Connection.
                    var gpctabsConnection = string.Format(AccessDB.AccessOleDbConnectionStringFormat, gpctabsPfad);
                    var importierteFreizeiten = new List<FerienZeitRaum>();
                    // Any exception during the import is shown in a message box and then
                    // swallowed, so a broken import file stops neither the block nor its version
                    // write.
                    try
                    {
                        using (var con = new OleDbConnection(gpctabsConnection))
                        {
                            using (var cmd =
                            new OleDbCommand("SELECT ID, Beginn, Ende, FreizeitArt, Beschreibung FROM FerienZeitRaeume;", con))
                            {
                                con.Open();
                                var query = cmd.ExecuteReader();
                                // Columns are read by position, in SELECT order. An empty
                                // ToString() result, which is what DBNull gives, leaves the
                                // property at its default. The casts expect Int32 for ID and
                                // FreizeitArt and DateTime for the dates; any other type throws
                                // and ends the whole import.
                                while (query.Read())
                                {
                                    var f = new FerienZeitRaum();
                                    var spalte = 0;
                                    if (!string.IsNullOrEmpty(query[spalte].ToString()))
                                        f.Id = (int)query[spalte];

                                    spalte++;
                                    if (!string.IsNullOrEmpty(query[spalte].ToString()))
                                            f.Beginn = (DateTime?)query[spalte];

                                    spalte++;
                                    if (!string.IsNullOrEmpty(query[spalte].ToString()))
                                        f.Ende = (DateTime?)query[spalte];

                                    spalte++;
                                    if (!string.IsNullOrEmpty(query[spalte].ToString()))
                                        f.FreizeitArt = (int)query[spalte];

                                    spalte++;
                                    if (!string.IsNullOrEmpty(query[spalte].ToString()))
                                        f.Beschreibung = query[spalte].ToString();

                                    importierteFreizeiten.Add(f);
                                }


                                foreach (var zeitraum in importierteFreizeiten)
                                {
                                    // Periods missing either date are skipped.
                                    if (zeitraum.Beginn != null && zeitraum.Ende != null)
                                    {
                                        DateTime beginn = (DateTime)zeitraum.Beginn.Value.Date;
                                        DateTime ende = (DateTime)zeitraum.Ende.Value.Date;
                                        // The imported dates are cut to their date part but
                                        // compared with the stored Beginn and Ende as they are. A
                                        // period is added only when no stored period has the same
                                        // begin and end.
                                        if (!alleZeitraeume.Any(f => f.Beginn == beginn && f.Ende == ende))
                                        {
                                            if (zeitraum.Ende == null) zeitraum.Ende = zeitraum.Beginn;

                                            // Eintrage einfügen in QUeryDB
                                            if (
                                                !RunCmd(
                                                    "INSERT INTO FerienZeitRaeume (Schulnummer,Beginn,Ende,Freizeitart,ID_Tabs,Beschreibung) VALUES('" + GetSchulnummer().ToString() + "'," +
                                                    string.Format("'{0:dd.MM.yyyy}',", zeitraum.Beginn.Value) +
                                                    string.Format("'{0:dd.MM.yyyy}',", zeitraum.Ende.Value) +
                                                    string.Format("'{0}','-1','{1}')", zeitraum.FreizeitArt, (zeitraum.Beschreibung ?? "").Replace("'", "''")), out error)
                                            )
                                            {
                                                // A failed insert is only reported, and the loop
                                                // goes on with the next period. Each insert reads
                                                // the school number again through GetSchulnummer,
                                                // writes the dates as dd.MM.yyyy, sets ID_Tabs to -1
                                                // and doubles apostrophes in Beschreibung for the
                                                // SQL literal.
                                                MessageBox.Show(string.Format("Der Ferienzeitraum {0:dd.MM.yyyy} bis {1:dd.MM.yyyy} konnte nicht eingetragen werden!\r\nFehler: ", zeitraum.Beginn.Value, zeitraum.Ende.Value) + error, "Import neuer Ferienzeiträume");
                                            }
                                        }

                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Beim Import neuer Zeiträume für den Ferienkalender ist ein Fehler aufgetreten" + ex.Message, "Import neuer Ferienzeiträume");
                    }
                }

                // Krankheitsgründe anpassen:
                // Like the Reformationstag in step 2.0, the sort shift and the new reason KmE are
                // only applied while KmE is missing, so a repeat of this step after a later failure
                // neither shifts the sort values again nor adds a second KmE.
                var kmeVorhanden = new FactoryManager().GetKrankheitsgrundManager().FindAll().Any(k => k.Kennung == "KmE");
                // alle +10
                if (!kmeVorhanden && !RunCmd("UPDATE Krankheitsgruende SET Sort=Sort+10 WHERE ID>2", out error))
                {
                    // A failed shift is only reported; the KmE insert below still runs.
                    MessageBox.Show("Beim Ändern der Sortiervorschrift in der Tabelle der Krankheitsgründe ist ein Fehler aufgetreten:\r\n" + error, "Aktualisierung der Krankheitsgründe");
                }

                // KmE bei -Z ID=2 einfügen
                if (!kmeVorhanden && !RunCmd("INSERT INTO Krankheitsgruende " +
                    "(ID,Sort,Kennung,Klartext,Stat_Relevant,GM_Relevant,BEM_Relevant,LFZ_Relevant,RV_Kennungen,Gueltig,Gueltig_ab,Gueltig_bis) " +
                    "SELECT (SELECT MAX(ID) FROM Krankheitsgruende)+1 AS ID, 3 AS Sort,\"KmE\" AS Kennung, \"Krankheit mit Hinweis auf eAU\" AS Klartext," +
                    "Stat_Relevant,GM_Relevant,BEM_Relevant,LFZ_Relevant,RV_Kennungen,Gueltig,Gueltig_ab,Gueltig_bis FROM Krankheitsgruende WHERE ID=2;",
                    out error)
                )
                {
                    // The new reason gets an ID one above the current maximum and Sort 3. It
                    // copies the relevance flags, RV_Kennungen and the validity fields from reason
                    // 2. After the shift, a reason with an ID above 2 and Sort 3 now has Sort 13,
                    // which leaves 3 for KmE.
                    return "Beim Einfügen eines Krankheitsgrundes ist ein Fehler aufgetreten!\r\nFehler: " + error;
                }

                // abfrOffeneMaßnahmen counts, per Lehrer, the Maßnahmenübersicht rows whose
                // Erledigt is No. As with the other views, the drop result is ignored.
                RunCmd("DROP VIEW abfrOffeneMaßnahmen;", out error);
                if (!RunCmd(
                    "CREATE VIEW abfrOffeneMaßnahmen AS SELECT Maßnahmenübersicht.Lehrer AS Id, Count(Maßnahmenübersicht.Id) AS AnzahlOM " +
                    "FROM Maßnahmenübersicht WHERE (((Maßnahmenübersicht.Erledigt)=No)) GROUP BY Maßnahmenübersicht.Lehrer;",
                    out error)
                )
                    return "Die Abfrage abfrOffeneMaßnahmen kann nicht aktualisiert werden!\r\nFehler: " + error;

                // STatistik kann und darf nicht aktualisiert werden (Qualitätsprüfung)    
                if (!RunCmd("ALTER TABLE Einstellungen ADD COLUMN StatistikNichtAktualisieren BIT", out error))
                    return "Das Feld StatistikNichtAktualisieren kann nicht erstellt werden!\r\nFehler: " + error;


                // The version write comes after the import, the reason changes, the new view and
                // the new column, so any returning failure above leaves the stored version below
                // 2.4.
                if (!RunCmd("UPDATE Einstellungen SET DBVersion=2.4", out error))
                    return "Die Versionsnummer der Datenbank kann nicht aktuaslisiert werden: " + error;
            }

            
            // The empty string is the success result; any non-empty return is a ready-made German
            // error text naming the failed object.
            return "";
        }

        /// <summary>
        /// Tests whether a FerienZeitRaeume row both begins and ends on the given day. OleDb binds
        /// ? placeholders by position, so the parameter names are only labels and the same text
        /// fills both. CDate converts the text inside the database. The first row returns true at
        /// once. No row, or any exception, gives false, which makes block 2.0 try the insert.
        /// </summary>
        public static bool IstDatumInFerienkalender(string datum)
        {
            using (OleDbConnection conn = new OleDbConnection(QueryHistorie.Connection))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT Id FROM FerienZeitRaeume WHERE Beginn=CDate(?) AND Ende=CDate(?);", conn))
                {
                    cmd.Parameters.AddWithValue("@beginn", (object)datum ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ende", (object)datum ?? DBNull.Value);
                    try
                    {
                        conn.Open();
                        var dr = cmd.ExecuteReader();
                        while (dr != null && dr.Read())
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads every FerienZeitRaeume row of the main database into FerienZeitRaum objects, using
        /// the same positional column handling as the import in CheckDb. An empty table yields an
        /// empty list. Any exception, including a failed cast, yields null, which CheckDb treats as
        /// a read error.
        /// </summary>
        private static List<FerienZeitRaum> GetZeitraeumeImFerienkalender()
        {
            using (OleDbConnection conn = new OleDbConnection(QueryHistorie.Connection))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT Id, Beginn, Ende, FreizeitArt, Beschreibung FROM FerienZeitRaeume;", conn))
                {
                    try
                    {
                        conn.Open();
                        var alleFreizeiten = new List<FerienZeitRaum>();
                        var dbQuery = cmd.ExecuteReader();
                        while (dbQuery!=null && dbQuery.Read())
                        {
                            var f = new FerienZeitRaum();
                            var spalte = 0;
                            if (!string.IsNullOrEmpty(dbQuery[spalte].ToString()))
                                f.Id = (int)dbQuery[spalte];

                            spalte++;
                            if (!string.IsNullOrEmpty(dbQuery[spalte].ToString()))
                                f.Beginn = (DateTime?)dbQuery[spalte];

                            spalte++;
                            if (!string.IsNullOrEmpty(dbQuery[spalte].ToString()))
                                f.Ende = (DateTime?)dbQuery[spalte];

                            spalte++;
                            if (!string.IsNullOrEmpty(dbQuery[spalte].ToString()))
                                f.FreizeitArt = (int)dbQuery[spalte];

                            spalte++;
                            if (!string.IsNullOrEmpty(dbQuery[spalte].ToString()))
                                f.Beschreibung = dbQuery[spalte].ToString();

                            alleFreizeiten.Add(f);
                        }

                        return alleFreizeiten;

                    }
                    catch (Exception)
                    {
                        return null;
                    }

                }
            }
        }


        /// <summary>
        /// Writes the number into every row of Einstellungen, as the UPDATE has no WHERE clause. On
        /// success RunCmd has left error empty, and that empty string is returned as the OK result.
        /// On failure a message carrying the error text is returned.
        /// </summary>
        public static string SetSchulnummer(int schulnummer)
        {
            string error;
            if (!RunCmd("UPDATE Einstellungen SET SchulNummer=" + schulnummer.ToString(), out error))
                return "Die Abfrage abfrEFZrelevanteTage kann nicht aktualisieren!\r\nFehler: " + error;
            return error; // wenn error "" dann OK
        }

        /// <summary>
        /// Returns the folder of the file behind the first module of the executing assembly;
        /// CheckDb looks for GPCTABS.mdb there.
        /// </summary>
        private static string GetApplicationsPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        }

    }
}
