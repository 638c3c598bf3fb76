using System;

namespace TORRADOR.ApplicationTemplate.Common.Utils.DataLoaders
{
    /// <summary>
    /// Async. loader Interface. It can load data from source in form of a string and convert them into desired data type in background thread.
    /// </summary>
    public interface IAsyncDataLoader
    {
        /// <summary>
        /// Thread-safe loading aborting.
        /// </summary>
        void AbortLoading();

        /// <summary>
        /// Starts an asynchronous data reading process in background thread.
        /// </summary>
        /// <param name="portionSize">Data portion which will be loaded later (may or may not be used as page size, depending on the implementation).</param>
        void StartLoading(int portionSize);

        /// <summary>
        /// Event raised, when the loading is finished (can be aborted or successful or unsuccessful).
        /// </summary>
        event EventHandler<ResultEventArgs> LoadingFinished;

        /// <summary>
        /// Event raised when a child IAsyncDataLoader object has results and is returning them.
        /// </summary>
        event EventHandler<ListResultEventArgs<object>> ResultYield;

        /// <summary>
        /// Returns true only if the process was aborted since the last start of loading.
        /// </summary>
        bool IsLoadingAborted { get; }

        /// <summary>
        /// A plain lock object for locking ErrorData, ResultFileData and similar properties (not all default AsyncDataLoader's properties - Paused, IsLoading, etc. - are thread-safe, that's why they're enclosed in this lock).
        /// </summary>
        Object Lock { get; set; }
    }

    /// <summary>
    /// Method definition for the start loading method in async. loaders.
    /// </summary>
    public delegate void LoadAsyncDelegate(int portionSize, int? desiredFinalItemsCount);
}
