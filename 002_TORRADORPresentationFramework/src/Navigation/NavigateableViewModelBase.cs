namespace TORRADOR.PresentationFramework.Navigation {
    using System;
    using System.Reactive.Subjects;

    /// <summary>
    /// Base class to provide a view model with navigation support. 
    /// Using a subject to provide IObservable support
    /// </summary>
    public abstract class NavigateableViewModelBase : PropertyChanged.PropertyChangedNotifierBase, INavigateableViewModel {
        
        /// <summary>
        /// The Subject instance to use to provide navigation event to subscriber
        /// </summary>
        private readonly Subject<TransitionArgs> subject = new Subject<TransitionArgs>();

        /// <summary>
        /// Subscribers attach to the private subject, so only this class or derived classes can
        /// raise transitions.
        /// </summary>
        IDisposable IObservable<TransitionArgs>.Subscribe(IObserver<TransitionArgs> observer) {
            return this.subject.Subscribe(observer);
        }

        /// <summary>
        /// Called before the instance of this view model get navigated to
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        public virtual void BeforeNavigatedTo(object transitionData) {
        }

        /// <summary>
        /// Called after the instance of this view model get navigated to
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        public virtual void AfterNavigatedTo(object transitionData) {
        }

        /// <summary>
        /// Called before the instance of this view model get navigated from
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        public virtual void BeforeNavigatedFrom(object transitionData) {
        }

        /// <summary>
        /// Called after the instance of this view model get navigated from
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        public virtual void AfterNavigatedFrom(object transitionData) {
        }

        /// <summary>
        /// Operations that support navigation from a View Model to another must call this method
        /// </summary>
        /// <param name="transitionArgs">The arguments for the transition</param>
        protected void FireTransition(TransitionArgs transitionArgs) {
            // Delivery is synchronous on the calling thread; every current observer runs before
            // this returns, and observers added later never see earlier transitions.
            this.subject.OnNext(transitionArgs);
        }
    }
}
