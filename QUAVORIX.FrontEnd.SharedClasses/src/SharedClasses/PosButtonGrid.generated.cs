/*
 * Lays out a panel of touch keys in a rows-by-columns grid that fills the panel, and turns each
 * key click into a KeyData passed to KeyClick subscribers. CreateKeys must run first, because it
 * builds the key array and the column and row edge tables that HideUnusedKeys later uses to
 * stretch keys over neighbouring cells. Callers then set key properties, call HideUnusedKeys to
 * hide keys with no function and apply spans, and may fit the panel to the result with
 * ResizePanel. The visibility filters walk the panel's controls, while counting, translating and
 * resizing walk the key array, whose slots become null once a key is freed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.SharedClasses;

public class PosButtonGrid : Panel, IPosButtonGrid
{
    public delegate void ClickEvent(KeyData key);

    private PosButton[] buttons;

    private int[] buttonsTop;

    private int[] buttonsLeft;

    private int gridColumns;

    private int gridRows;

    private int buttonDistance;

    private int startNumFrom;

    private int lastButtonNum;

    private int buttonAlpha;

    public event ClickEvent KeyClick;

    public event PaintEventHandler AfterKeyPaint;

    public PosButtonGrid()
    {
        BackColor = Color.Transparent;
    }

    /// <summary>
    /// Keys are stored row by row, so a key's index is row * columns + column; HideUnusedKeys
    /// recovers the row and column from that index.
    /// </summary>
    public void CreateKeys(int rows, int columns, int buttonDistance_, int startNumFrom_, int buttonAlpha_)
    {
        buttonsTop = new int[rows + 1];
        buttonsLeft = new int[columns + 1];
        buttons = new PosButton[rows * columns];
        // Adding one gap to the width lets the last key end exactly at the panel edge, since every
        // key's size subtracts one gap, and dividing what remains by the cells left spreads the
        // rounding; Width 300, gap 10 and 3 columns give edges 0, 104, 207, 310 and widths 94, 93,
        // 93.
        int num = base.Width + buttonDistance_;
        for (int num2 = columns; num2 > 0; num2--)
        {
            buttonsLeft[num2] = num;
            num -= num / num2;
        }
        buttonsLeft[0] = 0;
        int num3 = base.Height + buttonDistance_;
        for (int num4 = rows; num4 > 0; num4--)
        {
            buttonsTop[num4] = num3;
            num3 -= num3 / num4;
        }
        buttonsTop[0] = 0;
        int num5 = 0;
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                PosButton posButton = new PosButton();

                posButton.Bounds = new Rectangle(this.buttonsLeft[j], this.buttonsTop[i], this.buttonsLeft[j + 1] - this.buttonsLeft[j] - buttonDistance_, this.buttonsTop[i + 1] - this.buttonsTop[i] - buttonDistance_);
                posButton.Click += new EventHandler(Button_Click);
                posButton.AfterPaint += Button_AfterPaint;
                this.Controls.Add(posButton);
                this.buttons[num5] = posButton;
                num5++;
            }
        }
        gridColumns = columns;
        gridRows = rows;
        buttonDistance = buttonDistance_;
        startNumFrom = startNumFrom_;
        // With startNumFrom_ 1 and a 4 by 5 grid this gives 20.
        lastButtonNum = startNumFrom_ + rows * columns - 1;
        buttonAlpha = buttonAlpha_;
    }

    /// <summary>
    /// Freed keys are null and skipped; visibility and spans are left as they are.
    /// </summary>
    public void ClearKeyProperties()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            PosButton posButton = buttons[i];
            if (posButton != null)
            {
                posButton.FunctionCode = 0;
                posButton.FunctionParameter = 0;
                posButton.SecondaryFunctionParameter = 0;
                posButton.AccessLevel = 0;
                ((ButtonBase)posButton).Image = null;
            }
        }
    }

    /// <summary>
    /// A key with a FunctionCode above zero is shown, and any other key is hidden; ExpX stretches a
    /// key over the next column and ExpY over the next row, hiding the keys it covers.
    /// </summary>
    public void HideUnusedKeys(bool freeUnused)
    {
        this.SuspendLayout();
        for (int i = 0; i < buttons.Length; i++)
        {
            PosButton posButton = buttons[i];
            if (posButton == null)
            {
                continue;
            }
            if (posButton.FunctionCode > 0)
            {
                posButton.Visible = true;
                // Column and row of the key, taken from its row-major index.
                int num = i % gridColumns;
                int num2 = i / gridColumns;
                if (posButton.ExpX)
                {
                    try
                    {
                        // In the last column the edge two columns on is out of range, so this line
                        // throws before the neighbour is hidden, and the key keeps its old width.
                        posButton.Width = buttonsLeft[num + 2] - buttonDistance - posButton.Left;
                        buttons[i + 1].Visible = false;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // A key without ExpX goes back to its own cell width, which undoes a span set
                    // by an earlier call.
                    int num3 = buttonsLeft[num + 1] - buttonDistance - posButton.Left;
                    if (posButton.Width != num3)
                    {
                        posButton.Width = num3;
                    }
                }
                if (posButton.ExpY)
                {
                    try
                    {
                        posButton.Height = buttonsTop[num2 + 2] - buttonDistance - posButton.Top;
                    }
                    catch
                    {
                    }
                    try
                    {
                        buttons[i + gridColumns].Visible = false;
                    }
                    catch
                    {
                    }
                }
                else
                {
                    int num4 = buttonsTop[num2 + 1] - buttonDistance - posButton.Top;
                    if (num4 != posButton.Height)
                    {
                        posButton.Height = num4;
                    }
                }
                // The column check keeps the diagonal index from landing on the first key two rows
                // down when the key sits in the last column.
                if (posButton.ExpX && posButton.ExpY && num + 1 < gridColumns)
                {
                    try
                    {
                        buttons[i + gridColumns + 1].Visible = false;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                posButton.Visible = false;
            }
        }
        if (freeUnused)
        {
            // Keys freed by an earlier call are already null and are skipped. Each key is removed
            // by reference, as earlier removals shift the indexes of Controls.
            for (int num5 = buttons.Length - 1; num5 >= 0; num5--)
            {
                if (buttons[num5] != null && !buttons[num5].Visible)
                {
                    this.Controls.Remove(buttons[num5]);
                    // A freed key is gone from Controls and its slot is null, so later filter
                    // calls cannot show it again.
                    buttons[num5].Dispose();
                    buttons[num5] = null;
                }
            }
        }
        this.ResumeLayout();
    }

    /// <summary>
    /// Control.Visible reads false while any parent is hidden, so nothing is translated while the
    /// grid itself is hidden.
    /// </summary>
    public void TranslateKeys(int languageID)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            PosButton posButton = buttons[i];
            if (posButton != null && posButton.Visible)
            {
                posButton.Translate(languageID);
            }
        }
    }

    private void Button_Click(object sender, EventArgs e)
    {
        PosButton posButton = (PosButton)sender;
        KeyData keyData = new KeyData();
        keyData.FunctionCode = posButton.FunctionCode;
        keyData.FunctionParameter = posButton.FunctionParameter;
        keyData.SecondaryFunctionParameter = posButton.SecondaryFunctionParameter;
        // Code 2 copies the article code; code 1 sends the key text as characters, with trailing
        // white space trimmed, since TrimEnd with an empty array trims white space.
        if (keyData.FunctionCode == 2)
        {
            keyData.ArticleCode = posButton.ArticleCode;
        }
        if (keyData.FunctionCode == 1)
        {
            keyData.Chars = posButton.Text.TrimEnd(new char[0]);
        }
        keyData.KeyText = posButton.Text;
        keyData.AccessLevel = posButton.AccessLevel;
        keyData.Sender = sender;
        keyData.KeyPlaceholderID = posButton.KeyPlaceholderID;
        // KeyClick is invoked without a null check, so a handler must be attached before any key
        // is clicked.
        KeyClick.Invoke(keyData);
    }

    /// <summary>
    /// Passes on each key's paint event, with the key as sender.
    /// </summary>
    private void Button_AfterPaint(object sender, PaintEventArgs e)
    {
        if (this.AfterKeyPaint != null)
        {
            this.AfterKeyPaint(sender, e);
        }
    }

    /// <summary>
    /// Fits the panel to the far right and bottom edges of the visible keys; keys start at the
    /// origin, so no offset is needed, and with no visible key the panel becomes zero by zero.
    /// </summary>
    public void ResizePanel()
    {
        int num = 0;
        int num2 = 0;
        for (int i = 0; i < buttons.Length; i++)
        {
            PosButton posButton = buttons[i];
            if (posButton != null && posButton.Visible)
            {
                num = Math.Max(posButton.Right, num);
                num2 = Math.Max(posButton.Bottom, num2);
            }
        }
        this.Width = num;
        this.Height = num2;
    }

    /// <summary>
    /// Sorting the caller's array in place lets the binary search find a filter by function code;
    /// with several filters for one code, only the one found is checked with CheckKey.
    /// </summary>
    private void SetButtonVisibility(PopupLayerKeyFilter[] functions, bool visibility)
    {
        if (functions != null)
        {
            Array.Sort(functions);
        }

        for (int i = 0; i < this.Controls.Count; i++)
        {
            if (this.Controls[i] is PosButton posButton)
            {
                // Without filters every key gets the requested visibility.
                if (functions == null)
                {
                    posButton.Visible = visibility;
                    continue;
                }
                // Matching keys get the requested visibility and all others the opposite, so a
                // show call also hides every key that does not match.
                bool visible = !visibility;
                int num = Array.BinarySearch(functions, posButton.FunctionCode);
                if (num >= 0 && functions[num].CheckKey(posButton.FunctionParameter))
                {
                    visible = visibility;
                }
                posButton.Visible = visible;
            }
        }
    }

    /// <summary>
    /// Counts through the key array, so a hidden grid gives zero.
    /// </summary>
    public int VisibleButtonsCount()
    {
        int num = 0;
        for (int i = 0; i < buttons.Length; i++)
        {
            PosButton posButton = buttons[i];
            if (posButton != null && posButton.Visible)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Enables the panel and every key not freed, leaving visibility and function data unchanged.
    /// </summary>
    public void Clean()
    {
        Enabled = true;
        for (int i = 0; i < buttons.Length; i++)
        {
            PosButton posButton = buttons[i];
            if (posButton != null)
            {
                posButton.Enabled = true;
            }
        }
    }

    public void ShowButtonsWithFunction(PopupLayerKeyFilter[] functions)
    {
        SetButtonVisibility(functions, visibility: true);
    }

    public void HideButtonsWithFunction(PopupLayerKeyFilter[] functions)
    {
        SetButtonVisibility(functions, visibility: false);
    }

    /// <summary>
    /// True when filters are given but no key matches one of the primary filters, so the
    /// filtered grid would leave no usable way out.
    /// </summary>
    public bool EvaluatePossibleDeadlock(PopupLayerKeyFilter[] filters)
    {
        if (filters == null || filters.Length == 0)
        {
            return false;
        }
        // Only primary filters count, and keys are matched whether visible or not; the first match
        // ends the search with false.
        foreach (PopupLayerKeyFilter filter in filters)
        {
            if (filter.Relevance != PopupLayerKeyFilter.KeyRelevance.Primary)
            {
                continue;
            }
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is PosButton posButton && posButton.FunctionCode == filter.KeyFunction && filter.CheckKey(posButton.FunctionParameter))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Reads false as well while a parent is hidden.
    /// </summary>
    public bool IsVisible()
    {
        return Visible;
    }

    public void SetVisible(bool visible)
    {
        Visible = visible;
    }
}
