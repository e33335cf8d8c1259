// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Utilities.Events;

namespace DesktopHost
{
    public class EventAggregator : IEventAggregator
    {
        private readonly Subject<object> messages = new Subject<object>();

        public IObservable<T> Observe<T>() => messages.OfType<T>();

        public void Publish<T>(T message) => messages.OnNext(message!);
    }
}
