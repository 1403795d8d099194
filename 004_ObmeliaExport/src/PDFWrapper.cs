using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Obmelia.Business;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace Obmelia.Export
{
	/// <summary>
	/// Writes the program's PDF files: the cells and documents of the lists, and the letters, which
	/// fill the form fields of a template from the template folder.
	/// </summary>
	public static class PDFWrapper
	{
		#region Zellen und Dokument

		/// <summary>
		/// A cell with the given border widths (top, right, bottom, left) and the Element.ALIGN_*
		/// values for its horizontal and vertical alignment.
		/// </summary>
		public static PdfPCell NewDefaultCell(string text, float oben, float rechts, float unten, float links, int horizontal, int vertikal)
		{
			PdfPCell cell = new PdfPCell(new Phrase(text, new Font(Font.HELVETICA, 8f)));
			cell.BorderWidthTop = oben;
			cell.BorderWidthRight = rechts;
			cell.BorderWidthBottom = unten;
			cell.BorderWidthLeft = links;
			cell.HorizontalAlignment = horizontal;
			cell.VerticalAlignment = vertikal;
			return cell;
		}

		/// <summary>
		/// A header cell whose text runs upwards, turned by 90 degrees.
		/// </summary>
		public static PdfPCell New90Cell(string text, float oben, float rechts, float unten, float links, int horizontal)
		{
			PdfPCell cell = NewDefaultCell(text, oben, rechts, unten, links, horizontal, Element.ALIGN_MIDDLE);
			cell.Rotation = 90;
			return cell;
		}

		/// <summary>
		/// Creates the file and returns its A4 document, already opened; closing the document
		/// closes the file.
		/// </summary>
		public static Document GenerateDoc(string fileName)
		{
			Document doc = new Document(PageSize.A4, 36f, 36f, 36f, 36f);
			PdfWriter.GetInstance(doc, new FileStream(fileName, FileMode.Create));
			doc.Open();
			return doc;
		}

		public static void MakePDFHeader(Document doc, string title)
		{
			doc.Add(new Paragraph(title, new Font(Font.HELVETICA, 14f, Font.BOLD)));
			doc.Add(new Paragraph("OBMELIA, erstellt am " + DateTime.Now.ToString("dd.MM.yyyy HH:mm"), new Font(Font.HELVETICA, 8f)));
		}

		/// <summary>
		/// PrintModus 1 opens the file with the program registered for PDF files, 2 prints it;
		/// any other value leaves the written file as it is.
		/// </summary>
		public static void PostProccessFile(string fileName, int modus)
		{
			string verb;
			if (modus == 1)
			{
				verb = "open";
			}
			else if (modus == 2)
			{
				verb = "print";
			}
			else
			{
				return;
			}
			Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true, Verb = verb });
		}

		#endregion

		#region Briefe

		/// <summary>
		/// Fitness notice for a measure; the teacher is fit again from the measure's GültigAb.
		/// </summary>
		public static void PrintGesundMeldung(string fileName, Maßnahmenübersicht m, Lehrerstammdatum l, int printModus, string vorlagenPfad, bool hatPersonalnummer)
		{
			PrintGesundMeldung(fileName, m, l, printModus, vorlagenPfad, hatPersonalnummer, m.GültigAb, 0);
		}

		/// <summary>
		/// Fitness notice from a given date; zfsl is the ZfsL that gets the letter of a teacher with
		/// RV_Id 1.
		/// </summary>
		public static void PrintGesundMeldung(string fileName, Maßnahmenübersicht m, Lehrerstammdatum l, int printModus, string vorlagenPfad, bool hatPersonalnummer, DateTime gesundmeldungAb, int zfsl)
		{
			Dictionary<string, string> felder = Briefkopf(l, zfsl, hatPersonalnummer);
			felder["DienstfähigAb"] = gesundmeldungAb.ToString("dd.MM.yyyy");
			FülleVorlage(fileName, Vorlage(vorlagenPfad, "Gesundmeldung-Vorlage", hatPersonalnummer), felder, printModus);
		}

		/// <summary>
		/// Notice of a long illness (BEM or pay continuation). With mitMaßnahme the measure, its
		/// date and the sick periods linked to it are filled in; without, those lines stay blank
		/// to be filled in by hand.
		/// </summary>
		public static void PrintErkrankung(string fileName, Maßnahmenübersicht m, Lehrerstammdatum l, int printModus, string vorlagenPfad, bool hatPersonalnummer, bool mitMaßnahme, int zfsl = 0)
		{
			Dictionary<string, string> felder = Briefkopf(l, zfsl, hatPersonalnummer);
			if (mitMaßnahme)
			{
				felder["Maßnahme"] = Stammdatenkataloge.GetMaßnahmenartList().Where(a => a.ID == m.MaßnahmenArt).Select(a => a.Bezeichnung).FirstOrDefault();
				felder["GültigAb"] = m.GültigAb.ToString("dd.MM.yyyy");
				List<int> krankentage = MaßnahmendetailsManager.Instance().MaßnahmendetailsList
					.Where(md => md.MaßnahmeId == m.Id).Select(md => md.KrankentageId).ToList();
				felder["Krankheitszeiten"] = string.Join("\n", l.GetLehrerkrankheitstageByLehrerstammdatum(l.Id)
					.Where(k => krankentage.Contains(k.Id)).OrderBy(k => k.DatumBeginn).Select(k => Krankheitszeit(k)));
			}
			FülleVorlage(fileName, Vorlage(vorlagenPfad, "BEM-Vorlage", hatPersonalnummer), felder, printModus);
		}

		#endregion

		#region Listen

		/// <summary>
		/// The teacher's master data with the sick periods and working-day periods that touch the
		/// span from beginn to ende. quiet writes the file only, whatever the PrintModus.
		/// </summary>
		public static void PrintDatenauskunftLehrkraft(string fileName, Lehrerstammdatum l, DateTime beginn, DateTime ende, int printModus, bool quiet)
		{
			Document doc = GenerateDoc(fileName);
			MakePDFHeader(doc, "Datenauskunft Lehrkraft");
			PdfPTable stammdaten = Tabelle(new[] { 30, 70 });
			Zeile(stammdaten, "Lehrkraft", l.Lehrername + " (" + l.Kuerzel + ")");
			Zeile(stammdaten, "Schulnummer", l.Schulnummer.ToString());
			Zeile(stammdaten, "Geburtsdatum", l.Geburtsdatum.ToString("dd.MM.yyyy"));
			Zeile(stammdaten, "Geschlecht", Stammdatenkataloge.GetGeschlecht(l.Geschlecht_Id));
			Zeile(stammdaten, "Rechtsverhältnis", Stammdatenkataloge.GetRechtsverhältnis(l.RV_Id));
			Zeile(stammdaten, "Personalnummer", l.Personalnummer);
			Zeile(stammdaten, "Zeitraum", beginn.ToString("dd.MM.yyyy") + " - " + ende.ToString("dd.MM.yyyy"));
			doc.Add(stammdaten);

			doc.Add(new Paragraph("Krankheitszeiten", new Font(Font.HELVETICA, 10f, Font.BOLD)));
			PdfPTable krankheitstage = Tabelle(new[] { 20, 20, 10, 50 });
			KopfZeile(krankheitstage, "Beginn", "Ende", "Tage", "Abwesenheitsart");
			foreach (Lehrerkrankheitstag k in l.GetLehrerkrankheitstageByLehrerstammdatum(l.Id)
				.Where(k => k.DatumEnde >= beginn && k.DatumBeginn <= ende).OrderBy(k => k.DatumBeginn))
			{
				Zeile(krankheitstage, k.DatumBeginn.ToString("dd.MM.yyyy"), k.DatumEnde.ToString("dd.MM.yyyy"), k.AbwTage.ToString(), Stammdatenkataloge.GetAbwesenheitsart(k.AbwArt));
			}
			doc.Add(krankheitstage);

			doc.Add(new Paragraph("Wochenarbeitstage", new Font(Font.HELVETICA, 10f, Font.BOLD)));
			PdfPTable wochenarbeitstage = Tabelle(new[] { 20, 20, 10, 10, 10, 10, 10, 10 });
			KopfZeile(wochenarbeitstage, "Beginn", "Ende", "Mo", "Di", "Mi", "Do", "Fr", "Sa");
			foreach (Wochenarbeitstag w in l.GetWochenarbeitstageByLehrerstammdatum(l.Id)
				.Where(w => w.DatumEnde >= beginn && w.DatumBeginn <= ende).OrderBy(w => w.DatumBeginn))
			{
				Zeile(wochenarbeitstage, w.DatumBeginn.ToString("dd.MM.yyyy"), w.DatumEnde.ToString("dd.MM.yyyy"),
					w.Mo ? "x" : "", w.Di ? "x" : "", w.Mi ? "x" : "", w.Do ? "x" : "", w.Fr ? "x" : "", w.Sa ? "x" : "");
			}
			doc.Add(wochenarbeitstage);
			doc.Close();
			if (!quiet)
			{
				PostProccessFile(fileName, printModus);
			}
		}

		/// <summary>
		/// The error list: one row per error with the teacher, the error and what it refers to.
		/// </summary>
		public static void PrintLehrkraftFehler(string fileName, List<Fehler> fehler, int printModus)
		{
			Document doc = GenerateDoc(fileName);
			MakePDFHeader(doc, "Fehlerliste");
			PdfPTable fehlertabelle = Tabelle(new[] { 10, 25, 40, 25 });
			KopfZeile(fehlertabelle, "Kürzel", "Lehrkraft", "Fehler", "Bezug");
			foreach (Fehler f in fehler)
			{
				Zeile(fehlertabelle, f.Kuerzel, f.Lehrername, f.Fehlertext, f.BezugText);
			}
			doc.Add(fehlertabelle);
			doc.Close();
			PostProccessFile(fileName, printModus);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The fields every letter shares: sender school, addressee from AnschriftPDF, the teacher
		/// and today's date; the Personalnummer only where hatPersonalnummer.
		/// </summary>
		private static Dictionary<string, string> Briefkopf(Lehrerstammdatum l, int zfsl, bool hatPersonalnummer)
		{
			AnschriftPDF anschrift = new AnschriftPDF(l, zfsl);
			Dictionary<string, string> felder = new Dictionary<string, string>();
			felder["Absender"] = Zeilen(anschrift.SchuleBezeichnung1, anschrift.SchuleBezeichnung2, anschrift.SchuleBezeichnung3,
				anschrift.SchuleStrasse, anschrift.SchulePLZ + " " + anschrift.SchuleOrt);
			felder["Anschrift"] = Zeilen(anschrift.SchulAufsichtBezeichnung1, anschrift.SchulAufsichtBezeichnung2, anschrift.SchulAufsichtBezeichnung3,
				anschrift.SchulAufsichtStrasse, anschrift.SchulAufsichtPLZ + " " + anschrift.SchulAufsichtOrt);
			felder["Schulnummer"] = l.Schulnummer.ToString();
			felder["Schulform"] = anschrift.Schulform;
			felder["Datum"] = DateTime.Today.ToString("dd.MM.yyyy");
			felder["Lehrername"] = l.Lehrername;
			felder["Geburtsdatum"] = l.Geburtsdatum.ToString("dd.MM.yyyy");
			felder["Rechtsverhältnis"] = Stammdatenkataloge.GetRechtsverhältnis(l.RV_Id);
			if (hatPersonalnummer)
			{
				felder["Personalnummer"] = l.Personalnummer;
			}
			return felder;
		}

		/// <summary>
		/// The template with a Personalnummer field ends in "-mP".
		/// </summary>
		private static string Vorlage(string vorlagenPfad, string name, bool hatPersonalnummer)
		{
			return Path.Combine(vorlagenPfad, name + (hatPersonalnummer ? "-mP" : "") + ".pdf");
		}

		/// <summary>
		/// Writes the template with its fields filled and flattened into the page.
		/// </summary>
		private static void FülleVorlage(string fileName, string vorlage, Dictionary<string, string> felder, int printModus)
		{
			PdfReader reader = new PdfReader(vorlage);
			PdfStamper stamper = new PdfStamper(reader, new FileStream(fileName, FileMode.Create));
			foreach (KeyValuePair<string, string> feld in felder)
			{
				stamper.AcroFields.SetField(feld.Key, feld.Value ?? "");
			}
			stamper.FormFlattening = true;
			stamper.Close();
			reader.Close();
			PostProccessFile(fileName, printModus);
		}

		/// <summary>
		/// The address lines that hold text, one a line.
		/// </summary>
		private static string Zeilen(params string[] zeilen)
		{
			return string.Join("\n", zeilen.Where(z => !string.IsNullOrWhiteSpace(z)));
		}

		private static string Krankheitszeit(Lehrerkrankheitstag k)
		{
			return k.DatumBeginn.ToString("dd.MM.yyyy") + " - " + k.DatumEnde.ToString("dd.MM.yyyy") + ": " + k.AbwTage + " Tage, " + Stammdatenkataloge.GetAbwesenheitsart(k.AbwArt);
		}

		private static PdfPTable Tabelle(int[] breiten)
		{
			PdfPTable tabelle = new PdfPTable(breiten.Length)
			{
				HorizontalAlignment = 0,
				SpacingBefore = 10f,
				SpacingAfter = 10f,
				WidthPercentage = 100f
			};
			tabelle.SetWidths(breiten);
			return tabelle;
		}

		private static void KopfZeile(PdfPTable tabelle, params string[] texte)
		{
			foreach (string text in texte)
			{
				tabelle.AddCell(NewDefaultCell(text, 2f, 0f, 2f, 0f, 0, 5));
			}
			tabelle.HeaderRows = 1;
		}

		private static void Zeile(PdfPTable tabelle, params string[] texte)
		{
			foreach (string text in texte)
			{
				tabelle.AddCell(NewDefaultCell(text, 0f, 0f, 1f, 0f, 0, 4));
			}
		}

		#endregion
	}
}
