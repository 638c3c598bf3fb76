/*
 * A command that can never run: CanExecute always returns false, CanExecuteChanged ignores its
 * subscribers, and Execute throws if it is called anyway.
 */
using System.Windows.Input;

namespace TORRADOR.ApplicationTemplate.Common.Controls
{
    public class NullCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return false;
        }

        public event System.EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter) { throw new System.NotImplementedException("NullCommand cannot be executed."); }
    }
}
