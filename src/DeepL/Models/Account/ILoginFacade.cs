/*
 * Streams each log-in and log-out as a UserChange.
 */
using System;

namespace DeepL.Models.Account
{
    public interface ILoginFacade
    {
        IObservable<UserChange> ObserveUserChanges { get; }
    }
}
