// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using DeepL.Models.SavedTranslations;

namespace DesktopHost
{
    /// <summary>
    /// Keeps the last position that SetPosition got; empty at first.
    /// </summary>
    public class WindowPositionStore : ISavedTranslationsWindowHandling
    {
        public double? WindowWidth { get; private set; }
        public double? WindowHeight { get; private set; }
        public double? WindowTop { get; private set; }
        public double? WindowLeft { get; private set; }

        public void SetPosition(double left, double top, double width, double height)
        {
            (WindowLeft, WindowTop, WindowWidth, WindowHeight) = (left, top, width, height);
        }
    }
}
