using System.Windows;
using Obmelia.Ui.Serviceinterface;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// ChangePasswordView as the IChangePasswordView that ChangePasswordViewModel closes; Close,
    /// ShowDialog and DialogResult come from Window.
    /// </summary>
    public partial class ChangePasswordView : IChangePasswordView
    {
        /// <summary>
        /// Centers the dialog on the given window; anything that is not a Window leaves it without
        /// owner.
        /// </summary>
        public void SetOwner(object window)
        {
            this.Owner = window as Window;
        }
    }
}
