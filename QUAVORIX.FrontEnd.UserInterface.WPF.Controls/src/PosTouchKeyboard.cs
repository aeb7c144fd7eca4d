/*
 * Wraps a WPF TouchKeyboard in a Windows Forms control through an ElementHost that fills it.
 * Layout setup and key queries pass straight to the keyboard, and its key events are re-raised as
 * this control's own events. When the keyboard asks for a target, it gets the focused WinForms
 * TextBox found by searching outward from this control through its ancestors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
  public class PosTouchKeyboard: Control
  {
    private ElementHost host;
    private TouchKeyboard keyboard;

    public event TouchKeyboard.BeforeKeyPressDelegate BeforeKeyPress;
    public event TouchKeyboard.KeyMouseUpDelegate KeyMouseUp;

    #region properties
    public string KeyboardLayout
    {
      get { return keyboard.Layout; } 
      set { keyboard.Layout = value;  }
    }
    #endregion

    public PosTouchKeyboard()  
    {
      host = new ElementHost();
      host.Dock = System.Windows.Forms.DockStyle.Fill;
      keyboard = new TouchKeyboard();
      keyboard.BeforeKeyPress += keyboard_BeforeKeyPress;
      keyboard.FocusedTextboxNeeded += keyboard_FocusedTextboxNeeded;
      keyboard.KeyMouseUp += keyboard_KeyMouseUp;

      
      host.Child = keyboard;
      this.Controls.Add(host);


      Resize += PosTouchKeyboard_Resize;
    }

    protected override void Dispose(bool disposing)
    {
      // The keyboard is disposed whatever the disposing flag is, and both fields are cleared, so
      // the members that forward to the keyboard need to be called before disposal.
      keyboard?.Dispose();
      keyboard = null;
      host = null;
      base.Dispose(disposing);
    }

    public void SetupLayoutFromTables(string code, DataTable tblKeys
      , DataTable tblDiacriticKeys, char filler = '\0')
    {
      keyboard.SetupLayoutFromTables(code, tblKeys, tblDiacriticKeys, filler);
    }

    public void SetupSingleKey(int layerNum, int position
      , string value, string diacritics)
    {
      keyboard.SetupSingleKey(layerNum, position, value, diacritics);
    }

    public void GetCurrentKeyArrays(out char decimalSeparatorChar, 
      out string[] layer1, out string[] layer2, out string[] layer3, 
      out Dictionary<char, string> diacritics)
    {
      keyboard.GetCurrentKeyArrays(out decimalSeparatorChar,
      out layer1, out layer2, out layer3,
      out diacritics);
    }

    private void PosTouchKeyboard_Resize(object sender, EventArgs e)
    {
      // Top padding is a fixed fraction of the height: a control 220 high gets 40 units of top
      // padding above the keys.
      var df = Height / 5.5;
      keyboard.Padding = new System.Windows.Thickness(0, df, 0, 0);
    }

    /// <summary>
    /// Searches one ancestor level at a time: first the parent itself, then the parent's direct
    /// children other than ctrl, then the level above. It returns null once a control without a
    /// parent is reached, and nested children of siblings are not searched.
    /// </summary>
    private System.Windows.Forms.TextBox GetFocusedTextBox(System.Windows.Forms.Control ctrl)
    {
      if(ctrl.Parent == null || ctrl.Parent == null)
      {
        return null;
      }
      if(ctrl.Parent is System.Windows.Forms.TextBox && ((System.Windows.Forms.TextBox)ctrl.Parent).Focused)
      {
        return ctrl.Parent as System.Windows.Forms.TextBox;
      }

      foreach(var childCtrl in ctrl.Parent.Controls){
        if(childCtrl != ctrl && childCtrl is System.Windows.Forms.TextBox && ((System.Windows.Forms.TextBox)childCtrl).Focused)
        {
          return childCtrl as System.Windows.Forms.TextBox;
        }
      }
      return GetFocusedTextBox(ctrl.Parent);
    }

    #region events
    void keyboard_FocusedTextboxNeeded(ref System.Windows.Forms.TextBox focusedTextbox)
    {
      focusedTextbox = GetFocusedTextBox(this);
    }

    void keyboard_BeforeKeyPress(char chr, ref bool skipProcessing)
    {
      // skipProcessing is passed by ref, so a subscriber that sets it changes what the keyboard
      // sees; with no subscriber, it keeps the value the keyboard gave it.
      BeforeKeyPress?.Invoke(chr, ref skipProcessing);
    }

    void keyboard_KeyMouseUp(TouchKeyboard.KeyMouseUpEventArgs eventArgs)
    {
      KeyMouseUp?.Invoke(eventArgs);
    }
    #endregion
  }

}
