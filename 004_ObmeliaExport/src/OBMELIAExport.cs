/*
 * Writes teacher master data, sickness periods, weekly workdays and holiday periods as
 * semicolon-separated UTF-8 text entries into one ZIP archive and returns a status code. ExportAll
 * reads the teacher and holiday lists from manager singletons and gathers each teacher's sickness
 * and workday records by Id. It passes each list to a private formatter, which builds a header
 * line followed by one line per record, with dates as dd.MM.yyyy. Each text is wrapped in a
 * MemoryStream and stored uncompressed as its own entry, and the archive is closed at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using Obmelia.Business;
using Obmelia.Business.Catalogs;

namespace Obmelia.Export {
    public class OBMELIAExport {
        #region Private Methods

        /// <summary>
        /// Rows follow the header's column order, with RV_Id and Geschlecht_Id written as numeric
        /// ids. An empty list yields only the header line.
        /// </summary>
        private static string ExportLehrer(List<Lehrerstammdatum> lehrer) {

            StringBuilder sb = new StringBuilder(2000);
            sb.AppendLine("Lehrkraftkürzel; Schulnummer;Name;Geburtsdatum;Rechtsverhältnis;Personalnummer;Geschlecht");

            foreach (Lehrerstammdatum l in lehrer) {
                sb.AppendLine(
                    l.Kuerzel + ";" +
                    l.Schulnummer.ToString() + ";" +
                    l.Lehrername + ";" +
                    l.Geburtsdatum.ToString("dd.MM.yyyy") + ";" +
                    l.RV_Id.ToString() + ";" +
                    l.Personalnummer + ";" +
                    l.Geschlecht_Id.ToString()
                );
            }

            return sb.ToString();
        }

        /// <summary>
        /// The teacher short code is looked up from LehrerId. The absence column holds the Kennung
        /// of the absence type whose ID equals AbwArt, and it is empty when none matches because of
        /// the null-conditional. The raw AbwArt id follows in the last column.
        /// </summary>
        private static string ExportKrankheitstage(List<Lehrerkrankheitstag> ktList) {
            StringBuilder sb = new StringBuilder(2000);
            sb.AppendLine("Schulnummer;Lehrkraftkürzel;Beginndatum;Endedatum;Krankheitskürzel;AbwArt");

            foreach (Lehrerkrankheitstag k in ktList) {
                string kuerzel = Bewegungsdatenkataloge.GetKuerzelVonId(k.LehrerId);
                sb.AppendLine(
                    k.Schulnummer.ToString() + ";" +
                    kuerzel + ";" +
                    k.DatumBeginn.ToString("dd.MM.yyyy") + ";" +
                    k.DatumEnde.ToString("dd.MM.yyyy") + ";" +
                    Stammdatenkataloge.GetAbwesenheitsartList().Find(a => a.ID == k.AbwArt)?.Kennung + ";" +
                    k.AbwArt.ToString()
                );
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each weekday column holds "x" when that day's flag is set and is empty otherwise. For
        /// example, only Mo and Fr set gives "x;;;;x;" after the end date.
        /// </summary>
        private static string ExportWochenarbeitstage(List<Wochenarbeitstag> wList) {
            StringBuilder sb = new StringBuilder(2000);
            sb.AppendLine("Schulnummer;Lehrkraftkürzel;Beginndatum;Endedatum;M;Di;Mi;Do;Fr;Sa");

            foreach (Wochenarbeitstag w in wList) {
                string kuerzel = Bewegungsdatenkataloge.GetKuerzelVonId(w.LehrerId);
                sb.AppendLine(
                    w.Schulnummer.ToString() + ";" +
                    kuerzel + ";" +
                    w.DatumBeginn.ToString("dd.MM.yyyy") + ";" +
                    w.DatumEnde.ToString("dd.MM.yyyy") + ";" +
                    (w.Mo ? "x" : "") + ";" +
                    (w.Di ? "x" : "") + ";" +
                    (w.Mi ? "x" : "") + ";" +
                    (w.Do ? "x" : "") + ";" +
                    (w.Fr ? "x" : "") + ";" +
                    (w.Sa ? "x" : "")
                );
            }

            return sb.ToString();
        }

        /// <summary>
        /// FreizeitArt is written through ToString, and Beschreibung goes unchanged into the last
        /// column.
        /// </summary>
        private static string ExportFerienzeiten(List<FerienZeitraum> fList) {
            StringBuilder sb = new StringBuilder(2000);
            sb.AppendLine("Schulnummer;Beginndatum;Endedatum;Ferienkürzel;Bemerkung");

            foreach (FerienZeitraum z in fList) {
                sb.AppendLine(
                    z.Schulnummer.ToString() + ";" +
                    z.Beginn.ToString("dd.MM.yyyy") + ";" +
                    z.Ende.ToString("dd.MM.yyyy") + ";" +
                    z.FreizeitArt.ToString() + ";" +
                    z.Beschreibung
                );
            }

            return sb.ToString();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Each section sets Result to 0 before writing and to 8 if it throws; once a section has
        /// thrown, the returned value stays 8.
        /// </summary>
        public static int ExportAll(string fileName) {

            int Result = 4;
            // Every entry is added to this archive before the Close call at the end finishes it.
            ZipStorer zipStorer = ZipStorer.Create(fileName, "Generiert durch OBMELIA");

            // The teacher section runs only when the manager list is not null. Any exception from
            // formatting or adding the entry sets Result to 8.
            List<Lehrerstammdatum> lList = LehrerstammdatumManager.Instance().LehrerstammdatumList;
            if (lList != null) {
                try {
                    Result = 0;
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(ExportLehrer(lList)));
                    // Compression.Store adds the bytes without compression, stamped with the
                    // current time and carrying an entry comment.
                    zipStorer.AddStream(ZipStorer.Compression.Store, "lehrer.csv", ms, DateTime.Now, "Lehrerstammdaten");
                    ms.Close();
                } catch (Exception) {
                    Result = 8;
                }
            }

            // These lists are always created, so the next two sections run even when lList is null
            // and then write files with only a header line.
            List<Lehrerkrankheitstag> lkList = new List<Lehrerkrankheitstag>();
            List<Wochenarbeitstag> waList = new List<Wochenarbeitstag>();
            if (lList != null) {
                foreach (Lehrerstammdatum l in lList) {
                    lkList.AddRange(l.GetLehrerkrankheitstageByLehrerstammdatum(l.Id));
                    waList.AddRange(l.GetWochenarbeitstageByLehrerstammdatum(l.Id));
                }
            }

            if (lkList != null) {
                try {
                    if (Result != 8) {
                        Result = 0;
                    }
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(ExportKrankheitstage(lkList)));
                    zipStorer.AddStream(ZipStorer.Compression.Store, "krankentage.csv", ms, DateTime.Now, "Lehrerkrankheitstage");
                    ms.Close();
                } catch (Exception) {
                    Result = 8;
                }
            }

            if (waList != null) {
                try {
                    if (Result != 8) {
                        Result = 0;
                    }
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(ExportWochenarbeitstage(waList)));
                    zipStorer.AddStream(ZipStorer.Compression.Store, "wochenarbeitstage.csv", ms, DateTime.Now, "Wochenarbeitstage");
                    ms.Close();
                } catch (Exception) {
                    Result = 8;
                }
            }

            // Holiday periods come from their own manager rather than per teacher, and this
            // section is skipped when that list is null.
            List<FerienZeitraum> fzList = FerienZeitraumManager.Instance().FerienZeitraumList;
            if (fzList != null) {
                try {
                    if (Result != 8) {
                        Result = 0;
                    }
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(ExportFerienzeiten(fzList)));
                    zipStorer.AddStream(ZipStorer.Compression.Store, "ferienzeiten.csv", ms, DateTime.Now, "Ferienzeiten");
                } catch (Exception) {
                    Result = 8;
                }
            }
            // Close is reached after all sections whatever their outcome, since every exception
            // inside them is caught.
            zipStorer.Close();

            return Result;
        }

        #endregion
    }
}
