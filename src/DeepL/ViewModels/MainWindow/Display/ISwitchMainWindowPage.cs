/*
 * Shows the given page in the main window.
 */
namespace DeepL.ViewModels.MainWindow.Display
{
    public interface ISwitchMainWindowPage
    {
        void SwitchPage(MainWindowPage page);
    }
}
