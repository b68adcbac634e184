// Stand-in for Prism 5's DelegateCommand and DelegateCommand<T> (Microsoft.Practices.Prism.Commands),
// which no registry here serves: only the members that the installer view model uses.
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>
    /// A command that runs an action when its condition holds. CanExecuteChanged is raised on the
    /// thread that created the command, as the controls bound to it need, even when
    /// RaiseCanExecuteChanged is called from an engine thread.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        readonly Action executeMethod;
        readonly Func<bool> canExecuteMethod;
        readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.canExecuteMethod();
        }

        public void Execute(object parameter)
        {
            this.executeMethod();
        }

        public void RaiseCanExecuteChanged()
        {
            if (this.dispatcher.CheckAccess())
            {
                this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                this.dispatcher.BeginInvoke(new Action(this.RaiseCanExecuteChanged));
            }
        }
    }

    /// <summary>
    /// A command that hands its parameter to an action and can always run.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            this.executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.executeMethod((T)parameter);
        }
    }
}
