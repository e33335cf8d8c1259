/*
 * Describes what a view bound to the saved-translations window can read and invoke: window
 * geometry whose setters can be written, loading and login flags, commands, the list of item view
 * models, and localized texts whose wording can vary. SavedTranslationsViewModel implements it.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using DeepL.ViewModels.Helper;
using MrMeeseeks.ResXToViewModelGenerator;

namespace DeepL.ViewModels.SavedTranslations
{
    public interface ISavedTranslationsViewModel
    {
        string Title { get; }
        double DefaultMinWindowWidth { get; }
        double WindowWidth { get; set; }
        double WindowHeight { get; set; }
        double WindowLeft { get; set; }
        double WindowTop { get; set; }
        bool IsLoading { get; }
        bool IsLoggedIn { get; }
        ICommand CloseCommand { get; }
        ICommand DetachCommand { get; }
        ICommand AttachCommand { get; }
        /// <summary>
        /// Unlike the other commands, these two take the list item they act on as their parameter.
        /// </summary>
        SimpleCommand<ISavedTranslationViewModel> LoadTranslationCommand { get; }
        SimpleCommand<ISavedTranslationViewModel> DeleteTranslationCommand { get; }
        ICommand DeleteAllTranslationsCommand { get; }
        ICommand ProPageCommand { get; }
        bool HasSavedTranslations { get; }
        ObservableCollection<ISavedTranslationViewModel> SavedTranslations { get; }

        ICurrentTextsViewModel CurrentTextsViewModel { get; }
        string PromoteTitle { get; }
        string PromoteDescription { get; }
        string NoSavedTranslationsTitle { get; }
        string NoSavedTranslationsDescription { get; }
        string NothingSavedText { get; }

        int TryDeepLProDays { get; }

        /// <summary>
        /// Publishes the statistics for opening the window, including the current item count.
        /// </summary>
        void SendOpenStatistic();
    }
}
