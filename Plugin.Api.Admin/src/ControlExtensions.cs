/*
 * Extension helpers for WinForms controls: a depth-first search of a control tree by name and
 * type, a recursive pass that runs each control's Text through the translation function, a
 * reflection-based Text rewriter, and a layout helper. GetControl wraps FindControl and turns a
 * miss into an exception, and Translate walks the tree and hands each control to UpdateText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Plugin.Api.Admin
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Use when the control must exist; a null result from the search becomes an
        /// ArgumentException naming the missing control.
        /// </summary>
        public static T GetControl<T>(this Control container, string controlName) where T : Control
        {
            var control = FindControl<T>(container, controlName);
            if (control == null)
            {
                throw new ArgumentException(string.Format("No control with name {0} found.", controlName), "controlName");
            }
            return control;
        }

        /// <summary>
        /// Searches depth-first in Controls order: a child's own name is checked before its
        /// descendants, and one child's whole subtree is searched before the next sibling. The
        /// first name match ends the search, so a match of the wrong type throws instead of looking
        /// further, and null means nothing below the container has that name. The container itself
        /// is never compared.
        /// </summary>
        public static T FindControl<T>(this Control container, string controlName) where T : Control
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            foreach (Control control in container.Controls)
            {
                if (control.Name == controlName)
                {
                    var typedControl = control as T;
                    if (typedControl != null)
                    {
                        return typedControl;
                    }
                    throw new ArgumentException(string.Format("Found control with name '{0}' but wrong type {1} instead of specified type {2}", controlName, control.GetType().Name, typeof(T).Name));
                }
                var foundControl = FindControl<T>(control, controlName);
                if (foundControl != null)
                    return foundControl;
            }
            return null;
        }

        /// <summary>
        /// Children are translated before the container's own text, recursively to any depth.
        /// </summary>
        public static void Translate(this Control container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            foreach (Control control in container.Controls)
            {
                control.Translate();
            }

            container.UpdateText(QUAVORIX.Translation.Trl.T);
        }

        /// <summary>
        /// Reads Text by reflection, passes it (possibly null) to updateFunc and writes the result
        /// back. Controls without a Text property are skipped, and any exception from the
        /// reflection, from updateFunc or from the setter is swallowed silently.
        /// </summary>
        public static void UpdateText(
          this Control control,
          Func<string, string> updateFunc)
        {
            try
            {
                var property = control.GetType().GetProperty("Text");
                if (property == null)
                    return;
                var text = property.GetValue(control, null) as string;
                text = updateFunc(text);
                property.SetValue(control, text, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts control on the same top edge as leftNeighbor, distance units past its right edge: a
        /// neighbor at (10, 20) with width 90 and distance 6 gives (106, 20).
        /// </summary>
        public static void AlignRightOf(this Control control, Control leftNeighbor, int distance)
        {
            var currentY = leftNeighbor.Location.Y;
            var currentX = leftNeighbor.Location.X + leftNeighbor.Size.Width + distance;

            control.Location = new Point(currentX, currentY);
        }
    }
}
