using System;

namespace TORRADOR.PresentationFramework.Navigation
{
    /// <summary>
    /// Immutable request to move between pages; built only through the static factories.
    /// </summary>
    public class TransitionArgs
    {
        private readonly TransitionType transitionType;
        private readonly Type transitionTarget;
        private readonly object transitionData;

        private TransitionArgs(TransitionType transitionType, Type transitionTarget, object transitionData)
        {
            this.transitionType = transitionType;
            this.transitionTarget = transitionTarget;
            this.transitionData = transitionData;
        }

        public TransitionType TransitionType
        {
            get { return transitionType; }
        }

        /// <summary>
        /// Set only for SpecificPage; null for next and previous page requests.
        /// </summary>
        public Type TransitionTarget
        {
            get { return  transitionTarget; }
        }

        /// <summary>
        /// Optional payload passed to the navigation hooks of the old and new pages; may be null.
        /// </summary>
        public object TransitionData
        {
            get { return transitionData; }
        }

        /// <summary>
        /// Targets a page by its view-model type, so the target is fixed when compiling.
        /// </summary>
        public static TransitionArgs ToPage<TViewModel>()
        {
            var result = new TransitionArgs(TransitionType.SpecificPage, typeof(TViewModel), null);
            return result;            
        }

        public static TransitionArgs ToPage<TViewModel>(object data)
        {
            var result = new TransitionArgs(TransitionType.SpecificPage, typeof(TViewModel), data);
            return result;
        }

        /// <summary>
        /// The actual page is chosen by the navigator's GetNextPageType when handled.
        /// </summary>
        public static TransitionArgs ToNextPage()
        {
            var result = new TransitionArgs(TransitionType.NextPage, null, null);
            return result;
        }

        public static TransitionArgs ToNextPage(object data)
        {
            var result = new TransitionArgs(TransitionType.NextPage, null, data);
            return result;
        }

        /// <summary>
        /// The actual page is chosen by the navigator's GetPrevPageType when handled.
        /// </summary>
        public static TransitionArgs ToPrevPage()
        {
            var result = new TransitionArgs(TransitionType.PrevPage, null, null);
            return result;
        }

        public static TransitionArgs ToPrevPage(object data)
        {
            var result = new TransitionArgs(TransitionType.PrevPage,  null, data);
            return result;
        }
    }
}
