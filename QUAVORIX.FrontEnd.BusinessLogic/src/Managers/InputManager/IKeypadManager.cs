/*
 * Declares an alphabetic and a numeric keypad prompt, each with a settable callback; each prompt
 * returns a bool and hands back a KeypadResult through an out parameter.
 */
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager
{
    public interface IKeypadManager
    {


        KeypadCallback AlphaKeypadCallback { get; set; }
        KeypadCallback NumericKeypadCallback { get; set; }

        bool AlphaKeypad(KeypadParameters param, out KeypadResult result);

        bool NumericKeypad(KeypadParameters param, out KeypadResult result);
    }
}
