/*
 * Raises an event asking its subscriber to move a selection back or forward one step, passing
 * whether the move should wrap around.
 */
namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls.MVVM.Behaviors
{
    public class ItemSelector
    {
        public event OnSelectHandler OnSelect;
        public delegate void OnSelectHandler(int direction, bool circular);

        public void SelectPrevious(bool circular = true)
        {
            OnSelect?.Invoke(-1, circular);
        }
        public void Select(int direction, bool circular = true)
        {
            // Math.Sign turns any direction into -1, 0 or 1, so Select(5) acts like SelectNext and
            // Select(0) sends zero.
            OnSelect?.Invoke(System.Math.Sign(direction), circular);
        }
        public void SelectNext(bool circular = true)
        {
            OnSelect?.Invoke(1, circular);
        }
    }
}
