using System;

using System.Windows.Input;



namespace PayMePlugin.Views
{
    public class RelayCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            // Delegates to the WPF requery event, so bound buttons re-check CanExecute on input
            // changes without each command raising its own event.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// This method triggers the CanExecuteChanged event
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // Forces every command bound through CommandManager to re-query, not only this one.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Method to check if command can execute or not.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // With no predicate given, the command is always enabled.
            return this.canExecute == null || this.canExecute(parameter);
        }

        /// <summary>
        /// Main Command function.
        /// </summary>
        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
