using System;
using System.Windows.Input;

namespace TORRADOR.ApplicationTemplate.Common.Commands
{
    /// <summary>
    /// Command that runs an action with the binding's parameter; a can-execute function, when
    /// given, decides CanExecute, otherwise the command can always execute.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private readonly Action<object> _executeMethod;
        private readonly Func<object, bool> _canExecuteFunction;

        public ActionCommand(Action<object> executeMethod)
            : this(executeMethod, null)
        {
        }

        public ActionCommand(Action<object> executeMethod, Func<object, bool> canExecuteFunction)
        {
            _executeMethod = executeMethod;
            _canExecuteFunction = canExecuteFunction;
        }

        /// <summary>
        /// Handlers are kept by WPF's CommandManager, so bound controls ask CanExecute again
        /// whenever it suggests a requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecuteFunction == null || _canExecuteFunction(parameter);
        }

        public void Execute(object parameter)
        {
            _executeMethod(parameter);
        }
    }
}
