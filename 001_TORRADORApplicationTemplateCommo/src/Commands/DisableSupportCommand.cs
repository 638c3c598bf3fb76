using System.ComponentModel;

namespace TORRADOR.ApplicationTemplate.Common.Commands
{
    /// <summary>
    /// A class to help commands who need the IsEnabled and needs to PropertyChanged.
    /// </summary>
    public class DisableSupportCommand : ActionCommand
    {
        /// <summary>
        /// A new command starts disabled.
        /// </summary>
        private bool _isEnabled = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public DisableSupportCommand(System.Action<object> executeMethod)
            : base(executeMethod)
        {
        }

        public DisableSupportCommand(System.Action<object> executeMethod, System.Func<object, bool> canExecuteFunction)
            : base(executeMethod, canExecuteFunction)
        {
        }

        /// <summary>
        /// IsEnabled property, notifies listeners when it changes
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            // Listeners are notified on every set, even when the value is unchanged.
            set
            {
                _isEnabled = value;
                this.FirePropertyChanged("IsEnabled");
            }
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
