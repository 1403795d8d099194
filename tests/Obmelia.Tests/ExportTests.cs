/*
 * Checks the export and print paths end to end: each database test builds rows through the
 * Business and Data managers on its own template copy, calls ExportAll or a PDFWrapper method, and
 * reads the output back. CsvDateien opens a ZIP and turns each entry into an array of non-empty
 * lines. PdfText reduces a PDF to its shown strings, one per line, so tests can look for whole
 * strings and line breaks. The statistics and error-list tests need no database and write to a
 * temp file that they delete after reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Obmelia.Business;
using Obmelia.Business.Catalogs;
using Obmelia.Export;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// The export as ZIP of CSV files, the statistics PDF and the letters, called as the program
    /// calls them (DruckUndPDF), on a copy of the template; the template school 188888 reports to
    /// the Bezirksregierung 600500, the ZfsL is 150050.
    /// </summary>
    [Collection("Datenbank")]
    public class ExportTests
    {
        /// <summary>
        /// School number used for every row the helpers add; it appears as a column in the CSV
        /// lines checked below.
        /// </summary>
        private const int Schulnummer = 188888;

        /// <summary>
        /// Folder of letter templates under the test output folder; every letter test passes it to
        /// PDFWrapper.
        /// </summary>
        private static readonly string Vorlagen = Path.Combine(AppContext.BaseDirectory, "Dokumentvorlagen");

        [Fact]
        public void ExportAll_SchreibtLehrerKrankentageWochenarbeitstageUndFerienMitPassenderSpaltenzahl()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                // Uses RV 2; the helper supplies birth date 12.04.1975 and personnel number
                // PN-MUE, and both are checked in lehrer.csv.
                int lehrerId = Lehrkraft("MUE", "Müller, Jürgen", 2);
                // An inclusive period from 2 Feb to 20 Mar 2026 with absence type 2, which the
                // export writes as KA.
                Krankheit(lehrerId, new DateTime(2026, 2, 2), new DateTime(2026, 3, 20), 2);
                // The weekday flags true, true, false, true, true, false become x;x;;x;x; in the
                // CSV: a set flag is written as x and a cleared one as an empty field.
                new Obmelia.Data.FactoryManager().GetWochenarbeitstagManager().Add(Schulnummer, lehrerId, new DateTime(2025, 8, 1), new DateTime(2026, 7, 31), true, true, false, true, true, false, 0);
                // Resets the Business catalogs after the rows above are written and before
                // ExportAll reads them.
                Bewegungsdatenkataloge.Reset();
                string datei = Path.Combine(db.Ordner, "export.zip");

                // 0 is the expected result code, and the ZIP is written to the given path.
                Assert.Equal(0, OBMELIAExport.ExportAll(datei));

                Dictionary<string, string[]> csv = CsvDateien(datei);
                // Compares the entry names as a sequence, so both the names and their order are
                // checked.
                Assert.Equal(new[] { "lehrer.csv", "krankentage.csv", "wochenarbeitstage.csv", "ferienzeiten.csv" }, csv.Keys);
                foreach (string[] zeilen in csv.Values)
                {
                    // Every line must split into as many fields as its header, so an empty last
                    // field, as in wochenarbeitstage.csv, still needs its separator.
                    Assert.All(zeilen, z => Assert.Equal(zeilen[0].Split(';').Length, z.Split(';').Length));
                }
                // Index 1 is the first data row after the header: Kürzel, school, name, birth
                // date, RV, personnel number and the 4 passed to Add.
                Assert.Equal("MUE;188888;Müller, Jürgen;12.04.1975;2;PN-MUE;4", csv["lehrer.csv"][1]);
                Assert.Equal("188888;MUE;02.02.2026;20.03.2026;KA;2", csv["krankentage.csv"][1]);
                Assert.Equal("188888;MUE;01.08.2025;31.07.2026;x;x;;x;x;", csv["wochenarbeitstage.csv"][1]);
                // Holiday rows come from the template, not from this test; Contains matches one
                // whole line.
                Assert.Contains("188888;17.10.2026;31.10.2026;1;Herbstferien", csv["ferienzeiten.csv"]);
            }
        }

        [Fact]
        public void ExportAll_OhneLehrkraefte_SchreibtNurKopfzeilen()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                string datei = Path.Combine(db.Ordner, "export.zip");

                Assert.Equal(0, OBMELIAExport.ExportAll(datei));

                Dictionary<string, string[]> csv = CsvDateien(datei);
                // Single means each per-teacher file holds its header line and nothing else.
                Assert.Single(csv["lehrer.csv"]);
                Assert.Single(csv["krankentage.csv"]);
                Assert.Single(csv["wochenarbeitstage.csv"]);
                // Holidays still export because they come from the template and not from teachers.
                Assert.True(csv["ferienzeiten.csv"].Length > 1);
            }
        }

        [Fact]
        public void ExportAll_KlammerImNamen_SchreibtLehrerdateiUnverändert()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                // A name with curly braces has to reach the CSV exactly as it was entered.
                Lehrkraft("MEI", "Meier {Vertretung}", 2);
                string datei = Path.Combine(db.Ordner, "export.zip");

                Assert.Equal(0, OBMELIAExport.ExportAll(datei));

                Assert.Equal("MEI;188888;Meier {Vertretung};12.04.1975;2;PN-MEI;4", CsvDateien(datei)["lehrer.csv"][1]);
            }
        }

        [Fact]
        public void PrintStatistik_SchreibtGruppenUndZahlen()
        {
            // No database is used here: the output goes to a uniquely named temp file that is
            // deleted once its text has been read.
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            // One group row; the quotas are passed as preformatted strings such as 9,6 and are
            // expected in the PDF as given.
            List<Statistiktabelle> zeilen = new List<Statistiktabelle>
            {
                new Statistiktabelle(Schulnummer, 1, "Männlich", 23, 187, 412, 17, "9,6", 31, 12, "0,7", 201, 9, "4,7", 180, 2, "4,2")
            };

            StatistikPDF.PrintStatistik(datei, zeilen, 0);

            string text = PdfText(datei);
            File.Delete(datei);
            Assert.Contains("Lehrkräfte insgesamt", text);
            Assert.Contains("Männlich", text);
            Assert.Contains("412", text);
            Assert.Contains("9,6", text);
        }

        /// <summary>
        /// Runs once with and once without the personnel number.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GesundmeldungDrucken_MitMaßnahme_SchreibtLehrkraftAnschriftUndPersonalnummerNachSchulform(bool hatPersonalnummer)
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                int lehrerId = Lehrkraft("MUE", "Müller, Jürgen", 2);
                // Adds a measure of Maßnahmenart 1 dated 23 Mar 2026, and that date is expected in
                // the letter.
                int maßnahmeId = MaßnahmenübersichtManager.Instance().AddMaßnahmenübersicht(Schulnummer, lehrerId, false, 1, new DateTime(2026, 3, 23));
                // Reads the measure back and then its teacher through m.Lehrer, the objects the
                // print call takes.
                Maßnahmenübersicht m = new MaßnahmenübersichtManager().GetMaßnahmenübersicht(maßnahmeId);
                Lehrerstammdatum l = new LehrerstammdatumManager().GetLehrerstammdatum(m.Lehrer);
                string datei = Path.Combine(db.Ordner, "MUE_Gesundmeldung.pdf");

                PDFWrapper.PrintGesundMeldung(datei, m, l, 0, Vorlagen, hatPersonalnummer);

                string text = PdfText(datei);
                Assert.Contains("Müller, Jürgen", text);
                // The Bezirksregierung and the school form come from the template data of school
                // 188888.
                Assert.Contains("Bezirksregierung Musterstadt", text);
                Assert.Contains("Städtisches Gymnasium", text);
                Assert.Contains("23.03.2026", text);
                // Comparing the bool checks both ways: the number is printed when the flag is set
                // and is absent when it is not.
                Assert.Equal(hatPersonalnummer, text.Contains("PN-MUE"));
            }
        }

        [Fact]
        public void GesundmeldungDrucken_AbDatumFuerLehramtsanwaerter_GehtAnDasZfsL()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                // RV 1 with no measure: the print call passes null for the measure and gives a
                // date and ZfsL 150050 instead.
                int lehrerId = Lehrkraft("ANW", "Anwärter, Anna", 1);
                Lehrerstammdatum l = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);
                string datei = Path.Combine(db.Ordner, "ANW_Gesundmeldung.pdf");

                // With the date and ZfsL number passed directly, the letter is addressed to the
                // ZfsL and prints 13.04.2026.
                PDFWrapper.PrintGesundMeldung(datei, null, l, 0, Vorlagen, false, new DateTime(2026, 4, 13), 150050);

                string text = PdfText(datei);
                Assert.Contains("Anwärter, Anna", text);
                Assert.Contains("Zentrum für schulpraktische", text);
                Assert.Contains("13.04.2026", text);
            }
        }

        [Fact]
        public void BEMundLFZDrucken_SchreibtMaßnahmeUndIhreKrankheitszeiten()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                // Uses RV 5, and the letter is still addressed to the Bezirksregierung.
                int lehrerId = Lehrkraft("MUE", "Müller, Jürgen", 5);
                // This period is linked to the measure below; it covers 47 days inclusive.
                int krankId = Krankheit(lehrerId, new DateTime(2026, 2, 2), new DateTime(2026, 3, 20), 2);
                // This period is not linked to the measure, so it must not appear in the letter.
                Krankheit(lehrerId, new DateTime(2025, 5, 4), new DateTime(2025, 5, 6), 1);
                int maßnahmeId = MaßnahmenübersichtManager.Instance().AddMaßnahmenübersicht(Schulnummer, lehrerId, false, 2, new DateTime(2026, 3, 23));
                // The detail row links the measure to the February–March period only.
                MaßnahmendetailsManager.Instance().AddMaßnahmendetails(maßnahmeId, krankId);
                Maßnahmenübersicht m = new MaßnahmenübersichtManager().GetMaßnahmenübersicht(maßnahmeId);
                Lehrerstammdatum l = new LehrerstammdatumManager().GetLehrerstammdatum(m.Lehrer);
                string datei = Path.Combine(db.Ordner, "MUE_Lohnfortzahlung_BEM.pdf");

                PDFWrapper.PrintErkrankung(datei, m, l, 0, Vorlagen, true, true);

                string text = PdfText(datei);
                Assert.Contains("Müller, Jürgen", text);
                Assert.Contains("Bezirksregierung Musterstadt", text);
                // The newlines around BEM mean it was shown as a string of its own, because
                // PdfText ends each shown string with a newline.
                Assert.Contains("\nBEM\n", text);
                Assert.Contains("23.03.2026", text);
                // The linked period is printed as start - end.
                Assert.Contains("02.02.2026 - 20.03.2026", text);
                Assert.DoesNotContain("04.05.2025", text);
            }
        }

        [Fact]
        public void BEMundLFZLeerDrucken_LehramtsanwaerterOhneZfsL_GehtAnDasZfsLOhneAnschrift()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                int lehrerId = Lehrkraft("ANW", "Anwärter, Anna", 1);
                Lehrerstammdatum l = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);
                string datei = Path.Combine(db.Ordner, "ANW_Lohnfortzahlung_BEM.pdf");

                // Null measure, both flags false and ZfsL 0, so there is no ZfsL number to look up
                // an address.
                PDFWrapper.PrintErkrankung(datei, null, l, 0, Vorlagen, false, false, 0);

                string text = PdfText(datei);
                Assert.Contains("Anwärter, Anna", text);
                // Without a ZfsL number, the recipient block holds only "An das" and "ZfsL" as two
                // shown strings, with no address.
                Assert.Contains("An das\nZfsL", text);
            }
        }

        [Fact]
        public void DatenübersichtDrucken_SchreibtNurZeitenImZeitraum()
        {
            using (TestDatenbank db = new TestDatenbank())
            {
                int lehrerId = Lehrkraft("MUE", "Müller, Jürgen", 2);
                Krankheit(lehrerId, new DateTime(2026, 2, 2), new DateTime(2026, 3, 20), 2);
                Krankheit(lehrerId, new DateTime(2025, 5, 4), new DateTime(2025, 5, 6), 1);
                Lehrerstammdatum l = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);
                string datei = Path.Combine(db.Ordner, "MUE_Datenauskunft.pdf");

                // The range is calendar year 2026, so only the February–March period falls inside
                // it and the May 2025 one has to be left out.
                PDFWrapper.PrintDatenauskunftLehrkraft(datei, l, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), 1, true);

                string text = PdfText(datei);
                // The header shows the name followed by the Kürzel in parentheses.
                Assert.Contains("Müller, Jürgen (MUE)", text);
                Assert.Contains("02.02.2026", text);
                Assert.DoesNotContain("04.05.2025", text);
            }
        }

        [Fact]
        public void FehlerlisteDrucken_SchreibtJedenFehler()
        {
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            // One error row built by hand, so no database is needed.
            List<Fehler> fehler = new List<Fehler> { new Fehler(7, "Müller, Jürgen", "MUE", 3, "Zeiträume überschneiden sich", "02.02.2026", 1) };

            PDFWrapper.PrintLehrkraftFehler(datei, fehler, 0);

            string text = PdfText(datei);
            File.Delete(datei);
            Assert.Contains("Müller, Jürgen", text);
            Assert.Contains("Zeiträume überschneiden sich", text);
        }

        [Fact]
        public void Brief_OhneLehrkraft_WirftArgumentNullException()
        {
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");

            // Both measure and teacher are null, and the exception names the teacher parameter.
            ArgumentNullException ex = Assert.Throws<ArgumentNullException>(() => PDFWrapper.PrintErkrankung(datei, null, null, 0, Vorlagen, false, false, 0));

            Assert.Equal("lehrer", ex.ParamName);
            // No file is left behind, so the argument check comes before any output file is
            // written.
            Assert.False(File.Exists(datei));
        }

        #region Hilfsmethoden

        /// <summary>
        /// Adds a teacher through the Business singleton with birth date 12.04.1975 and personnel
        /// number "PN-" plus the Kürzel, which are the values the CSV and letter assertions look
        /// for; returns the new Id.
        /// </summary>
        private static int Lehrkraft(string kuerzel, string name, int rvId)
        {
            return LehrerstammdatumManager.Instance().AddLehrerstammdatum(Schulnummer, name, kuerzel, new DateTime(1975, 4, 12), 4, rvId, "", 0, false, false, false, 0, 0, "PN-" + kuerzel);
        }

        private static int Krankheit(int lehrerId, DateTime beginn, DateTime ende, int abwArt)
        {
            // Total days are counted inclusively: 2 Feb to 20 Mar 2026 gives (ende - beginn).Days
            // = 46, plus 1 is 47; returns the new period's Id.
            return new Lehrerstammdatum().AddLehrterkrankheitstag(Schulnummer, lehrerId, (ende - beginn).Days + 1, beginn, ende, abwArt, 0, 0, 0, 0, 1);
        }

        private static Dictionary<string, string[]> CsvDateien(string zipDatei)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipDatei))
            {
                // One entry per file name; ToDictionary throws if two entries share a name.
                return zip.Entries.ToDictionary(e => e.Name, e =>
                {
                    using (StreamReader reader = new StreamReader(e.Open(), Encoding.UTF8))
                    {
                        // Splits on CRLF or LF and drops empty entries, so a trailing newline adds
                        // no empty row; blank lines inside the file are dropped as well.
                        return reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                });
            }
        }

        /// <summary>
        /// Every string shown in any content stream of the PDF (the pages and the form XObjects
        /// a flattened field leaves behind), one shown string a line.
        /// </summary>
        private static string PdfText(string datei)
        {
            PdfReader reader = new PdfReader(datei);
            StringBuilder text = new StringBuilder();
            // Object numbers start at 1 because object 0 heads the free list in the PDF
            // cross-reference table.
            for (int i = 1; i < reader.XrefSize; i++)
            {
                PrStream stream = reader.GetPdfObject(i) as PrStream;
                // Dictionaries, arrays and other objects that are not streams are skipped.
                if (stream == null)
                {
                    continue;
                }
                // GetStreamBytes returns the decoded bytes, so compressed streams parse as
                // operators.
                PdfContentParser parser = new PdfContentParser(new PrTokeniser(PdfReader.GetStreamBytes(stream)));
                List<PdfObject> operanden = new List<PdfObject>();
                // Parse fills operanden with one operation's operands followed by its operator and
                // returns that list; an empty list marks the end of the stream.
                while (parser.Parse(operanden).Count > 0)
                {
                    // TJ takes an array that mixes strings with spacing numbers; flattening arrays
                    // one level reaches those strings, and anything that is not a string is
                    // ignored.
                    foreach (PdfObject o in operanden.SelectMany(o => o.IsArray() ? ((PdfArray)o).ArrayList : new List<PdfObject> { o }))
                    {
                        if (o.IsString())
                        {
                            text.Append(((PdfString)o).ToUnicodeString());
                        }
                    }
                    // The operator is the last element, and a line break is added only after the
                    // show operators Tj and TJ.
                    string op = operanden.Last().ToString();
                    if (op == "Tj" || op == "TJ")
                    {
                        text.Append('\n');
                    }
                }
            }
            reader.Close();
            return text.ToString();
        }

        #endregion
    }
}
