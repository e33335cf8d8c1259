namespace DeepL.ViewModels.Dialogs.Display
{
    public interface IDisplayMessageBox
    {
        /// <summary>
        /// Shows a modal dialog and returns the answer of the button that closed it.
        /// </summary>
        MessageBoxAnswer ShowDialog(string title, string text, params MessageBoxButtonInfo[] buttons);
    }
}
