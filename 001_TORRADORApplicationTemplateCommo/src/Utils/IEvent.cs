using System;

namespace TORRADOR.ApplicationTemplate.Common.Utils
{
    /// <summary>
    /// Interface that objects can implement if they want to trigger an event in a decoupled manner.
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        /// The signature carries no typed payload beyond the EventArgs passed.
        /// </summary>
        event EventHandler Event;
    }
}
