namespace QUAVORIX.Admin
{
  using DevExpress.XtraEditors;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using QUAVORIX.Admin.Components;
  using QUAVORIX.Admin.Properties;
  using QUAVORIX.GraphicsHelper;
  using QUAVORIX.SharedData;
  using QUAVORIX.SharedData.DbData;
  using QUAVORIX.Translation;
  using QUAVORIX.Utilities;
  using QUAVORIX.Utilities.Extensions;
  using QUAVORIX.Utilities.Win;

  /// <summary>
  /// One dining-room table made of touching images, with its outline, number and display texts.
  /// When a database record is attached, image and text changes are mirrored into its
  /// TABLES_ELEMENTS and TABLE_TEXTS child tables.
  /// </summary>
  public class TableContainer
  {
    /// <summary>
    /// Table font size for text
    /// </summary>
    public const int TableTextsSize = 9;

    /// <summary>
    /// The owner
    /// </summary>
    private HallDesignForm Owner;

    /// <summary>
    /// Record of this object in DB (not used for templates)
    /// </summary>
    private SharedData.DbData.DbDataRecord currentRecord;

    /// <summary>
    /// List of images
    /// </summary>
    private System.Collections.ArrayList imgObjList = new System.Collections.ArrayList();

    /// <summary>
    /// The top left image object
    /// </summary>
    private ImageObj topLeftImageObj;

    /// <summary>
    /// Polygon of the table
    /// </summary>
    private System.Drawing.Point[] _tablePolygon = new System.Drawing.Point[0];

    /// <summary>
    /// Point types of the polygon for region creation
    /// </summary>
    private byte[] _pointTypes = new byte[0];

    /// <summary>
    /// Indicate the automatic positionining of the table number
    /// </summary>
    private bool automaticTableNumberPosition = true;

    /// <summary>
    /// Position of the table number
    /// </summary>
    private System.Drawing.Point tableNumberPosition = System.Drawing.Point.Empty;

    /// <summary>
    /// Rectangle of table number
    /// </summary>
    public Rectangle TableNumberRectangle = Rectangle.Empty;

    /// <summary>
    /// Rectangles for the texts (calculated while drawing)
    /// </summary>
    private Rectangle[] textRectangles = new Rectangle[TextTypesCount + 1];

    /// <summary>
    /// Visibilities for the texts
    /// </summary>
    private Dictionary<TextTypes, bool> textVisibilities = new Dictionary<TextTypes, bool>();

    /// <summary>
    /// Positions for the texts
    /// </summary>
    private Dictionary<TextTypes, System.Drawing.Point> textPositions = new Dictionary<TextTypes, System.Drawing.Point>();

    /// <summary>
    /// Structure of the database table TABLE_TEXTS
    /// </summary>
    private TableStructure _textTableStructure;

    /// <summary>
    /// The start positions
    /// </summary>
    private System.Drawing.Point[] startMovePositions;

    /// <summary>
    /// The table number position at the start of a move
    /// </summary>
    private System.Drawing.Point startTableNumberPosition;

    /// <summary>
    /// The text positions at the start of a move
    /// </summary>
    private Dictionary<TextTypes, System.Drawing.Point> startTextPositions = new Dictionary<TextTypes, System.Drawing.Point>();

    /// <summary>
    /// The temporary table number
    /// </summary>
    private string tmpTableNumber;

    /// <summary>
    /// Gets the color of the table border.
    /// </summary>
    /// <value>The color of the table border.</value>
    public Color TableBorderColor
    {
      get
      {
        return Color.Blue;
      }
    }

