using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;

namespace DeepL.Utilities.Extensions
{
    public static class NotifyChangeExtensions
    {
        /// <summary>
        /// Fires on every change of the collection, Clear included.
        /// </summary>
        public static IObservable<EventPattern<NotifyCollectionChangedEventArgs>> ObserveCollectionChanges(this INotifyCollectionChanged collection)
        {
            return Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(h => collection.CollectionChanged += h, h => collection.CollectionChanged -= h);
        }

        /// <summary>
        /// Fires each time the property of that name is raised.
        /// </summary>
        public static IObservable<EventPattern<PropertyChangedEventArgs>> ObserveProperty(this INotifyPropertyChanged source, string propertyName)
        {
            return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => source.PropertyChanged += h, h => source.PropertyChanged -= h)
                .Where(e => e.EventArgs.PropertyName == propertyName);
        }
    }
}
