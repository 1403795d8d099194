/*
 * Window contracts for the UI, plus a service locator that maps interfaces to implementation
 * types. The View interfaces return a nullable bool from ShowDialog and accept an owner as a plain
 * object. The Dialog interfaces instead receive a view model of any type through BindViewModel and
 * show it without returning a result.
 */
using System.Windows;

namespace Obmelia.Ui.Serviceinterface
{
    public interface IBenutzerView
    {
        void Close();
        bool? ShowDialog();
        /// <summary>
        /// The owner is passed as object, so no window type is fixed here.
        /// </summary>
        void SetOwner(object window);
    }

    public interface IBenutzerDialog
    {
        /// <summary>
        /// Every Dialog interface in this file repeats the same three members: bind a view model,
        /// show, close.
        /// </summary>
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }
    public interface IBenutzerListDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }


    public interface IChangePasswordView
    {
        void Close();
        bool? ShowDialog();
        void SetOwner(object window);
        /// <summary>
        /// Unlike IBenutzerView, this view exposes a settable DialogResult, so code holding only
        /// the interface can set the result.
        /// </summary>
        bool? DialogResult { get;  set; }
    }

    public interface IChangePasswordDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IEinstellungDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IEingabeDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }
    public interface IFerienZeitraumDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IFerienZeitraumListDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IHistorieDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IImportDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface ILogOnDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }
    public interface IFehlerlisteDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IMaßnahmenDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }
    public interface IResetPasswordDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }
    public interface IModalDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IStatistiktabelleListDialog
    {
        void BindViewModel<TViewModel>(TViewModel viewModel);
        void ShowDialog();
        void Close();
    }

    public interface IServiceLocator
    {
        /// <summary>
        /// The constraint makes the compiler reject an implementation type that does not implement
        /// TInterface.
        /// </summary>
        void Register<TInterface, TImplementation>()
            where TImplementation : TInterface;

        /// <summary>
        /// Resolves TInterface to the implementation registered through Register.
        /// </summary>
        TInterface Get<TInterface>();
    }
}
