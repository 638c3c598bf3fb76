namespace TORRADOR.PresentationFramework.Navigation {
    using System;
    using System.Linq;

    /// <summary>
    /// Interface for a view model supporting transition support. Each view model must provide full support
    /// and control of transitions, therefore a view model must NOT be directly a view but a factory
    /// for views providing a certain state
    /// </summary>
    public interface INavigateableViewModel : IObservable<TransitionArgs> {

        /// <summary>
        /// Called before the instance of this view model get navigated to
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        void BeforeNavigatedTo(object transitionData);

        /// <summary>
        /// Called after the instance of this view model get navigated to
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        void AfterNavigatedTo(object transitionData);

        /// <summary>
        /// Called before the instance of this view model get navigated from
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        void BeforeNavigatedFrom(object transitionData);

        /// <summary>
        /// Called after the instance of this view model get navigated from
        /// </summary>
        /// <param name="transitionData">The arguments for the transition</param>
        void AfterNavigatedFrom(object transitionData);

    }
}
