using System.ComponentModel;

namespace Obmelia.Ui.Common
{
    /// <summary>
    /// Basis aller ViewModels: meldet geänderte Eigenschaften an die Bindungen.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Meldet die Änderung der Eigenschaft mit dem übergebenen Namen.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
