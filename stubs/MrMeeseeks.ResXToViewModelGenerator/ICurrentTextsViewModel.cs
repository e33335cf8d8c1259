// Stand-in for what the source generator MrMeeseeks.ResXToViewModelGenerator writes, which the
// registry does not serve; written from this library's callers and compiled into the library.
using System.ComponentModel;

namespace MrMeeseeks.ResXToViewModelGenerator
{
    /// <summary>
    /// Holds the texts of the current culture and raises CurrentTexts when the culture changes.
    /// </summary>
    public interface ICurrentTextsViewModel : INotifyPropertyChanged
    {
        Texts CurrentTexts { get; }
    }
}
