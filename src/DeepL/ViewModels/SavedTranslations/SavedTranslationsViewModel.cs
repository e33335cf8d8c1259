/*
 * Keeps the saved-translations list in step with login state and with new saves, and turns user
 * commands into deletes, loads into the translator and statistics events. A login starts
 * LoadSavedTranslationsAsync, which runs the handler's Load on a pool thread and then adds the
 * results; a logout cancels any load and empties the list. Saves from ObserveSaves and loaded
 * items both go through AddSavedTranslation, which puts the newest at the top. Every list change
 * is followed by RaisePropertyChangeEvents, because the count-based properties are computed from
 * the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DeepL.Models.Account;
using DeepL.Models.Localization;
using DeepL.Models.Messages.SavedTranslations;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Dialogs.Display;
using DeepL.ViewModels.Experiments;
using DeepL.ViewModels.Helper;
using DeepL.ViewModels.MainWindow.Display;
using DeepL.ViewModels.SavedTranslations.Display;
using DeepL.ViewModels.Translator;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.SavedTranslations
{
    // ReSharper disable once ClassNeverInstantiated.Global
    class SavedTranslationsViewModel : ViewModelBase, ISavedTranslationsViewModel
    {
        private readonly ISavedTranslationsHandling savedTranslationsHandling;
        private readonly ISavedTranslationsWindowHandling savedTranslationsWindowHandling;
        private readonly IDisplayMessageBox displayMessageBox;
        private readonly IEventAggregator eventAggregator;
        private readonly IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory;
        private readonly IHaveMainScheduler mainScheduler;
        /// <summary>
        /// Builds the item view model for a SavedTranslation. AddSavedTranslation calls it on every
        /// add, including adds that turn out to match an existing entry.
        /// </summary>
        private readonly Func<SavedTranslation, ISavedTranslationViewModel> savedTranslationViewModelFactory;
        /// <summary>
        /// Its ShowVocabularyText flag picks between two wordings in the promote and empty-state
        /// texts below, and it is read on each get.
        /// </summary>
        private readonly IDna2995 dna2995;

        /// <summary>
        /// Backing fields for the geometry. LoadWindowPosition writes them directly, so restoring a
        /// position neither raises change events nor saves it again.
        /// </summary>
        private double windowTop;
        private double windowLeft;
        private double windowWidth;
        private double windowHeight;
        private bool isLoggedIn;
        private bool isLoading;
        private static readonly string proCta = "savedTranslations";
        public ICurrentTextsViewModel CurrentTextsViewModel { get; }

        /// <summary>
        /// Ordered newest first. Each entry is unique by its SavedTranslation, because
        /// AddSavedTranslation moves a matching entry instead of adding a second one.
        /// </summary>
        public ObservableCollection<ISavedTranslationViewModel> SavedTranslations { get; } = new ObservableCollection<ISavedTranslationViewModel>();

        /// <summary>
        /// Belongs to the latest load. It is null until the first login and again after a logout.
        /// </summary>
        private CancellationTokenSource? loadingCancelToken;

        /// <summary>
        /// Fallbacks used by LoadWindowPosition when nothing is stored. The width fallback is the
        /// minimum width itself.
        /// </summary>
        public double DefaultMinWindowWidth => 380;
        public double DefaultWindowHeight => 500;
        public double DefaultWindowTop => 50;
        public double DefaultWindowLeft => 50;

        /// <summary>
        /// For example, three saved items give the title text followed by " (3)", while an empty
        /// list gives the bare title.
        /// </summary>
        public string Title => SavedTranslationsCount > 0 ? $"{CurrentTextsViewModel.CurrentTexts.saved_translations_title} ({SavedTranslationsCount})" : CurrentTextsViewModel.CurrentTexts.saved_translations_title;
        public int SavedTranslationsCount => SavedTranslations.Count;
        public bool HasSavedTranslations => SavedTranslations.Any();

        public bool IsLoading
        {
            get => isLoading;
            private set => SetAndRaisePropertyChanged(ref isLoading, value);
        }

        public bool IsLoggedIn
        {
            get => isLoggedIn;
            private set => SetAndRaisePropertyChanged(ref isLoggedIn, value);
        }

        public int TryDeepLProDays => Constants.TryDeepLProDays;
        public double WindowWidth
        {
            get => windowWidth;
            set
            {
                // The position is stored only when SetAndRaisePropertyChanged reports a change,
                // and each save writes all four current values, not just this one.
                if (SetAndRaisePropertyChanged(ref windowWidth, value))
                {
                    SaveWindowPosition();
                }
            }
        }

        public double WindowHeight
        {
            get => windowHeight;
            set
            {
                if (SetAndRaisePropertyChanged(ref windowHeight, value))
                {
                    SaveWindowPosition();
                }
            }
        }

        public double WindowLeft
        {
            get => windowLeft;
            set
            {
                if (SetAndRaisePropertyChanged(ref windowLeft, value))
                {
                    SaveWindowPosition();
                }
            }
        }

        public double WindowTop
        {
            get => windowTop;
            set
            {
                if (SetAndRaisePropertyChanged(ref windowTop, value))
                {
                    SaveWindowPosition();
                }
            }
        }

        public string PromoteTitle
        {
            get
            {
                // When dna2995.ShowVocabularyText is set, this and the following text properties
                // use the vocabulary wording. In that case the promote title and the no-saved
                // title return the same text.
                if (dna2995.ShowVocabularyText)
                {
                    return CurrentTextsViewModel.CurrentTexts.saved_translations_vocabulary;
                }

                return CurrentTextsViewModel.CurrentTexts.saved_translations_promote;

            }
        }

        public string PromoteDescription
        {
            get
            {
                if (dna2995.ShowVocabularyText)
                {
                    return CurrentTextsViewModel.CurrentTexts.saved_translations_promote_description_vocabulary;
                }

                return CurrentTextsViewModel.CurrentTexts.saved_translations_promote_description;
            }
        }

        public string NoSavedTranslationsTitle
        {
            get
            {
                if (dna2995.ShowVocabularyText)
                {
                    return CurrentTextsViewModel.CurrentTexts.saved_translations_vocabulary;
                }

                return CurrentTextsViewModel.CurrentTexts.saved_translations_save;
            }
        }

        public string NoSavedTranslationsDescription
        {
            get
            {
                if (dna2995.ShowVocabularyText)
                {
                    return CurrentTextsViewModel.CurrentTexts.saved_translations_reuse_vocabulary;
                }

                return CurrentTextsViewModel.CurrentTexts.saved_translations_reuse;

            }
        }

        public string NothingSavedText
        {
            get
            {
                if (dna2995.ShowVocabularyText)
                {
                    return CurrentTextsViewModel.CurrentTexts.saved_translations_nothing_saved_vocabulary;
                }

                return CurrentTextsViewModel.CurrentTexts.saved_translations_nothing_saved;
            }
        }

        public ICommand CloseCommand { get; }
        public ICommand DetachCommand { get; }
        public ICommand AttachCommand { get; }
        public SimpleCommand<ISavedTranslationViewModel> LoadTranslationCommand { get; }
        public SimpleCommand<ISavedTranslationViewModel> DeleteTranslationCommand { get; }
        public ICommand DeleteAllTranslationsCommand { get; }
        public ICommand ProPageCommand { get; }

        public SavedTranslationsViewModel(
            ISavedTranslationsHandling savedTranslationsHandling,
            ISavedTranslationsWindowHandling savedTranslationsWindowHandling,
            IDisplaySavedTranslations displaySavedTranslations,
            IDisplayExternalSites displayExternalSites,
            IDisplayMessageBox displayMessageBox,
            IEventAggregator eventAggregator,
            ITranslatorBridge translatorBridge,
            ICurrentTextsViewModel currentTextsViewModel,
            IMessageBoxButtonInfoFactory messageBoxButtonInfoFactory,
            IHaveMainScheduler haveMainScheduler,
            ILoginFacade loginFacade,
            Func<SavedTranslation, ISavedTranslationViewModel> savedTranslationViewModelFactory,
            ISwitchMainWindowPage switchMainWindowPage,
            IDna2995 dna2995,
            CompositeDisposable disposables,
            ILogger logger)
        {
            CurrentTextsViewModel = currentTextsViewModel;
            this.savedTranslationsHandling = savedTranslationsHandling;
            this.savedTranslationsWindowHandling = savedTranslationsWindowHandling;
            this.displayMessageBox = displayMessageBox;
            this.eventAggregator = eventAggregator;
            this.messageBoxButtonInfoFactory = messageBoxButtonInfoFactory;
            mainScheduler = haveMainScheduler;
            this.savedTranslationViewModelFactory = savedTranslationViewModelFactory;
            this.dna2995 = dna2995;
            // Close, detach and attach differ only in the SavedTranslationsDisplayMode they pass
            // to the display.
            CloseCommand = new SimpleCommand(() => displaySavedTranslations.Display(SavedTranslationsDisplayMode.Hidden));
            DetachCommand = new SimpleCommand(() => displaySavedTranslations.Display(SavedTranslationsDisplayMode.Detached));
            AttachCommand = new SimpleCommand(() => displaySavedTranslations.Display(SavedTranslationsDisplayMode.Attached));
            // Loads the chosen item into the translator, switches the main window to the
            // translator page, and then records the action with the current count.
            LoadTranslationCommand = new SimpleCommand<ISavedTranslationViewModel>(translationToLoad =>
            {
                translatorBridge.LoadTranslation(translationToLoad.SavedTranslation);
                switchMainWindowPage.SwitchPage(MainWindowPage.Translator);
                SendActionStatistic(SavedTranslationsStatistic.SavedTranslationsAction.LoadTranslation);
            });
            // Both delete commands ask for confirmation first, through AskUserForDeleteConfirm.
            DeleteTranslationCommand = new SimpleCommand<ISavedTranslationViewModel>(AskUserThenDelete);
            DeleteAllTranslationsCommand = new SimpleCommand(AskUserThenDeleteAll);
            ProPageCommand = new SimpleCommand(() => displayExternalSites.ShowProSite(proCta));

            // These two subscriptions have no ObserveOn. Instead, ShowFullMessage and
            // ShowErrorMessage schedule their dialogs on the main scheduler themselves.
            eventAggregator.Observe<SavedTranslationsFull>().Subscribe(_ => ShowFullMessage()).DisposeLaterBy(disposables);
            eventAggregator.Observe<SavedTranslationsError>().Subscribe(_ => ShowErrorMessage()).DisposeLaterBy(disposables);
            // User changes are observed on the main scheduler, so loads start there and the list
            // is cleared there. A login starts a fresh load, which cancels any load still running;
            // a logout cancels that load and empties the list.
            loginFacade.ObserveUserChanges.ObserveOn(haveMainScheduler.MainScheduler).Subscribe(change =>
            {
                if (change.IsLoggedIn)
                {
                    // The task is not awaited. Any failure goes to the handler given here, which
                    // logs a warning with the exception.
                    LoadSavedTranslationsAsync().HandleException(ex => logger.Warning("Could not load saved translations: {Exception}", ex));
                }
                else
                {
                    UnloadSavedTranslations();
                }
            }).DisposeLaterBy(disposables);
            // A second subscription to the same stream keeps IsLoggedIn in step with the login
            // state.
            loginFacade.ObserveUserChanges.ObserveOn(haveMainScheduler.MainScheduler).Subscribe(change => IsLoggedIn = change.IsLoggedIn).DisposeLaterBy(disposables);
            // New saves are handled on the main scheduler and are added to the top of the list, or
            // moved there if already present.
            savedTranslationsHandling.ObserveSaves.ObserveOn(haveMainScheduler.MainScheduler).Subscribe(AddSavedTranslation).DisposeLaterBy(disposables);
            // Each change the collection reports tells the translator whether any saved
            // translations remain.
            SavedTranslations.ObserveCollectionChanges().Subscribe(_ => translatorBridge.HasSavedTranslationsChanged(HasSavedTranslations)).DisposeLaterBy(disposables);
            // Raises the count-based properties for the initial empty list, then restores the
            // geometry without triggering a save.
            RaisePropertyChangeEvents();
            LoadWindowPosition();
            // When the localized texts are replaced, every property built from them is raised
            // again, so bindings pick up the new language.
            CurrentTextsViewModel.ObserveProperty(nameof(CurrentTextsViewModel.CurrentTexts)).Subscribe(_ =>
            {
                RaisePropertyChanged(nameof(Title));
                RaisePropertyChanged(nameof(PromoteTitle));
                RaisePropertyChanged(nameof(PromoteDescription));
                RaisePropertyChanged(nameof(NoSavedTranslationsTitle));
                RaisePropertyChanged(nameof(NoSavedTranslationsDescription));
                RaisePropertyChanged(nameof(NothingSavedText));
            }).DisposeLaterBy(disposables);
        }

        /// <summary>
        /// Runs one load, which a later call or a logout can supersede through loadingCancelToken.
        /// Example: a login starts load 1, and a second login starts load 2, cancelling token 1.
        /// When load 1 returns, the check after the await throws; its catch and finally blocks see
        /// that token 2 is current, so they leave the list and IsLoading to load 2.
        /// </summary>
        private async Task LoadSavedTranslationsAsync()
        {
            // Cancelling the previous source before replacing it is what marks an earlier load as
            // stale.
            loadingCancelToken?.Cancel();
            loadingCancelToken = new CancellationTokenSource();
            // The token is copied to a local, so the checks below compare against this load's
            // token even after the field has been replaced.
            var cancelToken = loadingCancelToken.Token;
            try
            {
                IsLoading = true;
                // The token only stops the task before it starts. A Load call already running is
                // not interrupted, but then the check after it throws and its items are dropped.
                await Task.Run(() => savedTranslationsHandling.Load(), cancelToken);
                cancelToken.ThrowIfCancellationRequested();
                // Items are added one by one through AddSavedTranslation, which inserts at the
                // top, so the handler's order ends up reversed: loaded A, B, C show as C, B, A.
                // Entries already in the list are moved rather than duplicated.
                foreach (var savedTranslation in savedTranslationsHandling.SavedTranslations)
                {
                    AddSavedTranslation(savedTranslation);
                }
            }
            catch (OperationCanceledException)
            {
                // we don't need it, so we just drop it silently; a newer load keeps the list it fills
                if (IsLatestLoadOrLoggedOut(cancelToken))
                {
                    // A newer load cancels the old token before installing its own, so this branch
                    // runs only when a logout has set the field to null.
                    SavedTranslations.Clear();
                    RaisePropertyChangeEvents();
                }
            }
            finally
            {
                // IsLoading stays set while a newer load is still running.
                if (IsLatestLoadOrLoggedOut(cancelToken))
                {
                    IsLoading = false;
                }
            }
        }

        /// <summary>
        /// True when the load with this token is still the latest one, or a logout has cancelled
        /// every load.
        /// </summary>
        private bool IsLatestLoadOrLoggedOut(CancellationToken cancelToken) => loadingCancelToken == null || loadingCancelToken.Token == cancelToken;

        /// <summary>
        /// Cancelling first makes a load still in flight throw at its check. Seeing the null field,
        /// that load then clears the list and resets IsLoading itself.
        /// </summary>
        private void UnloadSavedTranslations()
        {
            loadingCancelToken?.Cancel();
            loadingCancelToken = null;
            SavedTranslations.Clear();
            RaisePropertyChangeEvents();
        }

        /// <summary>
        /// Builds a fresh wrapper and relies on its equality to find an entry for the same
        /// SavedTranslation. Either way the item ends at index 0: a new one is inserted there,
        /// while a match found at index 2 is removed and the fresh wrapper is inserted at the top
        /// in its place.
        /// </summary>
        private void AddSavedTranslation(SavedTranslation translation)
        {
            var item = savedTranslationViewModelFactory(translation);
            var index = SavedTranslations.IndexOf(item);
            if (index < 0)
            {
                SavedTranslations.Insert(0, item);
            }
            else
            {
                SavedTranslations.RemoveAt(index);
                SavedTranslations.Insert(0, item);
            }
            RaisePropertyChangeEvents();
        }

        /// <summary>
        /// Title, SavedTranslationsCount and HasSavedTranslations are computed from the list and
        /// raise no change events of their own, so every path that changes the list calls this
        /// afterwards.
        /// </summary>
        private void RaisePropertyChangeEvents()
        {
            RaisePropertyChanged(nameof(SavedTranslationsCount));
            RaisePropertyChanged(nameof(HasSavedTranslations));
            RaisePropertyChanged(nameof(Title));
        }

        /// <summary>
        /// The Open statistic carries the count at the time of the call and is followed by a
        /// separate view-opened event.
        /// </summary>
        public void SendOpenStatistic()
        {
            eventAggregator.Publish(new SavedTranslationsStatistic(SavedTranslationsStatistic.SavedTranslationsAction.Open, SavedTranslationsCount));
            eventAggregator.Publish(new ViewOpenedStatistic(ViewOpenedKind.SavedTranslations));
        }

        /// <summary>
        /// The delete paths call this after changing the list, so the count sent is the count after
        /// the action: deleting one of 5 reports 4, and deleting all reports 0.
        /// </summary>
        public void SendActionStatistic(SavedTranslationsStatistic.SavedTranslationsAction action) => eventAggregator.Publish(new SavedTranslationsStatistic(action, SavedTranslationsCount));

        private void ShowFullMessage()
        {
            // The dialog is scheduled on the main scheduler rather than shown on the thread that
            // published the event.
            mainScheduler.MainScheduler.Schedule(() => displayMessageBox.ShowDialog(
                CurrentTextsViewModel.CurrentTexts.saved_translations_storage_full,
                CurrentTextsViewModel.CurrentTexts.saved_translations_storage_full_description,
                messageBoxButtonInfoFactory.CreateOk()));
        }

        private void ShowErrorMessage()
        {
            mainScheduler.MainScheduler.Schedule(() => displayMessageBox.ShowDialog(
                CurrentTextsViewModel.CurrentTexts.error_title,
                CurrentTextsViewModel.CurrentTexts.saved_translations_error,
                messageBoxButtonInfoFactory.CreateOk()));
        }

        /// <summary>
        /// The entry leaves the list only if the handler reports a successful delete. Remove finds
        /// it through equality on the wrapped SavedTranslation.
        /// </summary>
        private void AskUserThenDelete(ISavedTranslationViewModel translationViewModelToDelete)
        {
            AskUserForDeleteConfirm(CurrentTextsViewModel.CurrentTexts.saved_translations_delete_question, () =>
            {
                if (savedTranslationsHandling.Delete(translationViewModelToDelete.SavedTranslation))
                {
                    SavedTranslations.Remove(translationViewModelToDelete);
                    SendActionStatistic(SavedTranslationsStatistic.SavedTranslationsAction.DeleteTranslation);
                    RaisePropertyChangeEvents();
                }
            });
        }

        private void AskUserThenDeleteAll()
        {
            AskUserForDeleteConfirm(CurrentTextsViewModel.CurrentTexts.saved_translations_delete_all_question, () =>
            {
                // As with a single delete, the list is cleared only if the handler reports
                // success.
                if (savedTranslationsHandling.DeleteAll())
                {
                    SavedTranslations.Clear();
                    SendActionStatistic(SavedTranslationsStatistic.SavedTranslationsAction.DeleteAll);
                    RaisePropertyChangeEvents();
                }
            });
        }

        private void AskUserForDeleteConfirm(string title, Action actionOnConfirm)
        {
            // ShowDialog returns the chosen answer. Cancel is listed first, and the delete button,
            // which answers Confirm, is the default.
            var answer = displayMessageBox.ShowDialog(title, CurrentTextsViewModel.CurrentTexts.saved_translations_delete_undone, new[]
            {
                messageBoxButtonInfoFactory.CreateCancel(),
                new MessageBoxButtonInfo { Text = CurrentTextsViewModel.CurrentTexts.saved_translations_delete, Style = MessageBoxButtonStyle.Secondary, IsDefault = true, AnswerWhenSelected = MessageBoxAnswer.Confirm }
            });
            // Any answer other than Confirm runs nothing.
            if (answer == MessageBoxAnswer.Confirm)
            {
                actionOnConfirm();
            }
        }

        private void LoadWindowPosition()
        {
            // Each missing stored value falls back on its own, so a stored width with no stored
            // top keeps that width and uses a top of 50.
            windowWidth = savedTranslationsWindowHandling.WindowWidth ?? DefaultMinWindowWidth;
            windowHeight = savedTranslationsWindowHandling.WindowHeight ?? DefaultWindowHeight;
            windowTop = savedTranslationsWindowHandling.WindowTop ?? DefaultWindowTop;
            windowLeft = savedTranslationsWindowHandling.WindowLeft ?? DefaultWindowLeft;
        }

        private void SaveWindowPosition()
        {
            // Writes all four current values in one call. Each geometry setter calls this when its
            // value changes.
            savedTranslationsWindowHandling.SetPosition(windowLeft, windowTop, windowWidth, windowHeight);
        }
    }
}
