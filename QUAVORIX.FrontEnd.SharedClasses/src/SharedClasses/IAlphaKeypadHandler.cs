/*
 * Handles a keypad request, returning success and the result through an out parameter.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.SharedClasses
{
    public interface IAlphaKeypadHandler
    {
        bool Handle(KeypadParameters param, out KeypadResult result);
    }
}
