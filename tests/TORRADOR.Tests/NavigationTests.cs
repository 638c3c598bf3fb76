/*
 * Tests the navigation base classes through small subclasses. Page raises a transition to the next
 * page through FireTransition. Navigator exposes the protected AddPage and SetCurrentPage and
 * answers Page for both neighbours. The checks cover the TransitionArgs factories, delivery of
 * transitions to IObservable subscribers, refusal of a duplicate page type, and argument checks
 * that run before any page becomes current.
 */
using System;
using System.Collections.Generic;
using TORRADOR.PresentationFramework.Navigation;
using Xunit;

namespace TORRADOR.Tests
{
    public class NavigationTests
    {
        private class Page : NavigateableViewModelBase
        {
            public void Next(object data)
            {
                // FireTransition pushes the args to every subscriber of the page's
                // IObservable<TransitionArgs>.
                FireTransition(TransitionArgs.ToNextPage(data));
            }
        }

        private class Navigator : NavigationViewModelBase
        {
            public void Add<TViewModel>() where TViewModel : INavigateableViewModel
            {
                AddPage<TViewModel>();
            }

            public void Show(Type viewModelType)
            {
                SetCurrentPage(viewModelType, null);
            }

            /// <summary>
            /// Both neighbour types are Page, so previous and next transitions resolve to the same
            /// registered type.
            /// </summary>
            protected override Type GetPrevPageType() { return typeof(Page); }
            protected override Type GetNextPageType() { return typeof(Page); }
        }

        [Fact]
        public void TransitionArgs_FactoriesSetTypeTargetAndData()
        {
            var toPage = TransitionArgs.ToPage<Page>("data");
            Assert.Equal(TransitionType.SpecificPage, toPage.TransitionType);
            Assert.Equal(typeof(Page), toPage.TransitionTarget);
            Assert.Equal("data", toPage.TransitionData);

            // The next and previous factories leave TransitionTarget null, since the navigator
            // chooses the target itself.
            var next = TransitionArgs.ToNextPage();
            Assert.Equal(TransitionType.NextPage, next.TransitionType);
            Assert.Null(next.TransitionTarget);

            var prev = TransitionArgs.ToPrevPage(5);
            Assert.Equal(TransitionType.PrevPage, prev.TransitionType);
            Assert.Null(prev.TransitionTarget);
            Assert.Equal(5, prev.TransitionData);
        }

        [Fact]
        public void FireTransition_ReachesSubscribers()
        {
            var page = new Page();
            var received = new List<TransitionArgs>();
            ((IObservable<TransitionArgs>)page).Subscribe(received.Add);

            page.Next("data");

            Assert.Single(received);
            Assert.Equal(TransitionType.NextPage, received[0].TransitionType);
            Assert.Equal("data", received[0].TransitionData);
        }

        [Fact]
        public void AddPage_ThrowsOnSecondAddOfOneType()
        {
            var navigator = new Navigator();
            navigator.Add<Page>();

            // Registering the same view model type twice throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => navigator.Add<Page>());
        }

        [Fact]
        public void SetCurrentPage_RejectsBadTypesBeforeNavigating()
        {
            var navigator = new Navigator();

            Assert.Throws<ArgumentNullException>(() => navigator.Show(null));
            // Null gives ArgumentNullException and string gives ArgumentException. CurrentPage
            // stays null afterwards, so both checks happen before any navigation.
            Assert.Throws<ArgumentException>(() => navigator.Show(typeof(string)));
            Assert.Null(navigator.CurrentPage);
        }
    }
}
