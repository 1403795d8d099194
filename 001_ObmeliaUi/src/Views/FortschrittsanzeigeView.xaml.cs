using System;
using System.Windows;
using System.Windows.Threading;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for FortschrittsanzeigeView.xaml. Die Prüfung läuft im UI-Thread, daher
    /// zeichnen SetText und SetPgbValue das Fenster sofort neu.
    /// </summary>
    public partial class FortschrittsanzeigeView : Window
    {
        public FortschrittsanzeigeView()
        {
            InitializeComponent();
        }

        public void SetText(string text)
        {
            txtSchritt.Text = text;
            Aktualisieren();
        }

        public void SetPgbValue(int wert)
        {
            Fortschrittsbalken.Value = wert;
            Aktualisieren();
        }

        private void Aktualisieren()
        {
            Dispatcher.Invoke(DispatcherPriority.Render, new Action(() => { }));
        }
    }
}
