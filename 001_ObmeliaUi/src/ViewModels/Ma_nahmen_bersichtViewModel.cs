/*
 * Wraps one measure record with its teacher data for display and editing, raising a change
 * notification from each bound setter. The constructor copies a MaßnahmenübersichtMitLehrerdaten
 * into the properties. Update, delete and toggle write through MaßnahmenübersichtManager. After a
 * delete, the shared list view model and the teacher list are refreshed. Print writes a PDF chosen
 * by measure type, and Details rebuilds the linked sick days from the managers on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using System.Windows;
using Obmelia.Business;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;


namespace Obmelia.Ui.ViewModels
{
	/// <summary>
	/// Commands are exposed as properties so that the view can bind to them per row.
	/// </summary>
	public class MaßnahmenübersichtViewModel : ViewModel
	{
		#region private Variablen für Bindung
		private int _id;
		private int _schulnummer;
		private int _lehrer;
		private bool _erledigt;
		/// <summary>
		/// Stays empty until Erledigt is assigned, which the parameterless constructor never does.
		/// </summary>
		private string _imageErledigt = "";
		private string _textErledigt = "";
		private int _maßnahmenArt;
		private DateTime _gültigAb;
		private bool _isValidPrintBEMuLFZ;
		private ObservableCollection<LehrerkrankheitstagViewModel> _details;
		#endregion

		#region Propertys für Bindung
		public string Lehrername { get; set; }
		public string Kuerzel { get; set; }
		public DateTime Geburtsdatum { get; set; }
		public string BezeichnungMaßnahmenart { get; set; }
		public string BezeichnungRechtsverhältnis { get; set; }

		public string ImageErledigt
		{
			get { return _imageErledigt; }
			set
			{
				_imageErledigt = value;
				OnPropertyChanged("ImageErledigt");
			}
		}
		public string TextErledigt
		{
			get { return _textErledigt; }
			set
			{
				_textErledigt = value;
				OnPropertyChanged("TextErledigt");
			}
		}
		public int Id
		{
			get { return _id; }
			set
			{
				_id = value;
				OnPropertyChanged("Id");
			}
		}
		public int Schulnummer
		{
			get { return _schulnummer; }
			set
			{
				_schulnummer = value;
				OnPropertyChanged("Schulnummer");
			}
		}
		public int Lehrer
		{
			get { return _lehrer; }
			set
			{
				_lehrer = value;
				OnPropertyChanged("Lehrer");
			}
		}
		/// <summary>
		///  Kennzeichen ob Maßnahme erledigt ist
		/// </summary>
		public bool Erledigt
		{
			get { return _erledigt; }
			set
			{
				_erledigt = value;
				// The image and text offer the opposite action, so a done measure shows the option
				// to mark it undone; both raise their own notifications before Erledigt does.
				if (_erledigt)
				{
					this.ImageErledigt = "/Resources/Unerledigt.png";
					this.TextErledigt = "Maßnahme auf unerledigt setzen";

				}
				else
				{
					this.ImageErledigt = "/Resources/Erledigt.png";
					this.TextErledigt = "Maßnahme auf erledigt setzen";
				}
				OnPropertyChanged("Erledigt");
			}
		}
		public int MaßnahmenArt
		{
			get { return _maßnahmenArt; }
			set
			{
				_maßnahmenArt = value;
				OnPropertyChanged("MaßnahmenArt");
			}
		}
		public DateTime GültigAb
		{
			get { return _gültigAb; }
			set
			{
				_gültigAb = value;
				OnPropertyChanged("GültigAb");
			}
		}
		public ObservableCollection<LehrerkrankheitstagViewModel> Details
		{
			get
			{
				// Each read queries again via GetDetails with the current Id, so a collection
				// assigned through the setter is cleared and refilled on the next read.
				return this.GetDetails(this.Id);
			}
			set
			{
				_details = value;
				OnPropertyChanged("Details");
			}
		}
		public bool IsValidValidPrintBEMuLFZ
		{
			get { return _isValidPrintBEMuLFZ; }
			set
			{
				_isValidPrintBEMuLFZ = value;
				OnPropertyChanged("IsValidValidPrintBEMuLFZ");
			}
		}
		public MaßnahmenübersichtListViewModel Container
		{
			// Every instance resolves to the same shared list view model rather than holding its
			// own reference.
			get { return MaßnahmenübersichtListViewModel.Instance(); }
		}
		#endregion

		/// <summary>
		/// Konstruktor für leeres Objekt
		/// </summary>
		internal MaßnahmenübersichtViewModel()
		{
		}
		/// <summary>
		/// Konstruktor aus einer Maßnahme mit Lehrerdaten
		/// </summary>
		/// <param name="m"></param>
		public MaßnahmenübersichtViewModel(MaßnahmenübersichtMitLehrerdaten m) : this()
		{
			this.Id = m.Id;
			this.Schulnummer = m.Schulnummer;
			this.Lehrer = m.Lehrer;
			// Assigning through the property instead of the field makes ImageErledigt and
			// TextErledigt match the loaded state.
			this.Erledigt = m.Erledigt;
			this.MaßnahmenArt = m.MaßnahmenArt;
			this.GültigAb = m.GültigAb;
			this.Lehrername = m.Lehrername;
			this.Kuerzel = m.Kuerzel;
			this.Geburtsdatum = m.Geburtsdatum;
			this.BezeichnungMaßnahmenart = m.BezeichnungMaßnahmenart;
			this.BezeichnungRechtsverhältnis = m.BezeichnungRechtsverhältnis;
		}

		#region Validierung
		public bool IsValid
		{
			get
			{
				// Because this is constant, the update command can always execute.
				return true;
			}
		}
		#endregion

		#region Data Methods
		/// <summary>
		/// Maßnahmenübersicht aktualisieren in der DB
		/// </summary>
		/// <param name="schulnummer"></param>
		/// <param name="lehrer"></param>
		/// <param name="erledigt"></param>
		/// <param name="maßnahmenArt"></param>
		/// <param name="gültigAb"></param>
		/// <param name="id"></param>
		public void UpdateMaßnahmenübersicht(int schulnummer, int lehrer, bool erledigt, int maßnahmenArt,
			DateTime gültigAb, int id)
		{
			// Built from the arguments alone, so this instance's properties are neither read nor
			// changed.
			Maßnahmenübersicht m = new Maßnahmenübersicht(id, schulnummer, lehrer, erledigt, maßnahmenArt,
				gültigAb);
			MaßnahmenübersichtManager v = new MaßnahmenübersichtManager();
			v.UpdateMaßnahmenübersicht(m);
		}
		/// <summary>
		/// Maßnahmenübersicht aktualisieren in der DB
		/// </summary>
		public void UpdateMaßnahmenübersicht()
		{
			// Sends the whole current state, so every field, not only a changed one, is written
			// back.
			Maßnahmenübersicht m = new Maßnahmenübersicht(this.Id, this.Schulnummer, this.Lehrer, this.Erledigt, this.MaßnahmenArt,
				this.GültigAb);
			MaßnahmenübersichtManager v = new MaßnahmenübersichtManager();
			v.UpdateMaßnahmenübersicht(m);
		}
		/// <summary>
		/// Maßnahme löschen
		/// </summary>
		public void DeleteMaßnahmenübersicht()
		{
			// Nothing is deleted or refreshed unless the user confirms the prompt.
			if (MaßnahmenübersichtListViewModel.Instance().Löschabfrage("Wollen Sie die Maßnahme wirklich löschen?"))
			{
				MaßnahmenübersichtManager v = new MaßnahmenübersichtManager();
				v.DeleteMaßnahmenübersicht(this.Id);
				// After the delete, the start view's current command runs, the shared list is
				// reloaded and MaxIndex is taken from the count of MaßnahmenartList; the teacher
				// master data list is then reloaded.
				StartViewModel.Instance().AktuellesCommand.Execute(null);
				this.Container.MaßnahmenübersichtList = this.Container.GetMaßnahmenübersicht();
				this.Container.MaxIndex = this.Container.MaßnahmenartList.Count;
				LehrerstammdatumListViewModel.Instance().ReloadData();
			}
		}
		/// <summary>
		/// PDF erstellen
		/// </summary>
		public void PrintMaßnahme()
		{
			try
			{
				// Kuerzel "ABC" with type 1 gives "ABC_Gesundmeldung_" plus the day as dd.MM.yyyy
				// plus ".pdf" in DokumentPfad, so a second print on the same day reuses that name.
				string datum = "_" + DateTime.Now.ToString("dd.MM.yyyy") + ".pdf";
				// Types 1, 2 and 3 are handled; any other value creates no file and shows no
				// message.
				if (this.MaßnahmenArt == 1)
				{   //Gesundmeldung
					Common.DruckUndPDF.GesundmeldungDrucken(this.Id, System.IO.Path.Combine(GlobaleEinstellungen.DokumentPfad, this.Kuerzel + "_Gesundmeldung" + datum));
				}
				if (this.MaßnahmenArt == 2 || this.MaßnahmenArt == 3)
				{   //BEM oder LfZ
					Common.DruckUndPDF.BEMundLFZDrucken(this.Id, System.IO.Path.Combine(GlobaleEinstellungen.DokumentPfad, this.Kuerzel + "_Lohnfortzahlung_BEM" + datum));
				}
			}
			catch (Exception ex)
			{
				// Every exception from building the path or printing ends here and is shown to the
				// user, not rethrown.
				MessageBox.Show("Es ist ein Fehler bei der Erstellung der Pdf-Datei aufgetreten:\r\n" + ex.Message);
			}
		}

        /// <summary>
        /// Maßnahme ist erledigt, oder nicht mehr erledigt 
        /// </summary>
        private void MaßnahmeErledigt()
        {
            // Toggling through the property also swaps the image and text before the record is
            // saved.
            this.Erledigt = !this.Erledigt; //toggle
            this.UpdateMaßnahmenübersicht();
        }
		#endregion

		#region ICommand Members
		public ActionCommand UpdateMaßnahmenübersichtCommand
		{
			get
			{
				// Each read of this property creates a new command object.
				return new ActionCommand(
					 b => this.UpdateMaßnahmenübersicht(),    //Execute
					 v => this.IsValid);              //Can Execute

			}
		}
		public ActionCommand DeleteMaßnahmenübersichtCommand
		{
			get
			{
				return new ActionCommand(
					 b => this.DeleteMaßnahmenübersicht(),    //Execute
					 null);              //Can Execute

			}
		}
		public ActionCommand PrintMaßnahmeCommand
		{
			get
			{
				return new ActionCommand(
					 b => this.PrintMaßnahme(),    //Execute
					 null);              //Can Execute

			}
		}
        public ActionCommand MaßnahmeErledigtCommand
        {
            get
            {
                return new ActionCommand(
                     b => this.MaßnahmeErledigt(),    //Execute
                     null);              //Can Execute

            }
        }
		#endregion
        
		#region Detailview
		/// <summary>
		/// alle Details zur Maßnahme anzeigen
		/// </summary>
		/// <param name="maßnahmenübersichtId"></param>
		/// <returns></returns>
		internal ObservableCollection<LehrerkrankheitstagViewModel> GetDetails(int maßnahmenübersichtId)
		{
			// The backing collection is created once and then reused, being cleared on every call.
			if (_details == null)
				_details = new ObservableCollection<LehrerkrankheitstagViewModel>();
			_details.Clear();
			LehrerstammdatumManager lManager = new LehrerstammdatumManager();
			// The full details list is loaded and then filtered in memory by measure id.
			List<Maßnahmendetails> mDetails = (new MaßnahmendetailsManager().MaßnahmendetailsList).Where(d => d.MaßnahmeId == maßnahmenübersichtId).ToList();
            foreach (Maßnahmendetails md in mDetails) 
            {
                // One sick-day lookup is made per detail row.
                LehrerkrankheitstagViewModel ltvm = new LehrerkrankheitstagViewModel(lManager.GetLehrerkrankheitstagById(md.KrankentageId));
                _details.Add(ltvm);
            }
            // The caller gets a new collection sorted by DatumBeginn, separate from _details,
            // which keeps insertion order.
            return new ObservableCollection<LehrerkrankheitstagViewModel>(_details.OrderBy(d => d.DatumBeginn));
		}
		#endregion

	}
}
