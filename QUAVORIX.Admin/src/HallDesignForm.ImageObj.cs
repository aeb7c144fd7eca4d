/*
 * Represents one image placed on the hall design surface, either a table element or a decorative
 * element, optionally backed by a database record. One constructor starts from a plain rectangle;
 * the other loads a record and, for decorative pattern records, tiles the source image into a
 * bitmap of the element's size. Bounds passes the owner's CX and CY to the rectangle before
 * returning it, while the record getters write the absolute rectangle into the record. ImageID and
 * IsPattern use the record once one exists and temporary fields before that.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUAVORIX.SharedData.DbData;
using DevEditors = DevExpress.XtraEditors;
using DevTreeList = DevExpress.XtraTreeList;
namespace QUAVORIX.Admin
{
  public class ImageObj
  {
    public bool SkipDraw = false;
    public Image Image;
    private ImageRectangle imageRect;
    public HallDesignForm Owner;
    private DbDataRecord currentTableRecord = null;
    private DbDataRecord currentDecorativeRecord = null;
    public bool IsMouseDown = false;
    /// <summary>
    /// Holds the icon ID until a record exists; the record getters copy it into a newly created
    /// record.
    /// </summary>
    private int tmpImageID = 0;
    private bool tmpIsPattern = false;

    public ImageObj(HallDesignForm owner, Image image, Rectangle rect, bool isPattern)
    {
      this.Owner = owner;
      this.Image = image;
      this.imageRect = new ImageRectangle(rect);
      // No record exists yet, so the IsPattern setter stores this value in tmpIsPattern.
      this.IsPattern = isPattern;
    }

    public ImageObj(HallDesignForm owner, Image image, DbDataRecord elementRecord, bool isDecorativeRecord)
    {
      this.Owner = owner;
      this.imageRect = new ImageRectangle(new Rectangle(Convert.ToInt32(elementRecord["POSITION_X"]), Convert.ToInt32(elementRecord["POSITION_Y"]),
                                                      Convert.ToInt32(elementRecord["POSITION_WIDTH"]), Convert.ToInt32(elementRecord["POSITION_HEIGHT"])));
      // Tiling happens only for decorative records; a table record's IS_PATTERN column is not
      // read.
      if (isDecorativeRecord && Convert.ToBoolean(elementRecord["IS_PATTERN"]))
      {
        // The bitmap takes the element's size, so a 32x32 icon in a 100x64 element is repeated
        // about three times across and twice down.
        System.Drawing.Image imgTemp = new Bitmap(imageRect.Rect.Width, imageRect.Rect.Height);
        using (TextureBrush texture = new TextureBrush(image, WrapMode.Tile))
        using (Graphics graphics = Graphics.FromImage(imgTemp))
          graphics.FillRectangle(texture, 0, 0, imageRect.Rect.Width, imageRect.Rect.Height);

        this.Image = imgTemp;
      }
      else
      {
        this.Image = image;
      }

      // Keeping the loaded record makes the later getters update it in place instead of creating a
      // new one.
      if (isDecorativeRecord)
        currentDecorativeRecord = elementRecord;
      else
        currentTableRecord = elementRecord;
    }

    public Rectangle Bounds
    {
      get
      {
        // Called on every read so the returned rectangle reflects the owner's current CX and CY.
        imageRect.SetCXCY(this.Owner.CX, this.Owner.CY);
        return imageRect.Rect;
      }
    }

    public ImageRectangle ImageRect
    {
      get
      {
        return this.imageRect;
      }
    }

    public void SetImageRectXY(int newX, int newY)
    {
      imageRect.SetTopLeftPoint(newX, newY);
    }

    /// <summary>
    /// On the first call a record is created with a temporary ID from the owner and the pending
    /// icon ID; every call then refreshes TABLE_ID and the position from AbsoluteRect.
    /// </summary>
    public DbDataRecord GetDataRecord(int tableID)
    {
      if (currentTableRecord == null)
      {
        currentTableRecord = new DbDataRecord("TABLES_ELEMENTS");
        currentTableRecord["ID"] = Owner.GetTemporaryRecordID();
        currentTableRecord["ICON_ID"] = this.tmpImageID;
      }
      currentTableRecord["TABLE_ID"] = tableID;
      currentTableRecord["POSITION_X"] = imageRect.AbsoluteRect.X;
      currentTableRecord["POSITION_Y"] = imageRect.AbsoluteRect.Y;
      currentTableRecord["POSITION_WIDTH"] = imageRect.AbsoluteRect.Width;
      currentTableRecord["POSITION_HEIGHT"] = imageRect.AbsoluteRect.Height;
      return currentTableRecord;
    }

    /// <summary>
    /// IS_PATTERN is copied only when the record is created; later changes go through the IsPattern
    /// setter.
    /// </summary>
    public DbDataRecord GetDecorativeRecord(int hallID)
    {
      if (currentDecorativeRecord == null)
      {
        currentDecorativeRecord = new DbDataRecord("DECORATIVE_ELEMENTS");
        currentDecorativeRecord["ID"] = Owner.GetTemporaryRecordID();
        currentDecorativeRecord["ICON_ID"] = this.tmpImageID;
        currentDecorativeRecord["IS_PATTERN"] = this.tmpIsPattern;
      }
      currentDecorativeRecord["HALL_ID"] = hallID;
      currentDecorativeRecord["POSITION_X"] = imageRect.AbsoluteRect.X;
      currentDecorativeRecord["POSITION_Y"] = imageRect.AbsoluteRect.Y;
      currentDecorativeRecord["POSITION_WIDTH"] = imageRect.AbsoluteRect.Width;
      currentDecorativeRecord["POSITION_HEIGHT"] = imageRect.AbsoluteRect.Height;
      return currentDecorativeRecord;
    }

    public int ImageID
    {
      get
      {
        // The table record is checked first, so it wins if both records are present.
        if (this.currentTableRecord != null)
          return Convert.ToInt32(this.currentTableRecord["ICON_ID"]);
        else if (this.currentDecorativeRecord != null)
          return Convert.ToInt32(this.currentDecorativeRecord["ICON_ID"]);
        else
          return this.tmpImageID;
      }
      set
      {
        if (this.currentTableRecord != null)
          this.currentTableRecord["ICON_ID"] = value;
        else if (this.currentDecorativeRecord != null)
          this.currentDecorativeRecord["ICON_ID"] = value;
        else
          this.tmpImageID = value;
      }
    }

    public bool IsPattern
    {
      get
      {
        // An object with only a table record always reports false here.
        if (this.currentDecorativeRecord != null)
          return Convert.ToBoolean(this.currentDecorativeRecord["IS_PATTERN"]);
        else if (this.currentTableRecord != null)
          return false;
        else
          return this.tmpIsPattern;
      }
      set
      {
        // With only a table record, the value lands in tmpIsPattern, which the getter ignores
        // while that record exists.
        if (this.currentDecorativeRecord != null)
          this.currentDecorativeRecord["IS_PATTERN"] = value;
        else
          this.tmpIsPattern = value;
      }
    }
  } // end of public class ImageObj
} // end of namespace QUAVORIX.Admin
