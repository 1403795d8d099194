/*
 * Writes a statistics table of sick-day figures into a PDF file named by the caller.
 * PrintStatistik is the only public entry point. It opens the document, builds a 15-column table
 * and calls PrintStatistikHeader once for the label row. It then calls PrintStatistikZeile for
 * each list entry, adds the table, closes the document and hands the file on for post-processing.
 * Both helpers append cells in the same fixed column order, so their cell counts must stay equal
 * to the table's column count.
 */
using System;
using System.Collections.Generic;
using Obmelia.Business;
using iTextSharp.text;
using iTextSharp.text.pdf;
namespace Obmelia.Export
{
	public class StatistikPDF
	{
		private Statistiktabelle Summen = new Statistiktabelle();
		/// <summary>
		/// Appends exactly 15 cells, one per column, so they fill a single row. Adding or removing
		/// a label without changing the column count and widths would shift every later cell into
		/// the wrong column.
		/// </summary>
		private static void PrintStatistikHeader(PdfPTable overviewtable)
		{
			overviewtable.AddCell(PDFWrapper.NewDefaultCell("Gruppe", 2f, 1f, 2f, 2f, 1, 5));
			overviewtable.AddCell(PDFWrapper.New90Cell("Lehrkräfte insgesamt", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Netto Tage", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Krankentage zusammen", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Lehrkräfte", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Quote", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("1-3 Krankentage ", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Lehrkräfte", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Quote", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("4 - 30 Krankentage ", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Lehrkräfte", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Quote", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("über 30 Krankentage ", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Lehrkräfte", 2f, 1f, 2f, 0f, 0));
			overviewtable.AddCell(PDFWrapper.New90Cell("Quote", 2f, 2f, 2f, 0f, 0));
		}

		/// <summary>
		/// Appends one data row of 15 cells in the header's order. Counts are turned into text with
		/// ToString, while the quote properties are already strings and are passed as they stand.
		/// </summary>
		private static void PrintStatistikZeile(PdfPTable overviewtable, Statistiktabelle z)
		{

			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.Gruppenbezeichnung, 0f, 1f, 1f, 2f, 0, 4));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.AnzahlGesamt.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.NettoUnterrichtsTage.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.TageMin1.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.LehrerMin1.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.QuoteMin1, 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.TageBis3.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.LehrerBis3.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.QuoteBis3, 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.TageBis30.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.LehrerBis30.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.QuoteBis30, 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.TageÜber30.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.LehrerÜber30.ToString(), 0f, 1f, 1f, 0f, 2, 6));
			overviewtable.AddCell(PDFWrapper.NewDefaultCell(z.QuoteÜber30, 0f, 1f, 1f, 0f, 2, 6));

		}

		public static void PrintStatistik(string fileName, List<Statistiktabelle> summenStatistikZeilen, int modus)
		{
			// This check runs before GenerateDoc, so a null list fails before any document is
			// created.
			if (summenStatistikZeilen == null)
			{
				throw new ArgumentNullException("summenStatistikZeilen");
			}
			Document doc = PDFWrapper.GenerateDoc(fileName);
			PDFWrapper.MakePDFHeader(doc, "Statistik");
			PdfPTable statistiktable = new PdfPTable(15)
			{
				HorizontalAlignment = 0,
				SpacingBefore = 10f,
				SpacingAfter = 10f
			};
			// The relative widths total 170, so the group column gets 30/170, about 18% of the
			// table, and each of the 14 value columns about 6%.
			statistiktable.SetWidths(new[]
			{
				30, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10, 
				10
			});
			PrintStatistikHeader(statistiktable);
			statistiktable.WidthPercentage = 100f;
			// With an empty list the loop is skipped and the PDF holds only the header row.
			if (summenStatistikZeilen.Count > 0)
			{
				foreach (Statistiktabelle statistikZeile in summenStatistikZeilen)
				{
					PrintStatistikZeile(statistiktable, statistikZeile);
				}
			}
			doc.Add(statistiktable);
			// The document is closed before post-processing, so all added content is written
			// before the file name and modus are passed on.
			doc.Close();
			PDFWrapper.PostProccessFile(fileName, modus);
		}
	}
}
