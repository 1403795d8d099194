/*
 * Error list window that builds a fresh FehlerlisteViewModel in its constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for FehlerlisteView.xaml
    /// </summary>
    public partial class FehlerlisteView : Window
    {
        public FehlerlisteView()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.FehlerlisteViewModel();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            // Once initialization has finished, the window takes focus itself, so keyboard input
            // goes to it right away.
            this.Focus();
        }
    }
}