    /// <summary>
    /// Gets the color of the border of a selected table.
    /// </summary>
    /// <value>The color of the border of a selected table.</value>
    public Color SelectedTableBorderColor
    {
      get
      {
        return Color.Purple;
      }
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="TableContainer"/> class.
    /// </summary>
    /// <param name="owner">The owner.</param>
    /// <param name="tableNumber">The table number.</param>
    /// <param name="textTableStructure">The text table structure.</param>
    public TableContainer(HallDesignForm owner, string tableNumber, TableStructure textTableStructure)
    {
      Owner = owner;
      // No record exists yet, so the setter stores the number in tmpTableNumber.
      TableNumber = tableNumber;
      this._textTableStructure = textTableStructure;
      this.textPositions = new Dictionary<TextTypes, System.Drawing.Point>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TableContainer"/> class.
    /// </summary>
    /// <param name="owner">The owner.</param>
    /// <param name="tableRecord">The table record.</param>
    /// <param name="textTableStructure">The text table structure.</param>
    public TableContainer(HallDesignForm owner, DbDataRecord tableRecord, TableStructure textTableStructure)
    {
      Owner = owner;
      this._textTableStructure = textTableStructure;
      this.textPositions = new Dictionary<TextTypes, System.Drawing.Point>();
      currentRecord = tableRecord;
      // A fresh, empty TABLES_ELEMENTS child table replaces any loaded one; elements are added
      // back as images join the container.
      currentRecord.AddTable(new DbDataTable("TABLES_ELEMENTS"));
      currentRecord.GetTable("TABLES_ELEMENTS").ForeignKeyField = "TABLE_ID";

      DbDataTable textTable = tableRecord.GetTable("TABLE_TEXTS");
      if (textTable != null)
      {
        // Table Number
        DbDataRecord rec = textTable.GetRecordByKey(this.TextTableStructure, this.GetRecordSearchKey(TextTypes.TableNumber));
        if (rec != null)
        {
          // Any stored table number record switches the number to manual placement, because the
          // setter clears the automatic flag.
          this.TableNumberPosition = new System.Drawing.Point(Convert.ToInt32(rec["POSITION_X"]), Convert.ToInt32(rec["POSITION_Y"]));
        }
        // Other texts
        for (int i = 2; i <= TableContainer.TextTypesCount; i++)
        {
          TableContainer.TextTypes type = TableContainer.GetTextTypeFromInt(i);
          rec = textTable.GetRecordByKey(this.TextTableStructure, this.GetRecordSearchKey(type));
          if (rec != null)
          {
            this.SetTextPosition(type, new System.Drawing.Point(Convert.ToInt32(rec["POSITION_X"]), Convert.ToInt32(rec["POSITION_Y"])));
          }
        }
      }
    }


    #region ImageObjList AddImageObj, RemoveImgObj, HitTest, ImageObjInTable, ImageObjCount

    /// <summary>
    /// Determines whether the image rectangle intersects any Tables Elements belonging to this Table Container
    /// </summary>
    /// <param name="o">The ImageObj we want to check</param>
    /// <returns>True when the inflated rectangle intersects any bounds, in a Table Element imgObjList</returns>
    private bool RectangleOK(ImageObj o)
    {
      if (this.imgObjList.Count == 0)
      {
        // No Table Elements in this Table Container we can pass this check and always return True
        return true;
      }
      else
      {
        // First we do our checks for the rectangle relative to the Image we are going to create or update
        Rectangle rect = o.Bounds;
        // Rectangle.IntersectsWith is false for rectangles that only share an edge. Growing by one
        // pixel makes an image that touches an element count as adjacent.
        rect.Inflate(1, 1);

        // Now we loop over al our Table Elements
        for (int i = 0; i < this.imgObjList.Count; i++)
        {
          // Set checkRect to our Table Element bounds
          Rectangle checkRectangle = ((ImageObj)this.imgObjList[i]).Bounds;

          if (checkRectangle.IntersectsWith(rect))
          {
            // We found a match with a Table Element rectangle and inflated Image rectangle
            return true;
          }
        }
      }

      // All our checks have passed without any match
      return false;
    }

    /// <summary>
    /// Adds a new Image & Table Element to this container if we pass the checks
    /// </summary>
    /// <param name="o">The ImageObj we want to add</param>
    /// <returns>True when all checks have passed and the ImageObj is added to the Table Container, false when any check failed</returns>
    public bool AddImageObj(ImageObj o)
    {
      return this.AddImageObj(o, true);
    }

    /// <summary>
    /// Adds a new Image & Table Element to this container
    /// </summary>
    /// <param name="o">The ImageObj we want to add</param>
    /// <param name="updatePolygon">When true, we run additional checks before adding it</param>
    /// <returns>True when all checks have passed and the ImageObj is added to the Table Container, false when any check failed</returns>
    public bool AddImageObj(ImageObj o, bool updatePolygon)
    {
      // An image that is already in the list is left as it is, and the call still returns true.
      if (this.imgObjList.IndexOf(o) < 0)
      {
        // The imgObjList does not yet exist, we add it
        if (updatePolygon && !this.RectangleOK(o))
        {
          // RectangleOK returned false, we stop the method here to prevent adding the ImageObj
          return false;
        }

        // We get here when none of the conditions are true, so we update our imgObjList
        this.imgObjList.Add(o);

        // This is only the case when there was no error with duplicating tables (because of touching) where pasting will abort
        if (this.currentRecord != null)
        {
          // If there is a DB record store the image
          DbDataRecord newrec = o.GetDataRecord(this.TableID);
          if (newrec != null)
          {
            this.currentRecord.GetTable("TABLES_ELEMENTS").AddRecord(newrec);
          }
        }

        if (updatePolygon)
        {
          this.UpdateTablePolygon();
        }
      }

      // All checks were successful, we return true, allowing the creation to happen
      return true;
    }

    /// <summary>
    /// Removes an image element from the table
    /// </summary>
    /// <param name="o">The ImageObj we want to remove from Table Container</param>
    /// <param name="skipChecks">Skips the exception which would normally apply when the imgObjList is 1</param>
    public void RemoveImageObj(ImageObj o, bool skipChecks = false)
    {
      // skipChecks also skips resetting manual text positions that lie inside the removed image.
      if (this.ImageObjCount == 1 && !skipChecks)
      {
        // We don't allow a removal when there is only one, there would be no proper table left then
        throw new InvalidOperationException("Cannot remove the ImageObj from list, a table with less than 1 image is not allowed");
      }

      if (this.imgObjList.IndexOf(o) >= 0)
      {
        if (!skipChecks)
        {
          for (int i = 1; i <= TextTypesCount; i++)
          {
            if (i == 1)
            {
              if (!this.AutomaticTableNumberPosition)
              {
                // Delete the tableNumberPosition if the table number will be deleted
                Rectangle textRect = this.TableNumberRectangle;
                // A manual table number lying wholly inside the removed image goes back to
                // automatic placement, and its stored TABLE_TEXTS record is dropped.
                if (o.ImageRect.Rect.Contains(textRect))
                {
                  this.tableNumberPosition = System.Drawing.Point.Empty;
                  this.automaticTableNumberPosition = true;
                  // Correct table number info
                  if (this.currentRecord != null)
                  {
                    DbDataRecord rec = this.currentRecord.GetTable("TABLE_TEXTS").GetRecordByKey(this.TextTableStructure, this.GetRecordSearchKey(TextTypes.TableNumber));
                    if (rec != null)
                    {
                      this.currentRecord.GetTable("TABLE_TEXTS").DeleteRecord(rec.ID);
                    }
                  }
                }
              }
            }
            else
            {
              TextTypes type = TableContainer.GetTextTypeFromInt(i);
              if (this.GetTextVisible(type))
              {
                if (!this.GetTextAutomaticPosition(type))
                {
                  // Delete the position if the text will be deleted
                  Rectangle textRect = this.GetTextRectangle(type);
                  // Writing Point.Empty marks the text as automatically placed again, because
                  // GetTextAutomaticPosition treats Empty as automatic.
                  if (o.ImageRect.Rect.Contains(textRect))
                  {
                    this.SetTextPosition(type, System.Drawing.Point.Empty);
                  }
                }
              }
            }
          }
        }

        this.imgObjList.Remove(o);

        // This is only the case when there was no error with duplicating tables (because of touching) where pasting will abort
        if (this.currentRecord != null)
        {
          // If there is a DB record delete the image
          DbDataRecord rec = o.GetDataRecord(this.TableID);
          // Only an element with a positive ID is deleted from TABLES_ELEMENTS.
          if (rec.ID > 0)
          {
            this.currentRecord.GetTable("TABLES_ELEMENTS").DeleteRecord(rec.ID);
          }
        }
      }
    }

    /// <summary>
    /// Gets the count of the images
    /// </summary>
    /// <value>The count of the images</value>
    public int ImageObjCount
    {
      get
      {
        return this.imgObjList.Count;
      }
    }

    /// <summary>
    /// Checks if an ImageObj is contained in the Table Container
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public bool ImageObjInTable(ImageObj o)
    {
      return this.imgObjList.IndexOf(o) >= 0;
    }

    /// <summary>
    /// Gets the image obj list.
    /// </summary>
    /// <value>The image obj list.</value>
    public System.Collections.ArrayList ImageObjList
    {
      get
      {
        return this.imgObjList;
      }
    }
    #endregion

    /// <summary>
    /// Sets the state of the table and all its images
    /// </summary>
    /// <param name="o">The provided ImageObj to search for</param>
    /// <param name="mouseDown">If set to <c>true</c> mouse is pressed.</param>
    /// <returns></returns>
    public bool SetMouseDownFromImageObj(ImageObj o, bool mouseDown)
    {
      // Only the table that owns the clicked image changes state. All of its images then share the
      // same mouse-down flag, so the table acts as one unit.
      if (this.imgObjList.IndexOf(o) < 0)
      {
        return false;
      }
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ((ImageObj)this.imgObjList[i]).IsMouseDown = mouseDown;
      }

      return true;
    }

    /// <summary>
    /// Sets the table skip draw for all images
    /// </summary>
    /// <param name="skipDraw">If set to <c>true</c> the table will not be drawn.</param>
    public void SetTableSkipDraw(bool skipDraw)
    {
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ((ImageObj)this.imgObjList[i]).SkipDraw = skipDraw;
      }
    }

