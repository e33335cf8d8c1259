/*
 * The two styles that a message box button can take.
 */
namespace DeepL.ViewModels.Dialogs.Display
{
    public enum MessageBoxButtonStyle
    {
        Primary,
        Secondary
    }
}
