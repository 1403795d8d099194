using System;
using System.Windows.Input;

namespace Obmelia.Ui.Common
{
    /// <summary>
    /// Command, das einen Delegaten ausführt. Ob es ausführbar ist, wird bei jeder Anfrage des
    /// CommandManagers neu geprüft, da die ViewModels CanExecuteChanged nicht selbst auslösen.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        #region Constructors

        public ActionCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Ohne canExecute (null) ist das Command immer ausführbar.
        /// </summary>
        public ActionCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
