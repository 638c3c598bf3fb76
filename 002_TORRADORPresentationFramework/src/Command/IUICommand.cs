/*
 * Describes a command that also exposes its display data, such as caption, tooltip, images and
 * visibility, and raises property change notifications.
 */
namespace TORRADOR.PresentationFramework.Command {
    using System.Windows.Input;
    using System.ComponentModel;
    using System.Windows.Media;

    public interface IUICommand : ICommand, PropertyChanged.IPropertyChandedNotifier, INotifyPropertyChanged {
        string Caption { get; }
        string ToolTip { get; }
        ImageSource SmallImage { get; }
        ImageSource LargeImage { get; }
        bool IsVisible { get; }
    }
}
