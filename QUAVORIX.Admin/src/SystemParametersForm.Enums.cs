namespace QUAVORIX.Admin
{
  using DevExpress.XtraBars;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid.Columns;
  using FluentFTP;
  using System.Windows.Forms;
  using QUAVORIX.Admin.Components;
  using QUAVORIX.GraphicsHelper;
  using QUAVORIX.Translation;
  using QUAVORIX.Utilities;
  using QUAVORIX.Utilities.Win;


  public partial class SystemParametersForm : FormBase
  {

    #region Private types
    /// <summary>
    /// Explicit values 1 and 2 leave 0 out of the enum, so a zero setting matches neither barcode
    /// type.
    /// </summary>
    private enum NewArticleBarcodeTypeAllowed { EAN13 = 1, EAN8 = 2 };

    /// <summary>
    /// Define how to create a position for supplements when a new article is created
    /// </summary>
    public enum SupplementsPositionTypes { [Trl_T("Next to parent")]NextToParent, [Trl_T("Bottom of list")]Bottom };

    #endregion
  }
}
