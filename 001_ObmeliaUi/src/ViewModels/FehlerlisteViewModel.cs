/*
 * Exposes the entries of ImportPL.PlListe as an observable list for a view, together with a
 * selected index, the list's count and a command that prints the list to a PDF. The constructor
 * fills FehlerList first, which MaxIndex relies on when it reads Count.
 */
using System.Collections.ObjectModel;
using Obmelia.Ui.Common;
using Obmelia.Ui.Validations;
using System.ComponentModel.DataAnnotations;
using Obmelia.Business;

namespace Obmelia.Ui.ViewModels
{
    public class FehlerlisteViewModel : ViewModel
    {
        private int _maxIndex;
        private int _selectedIndex;
        private ObservableCollection<Fehler> fehlerList;
        public ObservableCollection<Fehler> FehlerList
        {
            get { return fehlerList; }
            set { fehlerList = value; OnPropertyChanged("FehlerList"); }
        }
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; OnPropertyChanged("SelectedIndex");}
        }
        public int MaxIndex
        {
            get { return FehlerList.Count; }
            set { _maxIndex = value; OnPropertyChanged("MaxIndex");}
        }

        public FehlerlisteViewModel()
        {
            FehlerList = GetFehlerliste();
        }

        /// <summary>
        /// Reuses the existing collection when there is one, clearing and re-adding in place so
        /// holders of this instance get Reset and Add notifications; an empty PlListe leaves it
        /// empty.
        /// </summary>
        internal ObservableCollection<Fehler> GetFehlerliste()
        {
            if (fehlerList == null)
                fehlerList = new ObservableCollection<Fehler>();
            fehlerList.Clear();
            foreach (var Fehler in ImportPL.PlListe)
            {
                fehlerList.Add(Fehler);
            }

            return fehlerList;
        }

        public ActionCommand PrintCommand
        {
            get
            {
                return new ActionCommand(x =>
                {
                    Drucken();
                }, null
                    );
            }
        }
        private void Drucken()
        {
            // Output path is Fehlerliste.pdf inside the DatenbankPfad folder.
            DruckUndPDF.FehlerlisteDrucken(System.IO.Path.Combine(GlobaleEinstellungen.DatenbankPfad, "Fehlerliste.pdf"));
        }
    }
}
