using DeepL.Models.SavedTranslations;

namespace DeepL.ViewModels.SavedTranslations
{
    /// <summary>
    /// Viewmodel for a single saved translation in the app
    /// </summary>
    public interface ISavedTranslationViewModel
    {
        /// <summary>
        /// The wrapped model that delete and reopen act on.
        /// </summary>
        SavedTranslation SavedTranslation { get; }
        string SourceLanguageText { get; }
        string TargetLanguageText { get; }
        string SourceText { get; }
        string TargetText { get; }
    }
}
