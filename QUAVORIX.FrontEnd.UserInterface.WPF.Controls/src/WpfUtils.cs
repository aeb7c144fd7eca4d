using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Searches of the element tree of a WPF control, through its logical children and, once it is
    /// laid out, its visual children.
    /// </summary>
    public static class WpfUtils
    {
        /// <summary>
        /// The first element below root (root included) with that name, or null.
        /// </summary>
        public static FrameworkElement GetElementByName(DependencyObject root, string name)
        {
            foreach (FrameworkElement element in GetElements<FrameworkElement>(root, null))
            {
                if (element.Name == name)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Every element of type T below root, each once; the insides of elements of type skipType
        /// (when given) are not searched.
        /// </summary>
        public static IEnumerable<T> GetElements<T>(DependencyObject root, Type skipType) where T : DependencyObject
        {
            var seen = new HashSet<DependencyObject>();
            var pending = new Stack<DependencyObject>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Pop();
                if (current == null || !seen.Add(current))
                {
                    continue;
                }
                if (current is T found)
                {
                    yield return found;
                }
                if (skipType != null && current != root && skipType.IsInstanceOfType(current))
                {
                    continue;
                }
                foreach (object child in LogicalTreeHelper.GetChildren(current))
                {
                    if (child is DependencyObject dependencyChild)
                    {
                        pending.Push(dependencyChild);
                    }
                }
                if (current is Visual || current is System.Windows.Media.Media3D.Visual3D)
                {
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                    {
                        pending.Push(VisualTreeHelper.GetChild(current, i));
                    }
                }
            }
        }
    }
}
