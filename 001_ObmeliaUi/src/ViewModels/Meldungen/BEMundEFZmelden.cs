/*
 * Creates a Maßnahmenübersicht for the teacher and school, with the art code chosen by the
 * Meldungstyp, and links to its returned id every sick period of the teacher ending within the
 * last 366 days that no Maßnahmendetails of an overview of the same art already references.
 */
using System;
using Obmelia.Business;
using System.Linq;

namespace Obmelia.Ui.ViewModels.Meldungen
{
	public class BEMundEFZmelden
	{

		public static void MeldungErstellen(int lehrerId, int schulnummer, Meldungstyp meldungstyp)
		{
			int[] maßnahmenÜbersicht;

			int maßnahmenÜbersichtId = 0;

			MaßnahmenübersichtManager maßnahmenübersicht = MaßnahmenübersichtManager.Instance();

			if (meldungstyp == Meldungstyp.BEM)
			{
				maßnahmenÜbersichtId = maßnahmenübersicht.AddMaßnahmenübersicht(schulnummer, lehrerId, false, 2, DateTime.Now);
				// Ids of all overviews of this art, for every teacher and school, read after the
				// add.
				maßnahmenÜbersicht = maßnahmenübersicht.MaßnahmenübersichtList.Where(mn => mn.MaßnahmenArt == 2).Select(mn => mn.Id).ToArray();
			}
			else if (meldungstyp == Meldungstyp.LFZ)
			{
				maßnahmenÜbersichtId = maßnahmenübersicht.AddMaßnahmenübersicht(schulnummer, lehrerId, false, 3, DateTime.Now);
				maßnahmenÜbersicht = maßnahmenübersicht.MaßnahmenübersichtList.Where(mn => mn.MaßnahmenArt == 3).Select(mn => mn.Id).ToArray();
			}
			else if (meldungstyp == Meldungstyp.Gesundmeldung)
			{
				maßnahmenÜbersichtId = maßnahmenübersicht.AddMaßnahmenübersicht(schulnummer, lehrerId, false, 1, DateTime.Now);
				maßnahmenÜbersicht = maßnahmenübersicht.MaßnahmenübersichtList.Where(mn => mn.MaßnahmenArt == 1).Select(mn => mn.Id).ToArray();
			}
			else
			{
				// For any other Meldungstyp nothing is created: the id stays 0 and the array holds
				// one 0, so new links go to id 0.
				maßnahmenÜbersicht = new int[1];
			}

			Lehrerstammdatum lehrerstammdatum = new Lehrerstammdatum();

			MaßnahmendetailsManager maßnahmendetails = MaßnahmendetailsManager.Instance();

			int[] berücksichtigteKrankheitstage = maßnahmendetails.MaßnahmendetailsList
				.Where(md => maßnahmenÜbersicht.Contains(md.MaßnahmeId))
				.Select(md => md.KrankentageId).ToArray();

			// Beobachtungszeitraum der letzten 366 Tage
			DateTime beobachtungsgrenze = DateTime.Today.AddDays(-366);

			// DatumEnde must lie after the bound, so a period that began before the window but
			// ended inside it still counts.
			foreach (var item in lehrerstammdatum.GetLehrerkrankheitstageByLehrerstammdatum(lehrerId).Where(lk => lk.DatumEnde > beobachtungsgrenze))
			{
				if (!berücksichtigteKrankheitstage.Contains(item.Id))
				{
					maßnahmendetails.AddMaßnahmendetails(maßnahmenÜbersichtId, item.Id);
				}
			} 
		}
	}
}
