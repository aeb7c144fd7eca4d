/*
 * Applies the current skin from SkinHelper to a WPF user control that implements
 * IEncapsuledWPFForm: first the background color or gradient, then the text blocks, text boxes and
 * password boxes found inside the control. The skin is read afresh through currentSkinData on each
 * access. The per-element helpers dereference it without checking, and ApplySkinToUserControl
 * returns before calling them when it is null. Without a skin, only text box fonts are scaled for
 * DPI.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using SWinUI = System.Windows.Forms;
using QUAVORIX.GraphicsHelper;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
  public static class SkinHelperWPF
  {

    static private SkinHelper.SkinData currentSkinData { get { return SkinHelper.CurrentSkinData; } }

    #region 32-Bit (A/R/G/B) Integer to color
    public static Color GetColor(int rgb) { return GetColor(255, rgb); }
    public static Color GetColor(int alpha, int rgb)
    {
      // Splits the channels the same way as AttributeWPFHelper.GetBrush but yields a Color, with
      // alpha defaulting to 255.
      var r = Color.FromArgb((byte)alpha, (byte)((rgb & 0xFF0000) >> 16), (byte)((rgb & 0x00FF00) >> 8),
        (byte)(rgb & 0x0000FF));
      return r;
    }
    #endregion

    /// <summary>
    /// Returns true only when the skin was applied, and false for controls not implementing
    /// IEncapsuledWPFForm or when no skin is loaded.
    /// </summary>
    public static bool ApplySkinToUserControl( UserControl uCtrl, bool skipBackground = false)
    {
      if (!typeof(IEncapsuledWPFForm).IsAssignableFrom(uCtrl.GetType()))
      {
        return false;
      }
      if (currentSkinData == null)
      {
        ResizeAllFontsToDPI(uCtrl);
        return false;
      }

      
      if (!skipBackground && currentSkinData.LayerBackgroundColor1.HasValue)
      {
        // The LayoutGrid's own background is cleared so the control background set below shows
        // through it.
        var elemLayoutGrid = WpfUtils.GetElementByName(uCtrl, "LayoutGrid");
        if (elemLayoutGrid != null && elemLayoutGrid is Grid)
        {
          ((Grid)elemLayoutGrid).Background = null;
        }
        if (!currentSkinData.LayerBackgroundColor1.HasValue)
        {
          uCtrl.Background = SystemColors.ControlBrush;
        }
        else if (!currentSkinData.LayerBackgroundColor2.HasValue)
        {
          uCtrl.Background = new SolidColorBrush(GetColor(currentSkinData.LayerBackgroundColor1.Value));
        }
        else
        {
          // With two layer colors, the background is a 45 degree gradient running from the first
          // color to the second.
          uCtrl.Background = new LinearGradientBrush(GetColor(currentSkinData.LayerBackgroundColor1.Value)
            , GetColor(currentSkinData.LayerBackgroundColor2.Value), 45);
        }
      }
      foreach (var tbl in WpfUtils.GetElements<TextBlock>(uCtrl, typeof(TouchKeyboard)))
      {
        ApplySkinToTextBlock(tbl);
      }
      foreach (var tbx in WpfUtils.GetElements<TextBox>(uCtrl, null))
      {
        ApplySkinToTextBox(tbx);
      }
      foreach (var pwb in WpfUtils.GetElements<PasswordBox>(uCtrl, null))
      {
        ApplySkinToPasswordBox(pwb);
      }
      return true;
    }

    static private void ResizeAllFontsToDPI(UserControl uCtrl)
    {
      foreach (var tbx in WpfUtils.GetElements<TextBox>(uCtrl, null))
      {
        ApplyFontDPI(tbx);
      }
    }

    static private void ApplyFontDPI(Control ctrl)
    {
      if (!DPIManager.ApplyDPI)
      {
        return;
      }
      // Scales the font size from 96 DPI to the current vertical DPI, for example 12 at 144 DPI
      // becomes 8. Each call scales again, so it must run only once per element.
      ctrl.FontSize = ctrl.FontSize * 96 / DPIManager.CurrentDPIY;
    }

    /// <summary>
    /// Password boxes take only the input colors; their font and DPI size are left as they are.
    /// </summary>
    static private void ApplySkinToPasswordBox(PasswordBox pwb)
    {
      if (currentSkinData.InputFGColor.HasValue)
      {
        pwb.Foreground = AttributeWPFHelper.GetBrush(currentSkinData.InputFGColor.Value);
      }
      if (currentSkinData.InputBGColor.HasValue)
      {
        pwb.Background = AttributeWPFHelper.GetBrush(currentSkinData.InputBGColor.Value);
      }
    }

    static private void ApplySkinToTextBox(TextBox tbx)
    {
      if (!string.IsNullOrEmpty(currentSkinData.InputFontName))
      {
        tbx.FontFamily = AttributeWPFHelper.GetFontFamily(currentSkinData.InputFontName);
      }
      ApplyFontDPI(tbx);
      
      if (currentSkinData.InputFGColor.HasValue)
      {
        tbx.Foreground = AttributeWPFHelper.GetBrush(currentSkinData.InputFGColor.Value);
      }
      if (currentSkinData.InputBGColor.HasValue)
      {
        tbx.Background = AttributeWPFHelper.GetBrush(currentSkinData.InputBGColor.Value);
      }
    }

    static private void ApplySkinToTextBlock(TextBlock tbl)
    {
      // The == compares brush references, so only blocks using the shared Brushes.White object
      // count as input-like fields and get input colors and font. A separately created white brush
      // falls through to the else branch.
      if (tbl.Background != null && tbl.Background == Brushes.White)
      {
        if (currentSkinData.InputBGColor.HasValue)
        {
          tbl.Background = AttributeWPFHelper.GetBrush(currentSkinData.InputBGColor.Value);
        }
        if (currentSkinData.InputFGColor.HasValue)
        {
          tbl.Foreground = AttributeWPFHelper.GetBrush(currentSkinData.InputFGColor.Value);
        }
        if (!string.IsNullOrEmpty(currentSkinData.InputFontName))
        {
          tbl.FontFamily = AttributeWPFHelper.GetFontFamily(currentSkinData.InputFontName);
        }
      }
      else
      {
        // Other blocks drop their background when the skin has a layer color, so that color shows
        // through, and they use the text color and the general font.
        if (currentSkinData.LayerBackgroundColor1.HasValue)
        {
          tbl.Background = null;
        }
        if (currentSkinData.TextFGColor.HasValue)
        {
          tbl.Foreground = AttributeWPFHelper.GetBrush(currentSkinData.TextFGColor.Value);
        }
        if (!string.IsNullOrEmpty(currentSkinData.FontName))
        {
          tbl.FontFamily = AttributeWPFHelper.GetFontFamily(currentSkinData.FontName);
        }
      }
    }

  }
}
