/*
 * Checks which CollectionChanged and PropertyChanged notices BatchObservableCollection raises for
 * bulk and single changes. It also checks that handlers cannot change the collection while it is
 * raising them. Each test fills the collection first and only then attaches a recorder, so the
 * starting items raise nothing that gets counted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using TORRADOR.PresentationFramework.Collections;
using Xunit;

namespace TORRADOR.Tests
{
    public class BatchObservableCollectionTests
    {
        /// <summary>
        /// Events are appended in the order they are raised, which lets tests compare whole action
        /// sequences.
        /// </summary>
        private static List<NotifyCollectionChangedEventArgs> RecordChanges(BatchObservableCollection<string> collection)
        {
            var events = new List<NotifyCollectionChangedEventArgs>();
            collection.CollectionChanged += (s, e) => events.Add(e);
            return events;
        }

        [Fact]
        public void AddRange_RaisesAddPerItemThenReset()
        {
            // The initializer adds "a" before RecordChanges subscribes, so only the AddRange
            // notices are recorded.
            var collection = new BatchObservableCollection<string> { "a" };
            var events = RecordChanges(collection);

            collection.AddRange(new[] { "b", "c" });

            Assert.Equal(new[] { "a", "b", "c" }, collection);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset },
                events.Select(e => e.Action).ToArray());
            // "a" holds index 0, so "b" and "c" are reported at indexes 1 and 2.
            Assert.Equal(new[] { 1, 2 }, events.Take(2).Select(e => e.NewStartingIndex));
        }

        [Fact]
        public void OverwriteWith_RaisesResetAddsThenReset()
        {
            var collection = new BatchObservableCollection<string> { "a", "b" };
            var events = RecordChanges(collection);

            // The expected order is a Reset for clearing "a" and "b", an Add for "x", then a
            // closing Reset.
            collection.OverwriteWith(new[] { "x" });

            Assert.Equal(new[] { "x" }, collection);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset },
                events.Select(e => e.Action).ToArray());
        }

        [Fact]
        public void SingleChanges_RaiseTheirOwnNotices()
        {
            var collection = new BatchObservableCollection<string> { "a", "b" };
            var events = RecordChanges(collection);
            var names = new List<string>();
            collection.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            // Replacing index 1 is a single change, so it raises one Replace notice carrying both
            // the new and old items. It raises exactly one PropertyChanged, for "Item[]", because
            // the count stays the same.
            collection[1] = "c";
            Assert.Equal(NotifyCollectionChangedAction.Replace, events[0].Action);
            Assert.Equal("c", events[0].NewItems[0]);
            Assert.Equal("b", events[0].OldItems[0]);
            Assert.Equal(new[] { "Item[]" }, names);

            collection.RemoveAt(0);
            Assert.Equal(NotifyCollectionChangedAction.Remove, events[1].Action);
            Assert.Equal("a", events[1].OldItems[0]);
            Assert.Equal(0, events[1].OldStartingIndex);
        }

        [Fact]
        public void Handlers_CannotChangeTheCollectionWhileNotified()
        {
            var collection = new BatchObservableCollection<string>();
            Exception caught = null;
            // Record.Exception captures the nested Add's exception inside the handler, so the
            // outer Add still completes.
            NotifyCollectionChangedEventHandler reentrant = (s, e) => caught = Record.Exception(() => collection.Add("again"));
            collection.CollectionChanged += reentrant;

            collection.Add("a");
            Assert.IsType<InvalidOperationException>(caught);
            Assert.Equal(new[] { "a" }, collection);

            collection.CollectionChanged -= reentrant;
            NotifyCollectionChangedEventHandler throwing = (s, e) => { throw new ApplicationException(); };
            collection.CollectionChanged += throwing;
            // The handler's exception reaches the caller, yet "b" stays in the collection. The
            // later Add of "c" succeeds, so the reentrancy block is released even when a handler
            // throws.
            Assert.Throws<ApplicationException>(() => collection.Add("b"));
            collection.CollectionChanged -= throwing;

            collection.Add("c");
            Assert.Equal(new[] { "a", "b", "c" }, collection);
        }
    }
}
