namespace DeepL.ViewModels.Dialogs.Display
{
    /// <summary>
    /// None is the answer of a dialog closed without a button.
    /// </summary>
    public enum MessageBoxAnswer
    {
        None,
        Cancel,
        Confirm
    }
}
