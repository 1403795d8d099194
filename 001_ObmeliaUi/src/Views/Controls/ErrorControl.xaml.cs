using System.Windows;
using System.Windows.Controls;


namespace Obmelia.Ui.Views.Controls
{
    /// <summary>
    /// Interaction logic for ErrorControl.xaml
    /// </summary>
    public partial class ErrorControl
    {
        #region Dependency

        /// <summary>
        /// The Dependency property for the Errortitle 
        /// </summary>
        public static readonly DependencyProperty FehlertitelProperty = DependencyProperty.Register("Fehlertitel",
            typeof (string), typeof (ErrorControl), new PropertyMetadata("", OnFehlertitelChanged));

        /// <summary>
        /// The Dependency property for the Errortext
        /// </summary>
        public static readonly DependencyProperty DetailFehlertextProperty =
            DependencyProperty.Register("DetailFehlertext", typeof (string), typeof (ErrorControl),
                new PropertyMetadata("", OnDetailFehlertextChanged));

        #endregion Dependency

        #region Constructor

        /// <summary>
        /// The banner is hidden while the title is empty or whitespace. The detail text alone never
        /// makes it visible.
        /// </summary>
        public ErrorControl()
        {
            InitializeComponent();
            // Set the DataContext to reference this class for Dependency Property bindings.
            ((FrameworkElement)Content).DataContext = this;
            // Here the properties still hold their defaults unless a local value was already set,
            // so the banner normally starts hidden. Later values arrive through the change
            // callbacks.
            if (string.IsNullOrWhiteSpace(Fehlertitel))
            {
                // Hidden, not Collapsed, so the banner keeps its layout space and the surrounding
                // layout does not shift when an error appears.
                Visibility = Visibility.Hidden;
            }
            else
            {
                // Set the Error Texts to the current Value of Detail-/Errortext.
                // (Binding and Control-Initialization)
                ErrText.Text = DetailFehlertext;
                ErrTitle.Text = Fehlertitel;
            }
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the Errortitle.
        /// </summary>
        /// <value>The Errortitle.</value>
        public string Fehlertitel
        {
            get { return (string) GetValue(FehlertitelProperty); }
            set { SetValue(FehlertitelProperty, value); }
        }
        /// <summary>
        /// Gets or sets the Errortext.
        /// </summary>
        /// <value>The Errortext.</value>
        public string DetailFehlertext
        {
            get { return (string) GetValue(DetailFehlertextProperty); }
            set { SetValue(DetailFehlertextProperty, value); }
        }

        #endregion Properties

        #region Events
        /// <summary>
        /// Called when Dependency Property fehlertitel changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnFehlertitelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var sndc = (ErrorControl) source;
            // A null value is treated as empty and hides the banner.
            var newValue = e.NewValue as string ?? string.Empty;
            if (string.IsNullOrWhiteSpace(newValue))
            {
                sndc.Visibility = Visibility.Hidden;
            }
            else
            {
                // The title text is only updated while it is non-blank. When hidden, the old text
                // stays in ErrTitle but is not visible.
                sndc.ErrTitle.Text = newValue;
                sndc.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Called when Dependency Property detailFehlertext changed.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnDetailFehlertextChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var dnc = (ErrorControl)source;
            // Updates the text even while the banner is hidden, so it is ready when a title
            // arrives.
            dnc.ErrText.Text = e.NewValue as string ?? string.Empty;
        }
        #endregion
    }
}
