/*
 * Base view model that hosts one current page and switches pages when that page publishes a
 * TransitionArgs. SetCurrentPage runs a fixed sequence. It unsubscribes from the old page, raises
 * the Before hooks, and resolves or creates the next page. It then subscribes to the next page's
 * requests on the dispatcher and publishes CurrentPage. Last, it raises the After hooks.
 * Subclasses register page types, decide which type counts as next or previous, and may supply
 * existing instances through TryGetViewModelInstance.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using TORRADOR.PresentationFramework.PropertyChanged;

namespace TORRADOR.PresentationFramework.Navigation
{
    public abstract class NavigationViewModelBase : PropertyChangedNotifierBase
    {
        /// <summary>
        /// Holds registered page types. Only ContainsPage and AddPage read it; SetCurrentPage does
        /// not check it.
        /// </summary>
        private readonly HashSet<Type> pagesMap = new HashSet<Type>();       
        /// <summary>
        /// This is changed only through the CurrentPage setter, so every change raises
        /// PropertyChanged.
        /// </summary>
        private INavigateableViewModel currentPage;
        /// <summary>
        /// This is the subscription to the current page's navigation requests, kept so it can be
        /// disposed on the next switch.
        /// </summary>
        private IDisposable navigationRequestSubs;

        #region Public Properties

        public INavigateableViewModel CurrentPage
        {
            get { return currentPage; }
            private set
            {
                currentPage = value;
                this.FirePropertyChanged(m => m.CurrentPage);               
            }
        }

        #endregion

        protected bool ContainsPage<TViewModel>() where TViewModel : INavigateableViewModel
        {
            return pagesMap.Contains(typeof(TViewModel));
        }

        /// <summary>
        /// Registering the same type twice throws InvalidOperationException.
        /// </summary>
        protected void AddPage<TViewModel>() where TViewModel : INavigateableViewModel
        {
            var pageType = typeof (TViewModel);
            if (ContainsPage<TViewModel>())
            {
                throw new InvalidOperationException(string.Format("Page '{0}' have been already added.", pageType.FullName));
            }
            pagesMap.Add(pageType);
        }

        protected void SetCurrentPage<TViewModel>(object transitionData) where TViewModel : INavigateableViewModel
        {
            SetCurrentPage(typeof(TViewModel), transitionData);
        }

        /// <summary>
        /// The order matters to page implementations. Each page gets its Before callback before
        /// CurrentPage changes and its After callback afterward. Example: going from A to B calls
        /// A.BeforeNavigatedFrom, B.BeforeNavigatedTo, OnBeforeNavigation, sets CurrentPage,
        /// OnAfterNavigation, A.AfterNavigatedFrom, B.AfterNavigatedTo.
        /// </summary>
        protected void SetCurrentPage(Type viewModelType, object transitionData)
        {
            var prevViewModel = currentPage;

            // Disposing first stops the outgoing page from triggering another navigation while
            // this one runs.
            if (navigationRequestSubs != null)
            {
                navigationRequestSubs.Dispose();
                navigationRequestSubs = null;
            }

            if (prevViewModel != null)
            {
                prevViewModel.BeforeNavigatedFrom(transitionData);
            }
            // If resolving the type throws, CurrentPage remains the old page, but the old page has
            // already been unsubscribed and told BeforeNavigatedFrom.
            var nextViewModel = GetViewModelInstance(viewModelType);
            nextViewModel.BeforeNavigatedTo(transitionData);

            OnBeforeNavigation(nextViewModel, transitionData);

            // The page is itself an observable of TransitionArgs. ObserveOnDispatcher moves each
            // request onto the dispatcher thread before OnNavigationRequest handles it.
            navigationRequestSubs =
                    nextViewModel.ObserveOnDispatcher().Subscribe(OnNavigationRequest);
            CurrentPage = nextViewModel;

            OnAfterNavigation(prevViewModel,  transitionData);

            if (prevViewModel != null)
            {
                prevViewModel.AfterNavigatedFrom(transitionData);
            }
            nextViewModel.AfterNavigatedTo(transitionData);
        }

        protected virtual void OnBeforeNavigation(INavigateableViewModel nextViewModel, object transitionData)
        {            
        }

        protected virtual void OnAfterNavigation(INavigateableViewModel previousViewModel, object transitionData)
        {
        }

        protected bool TryGetViewModelInstance<TViewModel>(out TViewModel viewModelInstance) where TViewModel : INavigateableViewModel
        {
            INavigateableViewModel result;
            if (TryGetViewModelInstance(typeof(TViewModel), out result))
            {
                viewModelInstance = (TViewModel) result;
                return true;
            }
            viewModelInstance = default(TViewModel);
            return false;
        }

        /// <summary>
        /// By default this declines, so every navigation builds a fresh instance. Override it to
        /// reuse cached pages.
        /// </summary>
        protected virtual bool TryGetViewModelInstance(Type viewModelType, out INavigateableViewModel viewModelInstance)
        {
            viewModelInstance = null;
            return false;
        } 

        #region Abstract methods

        /// <summary>
        /// The type returned is resolved like any page type, so returning null throws
        /// ArgumentNullException during navigation.
        /// </summary>
        protected abstract Type GetPrevPageType();
        protected abstract Type GetNextPageType();

        #endregion

        #region Private methods

        /// <summary>
        /// A null argument, or an enum value outside the three handled kinds, throws.
        /// </summary>
        private void OnNavigationRequest(TransitionArgs transitionArgs)
        {
            if (transitionArgs == null)
            {
                throw new ArgumentNullException("transitionArgs");
            }

            switch (transitionArgs.TransitionType)
            {
                case TransitionType.SpecificPage:
                    SetCurrentPage(transitionArgs.TransitionTarget, transitionArgs.TransitionData);
                    break;
                case TransitionType.NextPage:
                    SetCurrentPage(GetNextPageType(), transitionArgs.TransitionData);
                    break;
                case TransitionType.PrevPage:
                    SetCurrentPage(GetPrevPageType(), transitionArgs.TransitionData);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private INavigateableViewModel GetViewModelInstance(Type viewModelType)
        {
            if (viewModelType == null)
            {
                throw new ArgumentNullException("viewModelType");
            }
            // This check matters because TransitionArgs.ToPage accepts any type argument.
            if (!typeof(INavigateableViewModel).IsAssignableFrom(viewModelType))
            {
                throw new ArgumentException("Type does not implement INavigateableViewModel.", "viewModelType");
            }
            INavigateableViewModel result;
            if (!TryGetViewModelInstance(viewModelType, out result))
            {
                // The type needs a public parameterless constructor here.
                result = (INavigateableViewModel)Activator.CreateInstance(viewModelType);
            }

            return result;
        }

        /// <summary>
        /// The generic form also tries the subclass first, then falls back to
        /// Activator.CreateInstance.
        /// </summary>
        private TViewModel GetViewModelInstance<TViewModel>()where TViewModel : INavigateableViewModel
        {
            TViewModel viewModel;
            if (!TryGetViewModelInstance(out viewModel))
            {
                viewModel = Activator.CreateInstance<TViewModel>();
            }
            return viewModel;

        }
        #endregion

    }
}
