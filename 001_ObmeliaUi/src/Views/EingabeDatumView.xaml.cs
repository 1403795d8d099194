/*
 * A dialog whose OK and cancel buttons both only close it, so this code keeps no flag telling the
 * caller which button was used.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for EingabeDatumView.xaml
    /// </summary>
    public partial class EingabeDatumView : Window
    {
        public EingabeDatumView()
        {
            InitializeComponent();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
