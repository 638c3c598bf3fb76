/*
 * Keeps a list that raises PropertyChanged and CollectionChanged after every change, and adds bulk
 * loading. Each override of Collection's insert, remove, set and clear calls CheckReentrancy
 * first. It then updates the base list and announces Count and "Item[]", followed by a collection
 * notice. While CollectionChanged handlers run, isBusy is set, so any change attempted from inside
 * such a handler throws.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;  // Collection
using System.Collections.Specialized;  // NotifyCollectionChangedEventArgs
using System.ComponentModel;           // PropertyChangedEventArgs
using System;

namespace TORRADOR.PresentationFramework.Collections
{
	public class BatchObservableCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		/// <summary>
		/// True only while FireCollectionChanged is invoking handlers, and read by CheckReentrancy.
		/// PropertyChanged handlers run without it set.
		/// </summary>
		protected bool isBusy;
		private NotifyCollectionChangedEventHandler collectionChanged;
		private PropertyChangedEventHandler propertyChanged;
		/// <summary>
		/// Lock-free subscribe: the new combined delegate is stored only if the field still holds
		/// the value just read. If another thread changed it meanwhile, CompareExchange returns the
		/// newer list and the loop retries with it, so no subscription is lost.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged
		{
			add
			{
				var caught = collectionChanged;
				var newValue = default(NotifyCollectionChangedEventHandler);
				var comparand = default(NotifyCollectionChangedEventHandler);
				do
				{
					comparand = caught;
					newValue = (NotifyCollectionChangedEventHandler)Delegate.Combine(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref collectionChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
			remove
			{
				var caught = collectionChanged;
				var newValue = default(NotifyCollectionChangedEventHandler);
				var comparand = default(NotifyCollectionChangedEventHandler);
				do
				{
					comparand = caught;
					newValue = (NotifyCollectionChangedEventHandler)Delegate.Remove(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref collectionChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
		}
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
					newValue = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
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
					newValue = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref propertyChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
		}

		/// <summary>
		/// Appends through InsertItem, passing Count as the index, so listeners get one Add notice
		/// per item and then a final Reset. Two items into an empty list give Adds at indexes 0 and
		/// 1, then Reset. Items inserted before an exception stay in the list.
		/// </summary>
		public void AddRange(IEnumerable<T> items)
		{
			CheckReentrancy();

			foreach (var item in items)
			{
				InsertItem(Count, item);
			}

			FirePropertyChanged("Count");
			FirePropertyChanged("Item[]");
			FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		protected override void ClearItems()
		{
			CheckReentrancy();
			base.ClearItems();    // context is 'Collection'
			FirePropertyChanged("Count");
			FirePropertyChanged("Item[]");
			FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
		protected override void InsertItem(int index, T item)
		{
			CheckReentrancy();
			base.InsertItem(index, item); // context is 'Collection'
			FirePropertyChanged("Count");
			FirePropertyChanged("Item[]");
			FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
		}
		protected override void RemoveItem(int index)
		{
			CheckReentrancy();
			// Read before removal so the Remove notice can carry the item that was at index.
			T removedItem = this[index];

			base.RemoveItem(index);       // context is 'Collection'
			FirePropertyChanged("Count");
			FirePropertyChanged("Item[]");
			FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
		}
		protected override void SetItem(int index, T item)
		{
			CheckReentrancy();
			T originalItem = this[index];

			base.SetItem(index, item);    // context is 'Collection'
			// Count is not announced because a replacement leaves the size unchanged. The Replace
			// notice carries both the new and the old item.
			FirePropertyChanged("Item[]");
			FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, originalItem, index));
		}

		protected void FirePropertyChanged(string propertyName)
		{
			// Copying the field to a local first means an unsubscribe on another thread cannot
			// null it between the check and the call.
			var caught = propertyChanged;
			if (caught != null)
			{
				caught(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		protected void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			var caught = collectionChanged;
			if (caught != null)
			{
				// Set the busy flag while the event is fired to guard against reentrancy.
				isBusy = true;
				try
				{
					caught(this, e);
				}
				finally
				{
					isBusy = false; // reset the busy flag once the event is fired.
				}
			}
		}

		protected void CheckReentrancy()
		{
			if (isBusy)
			{
				throw new InvalidOperationException("Collection is busy.");
			}
		}



		// This version does not copy the internal bean pool with new instances but assigns the references to
		// the items in the parameter.
		public void OverwriteWith(IEnumerable<T> items)
		{
			CheckReentrancy();
			// ClearItems raises its own Reset, then each insert raises an Add, and a closing Reset
			// follows. For example, replacing 3 items with 2 gives Reset, two Adds, Reset.
			ClearItems();
			foreach (var item in items)
			{
				InsertItem(Count, item);
			}

			FirePropertyChanged("Count");
			FirePropertyChanged("Item[]");
			FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

	}
}
