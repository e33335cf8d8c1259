using System;
using System.Windows.Input;

namespace DeepL.ViewModels.Helper
{
    /// <summary>
    /// A command that can always run and runs its action with the command parameter.
    /// </summary>
    public class SimpleCommand<T> : ICommand
    {
        private readonly Action<T> action;

        public SimpleCommand(Action<T> action)
        {
            this.action = action;
        }

        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => action((T)parameter!);
    }
}
