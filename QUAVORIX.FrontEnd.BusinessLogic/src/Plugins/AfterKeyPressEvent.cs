/*
 * The handler receives the pressed key's KeyData and returns nothing.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterKeyPressEvent(KeyData key);
}
