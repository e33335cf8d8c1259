// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using DeepL.ViewModels.Dialogs.Display;

namespace DesktopHost
{
    public class MessageBoxButtonInfoFactory : IMessageBoxButtonInfoFactory
    {
        public MessageBoxButtonInfo CreateOk() => new MessageBoxButtonInfo { Text = "OK", Style = MessageBoxButtonStyle.Primary, IsDefault = true, AnswerWhenSelected = MessageBoxAnswer.Confirm };

        public MessageBoxButtonInfo CreateCancel() => new MessageBoxButtonInfo { Text = "Cancel", AnswerWhenSelected = MessageBoxAnswer.Cancel };
    }
}
