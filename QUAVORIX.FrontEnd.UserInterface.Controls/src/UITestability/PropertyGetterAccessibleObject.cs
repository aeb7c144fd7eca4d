/*
 * Presents a fixed number of name and value pairs as accessible children of a control. Each
 * request for a child calls the getter and builds a new ValueAccessibleObject, so values are read
 * at that moment. The count is set at construction, and indexes outside it fall back to the base
 * control's children.
 */
using System;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    public class PropertyGetterAccessibleObject : Control.ControlAccessibleObject
    {
        private int _proprertyCount;
        private Func<int, (string name, string value)> _propertyGetter;
    
        public PropertyGetterAccessibleObject(Control ownerControl, int proprertyCount, Func<int, (string, string)> propertyGetter) : base(ownerControl)
        {
            _proprertyCount = proprertyCount;
            _propertyGetter = propertyGetter;
        }
    
        public override int GetChildCount()
        {
            return _proprertyCount;
        }
    
        public override AccessibleObject GetChild(int index)
        {
            if (index >= 0 && index < _proprertyCount)
            {
                var (name, value) = _propertyGetter(index);
                return new ValueAccessibleObject(name, value);
            }
            return base.GetChild(index);
        }
    }
}
