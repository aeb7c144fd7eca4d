/*
 * A minimal accessible object with a fixed name, a text role and a value that can be read and
 * replaced; PropertyGetterAccessibleObject creates one for each child it is asked for.
 */
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    public class ValueAccessibleObject : AccessibleObject
    {
        private string _name;
        private string _value;

        public ValueAccessibleObject(string name, string value)
        {
            this._name = name;
            this._value = value;
        }

        public override AccessibleRole Role => AccessibleRole.Text;

        public override string Value
        {
            get => _value;
            set => _value = value;
        }

        public override string Name => _name;
    }
}