    /// <summary>
    /// Gets the rectangles of each image
    /// </summary>
    /// <returns>The rectangles of each image</returns>
    public Rectangle[] GetRectangles()
    {
      Rectangle[] rects = new Rectangle[this.imgObjList.Count];
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        rects[i] = ((ImageObj)this.imgObjList[i]).Bounds;
      }
      return rects;
    }

    /// <summary>
    /// Gets the top left image object.
    /// </summary>
    /// <value>The top left image object.</value>
    public ImageObj TopLeftImageObj
    {
      get
      {
        return this.topLeftImageObj;
      }
    }

    /// <summary>
    /// Updates the top left image object.
    /// </summary>
    private void UpdateTopLeftImageObj()
    {
      // Rule: the image with the smallest X, and among equal X the smallest Y. With an empty list
      // the result stays null.
      this.topLeftImageObj = null;

      int topLeft_X = int.MaxValue;
      System.Collections.ArrayList minXImages = new System.Collections.ArrayList();
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ImageObj o = (ImageObj)this.imgObjList[i];
        if (o.Bounds.X == topLeft_X)
        {
          minXImages.Add(o);
        }
        else if (o.Bounds.X < topLeft_X)
        {
          minXImages.Clear();
          minXImages.Add(o);
          topLeft_X = o.Bounds.X;
        }
      }

      if (minXImages.Count == 1)
      {
        this.topLeftImageObj = (ImageObj)minXImages[0];
      }

      if (minXImages.Count <= 1)
      {
        return;
      }

