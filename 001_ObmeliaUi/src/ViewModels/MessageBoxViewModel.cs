using System;
using System.Collections.Generic;
using Obmelia.Ui.Dialogs.Presenters;
using Obmelia.Ui.Dialogs.ViewModels;
using System.Windows;
using Obmelia.Ui.ViewModels;
using Obmelia.Ui.Common;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Dialog model that is shown by adding it to a collection the dialog host observes.
    /// </summary>
    public class MessageBoxViewModel : IDialogViewModel
    {
        #region Properties
        private string _Caption = "";
        public string Caption
        {
            get { return _Caption;}
            set { _Caption = value;}
        }
        
        private string _Message = "";
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private MessageBoxButton _Buttons;
        public MessageBoxButton Buttons
        {
            get { return _Buttons; }
            set { _Buttons = value; }
        }

        private MessageBoxImage _Image;
        public MessageBoxImage Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        private MessageBoxResult _Result;
        public MessageBoxResult Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
        #endregion

        #region Constructors
        public MessageBoxViewModel(string message = "", string caption = "")
        {
            this.Message = message;
            this.Caption = caption;
        }
        #endregion
     
        /// <summary>
        /// MessageBox anzeigen
        /// </summary>
        public System.Windows.MessageBoxResult Show(System.Collections.Generic.IList<IDialogViewModel> collection)
        {
            // The dialog host shows the dialog modally when it is added, so Result holds the
            // user's choice when Add returns.
            try
            {
                collection.Add(this);
                return this.Result;
            }
            catch (Exception)
            {
                // If adding fails, the message is shown here directly, so the caller still gets
                // the user's choice.
                new MessageBoxPresenter().Show(this);
                return this.Result;
            }
        }
    }
}
