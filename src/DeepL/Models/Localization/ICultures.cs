/*
 * Maps a language to its code, and a code to a localized name.
 */
namespace DeepL.Models.Localization
{
    public interface ICultures
    {
        string ResolveLanguageCode(string language);
        string GetLocalizedLanguageName(string languageCode);
    }
}
