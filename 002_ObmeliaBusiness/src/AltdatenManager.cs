/*
 * Purges records older than a retention cutoff from an OleDb database and logs each purge through
 * a HistorieManager. DeleteOldData computes the cutoffs into static fields, opens one connection
 * held in the static conn, then calls the private delete steps in a fixed order. Those steps read
 * the shared fields and must only run inside that open connection. The cutoff is 1 January of the
 * current year minus 14 months; the one for Wochenarbeitstage can move earlier, to the oldest
 * sickness start. Each step that removes rows writes a count message to the history.
 */
using System;
using System.Data.OleDb;
using Obmelia.Data;

namespace Obmelia.Business
{
    public class AltdatenManager
    {
        /// <summary>
        /// General cutoff, used by every delete step except DeleteWochenarbeitstage; fristStr is
        /// its dd.MM.yyyy text for the log messages.
        /// </summary>
        static DateTime frist;
        /// <summary>
        /// Cutoff for Wochenarbeitstage only. It starts equal to frist and is moved back to the
        /// earliest DatumBeginn in Lehrerkrankheitstage if that is older.
        /// </summary>
        static DateTime fristWochentage;
        static string fristStr;
        static string  fristWochentageStr;
        /// <summary>
        /// Shared with the private delete steps and valid only inside the using block in
        /// DeleteOldData, which disposes it afterwards.
        /// </summary>
        static OleDbConnection conn;
        static HistorieManager historieManager;

