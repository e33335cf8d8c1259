namespace DeepL.ViewModels.Dialogs.Display
{
    /// <summary>
    /// One button of a message box.
    /// </summary>
    public class MessageBoxButtonInfo
    {
        public string Text { get; set; } = "";
        public MessageBoxButtonStyle Style { get; set; }
        public bool IsDefault { get; set; }
        public MessageBoxAnswer AnswerWhenSelected { get; set; }
    }
}
