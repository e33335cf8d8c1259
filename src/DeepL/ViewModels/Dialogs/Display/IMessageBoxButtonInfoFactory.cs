/*
 * Makes the OK and Cancel buttons that message boxes are given.
 */
namespace DeepL.ViewModels.Dialogs.Display
{
    public interface IMessageBoxButtonInfoFactory
    {
        MessageBoxButtonInfo CreateOk();
        MessageBoxButtonInfo CreateCancel();
    }
}
