/*
 * Extension helpers that refer to properties by lambda instead of by string. One raises a change
 * notification for the selected property's name. The other turns PropertyChanged events for a
 * single property into an observable stream of its new values.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Linq;

namespace TORRADOR.PresentationFramework.PropertyChanged
{
    public static class PropertyChangedService
    {
        public static void FirePropertyChanged<TObject, TPropType>(this TObject obj, Expression<Func<TObject, TPropType>> propertySelector)
            where TObject : class, IPropertyChandedNotifier
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            // The property name is taken from the selector expression, so m => m.CurrentPage
            // raises "CurrentPage".
            obj.FirePropertyChanged(ExpressionHelper.ExtractPropertyInfo(propertySelector).Name);
        }

        public static IObservable<TPropType> FromPropertyChanged<TObject, TPropType>(this TObject source,
            Expression<Func<TObject, TPropType>> propertySelector) where TObject:class, INotifyPropertyChanged
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            var property = ExpressionHelper.ExtractPropertyInfo(propertySelector);
            // Each subscriber attaches its own handler to PropertyChanged, and disposing the
            // subscription detaches it. Notifications for other names, including null, are
            // dropped. The value is read by reflection from source when the event fires, so the
            // stream yields the property's current value.
            return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    ToPropertyChangedEventHandler,
                    h => source.PropertyChanged += h, h => source.PropertyChanged -= h)
                .Where(ev => ev.EventArgs.PropertyName == property.Name)
                .Select(ev => (TPropType)property.GetValue(source, null));
        }

        /// <summary>
        /// Adapts the generic handler Rx supplies into the PropertyChangedEventHandler delegate
        /// type that the event requires.
        /// </summary>
        private static PropertyChangedEventHandler ToPropertyChangedEventHandler(EventHandler<PropertyChangedEventArgs> h)
        {
            return new PropertyChangedEventHandler(h.Invoke);
        }
    }
}
