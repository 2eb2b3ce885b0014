// Stand-in for the desktop host's WPF library: a command whose delegate runs on a worker task, so the window stays responsive.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Quest.Toad.WPFCommon
{
    public class VMCommandAsync : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public VMCommandAsync(Action<object> execute) : this(execute, null) { }

        public VMCommandAsync(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            Task.Run(() => execute(parameter));
        }
    }
}
