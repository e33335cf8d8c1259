/*
 * Wraps one SavedTranslation for display. Its source and target language codes are resolved to
 * localized names once, at construction, and the texts are passed through. Equality and hashing
 * follow the wrapped SavedTranslation, so two wrappers of equal translations count as the same
 * list item.
 */
using DeepL.Models.Localization;
using DeepL.Models.SavedTranslations;

namespace DeepL.ViewModels.SavedTranslations
{
    /// <summary>
    /// Viewmodel for a single saved translation in the app
    /// </summary>
    internal class SavedTranslationViewModel : ISavedTranslationViewModel
    {
        public SavedTranslationViewModel(SavedTranslation savedTranslation, ICultures culture)
        {
            SavedTranslation = savedTranslation;
            SourceLanguageText = culture.GetLocalizedLanguageName(culture.ResolveLanguageCode(savedTranslation.SourceLanguage));
            TargetLanguageText = culture.GetLocalizedLanguageName(culture.ResolveLanguageCode(savedTranslation.TargetLanguage));
        }

        public SavedTranslation SavedTranslation { get; }
        public string SourceLanguageText { get; }
        public string TargetLanguageText { get; }
        public string SourceText => SavedTranslation.SourceText;
        public string TargetText => SavedTranslation.TargetText;

        /// <summary>
        /// SavedTranslationsViewModel relies on this when a freshly built wrapper has to find an
        /// existing entry through IndexOf or Remove.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SavedTranslationViewModel m && SavedTranslation.Equals(m.SavedTranslation);
        }

        public override int GetHashCode()
        {
            return SavedTranslation.GetHashCode();
        }
    }
}
