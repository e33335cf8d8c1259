// Stand-in for what the source generator MrMeeseeks.ResXToViewModelGenerator writes, which the
// registry does not serve; written from this library's callers and compiled into the library.
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace MrMeeseeks.ResXToViewModelGenerator
{
    /// <summary>
    /// Reads the texts of DeepL/Models/Localization/Texts.resx in the culture it holds, at first
    /// the current UI culture.
    /// </summary>
    public class CurrentTextsViewModel : ICurrentTextsViewModel
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("DeepL.Models.Localization.Texts", typeof(CurrentTextsViewModel).Assembly);

        public CurrentTextsViewModel()
        {
            CurrentTexts = new Texts(ResourceManager, CultureInfo.CurrentUICulture);
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public Texts CurrentTexts { get; private set; }

        public void ChangeCulture(CultureInfo culture)
        {
            CurrentTexts = new Texts(ResourceManager, culture);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentTexts)));
        }
    }
}
