using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Obmelia.Ui.Views.Controls
{
    /// <summary>
    /// Interaction logic for DataNavigatorControl.xaml
    /// </summary>
    public partial class DataNavigatorControl
    {
        #region Dependency

        /// <summary>
        /// The Dependency property for the selection on the Navigator
        /// </summary>
        public static readonly DependencyProperty SelectedNavigatorIndexProperty = DependencyProperty.Register(
            "SelectedNavigatorIndex", typeof (int), typeof (DataNavigatorControl),
            new PropertyMetadata(0, OnSelectedNavigatorIndexChanged));

        /// <summary>
        /// The Dependency property for the MaxSelectedIndex on the Navigator
        /// </summary>
        public static readonly DependencyProperty MaxSelectedIndexProperty = DependencyProperty.Register(
            "MaxSelectedIndex", typeof (int), typeof (DataNavigatorControl), new PropertyMetadata(0, OnMaxSelectedIndexChanged));

        #endregion Dependency

        #region Constructor

        /// <summary>
        /// Pager for a zero-based record index. MaxSelectedIndex is a record count, not the last
        /// index, so with 5 records the valid indexes are 0 to 4.
        /// </summary>
        public DataNavigatorControl()
        {
            InitializeComponent();
            // Set the DataContext to reference this class for Dependency Property bindings.
            ((FrameworkElement)Content).DataContext = this;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the selected Dataset index.
        /// </summary>
        /// <value>The selected Dataset index.</value>
        public int SelectedNavigatorIndex
        {
            get { return (int)GetValue(SelectedNavigatorIndexProperty); }
            set { SetValue(SelectedNavigatorIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the MaxSelectedIndex.
        /// </summary>
        /// <value>The MaxSelectedIndex.</value>
        public int MaxSelectedIndex
        {
            get { return (int)GetValue(MaxSelectedIndexProperty); }
            set { SetValue(MaxSelectedIndexProperty, value); }
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// Called when Dependency Property MaxSelectedIndex changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnMaxSelectedIndexChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var sndc = (DataNavigatorControl)source;
            sndc.Refresh();
        }
        /// <summary>
        /// Called when Dependency Property SelectedNavigatorIndex changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSelectedNavigatorIndexChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var sndc = (DataNavigatorControl)source;
            sndc.SelectedNavigatorIndex = (int)e.NewValue;
            sndc.Refresh();
        }
        /// <summary>
        /// Re-derives button states and the position text from the two properties. It must run
        /// after every change to either property, since nothing else keeps the buttons in step.
        /// </summary>
        private void Refresh()
        {
            // With 5 records, index 4 is >= 5 - 1, so Next and Last are disabled. With no records
            // (max 0), index 0 is >= -1, so they are disabled as well.
            if (SelectedNavigatorIndex >= MaxSelectedIndex - 1)
            {
                buttonNext.IsEnabled = false;
                buttonLast.IsEnabled = false;
            }
            else
            {
                buttonNext.IsEnabled = true;
                buttonLast.IsEnabled = true;
            }

            // Index -1 means no selection and also falls here, so First and Prev are disabled.
            if (SelectedNavigatorIndex <= 0)
            {
                buttonFirst.IsEnabled = false;
                buttonPrev.IsEnabled = false;
            }
            else
            {
                buttonFirst.IsEnabled = true;
                buttonPrev.IsEnabled = true;
            }
            // Shows an empty box when there is no selection or no records, rather than something
            // like "0 von 0".
            if (SelectedNavigatorIndex == -1 || MaxSelectedIndex == 0)
            {
                DSAnzeige.Text = "";
            }
            else
            {
                // Shown one-based: index 2 of 5 records reads "3 von 5".
                DSAnzeige.Text = (SelectedNavigatorIndex + 1).ToString() + " von " + MaxSelectedIndex.ToString();
            }
        }
        /// <summary>
        /// Handles Next, Prev, First, Last - Button click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnNavButtonClick(object sender, RoutedEventArgs e)
        {
            var btn = ((Button)sender);
            if (btn.Name == "buttonFirst")
            {
                SelectedNavigatorIndex = 0;
            } 
            else if (btn.Name == "buttonPrev")
            {
                if (SelectedNavigatorIndex>0 ) SelectedNavigatorIndex--;
            }
            else if (btn.Name == "buttonNext")
            {
                if (SelectedNavigatorIndex < MaxSelectedIndex - 1) SelectedNavigatorIndex++;
            }
            else if (btn.Name == "buttonLast")
            {
                // With no records this sets the index to -1, which Refresh shows as an empty box.
                SelectedNavigatorIndex = MaxSelectedIndex - 1;
            }
            // Refresh is called explicitly as well. When the index does not change, for example
            // First pressed while already at 0, no change callback runs.
            Refresh();
        }
        /// <summary>
        /// Handles KeyDown event for the Text-Control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void DSAnzeige_KeyDown(object sender, KeyEventArgs e)
        {
            // The user types a one-based number and presses Return. Escape drops the typed text by
            // redrawing the current position.
            if (e.Key == Key.Return)
            {
                int i = 0;
                if (int.TryParse(DSAnzeige.Text, out i))
                {
                    // Converts to zero-based: typing "3" selects index 2.
                    i -= 1;
                    // Out-of-range or non-numeric input is ignored, and Refresh below puts the
                    // current text back.
                    if (i >= 0 && i < MaxSelectedIndex)
                    {
                        SelectedNavigatorIndex = i;
                    }
                }
                Refresh();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                Refresh();
                e.Handled = true;
            }
        }
        #endregion
    }
}
