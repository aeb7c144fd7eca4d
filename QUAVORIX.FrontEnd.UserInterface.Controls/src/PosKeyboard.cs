/*
 * Draws an on-screen keyboard and writes the pressed characters into an attached TextBox. It has
 * 48 character buttons plus Space, Sym, accent-mode, Esc, Caps, Enter and Backspace buttons.
 * KeyMapping holds the characters as one-based layers of 48 one-based positions, built either from
 * a fixed layout type or from data tables. The control shows one layer at a time: SwitchLayer
 * copies that layer's values onto the buttons and then relays out, because the sizes of Enter and
 * Space depend on which positions are empty, and OnResize, GetKeyRowCol, BX and BY turn each
 * position into pixel bounds on a five-row grid. A key with variants can open a popup of variant
 * buttons next to it, either by double-click or after pressing the accent-mode button. Both paths
 * end in HandleKey, which replaces the selection, merges an accent mark typed after a vowel into
 * the accented vowel, moves the caret, and is accompanied by events for Esc, Enter and character
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// PosKeyboard (Bildschirmtastatur)
    /// </summary>
    public class PosKeyboard : Control
    {
        #region Accent
        /// <summary>
        /// Stored in a popup button's ObjectLink so the click handler can find the source key and
        /// read the variant from it at click time; diacriticIndex is the zero-based index into that
        /// key's Diacritics array.
        /// </summary>
        private class DiacriticReference
        {
            public KeyMapping.Key key;
            public int diacriticIndex;
        }
        /// <summary>
        /// The numeric order matters: HandleKey uses the value as an index into its vowel blocks,
        /// where 0 selects the plain vowels, 1 the grave forms, 2 the acute forms and 3 the
        /// dieresis forms.
        /// </summary>
        private enum AccentType
        {
            None,
            Grave,
            Acute,
            Dieresis
        }

        /// <summary>
        /// Maps an accent type back to its mark and is the inverse of GetAccentType for the three
        /// marks; None and any value outside the three cases give an empty string.
        /// </summary>
        private string GetAccent(AccentType accType)
        {
            string tempAcc = string.Empty;

            switch (accType)
            {
                case AccentType.Acute:
                    tempAcc = "´";
                    break;
                case AccentType.Grave:
                    tempAcc = "`";
                    break;
                case AccentType.Dieresis:
                    tempAcc = "¨";
                    break;
            }
            return tempAcc;
        }
        //Called by HandleKey
        private AccentType GetAccentType(string accent)
        {
            // Only the three exact one-character mark strings are recognised; anything else,
            // including null, which a string switch sends to the default branch, maps to None.
            AccentType accType;
            switch (accent)
            {
                case "´":
                    accType = AccentType.Acute;
                    break;
                case "`":
                    accType = AccentType.Grave;
                    break;
                case "¨":
                    accType = AccentType.Dieresis;
                    break;
                default:
                    accType = AccentType.None;
                    break;
            }
            return accType;
        }

        /// <summary>
        /// Holds the accent chosen through SetAccent; the constructor, Enter and Esc reset it to
        /// None.
        /// </summary>
        private AccentType accentType = AccentType.None;
        #endregion

        #region Button

        /// <summary>
        /// When false, SwitchLayer hides every key button whose text is empty, so unassigned
        /// positions leave gaps in the grid instead of showing blank buttons.
        /// </summary>
        private bool showUnassignedKeys = false;

        /// <summary>
        /// Toggled only by the Caps button and mirrored in btnCaps.DrawPushed, which the KeyMap
        /// setter reads to bring a newly assigned map into the same case.
        /// </summary>
        private bool capsOn = false;
        public bool CapsOn { get => capsOn; }


        private readonly PosButton2 btnSpace;
        private readonly PosButton2 btnSym;
        private readonly PosButton2 btnDiacritics;
        private readonly PosButton2 btnEsc;
        private readonly PosButton2 btnCaps;
        private readonly PosButton2 btnEnter;
        private readonly PosButton2 btnBackspace;
        /// <summary>
        /// One button per key position: index i shows position i + 1 of the current layer, and each
        /// button's Name carries that position so GetKeyPos can recover it in the click handlers.
        /// </summary>
        private readonly PosButton2[] btnKeys = new PosButton2[48];
        /// <summary>
        /// Popup buttons are created on demand and reused; the list only grows, up to the largest
        /// variant count seen so far, and surplus buttons are hidden rather than removed.
        /// </summary>
        private readonly List<PosButton2> diacriticButtons = new List<PosButton2>();



        // Defines if Esc button is on the left side of the keyboard
        public static bool EscOnLeft = false;

        #endregion

        #region Diacritics Panel


        //Il panel che vogliamo visualizzare quando si preme un tasto diacritico
        private readonly Panel pnlDiacritics;
        /// <summary>
        /// Outer panel that paints the popup body, separator line and arrow and hosts
        /// pnlDiacritics; hiding this panel is how every path closes the popup.
        /// </summary>
        private readonly Panel pnlDiacriticsDecorations;
        /// <summary>
        /// Set by MoveDiacriticsPanelToKeyPosition and read in the paint handler: true when the
        /// popup sits above the key with its arrow at the bottom, false when it had to go below the
        /// key with the arrow at the top.
        /// </summary>
        private bool isDiacriticPanelShownAbove;
        /// <summary>
        /// Horizontal position of the pressed key's left edge inside the decorations panel; the
        /// paint handler draws the arrow from it, and the panel's Left equals the key's x minus
        /// this value.
        /// </summary>
        private int hOffset;
        /// <summary>
        /// Fill colour of the popup body; it is read when the decorations panel paints.
        /// </summary>
        private Color diacriticPopupColor = Color.Yellow;

        /// <summary>
        /// Margin in pixels between the decorations panel edge and the inner button panel; OnResize
        /// sets it to a tenth of the key height.
        /// </summary>
        private int diacriticsDecorationBorder;

        /// <summary>
        /// Returns true only when the key has at least one variant and the popup has been built,
        /// placed and shown; otherwise it closes the popup and returns false, which btnKeys_Click
        /// stores to leave accent mode. Building has to come before placing, because
        /// MoveDiacriticsPanelToKeyPosition reads the decorations panel size that
        /// ComposeDiacriticButtonsPanel sets. The key argument is dereferenced, so callers must
        /// pass an existing key.
        /// </summary>
        private bool ShowDiacriticsPanel(KeyMapping.Key key, int keyPos)
        {
            bool diacriticsPanelWasVisible = false;

            //Se abbiamo una varianti di tasti diacritici allora mostrare il pannello diacritico
            if (key.Diacritics != null && key.Diacritics.Length > 0)
            {
                ComposeDiacriticButtonsPanel(key);
                MoveDiacriticsPanelToKeyPosition(keyPos);

                pnlDiacritics.Visible = pnlDiacriticsDecorations.Visible = true;
                // Raises the popup above the key buttons, which are its siblings in the keyboard's
                // Controls collection and would otherwise cover it.
                pnlDiacriticsDecorations.BringToFront();
                diacriticsPanelWasVisible = true;
            }
            else
            {
                pnlDiacriticsDecorations.Visible = false;
            }
            return diacriticsPanelWasVisible;

        }
        /// <summary>
        /// The null test matters during construction: assigning KeyMap calls SwitchLayer, which
        /// calls this method before the popup panels exist. Only the outer panel is hidden; the
        /// inner one keeps its own Visible flag and disappears with its parent.
        /// </summary>
        private void HideDiacriticsPanel()
        {
            if (pnlDiacriticsDecorations != null)
            {
                pnlDiacriticsDecorations.Visible = false;
            }
        }
        /// <summary>
        /// Sizes the inner panel for the key's variants and lays the variant buttons out row by
        /// row. All variants share one row unless that row would be wider than the keyboard; then
        /// as many columns as fit inside the two borders are used. Example: 16 variants with a key
        /// pitch of 50 on a 650-pixel control need 800 pixels, so colCount becomes (650 - 8) / 50
        /// truncated to 12 and rowCount is ceil(16 / 12) = 2.
        /// </summary>
        private void ComposeDiacriticButtonsPanel(KeyMapping.Key key)
        {
            //quanti tasti possiamo mettere per riga?
            int colCount = key.Diacritics.Length;
            int rowCount = 1;
            if (colCount * (keyWidth + KeyDistance) > Width)
            {
                colCount = (int)Math.Truncate((double)(Width - 2 * diacriticsDecorationBorder) / (keyWidth + KeyDistance));
                rowCount = (int)Math.Ceiling(key.Diacritics.Length / (double)colCount);
            }

            //Le dimensioni del pannello che ospiterà i pulsanti di selezione dei caratteri diacritici
            pnlDiacritics.Width = colCount * (keyWidth + KeyDistance);
            // Rows are stacked with one KeyDistance gap between them but none after the last, so
            // two rows of 48-pixel keys with a gap of 2 give a height of 98.
            pnlDiacritics.Height = rowCount * keyHeight + (rowCount - 1) * KeyDistance;

            #region Creazione dei pulsanti, i pulsanti sono nella lista generica dei controlli del pannello
            //So, I need to create buttons for the diacritic characters on this keyboard button
            for (int i = diacriticButtons.Count; i < key.Diacritics.Length; i++)
            {
                // The loop starts at the current list length, so only the shortfall is created;
                // each new button takes the current DiacriticKeyColor and Font and the shared
                // variant click handler, and is sized like an ordinary key.
                PosButton2 btn = new PosButton2();
                btn.AccessibleName = "btnDiacritic" + (i + 1).ToString();
                btn.Name = "btnDiacritic" + (i + 1).ToString();
                btn.BackColor = DiacriticKeyColor;
                btn.Font = Font;
                btn.Click += btn_DiacriticVariantClick;
                diacriticButtons.Add(btn);
                pnlDiacritics.Controls.Add(btn);
                //portiamo la larghezza e l'altezza alla stessa dei normali pulsanti della tastiera
                btn.Width = keyWidth;
                btn.Height = keyHeight;
            }

            //le posizioni dei pulsanti e loro testo
            for (int i = 0; i < key.Diacritics.Length; i++)
            {
                //quante righe servono per questo numero di tasti?
                int row = (int)Math.Ceiling((i + 1) / (double)colCount);
                //in che colonna mettere il tasto?
                int col = (i % colCount) + 1;

                // row comes from a ceiling and col from a remainder, both one-based, hence the
                // minus ones. Example with colCount 12: i = 13 gives row ceil(14 / 12) = 2 and col
                // 13 % 12 + 1 = 2, so that button sits one key pitch right and one row down.
                diacriticButtons[i].Top = (row - 1) * (keyHeight + KeyDistance);
                diacriticButtons[i].Left = (col - 1) * (keyWidth + KeyDistance);

                diacriticButtons[i].Text = key.Diacritics[i];
                // Linking to the key and index rather than copying the text means a click types
                // whatever the key holds at that moment.
                diacriticButtons[i].ObjectLink = new DiacriticReference() { key = key, diacriticIndex = i };

                diacriticButtons[i].Visible = true;
            }

            //Nascondere i pulsanti in eccedenza (se esistono dei precedenti molto grandi)
            for (int i = key.Diacritics.Length; i < diacriticButtons.Count; i++)
            {
                // Buttons left over from a key with more variants are hidden so the popup shows
                // only this key's variants while the buttons stay available for reuse.
                diacriticButtons[i].Visible = false;
            }

            #endregion

            //Setting del pannello di decorazioni che ospiterà, questo uno, il pannello dei diacritici con la sua freccia
            pnlDiacriticsDecorations.Height = pnlDiacritics.Height + arrowHeight + 2 * diacriticsDecorationBorder;
            // The outer panel adds the border on every side and the arrow band vertically, so a
            // 150 by 48 inner panel with border 4 and arrow 16 gives a 158 by 72 outer panel. The
            // inner panel's Top is not set here but in the paint handler, because it depends on
            // whether the popup ends up above or below the key.
            pnlDiacriticsDecorations.Width = pnlDiacritics.Width + 2 * diacriticsDecorationBorder;
            pnlDiacritics.Left = diacriticsDecorationBorder;

        }
        /// <summary>
        /// Runs on each paint of the decorations panel and first moves the inner panel to leave
        /// room for the arrow on the correct side. The arrow is a black triangle whose tip touches
        /// the panel edge nearest the key, at hOffset + keyWidth / 2, which is the key's centre. A
        /// black line separates the arrow from the body, and the body rectangle is filled with
        /// DiacriticPopupColor.
        /// </summary>
        private void pnlDiacriticsDecorations_Paint(object sender, PaintEventArgs e)
        {
            if (sender is Panel decPanel)
            {
                // Above the key the arrow band is at the bottom, so the inner panel starts just
                // below the top border; below the key it starts after the arrow band and border.
                pnlDiacritics.Top = isDiacriticPanelShownAbove ? diacriticsDecorationBorder : (arrowHeight + diacriticsDecorationBorder);


                //Bordo di freccia e freccia
                using (var pen = new Pen(Color.Black, 2)) // Black color, 2 pixels wide
                {
                    using (var brush = new SolidBrush(pen.Color))
                    {
                        // Integer division runs first, so an arrowHeight of 16 gives 16 / 4 * 3 =
                        // 12 pixels of drawn arrow, and borderCoordInPaddle = (16 - 12) / 2 = 2 is
                        // the inset of the filled body. With a key width of 48 the triangle base
                        // runs from hOffset + 12 to hOffset + 36, the middle half of the key.
                        int arrowHeightInPaddle = arrowHeight / 4 * 3;
                        int arrowDeltaX = keyWidth / 2;

                        int borderCoordInPaddle = (arrowHeight - arrowHeightInPaddle) / 2;

                        if (isDiacriticPanelShownAbove)
                        {
                            // Arrow at the bottom: the line and the triangle base lie
                            // arrowHeightInPaddle above the panel's bottom edge, and the tip
                            // touches that edge so it points down at the key.
                            e.Graphics.DrawLine(pen, diacriticsDecorationBorder, (decPanel.Height - arrowHeightInPaddle), decPanel.Width - diacriticsDecorationBorder, (decPanel.Height - arrowHeightInPaddle));
                            e.Graphics.FillPolygon(brush,
                                new Point[]
                                {
                                    new Point(hOffset + arrowDeltaX/2, decPanel.Height-arrowHeightInPaddle),
                                    new Point(hOffset + keyWidth / 2, decPanel.Height),
                                    new Point(hOffset + keyWidth-arrowDeltaX/2, decPanel.Height-arrowHeightInPaddle),
                                });

                            // The same brush is recoloured after the black arrow is filled; the
                            // body rectangle ends above the separator line, inset by
                            // borderCoordInPaddle on the other sides.
                            brush.Color = DiacriticPopupColor; // Set the fill color to the popup color
                            e.Graphics.FillRectangle(brush, new RectangleF(borderCoordInPaddle, borderCoordInPaddle, decPanel.Width - 2 * borderCoordInPaddle, decPanel.Height - arrowHeightInPaddle - 2 * borderCoordInPaddle));
                        }
                        else
                        {
                            // Arrow at the top: the mirror image of the branch above, with the tip
                            // at y 0 pointing up at the key and the body rectangle starting just
                            // below the line.
                            e.Graphics.DrawLine(pen, diacriticsDecorationBorder, ( arrowHeightInPaddle), decPanel.Width - diacriticsDecorationBorder, ( arrowHeightInPaddle));
                            e.Graphics.FillPolygon(brush,
                                new Point[]
                                {
                                    new Point(hOffset + arrowDeltaX/2, arrowHeightInPaddle),
                                    new Point(hOffset + keyWidth / 2, 0),
                                    new Point(hOffset + keyWidth-arrowDeltaX/2, arrowHeightInPaddle),
                                });
                            brush.Color = DiacriticPopupColor; // Set the fill color to the popup color
                            e.Graphics.FillRectangle(brush, new RectangleF(borderCoordInPaddle, arrowHeightInPaddle + borderCoordInPaddle, decPanel.Width - 2 * borderCoordInPaddle, decPanel.Height - arrowHeightInPaddle- 2 * borderCoordInPaddle));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Places the popup above the key when it fits and below it otherwise. It is left-aligned
        /// with the key unless it would then run past the control's right edge; in that case it is
        /// moved left so its right edge meets the key's right edge plus the border. Example: width
        /// 650, key at x 560, key width 48, border 4, popup width 158: the overflow 64 is positive,
        /// the aligned left is 560 + 48 - 158 + 4 = 454, so hOffset becomes 106 and Left becomes
        /// 454.
        /// </summary>
        private void MoveDiacriticsPanelToKeyPosition(int keyPosition)
        {
            GetKeyRowCol(keyPosition, out int row, out int col);

            int left = BX(row, col);
            int top = BY(row);

            pnlDiacriticsDecorations.Top = top - pnlDiacriticsDecorations.Height;
            // A negative Top means a popup above the key would be cut off at the top, as it is for
            // first-row keys, so the popup goes directly under the key instead.
            isDiacriticPanelShownAbove = pnlDiacriticsDecorations.Top >= 0;
            if (!isDiacriticPanelShownAbove)
            {
                pnlDiacriticsDecorations.Top = top + keyHeight;
            }
            // At first this is the amount by which a left-aligned popup, less its border, would
            // pass the right edge; a positive value means it does not fit.
            hOffset = left + pnlDiacriticsDecorations.Width - diacriticsDecorationBorder - Width;


            //è costretto, gli facciamo cambiare dove viene messo il diacritics panel
            if (hOffset > 0)
            {
                // Now the left position that would right-align the popup with the key; if it is
                // non-negative, the popup fits that way and hOffset becomes the key's distance
                // from the popup's left edge.
                hOffset = left + keyWidth - pnlDiacriticsDecorations.Width + diacriticsDecorationBorder;

                if (hOffset >= 0)
                {
                    hOffset = left - hOffset;
                }
                else
                {
                    // When right alignment would still start left of the control, hOffset is
                    // derived from that negative position plus a further quarter key, and Left
                    // ends up at that position minus keyWidth / 4.
                    hOffset = left - (hOffset- keyWidth/4);
                }

                //Se siamo messi a destra, invertiamo la visualizzazione dei caratteri 
                InvertDiacriticVariantsOrder();

            }
            else
            {
                // A popup that fits keeps its left edge on the key's left edge, so the arrow is
                // drawn at offset 0.
                hOffset = 0;
            }

            pnlDiacriticsDecorations.Left = left - hOffset;

        }

        /// <summary>
        /// Swaps Top and Left of the buttons pairwise from both ends, so the first variant takes
        /// the last slot and the last variant the first. The last visible button is searched from
        /// the end down to index 1; if none is found, lastCharPos stays -1 and nothing moves.
        /// Example with three visible buttons: lastCharPos is 2, i = 0 swaps buttons 0 and 2, and i
        /// = 1 swaps button 1 with itself.
        /// </summary>
        private void InvertDiacriticVariantsOrder()
        {
            int lastCharPos = -1;
            for (int i = diacriticButtons.Count - 1; i > 0; i--)
            {
                if (diacriticButtons[i].Visible)
                {
                    lastCharPos = i;
                    break;
                }
            }

            for (int i = 0; lastCharPos >= 0 && i <= lastCharPos / 2; i++)
            {
                int tmp = diacriticButtons[i].Top;
                diacriticButtons[i].Top = diacriticButtons[lastCharPos - i].Top;
                diacriticButtons[lastCharPos - i].Top = tmp;

                tmp = diacriticButtons[i].Left;
                diacriticButtons[i].Left = diacriticButtons[lastCharPos - i].Left;
                diacriticButtons[lastCharPos - i].Left = tmp;

            }
        }


        #endregion

        #region TextBox

        /// <summary>
        /// Target of all typing. When it is null, key presses change no text, but KeyButtonClicked,
        /// EnterPressed and EscPressed are still raised.
        /// </summary>
        private TextBox currentEdit;
        /// <summary>
        /// TextBox der Bildschirmtastatur
        /// </summary>
        [System.ComponentModel.Description("The TextBox that is modified by the keyboard")]
        public TextBox TextBox { get => currentEdit; set => currentEdit = value; }

        #endregion

        #region Events

        /// <summary>
        /// Wird ausgelöst wenn die Escape Taste gedrückt wird
        /// </summary>
        [System.ComponentModel.Category("Key"), System.ComponentModel.Description("Occurs when the Esc key is pressed")]
        public event EventHandler EscPressed;

        /// <summary>
        /// Wird ausgelöst wenn die Enter Taste gedrückt wird
        /// </summary>
        [System.ComponentModel.Category("Key"), System.ComponentModel.Description("Occurs when the Enter key is pressed")]
        public event EventHandler EnterPressed;
       
        /// <summary>
        /// Occurs when one of the standard character key is pressed
        /// </summary>
        [System.ComponentModel.Category("Key"), System.ComponentModel.Description("Occurs when a standard character key button is pressed")]
        public event OnKeyButtonClickDelegate KeyButtonClicked;

        #endregion

        #region Keyboard

        #region Sprachen
        /// <summary>
        /// KeybType reports a type from the letters actually mapped, so a map built as Empty reads
        /// back as Qwertz.
        /// </summary>
        public enum KeyboardType
        {
            Qwertz,
            Qwerty,
            Azerty,
            Empty
        }

        /// <summary>
        /// Last code passed to SetCountry.
        /// </summary>
        private DbSystemParameters.CountryCodes countryCode;
        /// <summary>
        /// DE, CH and AT select Qwertz, FR selects Azerty and every other code Qwerty. Assigning
        /// KeybType builds a new map, so keys loaded from tables or changed through SetKey are
        /// replaced and the keyboard returns to layer 1.
        /// </summary>
        public void SetCountry(DbSystemParameters.CountryCodes code)
        {
            switch (code)
            {
                case DbSystemParameters.CountryCodes.DE:
                case DbSystemParameters.CountryCodes.CH:
                case DbSystemParameters.CountryCodes.AT:
                    KeybType = KeyboardType.Qwertz;
                    break;
                case DbSystemParameters.CountryCodes.FR:
                    KeybType = KeyboardType.Azerty;
                    break;
                default:
                    KeybType = KeyboardType.Qwerty;
                    break;
            }
            countryCode = code;
        }

        /// <summary>
        /// A class with reference to the key on the keyboard
        /// </summary>
        public class KeyMapping
        {
            /// <summary>
            /// Value is the text typed and shown on the button; Diacritics lists the popup variants
            /// and may be null. Instances are mutable and SetCase changes them in place, so a Key
            /// also held by other code changes case with the keyboard.
            /// </summary>
            public class Key
            {
                public string Value;
                public string[] Diacritics;
            }

            /// <summary>
            /// Identifier of the map: the layout type name for built-in layouts, or the code passed
            /// to the table constructor.
            /// </summary>
            public string Code;
            /// <summary>
            /// Jagged array indexed [layer - 1][position - 1]; built-in layouts have two layers of
            /// 48 keys, and table-built maps have as many layers as the highest LAYER value.
            /// </summary>
            readonly private Key[][] keys;

            #region Creazione layout keyboard


            //Il costruttore della keyboards originale DEU
            public KeyMapping() : this(KeyboardType.Qwertz) { }

            //Nuovi costruttori, per creare una struttura di tastiera a seconda delle necessità
            public KeyMapping(KeyboardType keyboardType)
            {
                // The built-in layouts differ only in some letters of layer 1 and share the same
                // symbol layer 2. A value outside the four cases leaves keys null, and GetKey then
                // returns null for every position.
                switch (keyboardType)
                {
                    case KeyboardType.Qwerty:
                        // Position 11 holds an apostrophe with the grave, acute and dieresis marks
                        // as popup variants. Positions 34, 35 and 46 to 48 are blank on layer 1,
                        // which lets OnResize enlarge Enter and Space there; on layer 2, positions
                        // 34 and 35 hold & and @.
                        keys = new Key[2][] {
                            new Key[48] {
                                new() { Value = "1" },
                                new() { Value = "2" },
                                new() { Value = "3" },
                                new() { Value = "4" },
                                new() { Value = "5" },
                                new() { Value = "6" },
                                new() { Value = "7" },
                                new() { Value = "8" },
                                new() { Value = "9" },
                                new() { Value = "0"},
                                new() { Value = "'", Diacritics=["´", "`", "¨"]},
                                new() { Value = "q"},
                                new() { Value = "w"},
                                new() { Value = "e"},
                                new() { Value = "r"},
                                new() { Value = "t"},
                                new() { Value = "y"},
                                new() { Value = "u"},
                                new() { Value = "i"},
                                new() { Value = "o"},
                                new() { Value = "p"},
                                new() { Value = "-"},
                                new() { Value = "_"},
                                new() { Value = "a"},
                                new() { Value = "s"},
                                new() { Value = "d"},
                                new() { Value = "f"},
                                new() { Value = "g"},
                                new() { Value = "h"},
                                new() { Value = "j"},
                                new() { Value = "k"},
                                new() { Value = "l"},
                                new() { Value = ":"},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = "z"},
                                new() { Value = "x"},
                                new() { Value = "c"},
                                new() { Value = "v"},
                                new() { Value = "b"},
                                new() { Value = "n"},
                                new() { Value = "m"},
                                new() { Value = "."},
                                new() { Value = ","},
                                new() { Value = ";"},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = ""},
                            },
                            new Key[48] {
                                new() { Value = "1" },
                                new() { Value = "2" },
                                new() { Value = "3" },
                                new() { Value = "4" },
                                new() { Value = "5" },
                                new() { Value = "6" },
                                new() { Value = "7" },
                                new() { Value = "8" },
                                new() { Value = "9" },
                                new() { Value = "0"},
                                new() { Value = "`"},
                                new() { Value = "+"},
                                new() { Value = "*"},
                                new() { Value = "="},
                                new() { Value = "%"},
                                new() { Value = "#"},
                                new() { Value = "\\"},
                                new() { Value = "<"},
                                new() { Value = ">"},
                                new() { Value = "{"},
                                new() { Value = "}"},
                                new() { Value = "["},
                                new() { Value = "]"},
                                new() { Value = "-"},
                                new() { Value = "/"},
                                new() { Value = ":"},
                                new() { Value = ";"},
                                new() { Value = "("},
                                new() { Value = ")"},
                                new() { Value = "€"},
                                new() { Value = "$"},
                                new() { Value = "£"},
                                new() { Value = "¥"},
                                new() { Value = "&"},
                                new() { Value = "@"},
                                new() { Value = "."},
                                new() { Value = ","},
                                new() { Value = "?"},
                                new() { Value = "!"},
                                new() { Value = "´"},
                                new() { Value = "\""},
                                new() { Value = "_"},
                                new() { Value = "^"},
                                new() { Value = "~"},
                                new() { Value = "|"},
                                new() { Value = "" },
                                new() { Value = "" },
                                new() { Value = "" }
                            },
                        };
                        break;
                    // Identical to Qwerty except that z and y trade places at positions 17 and 36;
                    // position 17 is the letter KeybType checks to tell the two apart.
                    case KeyboardType.Qwertz:

                        keys = new Key[2][] {
                            new Key[48] {
                                new() { Value = "1" },
                                new() { Value = "2" },
                                new() { Value = "3" },
                                new() { Value = "4" },
                                new() { Value = "5" },
                                new() { Value = "6" },
                                new() { Value = "7" },
                                new() { Value = "8" },
                                new() { Value = "9" },
                                new() { Value = "0"},
                                new() { Value = "'", Diacritics=["´", "`", "¨"]},
                                new() { Value = "q"},
                                new() { Value = "w"},
                                new() { Value = "e"},
                                new() { Value = "r"},
                                new() { Value = "t"},
                                new() { Value = "z"},
                                new() { Value = "u"},
                                new() { Value = "i"},
                                new() { Value = "o"},
                                new() { Value = "p"},
                                new() { Value = "-"},
                                new() { Value = "_"},
                                new() { Value = "a"},
                                new() { Value = "s"},
                                new() { Value = "d"},
                                new() { Value = "f"},
                                new() { Value = "g"},
                                new() { Value = "h"},
                                new() { Value = "j"},
                                new() { Value = "k"},
                                new() { Value = "l"},
                                new() { Value = ":"},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = "y"},
                                new() { Value = "x"},
                                new() { Value = "c"},
                                new() { Value = "v"},
                                new() { Value = "b"},
                                new() { Value = "n"},
                                new() { Value = "m"},
                                new() { Value = "."},
                                new() { Value = ","},
                                new() { Value = ";"},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = ""},
                            },
                            new Key[48] {
                                new() { Value = "1" },
                                new() { Value = "2" },
                                new() { Value = "3" },
                                new() { Value = "4" },
                                new() { Value = "5" },
                                new() { Value = "6" },
                                new() { Value = "7" },
                                new() { Value = "8" },
                                new() { Value = "9" },
                                new() { Value = "0"},
                                new() { Value = "`"},
                                new() { Value = "+"},
                                new() { Value = "*"},
                                new() { Value = "="},
                                new() { Value = "%"},
                                new() { Value = "#"},
                                new() { Value = "\\"},
                                new() { Value = "<"},
                                new() { Value = ">"},
                                new() { Value = "{"},
                                new() { Value = "}"},
                                new() { Value = "["},
                                new() { Value = "]"},
                                new() { Value = "-"},
                                new() { Value = "/"},
                                new() { Value = ":"},
                                new() { Value = ";"},
                                new() { Value = "("},
                                new() { Value = ")"},
                                new() { Value = "€"},
                                new() { Value = "$"},
                                new() { Value = "£"},
                                new() { Value = "¥"},
                                new() { Value = "&"},
                                new() { Value = "@"},
                                new() { Value = "."},
                                new() { Value = ","},
                                new() { Value = "?"},
                                new() { Value = "!"},
                                new() { Value = "´"},
                                new() { Value = "\""},
                                new() { Value = "_"},
                                new() { Value = "^"},
                                new() { Value = "~"},
                                new() { Value = "|"},
                                new() { Value = "" },
                                new() { Value = "" },
                                new() { Value = "" }
                            },
                        };
                        //Fine case KeyboardType.Qwertz
                        break;
                    // Here a and z sit at positions 12 and 13, q at 24 and w at 36. Position 33 is
                    // blank instead of holding a colon, so positions 33 to 35 are all unassigned
                    // on layer 1.
                    case KeyboardType.Azerty:
                        keys = new Key[2][] {
                            new Key[48] {
                                new() { Value = "1" },
                                new() { Value = "2" },
                                new() { Value = "3" },
                                new() { Value = "4" },
                                new() { Value = "5" },
                                new() { Value = "6" },
                                new() { Value = "7" },
                                new() { Value = "8" },
                                new() { Value = "9" },
                                new() { Value = "0"},
                                new() { Value = "'", Diacritics=["´", "`", "¨"]},
                                new() { Value = "a"},
                                new() { Value = "z"},
                                new() { Value = "e"},
                                new() { Value = "r"},
                                new() { Value = "t"},
                                new() { Value = "y"},
                                new() { Value = "u"},
                                new() { Value = "i"},
                                new() { Value = "o"},
                                new() { Value = "p"},
                                new() { Value = "-"},
                                new() { Value = "_"},
                                new() { Value = "q"},
                                new() { Value = "s"},
                                new() { Value = "d"},
                                new() { Value = "f"},
                                new() { Value = "g"},
                                new() { Value = "h"},
                                new() { Value = "j"},
                                new() { Value = "k"},
                                new() { Value = "l"},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = "w"},
                                new() { Value = "x"},
                                new() { Value = "c"},
                                new() { Value = "v"},
                                new() { Value = "b"},
                                new() { Value = "n"},
                                new() { Value = "m"},
                                new() { Value = "."},
                                new() { Value = ","},
                                new() { Value = ";"},
                                new() { Value = ""},
                                new() { Value = ""},
                                new() { Value = ""},
                            },
                            new Key[48] {
                                new() { Value = "1" },
                                new() { Value = "2" },
                                new() { Value = "3" },
                                new() { Value = "4" },
                                new() { Value = "5" },
                                new() { Value = "6" },
                                new() { Value = "7" },
                                new() { Value = "8" },
                                new() { Value = "9" },
                                new() { Value = "0"},
                                new() { Value = "`"},
                                new() { Value = "+"},
                                new() { Value = "*"},
                                new() { Value = "="},
                                new() { Value = "%"},
                                new() { Value = "#"},
                                new() { Value = "\\"},
                                new() { Value = "<"},
                                new() { Value = ">"},
                                new() { Value = "{"},
                                new() { Value = "}"},
                                new() { Value = "["},
                                new() { Value = "]"},
                                new() { Value = "-"},
                                new() { Value = "/"},
                                new() { Value = ":"},
                                new() { Value = ";"},
                                new() { Value = "("},
                                new() { Value = ")"},
                                new() { Value = "€"},
                                new() { Value = "$"},
                                new() { Value = "£"},
                                new() { Value = "¥"},
                                new() { Value = "&"},
                                new() { Value = "@"},
                                new() { Value = "."},
                                new() { Value = ","},
                                new() { Value = "?"},
                                new() { Value = "!"},
                                new() { Value = "´"},
                                new() { Value = "\""},
                                new() { Value = "_"},
                                new() { Value = "^"},
                                new() { Value = "~"},
                                new() { Value = "|"},
                                new() { Value = "" },
                                new() { Value = "" },
                                new() { Value = "" }
                            },
                        };
                        //Fine case KeyboardType.Azerty:
                        break;
                    // Two layers of 48 blank keys; with ShowUnassignedKeys false every character
                    // button is hidden, and Enter and Space take their largest sizes.
                    case KeyboardType.Empty:
                        keys = new Key[2][] {
                            new Key[48] {
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""}
                            },
                            new Key[48] {
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""},
                                new() {Value=""}
                            },
                        };
                        //Fine case KeyboardType.Empty:

                        break;
                }
                // The type name, such as Qwertz, becomes the map code.
                Code = keyboardType.ToString();
            }

            /// <summary>
            /// Builds a map from key rows with LAYER, POSITION, VALUE and ID columns and attaches
            /// variants from rows with KEYBOARD_KEY_ID and VALUE columns; layers and positions are
            /// one-based. A null or empty key table gives the built-in Qwertz layout under the
            /// given code. tblDiacriticKeys is read without a null test, so it must be supplied
            /// whenever tblKeys has rows.
            /// </summary>
            public KeyMapping(string code, DataTable tblKeys, DataTable tblDiacriticKeys)
            {
                if (tblKeys == null || tblKeys.Rows.Count == 0)
                {
                    // A throwaway default map is built and its outer layer array cloned; Clone
                    // copies only the outer array, but the inner arrays belonged to that throwaway
                    // map, so nothing else shares them.
                    keys = (Key[][])(new KeyMapping().keys.Clone());
                    Code = code;
                    return;
                }

                int i;
                //Find out how many layers are defined in this tblKeys
                int maxLayer = 0;
                // The highest LAYER value decides the layer count. Rows whose LAYER is missing or
                // not an integer are skipped, and if no row has a positive layer the map gets zero
                // layers, for which GetKey returns null everywhere.
                foreach (DataRow row in tblKeys.Rows)
                {
                    if (
                        (row["LAYER"] != null) &&
                        (row["LAYER"] != DBNull.Value) &&
                        int.TryParse(row["LAYER"].ToString(), out i) &&
                        (i > maxLayer))
                        maxLayer = i;
                }

                //define and init the keys
                this.keys = new Key[maxLayer][];
                // Every slot gets a blank Key first, so positions absent from the table still
                // exist and count as free.
                for (int layer = 0; layer < maxLayer; layer++)
                {
                    keys[layer] = new Key[48];
                    for (int pos = 0; pos < 48; pos++)
                        keys[layer][pos] = new Key();
                }

                //value the keys
                Dictionary<int, Key> keysById = new Dictionary<int, Key>();
                // A row is applied only when its layer lies in 1..maxLayer and its position in
                // 1..48. A later row for the same slot overwrites the value but keeps the same Key
                // object, and a null VALUE becomes an empty string.
                foreach (DataRow row in tblKeys.Rows)
                {
                    int pos = 0;
                    int layer = 0;
                    if ((row["LAYER"] != null) &&
                        (row["LAYER"] != DBNull.Value) &&
                        int.TryParse(row["LAYER"].ToString(), out layer) &&
                        (layer > 0) && (layer <= maxLayer) &&
                        (row["POSITION"] != null) &&
                        (row["POSITION"] != DBNull.Value) &&
                        int.TryParse(row["POSITION"].ToString(), out pos) &&
                        (pos > 0) && (pos <= keys[layer - 1].Length))
                    {
                        keys[layer - 1][pos - 1].Value =
                            ((row["VALUE"] != null) &&
                                (row["VALUE"] != DBNull.Value)) ?
                            row["VALUE"].ToString() : "";
                        // The unboxing cast requires the ID column to hold Int32 values. A
                        // repeated ID maps to the key of its last row. The dictionary lets the
                        // variant rows below find their key by ID.
                        keysById[(int)row["ID"]] = keys[layer - 1][pos - 1];
                    }
                }
                ;
                // Each variant row whose key ID was loaded appends one entry to that key's
                // Diacritics: the existing list is joined with ¬, the new value is added and the
                // string is split again. Example: existing ["é"] and VALUE "è" give "é¬è" and then
                // ["é", "è"]. A VALUE containing ¬ becomes several variants, and rows with unknown
                // IDs are ignored.
                foreach (DataRow row in tblDiacriticKeys.Rows)
                {
                    int keyId;
                    if ((row["KEYBOARD_KEY_ID"] != null) &&
                        (row["KEYBOARD_KEY_ID"] != DBNull.Value) &&
                        int.TryParse(row["KEYBOARD_KEY_ID"].ToString(), out keyId) && keysById.ContainsKey(keyId))
                    {
                        Key key = keysById[keyId];
                        string diacritics = (key.Diacritics == null) ? "" : String.Join("¬", key.Diacritics);
                        key.Diacritics =
                            String.Format("{0}{1}{2}",
                            diacritics,
                            String.IsNullOrEmpty(diacritics) ? "" : "¬",
                            row["VALUE"]).Split(new string[] { "¬" }, StringSplitOptions.None);
                    }
                }
                ;
                Code = code;
            }

            /// <summary>
            /// One-based lookup that returns null instead of throwing when the layer array is
            /// missing or the layer or position is out of range, for example layer 2 of a one-layer
            /// map.
            /// </summary>
            public Key GetKey(int layer, int position)
            {
                if ((keys == null) ||
                    (layer <= 0) || (layer > keys.GetLength(0)) ||
                    (position <= 0) || (position > keys[layer - 1].Length))
                    return null;
                return keys[layer - 1][position - 1];
            }

            /// <summary>
            /// Replaces the Key object in the slot and silently ignores out-of-range indices; the
            /// new object is then recased by SetCase like the others.
            /// </summary>
            public void SetKey(Key key, int layer, int position)
            {
                if ((layer > 0) && (layer <= keys.GetLength(0)) &&
                    (position > 0) && (position <= keys[layer - 1].Length))
                    keys[layer - 1][position - 1] = key;
            }

            /// <summary>
            /// A position is free only if it is free in every layer; the loop stops at the first
            /// layer where it is used.
            /// </summary>
            public bool IsFree(int position)
            {
                bool free = true;
                for (int layer = 1; free && (layer <= keys.GetLength(0)); layer++)
                    free &= IsFree(layer, position);
                return free;
            }

            /// <summary>
            /// Free means there is no Key object, or the key has an empty value and no variants;
            /// out-of-range arguments also count as free, because GetKey returns null for them.
            /// </summary>
            public bool IsFree(int layer, int position)
            {
                var key = GetKey(layer, position);
                return key == null ||
                    (string.IsNullOrEmpty(key.Value) && (key.Diacritics == null || key.Diacritics.Length == 0));
            }

            /// <summary>
            /// Rewrites every value and variant in upper or lower case under the current culture,
            /// in place, so the original case is not kept. A mixed-case value such as "Ab" comes
            /// back as "ab" after Caps is switched on and off again.
            /// </summary>
            public void SetCase(bool capsOn)
            {
                for (int layer = 0; layer < keys.GetLength(0); layer++)
                
                    foreach (var key in keys[layer])
                    {
                        if (!string.IsNullOrEmpty(key.Value))
                        {
                            key.Value = capsOn ? key.Value.ToUpper() : key.Value.ToLower();
                        }
                        if (key.Diacritics != null)
                        {
                            for (int i = 0; i < key.Diacritics.Length; i++)
                            {
                                key.Diacritics[i] = capsOn ? key.Diacritics[i].ToUpper() : key.Diacritics[i].ToLower();
                            }
                        }
                    } ;
            }

            #endregion
        }

        #endregion

        //Current layout being displayed
        private KeyMapping _posKeyboardLayout;

        /// <summary>
        /// Definisce il layout della tastiera (tastiere speciale in lingua)
        /// </summary>
        [System.ComponentModel.Description("The keyboard layout")]
        public KeyboardType KeybType
        {
            get
            {
                // Without an assigned map the getter answers Qwertz.
                KeyboardType keybType = KeyboardType.Qwertz;
                if (KeyMap != null)
                {
                    // The layout type is inferred from the letters at positions 12 to 17 of layer
                    // 1, not from the constructor argument. A map loaded from tables reports
                    // Qwertz whenever these letters match neither pattern. A missing key or value
                    // counts as a non-matching letter.
                    if ((KeyMap.GetKey(1, 12)?.Value?.ToUpper() == "Q") &&
                     (KeyMap.GetKey(1, 13)?.Value?.ToUpper() == "W") &&
                     (KeyMap.GetKey(1, 14)?.Value?.ToUpper() == "E") &&
                     (KeyMap.GetKey(1, 15)?.Value?.ToUpper() == "R") &&
                     (KeyMap.GetKey(1, 16)?.Value?.ToUpper() == "T"))
                    {
                        keybType = KeyMap.GetKey(1, 17)?.Value?.ToUpper() == "Z"
                            ? KeyboardType.Qwertz
                            : KeyboardType.Qwerty;
                    }
                    else if ((KeyMap.GetKey(1, 12)?.Value?.ToUpper() == "A") &&
                        (KeyMap.GetKey(1, 13)?.Value?.ToUpper() == "Z") &&
                        (KeyMap.GetKey(1, 14)?.Value?.ToUpper() == "E") &&
                        (KeyMap.GetKey(1, 15)?.Value?.ToUpper() == "R") &&
                        (KeyMap.GetKey(1, 16)?.Value?.ToUpper() == "T") &&
                        (KeyMap.GetKey(1, 17)?.Value?.ToUpper() == "Y"))
                    {
                        keybType = KeyboardType.Azerty;
                    }
                }
                return keybType;
            }
            set
            {
                // Setting builds a fresh built-in map and assigns it through KeyMap, which applies
                // the current Caps state and shows layer 1.
                KeyMap = new KeyMapping(value);
            }
            //Fine public KeyboardType KeybType
        }

        /// <summary>
        /// Assigning null is ignored. A new map is brought into the Caps state shown on btnCaps and
        /// displayed from layer 1. Because SetCase changes the map's keys in place, a map shared by
        /// two keyboards changes case in both.
        /// </summary>
        public KeyMapping KeyMap
        {
            get => _posKeyboardLayout;
            set
            {
                if (value != null)
                {
                    _posKeyboardLayout = value;
                    KeyMap.SetCase(btnCaps.DrawPushed);
                    SwitchLayer(1);
                }
            }
            //Fine public KeyMapping KeyMap
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den verwendeten Font an
        /// </summary>
        [System.ComponentModel.Description("The font used for keys label")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // The font goes to the character keys, Esc and existing popup buttons; Sym and the
                // accent-mode button get the same face enlarged by a quarter, so 16 pt becomes 20
                // pt. Popup buttons created later take the font in ComposeDiacriticButtonsPanel.
                base.Font = value;
                for (int i = 0; i < btnKeys.Length; i++)
                {
                    btnKeys[i].Font = value;
                }

                btnEsc.Font = value;
                btnDiacritics.Font = btnSym.Font = new Font(value.Name, value.Size * 5f / 4f, value.Style);

                for (int i = 0; i < diacriticButtons.Count; i++)
                {
                    diacriticButtons[i].Font = value;
                }

                Invalidate();
            }
            //Fine public override Font Font
        }

        /// <summary>
        /// Gibt die Hintergrundfarbe der Tastatur an
        /// </summary>
        [System.ComponentModel.Description("The keyboard background color")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // The colour is pushed to every direct child control, which includes the popup's
                // outer panel as well as all the keyboard buttons.
                base.ForeColor = value;
                for (int i = 0; i < Controls.Count; i++)
                {
                    Controls[i].ForeColor = value;
                }
                Invalidate();
            }
            //Fine public override Color ForeColor

        }

        private Color keyColor;
        private Color funcKeyColor;
        /// <summary>
        /// Colour given to popup buttons when they are created and when the DiacriticKeyColor
        /// setter runs.
        /// </summary>
        private Color diacriticKeyColor = Color.DarkGray;

        /// <summary>
        /// Colore dello sfondo del pannello dove vengono disposti i caratteri diacritici
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("The background color of the diacritic variants popup")]
        public Color DiacriticPopupColor
        {
            // No repaint is requested; the new colour shows the next time the popup paints.
            get { return diacriticPopupColor; }
            set { diacriticPopupColor = value; }
        }
        /// <summary>
        /// Gibt die Hintergrundfarbe der Standardtasten an
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("The background color of the standard keys")]
        public Color KeyColor
        {
            get { return keyColor; }
            set
            {
                // Covers the 48 character keys and Space; the function keys use FuncKeyColor.
                keyColor = value;
                for (int i = 0; i < btnKeys.Length; i++)
                {
                    btnKeys[i].BackColor = keyColor;
                }
                btnSpace.BackColor = keyColor;
                Invalidate();
            }
            //Fine public Color KeyColor

        }

        /// <summary>
        /// Gibt die Hintergrundfarbe der Funktionstasten an
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("The background color of the function keys")]
        public Color FuncKeyColor
        {
            get { return funcKeyColor; }
            set
            {
                funcKeyColor = value;
                btnEsc.BackColor = funcKeyColor;
                btnCaps.BackColor = funcKeyColor;
                btnEnter.BackColor = funcKeyColor;
                btnBackspace.BackColor = funcKeyColor;
                btnSym.BackColor = btnDiacritics.BackColor = funcKeyColor;
                Invalidate();
            }
            //Fine public Color FuncKeyColor
        }
        /// <summary>
        /// Gibt die Hintergrundfarbe der Tasten mit Sonderzeichen an
        /// </summary>

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("The background color of the diacritic variant keys")]
        public Color DiacriticKeyColor
        {
            get { return diacriticKeyColor; }
            set
            {
                // Recolours existing popup buttons; buttons created later read this property in
                // ComposeDiacriticButtonsPanel.
                diacriticKeyColor = value;
                foreach (PosButton2 btn in diacriticButtons)
                {
                    btn.BackColor = value;
                }
                Invalidate();
            }
            //Fine public Color DiacritcsKeyColor
        }

        /// <summary>
        /// True staggers each row a further quarter key to the right on a grid 13 keys wide; false
        /// aligns the rows on a 12-key grid and shifts only row 3, by one key pitch.
        /// </summary>
        private bool isIndented = true;

        /// <summary>
        /// Gibt an ob die Tastatur gemäß dem ersten Bild oder zweiten angezeigt werden soll
        /// </summary>

	    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Modifies keys columns alignement")]
        public bool IsIndented
        {
            get { return isIndented; }
            set
            {
                // Layout is redone at once through OnResize, since BX and all button bounds depend
                // on this flag.
                isIndented = value;
                OnResize(null);
                Invalidate();
            }
        }

        /// <summary>
        /// The setter only stores the flag; button visibility follows it at the next SwitchLayer,
        /// which Caps, Sym, SetKey and a KeyMap assignment trigger.
        /// </summary>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Set to true, to let unassigned keys always be shown on keyboard")]

        public bool ShowUnassignedKeys { get => showUnassignedKeys; set => showUnassignedKeys = value; }


        #endregion

        #region Methods

        /// <summary>
        /// Erstellt eine neue Instanz der PosKeyboard Klasse
        /// </summary>
        public PosKeyboard()
        {
            // This style has to be enabled before the next line, because WinForms rejects a
            // transparent BackColor on a control without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;

            btnSpace = new PosButton2();
            btnSpace.AccessibleName = "btnSpace";
            btnSpace.Name = "btnSpace";
            btnSpace.Click += btnSpace_Click;
            btnSpace.Text = " ";
            Controls.Add(btnSpace);

            btnSym = new PosButton2();
            btnSym.AccessibleName = "btnSym";
            btnSym.Name = "btnSym";
            btnSym.Text = "@";
            btnSym.Click += btnSym_Click;
            Controls.Add(btnSym);

            btnDiacritics = new PosButton2();
            btnDiacritics.AccessibleName = "btnDiacritics";
            btnDiacritics.Name = "btnDiacritics";
            btnDiacritics.Text = "`^´";
            btnDiacritics.Click += btnDiacritics_Click;
            Controls.Add(btnDiacritics);

            btnEsc = new PosButton2();
            btnEsc.AccessibleName = "btnEsc";
            btnEsc.Name = "btnEsc";
            btnEsc.Click += btnEsc_Click;
            btnEsc.Text = "Esc";
            Controls.Add(btnEsc);

            btnCaps = new PosButton2();
            btnCaps.AccessibleName = "btnCaps";
            btnCaps.Name = "btnCaps";
            btnCaps.Click += btnCaps_Click; ;

            btnCaps.Image = SkinHelper.GetSkinImage(Interfaces.SkinIconIdentifiers.ShiftUp, ControlHelper.GetIcon("ShiftUp.ico").ToBitmap());

            Controls.Add(btnCaps);

            btnEnter = new PosButton2();
            btnEnter.AccessibleName = "btnEnter";
            btnEnter.Name = "btnEnter";
            btnEnter.Click += btnEnter_Click;

            btnEnter.Image = SkinHelper.GetSkinImage(Interfaces.SkinIconIdentifiers.Enter, ControlHelper.GetIcon("Enter.ico").ToBitmap());

            Controls.Add(btnEnter);

            btnBackspace = new PosButton2();
            btnBackspace.AccessibleName = "btnBackspace";
            btnBackspace.Name = "btnBackspace";
            btnBackspace.Click += btnBackspace_Click;
            btnBackspace.Image = SkinHelper.GetSkinImage(Interfaces.SkinIconIdentifiers.Backspace, ControlHelper.GetIcon("Backspace.ico").ToBitmap());

            Controls.Add(btnBackspace);

            //Create all key buttons
            for (int i = 0; i < btnKeys.Length; i++)
            {
                // Names follow btnKey01 to btnKey48, and GetKeyPos parses the number back, so a
                // different naming pattern breaks key lookup. Each key also opens its variant
                // popup on double-click.
                btnKeys[i] = new PosButton2();
                btnKeys[i].AccessibleName = String.Format("btnKey{0:d2}", i + 1);
                btnKeys[i].Name = String.Format("btnKey{0:d2}", i + 1);
                btnKeys[i].Click += btnKeys_Click;
                btnKeys[i].DoubleClick += PosKeyboard_DoubleClick;
                Controls.Add(btnKeys[i]);
            }

            // The order here matters: the KeyMap setter reads btnCaps and writes every key button,
            // so all buttons must exist first. It also runs SwitchLayer and OnResize before
            // BorderSize and KeyDistance are set, so that first layout uses zero for both until
            // the next resize.
            this.KeyMap = new KeyMapping();
            // The Font setter touches btnKeys, btnEsc, btnSym and btnDiacritics, which all exist
            // by now, and the popup button list is still empty.
            Font = new System.Drawing.Font("Arial", 16, FontStyle.Bold);
            BorderSize = 0;
            KeyDistance = 2;
            KeyColor = Color.White;
            FuncKeyColor = Color.Silver;
            DiacriticKeyColor = Color.DarkGray;

            // The popup panels are created after KeyMap has been assigned, which is why
            // HideDiacriticsPanel has to tolerate a null panel.
            pnlDiacritics = new Panel()
            {
                BackColor = System.Drawing.Color.Transparent,
                BorderStyle = System.Windows.Forms.BorderStyle.None
            };

            pnlDiacriticsDecorations = new Panel()
            {
                BackColor = System.Drawing.Color.Transparent
            };
            pnlDiacriticsDecorations.Paint += pnlDiacriticsDecorations_Paint;
            // The inner panel lives inside the decorations panel, so hiding the outer panel hides
            // the popup buttons as well.
            pnlDiacriticsDecorations.Controls.Add(pnlDiacritics);
            HideDiacriticsPanel();

            this.Controls.Add(pnlDiacriticsDecorations);
            SetAccent(AccentType.None);
        }
        /// <summary>
        /// Outer margin in pixels, read only by OnResize, so a change takes effect at the next
        /// layout.
        /// </summary>
        public int BorderSize;

        /// <summary>
        /// Gap in pixels between keys, also read only when laying out; it is subtracted from each
        /// cell to give the button size.
        /// </summary>
        public int KeyDistance;

        /// <summary>
        /// Recomputed by OnResize: the button size in pixels, the popup arrow band, and the left
        /// and top offsets that centre the grid.
        /// </summary>
        private int keyWidth, keyHeight, arrowHeight, borderX, borderY;
        /// <summary>
        /// One-based layer on display, set only by SwitchLayer; it drives the button texts as well
        /// as the free-position tests in OnResize.
        /// </summary>
        private int layerNum;
        /// <summary>
        /// Setzt die vorhanden Tasten neu und reagiert auf AuswechsenKeyboardLayout
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Lays out every button from the control size. The grid is w tenths of a key wide and
            // five rows high, and each cell includes the gap, which is then removed to get the
            // button size. Example: 650 by 250 pixels, staggered, BorderSize 0, KeyDistance 2 give
            // cells 650 * 10 / 130 = 50 wide and 50 high, zero offsets, 48 by 48 buttons,
            // arrowHeight 16 and popup border 4.
            base.OnResize(e);
            int w = isIndented ? 130 /*10*13*/ : 120;
            keyWidth = (Width - BorderSize * 2) * 10 / w;
            keyHeight = (Height - BorderSize * 2) / 5;
            // The offsets split the pixels left over by integer division evenly between both
            // sides, shifted by half the BorderSize.
            borderX = (Width - keyWidth * w / 10 + BorderSize) / 2;
            borderY = (Height - keyHeight * 5 + BorderSize) / 2;

            keyWidth -= KeyDistance;
            keyHeight -= KeyDistance;

            // Popup metrics scale with the key: a third of the key height for the arrow band and a
            // tenth for the popup margin.
            arrowHeight = keyHeight / 3;
            diacriticsDecorationBorder = keyHeight / 10;

            // Each position is placed from its row and column; positions 46 to 48 land in row 4 at
            // columns 7 to 9, to the right of Space.
            for (int i = 0; i < btnKeys.Length; i++)
            {
                GetKeyRowCol(i + 1, out int row, out int col);
                btnKeys[i].Bounds = new Rectangle(BX(row, col), BY(row), keyWidth, keyHeight);
            }
            // In the staggered layout Enter sits to the right of row 3's last key and grows upward
            // into the slots of positions 34 and 35 when both are free on the current layer. That
            // happens on Qwertz layer 1 but not on layer 2, where those positions hold & and @.
            if (isIndented)
            {

                int enterTop = BY(3);
                int enterHeight = keyHeight;
                if (KeyMap.IsFree(layerNum, 34) && KeyMap.IsFree(layerNum, 35))
                {
                    enterTop = BY(2);
                    enterHeight = keyHeight * 2 + KeyDistance;
                }
                btnEnter.Bounds = new Rectangle(BX(3, 10), enterTop, keyWidth * 3 / 2 + KeyDistance, enterHeight);
            }
            else
            {
                // In the aligned layout Enter starts one key right of position 45. It grows up
                // over positions 34 and 35 and left over 45 when all three are free; otherwise it
                // grows only upward when 35 is free, or only leftward when 45 is free.
                int enterHeight = keyHeight, enterWidth = keyWidth,
                    enterLeft = BX(4, 11), enterTop = BY(3);
                if (KeyMap.IsFree(layerNum, 34) && KeyMap.IsFree(layerNum, 35) && KeyMap.IsFree(layerNum, 45))
                {
                    enterHeight = keyHeight * 2 + KeyDistance;
                    enterWidth = keyWidth * 2 + KeyDistance;
                    enterLeft = BX(4, 10);
                    enterTop = BY(2);
                }
                else if (KeyMap.IsFree(layerNum, 35))
                {
                    enterHeight = keyHeight * 2 + KeyDistance;
                    enterTop = BY(2);
                }
                else if (KeyMap.IsFree(layerNum, 45))
                {
                    enterWidth = keyWidth * 2 + KeyDistance;
                    enterLeft = BX(4, 10);
                }
                btnEnter.Bounds = new Rectangle(enterLeft, enterTop, enterWidth, enterHeight);
            }
            // Backspace follows the last first-row key and is a quarter wider in the staggered
            // layout.
            btnBackspace.Bounds = new Rectangle(BX(0, 11), BY(0), isIndented ? keyWidth * 5 / 4 : keyWidth, keyHeight);
            //Fine btnBackspace

            PosButton2 btnRight;  //The buttons on the right of keyboard
            // Both branches put Caps in row 3 before the first key. The bottom row has two
            // double-width buttons left of Space and one at the far right; EscOnLeft decides
            // whether Esc or the accent-mode button takes the right slot. btnRight is the second
            // button of the left pair, whose right edge bounds Space.
            if (EscOnLeft)
            {
                // With 48-pixel keys the staggered Caps spans x 12 to 46, ending just before row
                // 3's first key at x 48.
                btnCaps.Bounds = new Rectangle(BX(0, 0), BY(3), IsIndented ? keyWidth * 3 / 4 - KeyDistance : keyWidth, keyHeight);
                btnEsc.Bounds = new Rectangle(BX(0, 0), BY(4), keyWidth * 2 + KeyDistance, keyHeight);
                btnSym.Bounds = new Rectangle(BX(0, 2), BY(4), keyWidth * 2 + KeyDistance, keyHeight);
                btnDiacritics.Bounds = new Rectangle(BX(4, 10), BY(4), isIndented ? keyWidth * 5 / 4 : keyWidth * 2 + KeyDistance, keyHeight);
                btnRight = btnSym;
            }
            else
            {
                btnCaps.Bounds = new Rectangle(BX(0, 0), BY(3), IsIndented ? keyWidth * 3 / 4 - KeyDistance : keyWidth, keyHeight);
                btnSym.Bounds = new Rectangle(BX(0, 0), BY(4), keyWidth * 2 + KeyDistance, keyHeight);
                btnDiacritics.Bounds = new Rectangle(BX(0, 2), BY(4), keyWidth * 2 + KeyDistance, keyHeight);
                btnEsc.Bounds = new Rectangle(BX(4, 10), BY(4), isIndented ? keyWidth * 5 / 4 : keyWidth * 2 + KeyDistance, keyHeight);
                btnRight = btnDiacritics;
            }


            // Space starts at column 4 of the first-row stagger and runs up to two gaps before
            // position 46. It widens by one key pitch for each of positions 46 to 48 that is free,
            // stopping at the first used one, and falls back to three pitches if it would reach
            // the right edge. Example (650 by 250, staggered, Esc on the right): 410 - 210 - 4 =
            // 196, plus 150 when all three are free.
            int spaceWidth = btnKeys[45].Left - btnRight.Right - KeyDistance * 2;
            for (int key = 46; (key <= 48) && KeyMap.IsFree(layerNum, key); key++)
            {
                spaceWidth += keyWidth + KeyDistance;
            }
            if (spaceWidth + BX(0, 4) >= Width)
                spaceWidth = BX(0, 7) - BX(0, 4);

            btnSpace.Bounds = new Rectangle(BX(0, 4), BY(4), spaceWidth, keyHeight);
            // Sends Enter to the back of the z-order, so any key button overlapping an enlarged
            // Enter, as shown with ShowUnassignedKeys, is drawn on top of it.
            btnEnter.SendToBack();
            Invalidate();
        }

        /// <summary>
        /// Ermittelt weche Zeile und Spalte die übergebene Tasten haben
        /// </summary>
        /// <param name="keyPos">1-based key position</param>
        /// <param name="row">Rückgabeparameter Key-Row</param>
        /// <param name="col">Rückgabeparameter Colomn</param>
        protected void GetKeyRowCol(int keyPos, out int row, out int col)
        {
            // Rows hold 11, 12, 12 and 10 keys, and positions 46 to 48 go to row 4 at columns 7 to
            // 9. Example: position 24 becomes index 23, the first key of row 2 in column 0, and
            // position 47 becomes column 8 of row 4.
            keyPos--; //Von einer 1-basierten Postion zu einer 0-basierten
            if (keyPos < 11)
            {   //Erste zeile
                row = 0;
                col = keyPos;
            }
            else if (keyPos < 23)
            {   //Zweite zeile
                row = 1;
                col = keyPos - 11;
            }
            else if (keyPos < (23 + 12))
            {   //Dritte zeile
                row = 2;
                col = keyPos - 23;
            }
            else if (keyPos < (23 + 12 + 10))
            {   //Vierte zeile
                row = 3;
                col = keyPos - (23 + 12);
            }
            else
            {
                row = 4;
                col = 7 + (keyPos - (23 + 12 + 10));
            }
        }
        //Calcula a posição com base na linha e coluna
        private int BY(int row)
        {
            // Rows are one key height plus one gap apart, so with 48-pixel keys and a gap of 2,
            // row 3 starts at borderY + 150.
            return borderY + row * (keyHeight + KeyDistance);
        }
        /// <summary>
        /// The column pitch is key width plus gap. Staggered layouts push row r right by (r + 1)
        /// quarters of the key width; aligned layouts shift only row 3, by one pitch. Example with
        /// key width 48, gap 2 and borderX 0: staggered row 1, column 0 gives 0 + 0 + 96 / 4 = 24.
        /// </summary>
        private int BX(int row, int col)
        {
            //Asegurar que la siguiente columna se encuentre a la derecha y no a la izquierda de la actual
            int delta = keyWidth + KeyDistance;

            int x = borderX + (col * delta);

            if (isIndented)
            {
                x += (keyWidth * (row + 1)) / 4;
            }
            else if (row == 3)
                x += delta; // Contar solo una desde la segunda columna hasta la décima si se incluye la x original

            return x;
        }
        #endregion


        /// <summary>
        /// Ermittelt anhand des gedrückten Button die Tasten Position
        /// </summary>
        /// <param name="btn">PosButton2 der gedrückt wurde</param>
        /// <param name="keyPos">gedruckte Tastenposition auf der Tastatur</param>
        /// <returns></returns>
        private bool GetKeyPos(PosButton2 btn, out int keyPos)
        {
            // Strips btnKey from the button name and parses the rest, so btnKey07 gives 7; a name
            // that leaves no integer returns false, and the caller then ignores the click.
            return int.TryParse(btn.Name.Replace("btnKey", ""), out keyPos);
        }

        #region Event Handlers
        //Keyboard

        /// <summary>
        /// Wird ausgeführt wenn eine der Basis-Tasten gedrückt wird (inkl Ümlaut)
        /// </summary>
        //Gestisce che si sia cliccato su una chiave nel main layer
        private void btnKeys_Click(object sender, EventArgs e)
        {
            // A key click works in two modes. With the accent-mode button pushed, the key opens
            // its variant popup instead of typing, and accent mode stays on only if the key has
            // variants. Otherwise the key's value is typed and KeyButtonClicked reports the key
            // with its one-based layer and position.
            if (GetKeyPos((PosButton2)sender, out int keyPos))
            {
                KeyMapping.Key key = KeyMap.GetKey(layerNum, keyPos);

                if (key != null)
                    {
                    //Se è premuto il pulsante dei diacriticals, allora fare visualizzare il pannello con i caratteri diacritici
                    if (btnDiacritics.DrawPushed)
                    {
                        btnDiacritics.DrawPushed = ShowDiacriticsPanel(key, keyPos);
                    }

                    else
                    {
                        HandleKey(key.Value);
                        if (KeyButtonClicked != null)
                            KeyButtonClicked(this, new KeyButtonClickEventArgs { Key = key, Layer = layerNum, Position = keyPos });
                    }
                }
            }
        }

        private void PosKeyboard_DoubleClick(object sender, EventArgs e)
        {
            // Opens the variant popup for the double-clicked key without entering accent mode, and
            // does nothing while a popup is already showing.
            if ((sender is PosButton2 btn) && GetKeyPos(btn, out int keyPos) && (pnlDiacriticsDecorations.Visible == false))
            {
                ShowDiacriticsPanel(KeyMap.GetKey(layerNum, keyPos), keyPos);
            }

        }
        /// <summary>
        /// Types the linked variant and leaves accent mode; the popup is closed even when the
        /// button carries no link.
        /// </summary>
        private void btn_DiacriticVariantClick(object sender, EventArgs e)
        {
            if (sender is PosButton2 btn)
            {
                if (btn.ObjectLink is DiacriticReference varRef)
                {
                    HandleKey(varRef.key.Diacritics[varRef.diacriticIndex]);
                    btnDiacritics.DrawPushed = false;
                }
                HideDiacriticsPanel();
            }

        }

        /// <summary>
        /// Wird ausgeführt wenn die Space-Taste gedrückt wird
        /// </summary>
        private void btnSpace_Click(object sender, EventArgs e)
        {
            // Space goes through HandleKey like any character, so it also replaces a selection and
            // respects MaxLength.
            HandleKey(" ");
        }
        /// <summary>
        /// Toggles accent mode, and turning it off while a popup shows also closes the popup.
        /// WinForms reports a child as not visible while its parent is hidden, so the Visible test
        /// reads whether the popup is actually on screen.
        /// </summary>
        private void btnDiacritics_Click(object sender, EventArgs e)
        {
            if (btnDiacritics.DrawPushed && pnlDiacritics.Visible)
                HideDiacriticsPanel();
            btnDiacritics.DrawPushed = !btnDiacritics.DrawPushed;
        }

        /// <summary>
        /// Inserts text at the caret of the target box, replacing any selection, and leaves the
        /// caret after the insertion. The edit is built in newText and written back once. When the
        /// text without the selection is already MaxLength long, nothing is inserted, the selected
        /// text stays, and the caret collapses to the selection start.
        /// </summary>
        private void HandleKey(string key)
        {
            HideDiacriticsPanel();
            //aggiungere il sistema a tutti i tasti, ma solo se non è nulla il currentedit 
            if (currentEdit != null)
            {
                #region ACQUISIZIONE
                String newText = currentEdit.Text;
                int selectionPosition = currentEdit.SelectionStart;
                if (currentEdit.SelectionLength > 0)
                    newText = newText.Remove(selectionPosition, currentEdit.SelectionLength);

                currentEdit.Focus();
                #endregion

                #region CONTROLLI e SOSTITUZIONI
                if (newText.Length < currentEdit.MaxLength)
                {

                    //Il precedente è un diacritics?
                    string prevKey = selectionPosition > 0 ? newText.Substring(selectionPosition - 1, 1) : "";
                    //Se il precedente era un accento e digitiamo una vocale, allora capovolgiamo la seQuenze
                    if (!String.IsNullOrEmpty(prevKey))
                    {
                        // An accent mark typed right after a plain vowel replaces that vowel with
                        // its accented form. The mark's enum value picks the block, and the
                        // vowel's index in the plain block picks the letter. Example: text "ca"
                        // with the caret at 2 and key ´ give prevKey "a" and Acute, index 2, so
                        // key becomes "á"; the selection moves onto the "a", which is removed, and
                        // the result is "cá" with the caret at 2.
                        if ((key == "`") || (key == "´") || (key == "¨"))
                        {
                            //cerca il carattere (qualsiasi)
                            //pos in vocali minuscole?
                            AccentType accPosition = GetAccentType(key);

                            foreach (string[] tmpBlock in new string[2][] { ["aeiou", "àèìòù", "áéíóú", "äëïöü"], ["AEIOU", "ÀÈÌÒÙ", "ÁÉÍÓÚ", "ÄËÏÖÜ"] })
                            {
                                int posBlk = tmpBlock[0].IndexOf(prevKey);
                                if (posBlk >= 0)
                                {
                                    key = tmpBlock[((int)accPosition)].Substring(posBlk, 1);
                                    // Moving the selection back one character marks the vowel for
                                    // removal below, and selectionPosition follows so that the
                                    // accented letter goes into its place.
                                    currentEdit.SelectionStart--;
                                    selectionPosition = currentEdit.SelectionStart;
                                    currentEdit.SelectionLength = 1;
                                    break;
                                }
                            }
                            if (currentEdit.SelectionLength > 0)
                                newText = newText.Remove(selectionPosition, currentEdit.SelectionLength);


                        }
                    }
                    #endregion
                    #region INSERIMENTO

                    //Insert character into selection position.
                    newText = newText.Insert(selectionPosition, key ?? "");
                    // The caret advances by the inserted length, and a null key inserts nothing.
                    selectionPosition += key?.Length ?? 0;
                    currentEdit.Text = newText;
                }
                currentEdit.Select(selectionPosition, 0);
                #endregion
            }
        }

        /// <summary>
        /// Wird ausgeführt wenn die Löschen Taste gedrückt wird
        /// </summary>
        private void btnBackspace_Click(object sender, EventArgs e)
        {
            // Deletes the selection if there is one, otherwise the character before the caret;
            // with the caret at the start nothing is removed, but the text is still written back.
            // Example: "abc" with the caret at 3 becomes "ab" with the caret at 2.
            HideDiacriticsPanel();
            //Vérifier que currentEdit est valide (n'est pas vide/null) et qu'il contienne du texte
            if ((currentEdit != null) && (currentEdit.Text.Length > 0))
            {
                string newText = currentEdit.Text;
                int selectionPosition = currentEdit.SelectionStart;
                if (currentEdit.SelectionLength > 0)
                    newText = newText.Remove(selectionPosition, currentEdit.SelectionLength);
                else if (selectionPosition > 0)
                    newText = newText.Remove(--selectionPosition, 1);

                currentEdit.Text = newText;
                currentEdit.Focus();
                currentEdit.Select(selectionPosition, 0);
            }
        }

        /// <summary>
        /// Wird ausgeführt wenn die Caps-Taste gedrückt wird
        /// </summary>
        private void btnCaps_Click(object sender, EventArgs e)
        {
            // Closes the popup, flips the case of the whole map in place and redraws the current
            // layer, so button labels and typed values change together.
            HideDiacriticsPanel();
            capsOn = !capsOn;
            btnCaps.DrawPushed = capsOn;
            KeyMap.SetCase(capsOn);

            SwitchLayer(layerNum);

        }

        /// <summary>
        /// Wird ausgeführt wenn die Enter Taste gedruckt wird
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Enter types nothing; it resets the accent setting and only raises EnterPressed.
            SetAccent(AccentType.None);
            if (EnterPressed != null)
                EnterPressed(this, new EventArgs());
        }

        /// <summary>
        /// Wird ausgeführt wenn die Esc Taste gedruckt wird
        /// </summary>
        private void btnEsc_Click(object sender, EventArgs e)
        {
            // The first press on a non-empty box clears it and raises nothing. A press on an empty
            // box, or with no box attached, raises EscPressed, so leaving a filled box with Esc
            // takes two presses.
            SetAccent(AccentType.None);
            if (currentEdit != null)
            {
                if (currentEdit.Text.Length > 0)
                {
                    currentEdit.Text = "";
                    currentEdit.Focus();
                    return;
                }
                else if (EscPressed != null)
                    EscPressed(this, new EventArgs());
            }
            else if (EscPressed != null)
                EscPressed(this, new EventArgs());
        }

        /// <summary>
        /// Wird aufgerufen wenn die Sym-Taste auf der Tastatur gedruckt wird
        /// </summary>
        private void btnSym_Click(object sender, EventArgs e)
        {
            // Alternates between layers 1 and 2: 1 % 2 + 1 = 2 and 2 % 2 + 1 = 1. A third layer of
            // a table-built map is never reached this way, and on a one-layer map layer 2 shows no
            // characters.
            SwitchLayer(layerNum % 2 + 1);
        }

        /// <summary>
        /// Copies the layer's values onto the key buttons and hides empty ones unless
        /// ShowUnassignedKeys is set. It labels Sym with @ on layer 1 and ABC elsewhere, then
        /// relays out, because the sizes of Enter and Space depend on which positions of this layer
        /// are free. A missing layer gives blank buttons rather than an error.
        /// </summary>
        private void SwitchLayer(int newLayerNum)
        {
            HideDiacriticsPanel();
            layerNum = newLayerNum;
            for (int i = 1; i <= 48; i++)
            {
                if (i <= btnKeys.Length)
                {
                    KeyMapping.Key key = KeyMap.GetKey(layerNum, i);
                    btnKeys[i - 1].Text = key != null ? key.Value : "";
                    btnKeys[i - 1].Visible = ShowUnassignedKeys || !String.IsNullOrEmpty(btnKeys[i - 1].Text);
                }
            }
            btnSym.Text = layerNum == 1 ? "@" : "ABC";
            Invalidate();
            OnResize(null);
        }

        /// <summary>
        /// Replaces one key in the current map and refreshes the same layer, which also reapplies
        /// the Enter and Space sizing.
        /// </summary>
        public void SetKey(KeyMapping.Key key, int layer, int position)
        {
            KeyMap.SetKey(key, layer, position);
            SwitchLayer(layerNum);
        }


        #endregion
        //PosKeyboard

        #region Settings

        /// <summary>
        /// Setzt welchen Akzent genutzt werden soll: Acute (´), Grave (`) oder Dieresis (¨)
        /// </summary>
        private void SetAccent(AccentType accent)
        {
            // Only stores the value; nothing on screen changes.
            accentType = accent;
        }

        #endregion

        #region Custom classes

        /// <summary>
        /// Key is the map's own Key object, and Layer and Position are one-based, matching GetKey.
        /// </summary>
        public class KeyButtonClickEventArgs : EventArgs
        {
            public KeyMapping.Key Key;
            public int Layer;
            public int Position;
        }

        public delegate void OnKeyButtonClickDelegate(object sender, KeyButtonClickEventArgs keyClickArgs);
        #endregion

    }
}
