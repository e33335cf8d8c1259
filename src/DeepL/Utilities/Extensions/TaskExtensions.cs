using System;
using System.Threading.Tasks;

namespace DeepL.Utilities.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Calls the handler with the exception that the task fails with, if it fails.
        /// </summary>
        public static void HandleException(this Task task, Action<Exception> handler)
        {
            task.ContinueWith(t => handler(t.Exception!.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
