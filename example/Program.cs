/*
 * Builds an Autofac container from the library's view-model assembly, the DesktopHost assembly and
 * three objects that Main keeps, resolves the saved translations panel, then drives it as a user
 * would. It logs in, waits for the load, saves, reopens and deletes, printing the list before and
 * after.
 */
using System;
using System.Reactive.Disposables;
using System.Threading;
using Autofac;
using DeepL.Models.SavedTranslations;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.SavedTranslations;
using DesktopHost;

namespace Example
{
    /// <summary>
    /// Plays the desktop program's part: its container builds the panel from the library and the
    /// stand-ins, then a user logs in, saves, reopens and deletes.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var storage = new InMemorySavedTranslations(
                new SavedTranslation("EN", "DE", "Good morning", "Guten Morgen"),
                new SavedTranslation("FR", "EN", "merci beaucoup", "thank you very much"));
            var login = new LoginStandIn();
            var messageBox = new ConsoleMessageBox();
            var builder = new ContainerBuilder();
            builder.RegisterAssemblyTypes(typeof(ISavedTranslationsViewModel).Assembly).AsImplementedInterfaces();
            // SingleInstance makes each scanned DesktopHost class one shared object, so
            // ConsoleHost serves all six of its interfaces as the same instance.
            builder.RegisterAssemblyTypes(typeof(ConsoleHost).Assembly).AsImplementedInterfaces().SingleInstance();
            // Registered after the scan, so Autofac resolves these interfaces to the objects Main
            // holds rather than to freshly scanned ones.
            builder.RegisterInstance(storage).AsImplementedInterfaces();
            builder.RegisterInstance(login).AsImplementedInterfaces();
            builder.RegisterInstance(messageBox).AsImplementedInterfaces();
            builder.RegisterInstance(new CompositeDisposable());
            using var container = builder.Build();
            var panel = container.Resolve<ISavedTranslationsViewModel>();

            login.LogIn();
            // The load started by the login finishes off this thread, so the list is complete only
            // once IsLoading drops; with no timeout this waits for as long as it takes.
            SpinWait.SpinUntil(() => !panel.IsLoading);
            Print(panel);

            storage.Save(new SavedTranslation("EN", "ES", "See you tomorrow", "Hasta mañana"));
            // The list is newest first, so after the save it reads See you tomorrow, merci
            // beaucoup, Good morning, and index 2 reopens Good morning.
            panel.LoadTranslationCommand.Execute(panel.SavedTranslations[2]);
            messageBox.NextAnswer = MessageBoxAnswer.Confirm;
            // Without this answer the dialog would return None, the enum's default; index 1 is
            // merci beaucoup, which leaves two entries to print.
            panel.DeleteTranslationCommand.Execute(panel.SavedTranslations[1]);
            Print(panel);
        }

        private static void Print(ISavedTranslationsViewModel panel)
        {
            Console.WriteLine(panel.Title);
            foreach (var item in panel.SavedTranslations)
            {
                Console.WriteLine($"  {item.SourceLanguageText} -> {item.TargetLanguageText}: {item.SourceText} / {item.TargetText}");
            }
        }
    }
}
