/*
 * Tests SavedTranslationsViewModel by building it directly, with NSubstitute fakes for its
 * services and Rx subjects that the tests push login changes, saves and Full or Error messages
 * into. The item view models and the texts are real, and the texts use the invariant culture.
 * xUnit makes a fresh instance for each test, so the substitutes and the published list start
 * empty. The main scheduler runs work at once on the calling thread, but loading still ends off
 * that thread, so tests that log in wait with SpinWait and a five-second limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using DeepL.Models.Account;
using DeepL.Models.Localization;
using DeepL.Models.Messages.SavedTranslations;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Experiments;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.SavedTranslations;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator;
using MrMeeseeks.ResXToViewModelGenerator;
using NSubstitute;
using NSubstitute.ExceptionExtensions;
using Xunit;
using Action = DeepL.Models.Statistics.Domain.SavedTranslationsStatistic.SavedTranslationsAction;

namespace DeepL.Tests.ViewModels.SavedTranslations
{
    /// <summary>
    /// Builds the panel as the program's container does: the real item view models and texts,
    /// substitutes for the services that the program hands in.
    /// </summary>
    public class SavedTranslationsViewModelTests
    {
        /// <summary>
        /// A new SavedTranslation with First's values equals First; the duplicate and move-to-top
        /// tests rely on that.
        /// </summary>
        private static readonly SavedTranslation First = new SavedTranslation("EN", "DE", "house", "Haus");
        private static readonly SavedTranslation Second = new SavedTranslation("DE", "FR", "Baum", "arbre");

        private readonly ISavedTranslationsHandling handling = Substitute.For<ISavedTranslationsHandling>();
        private readonly ISavedTranslationsWindowHandling window = Substitute.For<ISavedTranslationsWindowHandling>();
        private readonly IDisplaySavedTranslations display = Substitute.For<IDisplaySavedTranslations>();
        private readonly IDisplayExternalSites externalSites = Substitute.For<IDisplayExternalSites>();
        private readonly IDisplayMessageBox messageBox = Substitute.For<IDisplayMessageBox>();
        private readonly IEventAggregator events = Substitute.For<IEventAggregator>();
        private readonly ITranslatorBridge translator = Substitute.For<ITranslatorBridge>();
        private readonly CurrentTextsViewModel texts = new CurrentTextsViewModel();
        private readonly IMessageBoxButtonInfoFactory buttons = Substitute.For<IMessageBoxButtonInfoFactory>();
        private readonly IHaveMainScheduler scheduler = Substitute.For<IHaveMainScheduler>();
        private readonly ILoginFacade login = Substitute.For<ILoginFacade>();
        private readonly ISwitchMainWindowPage mainWindow = Substitute.For<ISwitchMainWindowPage>();
        private readonly IDna2995 dna2995 = Substitute.For<IDna2995>();
        private readonly ILogger logger = Substitute.For<ILogger>();
        private readonly ICultures cultures = Substitute.For<ICultures>();
        /// <summary>
        /// These are plain subjects with no replay, so a value reaches the panel only when OnNext
        /// is called after Create has subscribed.
        /// </summary>
        private readonly Subject<UserChange> userChanges = new Subject<UserChange>();
        private readonly Subject<SavedTranslation> saves = new Subject<SavedTranslation>();
        private readonly Subject<SavedTranslationsFull> full = new Subject<SavedTranslationsFull>();
        private readonly Subject<SavedTranslationsError> error = new Subject<SavedTranslationsError>();
        /// <summary>
        /// Every published message, in order; Published&lt;T&gt; expects exactly one of each type
        /// it is asked for.
        /// </summary>
        private readonly List<object> published = new List<object>();

        public SavedTranslationsViewModelTests()
        {
            // Fixes the culture so that the English strings asserted below hold whatever the
            // machine's UI culture is.
            texts.ChangeCulture(CultureInfo.InvariantCulture);
            // ImmediateScheduler runs scheduled work synchronously on the caller, so state can be
            // asserted right after an OnNext or a command.
            scheduler.MainScheduler.Returns(ImmediateScheduler.Instance);
            login.ObserveUserChanges.Returns(userChanges);
            handling.ObserveSaves.Returns(saves);
            events.Observe<SavedTranslationsFull>().Returns(full);
            events.Observe<SavedTranslationsError>().Returns(error);
            // Arg.Do appends the argument of each Publish call matched here to published.
            events.Publish(Arg.Do<object>(published.Add));
            // Lower-casing the code and prefixing "name of " make the language texts predictable:
            // "EN" becomes "name of en".
            cultures.ResolveLanguageCode(Arg.Any<string>()).Returns(c => c.Arg<string>().ToLowerInvariant());
            cultures.GetLocalizedLanguageName(Arg.Any<string>()).Returns(c => "name of " + c.Arg<string>());
            // Only Text and AnswerWhenSelected are set; the delete test checks the style and
            // default of the panel's own Delete button.
            buttons.CreateCancel().Returns(new MessageBoxButtonInfo { Text = "Cancel", AnswerWhenSelected = MessageBoxAnswer.Cancel });
            buttons.CreateOk().Returns(new MessageBoxButtonInfo { Text = "OK", AnswerWhenSelected = MessageBoxAnswer.Confirm });
        }

        /// <summary>
        /// The panel is listening to the subjects once this returns, which the Full and Error test
        /// relies on by sending right after Create.
        /// </summary>
        private SavedTranslationsViewModel Create()
        {
            return new SavedTranslationsViewModel(handling, window, display, externalSites, messageBox, events, translator, texts, buttons, scheduler, login,
                translation => new SavedTranslationViewModel(translation, cultures), mainWindow, dna2995, new CompositeDisposable(), logger);
        }

        /// <summary>
        /// The stored list is oldest first, so CreateLoggedIn(First, Second) yields a panel list of
        /// Second, First; the assert fails the test if loading never ends within five seconds.
        /// </summary>
        private SavedTranslationsViewModel CreateLoggedIn(params SavedTranslation[] stored)
        {
            handling.SavedTranslations.Returns(stored);
            var viewModel = Create();
            userChanges.OnNext(new UserChange(true));
            Assert.True(SpinWait.SpinUntil(() => !viewModel.IsLoading, 5000));
            return viewModel;
        }

        /// <summary>
        /// Every dialog returns this answer until it is set again.
        /// </summary>
        private void Answer(MessageBoxAnswer answer)
        {
            messageBox.ShowDialog(Arg.Any<string>(), Arg.Any<string>(), Arg.Any<MessageBoxButtonInfo[]>()).Returns(answer);
        }

        private static SavedTranslation[] Items(SavedTranslationsViewModel viewModel) => viewModel.SavedTranslations.Select(i => i.SavedTranslation).ToArray();

        /// <summary>
        /// Single throws on zero or several, so this also checks that exactly one message of the
        /// type was published.
        /// </summary>
        private T Published<T>() => published.OfType<T>().Single();

        [Fact]
        public void LoginLoadsNewestFirstWithoutDuplicatesAndLogoutClears()
        {
            var loadingDuringLoad = false;
            var viewModel = Create();
            // Oldest first, with a value copy of First last; reversed and without the duplicate
            // this gives the asserted First, Second, since the copy equals First.
            handling.SavedTranslations.Returns(new[] { First, Second, new SavedTranslation("EN", "DE", "house", "Haus") });
            // Reads IsLoading while Load runs, to prove the flag is already set by then.
            handling.When(h => h.Load()).Do(_ => loadingDuringLoad = viewModel.IsLoading);

            userChanges.OnNext(new UserChange(true));
            Assert.True(SpinWait.SpinUntil(() => !viewModel.IsLoading, 5000));

            Assert.True(loadingDuringLoad);
            Assert.Equal(new[] { First, Second }, Items(viewModel));
            Assert.True(viewModel.IsLoggedIn);
            Assert.True(viewModel.HasSavedTranslations);
            Assert.Equal(2, viewModel.SavedTranslationsCount);
            // The count appears in the title only while there are items; after logout, the title
            // below has none.
            Assert.Equal("Saved translations (2)", viewModel.Title);
            translator.Received().HasSavedTranslationsChanged(true);

            // Asserted straight after the OnNext with no wait, so logout must empty the list
            // synchronously.
            userChanges.OnNext(new UserChange(false));

            Assert.False(viewModel.IsLoggedIn);
            Assert.Empty(viewModel.SavedTranslations);
            Assert.Equal("Saved translations", viewModel.Title);
            translator.Received().HasSavedTranslationsChanged(false);
        }

        [Fact]
        public void FailedLoadIsLoggedAndStaysSignedIn()
        {
            // Load throws; the failure ends off the test thread, so the test waits for the logger,
            // then checks that the exception is the sole property value and the user stays logged
            // in with a finished, empty list.
            handling.When(h => h.Load()).Do(_ => throw new InvalidOperationException("offline"));
            var viewModel = Create();

            userChanges.OnNext(new UserChange(true));

            Assert.True(SpinWait.SpinUntil(() => logger.ReceivedCalls().Any(), 5000));
            logger.Received().Warning(Arg.Any<string>(), Arg.Is<object[]>(v => v.Single() is InvalidOperationException));
            Assert.True(viewModel.IsLoggedIn);
            Assert.False(viewModel.IsLoading);
            Assert.Empty(viewModel.SavedTranslations);
        }

        [Fact]
        public void LogoutDuringARunningLoadLeavesTheListEmpty()
        {
            var started = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            handling.SavedTranslations.Returns(new[] { First });
            // Load signals that it started and then blocks until released, so the logout below
            // arrives mid-load.
            handling.When(h => h.Load()).Do(_ =>
            {
                started.Set();
                release.Wait();
            });
            var viewModel = Create();
            userChanges.OnNext(new UserChange(true));
            started.Wait();

            // Once the held load is released, its result must not appear for a user who has logged
            // out.
            userChanges.OnNext(new UserChange(false));
            release.Set();

            Assert.True(SpinWait.SpinUntil(() => !viewModel.IsLoading, 5000));
            Assert.Empty(viewModel.SavedTranslations);
        }

        [Fact]
        public void AnOlderLoadFinishingLastKeepsTheNewerLoginsList()
        {
            var release = new ManualResetEventSlim();
            var calls = 0;
            handling.SavedTranslations.Returns(new[] { First });
            handling.When(h => h.Load()).Do(_ =>
            {
                // Interlocked, because the two loads may run on different threads; only the first
                // call blocks.
                if (Interlocked.Increment(ref calls) == 1)
                {
                    release.Wait();
                }
            });
            var viewModel = Create();
            userChanges.OnNext(new UserChange(true));
            Assert.True(SpinWait.SpinUntil(() => calls == 1, 5000));
            // The second login starts a load that returns at once and fills the list while the
            // first load is still held.
            userChanges.OnNext(new UserChange(true));
            Assert.True(SpinWait.SpinUntil(() => viewModel.HasSavedTranslations, 5000));

            release.Set();

            // SpinUntil returns false only if the list never empties during the whole second, so
            // the older load ending late must not clear it.
            Assert.False(SpinWait.SpinUntil(() => !viewModel.HasSavedTranslations, 1000));
            Assert.Equal(new[] { First }, Items(viewModel));
        }

        [Fact]
        public void NewSaveGoesOnTopAndAnEqualOneMovesThere()
        {
            var viewModel = CreateLoggedIn(First, Second);

            var third = new SavedTranslation("EN", "ES", "cat", "gato");
            // Starting from Second, First, a new entry goes first.
            saves.OnNext(third);
            Assert.Equal(new[] { third, Second, First }, Items(viewModel));

            // An equal copy of First moves it from last to first, so the count and title stay at
            // 3.
            saves.OnNext(new SavedTranslation("EN", "DE", "house", "Haus"));
            Assert.Equal(new[] { First, third, Second }, Items(viewModel));
            Assert.Equal("Saved translations (3)", viewModel.Title);
        }

        [Fact]
        public void ReopeningLoadsItInTheTranslator()
        {
            var viewModel = CreateLoggedIn(First, Second);

            // Index 1 is First, since the list is Second, First; the statistic counts the 2 items
            // shown.
            viewModel.LoadTranslationCommand.Execute(viewModel.SavedTranslations[1]);

            translator.Received().LoadTranslation(First);
            mainWindow.Received().SwitchPage(MainWindowPage.Translator);
            var statistic = Published<SavedTranslationsStatistic>();
            Assert.Equal((Action.LoadTranslation, 2), (statistic.Action, statistic.Count));
        }

        [Fact]
        public void ConfirmedDeleteRemovesTheItem()
        {
            var viewModel = CreateLoggedIn(First, Second);
            Answer(MessageBoxAnswer.Confirm);
            // Delete must report success for the item to leave the list; the next test covers a
            // false result.
            handling.Delete(First).Returns(true);

            viewModel.DeleteTranslationCommand.Execute(viewModel.SavedTranslations[1]);

            // The Cancel button comes first, then the panel's own Delete button: secondary and
            // default, and answering Confirm.
            messageBox.Received().ShowDialog("Delete this translation?", "This cannot be undone.", Arg.Is<MessageBoxButtonInfo[]>(b =>
                b.Length == 2 && b[0].AnswerWhenSelected == MessageBoxAnswer.Cancel
                && b[1].Text == "Delete" && b[1].IsDefault && b[1].Style == MessageBoxButtonStyle.Secondary && b[1].AnswerWhenSelected == MessageBoxAnswer.Confirm));
            Assert.Equal(new[] { Second }, Items(viewModel));
            var statistic = Published<SavedTranslationsStatistic>();
            // The count is 1, taken after First was removed.
            Assert.Equal((Action.DeleteTranslation, 1), (statistic.Action, statistic.Count));
        }

        [Fact]
        public void DeleteKeepsTheItemWhenCancelledOrWhenTheHandlerFails()
        {
            var viewModel = CreateLoggedIn(First, Second);
            // Only First's delete reports true; Second's gets NSubstitute's default of false.
            handling.Delete(First).Returns(true);
            Answer(MessageBoxAnswer.Cancel);
            // Index 1 is First, and the cancelled dialog stops the handler from being called at
            // all.
            viewModel.DeleteTranslationCommand.Execute(viewModel.SavedTranslations[1]);
            handling.DidNotReceive().Delete(Arg.Any<SavedTranslation>());

            Answer(MessageBoxAnswer.Confirm);
            // Index 0 is Second; the handler is called but returns false, so the list keeps both
            // items and nothing is published.
            viewModel.DeleteTranslationCommand.Execute(viewModel.SavedTranslations[0]);
            handling.Received().Delete(Second);

            Assert.Equal(new[] { Second, First }, Items(viewModel));
            Assert.Empty(published);
        }

        [Fact]
        public void DeleteAllClearsOnlyWhenTheHandlerSucceeds()
        {
            var viewModel = CreateLoggedIn(First, Second);
            Answer(MessageBoxAnswer.Confirm);

            // DeleteAll still returns the default false here, so both items and the published list
            // stay as they were.
            viewModel.DeleteAllTranslationsCommand.Execute(null);
            Assert.Equal(2, viewModel.SavedTranslationsCount);
            Assert.Empty(published);

            handling.DeleteAll().Returns(true);
            viewModel.DeleteAllTranslationsCommand.Execute(null);

            messageBox.Received().ShowDialog("Delete all saved translations?", "This cannot be undone.", Arg.Any<MessageBoxButtonInfo[]>());
            Assert.Empty(viewModel.SavedTranslations);
            Assert.Equal(Action.DeleteAll, Published<SavedTranslationsStatistic>().Action);
        }

        [Fact]
        public void CloseDetachAttachAndProPage()
        {
            var viewModel = Create();

            viewModel.CloseCommand.Execute(null);
            viewModel.DetachCommand.Execute(null);
            viewModel.AttachCommand.Execute(null);
            viewModel.ProPageCommand.Execute(null);

            // Checks that the three Display calls came in the order of Close, Detach and Attach.
            Received.InOrder(() =>
            {
                display.Display(SavedTranslationsDisplayMode.Hidden);
                display.Display(SavedTranslationsDisplayMode.Detached);
                display.Display(SavedTranslationsDisplayMode.Attached);
            });
            externalSites.Received().ShowProSite("savedTranslations");
        }

        [Fact]
        public void WindowPositionIsRestoredAndStoredOnlyOnChange()
        {
            // Only width and left are stored; height and top return null, and the assert below
            // expects 500 and 50 for them.
            window.WindowWidth.Returns(600);
            window.WindowLeft.Returns(10);
            var viewModel = Create();

            Assert.Equal((600d, 500d, 50d, 10d), (viewModel.WindowWidth, viewModel.WindowHeight, viewModel.WindowTop, viewModel.WindowLeft));
            // Setting the values already shown must not store anything.
            viewModel.WindowWidth = 600;
            viewModel.WindowHeight = 500;
            viewModel.WindowTop = 50;
            viewModel.WindowLeft = 10;
            window.DidNotReceiveWithAnyArgs().SetPosition(default, default, default, default);

            viewModel.WindowTop = 70;
            // One change stores all four values at once, in the order left, top, width, height.
            window.Received(1).SetPosition(10, 70, 600, 500);
        }

        [Fact]
        public void TextsFollowTheExperimentAndTheLanguage()
        {
            var viewModel = Create();
            Assert.Equal(("Save your translations", "Upgrade to keep the translations you want to use again."), (viewModel.PromoteTitle, viewModel.PromoteDescription));
            Assert.Equal(("Save a translation", "The translations you save appear here, ready to use again.", "Nothing saved yet"),
                (viewModel.NoSavedTranslationsTitle, viewModel.NoSavedTranslationsDescription, viewModel.NothingSavedText));
            Assert.Equal(30, viewModel.TryDeepLProDays);

            // The flag is changed after Create, so the texts must follow it on each read rather
            // than being fixed at construction.
            dna2995.ShowVocabularyText.Returns(true);
            Assert.Equal(("Build your vocabulary", "Upgrade to keep the words and phrases you want to learn."), (viewModel.PromoteTitle, viewModel.PromoteDescription));
            Assert.Equal(("Build your vocabulary", "The words and phrases you save appear here, ready to learn.", "Your vocabulary is empty"),
                (viewModel.NoSavedTranslationsTitle, viewModel.NoSavedTranslationsDescription, viewModel.NothingSavedText));

            var raised = new List<string?>();
            viewModel.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
            // The texts object raises CurrentTexts; Assert.Equal on the list checks that these six
            // properties, and no others, were raised in this order.
            texts.ChangeCulture(CultureInfo.GetCultureInfo("en-GB"));
            Assert.Equal(new[] { "Title", "PromoteTitle", "PromoteDescription", "NoSavedTranslationsTitle", "NoSavedTranslationsDescription", "NothingSavedText" }, raised);
        }

        [Fact]
        public void FullAndErrorMessagesShowAnOkDialog()
        {
            Create();

            full.OnNext(new SavedTranslationsFull());
            error.OnNext(new SavedTranslationsError());

            // Each message gets a dialog with one OK button.
            messageBox.Received().ShowDialog("Storage full", "You have saved as many translations as you can. Delete some to save new ones.", Arg.Is<MessageBoxButtonInfo[]>(b => b.Single().Text == "OK"));
            messageBox.Received().ShowDialog("Error", "The translation could not be saved.", Arg.Is<MessageBoxButtonInfo[]>(b => b.Single().Text == "OK"));
        }

        [Fact]
        public void OpenStatisticCarriesTheCount()
        {
            var viewModel = CreateLoggedIn(First);

            viewModel.SendOpenStatistic();

            var statistic = Published<SavedTranslationsStatistic>();
            Assert.Equal((Action.Open, 1), (statistic.Action, statistic.Count));
            // One call publishes both statistics: the Open action with the count of 1, and the
            // view kind.
            Assert.Equal(ViewOpenedKind.SavedTranslations, Published<ViewOpenedStatistic>().Kind);
        }

        [Fact]
        public void ItemShowsTextsAndLocalizedLanguageNames()
        {
            var item = CreateLoggedIn(First).SavedTranslations.Single();

            // "EN" is resolved to "en" and then named "name of en", while the texts pass through
            // unchanged.
            Assert.Equal(("name of en", "name of de", "house", "Haus"), (item.SourceLanguageText, item.TargetLanguageText, item.SourceText, item.TargetText));
        }
    }
}
