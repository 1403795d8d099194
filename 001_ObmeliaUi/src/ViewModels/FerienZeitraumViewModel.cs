/*
 * Wraps one Business.FerienZeitraum record for a dialog, copying its fields into properties that
 * raise change notifications and keeping a memberwise snapshot for undo. Commands drive saving,
 * deleting, cancelling and opening the edit dialog; saving either adds a new record (Modus.New) or
 * updates the existing one (Modus.Edit) through a FerienZeitraumManager. After a change, the
 * shared FerienZeitraumListViewModel singleton is marked dirty and its MinDatum/MaxDatum range is
 * widened to cover the affected dates. After an add or a delete, its list is also reloaded. Field
 * checks for the bound dialog come through IDataErrorInfo.
 */
using Obmelia.Ui.Common;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;
using System;
using System.Collections.ObjectModel;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Viewmodel für die FerienZeitraum-Daten
    /// </summary>
    public class FerienZeitraumViewModel : ViewModel, System.ComponentModel.IDataErrorInfo
    {
        private int _id;
        private int _schulnummer;
        private DateTime _beginn;
        private DateTime _ende;
        private int _freizeitArt;
        private int _iD_Tabs;
        private string _beschreibung;
        /// <summary>
        /// Set only by ShowEditDialog; Undo and the Edit branch of UpdateFerienZeitraum call Close
        /// on it, so in Edit mode they expect the dialog to have been opened through ShowEditDialog
        /// first.
        /// </summary>
        private IFerienZeitraumDialog dialog;

        /// <summary>
        /// Decides whether UpdateFerienZeitraum adds or updates, and whether Undo restores the
        /// fields or just closes the add dialog; ShowEditDialog sets it to Edit.
        /// </summary>
        private Modus _modus;
        /// <summary>
        /// Held only for binding; the methods here reach the list through Container, which always
        /// returns the singleton instead of this field.
        /// </summary>
        private FerienZeitraumListViewModel _ferienZeitraumListe;
        /// <summary>
        /// Shallow copy taken by MemberwiseClone after the record constructor fills the fields and
        /// again after each edit save. Undo copies fields back from it, and the edit save uses it
        /// to mark the old date range as changed. It stays null when only the parameterless
        /// constructor runs.
        /// </summary>
        private FerienZeitraumViewModel originalValue;
        private ObservableCollection<Business.FreizeitArt> freizeitArten;

        /// <summary>
        /// Dialogs-Property
        /// </summary>
        public ObservableCollection<Dialogs.ViewModels.IDialogViewModel> Dialogs
        {
            get
            {
                return _Dialogs;
            }
        }
        /// <summary>
        /// Error message boxes are shown by passing this collection to their Show method.
        /// </summary>
        private ObservableCollection<Dialogs.ViewModels.IDialogViewModel> _Dialogs = new ObservableCollection<Dialogs.ViewModels.IDialogViewModel>();

        /// <summary>
        /// Internal Standardkonstruktor
        /// </summary>
        internal FerienZeitraumViewModel()
        {
            // The catalogue of FreizeitArt choices is loaded once per instance, including for
            // every instance built through the record constructor, which chains here.
            freizeitArten = new ObservableCollection<Business.FreizeitArt>(Business.Stammdatenkataloge.GetFreizeitArtList());
        }

        /// <summary>
        /// Konstruktor zum Erstellen des Objektes anhand eines FerienZeitraums-Objekts
        /// </summary>
        /// <param name="ferienZeitraum"></param>
        public FerienZeitraumViewModel(Business.FerienZeitraum ferienZeitraum)
            : this()
        {
            // Values go through the property setters, so change notifications fire during
            // construction as well.
            Id = ferienZeitraum.Id;
            Schulnummer = ferienZeitraum.Schulnummer;
            Beginn = ferienZeitraum.Beginn;
            Ende = ferienZeitraum.Ende;
            FreizeitArt = ferienZeitraum.FreizeitArt;
            ID_Tabs = ferienZeitraum.ID_Tabs;
            Beschreibung = ferienZeitraum.Beschreibung;

            // Taken after every setter so the snapshot holds the loaded values; MemberwiseClone
            // copies field references, so the snapshot shares the freizeitArten collection and the
            // dialog reference with this instance.
            originalValue = (FerienZeitraumViewModel)MemberwiseClone();
        }

        /// <summary>
        /// Public getter für die Id
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// Public Getter/Setter für die Schulnummer
        /// </summary>
        public int Schulnummer
        {
            get
            {
                return _schulnummer;
            }
            set
            {
                _schulnummer = value;
                OnPropertyChanged("Schulnummer");
            }
        }
        /// <summary>
        /// Public Getter/Setter für den Freizeitbeginn
        /// </summary>
        public DateTime Beginn
        {
            get
            {
                return _beginn;
            }
            set
            {
                _beginn = value;
                OnPropertyChanged("Beginn");
            }
        }
        /// <summary>
        /// Public Getter/Setter für das Freizeitende
        /// </summary>
        public DateTime Ende
        {
            get
            {
                return _ende;
            }
            set
            {
                _ende = value;
                OnPropertyChanged("Ende");
            }
        }
        /// <summary>
        /// Public Getter/Setter für Freizeitart
        /// </summary>
        public int FreizeitArt
        {
            get
            {
                return _freizeitArt;
            }
            set
            {
                _freizeitArt = value;
                OnPropertyChanged("FreizeitArt");
            }
        }

        /// <summary>
        /// Public Getter für die Freizeitart als Text
        /// </summary>
        public string FreizeitArtText
        {
            get
            {
                // Looked up in the catalogue on every read from the current numeric FreizeitArt;
                // nothing is cached.
                return Business.Stammdatenkataloge.GetFreizeitArt(FreizeitArt);
            }
        }
        /// <summary>
        /// Public Getter/Setter der ID_Tabs
        /// </summary>
        public int ID_Tabs
        {
            get
            {
                return _iD_Tabs;
            }
            set
            {
                _iD_Tabs = value;
                OnPropertyChanged("ID_Tabs");
            }
        }
        /// <summary>
        /// Public Getter/Setter für die Beschreibung
        /// </summary>
        public string Beschreibung
        {
            get
            {
                return _beschreibung;
            }
            set
            {
                _beschreibung = value;
                OnPropertyChanged("Beschreibung");
            }
        }
        /// <summary>
        /// Public Getter/Setter für den Modus, in dem der Dialog angezeigt werden soll
        /// </summary>
        public Modus Modus
        {
            get
            {
                return _modus;
            }

            set
            {
                _modus = value;
            }
        }

        /// <summary>
        /// Verweis auf die Instanz der FerienZeitraum-Liste
        /// </summary>
        public FerienZeitraumListViewModel Container
        {
            get
            {
                // Each read asks FerienZeitraumListViewModel.Instance() again, so every method
                // here works on whatever singleton exists at call time.
                return FerienZeitraumListViewModel.Instance(); 
            }
        }
        /// <summary>
        /// Ferienzeitraum-Liste, die von diesem Objekt  verwaltet wird
        /// </summary>
        public FerienZeitraumListViewModel FerienZeitraumListe
        {
            get
            {
                return _ferienZeitraumListe;
            }
            set
            {
                _ferienZeitraumListe = value;
                OnPropertyChanged("FerienZeitraumListe");
            }
        }
        /// <summary>
        /// Menge der Freizeitarten
        /// </summary>
        public ObservableCollection<Business.FreizeitArt> FreizeitArten
        {
            get
            {
                return freizeitArten;
            }
            set
            {
                freizeitArten = value;
            }
        }

        private void ShowEditDialog()
        {
            Modus = Modus.Edit;
            // The dialog is resolved from the ServiceProvider and bound to this object, so its
            // fields edit this instance directly and Undo must copy the snapshot back on cancel.
            dialog = ServiceProvider.Instance.Get<IFerienZeitraumDialog>();
            dialog.BindViewModel(this);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Saves according to Modus; any other Modus value does nothing.
        /// </summary>
        private void UpdateFerienZeitraum()
        {
            Business.FerienZeitraumManager manager = new Business.FerienZeitraumManager();

            if (Modus == Modus.New)
            {
                try
                {
                    // Only this add call and the list refresh are inside the try; the fifth
                    // argument is passed as 0 rather than ID_Tabs.
                    manager.AddFerienZeitraum(Schulnummer, Beginn, Ende, FreizeitArt, 0, Beschreibung);

                    // Reloads the whole list so the new record appears, then sets MaxIndex to the
                    // new count.
                    Container.FerienZeitraumList = Container.GetFerienZeiträume();
                    Container.MaxIndex = Container.FerienZeitraumList.Count;
                    Container.IsDirty = true;
                }
                catch (Exception e)
                {
                    // On failure the message is shown in Dialogs and the method returns before the
                    // date range is widened or the dialog is closed.
                    MessageBoxViewModel box = new MessageBoxViewModel("", "")
                    {
                        Message = "Es ist folgender Fehler aufgetreten: " + e.Message
                    };
                    box.Show(Dialogs);
                    return;
                }
                // Runs only when adding succeeded; after a failure the add dialog stays open with
                // the input.
                AenderungszeitraumFestlegen();
                Container.CloseAddDialog();
            }
            else if (Modus == Modus.Edit)
            {
                // Unlike the New branch, this call has no try/catch, so an exception leaves the
                // method before the range update, snapshot and Close, and propagates out of the
                // command.
                manager.UpdateFerienZeitraum(new Business.FerienZeitraum()
                {
                    Id = this.Id = this.Id,
                    Schulnummer = this.Schulnummer = this.Schulnummer,
                    Beginn = this.Beginn = this.Beginn,
                    Ende = this.Ende = this.Ende,
                    FreizeitArt = this.FreizeitArt = this.FreizeitArt,
                    ID_Tabs = this.ID_Tabs = this.ID_Tabs,
                    Beschreibung = this.Beschreibung = this.Beschreibung
                });

                // The dates the period covered before count as changed as well as the new ones.
                originalValue.AenderungszeitraumFestlegen();
                AenderungszeitraumFestlegen();
                // A fresh snapshot makes a later Cancel restore the values just saved rather than
                // those loaded at construction.
                originalValue = (FerienZeitraumViewModel)MemberwiseClone();
                Container.IsDirty = true;
                dialog.Close();
            }
        }

        /// <summary>
        /// Löscht das angezeigte Objekt
        /// </summary>
        public void DeleteFerienZeitraum()
        {
            // Deletes by Id, widens the container range with this period's dates, then reloads the
            // list and its count; no confirmation is asked here.
            Business.FerienZeitraumManager manager = new Business.FerienZeitraumManager();
            manager.DeleteFerienZeitraum(this.Id);

            AenderungszeitraumFestlegen();
            Container.FerienZeitraumList = Container.GetFerienZeiträume();
            Container.MaxIndex = Container.FerienZeitraumList.Count;
        }

        /// <summary>
        /// In Edit mode the fields go back through the setters so bound controls refresh before the
        /// edit dialog closes; in any other mode nothing is restored and only the add dialog is
        /// closed.
        /// </summary>
        private void Undo()
        {
            if (Modus == Modus.Edit)
            {
                Id = originalValue.Id;
                Schulnummer = originalValue.Schulnummer;
                Beginn = originalValue.Beginn;
                Ende = originalValue.Ende;
                FreizeitArt = originalValue.FreizeitArt;
                ID_Tabs = originalValue.ID_Tabs;
                Beschreibung = originalValue.Beschreibung;

                dialog.Close();
            }
            else
            {
                Container.CloseAddDialog();
            }
        }

        /// <summary>
        /// Geänderte Zeiträume im Container ablegen
        /// </summary>
        private void AenderungszeitraumFestlegen()
        {
            // The range only grows here. Example: with MinDatum on day 10 and MaxDatum on day 20,
            // a period from day 5 to day 15 moves MinDatum to day 5 and leaves MaxDatum at day 20.
            Container.IsDirty = true;
            if (Container.MinDatum > Beginn)
            {
                Container.MinDatum = Beginn;
            }
            if (Container.MaxDatum < Ende)
            {
                Container.MaxDatum = Ende;
            }
        }

        #region Commands

        /// <summary>
        /// Command zum Speichern des aktuellen Objekts in der Datenbank
        /// </summary>
        public ActionCommand UpdateFerienZeitraumCommand
        {
            get
            {
                // Every read of this property builds a new ActionCommand around the private
                // method; the same holds for the other commands below.
                return new ActionCommand((b) =>
                {
                    UpdateFerienZeitraum();
                });
            }
        }

        /// <summary>
        /// Command zum Löschen des aktuellen Objekts
        /// </summary>
        public ActionCommand DeleteCommand
        {
            get
            {
                return new ActionCommand((b) =>
                {
                    DeleteFerienZeitraum();
                });
            }
        }

        /// <summary>
        /// Command, um den Dialog zu schließen
        /// </summary>
        public ActionCommand CancelCommand
        {
            get
            {
                return new ActionCommand((b) =>
                {
                    Undo();
                });
            }
        }

        /// <summary>
        /// Command, welches den Bearbeitungsdialog anzeigt
        /// </summary>
        public ActionCommand ShowEditCommand
        {
            get
            {
                return new ActionCommand((b) =>
                {
                    ShowEditDialog();
                });
            }
        }

        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// Returns null for valid values and for any column not listed, so only Beschreibung (null,
        /// empty or whitespace fails) and FreizeitArt (0 fails, meaning none chosen) are checked.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "Beschreibung":
                        if (string.IsNullOrWhiteSpace(this.Beschreibung))
                            result = "Es muss eine Beschriebung vorhanden sein.";
                        break;
                    case "FreizeitArt":
                        if (this.FreizeitArt == 0)
                            result = "Die Freizeitart muss angegeben werden.";
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Always empty, so no object-level error is reported; only the per-column messages above
        /// are.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion

    }
}
