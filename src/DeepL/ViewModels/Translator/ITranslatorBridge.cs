using DeepL.Models.SavedTranslations;

namespace DeepL.ViewModels.Translator
{
    /// <summary>
    /// What the saved translations panel tells the translator.
    /// </summary>
    public interface ITranslatorBridge
    {
        void LoadTranslation(SavedTranslation savedTranslation);
        void HasSavedTranslationsChanged(bool hasSavedTranslations);
    }
}
