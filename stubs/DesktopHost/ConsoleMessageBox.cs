// Stand-in for a service of the desktop program, which hands it to the library; not rebuilt here.
using System;
using System.Linq;
using DeepL.ViewModels.Dialogs.Display;

namespace DesktopHost
{
    /// <summary>
    /// Prints the dialog and answers as the user's click that was last set says.
    /// </summary>
    public class ConsoleMessageBox : IDisplayMessageBox
    {
        public MessageBoxAnswer NextAnswer { get; set; }

        public MessageBoxAnswer ShowDialog(string title, string text, params MessageBoxButtonInfo[] buttons)
        {
            Console.WriteLine($"[dialog] {title}: {text} {string.Join(" ", buttons.Select(b => b.IsDefault ? $"[{b.Text}*]" : $"[{b.Text}]"))} -> {NextAnswer}");
            return NextAnswer;
        }
    }
}