        public static void DeleteOldData(string connection)
        {
            // If the PC clock reads earlier than a fixed threshold, nothing is deleted and the
            // caller gets an exception instead.
            if (DateTime.Today < new DateTime(2015, 1, 1))
            {
                throw new Exception("Das Datum des PCs scheint nicht aktuell zu sein." +
                    " Es wurden keine Datensätze aufgrund der Löschfrist gelöscht.");
            }

            //Löschfrist 14 Monate
            frist = DateTime.Now;
            // Worked example: in any year Y, truncating to 1 January of Y and subtracting 14
            // months gives 1 November of Y−2. So the same cutoff applies whatever the current
            // month is.
            frist = new DateTime(frist.Year, 1, 1);
            frist = frist.AddMonths(-14);
            fristWochentage = DateTime.Now;
            fristWochentage = new DateTime(fristWochentage.Year, 1, 1);
            fristWochentage = fristWochentage.AddMonths(-14);
            fristStr = frist.ToString("dd.MM.yyyy");
            fristWochentageStr = fristWochentage.ToString("dd.MM.yyyy");

            historieManager = new HistorieManager();
            using (conn = new OleDbConnection(connection))
            {
                // Reads the oldest sickness start before DeleteLehrerkrankheitstage runs, so the
                // weekly cutoff also counts records that this pass may delete later.
                using (OleDbCommand cmdDateCheck = new OleDbCommand("SELECT MIN(DatumBeginn) " +
                    "FROM Lehrerkrankheitstage", conn))
                {
                    try
                    {
                        conn.Open();

                        using (OleDbDataReader rdr = cmdDateCheck.ExecuteReader())
                        {
                            while (rdr != null && rdr.Read())
                            {
                                // MIN over an empty table returns DBNull, whose ToString is empty;
                                // then the weekly deadline stays the general one.
                                if (!String.IsNullOrEmpty(rdr[0].ToString()))
                                {
                                    DateTime dateCheck = (DateTime)rdr[0];
                                    // Only moves the cutoff earlier. If the oldest sickness starts
                                    // before 1 November of Y−2, week ranges ending between that
                                    // start and the general cutoff are kept.
                                    if (dateCheck < fristWochentage)
                                    {
                                        fristWochentage = dateCheck;
                                    }
                                    fristWochentageStr = fristWochentage.ToString("dd.MM.yyyy");
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while opening or reading, including the DateTime cast above,
                        // ends up here. The original exception is not attached, and no delete step
                        // has run yet.
                        throw new Exception("Es konnte keine Verbindung zur Datenbank hergestellt werden." +
                            " Es wurden keine Datensätze aufgrund der Löschfrist gelöscht.");
                    }                    
                }

                // Order matters: Maßnahmenübersicht rows go before Lehrerkrankheitstage, so the
                // sickness query's subquery sees only surviving measures. No transaction is used,
                // so if a step throws, earlier deletions stay and later steps don't run.
                DeleteHistorie();
                DeleteMaßnahmenübersicht();
                DeleteLehrerkrankheitstage();
                DeleteWochenarbeitstage();
                DeleteFerienZeitRaeume();
            }
        }

        private static void DeleteHistorie()
        {
            try
            {
                using (OleDbCommand cmdHistorie = new OleDbCommand("DELETE FROM Historie WHERE Datum<?", conn))
                {
                    // OleDb binds '?' placeholders by position, so the empty parameter name is not
                    // used; the one parameter fills the single placeholder.
                    cmdHistorie.Parameters.Add("",
                       OleDbType.Date).Value = frist;
                    int nr = cmdHistorie.ExecuteNonQuery();
                    // The entry is added after the DELETE has run, so this run's own history entry
                    // cannot be removed by it.
                    if (nr > 0)
                    {
                        historieManager.Add("Es wurde(n) " + nr.ToString() + " Historiendatensatz/-sätze vor dem " + 
                                fristStr + " gelöscht.", "masch.", 3);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Es ist ein Fehler beim Löschen der Historiendatensätze aufgetreten.", ex);
            }
        }
        /// <summary>
        /// Measures are removed by their start date GültigAb, not by an end date, compared with
        /// frist.
        /// </summary>
        private static void DeleteMaßnahmenübersicht()
        {
            try
            {
                using (OleDbCommand cmdMaßnahmenübersicht = new OleDbCommand("DELETE FROM Maßnahmenübersicht " +
                                "WHERE GültigAb<?", conn))
                {
                    cmdMaßnahmenübersicht.Parameters.Add("",
                       OleDbType.Date).Value = frist;
                    int nr = cmdMaßnahmenübersicht.ExecuteNonQuery();
                    if (nr > 0)
                    {
                        historieManager.Add("Es wurde(n) " + nr.ToString() + " Maßnahme(n) vor dem " +
                                fristStr + " gelöscht.", "masch.", 3);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Es ist ein Fehler beim Löschen der Maßnahmen aufgetreten.", ex);
            }
        }
        /// <summary>
        /// Runs after DeleteMaßnahmenübersicht, so the subquery sees only measures that survived
        /// the cutoff. A record linked only to removed measures is no longer protected.
        /// </summary>
        private static void DeleteLehrerkrankheitstage()
        {
            try {
                // Es wird nach 14 Monaten gelöscht, wenn der Datensatz keiner Maßnahme einer anderen Art als 2 zugeordnet ist
                using (OleDbCommand cmdKrankheitstage_14 = new OleDbCommand(
                    "DELETE FROM Lehrerkrankheitstage WHERE ((DatumEnde<?) AND ((Lehrerkrankheitstage.Id) Not In (" +
                    "SELECT Maßnahmendetails.KrankheitstageId " +
                    "FROM Maßnahmenübersicht INNER JOIN Maßnahmendetails ON Maßnahmenübersicht.Id = Maßnahmendetails.MaßnameId " +
                    "WHERE ((Maßnahmenübersicht.MaßnahmenArt<>2)))))",
                    conn))
                {
                    cmdKrankheitstage_14.Parameters.Add("",
                       OleDbType.Date).Value = frist;
                    int nr = cmdKrankheitstage_14.ExecuteNonQuery();
                    if (nr > 0)
                    {
                        historieManager.Add("Es wurde(n) " + nr.ToString() + " Lehrerkranmeldung(en) vor dem " +
                                fristStr + " gelöscht.", "masch.", 3);
                    }
                }
            }
            catch (Exception ex) {
                throw new Exception("Es ist ein Fehler beim Löschen der Lehrerkranmeldungen aufgetreten.", ex);
            }
        }
        private static void DeleteWochenarbeitstage()
        {
            try
            {
                using (OleDbCommand cmdWochenarbeitstage = new OleDbCommand("DELETE FROM Wochenarbeitstage " +
                                "WHERE DatumEnde<?", conn))
                {
                    // Uses fristWochentage, which can be earlier than frist, and logs that date in
                    // its message.
                    cmdWochenarbeitstage.Parameters.Add("",
                       OleDbType.Date).Value = fristWochentage;
                    int nr = cmdWochenarbeitstage.ExecuteNonQuery();
                    if (nr > 0)
                    {
                        historieManager.Add("Es wurde(n) " + nr.ToString() + " Wochenunterrichtszeitraum/-räume vor dem " +
                                fristWochentageStr + " gelöscht.", "masch.", 3);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Es ist ein Fehler beim Löschen der Wochenunterrichtszeiträume aufgetreten.", ex);
            }
        }
        private static void DeleteFerienZeitRaeume()
        {
            try
            {
                // Holiday periods are removed by their end date Ende, so a period still running
                // past frist is kept.
                using (OleDbCommand cmdFerienZeitraeume = new OleDbCommand("DELETE FROM FerienZeitRaeume WHERE Ende<?", conn))
                {
                    cmdFerienZeitraeume.Parameters.Add("",
                       OleDbType.Date).Value = frist;
                    int nr = cmdFerienZeitraeume.ExecuteNonQuery();
                    if (nr > 0)
                    {
                        historieManager.Add("Es wurde(n) " + nr.ToString() + " Ferienzeitraum/-räume vor dem " +
                                fristStr + " gelöscht.", "masch.", 3);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Es ist ein Fehler beim Löschen der Ferienzeiträume aufgetreten.", ex);
            }
        }
    }
}
