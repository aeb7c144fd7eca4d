/*
 * Print-time handlers for the article analysis report, plus helpers that choose a font able to
 * draw each cell's characters. Most handlers read the causal type from xrCausalType (1 offered, 2
 * discarded, anything else no causal). They use it to pick a denominator or caption, or to blank
 * discount values that belong only to lines without a causal. Averages and percentages are
 * computed from the current results of other controls' summaries. The font helpers ask GDI for
 * each font family's Unicode ranges, cache them on first use, and swap a cell's font when its text
 * holds a character the current font lacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using QUAVORIX.Admin.Components;
using DevExpress.XtraReports.UI;
using System.Runtime.InteropServices;

namespace Report.ArticleAnalysis
{
  public partial class ArticleAnalysisReport : XtraReport
  {
    #region EventHandlers

    /// <summary>
    /// Percentage of each item in relation to all articles
    /// </summary>
    private void xrcAmountPercentGroup_BeforePrint(object sender, PrintEventArgs e)
    {
      // The cast to int below truncates, so a text such as 1.7 counts as causal 1.
      decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
      decimal denominator;
      switch ((int)causalType)
      {
        case 1:
          // Offered
          denominator = this.OfferedNetTotal;
          break;
        
        case 2:
          // Discarded
          denominator = this.DiscardedNetTotal;
          break;
        
        default:
          // No causal
          denominator = this.NoCausalNetTotal;
          break;
      }

      // With a zero denominator the label is left untouched rather than risking a
      // DivideByZeroException.
      if (denominator != 0)
      {
        XRLabel label = sender as XRLabel;
        if (label != null)
        {
          // Worked example: a group net total of 250 against an offered net total of 1000 gives
          // 250 * 100 / 1000 = 25, which "N" formats with the current culture's separators and
          // default decimals, e.g. 25.00.
          decimal percentage = (ReportParameterForm.ObjectToDecimal(this.xrcNetAmountGroupTotal.Summary.GetResult()) * 100) / denominator;
          string percentageString = percentage.ToString("N", Thread.CurrentThread.CurrentCulture.NumberFormat);
          label.Text = percentageString;
        }
      }
    }

    /// <summary>
    /// Average Price by each Article in relation to all articles
    /// </summary>
    private void xrcAveragePriceGroup_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal grossAmount = ReportParameterForm.ObjectToDecimal(this.xrcGrossAmountTotal.Summary.GetResult());
        decimal quantity = ReportParameterForm.ObjectToDecimal(this.xrcPiecesGroupTotal.Summary.GetResult());
        decimal averagePrice = 0;

        // With no pieces the average stays 0 and prints as zero instead of throwing; e.g. gross
        // 300 over 4 pieces gives 75.
        if (quantity != 0)
        {
          averagePrice = grossAmount / quantity;
        }

        string averagePriceString = averagePrice.ToString("N", Thread.CurrentThread.CurrentCulture.NumberFormat);
        label.Text = averagePriceString;
      }
    }

    /// <summary>
    /// Average Price by Grand Total
    /// </summary>
    private void xrcAveragePriceGrand_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal grossAmountg = ReportParameterForm.ObjectToDecimal(this.xrcGrossAmountGrandTotal.Summary.GetResult());
        decimal quantity = ReportParameterForm.ObjectToDecimal(this.xrcPiecesGrandTotal.Summary.GetResult());
        decimal averagePrice = 0;

        if (quantity != 0)
        {
          // As the group average, the grand average divides the gross amount by the pieces.
          averagePrice = grossAmountg / quantity;
        }

        string averagePriceString = averagePrice.ToString("N", Thread.CurrentThread.CurrentCulture.NumberFormat);
        label.Text = averagePriceString;
      }
    }
    
    private void xrcAverageDiscountGroup_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        // Discount averages are meaningful only for no-causal lines, so causal 1 or 2 blanks the
        // text and skips the calculation.
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        if ((int)causalType != 0)
        {
          // Only for non cancel lines
          xrcAverageDiscountGroup.Text = "";
          return;
        }

        // Worked example: a group discount of 12 over 8 pieces gives 1.5 per piece.
        decimal totalDiscount = ReportParameterForm.ObjectToDecimal(this.xrcGroupTotalDiscount.Summary.GetResult());
        decimal quantity = ReportParameterForm.ObjectToDecimal(this.xrcPiecesGroupTotal.Summary.GetResult());
        decimal averageDiscount = 0;

        if (quantity != 0)
        {
          averageDiscount = totalDiscount / quantity;
        }

        string averageDiscountString = averageDiscount.ToString("N", Thread.CurrentThread.CurrentCulture.NumberFormat);
        label.Text = averageDiscountString;
      }
    }
   
    private void xrcAverageDiscountGrand_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        // Same rule as the group average, applied to the grand-total summaries.
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        if ((int)causalType != 0)
        {
          // Only for non cancel lines
          xrcAverageDiscountGrand.Text = "";
          return;
        }

        decimal totalDiscount = ReportParameterForm.ObjectToDecimal(this.xrcGrandTotalDiscont.Summary.GetResult());
        decimal quantity = ReportParameterForm.ObjectToDecimal(this.xrcPiecesGrandTotal.Summary.GetResult());
        decimal averageDiscount = 0;

        if (quantity != 0)
        {
          averageDiscount = totalDiscount / quantity;
        }

        string averageDiscountString = averageDiscount.ToString("N", Thread.CurrentThread.CurrentCulture.NumberFormat);
        label.Text = averageDiscountString;
      }
    }

    private void xrTable1_BeforePrint(object sender, PrintEventArgs e)
    {
      XRTable label = sender as XRTable;
      if (label != null)
      {
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        // Causal 1 or 2 sets the translated description shown in this table; for any other value
        // the whole table is cancelled and not printed.
        switch ((int)causalType)
        {
          case 1:
            xrCausalDescription.Text = QUAVORIX.Translation.Trl.TL("Offered", this.ReportLanguage);
            return;
          case 2:
            xrCausalDescription.Text = QUAVORIX.Translation.Trl.TL("Discarded", this.ReportLanguage);
            return;
          default:
            e.Cancel = true;
            return;
        }
      }
    }

    /// <summary>
    /// Only lines without a causal show a discount
    /// </summary>
    private void xrTableCell47_BeforePrint(object sender, PrintEventArgs e)
    {
      // The sender is taken as XRLabel, which the DevExpress XRTableCell derives from, so the
      // check passes for table cells.
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        if ((int)causalType != 0)
        {
          // Clearing the text hides the discount on offered or discarded lines; the no-causal case
          // keeps its bound value.
          xrTableCell47.Text = "";
        }
      }
    }

    /// <summary>
    /// Only lines without a causal show a discount
    /// </summary>
    private void xrTableCell35_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        if ((int)causalType != 0)
        {
          xrTableCell35.Text = "";
        }
      }
    }

    /// <summary>
    /// Only lines without a causal show a discount
    /// </summary>
    private void xrTableCell48_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        if ((int)causalType != 0)
        {
          xrTableCell48.Text = "";
        }
      }
    }

    /// <summary>
    /// Only lines without a causal show a discount
    /// </summary>
    private void xrTableCell36_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        if ((int)causalType != 0)
        {
          xrTableCell36.Text = "";
        }
      }
    }

    /// <summary>
    /// Only lines without a causal show a discount
    /// </summary>
    private void xrcGrandTotalDiscont_SummaryCalculated(object sender, TextFormatEventArgs e)
    {
      // Blanking e.Text changes only the displayed summary text, not the computed result.
      decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
      if ((int)causalType != 0)
      {
        e.Text = "";
      }
    }

    /// <summary>
    /// Only lines without a causal show a discount
    /// </summary>
    private void xrcGroupTotalDiscount_SummaryCalculated(object sender, TextFormatEventArgs e)
    {
      decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
      if ((int)causalType != 0)
      {
        e.Text = "";
      }
    }

    private void xrTableCell15_BeforePrint(object sender, PrintEventArgs e)
    {
      XRLabel label = sender as XRLabel;
      if (label != null)
      {
        decimal causalType = ReportParameterForm.ObjectToDecimal(xrCausalType.Text);
        // The total caption follows the same causal mapping as the percentage denominator:
        // offered, discarded, or grand total otherwise.
        switch ((int)causalType)
        {
          case 1:
            xrTableCell15.Text = QUAVORIX.Translation.Trl.TL("Offered Total", this.ReportLanguage);
            return;
          case 2:
            xrTableCell15.Text = QUAVORIX.Translation.Trl.TL("Discarded Total", this.ReportLanguage);
            return;
          default:
            xrTableCell15.Text = QUAVORIX.Translation.Trl.TL("Grand Total", this.ReportLanguage);
            return;
        }
      }
    }

    private void GroupHeader2_BeforePrint(object sender, PrintEventArgs e)
    {
      GroupHeaderBand headerBand = sender as GroupHeaderBand;
      if (headerBand != null)
      {
        // Once hidden, the band is not made visible again here. GroupHeader1 then forces a page
        // break before itself, so each of its groups starts a new page.
        if (this.HideCustomerHeader)
        {
          headerBand.Visible = false;
          GroupHeader1.PageBreak = PageBreak.BeforeBand;
        }
      }
    }

    private void group_code_num_GetValue(object sender, GetValueEventArgs e)
    {
      // group_code may  be null and we may need to group by it
      // We also need to double check that the value returned is consistent and is always parsed as the same decimal value
      // So therefore return decimal.MinValue for null and decimal.MaxValue for 0
      object code=((System.Data.DataRowView)e.Row).Row["group_code"];
      // DBNull is tested before conversion so null codes stay separate from codes that convert to
      // zero.
      if(code==DBNull.Value)
      {
        e.Value=decimal.MinValue;
        return;
      }
      decimal codeN=QUAVORIX.Utilities.SafeConvert.ToDecimal(code, null);
      // A real code such as 5 passes through unchanged, while the two sentinel values sit at the
      // extremes of any numeric ordering.
      e.Value=codeN==0 ? decimal.MaxValue : codeN;
    }

    #endregion

    /// <summary>
    /// One cached entry per installed font family: the family name and the character ranges it
    /// covers.
    /// </summary>
    public class FontRanges
    {
      public string FontFamilyName;
      public List<FontRange> Ranges;
    }

    /// <summary>
    /// Low and High are both inclusive UTF-16 code units.
    /// </summary>
    public struct FontRange
    {
      public UInt16 Low;
      public UInt16 High;
    }

    /// <summary>
    /// Fills the cache with the UTF-16 code point ranges of every installed font family.
    /// </summary>
    private void BuildFontRangesCache() 
    {
      // The list follows FontFamily.Families order, and GetFontWithChar returns the first family
      // in that order that covers a character.
      CachedFontRanges = new List<FontRanges>();

      foreach (FontFamily fontFamily in FontFamily.Families)
      {
        FontRanges fr = new FontRanges();
        fr.FontFamilyName = fontFamily.Name;
        
        // A temporary font is needed only because GDI queries ranges through a selected HFONT; it
        // is disposed right after the query.
        Font dummyFont = new Font(fontFamily, 10F);

        fr.Ranges = this.GetUnicodeRangesForFont(dummyFont);
        dummyFont.Dispose();

        CachedFontRanges.Add(fr);
      }
    }

    public List<FontRange> GetUnicodeRangesForFont(Font font)
    {
      // A screen device context (Graphics.FromHwnd on a zero handle) receives the font so
      // GetFontUnicodeRanges can describe it.
      Graphics g = Graphics.FromHwnd(IntPtr.Zero);
      IntPtr hdc = g.GetHdc();
      IntPtr hFont = font.ToHfont();
      IntPtr old = SelectObject(hdc, hFont);
      // The first call with a null buffer returns only the required byte size; the second call
      // fills the allocated buffer.
      uint size = GetFontUnicodeRanges(hdc, IntPtr.Zero);
      IntPtr glyphSetMemory = Marshal.AllocHGlobal((int)size);
      uint result = GetFontUnicodeRanges(hdc, glyphSetMemory);

      List<FontRange> ranges = new List<FontRange>();
      // The range count is read at byte offset 12, and entries start at 16, each 4 bytes long: a
      // low code unit, then at +2 the number of code units it covers.
      int count = Marshal.ReadInt32(glyphSetMemory, 12);
      for (int i = 0; i < count; i++)
      {
        FontRange range;
        range.Low = (UInt16)(Marshal.ReadInt16(glyphSetMemory, 16 + i * 4));
        // The second field is a count, so High = Low + count - 1; e.g. low 0x41 with count 26
        // gives High 0x5A.
        range.High = (UInt16)(range.Low + Marshal.ReadInt16(glyphSetMemory, 18 + i * 4) - 1);
        ranges.Add(range);
      }

      // The previous object is selected back before cleanup so the HFONT is no longer in the DC
      // when DeleteObject frees it.
      SelectObject(hdc,old);
      Marshal.FreeHGlobal(glyphSetMemory);
      g.ReleaseHdc(hdc);

      g.Dispose();

      DeleteObject(hFont);

      return ranges;
    }
        
    private bool CheckIfCharInFont(char character, Font font)
    {
      // This overload asks GDI afresh on every call; only GetFontWithChar uses the cache.
      List<FontRange> ranges = this.GetUnicodeRangesForFont(font);
      return this.CheckIfCharInFont(character, ranges);
    }
    private bool CheckIfCharInFont(char character, List<FontRange> ranges)
    {
      // Each char is a single UTF-16 unit, so the two halves of a surrogate pair are checked
      // separately. An empty range list returns false.
      UInt16 code = Convert.ToUInt16(character);
      foreach(FontRange fr in ranges)
      {
        if(code >= fr.Low && code <= fr.High)
          return true;
      }
      return false;
    }

    private string GetFontWithChar(char c)
    {
        // The cache is built lazily on the first lookup and reused afterwards.
        if(this.CachedFontRanges == null)
            this.BuildFontRangesCache();

        foreach(FontRanges fr in CachedFontRanges)
        {
            if (CheckIfCharInFont(c, fr.Ranges))
                return fr.FontFamilyName;
        }

        // Null means no installed family covers the character.
        return null;
    }

    /// <summary>
    /// Make sures that special characters get printed by selecting the right font
    /// </summary>
    private void xrTableCell_BeforePrint(object sender, PrintEventArgs e)
    {
      XRTableCell cell = sender as XRTableCell;

      string s = cell.Text;
      // Characters are checked in order until the first one the current font cannot draw.
      for (int i=0; i<s.Length; i++)
      {
        char c = s[i];
        if (CheckIfCharInFont(c, cell.Font))
          continue;
        
        // If the character cannot be printed in the original font, search for the best font to use
        string fontFamilyName = GetFontWithChar(c);
        // If no family covers the character, the cell keeps its original font.
        if (fontFamilyName == null)
          break;

        // Recreate font with only the font family name changes to use the correct font
        cell.Font = new Font(fontFamilyName, cell.Font.Size, cell.Font.Style, cell.Font.Unit);
        // Only the first missing character drives the change; later characters are not rechecked
        // against the new font.
        break;
      }
    }
  }
}