      // There are more images with same X
      int topLeft_Y = int.MaxValue;
      for (int i = 0; i < minXImages.Count; i++)
      {
        ImageObj o = (ImageObj)minXImages[i];
        // Strict less-than: on an equal X and Y the image found first in the list is kept.
        if (o.Bounds.Y < topLeft_Y)
        {
          this.topLeftImageObj = o;
          topLeft_Y = o.Bounds.Y;
        }
      }
    }

    /// <summary>
    /// Checks images continuity
    /// </summary>
    /// <param name="movingObj">The moving obj.</param>
    /// <param name="newRect">The new rect.</param>
    /// <param name="skipObj">The skip obj.</param>
    /// <param name="errorText">The error text.</param>
    /// <returns>True, if continous</returns>
    public bool CheckImageObjsContinuity(ImageObj movingObj, System.Drawing.Rectangle newRect, ImageObj skipObj, out string errorText)
    {
      // cannot entirely move one element
      if ((this.imgObjList.Count == 1) && (movingObj != null))
      {
        errorText = "Cannot move the image for a table made by a single image";
        return false;
      }

      // check if at least there is one image that touch others
      if ((movingObj != null && newRect != Rectangle.Empty) || (skipObj != null))
      {
        ArrayList okRectangles = new ArrayList();
        ImageObj firstImageObj = null;
        if (movingObj != null && newRect != Rectangle.Empty)
        {
          // The connected group is seeded from the moved rectangle, or from the first image that
          // is not being removed.
          okRectangles.Add(newRect);
        }
        else if (skipObj != null)
        {
          // add the first (not skip) image for this starting point
          ImageObj first = (ImageObj)this.imgObjList[0];
          if (this.imgObjList[0] == skipObj)
          {
            // When the first image is the one being removed, the second is used as the seed; this
            // assumes at least two images.
            first = (ImageObj)this.imgObjList[1];
          }

          okRectangles.Add(first.Bounds);
          firstImageObj = first;
        }

        // fill the list of image to be checked only if the rectangle is different from the first image
        ArrayList tobecheckedImages = new ArrayList();
        for (int i = 0; i < this.imgObjList.Count; i++)
        {
          ImageObj imgObj = (ImageObj)this.imgObjList[i];
          if (firstImageObj != null && imgObj == firstImageObj)
          {
            continue;
          }

          if (imgObj != skipObj && imgObj != movingObj)
          {
            tobecheckedImages.Add(imgObj);
          }
        }

        bool next = true;
        // Flood fill: each pass moves one touching image into okRectangles and starts over.
        // Example: images A-B-C in a row, seeded from A, add B, then C. The loop ends with next
        // false when images are left that touch nothing in the group.
        while (next && tobecheckedImages.Count > 0)
        {
          next = false;
          for (int i = 0; i < tobecheckedImages.Count; i++)
          {
            ImageObj imgObj = (ImageObj)tobecheckedImages[i];
            if (imgObj != skipObj)
            {
              if (this.CheckImageObjContinuity(imgObj, okRectangles))
              {
                okRectangles.Add(imgObj.Bounds);
                tobecheckedImages.Remove(imgObj);
                next = true;
                break;
              }
            }
          }
        }

        if (next == false)
        {
          errorText = "Other images not OK";
          return false;
        }
      }

      bool invalid;
      // The polygon is built only to get the invalid flag; the outline itself is discarded.
      TablePolygon.GetPolygon(out invalid, movingObj != null ? movingObj.ImageRect : null, newRect, skipObj != null ? skipObj.ImageRect : null, this.GetImageRects());
      if (invalid)
      {
        errorText = "Get Polygon = invalid";
      }
      else
      {
        errorText = "OK";
      }
      return !invalid;
    }

    /// <summary>
    /// Check that the provided image is touching another in the okRectangles
    /// </summary>
    /// <param name="obj">The provided ImageObj</param>
    /// <param name="okRectangles">List of rectangles</param>
    /// <returns>True if any element has been touched</returns>
    private bool CheckImageObjContinuity(ImageObj obj, ArrayList okRectangles)
    {
      Rectangle rect = new Rectangle(obj.Bounds.X, obj.Bounds.Y, obj.Bounds.Width, obj.Bounds.Height);
      // Inflated by one pixel so that images sharing an edge count as touching.
      rect.Inflate(1, 1);
      for (int i = 0; i < okRectangles.Count; i++)
      {
        if (((Rectangle)okRectangles[i]).IntersectsWith(rect))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Checks the other image obj continuity.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <param name="newRect">The new rect.</param>
    /// <returns>True if it's OK</returns>
    private bool CheckOtherImageObjContinuity(ImageObj obj, Rectangle newRect)
    {
      // Inflated by one pixel so that edge contact counts. newRect is a copy, so the caller's
      // rectangle is unchanged.
      newRect.Inflate(1, 1);
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        if (this.imgObjList[i] != obj)
        {
          if (((ImageObj)this.imgObjList[i]).Bounds.IntersectsWith(newRect))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Starts the move table.
    /// </summary>
    public void StartMoveTable()
    {
      // Positions are stored by list index, so no image may be added or removed between
      // StartMoveTable and CancelMoveTable.
      this.startMovePositions = new System.Drawing.Point[this.imgObjList.Count];
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        Rectangle rect = ((ImageObj)this.imgObjList[i]).Bounds;
        this.startMovePositions[i].X = rect.X;
        this.startMovePositions[i].Y = rect.Y;
      }
      this.startTableNumberPosition = this.tableNumberPosition;
      this.startTextPositions = new Dictionary<TextTypes, System.Drawing.Point>(this.textPositions);
    }

    /// <summary>
    /// Cancels the move table.
    /// </summary>
    public void CancelMoveTable()
    {
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ((ImageObj)this.imgObjList[i]).SetImageRectXY(this.startMovePositions[i].X, this.startMovePositions[i].Y);
      }
      this.tableNumberPosition = this.startTableNumberPosition;
      foreach (KeyValuePair<TextTypes, System.Drawing.Point> entry in this.startTextPositions)
      {
        if (this.textPositions.ContainsKey(entry.Key) && this.textPositions[entry.Key] != entry.Value)
        {
          this.SetTextPosition(entry.Key, entry.Value);
        }
      }
      // The polygon is rebuilt because MoveTable shifted it independently of the images.
      this.UpdateTablePolygon();
    }

    /// <summary>
    /// Moves the table.
    /// </summary>
    /// <param name="deltaX">The delta X.</param>
    /// <param name="deltaY">The delta y.</param>
    /// <param name="CX">The CX.</param>
    /// <param name="CY">The CY.</param>
    public void MoveTable(int deltaX, int deltaY, int CX, int CY)
    {
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ImageObj imgObj = (ImageObj)this.imgObjList[i];
        // Images also take the owner's CX and CY offset, while texts and the polygon move by the
        // delta only.
        imgObj.SetImageRectXY(imgObj.Bounds.X + deltaX + CX, imgObj.Bounds.Y + deltaY + CY);
      }

      if (!this.automaticTableNumberPosition)
      {
        // Move manual table number position
        this.tableNumberPosition.X += deltaX;
        this.tableNumberPosition.Y += deltaY;
      }
      
      for (int i = 1; i <= TextTypesCount; i++)
      {
        TextTypes type = TableContainer.GetTextTypeFromInt(i);
        if (this.GetTextVisible(type))
        {
          System.Drawing.Point pos = this.GetTextPosition(type);
          // Automatic texts follow the table number, so only manual positions are shifted here.
          if (!this.GetTextAutomaticPosition(type))
          {
            pos.X += deltaX;
            pos.Y += deltaY;
            this.SetTextPosition(type, pos);
          }
        }
      }

      // The polygon is shifted instead of recalculated, which keeps a move cheap.
      this.MoveTablePolygon(deltaX, deltaY);
    }

    /// <summary>
    /// Moves the table polygon.
    /// </summary>
    /// <param name="deltaX">The delta X.</param>
    /// <param name="deltaY">The delta y.</param>
    public void MoveTablePolygon(int deltaX, int deltaY)
    {
      // An empty polygon has never been built, so it is calculated from the current images, which
      // are already at their new place.
      if (this._tablePolygon.Length == 0)
      {
        // Make sure a polygon is present
        this.UpdateTablePolygon();
        return;
      }
      for (int i = 0; i < this._tablePolygon.Length; i++)
      {
        System.Drawing.Point point = this._tablePolygon[i];
        point.X += deltaX;
        point.Y += deltaY;
        this._tablePolygon[i] = point;
      }
    }

    /// <summary>
    /// Duplicates this instance.
    /// </summary>
    /// <param name="imageList">The image list.</param>
    /// <param name="newTableNumber">New number of the table</param>
    /// <returns>The new TableContainer object</returns>
    public TableContainer Duplicate(System.Collections.ArrayList imageList, string newTableNumber)
    {
      // The copy has no database record; GetDataRecord creates one later.
      TableContainer target = new TableContainer(this.Owner, newTableNumber, this.TextTableStructure);
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ImageObj srcImage = (ImageObj)this.imgObjList[i];
        // Each image gets its own bitmap copy, so the two tables share no Image instance.
        Image img = new Bitmap(srcImage.Image, srcImage.Image.Size);
        ImageObj imgObj = new ImageObj(srcImage.Owner, img, srcImage.ImageRect.AbsoluteRect, false);
        imgObj.ImageID = srcImage.ImageID;
        // The images keep their source layout, so they touch as they did in the source table; the
        // polygon is built once all images are added.
        target.AddImageObj(imgObj, false);

        imageList.Add(imgObj);
      }
      target.UpdateTablePolygon();

      if (!this.automaticTableNumberPosition)
      {
        // Manual positions are copied at the same coordinates. The caller moves the new table if
        // it must not overlap the original.
        target.TableNumberPosition = this.TableNumberPosition;
      }
      for (int i = 1; i <= TextTypesCount; i++)
      {
        TextTypes type = TableContainer.GetTextTypeFromInt(i);
        if (this.GetTextVisible(type))
        {
          target.SetTextVisible(type, true);
          if (!this.GetTextAutomaticPosition(type))
          {
            target.SetTextPosition(type, this.GetTextPosition(type));
          }
        }
      }

      return target;
    }

    /// <summary>
    /// Gets the table polygon points.
    /// </summary>
    /// <value>The table polygon points.</value>
    public System.Drawing.Point[] TablePolygonPoints
    {
      get
      {
        // The polygon is built lazily on first use. With no images it stays empty and is rebuilt
        // on every access.
        if (this._tablePolygon.Length == 0)
        {
          this.UpdateTablePolygon();
        }
        return this._tablePolygon;
      }
    }

    /// <summary>
    /// Gets the point types.
    /// </summary>
    /// <value>The point types.</value>
    private byte[] PointTypes
    {
      get
      {
        if (this._pointTypes.Length == 0)
        {
          this.UpdateTablePolygon();
        }
        return this._pointTypes;
      }
    }

    /// <summary>
    /// Updates the table polygon.
    /// </summary>
    public void UpdateTablePolygon()
    {
      // Get a new polygon
      this._tablePolygon = TablePolygon.GetPolygon(this.GetImageRects());

      // Update polygon and pointTypes for region creation
      this._pointTypes = new byte[this._tablePolygon.Length];
      if (this._pointTypes.Length != 0)
      {
        this._pointTypes[0] = 0;
        for (int i = 1; i < this._pointTypes.Length; i++)
        {
          this._pointTypes[i] = 1;
        }
      }

      // Update the top left ImageObj
      this.UpdateTopLeftImageObj();
    }

    /// <summary>
    /// Gets the region.
    /// </summary>
    /// <returns>The Rectangle of the Region</returns>
    public Region GetRegion()
    {
      if (this.imgObjList.Count == 0)
      {
        // A table without images has no region, so callers must handle null.
        return null;
      }
      using (GraphicsPath path = new GraphicsPath(this.TablePolygonPoints, this.PointTypes))
      {
        return new Region(path);
      }
    }

    /// <summary>
    /// Gets the image rects of the images
    /// </summary>
    /// <returns>List with the imaged of the table</returns>
    private List<ImageRectangle> GetImageRects()
    {
      List<ImageRectangle> imgList = new List<ImageRectangle>();
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ImageRectangle imgRect = ((ImageObj)this.imgObjList[i]).ImageRect;
        // This sets the owner's CX and CY offset on the image's own ImageRect before the polygon
        // is computed.
        imgRect.SetCXCY(this.Owner.CX, this.Owner.CY);
        imgList.Add(imgRect);
      }

      return imgList;
    }

    /// <summary>
    /// Determines whether the table contains the point p.
    /// </summary>
    /// <param name="p">The p.</param>
    /// <returns>
    /// 	<c>true</c> if the table contains the point p; otherwise, <c>false</c>.
    /// </returns>
    public bool Contains(System.Drawing.Point p)
    {
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        if (((ImageObj)this.imgObjList[i]).Bounds.Contains(p))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Determines whether the table contains the points of the rectangle.
    /// </summary>
    /// <param name="rect">The rect.</param>
    /// <returns>
    /// 	<c>true</c> if the table contains the rectangle; otherwise, <c>false</c>.
    /// </returns>
    public bool Contains(Rectangle rect)
    {
      // Each corner may lie in a different image. Rectangle.Contains excludes the right and bottom
      // edges, so the Right and Bottom corners must fall inside an image's area, not on its last
      // pixel edge.
      bool topLeftCovered = false;
      bool topRightCovered = false;
      bool bottomLeftCovered = false;
      bool bottomRightCovered = false;

      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        ImageObj imgObj = (ImageObj)this.imgObjList[i];
        if (!topLeftCovered)
        {
          if (imgObj.Bounds.Contains(new System.Drawing.Point(rect.Left, rect.Top)))
          {
            topLeftCovered = true;
          }
        }

        if (!topRightCovered)
        {
          if (imgObj.Bounds.Contains(new System.Drawing.Point(rect.Right, rect.Top)))
          {
            topRightCovered = true;
          }
        }

        if (!bottomLeftCovered)
        {
          if (imgObj.Bounds.Contains(new System.Drawing.Point(rect.Left, rect.Bottom)))
          {
            bottomLeftCovered = true;
          }
        }

        if (!bottomRightCovered)
        {
          if (imgObj.Bounds.Contains(new System.Drawing.Point(rect.Right, rect.Bottom)))
          {
            bottomRightCovered = true;
          }
        }

        if (topLeftCovered & topRightCovered & bottomLeftCovered & bottomRightCovered)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Gets the data record.
    /// </summary>
    /// <param name="hallID">The hall ID.</param>
    /// <returns>DBDataRecord of this Table Container</returns>
    public DbDataRecord GetDataRecord(int hallID)
    {
      if (this.currentRecord == null)
      {
        // Create a new record with the ID specified and fill with default data
        this.currentRecord = HallDesignForm.RestaurantTablePropertiesForm.CreateRestaurantTableRecord(hallID, this.tmpTableNumber, Trl.T("Table {0}", this.TableNumber));

        for (int i = 1; i <= TextTypesCount; i++)
        {
          TextTypes type = TableContainer.GetTextTypeFromInt(i);
          if (this.GetTextVisible(type))
          {
            System.Drawing.Point pos = System.Drawing.Point.Empty;
            if (this.textPositions.ContainsKey(type))
            {
              pos = this.textPositions[type];
            }

            // Rewriting each visible text's position copies it into the new record's TABLE_TEXTS,
            // because earlier positions existed only in the dictionary. Point.Empty keeps the text
            // automatic.
            this.SetTextPosition(type, pos);
          }
        }
      }
      else
      {
        // Updating other tables there is already a Current Record we need to update with new ID
        this.currentRecord["HALL_ID"] = hallID;
      }

      if (!this.AutomaticTableNumberPosition)
      {
        // The self-assignment runs the setter, which writes the manual table number position into
        // TABLE_TEXTS of the current record.
        this.TableNumberPosition = this.TableNumberPosition;
      }

      // Update or Store the DBDataFields in the DBDataRecord
      DbDataTable imageTable = this.currentRecord.GetTable("TABLES_ELEMENTS");
      for (int i = 0; i < this.imgObjList.Count; i++)
      {
        // If there is no record store the new One
        ImageObj imgObj = this.imgObjList[i] as ImageObj;
        // An element record found under the image's ID must equal the image's current record; any
        // difference throws.
        DbDataRecord rec = imageTable.GetRecordByID(imgObj.GetDataRecord(this.TableID).ID);
        if (rec == null)
        {
          imageTable.AddRecord(imgObj.GetDataRecord(this.TableID));
        }
        else if (!rec.Equals(imgObj.GetDataRecord(this.TableID)))
        {
          throw new InvalidOperationException("Stored record and image record are different!");
        }
      }

      return this.currentRecord;
    }

    /// <summary>
    /// Sets the data record.
    /// </summary>
    /// <param name="rec">The rec.</param>
    public void SetDataRecord(DbDataRecord rec)
    {
      this.currentRecord = rec;
    }

    #region Properties: TableID, TableNumber, GetTbaleGroup

    /// <summary>
    /// Gets the table ID.
    /// </summary>
    /// <value>The table ID.</value>
    public int TableID
    {
      get
      {
        if (this.currentRecord != null)
        {
          return this.currentRecord.ID;
        }

        // Zero means no database record yet. TABLE_TEXTS rows created in that state get TABLE_ID
        // 0.
        return 0;
      }
    }

    /// <summary>
    /// Gets or sets the table number.
    /// Either the current Record Code or the tmpTableNumber which has been passed on construction
    /// </summary>
    /// <value>The table number.</value>
    public string TableNumber
    {
      get
      {
        if (this.currentRecord != null)
        {
          return this.currentRecord["CODE"].ToString();
        }
        else
        {
          return this.tmpTableNumber;
        }
      }
      set
      {
        if (this.currentRecord != null)
        {
          this.currentRecord["CODE"] = value;
        }
        else
        {
          this.tmpTableNumber = value;
        }
      }
    }

    /// <summary>
    /// Returns the Table Group Record
    /// </summary>
    /// <returns>DBDataRecord with Table Group if there is any, otherwise null in a DbDataRecord</returns>
    public DbDataRecord GetTableGroup()
    {
      DbDataRecord tableGroupRecord;
      // A placeholder record with ID 0, CODE 0 and a translated "No group" stands for a missing
      // record or a null TABLE_GROUP_ID. It is never saved here.
      if (this.currentRecord == null || this.currentRecord["TABLE_GROUP_ID"] == DBNull.Value)
      {
        tableGroupRecord = new DbDataRecord("TABLE_GROUPS");
        tableGroupRecord.ID = 0;
        tableGroupRecord["CODE"] = 0;
        tableGroupRecord["DESCRIPTION"] = Trl.T("No group");
      }
      else
      {
        tableGroupRecord = Globals.SelectRecord("TABLE_GROUPS", Convert.ToInt32(this.currentRecord["TABLE_GROUP_ID"]));
      }
      return tableGroupRecord;
    }

    #endregion

    #region Custom table text
    /// <summary>
    /// Holds the custom description of the custom table texts
    /// </summary>
    internal static Dictionary<TableContainer.TextTypes, TableContainer.CustomTableTextDetails> CustomTableTextDescriptions = new Dictionary<TableContainer.TextTypes, TableContainer.CustomTableTextDetails>();

    /// <summary>
    /// Holds a custom table text details
    /// </summary>
    internal class CustomTableTextDetails
    {
      /// <summary>
      /// Type of this custom table text
      /// </summary>
      public string Description;

      /// <summary>
      /// An exmple for the view of this custom table text
      /// </summary>
      public string SampleText;
    }

    /// <summary>
    /// Resets all information of the custom table texts.
    /// </summary>
    public static void ResetCustomTableTextDescriptions()
    {
      CustomTableTextDescriptions.Clear();
    }

    /// <summary>
    /// Sets a custom description to the custom table text.
    /// </summary>
    /// <param name="customTextID">The custom text ID.</param>
    /// <param name="description">The description.</param>
    /// <param name="sampleText">The sample text.</param>
    /// <exception cref="ArgumentException">The specified custom table text ID (" + (int)customTextID + ") is not within the valid range (" + (int)TextTypes.Custom1 + "-" + (int)TextTypes.Custom5 + ")</exception>
    public static void SetCustomTableTextDescription(TextTypes customTextID, string description, string sampleText)
    {
      // Only Custom1 to Custom5 (values 12 to 16) can carry custom texts.
      if ((int)customTextID < (int)TextTypes.Custom1 || (int)customTextID > (int)TextTypes.Custom5)
      {
        throw new ArgumentException("The specified custom table text ID (" + (int)customTextID + ") is not within the valid range (" + (int)TextTypes.Custom1 + "-" + (int)TextTypes.Custom5 + ")");
      }

      CustomTableTextDetails customTextDetails;
      if (CustomTableTextDescriptions.ContainsKey(customTextID))
      {
        // Overwrite the existing custom array
        customTextDetails = CustomTableTextDescriptions[customTextID];
        customTextDetails.Description = description;
        customTextDetails.SampleText = sampleText;
        CustomTableTextDescriptions[customTextID] = customTextDetails;
      }
      else
      {
        // Append the new custom to the existing ones
        customTextDetails = new CustomTableTextDetails();
        customTextDetails.Description = description;
        customTextDetails.SampleText = sampleText;
        CustomTableTextDescriptions.Add(customTextID, customTextDetails);
      }
    }
    #endregion

    #region Texts

    /// <summary>
    /// Enum for the different texts in the table.
    /// </summary>
    public enum TextTypes { TableNumber = 1, Description, OpenedBills, CurrentOperatorCode, CurrentOperatorCodeDescription, SubtotalRounded, Subtotal, CustomerName, CreationTableDate, CreationTableTime, NumGuests, Custom1, Custom2, Custom3, Custom4, Custom5, SubtotalRoundedAfterPromo, SubtotalAfterPromo };

    /// <summary>
    /// Gets the text types count.
    /// </summary>
    /// <value>The text types count.</value>
    public static int TextTypesCount
    {
      get
      {
        // Assumes the enum values run from 1 to this count without gaps, as the loops over 1 to
        // TextTypesCount do.
        return Enum.GetValues(typeof(TextTypes)).Length;
      }
    }

    /// <summary>
    /// Gets the type of the text type according to the provided integer
    /// </summary>
    /// <param name="i">Integer</param>
    /// <returns>The text type according to the provided Integer</returns>
    public static TextTypes GetTextTypeFromInt(int i)
    {
      // Parses the number as a string; for a value with no member, Enum.Parse still returns it as
      // a cast number.
      return (TextTypes)Enum.Parse(typeof(TextTypes), i.ToString());
    }

    /// <summary>
    /// Get the Text type String according to the provided TextType and TableCantainer
    /// </summary>
    /// <param name="textType"></param>
    /// <param name="table"></param>
    /// <returns></returns>
    public static string GetTextTypeText(TextTypes textType, TableContainer table)
    {
      string text = "---";
      // TableNumber has no case, so it gets the "---" default; the number is drawn from
      // TableNumber instead.
      switch (textType)       
      {
        case TextTypes.Description:
            text = table.Description;
            break;
        case TextTypes.OpenedBills:
            text = Trl.T("bills");
            break;
        case TextTypes.CurrentOperatorCode:
            text = Trl.T("op.code");
            break;
        case TextTypes.CurrentOperatorCodeDescription:
            text = Trl.T("op.code - descr.");
            break;
        case TextTypes.SubtotalRounded:
            text = Trl.T("subtot.(r)");
            break;
        case TextTypes.Subtotal:
            text = Trl.T("subtotal");
            break;
        case TextTypes.SubtotalRoundedAfterPromo:
            text = Trl.T("subtot.(r) after promo");
            break;
        case TextTypes.SubtotalAfterPromo:
            text = Trl.T("subtotal after promo");
            break;
        case TextTypes.CustomerName:
            text = Trl.T("customer");
            break;
        case TextTypes.CreationTableDate:
            text = Trl.T("15.11.2007"); // English format as example, because the result is the same for all languages!
            break;
        case TextTypes.CreationTableTime:
            text = Trl.T("12:20:45");
            break;
        case TextTypes.NumGuests:
            text = Trl.T("guests");
            break;
        case TextTypes.Custom1:
        case TextTypes.Custom2:
        case TextTypes.Custom3:
        case TextTypes.Custom4:
        case TextTypes.Custom5:
            if (CustomTableTextDescriptions.ContainsKey(textType))
            {
                text = CustomTableTextDescriptions[textType].SampleText;
            }
            else
            {
                text = Trl.T("Custom text sample not found");
            }
            break;
      }
      return text;
    }

    /// <summary>
    /// Gets the description of the table.
    /// </summary>
    /// <value>The description.</value>
    private string Description
    {
      get
      {
        if (this.currentRecord != null)
        {
          return this.currentRecord["DESCRIPTION"].ToString();
        }
        return Trl.T("Table {0}", this.TableNumber);
      }
    }

    /// <summary>
    /// Gets the record search key.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <returns>Search key</returns>
    private string GetRecordSearchKey(TextTypes textType)
    {
      // Key format "<numeric text type>|", for example "2|" for Description, used with the
      // TABLE_TEXTS structure to find a table's text record.
      return Convert.ToInt32(textType).ToString() + "|";
    }

    /// <summary>
    /// Gets the text table structure.
    /// </summary>
    /// <value>The text table structure.</value>
    private TableStructure TextTableStructure
    {
      get
      {
        if (this._textTableStructure == null)
        {
          // Loaded lazily when none was passed to the constructor, and TABLE_ID is set as the
          // foreign key to the table record.
          this._textTableStructure = Globals.Server.GetTableStructure(Globals.DbAlias, "TABLE_TEXTS");
          this._textTableStructure.ForeignKeyField = "TABLE_ID";
        }
        return this._textTableStructure;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the table number is automatically placed.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if the table number is automatically position; otherwise, <c>false</c>.
    /// </value>
    public bool AutomaticTableNumberPosition
    {
      get
      {
        return this.automaticTableNumberPosition;
      }
    }

    /// <summary>
    /// Gets or sets the table number position.
    /// </summary>
    /// <value>The table number position.</value>
    public System.Drawing.Point TableNumberPosition
    {
      get
      {
        if (this.automaticTableNumberPosition)
        {
          // Automatic placement puts the number at the top-left image's corner, which relies on
          // UpdateTablePolygon having set TopLeftImageObj.
          return new System.Drawing.Point(this.TopLeftImageObj.Bounds.X, this.TopLeftImageObj.Bounds.Y);
        }
        return this.tableNumberPosition;
      }
      set
      {
        // Any assignment, even of the current value, turns automatic placement off for good; only
        // RemoveImageObj turns it back on.
        this.automaticTableNumberPosition = false;
        this.tableNumberPosition = value;
        if (this.currentRecord != null)
        {
          DbDataRecord textRec = this.currentRecord.GetTable("TABLE_TEXTS").GetRecordByKey(this.TextTableStructure, this.GetRecordSearchKey(TextTypes.TableNumber));
          if (textRec == null)
          {
            textRec = new DbDataRecord("TABLE_TEXTS");
            // A new text row takes a temporary ID from the form, so it can be told apart before it
            // is saved.
            textRec["ID"] = this.Owner.GetTemporaryRecordID();
            textRec["TABLE_ID"] = this.TableID;
            textRec["TEXT_TYPE"] = Convert.ToInt32(TextTypes.TableNumber);
            this.currentRecord.GetTable("TABLE_TEXTS").AddRecord(textRec);
          }

          textRec["POSITION_X"] = value.X;
          textRec["POSITION_Y"] = value.Y;
        }
      }
    }

    /// <summary>
    /// Gets the automatic position for the texts.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <returns>Calculated position for each text</returns>
    private System.Drawing.Point GetAutomaticPosition(TextTypes textType)
    {
      // Texts stack below the table number, one pixel apart, in enum order. Example: number at
      // (10,20) with height 12 puts Description at Y 33. With a Description height of 14,
      // OpenedBills lands at Y 48.
      System.Drawing.Point pos = new System.Drawing.Point(this.TableNumberPosition.X, this.TableNumberPosition.Y);

      pos.Y += this.TableNumberRectangle.Height + 1;
      for (int i = 3; i <= (int)textType; i++)
      {
        // The heights come from the last drawing pass, so positions are only right after the texts
        // have been measured.
        pos.Y += this.textRectangles[i - 1].Height + 1;
      }

      return pos;

    }

    /// <summary>
    /// Gets the text rectangle.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <returns>Rectangle for the provided text</returns>
    public Rectangle GetTextRectangle(TextTypes textType)
    {
      // The TextTypes value is the array index, which is in range for every member.
      return this.textRectangles[(int)textType];
    }

    /// <summary>
    /// Sets the text rectangle.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <param name="rect">The rectangle.</param>
    public void SetTextRectangle(TextTypes textType, Rectangle rect)
    {
      this.textRectangles[(int)textType] = rect;
    }

    /// <summary>
    /// Gets a value indicating whether the text is visible
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <returns>True if the text is visible</returns>
    public bool GetTextVisible(TextTypes textType)
    {
      return this.textVisibilities.ContainsKey(textType) && this.textVisibilities[textType];
    }

    /// <summary>
    /// Sets the text visible
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <param name="visible">the text provided will be set to visible when true, otherwise false</param>
    public void SetTextVisible(TextTypes textType, bool visible)
    {
      if (this.textVisibilities.ContainsKey(textType))
      {
        this.textVisibilities[textType] = visible;
      }
      else
      {
        this.textVisibilities.Add(textType, visible);
      }

      // Hiding a text deletes its stored row but keeps the position in memory, so showing it again
      // restores the old place.
      if (!visible && this.currentRecord != null)
      {
        // Delete visibility information in DB
        DbDataRecord rec = this.currentRecord.GetTable("TABLE_TEXTS").GetRecordByKey(this.TextTableStructure, this.GetRecordSearchKey(textType));
        if (rec != null)
        {
          this.currentRecord.GetTable("TABLE_TEXTS").DeleteRecord(rec.ID);
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the text is automatically positioned.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <returns>True if its automatically positioned</returns>
    public bool GetTextAutomaticPosition(TextTypes textType)
    {
      // Point.Empty means automatic, so a text cannot be pinned manually at the origin.
      return !this.textPositions.ContainsKey(textType) || this.textPositions[textType] == System.Drawing.Point.Empty;
    }

    /// <summary>
    /// Gets the text position.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <returns>Position of the provided text type</returns>
    public System.Drawing.Point GetTextPosition(TextTypes textType)
    {
      if (this.GetTextAutomaticPosition(textType))
      {
        return this.GetAutomaticPosition(textType);
      }

      if (this.textPositions.ContainsKey(textType))
      {
        return this.textPositions[textType];
      }
      return System.Drawing.Point.Empty;
    }

    /// <summary>
    /// Sets the text position.
    /// </summary>
    /// <param name="textType">Type of the text.</param>
    /// <param name="position">The position.</param>
    public void SetTextPosition(TextTypes textType, System.Drawing.Point position)
    {
      if (this.textPositions.ContainsKey(textType))
      {
        this.textPositions[textType] = position;
      }
      else
      {
        this.textPositions.Add(textType, position);
      }

      // Setting a position always makes the text visible, including when Point.Empty resets it to
      // automatic.
      this.SetTextVisible(textType, true);

      // The position is written to TABLE_TEXTS, and a row is created the first time.
      if (this.currentRecord != null)
      {
        DbDataRecord textRec = this.currentRecord.GetTable("TABLE_TEXTS").GetRecordByKey(this.TextTableStructure, this.GetRecordSearchKey(textType));
        if (textRec == null)
        {
          textRec = new DbDataRecord("TABLE_TEXTS");
          textRec["ID"] = this.Owner.GetTemporaryRecordID();
          textRec["TABLE_ID"] = this.TableID;
          textRec["TEXT_TYPE"] = Convert.ToInt32(textType);
          this.currentRecord.GetTable("TABLE_TEXTS").AddRecord(textRec);
        }

        textRec["POSITION_X"] = position.X;
        textRec["POSITION_Y"] = position.Y;
      }
    }
    #endregion

    #region TableGroup Position
    /// <summary>
    /// Gets the table group position.
    /// </summary>
    /// <returns>Position of the tablegroup</returns>
    public System.Drawing.Point GetTableGroupPosition()
    {
      return new System.Drawing.Point(this.TopLeftImageObj.Bounds.X, this.TopLeftImageObj.Bounds.Y);
    }

    /// <summary>
    /// Gets the table group description position.
    /// </summary>
    /// <param name="tableGroupNumberPosition">The table group number position.</param>
    /// <returns>Position of the tablegroup description number</returns>
    public System.Drawing.Point GetTableGroupDescriptionPosition(System.Drawing.Point tableGroupNumberPosition)
    {
      // An empty position means the group text follows the top-left image's corner.
      if (tableGroupNumberPosition == System.Drawing.Point.Empty)
      {
        tableGroupNumberPosition = this.GetTableGroupPosition();
      }
      System.Drawing.Point pos = new System.Drawing.Point(tableGroupNumberPosition.X, tableGroupNumberPosition.Y);
      // The description sits one pixel below a line as high as the table number rectangle.
      pos.Y += this.TableNumberRectangle.Height + 1;
      return pos;
    }
    #endregion
  }
}
