/*
 * Lets outside code raise PropertyChanged for a given property name.
 */
namespace TORRADOR.PresentationFramework.PropertyChanged {
    using System.ComponentModel;

    public interface IPropertyChandedNotifier : INotifyPropertyChanged {
        void FirePropertyChanged(string propertyName);
    }
}
