/*
 * Immutable request describing where a page wants to navigate. The private constructor means
 * instances come only from the static factories. ToPage names a concrete view model type, while
 * ToNextPage and ToPrevPage leave the target null for the navigator to work out. Each factory also
 * has an overload that carries an optional payload, which is passed to every navigation callback.
 */
using System;

namespace TORRADOR.PresentationFramework.Navigation
{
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
        /// This is null for next and previous transitions.
        /// </summary>
        public Type TransitionTarget
        {
            get { return  transitionTarget; }
        }

        public object TransitionData
        {
            get { return transitionData; }
        }

        /// <summary>
        /// No constraint applies to TViewModel. A type that is not a navigateable view model fails
        /// only when the navigator tries to resolve it.
        /// </summary>
        public static TransitionArgs ToPage<TViewModel>()
        {
            return new TransitionArgs(TransitionType.SpecificPage, typeof(TViewModel), null);
        }

        public static TransitionArgs ToPage<TViewModel>(object data)
        {
            return new TransitionArgs(TransitionType.SpecificPage, typeof(TViewModel), data);
        }

        /// <summary>
        /// The navigator resolves the actual page through its GetNextPageType.
        /// </summary>
        public static TransitionArgs ToNextPage()
        {
            return new TransitionArgs(TransitionType.NextPage, null, null);
        }

        public static TransitionArgs ToNextPage(object data)
        {
            return new TransitionArgs(TransitionType.NextPage, null, data);
        }

        public static TransitionArgs ToPrevPage()
        {
            return new TransitionArgs(TransitionType.PrevPage, null, null);
        }

        public static TransitionArgs ToPrevPage(object data)
        {
            return new TransitionArgs(TransitionType.PrevPage, null, data);
        }
    }
}
