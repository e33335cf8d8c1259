/*
 * Puts the saved translations panel into the given display mode.
 */
namespace DeepL.ViewModels.SavedTranslations.Display
{
    public interface IDisplaySavedTranslations
    {
        void Display(SavedTranslationsDisplayMode mode);
    }
}
