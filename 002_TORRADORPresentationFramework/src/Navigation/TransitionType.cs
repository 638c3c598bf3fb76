namespace TORRADOR.PresentationFramework.Navigation {
    /// <summary>
    /// Transition type
    /// </summary>
    public enum TransitionType {

        /// <summary>
        /// Transition to a specific page
        /// </summary>
        SpecificPage,

        /// <summary>
        /// Transition to the next page
        /// </summary>
        NextPage,

        /// <summary>
        /// Transition to the previous page
        /// </summary>
        PrevPage

    }
}
