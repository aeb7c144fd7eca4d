/*
 * Wraps an arbitrary object in a user control so accessibility clients can read the object's
 * public instance properties and fields as child accessible objects. The constructor captures
 * those members by reflection once, and CreateAccessibilityInstance hands their count and
 * GetProperty to PropertyGetterAccessibleObject, which reads each value only when a child is
 * requested. Text comes from a member named Text, or else Description, on the wrapped object.
 * Mouse and click events go to callbacks supplied at construction, and the public Action
 * properties let child controls send their events up through this one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Controls.UITestability
{
    public class AccessibilityAdapter : UserControl
    {
        /// <summary>
        /// Public instance properties followed by public instance fields of the adapted object's
        /// runtime type; this order sets the accessible child order.
        /// </summary>
        private List<MemberInfo> _members;

        private Action<MouseEventArgs> _onMouseDownEventHandler;
        private Action<EventArgs> _onClickEventHandler;
        private Action<EventArgs> _onDoubleClickEventHandler;

        public object AdaptedObject { get; private set; }

        /// <summary>
        /// adaptedObject must not be null because its type is read here; any handler may be null,
        /// and its events are then dropped.
        /// </summary>
        public AccessibilityAdapter(object adaptedObject,
            string name,
            Action<MouseEventArgs> onMouseDownEventHandler,
            Action<EventArgs> onClickEventHandler,
            Action<EventArgs> onDoubleClickEventHandler,
            Color backColor)
        {
            AdaptedObject = adaptedObject;
            SetName(name);

            _onMouseDownEventHandler = onMouseDownEventHandler;
            _onClickEventHandler = onClickEventHandler;
            _onDoubleClickEventHandler = onDoubleClickEventHandler;

            BackColor = backColor;

            _members = adaptedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .OfType<MemberInfo>().Union(adaptedObject.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                .ToList();
        }

        public override string Text
        {
            get
            {
                // A Text member is preferred over Description; if the chosen member is a field
                // rather than a property, or its value is null, the result is an empty string.
                var textMember = _members.Where(m => m.Name == nameof(Text)).FirstOrDefault();
                if (textMember == null)
                    textMember = _members.Where(m => m.Name == "Description").FirstOrDefault();

                if (textMember is PropertyInfo textProperty)
                    return (textProperty.GetValue(AdaptedObject) ?? "").ToString();
                else
                    return ""; 
            }
            set
            {
                // The stored base text is never returned by the getter above.
                base.Text = value;
            }
        }

        public void SetName(string name)
        {
            Name = name;
            AccessibleName = name;
        }

        protected override AccessibleObject CreateAccessibilityInstance() => 
            new UITestability.PropertyGetterAccessibleObject(this, _members.Count, GetProperty);

        /// <summary>
        /// Called once per child index; an indexed property reports a null value because it cannot
        /// be read without arguments.
        /// </summary>
        private (string name, string value) GetProperty(int index)
        {
            var member = _members[index];
            if(member is PropertyInfo propertyInfo)
                return (propertyInfo.Name, propertyInfo.GetIndexParameters().Length == 0 ? propertyInfo.GetValue(AdaptedObject)?.ToString() : null);
            if (member is FieldInfo fieldInfo)
                return (fieldInfo.Name, fieldInfo.GetValue(AdaptedObject)?.ToString());

            return ("", "");
        }

        /// <summary>
        /// Exposes the protected handler so a child adapter can pass its events up through this
        /// control.
        /// </summary>
        public Action<MouseEventArgs> OnMouseDownAction => (e) => OnMouseDown(e);
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Shifts the point by this control's Location into the parent's client space, so a
            // press at (5,3) in a control at (100,40) arrives as (105,43).
            _onMouseDownEventHandler?.Invoke(new MouseEventArgs(e.Button, e.Clicks, e.X + Location.X, e.Y + Location.Y, e.Delta));
        }

        public Action<EventArgs> OnClickAction => (e) => OnClick(e);
        protected override void OnClick(EventArgs e)
        {
            _onClickEventHandler?.Invoke(e);
        }

        public Action<EventArgs> OnDoubleClickAction => (e) => OnDoubleClick(e);
        protected override void OnDoubleClick(EventArgs e)
        {
            _onDoubleClickEventHandler?.Invoke(e);
        }
    }
}
