namespace DeepL.ViewModels.MainWindow.Display
{
    /// <summary>
    /// Opens web pages outside the program.
    /// </summary>
    public interface IDisplayExternalSites
    {
        /// <summary>
        /// Opens the upgrade page for the given call to action.
        /// </summary>
        void ShowProSite(string cta);
    }
}
