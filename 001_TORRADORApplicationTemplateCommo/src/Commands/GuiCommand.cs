using TORRADOR.PresentationFramework.PropertyChanged;
using System;
using System.ComponentModel;

namespace TORRADOR.ApplicationTemplate.Common.Commands
{
    /// <summary>
    /// Class for Commands with Gui elements
    /// </summary>
    public class GuiCommand : DisableSupportCommand, IGuiCommand, IPropertyChandedNotifier, INotifyPropertyChanged
    {
        private string _title;
        private string _tooltip;
        /// <summary>
        /// This field starts true while the base field starts false. The new IsEnabled hides the
        /// base one, so code holding a DisableSupportCommand reference reads and writes the base
        /// value instead.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isVisible = true;

        public GuiCommand(Action<object> executeMethod, Func<object, bool> canExecuteFunction)
          : base(executeMethod, canExecuteFunction)
        {
        }

        /// <summary>
        /// IsEnabled property, notifies listeners when it changes
        /// </summary>
        public new bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                // Every set notifies listeners, even when the value did not change.
                PropertyChangedService.FirePropertyChanged(this, t => t.IsEnabled);
            }
        }

        /// <summary>
        /// Title property, mark that command with a name
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                PropertyChangedService.FirePropertyChanged(this, t => t.Title);
            }
        }

        /// <summary>
        /// Tooltip property, text shown as tooltip for that command
        /// </summary>
        public string Tooltip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                _tooltip = value;
                PropertyChangedService.FirePropertyChanged(this, t => t.Tooltip);
            }
        }

        /// <summary>
        /// Is GuiCommand visible?
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                PropertyChangedService.FirePropertyChanged(this, t => t.IsVisible);
            }
        }
    }
}
