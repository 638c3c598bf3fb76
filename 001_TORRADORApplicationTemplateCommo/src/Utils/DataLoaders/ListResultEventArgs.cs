using System;
using System.Collections.Generic;

namespace TORRADOR.ApplicationTemplate.Common.Utils.DataLoaders
{
    /// <summary>
    /// Carries the results a loader yields, and Results is fixed at construction.
    /// </summary>
    public class ListResultEventArgs<T> : EventArgs
    {
        public ListResultEventArgs(IList<T> results) { this.Results = results; }
        public IList<T> Results { get; private set; }
    }
}
