/*
 * Implements ICommand by running a stored action. One constructor takes the action directly, and
 * the other chains two existing commands into one.
 */
using System;
using System.Windows.Input;

namespace KsztaltowanieCeny.UI.ViewModel.Helpers
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _executeAction;
        private ICommand onMouseRightButtonUpClick;
        private ICommand addArticlesToSelectedBranch;

        public DelegateCommand(Action<object> executeAction)
        {
            _executeAction = executeAction;
        }
        /// <summary>
        /// The combined action runs addArticlesToSelectedBranch first and then
        /// onMouseRightButtonUpClick, both with the same parameter; if the first throws, the second
        /// does not run.
        /// </summary>
        public DelegateCommand(ICommand addArticlesToSelectedBranch, ICommand onMouseRightButtonUpClick)
        {
            this.addArticlesToSelectedBranch = addArticlesToSelectedBranch;
            this.onMouseRightButtonUpClick = onMouseRightButtonUpClick;
            _executeAction = parameter => { addArticlesToSelectedBranch.Execute(parameter); onMouseRightButtonUpClick.Execute(parameter); };
        }

        public void Execute(object parameter)
        {
            // Runs the action given to the single-argument constructor, or the two commands in
            // turn, passing the command parameter through.
            _executeAction.Invoke(parameter);
        }

        /// <summary>
        /// Always true, so a bound control is never disabled by this command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
