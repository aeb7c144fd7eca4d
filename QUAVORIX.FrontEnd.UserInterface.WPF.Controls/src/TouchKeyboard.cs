using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls.KeyboardLayouts;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// On-screen keyboard of three layers (letters, symbols, more symbols), each three rows of keys
    /// read from left to right ('\0' is no key), above a row of Shift, layer, space, backspace,
    /// Enter and Esc keys. Holding a key offers its variants (diacritics) in a pop-up. A key press
    /// is first offered to BeforeKeyPress; unless skipped it goes to the text box being edited: the
    /// Windows Forms one named by FocusedTextboxNeeded, else the focused (or first visible) WPF text
    /// or password box of the window.
    /// </summary>
    public class TouchKeyboard : UserControl, IDisposable
    {
        public delegate void BeforeKeyPressDelegate(char chr, ref bool skipProcessing);
        public delegate void KeyMouseUpDelegate(KeyMouseUpEventArgs eventArgs);
        public delegate void FocusedTextboxNeededDelegate(ref System.Windows.Forms.TextBox focusedTextbox);

        public event BeforeKeyPressDelegate BeforeKeyPress;
        public event KeyMouseUpDelegate KeyMouseUp;
        public event FocusedTextboxNeededDelegate FocusedTextboxNeeded;

        /// <summary>
        /// A character key: its layer (1 to 3), its index in the layer and its column in its row.
        /// </summary>
        public class KeyButton : Button
        {
            public int LayerNumber;
            public int Position;
            public int Column;

            public string Text
            {
                get { return Content as string ?? ""; }
                set { Content = value; }
            }
        }

        /// <summary>
        /// The key released: ConvertedPosition is its index in the layer's key array.
        /// </summary>
        public class KeyMouseUpEventArgs : EventArgs
        {
            public int LayerNumber { get; set; }
            public int KeyColumnNumber { get; set; }
            public int ConvertedPosition { get; set; }
            public KeyButton Key { get; set; }
        }

        private const char BackspaceChar = (char)8;
        private const char EnterChar = (char)13;
        private const char EscChar = (char)27;
        private const int Rows = 3;

        private readonly string[][] layers = new string[Rows][];
        private Dictionary<char, string> diacritics = new Dictionary<char, string>();
        private char decimalSeparator = '.';
        private string layout;
        private int currentLayer = 1;
        private bool upperCase;

        private readonly Grid keysGrid = new Grid();
        private readonly Popup variantsPopup = new Popup { StaysOpen = false, Placement = PlacementMode.Top };
        private readonly DispatcherTimer holdTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(600) };
        private KeyButton heldKey;
        private bool variantsShown;

        public TouchKeyboard()
        {
            Content = keysGrid;
            holdTimer.Tick += HoldTimer_Tick;
            Layout = "us";
        }

        /// <summary>
        /// Code of the layout (KeyboardLayouts); an unknown code gives the default layout.
        /// </summary>
        public string Layout
        {
            get { return layout; }
            set
            {
                IKeyboardLayout keyboardLayout = BaseKeyboardLayout.GetLayout(value);
                layout = value;
                layers[0] = (string[])keyboardLayout.MainKeyboardKeys.Clone();
                layers[1] = (string[])keyboardLayout.FirstSymbolPageKeys.Clone();
                layers[2] = (string[])keyboardLayout.SecondSymbolPageKeys.Clone();
                diacritics = new Dictionary<char, string>(keyboardLayout.MultipleKeys ?? new Dictionary<char, string>());
                decimalSeparator = keyboardLayout.DecimalSeparatorKey;
                currentLayer = 1;
                BuildKeys();
            }
        }

        /// <summary>
        /// Lays the keys out from the keyboard tables: rows of LAYER, POSITION and VALUE (and ID),
        /// and variant rows of KEYBOARD_KEY_ID and VALUE in their order. Positions without a row
        /// get the filler ('\0': no key).
        /// </summary>
        public void SetupLayoutFromTables(string code, DataTable tblKeys, DataTable tblDiacriticKeys, char filler = '\0')
        {
            IKeyboardLayout keyboardLayout = BaseKeyboardLayout.GetLayout(code);
            layout = code;
            decimalSeparator = keyboardLayout.DecimalSeparatorKey;
            layers[0] = Enumerable.Repeat(filler.ToString(), keyboardLayout.MainKeyboardKeys.Length).ToArray();
            layers[1] = Enumerable.Repeat(filler.ToString(), keyboardLayout.FirstSymbolPageKeys.Length).ToArray();
            layers[2] = Enumerable.Repeat(filler.ToString(), keyboardLayout.SecondSymbolPageKeys.Length).ToArray();
            diacritics = new Dictionary<char, string>();
            var keyById = new Dictionary<string, char>();
            if (tblKeys != null)
            {
                foreach (DataRow row in tblKeys.Rows)
                {
                    string value = Convert.ToString(row["VALUE"]);
                    int layer = Convert.ToInt32(row["LAYER"]);
                    int position = Convert.ToInt32(row["POSITION"]);
                    SetKey(layer, position, string.IsNullOrEmpty(value) ? filler.ToString() : value, filler);
                    if (!string.IsNullOrEmpty(value) && tblKeys.Columns.Contains("ID") && row["ID"] != DBNull.Value)
                    {
                        keyById[Convert.ToString(row["ID"])] = value[0];
                    }
                }
            }
            if (tblDiacriticKeys != null)
            {
                foreach (DataRow row in tblDiacriticKeys.Rows)
                {
                    if (keyById.TryGetValue(Convert.ToString(row["KEYBOARD_KEY_ID"]), out char key))
                    {
                        diacritics.TryGetValue(key, out string variants);
                        diacritics[key] = (variants ?? "") + Convert.ToString(row["VALUE"]);
                    }
                }
            }
            currentLayer = 1;
            BuildKeys();
        }

        /// <summary>
        /// Sets one key and its variants; an empty variant string removes them.
        /// </summary>
        public void SetupSingleKey(int layerNum, int position, string value, string diacritics)
        {
            SetKey(layerNum, position, value, ' ');
            if (!string.IsNullOrEmpty(value))
            {
                if (string.IsNullOrEmpty(diacritics))
                    this.diacritics.Remove(value[0]);
                else
                    this.diacritics[value[0]] = diacritics;
            }
            BuildKeys();
        }

        public void GetCurrentKeyArrays(out char decimalSeparatorChar, out string[] layer1, out string[] layer2, out string[] layer3, out Dictionary<char, string> diacritics)
        {
            decimalSeparatorChar = decimalSeparator;
            layer1 = (string[])layers[0].Clone();
            layer2 = (string[])layers[1].Clone();
            layer3 = (string[])layers[2].Clone();
            diacritics = new Dictionary<char, string>(this.diacritics);
        }

        private void SetKey(int layerNum, int position, string value, char filler)
        {
            if (layerNum < 1 || layerNum > Rows || position < 0)
            {
                return;
            }
            string[] keys = layers[layerNum - 1];
            if (position >= keys.Length)
            {
                int oldLength = keys.Length;
                Array.Resize(ref keys, (position / Rows + 1) * Rows);
                for (int i = oldLength; i < keys.Length; i++)
                    keys[i] = filler.ToString();
                layers[layerNum - 1] = keys;
            }
            keys[position] = value;
        }

        #region Building the keys
        private void BuildKeys()
        {
            variantsPopup.IsOpen = false;
            keysGrid.Children.Clear();
            keysGrid.RowDefinitions.Clear();
            string[] keys = layers[currentLayer - 1] ?? new string[0];
            int perRow = Math.Max(1, (keys.Length + Rows - 1) / Rows);
            for (int row = 0; row <= Rows; row++)
            {
                keysGrid.RowDefinitions.Add(new RowDefinition());
            }
            for (int row = 0; row < Rows; row++)
            {
                var rowGrid = new UniformGrid { Rows = 1, Columns = perRow };
                for (int column = 0; column < perRow; column++)
                {
                    int position = row * perRow + column;
                    string text = position < keys.Length ? keys[position] : "\0";
                    var key = new KeyButton { LayerNumber = currentLayer, Position = position, Column = column, Focusable = false, Margin = new Thickness(2) };
                    key.Text = upperCase && currentLayer == 1 ? text.ToUpper() : text;
                    if (string.IsNullOrEmpty(text) || text[0] == '\0')
                    {
                        key.Visibility = Visibility.Hidden;
                    }
                    key.PreviewMouseLeftButtonDown += Key_MouseDown;
                    key.PreviewMouseLeftButtonUp += Key_MouseUp;
                    key.Click += Key_Click;
                    rowGrid.Children.Add(key);
                }
                Grid.SetRow(rowGrid, row);
                keysGrid.Children.Add(rowGrid);
            }
            var functionRow = new Grid();
            AddFunctionKey(functionRow, "\u21E7", 1, () => { upperCase = !upperCase; BuildKeys(); });
            AddFunctionKey(functionRow, currentLayer == 1 ? "?123" : "abc", 1, () => { currentLayer = currentLayer == 1 ? 2 : 1; BuildKeys(); });
            AddFunctionKey(functionRow, currentLayer == 3 ? "?123" : "#+=", 1, () => { currentLayer = currentLayer == 3 ? 2 : 3; BuildKeys(); });
            AddFunctionKey(functionRow, " ", 4, () => PressKey(' '));
            AddFunctionKey(functionRow, decimalSeparator.ToString(), 1, () => PressKey(decimalSeparator));
            AddFunctionKey(functionRow, "\u232B", 1, () => PressKey(BackspaceChar));
            AddFunctionKey(functionRow, "\u21B5", 2, () => PressKey(EnterChar));
            AddFunctionKey(functionRow, "Esc", 1, () => PressKey(EscChar));
            Grid.SetRow(functionRow, Rows);
            keysGrid.Children.Add(functionRow);
        }

        private static void AddFunctionKey(Grid row, string text, int width, Action action)
        {
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
            var key = new Button { Content = text, Focusable = false, Margin = new Thickness(2) };
            key.Click += (s, e) => action();
            Grid.SetColumn(key, row.ColumnDefinitions.Count - 1);
            row.Children.Add(key);
        }
        #endregion

        #region Key events
        private void Key_MouseDown(object sender, MouseButtonEventArgs e)
        {
            heldKey = (KeyButton)sender;
            variantsShown = false;
            holdTimer.Start();
        }

        private void Key_MouseUp(object sender, MouseButtonEventArgs e)
        {
            holdTimer.Stop();
            var key = (KeyButton)sender;
            KeyMouseUp?.Invoke(new KeyMouseUpEventArgs { LayerNumber = key.LayerNumber, KeyColumnNumber = key.Column, ConvertedPosition = key.Position, Key = key });
        }

        private void Key_Click(object sender, RoutedEventArgs e)
        {
            // A key held long enough to show its variants types nothing itself.
            if (variantsShown)
            {
                return;
            }
            string text = ((KeyButton)sender).Text;
            if (text.Length > 0)
            {
                PressKey(text[0]);
            }
        }

        /// <summary>
        /// A key held down offers its variants in a row of keys above it.
        /// </summary>
        private void HoldTimer_Tick(object sender, EventArgs e)
        {
            holdTimer.Stop();
            if (heldKey == null || heldKey.Text.Length == 0 || !diacritics.TryGetValue(char.ToLower(heldKey.Text[0]), out string variants) || string.IsNullOrEmpty(variants))
            {
                return;
            }
            variantsShown = true;
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Background = System.Windows.Media.Brushes.White };
            foreach (char variant in variants)
            {
                char chr = upperCase ? char.ToUpper(variant) : variant;
                var button = new Button { Content = chr.ToString(), Focusable = false, MinWidth = heldKey.ActualWidth, MinHeight = heldKey.ActualHeight };
                button.Click += (s, a) => { variantsPopup.IsOpen = false; PressKey(chr); };
                panel.Children.Add(button);
            }
            variantsPopup.Child = panel;
            variantsPopup.PlacementTarget = heldKey;
            variantsPopup.IsOpen = true;
        }

        /// <summary>
        /// Offers the character to BeforeKeyPress, then types it into the text being edited:
        /// backspace deletes before the caret, Enter clears the text, Esc does nothing.
        /// </summary>
        private void PressKey(char chr)
        {
            bool skipProcessing = false;
            BeforeKeyPress?.Invoke(chr, ref skipProcessing);
            if (skipProcessing || chr == EscChar)
            {
                return;
            }
            System.Windows.Forms.TextBox formsTextBox = null;
            FocusedTextboxNeeded?.Invoke(ref formsTextBox);
            if (formsTextBox != null)
            {
                if (chr == BackspaceChar)
                {
                    if (formsTextBox.SelectionLength == 0 && formsTextBox.SelectionStart > 0)
                        formsTextBox.Select(formsTextBox.SelectionStart - 1, 1);
                    formsTextBox.SelectedText = "";
                }
                else if (chr == EnterChar)
                    formsTextBox.Clear();
                else
                    formsTextBox.SelectedText = chr.ToString();
                return;
            }
            Control target = Keyboard.FocusedElement as TextBox ?? (Control)(Keyboard.FocusedElement as PasswordBox) ?? FindInputBox();
            if (target is TextBox textBox)
            {
                if (chr == BackspaceChar)
                {
                    if (textBox.SelectionLength == 0 && textBox.CaretIndex > 0)
                        textBox.Select(textBox.CaretIndex - 1, 1);
                    textBox.SelectedText = "";
                }
                else if (chr == EnterChar)
                    textBox.Clear();
                else if (textBox.MaxLength == 0 || textBox.Text.Length - textBox.SelectionLength < textBox.MaxLength)
                {
                    textBox.SelectedText = chr.ToString();
                    textBox.CaretIndex = textBox.SelectionStart + textBox.SelectionLength;
                    textBox.SelectionLength = 0;
                }
            }
            else if (target is PasswordBox passwordBox)
            {
                if (chr == BackspaceChar)
                {
                    if (passwordBox.Password.Length > 0)
                        passwordBox.Password = passwordBox.Password.Substring(0, passwordBox.Password.Length - 1);
                }
                else if (chr == EnterChar)
                    passwordBox.Clear();
                else if (passwordBox.MaxLength == 0 || passwordBox.Password.Length < passwordBox.MaxLength)
                    passwordBox.Password += chr;
            }
        }

        /// <summary>
        /// The first visible, enabled text or password box beside the keyboard.
        /// </summary>
        private Control FindInputBox()
        {
            DependencyObject root = this;
            while (LogicalTreeHelper.GetParent(root) != null)
            {
                root = LogicalTreeHelper.GetParent(root);
            }
            return WpfUtils.GetElements<Control>(root, typeof(TouchKeyboard))
                .FirstOrDefault(c => (c is TextBox || c is PasswordBox) && c.IsVisible && c.IsEnabled);
        }
        #endregion

        public void Dispose()
        {
            holdTimer.Stop();
            holdTimer.Tick -= HoldTimer_Tick;
            variantsPopup.IsOpen = false;
            keysGrid.Children.Clear();
        }
    }
}
