/*
 * Closes the change-password view when OK or Cancel is clicked. DialogResult is set before Close,
 * so the caller waiting on ShowDialog sees true for OK and false for Cancel.
 */
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.Dialogs.Views;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;

namespace Obmelia.Ui.ViewModels
{
    public partial class ChangePasswordViewModel
    {
        /// <summary>
        /// The view is passed in through the constructor and used only to set DialogResult and
        /// close it.
        /// </summary>
        private readonly IChangePasswordView _changePasswordView;

        public ChangePasswordViewModel(
            IChangePasswordView changePasswordView)
        {
            this._changePasswordView = changePasswordView;
        }

        /// <summary>
        /// Each read returns a new command bound to the matching click handler.
        /// </summary>
        public ActionCommand OkCommand
        {
            get
            {
                return new ActionCommand(c => this.OkClick());
            }
        }

        public ActionCommand CancelCommand
        {
            get
            {
                return new ActionCommand(c => this.CancelClick());
            }
        }

        public ActionCommand KennwortVergessenCommand
        {
            get
            {
                return new ActionCommand(c => this.KennwortVergessenClick());
            }
        }

        private void CancelClick()
        {
            _changePasswordView.DialogResult = false;
            _changePasswordView.Close();
        }
        private void OkClick()
        {
           
            _changePasswordView.DialogResult = true; 
            _changePasswordView.Close();
        }



    }
}
