using System;

namespace DeepL.Utilities.Events
{
    /// <summary>
    /// Hands each published message to the observers of its type.
    /// </summary>
    public interface IEventAggregator
    {
        IObservable<T> Observe<T>();
        void Publish<T>(T message);
    }
}
