// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System.Globalization;
using DeepL.Models.Localization;

namespace DesktopHost
{
    /// <summary>
    /// Takes a language as its code and names it by .NET's cultures, in the current UI culture.
    /// </summary>
    public class Cultures : ICultures
    {
        public string ResolveLanguageCode(string language) => language.ToLowerInvariant();

        public string GetLocalizedLanguageName(string languageCode) => CultureInfo.GetCultureInfo(languageCode).DisplayName;
    }
}
