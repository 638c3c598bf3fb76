using System;

namespace TORRADOR.ApplicationTemplate.Common.Utils.DataLoaders
{
    /// <summary>
    /// Carries the result of a finished loading, and Result is fixed at construction.
    /// </summary>
    public class ResultEventArgs : EventArgs
    {
        public ResultEventArgs(object result) { this.Result = result; }
        public Object Result { get; private set; }
    }
}
