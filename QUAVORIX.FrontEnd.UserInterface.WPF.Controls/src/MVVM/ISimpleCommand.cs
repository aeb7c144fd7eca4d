/*
 * Extends ICommand with one parameterless RaiseCanExecuteChanged method for implementers to
 * supply.
 */
using System.Windows.Input;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.MVVM
{
    public interface ISimpleCommand: ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
