using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for HistorieView.xaml
    /// </summary>
    public partial class HistorieView : Window
    {
        /// <summary>
        /// Each window gets its own HistorieViewModel, which loads the whole history, unless
        /// BindViewModel replaces it afterwards.
        /// </summary>
        public HistorieView()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.HistorieViewModel();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
