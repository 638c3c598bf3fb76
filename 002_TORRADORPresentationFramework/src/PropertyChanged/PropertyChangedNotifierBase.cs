/*
 * Gives derived types a PropertyChanged event whose handler list lives in a private delegate
 * field. The field is updated by compare-and-swap loops, so concurrent subscriptions are not lost.
 * The event is raised only through the explicitly implemented FirePropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace TORRADOR.PresentationFramework.PropertyChanged
{
	[DataContract]
	public class PropertyChangedNotifierBase : IPropertyChandedNotifier, INotifyPropertyChanged
	{
		private PropertyChangedEventHandler propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				var caught = propertyChanged;
				var newValue = default(PropertyChangedEventHandler);
				var comparand = default(PropertyChangedEventHandler);
				do
				{
					comparand = caught;
					newValue = (PropertyChangedEventHandler)System.Delegate.Combine(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
			remove
			{
				var caught = propertyChanged;
				var newValue = default(PropertyChangedEventHandler);
				var comparand = default(PropertyChangedEventHandler);
				do
				{
					comparand = caught;
					newValue = (PropertyChangedEventHandler)System.Delegate.Remove(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
		}
		/// <summary>
		/// Being an explicit implementation, this can only be called through an
		/// IPropertyChandedNotifier reference. It reads the field into a local so a concurrent
		/// unsubscribe cannot null it between check and call.
		/// </summary>
		void IPropertyChandedNotifier.FirePropertyChanged(string propertyName)
		{
			var caught = propertyChanged;
			if (caught != null)
			{
				caught(this, new PropertyChangedEventArgs(propertyName));
			}
		}

	}
}
