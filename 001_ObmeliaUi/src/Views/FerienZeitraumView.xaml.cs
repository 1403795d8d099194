using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for FerienZeitraumView.xaml
    /// </summary>
    public partial class FerienZeitraumView : Window
    {
        /// <summary>
        /// Bare window; its DataContext comes from outside, for instance through
        /// FerienZeitraumDialog.BindViewModel.
        /// </summary>
        public FerienZeitraumView()
        {
            InitializeComponent();
        }
    }
}
