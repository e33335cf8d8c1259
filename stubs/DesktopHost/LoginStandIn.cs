// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System;
using System.Reactive.Subjects;
using DeepL.Models.Account;

namespace DesktopHost
{
    public class LoginStandIn : ILoginFacade
    {
        private readonly Subject<UserChange> userChanges = new Subject<UserChange>();

        public IObservable<UserChange> ObserveUserChanges => userChanges;

        public void LogIn() => userChanges.OnNext(new UserChange(true));

        public void LogOut() => userChanges.OnNext(new UserChange(false));
    }
}
