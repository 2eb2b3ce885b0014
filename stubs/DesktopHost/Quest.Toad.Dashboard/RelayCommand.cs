// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Input;

namespace Quest.Toad.Dashboard
{
    /// <summary>A command that runs a delegate (and asks another whether it can run).</summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null) { }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null) throw new ArgumentNullException("execute");
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) { return canExecute == null || canExecute(parameter); }

        public void Execute(object parameter) { execute(parameter); }
    }
}
