/*
 * Wraps a parameterless delegate as a command. The base class receives the initial canExecute
 * flag, and each execution ignores the command parameter and runs the delegate.
 */
using System;

namespace TORRADOR.PresentationFramework.Command
{
    public class ActionCommand : CommandBase
    {
        private readonly Action actionToExecute;

        public ActionCommand(Action actionToExecute, bool canExecute = true) : base(canExecute)
        {
            this.actionToExecute = actionToExecute;
        }

        protected override void OnExecute(object parameter)
        {
            // The command parameter is discarded; the delegate takes no arguments.
            actionToExecute();
        }        
    }
}
