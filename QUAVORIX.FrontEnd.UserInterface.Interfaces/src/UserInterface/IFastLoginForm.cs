/*
 * Show and Hide match Control's methods, so a Form subclass satisfies this interface directly.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface IFastLoginForm
    {
        void Hide();
        void Show();
    }
}
