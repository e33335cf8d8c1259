/*
 * The panel's three states: hidden, detached into its own window, or attached.
 */
namespace DeepL.ViewModels.SavedTranslations.Display
{
    public enum SavedTranslationsDisplayMode
    {
        Hidden,
        Detached,
        Attached
    }
}
