// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System.Reactive.Concurrency;
using DeepL.Utilities.Scheduling;

namespace DesktopHost
{
    /// <summary>
    /// A console has no UI thread: work for it runs at once on the calling thread.
    /// </summary>
    public class ImmediateMainScheduler : IHaveMainScheduler
    {
        public IScheduler MainScheduler => ImmediateScheduler.Instance;
    }
}
