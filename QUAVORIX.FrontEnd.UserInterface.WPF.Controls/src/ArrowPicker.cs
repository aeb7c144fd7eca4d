using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Shows one item of a list between an up and a down arrow; the arrows (repeating while held)
    /// step through the list and wrap at its ends.
    /// </summary>
    public class ArrowPicker : UserControl
    {
        public readonly RepeatButton rpUp = new RepeatButton { Content = "\u25B2" };
        public readonly RepeatButton rpDown = new RepeatButton { Content = "\u25BC" };
        private readonly TextBlock text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        private IList items;
        private object selectedItem;

        public event EventHandler SelectedItemChanged;

        public ArrowPicker()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(rpUp, 0);
            Grid.SetRow(text, 1);
            Grid.SetRow(rpDown, 2);
            grid.Children.Add(rpUp);
            grid.Children.Add(text);
            grid.Children.Add(rpDown);
            Content = grid;
            rpUp.Click += (s, e) => Step(1);
            rpDown.Click += (s, e) => Step(-1);
        }

        public IList Items
        {
            get { return items; }
            set { items = value; ShowSelected(); }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value))
                {
                    return;
                }
                selectedItem = value;
                ShowSelected();
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Step(int direction)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }
            int index = items.IndexOf(selectedItem);
            index = index < 0 ? 0 : (index + direction + items.Count) % items.Count;
            SelectedItem = items[index];
        }

        private void ShowSelected()
        {
            if (selectedItem is TimePickerData data)
            {
                text.Text = data.Name ?? data.Value.ToString("00");
            }
            else
            {
                text.Text = selectedItem?.ToString() ?? "";
            }
        }
    }
}
