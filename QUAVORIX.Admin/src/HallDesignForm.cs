/*
 * Provides the floor-plan editor for restaurant halls. Icons from table_icons are loaded into five
 * palette tabs, and the user drags them onto pnlHallDesign to build tables, decorative elements,
 * walls and floors. A table is a TableContainer that groups ImageObj instances; every image,
 * whether it belongs to a table or not, also sits in the shared images list. Positions snap to a
 * 10-pixel grid, and CX/CY hold the scroll offset between panel coordinates and stored hall
 * coordinates. During a drag, Paint caches a screen capture of the panel as its BackgroundImage
 * and draws only overlays on it; setting that property back to null forces a full redraw. Load
 * must fill the palettes and text structure before a hall is selected, because ReadData builds
 * images from palette bitmaps, and saving runs through dbController_SaveExtraRecordData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	public class HallDesignForm : FormBase
	{
		/// <summary>
		/// Each time the window handle is created, this ORs one extended window style flag into the
		/// parameters the base class supplies.
		/// </summary>
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x02000000;
				return cp;
			}
		}
		#region fields
		/// <summary>
		/// Every ImageObj in the current hall: table parts, decorative elements and walls alike.
		/// Hit testing and drawing walk this list in order, so the first match wins in
		/// GetCurrentImageObj and later entries are painted on top.
		/// </summary>
		ArrayList images = new ArrayList();
		/// <summary>
		/// TableContainer objects of the current hall. The image objects each table owns are also
		/// present in images, so removing a table means removing its images from both lists.
		/// </summary>
		ArrayList tables = new ArrayList();
		/// <summary>
		/// Zero means no tiled floor pattern. Any other value is the ID of a table_icons record
		/// whose palette picture is tiled across the container background.
		/// </summary>
		int _floorIconID = 0;
		/// <summary>
		/// Floor picture at natural size. This form disposes it whenever it is replaced or cleared.
		/// </summary>
		Bitmap _floorBitmap = null;

		/// <summary>
		/// Rows loaded by RefreshHallsCombo. Combo items carry only the hall ID, which is looked up
		/// here when drawing items and when the selection changes.
		/// </summary>
		DbDataTable hallsTable;
		/// <summary>
		/// Structure of TABLE_TEXTS with TABLE_ID set as its foreign key in Load; it is handed to
		/// every TableContainer this form creates.
		/// </summary>
		TableStructure textTableStructure;
		/// <summary>
		/// Record of the hall being edited. Floor icon, floor bitmap, zoom and font size are
		/// written straight into it and stored by UpdateRecord on save.
		/// </summary>
		public DbDataRecord CurrentHall;

		/// <summary>
		/// Image shown as a ghost under the cursor while a palette icon or an existing image is
		/// dragged over the panel. While it is non-null, Paint draws the preview and MouseDown is
		/// ignored; DragDrop and MouseMove clear it.
		/// </summary>
		private ExtImage tmpImage;
		Point tableMovingLastPosition = new Point(0, 0);
		/// <summary>
		/// Set once a drag in Table mode has left the drag box, and cleared in EndMovingTable.
		/// While it is set, Paint draws only the selected table's outline over the cached snapshot.
		/// </summary>
		bool tableMoving = false;
		/// <summary>
		/// Set by the duplicate menu so that plain mouse moves drag the new copy; the next left
		/// click commits or discards the copy.
		/// </summary>
		bool tableDuplicating = false;
		/// <summary>
		/// Result of the last CheckTmpImageValid call, shared between Paint (which dims and crosses
		/// the ghost) and DragDrop (which refuses the drop).
		/// </summary>
		bool isInvalid = false;
		MovingTableImageObject movingTableImage = null;

		/// <summary>
		/// Sub-step movement left over between MouseMove calls. Without it, slow drags that move
		/// fewer than 10 pixels per event would never move the table.
		/// </summary>
		int discardedDeltaX;
		int discardedDeltaY;
		TableContainer selectedTable = null;
		/// <summary>
		/// True when the table's current trial position overlaps something or leaves the allowed
		/// area; MouseUp then cancels the move.
		/// </summary>
		bool tableMovingInvalid = false;
		/// <summary>
		/// Start corner of a wall rectangle, or the point where a text drag began. An X of 0 counts
		/// as unset, which is why the code elsewhere clamps or refuses coordinates of 0.
		/// </summary>
		Point selectionStartPoint = new Point(0, 0);
		/// <summary>
		/// Text being dragged. Paint shifts its rectangle with the mouse, and DragDrop stores the
		/// final position.
		/// </summary>
		TextMoveStructure movingText;
		/// <summary>
		/// Counter for IDs of records not yet in the database. Negative IDs make
		/// SaveDecorativeElement insert instead of update, and HallModified treat the element as
		/// new.
		/// </summary>
		int temporaryRecordID = -1;
		/// <summary>
		/// Non-null while a wall pattern palette box is highlighted. Mouse down and up on the panel
		/// then draw a wall rectangle instead of selecting or moving.
		/// </summary>
		ExtImage drawingWallPattern = null;

		/// <summary>
		/// Rectangle of the system drag size centred on the mouse-down point; moving outside it
		/// starts a drag. Rectangle.Empty means no drag is pending.
		/// </summary>
		Rectangle imageDragBoxFromMouseDown;
		Rectangle textDragBoxFromMouseDown;
		Point lastmousePos = new Point();

		/// <summary>
		/// Offsets at the last UpdateTables call, kept so table polygons can be shifted by the
		/// difference instead of rebuilt.
		/// </summary>
		int prevCX = 0;
		int prevCY = 0;
		/// <summary>
		/// Horizontal and vertical scroll offsets in pixels, always multiples of 10. Stored
		/// positions equal panel position plus offset, as DragDrop computes them.
		/// </summary>
		public int CX = 0;
		public int CY = 0;

		/// <summary>
		/// Records removed during this session. They are deleted from the database only on save,
		/// and while either list is non-empty HallModified reports a change. ReadData recreates
		/// both lists.
		/// </summary>
		ArrayList DeletedDecorativeElements;
		ArrayList DeletedTables;
		/// <summary>
		/// Whole-table caches, filled lazily by ReadData and filtered per hall in memory;
		/// ReadData(true) drops them so the next read goes back to the database.
		/// </summary>
		DbDataTable _restaurantTables;
		DbDataTable _textData;
		DbDataTable _elementsData;
		#endregion

		#region Form methods
		/// <summary>
		/// The popup items are added in a fixed order because mnuPopup_Popup enables them by index
		/// 0 to 7; reordering them here requires changing those indexes too.
		/// </summary>
		public HallDesignForm() {
			InitializeComponent();
			//create menus
			System.Windows.Forms.MenuItem item;
			item = new System.Windows.Forms.MenuItem(Trl.T("delete table"), new System.EventHandler(DeleteTableMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("delete image"), new System.EventHandler(DeleteImageMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("change image"), new System.EventHandler(ChangeImageMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("duplicate table"), new System.EventHandler(DuplicateTableMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("set table properties"), new System.EventHandler(SetTablePropertiesMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("clear hall"), new System.EventHandler(ClearHallMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("clear floor"), new System.EventHandler(ClearFloorMenuClick));
			mnuPopup.MenuItems.Add(item);
			item = new System.Windows.Forms.MenuItem(Trl.T("Select floor image"), new System.EventHandler(SelectFloorImageMenuClick));
			mnuPopup.MenuItems.Add(item);

			// User painting with double buffering keeps the frequent Invalidate calls during drags
			// from flickering.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Adds one checkbox per custom table text below chkNumGuests, then loads halls and icons.
		/// Icons and the text structure must exist before SelectedIndex is set, because that raises
		/// SelectHall, which calls ReadData, which needs palette images from GetImageFromID and
		/// textTableStructure for new tables.
		/// </summary>
		private void HallDesignForm_Load(object sender, EventArgs e) {
			if(TableContainer.CustomTableTextDescriptions != null && TableContainer.CustomTableTextDescriptions.Count > 0) {
				// Custom checkboxes stack 13 pixels apart: with chkNumGuests at top 380 and height
				// 21, the first starts at 414 and the next at 414 + 21 + 13 = 448.
				int y = chkNumGuests.Bottom + 13;
				foreach(TableContainer.TextTypes type in TableContainer.CustomTableTextDescriptions.Keys) {
					DevExpress.XtraEditors.CheckEdit chk = new DevExpress.XtraEditors.CheckEdit();
					chk.Location = new Point(chkNumGuests.Left, y);
					chk.Name = "chkCustom_" + type.ToString();
					chk.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
					chk.Properties.Caption = TableContainer.CustomTableTextDescriptions[type].Description;
					chk.Size = new Size(192, 21);
					// The Tag holds the text type as an int. Convert.ToInt32 in the drag and
					// auto-text code reads it the same way as the string Tags of the built-in
					// checkboxes.
					chk.Tag = (int)type;
					chk.MouseDown += new System.Windows.Forms.MouseEventHandler(checkbox_MouseDown);
					chk.MouseMove += new System.Windows.Forms.MouseEventHandler(checkbox_MouseMove);
					chk.MouseUp += new System.Windows.Forms.MouseEventHandler(checkbox_MouseUp);
					tabTexts.Controls.Add(chk);
					y += chk.Height + 13;
				}
			}

			// A negative index means the query returned no hall. The form is then marked to close,
			// and icons and the text structure are never loaded.
			int idx = RefreshHallsCombo();
			if(idx < 0) {
				FormToClose = true;
				QUAVORIXMessageBox.Show(Trl.T("No halls defined. Operation aborted"), Trl.T("Error"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			RefreshIcons();
			textTableStructure = Globals.Server.GetTableStructure(Globals.DbAlias, "TABLE_TEXTS");
			textTableStructure.ForeignKeyField = "TABLE_ID";
			cbCurrentHall.SelectedIndex = idx;

			QUAVORIXMessageBox.Show(Trl.T("WARNING!!!.\nPerform the change of Halls and check that the Tills load the new " +
				"configuration, outside service hours.\nIf the Tills load changes at the tables during the service, they may lose the suspended transactions on them."),
				Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Refills the combo from restaurant_halls, with each item showing "code description" (or
		/// just code when the description is empty) and carrying the hall ID as its value. Returns
		/// the index of the first item added, or -1 when there are no rows.
		/// </summary>
		private int RefreshHallsCombo() {
			int selectedIndex = -1;
			hallsTable = Globals.SelectTable(new QUAVORIX.DbHelper.SqlParser(
				"SELECT id, code, description, visibility_criteria_id,tab_num_font_size," +
				"floor_icon_id,floor_bitmap_id,floor_bitmap_zoom, !!ReadOnlyVisibility FROM restaurant_halls " +
				"!!VisibilityChildFilter " +
				"ORDER BY code").ToString());
			cbCurrentHall.Properties.Items.Clear();
			foreach(DbDataRecord hallRecord in hallsTable) {
				string description = hallRecord["code"].ToString();
				if(hallRecord["description"].ToString() != "")
					description += " " + hallRecord["description"].ToString();
				int idx = cbCurrentHall.Properties.Items.Add(
					new DevExpress.XtraEditors.Controls.ImageComboBoxItem(description, hallRecord.ID, -1));
				if(selectedIndex < 0)
					selectedIndex = idx;
			}
			return selectedIndex;
		}

		/// <summary>
		/// Owner-draws halls whose readonly field is true: red background, or grey when selected.
		/// Other halls keep default drawing because Handled stays false. An exception raised before
		/// Handled is set also leaves the item to default drawing.
		/// </summary>
		private void cbCurrentHall_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e) {
			if(e.Item is DevExpress.XtraEditors.Controls.ImageComboBoxItem && hallsTable != null) {
				try {
					int hallID = (int)(e.Item as DevExpress.XtraEditors.Controls.ImageComboBoxItem).Value;
					DbDataRecord hallRecord = hallsTable.GetRecordByID(hallID);
					if(hallRecord != null && SafeConvert.ToBoolean(hallRecord["readonly"])) {
						Brush brush;
						if((e.State & DrawItemState.Selected) != 0) {
							brush = new System.Drawing.SolidBrush(Color.FromArgb(180, 180, 180));
						}
						else {
							brush = new System.Drawing.SolidBrush(Color.Red);
						}
						e.Graphics.FillRectangle(brush, e.Bounds);
						e.Graphics.DrawString(e.Item.ToString(), e.Appearance.Font,
							new System.Drawing.SolidBrush(e.Appearance.ForeColor), e.Bounds);
						e.Handled = true;
					}
				} catch { }
			}
		}

		/// <summary>
		/// Builds the palette tabs from table_icons. icon_type 1 to 5 selects Simple Tables,
		/// Complex Tables, Decorative, Wall patterns and Floor patterns, and must stay within that
		/// range because the location array has five slots.
		/// </summary>
		private void RefreshIcons() {
			DbDataTable icons = Globals.SelectTable("SELECT * FROM table_icons ORDER BY icon_type, code");
			// Next free slot per tab. Boxes fill two columns 65 pixels apart: (0,0), (65,0), then
			// (0,65), (65,65), and so on.
			Point[] location = new Point[5] { new Point(0, 0), new Point(0, 0), new Point(0, 0), new Point(0, 0), new Point(0, 0) };
			foreach(DbDataRecord iconRecord in icons) {
				int tabIdx = Convert.ToInt32(iconRecord["icon_type"]) - 1;
				TabPage tab = tabSimpleTables;
				switch(tabIdx + 1) {
					case 2:
						tab = tabComplexTables;
						break;
					case 3:
						tab = tabDecorative;
						break;
					case 4:
						tab = tabWallPatterns;
						break;
					case 5:
						tab = tabFloorPatterns;
						break;
				}
				TablePictureBox pbox = new TablePictureBox();
				pbox.Parent = tab;
				tab.Controls.Add(pbox);
				pbox.BorderStyle = BorderStyle.Fixed3D;
				pbox.SizeMode = PictureBoxSizeMode.Normal;
				pbox.Location = location[tabIdx];
				if(location[tabIdx].X == 0)
					location[tabIdx].X += 65;
				else {
					location[tabIdx].X = 0;
					location[tabIdx].Y += 65;
				}
				// The undecoded bitmap becomes BaseImage, which is what gets dropped into the
				// hall. Because b is the same object, MakeTransparent below also affects
				// BaseImage.
				Bitmap b = new Bitmap(new System.IO.MemoryStream((byte[])iconRecord["bitmap_file"]));
				pbox.Size = new Size(64, 64);
				pbox.BaseImage = b;
				if(Convert.ToBoolean(iconRecord["transparent"]))
					b.MakeTransparent();
				// Wall and floor patterns show the source tiled over the whole 64 by 64 box and
				// are flagged so that pictureBoxMouseDown treats them as modes, not draggable
				// items.
				if(tabIdx == 3 || tabIdx == 4) {
					pbox.Image = new Bitmap(pbox.Width, pbox.Height);
					TextureBrush br = new TextureBrush(b, WrapMode.Tile);
					Graphics.FromImage(pbox.Image).FillRectangle(br, 0, 0, pbox.Image.Width, pbox.Image.Height);
					if(tabIdx == 3)
						pbox.IsWallPattern = true;
					else pbox.IsFloorPattern = true;
				}
				else {
					// Table and decorative previews are scaled to fit 60 by 60 keeping the aspect
					// ratio: 120x80 becomes 60x40, and 50x100 becomes 30x60.
					Size s = new Size(60, 60);
					if(b.Width > b.Height)
						s = new Size(60, b.Height * 60 / b.Width);
					else s = new Size(b.Width * 60 / b.Height, 60);
					Image img = new Bitmap(b, s);
					pbox.Image = img;
				}
				pbox.Tag = iconRecord;
				pbox.MouseDown += new MouseEventHandler(pictureBoxMouseDown);
				pbox.MouseMove += new MouseEventHandler(pictureBoxMouseMove);
				pbox.MouseUp += new MouseEventHandler(pictureBoxMouseUp);
			}
			tcComponents.SelectedIndex = 0;
		}

		/// <summary>
		/// When SelectHall refuses (the user kept unsaved changes), the item of CurrentHall is
		/// reselected. This raises the event again, but SelectHall then returns true at once
		/// because the record is unchanged.
		/// </summary>
		private void cbCurrentHall_SelectedIndexChanged(object sender, EventArgs e) {
			DevExpress.XtraEditors.Controls.ImageComboBoxItem currHall = cbCurrentHall.SelectedItem;
			if(currHall != null && currHall.Value != null && hallsTable != null) {
				int hallID = (int)currHall.Value;
				DbDataRecord hallRecord = hallsTable.GetRecordByID(hallID);
				if(hallRecord != null) {
					if(!SelectHall(hallRecord)) {
						DevExpress.XtraEditors.Controls.ImageComboBoxItem prevHall = null;
						foreach(DevExpress.XtraEditors.Controls.ImageComboBoxItem item in cbCurrentHall.Properties.Items) {
							if((int)item.Value == CurrentHall.ID) {
								prevHall = item;
								break;
							}
						}
						if(prevHall != null)
							cbCurrentHall.SelectedItem = prevHall;
					}
				}
			}
		}

		/// <summary>
		/// Switches editing to another hall and returns false only when the user declines to
		/// discard modifications. It loads font size and floor settings from the record, drops both
		/// cached backgrounds so the next paint rebuilds them, enables toolbar updating according
		/// to readonly, clears wall drawing, retitles the form and calls ReadData.
		/// </summary>
		private bool SelectHall(DbDataRecord hallRecord) {
			if(CurrentHall == hallRecord) return true;
			if(HallModified) {
				if(QUAVORIXMessageBox.Show(Trl.T("Hall design has been modified, do you want to close without saving?"), Trl.T("Question"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return false;
			}
			if(hallRecord["tab_num_font_size"] != DBNull.Value) // a hall never designed keeps the size shown
				ddlFontSize.EditValue = Convert.ToInt32(hallRecord["tab_num_font_size"]);
			if(hallRecord["FLOOR_ICON_ID"] != DBNull.Value) {
				_floorIconID = Convert.ToInt32(hallRecord["FLOOR_ICON_ID"]);
			}
			else {
				_floorIconID = 0;
			}
			if(hallRecord["floor_bitmap_id"] != DBNull.Value) {
				// The floor bitmap's zoom panel is shown only when the hall has a bitmap floor.
				_floorBitmap = GetFloorBitmap(Convert.ToInt32(hallRecord["floor_bitmap_id"]));
				pnlFloorBitmapZoom.Visible = true;
				tbFloorBitmapZoom.Value = Convert.ToInt32(hallRecord["floor_bitmap_zoom"]);
			}
			else {
				if(_floorBitmap != null)
					_floorBitmap.Dispose();
				_floorBitmap = null;
				pnlFloorBitmapZoom.Visible = false;
			}
			// Disposing the container background makes pnlHallDesign_Paint rebuild the floor for
			// the new hall.
			if(pnlHallDesignContainer.BackgroundImage != null)
				pnlHallDesignContainer.BackgroundImage.Dispose();
			pnlHallDesignContainer.BackgroundImage = null;
			Invalidate();
			// EnableToolbarUpdate follows the hall's readonly flag, and the MDI parent is notified
			// in both cases.
			if(hallRecord["readonly"].ToString() == "1") {
				EnableToolbarUpdate = false;
				(MdiParent as MainForm).ChildSelectionChanged(this);
			}
			else {
				EnableToolbarUpdate = true;
				(MdiParent as MainForm).ChildSelectionChanged(this);
			}
			drawingWallPattern = null;
			foreach(TablePictureBox pb in tabWallPatterns.Controls)
				if(pb.Highlighted) {
					pb.Highlighted = false;
					pb.Invalidate();
				}
			pnlHallDesign.BackgroundImage = null;
			pnlHallDesign.Invalidate();
			CurrentHall = hallRecord;
			// The text before the first dash is kept as the base title. On the first call there is
			// no dash, so the whole title is used and a space appended: "Hall design" becomes
			// "Hall design - Hall: <code> <description>", and later calls keep "Hall design " and
			// replace the rest.
			string title = this.Text;
			int pos = title.IndexOf("-");
			if(pos < 0) {
				title = Trl.T(title);
				title += " ";
			}
			else
				title = title.Substring(0, pos);
			if(CurrentHall != null)
				title += "- " + Trl.T("Hall: {0} {1}", CurrentHall["code"], CurrentHall["description"]);
			this.Text = title;
			ReadData();
			return true;
		}

		/// <summary>
		/// Loads a floor picture from bitmaps by ID. Returns null when the row is missing or
		/// bitmap_file is null. The caller owns the returned bitmap.
		/// </summary>
		private Bitmap GetFloorBitmap(int bitmapID) {
			DbDataRecord rec = Globals.SelectRecord(string.Format("SELECT bitmap_file, transparent FROM bitmaps WHERE ID = {0}", bitmapID));
			if(rec != null && rec["bitmap_file"] != DBNull.Value) {
				Bitmap b = new Bitmap(new MemoryStream((byte[])rec["BITMAP_FILE"]));
				if(Convert.ToBoolean(rec["TRANSPARENT"])) b.MakeTransparent();
				return b;
			}
			return null;
		}
		#endregion

		#region utility methods

		/// <summary>
		/// A table position is valid only if none of its rectangles overlaps a drawn image, has a
		/// negative left or top, or sits exactly at (0,0). Images flagged SkipDraw are ignored,
		/// which is how the moving table's own hidden images avoid blocking it.
		/// </summary>
		private bool CheckTableMovementIsValid(TableContainer table) {
			foreach(Rectangle rect in table.GetRectangles()) {
				if(!CheckOtherRectangles(rect))
					return false;
				if(rect.Left < 0 || rect.Top < 0)
					return false;
				if(rect.Left == 0 && rect.Top == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Inside MainForm the screen cursor is converted to pnlHallDesign client coordinates;
		/// otherwise the raw screen position is returned unchanged.
		/// </summary>
		private Point GetCursorPosition() {
			Point p = Cursor.Position;
			if(!(MdiParent is MainForm))
				return p;
			p = pnlHallDesign.PointToClient(p);
			return p;
		}

		//first check if it intersects with other images
		private bool CheckOtherRectangles(Rectangle rect) {
			// The loop stops at the first intersection. Hidden (SkipDraw) images never count.
			bool valid = true;
			for(int i = 0; valid && i < images.Count; i++) {
				ImageObj obj = (ImageObj)(images[i]);
				if(obj.SkipDraw) continue;
				valid = !rect.IntersectsWith(obj.Bounds);
			}
			return valid;
		}

		/// <summary>
		/// Removes every image flagged SkipDraw. It walks backwards so a removal does not shift
		/// entries not yet visited. A rejected duplicate relies on this to drop its hidden images.
		/// </summary>
		private void CleanSkipDraw() {
			for(int a = images.Count - 1; a >= 0; a--) {
				if(((ImageObj)(images[a])).SkipDraw)
					images.Remove(images[a]);
			}
		}

		private ImageObj GetCurrentImageObj(Control container) {
			return GetCurrentImageObj(container, GetCursorPosition());
		}

		/// <summary>
		/// Returns the first image in list order whose bounds contain pos, hidden ones included, or
		/// null when none does.
		/// </summary>
		private ImageObj GetCurrentImageObj(Control container, Point pos) {
			ImageObj currentObj = null;
			if(images.Count == 0) return currentObj;
			for(int i = 0; currentObj == null && i < images.Count; i++) {
				ImageObj obj = (ImageObj)(images[i]);
				if(obj.Bounds.Contains(pos))
					currentObj = obj;
			}
			return currentObj;
		}

		/// <summary>
		/// Yields null when no image is at pos or the image found belongs to no table, for example
		/// a decorative element or a wall.
		/// </summary>
		private TableContainer GetTableFromPos(Point pos) {
			ImageObj obj = GetCurrentImageObj(pnlHallDesign, pos);
			return GetTableFromImageObj(obj);
		}

		private TableContainer GetTableUnderCursor() {
			ImageObj obj = GetCurrentImageObj(pnlHallDesign);
			return GetTableFromImageObj(obj);
		}

		/// <summary>
		/// One more than the largest purely numeric table number; non-numeric numbers are ignored.
		/// Tables "3", "12" and "A5" give "13", and an empty hall gives "1".
		/// </summary>
		private string GetNextValidTableNumber() {
			int maxNumber = 0;
			for(int i = 0; i < tables.Count; i++) {
				int tmpValue;
				if(int.TryParse(((TableContainer)(tables[i])).TableNumber, out tmpValue))
					if(tmpValue > maxNumber)
						maxNumber = tmpValue;
			}
			maxNumber++;
			return maxNumber.ToString();
		}

		/// <summary>
		/// Finds a table adjacent to source. The bounds grow by one pixel so that images touching
		/// edge to edge count: a 40x40 image at (100,100) is tested as (99,99,42,42), so a
		/// neighbour starting at x=140 matches. With createMissing, a new numbered table with auto
		/// texts is returned but not added to tables; the caller does that.
		/// </summary>
		private TableContainer CheckSideTable(ImageObj source, bool createMissing) {
			TableContainer tbl = null;
			Rectangle rect = source.Bounds;
			rect.Inflate(1, 1);
			for(int i = 0; i < images.Count; i++) {
				ImageObj obj = (ImageObj)(images[i]);
				if(obj == source) continue;
				if(obj.Bounds.IntersectsWith(rect)) { //it is a side table
					tbl = GetTableFromImageObj(obj);
					if(tbl != null)
						return tbl;
				}
			}
			if(createMissing) {
				tbl = new TableContainer(this, GetNextValidTableNumber(), textTableStructure);
				SetTableAutoTexts(tbl);
				return tbl;
			}
			return null;
		}

		/// <summary>
		/// Linear scan over tables. Returns null for images no table owns.
		/// </summary>
		private TableContainer GetTableFromImageObj(ImageObj o) {
			for(int i = 0; i < tables.Count; i++) {
				TableContainer tbl = (TableContainer)tables[i];
				if(tbl.ImageObjInTable(o))
					return tbl;
			}
			return null;
		}

		/// <summary>
		/// Normalises the rectangle between selectionStartPoint and pos regardless of drag
		/// direction: start (50,80) and pos (20,100) give (20,80,30,20).
		/// </summary>
		private Rectangle GetFocusRect(Point pos) {
			int x = Math.Min(selectionStartPoint.X, pos.X);
			int y = Math.Min(selectionStartPoint.Y, pos.Y);
			int cx = Math.Max(selectionStartPoint.X, pos.X) - x;
			int cy = Math.Max(selectionStartPoint.Y, pos.Y) - y;
			return new Rectangle(x, y, cx, cy);
		}

		/// <summary>
		/// Every table receives the pressed state so that the table owning o can mark it.
		/// </summary>
		private void CheckTableMouseDown(ImageObj o, bool mouseDown) {
			for(int i = 0; i < tables.Count; i++)
				((TableContainer)tables[i]).SetMouseDownFromImageObj(o, mouseDown);
		}

		/// <summary>
		/// Turns the dragged selection into a wall image. The cursor is snapped to the grid. The
		/// wall is refused if the start has a zero coordinate, the rectangle has zero width or
		/// height, or it overlaps any image (hidden ones included). Otherwise the rectangle is
		/// shifted by CX/CY into hall coordinates and filled with the pattern tiled. Example: start
		/// (40,60) and cursor (127,93) snap to (120,90), giving (40,60,80,30).
		/// </summary>
		private void CreateWall() {
			Point pos = GetCursorPosition();
			pos.X = (pos.X / 10) * 10;
			pos.Y = (pos.Y / 10) * 10;
			if(selectionStartPoint.X == 0 || selectionStartPoint.Y == 0 || (pos.X == 0 && pos.Y == 0)) return;
			Rectangle newRectangle = GetFocusRect(pos);
			if((newRectangle.Width == 0) || (newRectangle.Height == 0)) return;
			if(RectangleOnOtherImages(newRectangle)) return;
			newRectangle.X += CX;
			newRectangle.Y += CY;

			Image finalImage = new Bitmap(newRectangle.Width, newRectangle.Height);
			TextureBrush br = new TextureBrush(drawingWallPattern.Picture, WrapMode.Tile);
			Graphics.FromImage(finalImage).FillRectangle(br, 0, 0, newRectangle.Width, newRectangle.Height);
			ImageObj resultingImage = new ImageObj(this, finalImage, newRectangle, true);
			resultingImage.ImageID = drawingWallPattern.ImageID;
			// Walls join images only, not any table, so saving stores them as decorative elements.
			images.Add(resultingImage);
			pnlHallDesign.BackgroundImage = null;
			pnlHallDesign.Invalidate();
		}

		/// <summary>
		/// Does nothing unless a table move is in progress. Otherwise it shows the table's images
		/// again and drops the snapshot so the next paint redraws the whole hall.
		/// </summary>
		private void EndMovingTable() {
			if(!tableMoving)
				return;
			tableMoving = false;
			tableMovingInvalid = false;
			pnlHallDesign.BackgroundImage = null;
			if(selectedTable == null) return;
			selectedTable.SetTableSkipDraw(false);
			selectedTable = null;
			pnlHallDesign.Invalidate();
		}
		#endregion

		#region drawing methods
		/// <summary>
		/// Paints the hall into g. drawBounds is moved to the origin so the visibility test uses
		/// the panel's own coordinates. Images are drawn in list order with pressed ones tinted
		/// azure, then every table's outline and texts go on top of all images.
		/// </summary>
		private void DrawBackground(Graphics g, Rectangle drawBounds, bool highlightSelectedTable, bool showTableGroups) {
			drawBounds.X = 0;
			drawBounds.Y = 0;
			for(int i = 0; i < images.Count; i++) {
				ImageObj obj = (ImageObj)(images[i]);
				if(!obj.SkipDraw) {
					Rectangle rectImage = obj.Bounds;
					if(drawBounds.IntersectsWith(rectImage)) {
						g.DrawImage(obj.Image, rectImage, 0, 0, rectImage.Width, rectImage.Height, GraphicsUnit.Pixel);
						if(obj.IsMouseDown)
							g.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Azure)), rectImage);
					}
				}
			}
			for(int i = 0; i < tables.Count; i++) {
				TableContainer table = (TableContainer)(tables[i]);
				DrawTableProperties(table, g, drawBounds, highlightSelectedTable, showTableGroups);
			}
		}

		/// <summary>
		/// Draws a table's outline and labels when at least one polygon vertex lies inside
		/// drawBounds. The selected table gets a 5-pixel border instead of 4, and none at all while
		/// it is moved or duplicated, because Paint draws that outline over the snapshot.
		/// </summary>
		private void DrawTableProperties(TableContainer table, Graphics g, Rectangle drawBounds, bool highlightSelectedTable, bool showTableGroup) {
			Point[] pol = table.TablePolygonPoints;
			bool draw = false;
			foreach(Point p in pol)
				if(drawBounds.Contains(p)) { draw = true; break; }
			if(!draw) return;
			if(table == selectedTable) {
				if(tableMoving || tableDuplicating) return;
				g.DrawPolygon(new Pen(table.SelectedTableBorderColor, 5), pol);
			}
			else {
				Pen pen = new Pen(table.TableBorderColor, 4);
				g.DrawPolygon(pen, pol);
			}
			if(highlightSelectedTable && table == selectedTable) {
				if(tableMoving || tableDuplicating) {
					if(tableMovingInvalid) {
						Region r = table.GetRegion();
						g.FillRegion(new SolidBrush(Color.FromArgb(100, Color.Red)), r);
					}
				}
			}
			// Group mode, used by the preview, shows the group code (or "-" when the group ID is
			// not positive) and its description instead of the table number and texts.
			if(showTableGroup) {
				Point group_num_pos = table.GetTableGroupPosition();
				DbDataRecord group = table.GetTableGroup();
				TextDraw.DrawTextGradient(group.ID > 0 ? group["CODE"].ToString() : "-", group_num_pos, 20, g, true, false);
				Color toColor = Color.Empty;
				Point group_descr_pos = table.GetTableGroupDescriptionPosition(group_num_pos);
				ImageObj obj = GetCurrentImageObj(pnlHallDesign, group_descr_pos);
				if(obj != null) {
					// The top-left pixel of the image under the label is passed on as the colour;
					// when the label lies on bare floor, Color.Empty is passed.
					toColor = ((Bitmap)(obj.Image)).GetPixel(0, 0);
				}
				TextDraw.DrawTextHighlight(group["DESCRIPTION"].ToString(), group_descr_pos, 9, g, false, toColor);
			}
			else {
				Point num_pos = table.TableNumberPosition;
				// Manually placed positions are stored with CX/CY added, as DragDrop does, so the
				// offset is subtracted to get panel coordinates.
				if(!table.AutomaticTableNumberPosition) {
					num_pos.X -= CX;
					num_pos.Y -= CY;
				}
				Rectangle num_rect = TextDraw.DrawTextGradient(table.TableNumber.ToString(), num_pos,
					Convert.ToInt32(CurrentHall["tab_num_font_size"]), g, true, false);
				// The rectangle actually drawn is kept on the table because text-drag hit testing
				// in MouseDown and MouseMove uses it.
				table.TableNumberRectangle = num_rect;
				// Text types are numbered from 1 to TextTypesCount; each visible one is drawn, and
				// its rectangle is stored for the same hit testing.
				for(int i = 1; i <= TableContainer.TextTypesCount; i++) {
					TableContainer.TextTypes type = TableContainer.GetTextTypeFromInt(i);
					if(table.GetTextVisible(type)) {
						Point descr_pos = table.GetTextPosition(type);
						if(!table.GetTextAutomaticPosition(type) || !table.AutomaticTableNumberPosition) {
							descr_pos.X -= CX;
							descr_pos.Y -= CY;
						}
						Color toColor = Color.Empty;
						ImageObj obj = GetCurrentImageObj(pnlHallDesign, descr_pos);
						if(obj != null) {
							toColor = ((Bitmap)(obj.Image)).GetPixel(0, 0);
						}
						Rectangle rect = TextDraw.DrawTextHighlight(TableContainer.GetTextTypeText(type, table),
							descr_pos, 9, g, false, toColor);
						table.SetTextRectangle(type, rect);
					}
				}
			}
		}

		/// <summary>
		/// Sets isInvalid for a ghost at pos. It is invalid if any part is negative, it sits at
		/// (0,0), it extends past the panel, or it overlaps a drawn image. Example: on an 813-wide
		/// panel, pos.X 780 with width 60 reaches 840 and is invalid.
		/// </summary>
		private void CheckTmpImageValid(Point pos, Panel pnl, Rectangle rect, int width, int height, bool newSingleTable) {
			isInvalid = false;
			if(pos.Y < 0)
				isInvalid = true;
			if(pos.X < 0)
				isInvalid = true;
			if(pos.X == 0 && pos.Y == 0)
				isInvalid = true;
			if(pos.X + width > pnl.Width)
				isInvalid = true;
			if(pos.Y + height > pnl.Height)
				isInvalid = true;
			if(!isInvalid)
				isInvalid = !CheckOtherRectangles(rect);
			// When an existing table image is being moved, its table must accept the new rectangle
			// as part of a continuous shape.
			if(!isInvalid && movingTableImage != null && movingTableImage.CurrentTable != null) {
				string errorToShow;
				isInvalid = !movingTableImage.CurrentTable.CheckImageObjsContinuity(movingTableImage.CurrentImageObj, rect, null, out errorToShow);
			}
			else if(!isInvalid && !newSingleTable) { //check if it intersects with a table
				// For a complex-table piece or a decorative element, a throwaway ImageObj in hall
				// coordinates looks for an adjacent table; if one exists, that table must accept
				// the extra rectangle. It is never added to images.
				Rectangle finalRect = new Rectangle(rect.X + CX, rect.Y + CY, rect.Width, rect.Height);
				ImageObj o = new ImageObj(this, tmpImage.Picture, finalRect, false);
				o.ImageID = tmpImage.ImageID;
				TableContainer tbl = CheckSideTable(o, false);
				if(tbl != null) {
					string errorToShow;
					isInvalid = !tbl.CheckImageObjsContinuity(null, rect, null, out errorToShow);
				}
			}
		}

		/// <summary>
		/// Unlike CheckOtherRectangles, hidden images count here too, so a wall can never be drawn
		/// over any existing image.
		/// </summary>
		private bool RectangleOnOtherImages(Rectangle rect) {
			for(int i = 0; i < images.Count; i++) {
				ImageObj img = images[i] as ImageObj;
				if(rect.IntersectsWith(img.Bounds))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Scales the floor bitmap by the hall's zoom percentage: 800x600 at 150 gives 1200x900.
		/// Returns null without a hall or bitmap, and the caller disposes the result.
		/// </summary>
		private Bitmap GetZoomedFloorBitmap() {
			if(CurrentHall != null && _floorBitmap != null) {
				int zoomFactor = Convert.ToInt32(CurrentHall["floor_bitmap_zoom"]);
				int width = (int)(((float)_floorBitmap.Width) * zoomFactor / 100d);
				int height = (int)(((float)_floorBitmap.Height) * zoomFactor / 100d);
				return new Bitmap(_floorBitmap, width, height);
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the container background from the zoomed floor bitmap, copying from (CX,CY)
		/// onward to the top-left corner so the floor scrolls with the hall. With a zoomed width of
		/// 1200 and CX 300, 900 pixels are copied; anything past the bitmap stays at the new
		/// bitmap's initial transparent pixels.
		/// </summary>
		private void DrawFloorWithBitmap() {
			Rectangle clientRect = pnlHallDesignContainer.Bounds;
			Image five = new Bitmap(clientRect.Width, clientRect.Height);
			Bitmap zoomed = GetZoomedFloorBitmap();
			Graphics.FromImage(five).DrawImage(zoomed, new Rectangle(0, 0, zoomed.Width - CX, zoomed.Height - CY),
				new Rectangle(CX, CY, zoomed.Width - CX, zoomed.Height - CY), GraphicsUnit.Pixel);
			zoomed.Dispose();

			if(pnlHallDesignContainer.BackgroundImage != null)
				pnlHallDesignContainer.BackgroundImage.Dispose();
			pnlHallDesignContainer.BackgroundImage = five;
			pnlHallDesignContainer.Invalidate();
		}

		/// <summary>
		/// Tiles the palette icon over the whole container size; the tiling starts at the
		/// container's corner whatever CX/CY are. pnlHallDesign shows it once its BackColor is
		/// Transparent.
		/// </summary>
		private void DrawFloor(int iconID) {
			Rectangle clientRect = pnlHallDesignContainer.Bounds;
			Image img = GetImageFromID(iconID);
			Image five = new Bitmap(clientRect.Width, clientRect.Height);
			TextureBrush br = new TextureBrush(img, WrapMode.Tile);
			Graphics.FromImage(five).FillRectangle(br, 0, 0, clientRect.Width, clientRect.Height);
			if(pnlHallDesignContainer.BackgroundImage != null)
				pnlHallDesignContainer.BackgroundImage.Dispose();
			pnlHallDesignContainer.BackgroundImage = five;
		}

		/// <summary>
		/// Works in two modes. With no snapshot (BackgroundImage null) it rebuilds the floor if
		/// needed, draws the red 10-pixel grid and paints the whole hall. With a snapshot it draws
		/// only overlays on it: the drag ghost, the moving text box, the wall selection and the
		/// moving table outline. When an interaction is active and no snapshot exists yet, it
		/// captures the panel so that later paints reuse it.
		/// </summary>
		private void pnlHallDesign_Paint(object sender, PaintEventArgs e) {
			Panel sourcePanel = pnlHallDesign;
			if(sourcePanel.BackgroundImage == null) {
				// The floor is rebuilt only when the container has no background. If both an icon
				// and a bitmap are set, both draw in turn and the bitmap, drawn last, is what
				// remains.
				if((_floorIconID != 0 || _floorBitmap != null) && pnlHallDesignContainer.BackgroundImage == null) {
					if(_floorIconID != 0)
						DrawFloor(_floorIconID);
					if(_floorBitmap != null)
						DrawFloorWithBitmap();
					sourcePanel.BackColor = Color.Transparent;
				}
				else if(_floorIconID == 0 && _floorBitmap == null && pnlHallDesignContainer.BackgroundImage != null) {
					pnlHallDesignContainer.BackgroundImage.Dispose();
					pnlHallDesignContainer.BackgroundImage = null;
					sourcePanel.BackColor = System.Drawing.SystemColors.Control;
				}
				ControlPaint.DrawGrid(e.Graphics, e.ClipRectangle, new Size(10, 10), Color.Red);
			}
			// The ghost is centred on the cursor, then snapped, and its size is truncated to tens.
			// A cursor at (237,148) with a 64x48 image gives pos (205,124), snapped to (200,120),
			// with size 60x40.
			if(tmpImage != null && sourcePanel.BackgroundImage != null) {
				Point pos = GetCursorPosition();
				pos.X -= tmpImage.Picture.Width / 2;
				pos.Y -= tmpImage.Picture.Height / 2;
				pos.X = (pos.X / 10) * 10;
				pos.Y = (pos.Y / 10) * 10;
				int width = tmpImage.Picture.Width;
				width = (width / 10) * 10;
				int height = tmpImage.Picture.Height;
				height = (height / 10) * 10;
				Rectangle rect = new Rectangle(pos.X, pos.Y, width, height);
				bool newSingleTable = false;
				// A new icon from Simple Tables always becomes a table on its own, so adjacency to
				// other tables is not checked for it.
				if(movingTableImage == null && tcComponents.SelectedTab == tabSimpleTables) newSingleTable = true;
				CheckTmpImageValid(pos, sourcePanel, rect, width, height, newSingleTable);
				ImageAttributes ia = new ImageAttributes();
				// A gamma of 0.4 dims the ghost while its position is invalid.
				if(isInvalid)
					ia.SetGamma(0.4f);
				e.Graphics.DrawImage(tmpImage.Picture, rect, 0, 0, width, height, GraphicsUnit.Pixel, ia);
				e.Graphics.DrawRectangle(new Pen(Color.Black, 1), rect);
				if(isInvalid) {
					Pen p = new Pen(Color.Red, 3);
					e.Graphics.DrawLine(p, pos.X, pos.Y, pos.X + width, pos.Y + height);
					e.Graphics.DrawLine(p, pos.X + width, pos.Y, pos.X, pos.Y + height);
				}
			}
			if(selectionStartPoint.X > 0 && pnlHallDesign.BackgroundImage != null) {
				Point mousePos = GetCursorPosition();
				// The text box is shifted by the mouse movement since the previous paint, and the
				// start point is reset to the current mouse, so movement accumulates one paint at
				// a time. A start of (100,50) and mouse at (106,47) move the box by (6,-3).
				if(movingText != null) {
					int x = mousePos.X - selectionStartPoint.X;
					int y = mousePos.Y - selectionStartPoint.Y;
					Rectangle show = new Rectangle(movingText.TextRectangle.X + x, movingText.TextRectangle.Y + y,
						movingText.TextRectangle.Width, movingText.TextRectangle.Height);
					movingText.TextRectangle = show;
					selectionStartPoint = mousePos;
					SolidBrush b = new SolidBrush(Color.FromArgb(120, Color.Gray));
					e.Graphics.FillRectangle(b, movingText.TextRectangle);
				}
				else {
					mousePos.X = (mousePos.X / 10) * 10;
					mousePos.Y = (mousePos.Y / 10) * 10;
					if(drawingWallPattern != null && (selectionStartPoint.X > 0 && selectionStartPoint.Y > 0 &&
						mousePos.X > 0 && mousePos.Y > 0)) {
						Rectangle r = GetFocusRect(mousePos);
						// The focus rectangle goes straight onto the panel window through its
						// handle, outside e.Graphics.
						using(Graphics focusGraphics = Graphics.FromHwnd(pnlHallDesign.Handle))
							ControlPaint.DrawFocusRectangle(
								focusGraphics,
								r,
								Color.Red,
								Color.Yellow);
						if(RectangleOnOtherImages(r)) {
							Pen p = new Pen(Color.Red, 3);
							e.Graphics.DrawLine(p, r.Left, r.Top, r.Right, r.Bottom);
							e.Graphics.DrawLine(p, r.Right, r.Top, r.Left, r.Bottom);
						}
					}
				}
			}

			if(sourcePanel.BackgroundImage == null)
				DrawBackground(e.Graphics, pnlHallDesign.Bounds, true, false);
			else if(pnlHallDesign.BackgroundImage != null) {
				// During a move or duplication only the table outline is drawn, in purple, over
				// the snapshot, and tinted red while the position is invalid.
				if(tableMoving || tableDuplicating) {
					Point[] pol = selectedTable.TablePolygonPoints;
					e.Graphics.DrawPolygon(new Pen(Color.Purple, 5), pol);
					if(tableMovingInvalid) {
						Region r = selectedTable.GetRegion();
						e.Graphics.FillRegion(new SolidBrush(Color.FromArgb(100, Color.Red)), r);
					}
				}
			}
			if(tmpImage != null || tableMoving || tableDuplicating || movingText != null || drawingWallPattern != null) {
				//if this is the first time we see the background just take a screenshot
				if(sourcePanel.BackgroundImage == null) {
					// The capture includes everything just drawn, so this first snapshot already
					// has the hall without any hidden images.
					sourcePanel.BackgroundImage = ScreenCapture.CaptureWindow(sourcePanel.Handle);
					sourcePanel.Invalidate();
				}
			}

		}

		/// <summary>
		/// Clears the highlight of every palette box except pbox; passing null clears them all.
		/// </summary>
		private void DeselectOtherPictureBoxes(TablePictureBox pbox) {
			for(int t = 0; t < tcComponents.TabPages.Count; t++) {
				foreach(Control ctl in tcComponents.TabPages[t].Controls)
					if(ctl is TablePictureBox) {
						TablePictureBox box = ctl as TablePictureBox;
						if(box != pbox) {
							box.Highlighted = false;
							box.Invalidate();
						}
					}
			}
		}
		#endregion

		#region mouse methods
		/// <summary>
		/// Handles a press on a palette box. Wall patterns toggle wall drawing, which is allowed
		/// only while no drag, move or duplication is in progress, and otherwise cleared. A floor
		/// pattern becomes the hall's floor at once. Any other box only arms a drag.
		/// </summary>
		private void pictureBoxMouseDown(object sender, MouseEventArgs e) {
			if(CurrentHall == null)
				return;
			TablePictureBox pBox = sender as TablePictureBox;
			if(pBox.IsWallPattern) {
				if(tmpImage == null && movingTableImage == null &&
					!tableMoving && !tableDuplicating) {
					pBox.Highlighted = !pBox.Highlighted;
					if(pBox.Highlighted) {
						int recordID = 0;
						if(pBox.Tag != null && pBox.Tag is DbDataRecord)
							recordID = (pBox.Tag as DbDataRecord).ID;
						// The tile is a copy of the 64x64 preview, which already shows the pattern
						// tiled, not of the full-size BaseImage.
						drawingWallPattern = new ExtImage(new Bitmap(pBox.Image, pBox.Size), recordID);
					}
					else drawingWallPattern = null;
				}
				else {
					pBox.Highlighted = false;
					drawingWallPattern = null;
				}
				DeselectOtherPictureBoxes(pBox);
				pBox.Invalidate();
			}
			else if(pBox.IsFloorPattern) {
				if(CurrentHall == null)
					return;
				int recordID = 0;
				if(pBox.Tag != null && pBox.Tag is DbDataRecord)
					recordID = (pBox.Tag as DbDataRecord).ID;
				// Choosing a floor pattern replaces any bitmap floor: the bitmap ID is cleared and
				// the zoom reset to 100 in the hall record.
				_floorIconID = recordID;
				if(_floorBitmap != null)
					_floorBitmap.Dispose();
				if(_floorBitmap != null)
					_floorBitmap.Dispose();
				_floorBitmap = null;
				CurrentHall["FLOOR_ICON_ID"] = recordID;
				CurrentHall["floor_bitmap_id"] = DBNull.Value;
				CurrentHall["floor_bitmap_zoom"] = 100;
				pnlFloorBitmapZoom.Visible = false;

				// Dropping both backgrounds makes the next paint retile the floor and redraw the
				// hall.
				if(pnlHallDesignContainer.BackgroundImage != null)
					pnlHallDesignContainer.BackgroundImage.Dispose();
				pnlHallDesignContainer.BackgroundImage = null;
				pnlHallDesign.BackgroundImage = null;
				pnlHallDesign.Invalidate();
			}
			else {
				Size dragSize = SystemInformation.DragSize;
				imageDragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
			}
		}

		private void pictureBoxMouseUp(object sender, MouseEventArgs e) {
			imageDragBoxFromMouseDown = Rectangle.Empty;
		}

		/// <summary>
		/// Once the mouse leaves the drag box, the drag starts carrying the picture box itself;
		/// pnlHallDesign_DragOver recognises that type and builds tmpImage from its BaseImage.
		/// </summary>
		private void pictureBoxMouseMove(object sender, MouseEventArgs e) {
			if(imageDragBoxFromMouseDown != Rectangle.Empty &&
				!imageDragBoxFromMouseDown.Contains(e.X, e.Y)) {
				imageDragBoxFromMouseDown = Rectangle.Empty;
				if(sender is TablePictureBox) {
					(sender as TablePictureBox).DoDragDrop(sender, DragDropEffects.Copy);
				}
			}
		}

		private void checkbox_MouseDown(object sender, MouseEventArgs e) {
			if(CurrentHall == null)
				return;
			Size dragSize = SystemInformation.DragSize;
			textDragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
		}

		private void checkbox_MouseUp(object sender, MouseEventArgs e) {
			textDragBoxFromMouseDown = Rectangle.Empty;
		}

		/// <summary>
		/// The drag payload is a TextMoveStructure with no owner table, built from the checkbox
		/// Tag. DragOver later accepts it only above a table.
		/// </summary>
		private void checkbox_MouseMove(object sender, MouseEventArgs e) {
			if(textDragBoxFromMouseDown != Rectangle.Empty &&
				!textDragBoxFromMouseDown.Contains(e.X, e.Y)) {
				textDragBoxFromMouseDown = Rectangle.Empty;
				if(sender is DevExpress.XtraEditors.CheckEdit) {
					TextMoveStructure s = new TextMoveStructure(Convert.ToInt32((sender as DevExpress.XtraEditors.CheckEdit).Tag));
					(sender as DevExpress.XtraEditors.CheckEdit).DoDragDrop(s, DragDropEffects.Copy);
				}
			}
		}

		/// <summary>
		/// For a new text, the label is measured at the cursor and its box centred there. X is
		/// raised to at least 1 because Paint draws the text box only while selectionStartPoint.X
		/// is greater than 0.
		/// </summary>
		private void pnlHallDesign_DragEnter(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(typeof(TextMoveStructure))) {
				TextMoveStructure s = (TextMoveStructure)(e.Data.GetData(typeof(TextMoveStructure)));
				if(s.OwnerTable == null) {
					Point mousePos = GetCursorPosition();
					if(mousePos.X <= 0)
						mousePos.X = 1;
					Rectangle r = TextDraw.MeasureText(s.Text, mousePos, 10, Graphics.FromHwnd(pnlHallDesign.Handle));
					r.X -= r.Width / 2;
					r.Y -= r.Height / 2;
					s.TextRectangle = r;
					selectionStartPoint = mousePos;
					pnlHallDesign.Invalidate();
				}
			}
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Leaving the panel shows the owner table again and forgets the text move, so a later drop
		/// does nothing with it.
		/// </summary>
		private void pnlHallDesign_DragLeave(object sender, EventArgs e) {
			if(movingText != null) {
				if(movingText.OwnerTable != null) {
					movingText.OwnerTable.SetTableSkipDraw(false);
				}
				movingText = null;
			}
		}

		/// <summary>
		/// Runs repeatedly while something is dragged over the panel. A palette box creates
		/// tmpImage once. An existing ImageObj records its owning table (null for decorative) and
		/// image on every call, and creates tmpImage once. Texts are checked for where they may go.
		/// </summary>
		private void pnlHallDesign_DragOver(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(typeof(TablePictureBox))) {
				if(tmpImage == null) {
					TablePictureBox pb = ((TablePictureBox)(e.Data.GetData(typeof(TablePictureBox))));
					int recordID = 0;
					if(pb.Tag != null && pb.Tag is DbDataRecord)
						recordID = (pb.Tag as DbDataRecord).ID;
					tmpImage = new ExtImage(new Bitmap(pb.BaseImage, pb.BaseImage.Size), recordID);
					pnlHallDesign.Invalidate();
				}
			}
			else if(e.Data.GetDataPresent(typeof(ImageObj))) {
				ImageObj o = (ImageObj)(e.Data.GetData(typeof(ImageObj)));
				movingTableImage = new MovingTableImageObject();
				movingTableImage.CurrentTable = GetTableFromImageObj(o);
				movingTableImage.CurrentImageObj = o;
				if(tmpImage == null) {
					tmpImage = new ExtImage(new Bitmap(o.Image, o.Image.Size), o.ImageID);
					pnlHallDesign.Invalidate();
				}
			}
			else if(e.Data.GetDataPresent(typeof(TextMoveStructure))) {
				TextMoveStructure ts = (TextMoveStructure)(e.Data.GetData(typeof(TextMoveStructure)));
				Point pt = new Point(ts.TextRectangle.X, ts.TextRectangle.Y);
				// An existing text may only move while its top-left corner stays inside its own
				// table; the table is hidden while the text moves so the snapshot omits the old
				// label.
				if(ts.OwnerTable != null) { //moving around an existent text
					TableContainer temp = GetTableFromPos(pt);
					e.Effect = DragDropEffects.None;
					if(temp == ts.OwnerTable && temp.Contains(pt)) {
						temp.SetTableSkipDraw(true);
						movingText = ts;
						e.Effect = DragDropEffects.Copy;
					}
				}
				else {
					// A new text is tracked everywhere but accepted only above a table.
					bool isSubTable = false;
					TableContainer temp = GetTableFromPos(pt);
					isSubTable = temp != null && temp.Contains(pt);
					movingText = ts;
					e.Effect = isSubTable ? DragDropEffects.Copy : DragDropEffects.None;
				}
			}
			else e.Effect = DragDropEffects.None;
			// DragOver fires even when the cursor is still, so the panel is repainted only when
			// the position actually changed.
			if(lastmousePos != Cursor.Position) {
				lastmousePos = Cursor.Position;
				pnlHallDesign.Invalidate();
			}
		}

		/// <summary>
		/// Completes a drop. For images it recomputes the same snapped rectangle as Paint: rect is
		/// in hall coordinates (for example cursor (237,148), a 64x48 image and CX 100 give X 300)
		/// and checkRect is in panel coordinates. A moved image updates its record and its table's
		/// polygon. A new image joins images, and becomes a new table from Simple Tables, joins an
		/// adjacent or new table from Complex Tables, or otherwise stays decorative.
		/// </summary>
		private void pnlHallDesign_DragDrop(object sender, DragEventArgs e) {
			if(tmpImage != null) {
				Point pos = GetCursorPosition();
				pos.X -= tmpImage.Picture.Width / 2;
				pos.Y -= tmpImage.Picture.Height / 2;
				pos.X = (pos.X / 10) * 10;
				pos.Y = (pos.Y / 10) * 10;
				int width = tmpImage.Picture.Width;
				width = (width / 10) * 10;
				int height = tmpImage.Picture.Height;
				height = (height / 10) * 10;
				Rectangle rect = new Rectangle(pos.X + CX, pos.Y + CY, width, height);
				// The check is repeated only when the last paint found the spot valid, in case the
				// cursor moved after that paint.
				if(!isInvalid) {
					Rectangle checkRect = new Rectangle(pos.X, pos.Y, width, height);
					bool newSingleTable = false;
					if(movingTableImage == null && tcComponents.SelectedTab == tabSimpleTables) newSingleTable = true;
					CheckTmpImageValid(pos, pnlHallDesign, checkRect, width, height, newSingleTable);
				}
				if(!isInvalid) {
					if(movingTableImage != null && movingTableImage.CurrentImageObj != null) {
						DbDataRecord rec;
						if(movingTableImage.CurrentTable != null) {
							rec = movingTableImage.CurrentImageObj.GetDataRecord(CurrentHall.ID);
						}
						else {
							rec = movingTableImage.CurrentImageObj.GetDecorativeRecord(CurrentHall.ID);
						}
						rec["POSITION_X"] = rect.X;
						rec["POSITION_Y"] = rect.Y;
						movingTableImage.CurrentImageObj.SetImageRectXY(rect.X, rect.Y);
						movingTableImage.CurrentImageObj.IsMouseDown = false;
						movingTableImage.CurrentImageObj.SkipDraw = false;
						if(movingTableImage.CurrentTable != null)
							movingTableImage.CurrentTable.UpdateTablePolygon();
					}
					else {
						ImageObj o = new ImageObj(this, tmpImage.Picture, rect, false);
						o.ImageID = tmpImage.ImageID;
						images.Add(o);
						if(tcComponents.SelectedTab == tabSimpleTables) {
							TableContainer tmp = new TableContainer(this, GetNextValidTableNumber(), textTableStructure);
							SetTableAutoTexts(tmp);
							tmp.AddImageObj(o);
							tables.Add(tmp);
						}
						else if(tcComponents.SelectedTab == tabComplexTables) {
							TableContainer tmp = CheckSideTable(o, true);
							tmp.AddImageObj(o);
							if(tables.IndexOf(tmp) < 0)
								tables.Add(tmp);
						}
					}
					movingTableImage = null;
				}
				else {
					// On a refused drop, every image is shown again, including the dragged one
					// that MouseMove hid.
					for(int i = 0; i < images.Count; i++)
						((ImageObj)(images[i])).SkipDraw = false;
				}
				selectedTable = null;
				tmpImage = null;
				pnlHallDesign.BackgroundImage = null;
				isInvalid = false;
				movingTableImage = null;
				pnlHallDesign.Invalidate();
			}
			else if(movingText != null) {
				TableContainer table = movingText.OwnerTable;
				if(table == null) {
					Point pt = new Point(movingText.TextRectangle.X, movingText.TextRectangle.Y);
					table = GetTableFromPos(pt);
				}
				if(table != null) {
					TableContainer.TextTypes type = movingText.TextType;
					Point p = new Point(movingText.TextRectangle.Left + CX, movingText.TextRectangle.Top + CY);
					if(type == TableContainer.TextTypes.TableNumber) {
						table.TableNumberPosition = p;
						table.SetTableSkipDraw(false);
					}
					else {
						table.SetTextVisible(type, true);
						table.SetTextPosition(type, p);
						table.SetTableSkipDraw(false);
					}
				}
				movingText = null;
				pnlHallDesign.BackgroundImage = null;
				pnlHallDesign.Invalidate();
			}
		}

		/// <summary>
		/// Clears any leftover drag preview first. With wall drawing and the left button held it
		/// only repaints. Otherwise it acts once the pointer leaves the drag box, or at once while
		/// duplicating: Table mode moves the whole table, Text mode starts a text drag and the
		/// remaining case drags one image.
		/// </summary>
		private void pnlHallDesign_MouseMove(object sender, MouseEventArgs e) {
			Point pt = GetCursorPosition();
			if(movingTableImage != null) {
				if(movingTableImage.CurrentTable != null) {
					movingTableImage.CurrentTable.SetTableSkipDraw(false);
				}
				movingTableImage = null;
				tmpImage = null;
				pnlHallDesign.BackgroundImage = null;
				pnlHallDesign.Invalidate();
			}
			else if(tmpImage != null) {
				tmpImage = null;
				pnlHallDesign.Invalidate();
			}
			if(drawingWallPattern != null && e.Button == MouseButtons.Left) {
				pnlHallDesign.Invalidate();
				return;
			}
			if(tableDuplicating ||
				(imageDragBoxFromMouseDown != Rectangle.Empty &&
				!imageDragBoxFromMouseDown.Contains(e.X, e.Y))) {
				// Starting a move remembers the cursor as the reference point and resets the
				// carried remainders.
				if(!tableMoving && !tableDuplicating && MoveMode == MoveModes.Table) {
					TableContainer tbl = GetTableUnderCursor();
					if(tbl != null) {
						tableMoving = true;
						tableMovingInvalid = false;
						selectedTable = tbl;
						tbl.StartMoveTable();
						tableMovingLastPosition = GetCursorPosition();
						discardedDeltaX = 0;
						discardedDeltaY = 0;
					}
				}
				if(tableMoving || tableDuplicating) {
					selectedTable.SetTableSkipDraw(true);
					// Movement is applied in 10-pixel steps with the remainder carried over.
					// Deltas of 7 and then 6 move nothing and carry 13; a next delta of 2 takes 10
					// from the carry (delta 12, carry 3), moves 10 and carries 5.
					int deltaX = pt.X - tableMovingLastPosition.X;
					int deltaY = pt.Y - tableMovingLastPosition.Y;
					if(Math.Abs(discardedDeltaX) > 10) {
						int tmp = (discardedDeltaX / 10) * 10;
						deltaX += tmp;
						discardedDeltaX -= tmp;
					}
					if(Math.Abs(discardedDeltaY) > 10) {
						int tmp = (discardedDeltaY / 10) * 10;
						deltaY += tmp;
						discardedDeltaY -= tmp;
					}
					int effDeltaX = (deltaX / 10) * 10;
					int effDeltaY = (deltaY / 10) * 10;
					discardedDeltaX += deltaX - effDeltaX;
					discardedDeltaY += deltaY - effDeltaY;
					tableMovingLastPosition = pt;
					selectedTable.MoveTable(effDeltaX, effDeltaY, CX, CY);
					// The move is applied even when invalid so the user sees the red tint; MouseUp
					// reverts it.
					tableMovingInvalid = !CheckTableMovementIsValid(selectedTable);
					pnlHallDesign.Invalidate();
				}
				else if(!tableMoving && !tableDuplicating && MoveMode == MoveModes.Text && movingText == null) {
					// The text drag starts from the point recorded at MouseDown. If that point
					// hits neither the table number nor a visible text, the start point is cleared
					// and nothing is dragged.
					imageDragBoxFromMouseDown = Rectangle.Empty;
					TableContainer tbl = GetTableFromPos(selectionStartPoint);
					if(tbl != null) {
						TextMoveStructure s;
						if(tbl.TableNumberRectangle.Contains(selectionStartPoint)) {
							s = new TextMoveStructure(tbl, TableContainer.TextTypes.TableNumber);
							s.TextRectangle = tbl.TableNumberRectangle;
							pnlHallDesign.DoDragDrop(s, DragDropEffects.Copy);
						}
						else {
							TextMoveStructure textToMove = null;
							for(int i = 1; i <= TableContainer.TextTypesCount; i++) {
								TableContainer.TextTypes type = TableContainer.GetTextTypeFromInt(i);
								if(tbl.GetTextVisible(type)) {
									if(tbl.GetTextRectangle(type).Contains(selectionStartPoint)) {
										textToMove = new TextMoveStructure(tbl, type);
										Rectangle rect = tbl.GetTextRectangle(type);
										textToMove.TextRectangle = rect;
										pnlHallDesign.DoDragDrop(textToMove, DragDropEffects.Copy);
										break;
									}
								}
							}
							if(textToMove == null) {
								selectionStartPoint = Point.Empty;
								return;
							}
						}
					}
					else {
						selectionStartPoint = Point.Empty;
						return;
					}
				}
				else {
					// Reached in Image mode, and in Table mode when the press was not on a table,
					// such as on a decorative element. The image is hidden so the snapshot omits
					// it, and its pressed marking is cleared before the drag carries it.
					imageDragBoxFromMouseDown = Rectangle.Empty;
					movingText = null;
					ImageObj obj = GetCurrentImageObj(pnlHallDesign);
					if(obj == null) return;
					obj.SkipDraw = true;
					CheckTableMouseDown(obj, false);
					if(sender is TablePictureBox)
						(sender as TablePictureBox).DoDragDrop(obj, DragDropEffects.Copy);
					else if(sender is Panel)
						(sender as Panel).DoDragDrop(obj, DragDropEffects.Copy);
				}
			}
		}

		/// <summary>
		/// Ignored while a drag ghost exists. In wall mode it records the snapped start corner.
		/// With the left button, a pending duplication is committed if its position is valid, or
		/// otherwise removed together with its hidden images. Otherwise a press is armed according
		/// to the move mode.
		/// </summary>
		private void pnlHallDesign_MouseDown(object sender, MouseEventArgs e) {
			if(tmpImage != null) return;
			if(drawingWallPattern != null) {
				selectionStartPoint = GetCursorPosition();
				selectionStartPoint.X = (selectionStartPoint.X / 10) * 10;
				selectionStartPoint.Y = (selectionStartPoint.Y / 10) * 10;
			}
			else if(e.Button == MouseButtons.Left) {
				if(tableDuplicating) {
					if(CheckTableMovementIsValid(selectedTable))
						selectedTable.SetTableSkipDraw(false);
					else {
						tables.Remove(selectedTable);
						CleanSkipDraw();
					}
					tableDuplicating = false;
					tableMovingInvalid = false;
					selectedTable = null;
					pnlHallDesign.BackgroundImage = null;
					pnlHallDesign.Invalidate();
					return;
				}
				if(!tableMoving)
					selectedTable = null;
				if(MoveMode == MoveModes.Table) {
					TableContainer tbl = GetTableUnderCursor();
					if(tbl != null) {
						Size dragSize = SystemInformation.DragSize;
						imageDragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
						// The table's images are hidden from the press on, so when a move starts
						// the snapshot taken by Paint shows the hall without the table.
						tbl.SetTableSkipDraw(true);
						pnlHallDesign.Invalidate();
						return;
					}
				}
				else if(MoveMode == MoveModes.Text) {
					TableContainer tbl = GetTableUnderCursor();
					if(tbl != null) {
						bool underText = false;
						if(tbl.TableNumberRectangle.Contains(GetCursorPosition()))
							underText = true;
						if(!underText)
							for(int i = 1; i <= TableContainer.TextTypesCount; i++) {
								TableContainer.TextTypes type = TableContainer.GetTextTypeFromInt(i);
								if(tbl.GetTextVisible(type)) {
									if(tbl.GetTextRectangle(type).Contains(GetCursorPosition())) {
										underText = true;
										break;
									}
								}
							}
						// Text mode arms a drag only when the press lands on the table number or
						// on a visible text.
						if(underText) {
							selectionStartPoint = GetCursorPosition();
							Size dragSize = SystemInformation.DragSize;
							imageDragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
							pnlHallDesign.Invalidate();
							return;
						}
					}
				}
				else if(!tableMoving) {
					ImageObj obj = GetCurrentImageObj(pnlHallDesign);
					if(obj != null) {
						Size dragSize = SystemInformation.DragSize;
						imageDragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
						// In Image mode the pressed image is tinted. A table part is repainted
						// directly for quick feedback; any other image goes through a normal
						// repaint.
						obj.IsMouseDown = true;
						CheckTableMouseDown(obj, true);
						TableContainer tbl = GetTableFromImageObj(obj);
						if(tbl != null)
							PaintSingleTable(tbl);
						else
							pnlHallDesign.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Repaints one table straight onto the panel window, bypassing Paint and the snapshot. The
		/// floor is restored under each image first, then the outline and labels are drawn.
		/// </summary>
		private void PaintSingleTable(TableContainer table) {
			foreach(ImageObj obj in table.ImageObjList)
				PaintSingleImageObj(obj);
			Rectangle drawBounds = pnlHallDesign.Bounds;
			drawBounds.X = 0; drawBounds.Y = 0;
			DrawTableProperties(table, Graphics.FromHwnd(pnlHallDesign.Handle), drawBounds, true, false);
		}

		/// <summary>
		/// Restores the floor under one image and draws the image again. With no floor, the area is
		/// filled with the panel colour; otherwise the matching piece of the container background
		/// is copied, with the source rectangle shifted by pnlHalls' height plus 24 and by
		/// tcComponents' width when hosted in MainForm.
		/// </summary>
		private void PaintSingleImageObj(ImageObj obj) {
			Graphics g = Graphics.FromHwnd(pnlHallDesign.Handle);
			Rectangle rectAll = pnlHallDesign.Bounds;
			rectAll.X = 0; rectAll.Y = 0;
			if(_floorIconID == 0 && _floorBitmap == null) //transparent
				g.FillRectangle(new SolidBrush(pnlHallDesign.BackColor), obj.Bounds);
			else {
				Image floor = pnlHallDesignContainer.BackgroundImage;
				Bitmap floorPiece = new Bitmap(obj.ImageRect.Rect.Width, obj.ImageRect.Rect.Height);
				Graphics gx = Graphics.FromImage(floorPiece);
				Rectangle rTo = new Rectangle(0, 0, floorPiece.Width, floorPiece.Height);
				Rectangle rFrom = obj.ImageRect.AbsoluteRect;
				if(MdiParent is MainForm) {
					rFrom.Y += pnlHalls.Height + 24;
					rFrom.X += tcComponents.Width;
				}
				gx.DrawImage(floor, rTo, rFrom, GraphicsUnit.Pixel);
				g.DrawImage(floorPiece, obj.Bounds);
			}
			ControlPaint.DrawGrid(g, obj.Bounds, new System.Drawing.Size(10, 10), Color.Red);
			if(!obj.SkipDraw) {
				Rectangle rectImage = obj.Bounds;
				if(!rectAll.IntersectsWith(rectImage))
					return;
				g.DrawImage(obj.Image, rectImage, 0, 0, rectImage.Width, rectImage.Height, GraphicsUnit.Pixel);
				if(obj.IsMouseDown)
					g.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Azure)), rectImage);
			}
		}

		/// <summary>
		/// Ends whatever the press started: a wall is created if a start corner exists, and a table
		/// move is reverted when invalid. In Table mode the table under the cursor is shown again.
		/// A pressed image loses its marking, and a table part is repainted directly instead of
		/// invalidating the whole panel.
		/// </summary>
		private void pnlHallDesign_MouseUp(object sender, MouseEventArgs e) {
			bool singleImageGood = true;
			if(drawingWallPattern != null) {
				if(selectionStartPoint.X > 0)
					CreateWall();
				selectionStartPoint = Point.Empty;
			}
			if(tableMoving) {
				if(tableMovingInvalid)
					selectedTable.CancelMoveTable();
				EndMovingTable();
			}
			else if(MoveMode == MoveModes.Table) {
				TableContainer tbl = GetTableUnderCursor();
				if(tbl != null) {
					tbl.SetTableSkipDraw(false);
					pnlHallDesign.Invalidate();
				}
			}
			if(tmpImage == null) {
				ImageObj obj = GetCurrentImageObj(pnlHallDesign);
				if(obj != null) {
					obj.IsMouseDown = false;
					CheckTableMouseDown(obj, false);
					TableContainer tbl = GetTableFromImageObj(obj);
					if(tbl != null) {
						singleImageGood = false;
						PaintSingleTable(tbl);
					}
				}
			}
			selectionStartPoint = new Point(0, 0);
			imageDragBoxFromMouseDown = Rectangle.Empty;
			if(singleImageGood)
				pnlHallDesign.Invalidate();

		}

		/// <summary>
		/// Switching palette tabs clears highlights and leaves wall drawing mode.
		/// </summary>
		private void tcComponents_SelectedIndexChanged(object sender, EventArgs e) {
			DeselectOtherPictureBoxes(null);
			drawingWallPattern = null;
		}
		#endregion

		#region ScrollBar methods
		/// <summary>
		/// Shifts all table polygons by the change in scroll offset. CX going from 0 to 30 gives a
		/// delta of -30, so polygons move 30 pixels left.
		/// </summary>
		private void UpdateTables() {
			int deltaX = prevCX - CX;
			int deltaY = prevCY - CY;
			prevCX = CX;
			prevCY = CY;
			for(int i = 0; i < tables.Count; i++)
				((TableContainer)tables[i]).MoveTablePolygon(deltaX, deltaY);
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e) {
			// Offsets are truncated to tens to stay on the grid: a scroll value of 57 gives 50.
			// Both backgrounds are then rebuilt because the floor and the snapshot depend on the
			// offset.
			CX = (e.NewValue / 10) * 10;
			UpdateTables();
			if(pnlHallDesignContainer.BackgroundImage != null)
				pnlHallDesignContainer.BackgroundImage.Dispose();
			pnlHallDesignContainer.BackgroundImage = null;
			pnlHallDesign.BackgroundImage = null;
			pnlHallDesign.Invalidate();
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e) {
			CY = (e.NewValue / 10) * 10;
			UpdateTables();
			if(pnlHallDesignContainer.BackgroundImage != null)
				pnlHallDesignContainer.BackgroundImage.Dispose();
			pnlHallDesignContainer.BackgroundImage = null;
			pnlHallDesign.BackgroundImage = null;
			pnlHallDesign.Invalidate();
		}
		#endregion

		#region menu methods
		/// <summary>
		/// Refuses deletion with an error message while any su_tables row references the table.
		/// </summary>
		private bool CheckTableCanBeDeleted(int tableID) {
			DbDataRecord recordToCheck = Globals.SelectRecord("SELECT COUNT(*) c FROM su_tables WHERE table_id = " + tableID.ToString());
			if(recordToCheck != null && Convert.ToInt32(recordToCheck["c"]) > 0) {
				QUAVORIXMessageBox.Show(Trl.T("Table currently in use, cannot be deleted"), Trl.T("Error"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only records with a positive ID are queued for deletion at save; a table never saved is
		/// simply dropped. Its images are collected first and removed afterwards, because images
		/// cannot change while it is being enumerated.
		/// </summary>
		private void DeleteTableMenuClick(object sender, EventArgs e) {
			if(CheckTableCanBeDeleted(selectedTable.TableID)) {
				DbDataRecord rec = selectedTable.GetDataRecord(CurrentHall.ID);
				if(rec != null && rec.ID > 0)
					DeletedTables.Add(rec);
				//actually remove it
				ArrayList toRemove = new ArrayList();
				foreach(ImageObj obj in images)
					if(GetTableFromImageObj(obj) == selectedTable)
						toRemove.Add(obj);
				foreach(ImageObj o in toRemove)
					images.Remove(o);
				tables.Remove(selectedTable);
			}
			selectedTable = null;
			pnlHallDesign.Invalidate();
		}

		/// <summary>
		/// Removes the image under the cursor when the menu opened. The last image of a table takes
		/// the table with it after confirmation. Other table images are removed only if the rest
		/// still forms a valid shape. Decorative images queue their saved record for deletion.
		/// </summary>
		private void DeleteImageMenuClick(object sender, EventArgs e) {
			if(lastImage == null) {
				QUAVORIXMessageBox.Show(Trl.T("No current image selected"));
				return;
			}
			bool cannotDelete = false;
			TableContainer tbl = GetTableFromImageObj(lastImage);
			if(tbl != null) {
				if(tbl.ImageObjCount == 1) {
					if(QUAVORIXMessageBox.Show(Trl.T("Last table image, the table will be deleted as well. Do you want to continue?"),
						"Delete table", MessageBoxButtons.YesNo) == DialogResult.Yes) {
						if(CheckTableCanBeDeleted(selectedTable.TableID)) {
							tables.Remove(tbl);
							DbDataRecord rec = selectedTable.GetDataRecord(CurrentHall.ID);
							if(rec != null && rec.ID > 0)
								DeletedTables.Add(rec);
						}
						else cannotDelete = true;
					}
					else lastImage = null;
				}
				else {
					string errorMessage = "";
					if(!tbl.CheckImageObjsContinuity(null, Rectangle.Empty, lastImage, out errorMessage)) {
						QUAVORIXMessageBox.Show(Trl.T("Cannot remove image. The resulting polygon would be invalid"), "Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						lastImage = null;
						selectedTable = null;
						pnlHallDesign.Invalidate();
						return;
					}
					tbl.RemoveImageObj(lastImage, false);
					tbl.UpdateTablePolygon();
				}
			}
			else {
				DbDataRecord rec = lastImage.GetDecorativeRecord(CurrentHall.ID);
				if(rec != null && rec.ID > 0)
					DeletedDecorativeElements.Add(rec);
			}
			// When the table is still in use, the image stays in the hall.
			if(!cannotDelete)
				images.Remove(lastImage);
			pnlHallDesign.BackgroundImage = null;
			pnlHallDesign.Invalidate();
			selectedTable = null;
			lastImage = null;
		}

		/// <summary>
		/// Replaces a table image with another icon chosen in ChooseBitmapForm. The icon is
		/// searched by ID in Simple Tables and then Complex Tables, and the new image keeps the old
		/// top-left corner at the icon's full size. The finally block resets the selection state on
		/// every exit, including the early returns.
		/// </summary>
		private void ChangeImageMenuClick(object sender, EventArgs e) {
			if(lastImage == null) {
				QUAVORIXMessageBox.Show(Trl.T("No current image selected"));
				return;
			}
			try {
				TableContainer tbl = GetTableFromImageObj(lastImage);
				if(tbl != null) {
					using(ChooseBitmapForm bitmapForm = new ChooseBitmapForm()) {
						object currentImageID = lastImage.ImageID;
						if(bitmapForm.GetTableIcon(currentImageID) == DialogResult.OK) {
							int newImageID = bitmapForm.SelectedImageID;
							TablePictureBox selectedPBox = null;
							foreach(Control ctl in tabSimpleTables.Controls)
								if(ctl is TablePictureBox && ctl.Tag != null && ctl.Tag is DbDataRecord &&
									(ctl.Tag as DbDataRecord).ID == Convert.ToInt32(newImageID)) {
									selectedPBox = ctl as TablePictureBox;
									break;
								}
							if(selectedPBox == null)
								foreach(Control ctl in tabComplexTables.Controls)
									if(ctl is TablePictureBox && ctl.Tag != null && ctl.Tag is DbDataRecord &&
										(ctl.Tag as DbDataRecord).ID == Convert.ToInt32(newImageID)) {
										selectedPBox = ctl as TablePictureBox;
										break;
									}
							if(selectedPBox == null)
								return;
							// newRect is in hall coordinates for the new ImageObj, while the
							// overlap test below uses panel coordinates.
							Rectangle newRect = new Rectangle(lastImage.Bounds.Left + CX, lastImage.Bounds.Top + CY, selectedPBox.BaseImage.Width, selectedPBox.BaseImage.Height);
							// The old image is hidden so that its own area does not block the
							// overlap test for its replacement.
							lastImage.SkipDraw = true;
							if(!CheckOtherRectangles(new Rectangle(lastImage.Bounds.Left, lastImage.Bounds.Top, newRect.Width, newRect.Height))) {
								QUAVORIXMessageBox.Show(Trl.T("The new image is not in a valid position, operation aborted"),
									Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
							ImageObj newImage = new ImageObj(this, selectedPBox.BaseImage, newRect, false);
							// A single-image table has nothing to stay continuous with, so the
							// shape check runs only for larger tables.
							if(tbl.ImageObjList.Count > 1) {
								string errorMessage = "";
								if(!tbl.CheckImageObjsContinuity(null, newRect, lastImage, out errorMessage)) {
									QUAVORIXMessageBox.Show(Trl.T("Cannot change image. The resulting polygon would be invalid"), "Error",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
							newImage.ImageID = newImageID;
							images.Add(newImage);
							tbl.RemoveImageObj(lastImage, true);
							tbl.AddImageObj(newImage);
							images.Remove(lastImage);
						}
					}
				}
			}
			finally {
				selectedTable = null;
				lastImage.SkipDraw = false;
				lastImage = null;
				pnlHallDesign.Invalidate();
			}
		}

		/// <summary>
		/// Creates a numbered copy of the table under the cursor, using images, and starts moving
		/// it from where the menu opened. MouseMove drags it with no button pressed, and the next
		/// left click keeps or discards it.
		/// </summary>
		private void DuplicateTableMenuClick(object sender, EventArgs e) {
			TableContainer tmp = selectedTable.Duplicate(images, GetNextValidTableNumber());
			DbDataRecord curr = tmp.GetDataRecord(CurrentHall.ID);
			DbDataRecord orig = selectedTable.GetDataRecord(CurrentHall.ID);
			RestaurantTablePropertiesForm.CopyRestaurantTableProperties(curr, orig);
			tables.Add(tmp);
			selectedTable = tmp;
			tableDuplicating = true;
			tableMovingLastPosition = popupMousePosition;
			discardedDeltaX = 0;
			discardedDeltaY = 0;
			pnlHallDesign.Invalidate();
		}

		/// <summary>
		/// One properties form is shared by every instance of this form; it is created on first use
		/// and can be replaced through the setter.
		/// </summary>
		static TablePropertiesForm valueRestaurantTablePropertiesForm;
		public static TablePropertiesForm RestaurantTablePropertiesForm {
			get {
				if(valueRestaurantTablePropertiesForm == null) {
					valueRestaurantTablePropertiesForm = new TablePropertiesForm();
				}
				return valueRestaurantTablePropertiesForm;
			}
			set { valueRestaurantTablePropertiesForm = value; }
		}

		private void SetTablePropertiesMenuClick(object sender, EventArgs e) {
			RestaurantTablePropertiesForm.SetTableProperties(this, selectedTable);
			selectedTable = null;
			lastImage = null;
			pnlHallDesign.Invalidate();
		}

		/// <summary>
		/// Clears the hall in memory only after confirmation; the database changes on save.
		/// </summary>
		private void ClearHallMenuClick(object sender, EventArgs e) {
			if(QUAVORIXMessageBox.Show(Trl.T("Are you really sure you want to clear all tables and decorative elements from the current hall?"),
				Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
				ClearHall();
				pnlHallDesign.Invalidate();
			}
		}

		/// <summary>
		/// Removes both kinds of floor and resets the zoom in the hall record. The container
		/// background is disposed by Paint's second branch on the next full repaint.
		/// </summary>
		private void ClearFloorMenuClick(object sender, EventArgs e) {
			_floorIconID = 0;
			CurrentHall["floor_icon_id"] = DBNull.Value;
			if(_floorBitmap != null)
				_floorBitmap.Dispose();
			_floorBitmap = null;
			CurrentHall["floor_bitmap_id"] = DBNull.Value;
			CurrentHall["floor_bitmap_zoom"] = 100;
			pnlFloorBitmapZoom.Visible = false;
		}

		/// <summary>
		/// Replaces the floor with a picture chosen in ChooseBitmapForm at 100 percent zoom.
		/// ClearFloorMenuClick runs first so a tiled floor icon does not remain.
		/// </summary>
		private void SelectFloorImageMenuClick(object sender, EventArgs e) {
			using(ChooseBitmapForm bitmapForm = new ChooseBitmapForm()) {
				Point pos = new Point(this.Left + this.Width / 2, this.Top + this.Height / 2);
				if(bitmapForm.GetBitmap(pos, null, false, false, false, 0) == DialogResult.OK) {
					if(bitmapForm.SelectedImageID > 0 && bitmapForm.SelectedImage != null) {
						ClearFloorMenuClick(sender, e);
						// The selected image becomes the floor bitmap, which this form disposes
						// when it is later replaced or cleared.
						_floorBitmap = (Bitmap)bitmapForm.SelectedImage;
						CurrentHall["floor_bitmap_id"] = bitmapForm.SelectedImageID;
						CurrentHall["floor_bitmap_zoom"] = 100;
						pnlFloorBitmapZoom.Visible = true;
						tbFloorBitmapZoom.Value = 100;
						DrawFloorWithBitmap();
						pnlHallDesign.BackColor = Color.Transparent;
					}
				}
			}
		}

		/// <summary>
		/// Queues every saved table and every saved decorative record for deletion, then empties
		/// both lists and removes the floor. Table images return null from GetDecorativeRecord or a
		/// record that is not queued, depending on ImageObj.
		/// </summary>
		private void ClearHall() {
			foreach(TableContainer tbl in tables) {
				DbDataRecord rec = tbl.GetDataRecord(CurrentHall.ID);
				if(rec != null && rec.ID > 0)
					DeletedTables.Add(rec);
			}
			foreach(ImageObj img in images) {
				DbDataRecord rec = img.GetDecorativeRecord(CurrentHall.ID);
				if(rec != null && rec.ID > 0)
					DeletedDecorativeElements.Add(rec);
			}
			tables.Clear();
			images.Clear();
			_floorIconID = 0;
			if(_floorBitmap != null)
				_floorBitmap.Dispose();
			_floorBitmap = null;
			CurrentHall["floor_icon_id"] = DBNull.Value;
			CurrentHall["floor_bitmap_id"] = DBNull.Value;
			CurrentHall["floor_bitmap_zoom"] = 100;
			pnlFloorBitmapZoom.Visible = false;
		}

		/// <summary>
		/// Table numbers must be unique without regard to case: "a1" clashes with "A1". tableToSkip
		/// lets a table keep its own number.
		/// </summary>
		public bool CheckValidTableNumber(string tableNumber, TableContainer tableToSkip) {
			bool valid = true;
			for(int i = 0; i < tables.Count && valid; i++) {
				TableContainer tbl = (TableContainer)tables[i];
				if(tbl == tableToSkip) continue;
				if(tbl.TableNumber.ToUpper() == tableNumber.ToUpper())
					valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Cursor position when the popup opened; a duplicate starts moving from here.
		/// </summary>
		Point popupMousePosition;
		/// <summary>
		/// Image under the cursor when the popup opened; the delete and change image commands act
		/// on it.
		/// </summary>
		ImageObj lastImage = null;
		/// <summary>
		/// Indexes follow the constructor's order: 0 delete table, 1 delete image, 2 change image,
		/// 3 duplicate, 4 properties, 5 clear hall, 6 clear floor, 7 select floor image. Hall-wide
		/// commands are enabled only when the menu is not opened on a table.
		/// </summary>
		private void mnuPopup_Popup(object sender, EventArgs e) {
			bool tableUnderCursor = false;
			popupMousePosition = GetCursorPosition();
			selectedTable = GetTableUnderCursor();
			tableUnderCursor = selectedTable != null;
			lastImage = GetCurrentImageObj(pnlHallDesign);
			mnuPopup.MenuItems[0].Enabled = tableUnderCursor;
			mnuPopup.MenuItems[1].Enabled = GetCurrentImageObj(pnlHallDesign) != null;
			mnuPopup.MenuItems[2].Enabled = GetCurrentImageObj(pnlHallDesign) != null;
			mnuPopup.MenuItems[3].Enabled = tableUnderCursor;
			mnuPopup.MenuItems[4].Enabled = tableUnderCursor;
			mnuPopup.MenuItems[5].Enabled = !tableUnderCursor;
			mnuPopup.MenuItems[6].Enabled = !tableUnderCursor;
			mnuPopup.MenuItems[7].Enabled = !tableUnderCursor;
			pnlHallDesign.Invalidate();
		}
		#endregion

		#region loading/saving methods
		/// <summary>
		/// Returns the current value, then decrements it: -1, -2, -3 and so on.
		/// </summary>
		public int GetTemporaryRecordID() {
			return temporaryRecordID--;
		}

		/// <summary>
		/// A TableID of 0 marks a table never stored, so it is inserted; otherwise it is updated.
		/// The record passed by reference is then handed back to the table.
		/// </summary>
		private void SaveTable(TableContainer table) {
			DbDataRecord r = table.GetDataRecord(CurrentHall.ID);
			if(table.TableID == 0)
				Globals.InsertRecord(ref r, true);
			else
				Globals.UpdateRecord(ref r);
			table.SetDataRecord(r);
		}

		/// <summary>
		/// Negative IDs come from GetTemporaryRecordID, so those elements are inserted and the
		/// others updated.
		/// </summary>
		private void SaveDecorativeElement(ImageObj obj) {
			DbDataRecord r = obj.GetDecorativeRecord(CurrentHall.ID);
			if(r.ID < 0)
				Globals.InsertRecord(ref r, true);
			else
				Globals.UpdateRecord(ref r);
		}
		#endregion

		#region framework methods
		private bool HallDesignForm_BeforeActionUpdate() {
			// Shows a warning when no hall is selected.
			if(CurrentHall == null) {
				QUAVORIXMessageBox.Show(Trl.T("No current hall"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return true;
			}
			return true;
		}

		/// <summary>
		/// Reloads the current hall. Lists, pending deletions and scroll offsets are reset first.
		/// Tables, texts and elements come from cached whole-table queries filtered by hall and
		/// table ID, while decorative elements are queried per hall on each call. A table whose
		/// polygon cannot be built is dropped and queued for deletion.
		/// </summary>
		private void ReadData(bool clearCache = false) {
			tables.Clear();
			images.Clear();

			DeletedDecorativeElements = new ArrayList();
			DeletedTables = new ArrayList();
			if(clearCache) {
				_restaurantTables = null;
				_textData = null;
				_elementsData = null;
			}

			CX = 0; hScrollBar.Value = 0;
			CY = 0; vScrollBar.Value = 0;
			prevCX = 0;
			prevCY = 0;
			if(CurrentHall == null) {
				pnlHallDesign.Invalidate();
				return;
			}
			// Tables with coordinates
			if(_restaurantTables == null) {
				_restaurantTables = Globals.SelectTable("SELECT * FROM restaurant_tables");
			}
			// Only rows whose HALL_ID matches the current hall become tables.
			foreach(DbDataRecord tableData in _restaurantTables.GetRecords().Where(x => Convert.ToInt32(x["HALL_ID"]) == CurrentHall.ID)) {
				if(_textData == null) {
					_textData = Globals.SelectTable("SELECT * FROM table_texts");
				}
				// The table's text rows are attached to its record as a child TABLE_TEXTS table
				// before the TableContainer is built from it.
				var table_texts = new DbDataTable("TABLE_TEXTS");
				var filteredRecords = _textData.GetRecords().Where(x => Convert.ToInt32(x["TABLE_ID"]) == tableData.ID).ToList();
				if(filteredRecords?.Count > 0) {
					foreach(var rec in filteredRecords) {
						table_texts.AddRecord(rec);
					}
				}
				tableData.AddTable(table_texts);
				TableContainer table = new TableContainer(this, tableData, textTableStructure);

				if(_elementsData == null) {
					_elementsData = Globals.SelectTable("SELECT * FROM tables_elements");
				}
				foreach(DbDataRecord elemData in _elementsData.GetRecords().Where(x => Convert.ToInt32(x["TABLE_ID"]) == table.TableID)) {
					// GetImageFromID throws InvalidOperationException when the icon is in no
					// palette tab.
					ImageObj obj = new ImageObj(
						this,
						GetImageFromID(Convert.ToInt32(elemData["ICON_ID"])),
						elemData, false);
					table.AddImageObj(obj, false);
					images.Add(obj);
				}
				tables.Add(table);
				try {
					table.UpdateTablePolygon();
				}
				catch(InvalidOperationException ex) {
					ArrayList toRemove = new ArrayList();
					foreach(ImageObj obj in images)
						if(GetTableFromImageObj(obj) == table)
							toRemove.Add(obj);
					foreach(ImageObj o in toRemove)
						images.Remove(o);
					tables.Remove(table);
					QUAVORIXMessageBox.Show(Trl.T("Cannot create table with ID: {0}\nTable will be removed\nException:\n{1}", tableData.ID, ex.Message),
						Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Queuing the unusable record makes HallModified true, and the next save
					// deletes it.
					DeletedTables.Add(tableData);
				}
			}

			// Decoraction elements (without coordinates)
			DbDataTable articlesData = Globals.SelectTable("SELECT * FROM decorative_elements WHERE hall_id = " + CurrentHall.ID);
			foreach(DbDataRecord elemData in articlesData) {
				ImageObj obj = new ImageObj(
					this,
					GetImageFromID(Convert.ToInt32(elemData["ICON_ID"])),
					elemData, true);
				images.Add(obj);
			}
			pnlHallDesign.Invalidate();
		}

		/// <summary>
		/// Searches every palette tab for a box whose record ID matches and returns a new full-size
		/// copy of its BaseImage. Throws when none matches, so RefreshIcons must have run first.
		/// </summary>
		private Image GetImageFromID(int ID) {
			for(int t = 0; t < tcComponents.TabPages.Count; t++) {
				for(int i = 0; i < tcComponents.TabPages[t].Controls.Count; i++) {
					TablePictureBox p = tcComponents.TabPages[t].Controls[i] as TablePictureBox;
					if(p != null && p.Tag != null && p.Tag is DbDataRecord && (p.Tag as DbDataRecord).ID == ID)
						return new Bitmap(p.BaseImage, p.BaseImage.Size);
				}
			}
			throw new InvalidOperationException("Unable to find image with ID: " + ID);
		}

		/// <summary>
		/// Cancels closing when modifications exist and the user does not confirm discarding them.
		/// </summary>
		private void HallDesignForm_Closing(object sender, CancelEventArgs e) {
			if(HallModified) {
				if(QUAVORIXMessageBox.Show(Trl.T("Hall design has been modified, do you want to close without saving?"), Trl.T("Question"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					e.Cancel = true;
			}
		}

		/// <summary>
		/// After confirmation, reloads the hall from the database with all caches dropped.
		/// </summary>
		private bool HallDesignForm_BeforeActionUndo() {
			if(HallModified) {
				if(QUAVORIXMessageBox.Show(Trl.T("Hall design has been modified, do you want to undo without saving?"), Trl.T("Question"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return false;
			}
			ReadData(true); //refresh data
			return true;
		}

		/// <summary>
		/// Saves in a fixed order: queued deletions first, then every table, then every image not
		/// owned by a table (decorative elements and walls), then the hall record with the chosen
		/// font size. The combo and the whole hall are then reread with caches cleared so the
		/// objects in memory match the stored rows.
		/// </summary>
		private void dbController_SaveExtraRecordData(DbDataRecord record) {
			DeleteRemovedDecorativeElements();
			DeleteTables();
			for(int i = 0; i < tables.Count; i++) {
				TableContainer p = tables[i] as TableContainer;
				SaveTable(p);
			}
			for(int i = 0; i < images.Count; i++) {
				ImageObj p = images[i] as ImageObj;
				if(GetTableFromImageObj(p) == null) {
					SaveDecorativeElement(p);
				}
			}
			CurrentHall["tab_num_font_size"] = ddlFontSize.EditValue;
			// The readonly field, added to the halls query, is marked Temporary before the hall
			// record is updated.
			CurrentHall.GetField("readonly").Temporary = true;
			Globals.UpdateRecord(ref CurrentHall);
			RefreshHallsCombo();
			ReadData(true);
		}

		private void DeleteRemovedDecorativeElements() {
			for(int i = 0; i < DeletedDecorativeElements.Count; i++)
				Globals.DeleteRecord((DbDataRecord)DeletedDecorativeElements[i]);
			DeletedDecorativeElements.Clear();
		}

		private void DeleteTables() {
			for(int i = 0; i < DeletedTables.Count; i++)
				Globals.DeleteRecord((DbDataRecord)DeletedTables[i]);
			DeletedTables.Clear();
		}

		/// <summary>
		/// False without a hall. True when the hall record changed, any table was never saved
		/// (TableID 0) or changed, any decorative image is new (negative ID) or changed, or any
		/// deletion is queued.
		/// </summary>
		private bool HallModified {
			get {
				if(CurrentHall == null)
					return false;
				if(CurrentHall.IsDataModified(null, false))
					return true;
				for(int i = 0; i < tables.Count; i++) {
					TableContainer p = tables[i] as TableContainer;
					if(p.TableID == 0) return true;
					if(p.GetDataRecord(CurrentHall.ID).IsDataModified(null, false))
						return true;
				}
				for(int i = 0; i < images.Count; i++) {
					ImageObj p = images[i] as ImageObj;
					if(GetTableFromImageObj(p) == null) {
						DbDataRecord r = p.GetDecorativeRecord(CurrentHall.ID);
						if(r.ID < 0 || r.IsDataModified(null, false))
							return true;
					}
				}
				if(DeletedDecorativeElements.Count > 0)
					return true;
				if(DeletedTables.Count > 0)
					return true;
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Every checked box on the Texts tab makes its text type visible on a new table; the Tag
		/// gives the type number.
		/// </summary>
		void SetTableAutoTexts(TableContainer table) {
			foreach(Control c in tabTexts.Controls) {
				var checkBox = c as DevExpress.XtraEditors.CheckEdit;
				if(checkBox != null && checkBox.Checked) {
					TableContainer.TextTypes type = TableContainer.GetTextTypeFromInt(Convert.ToInt32(c.Tag));
					table.SetTextVisible(type, true);
				}
			}
		}

		/// <summary>
		/// Shows a modal preview of the hall at a fixed panel size. The scroll offset is set to 0
		/// and the polygons shifted back for the preview, then restored afterwards. The form adds 6
		/// to the width and 49 to the height around the panel, which sits 20 pixels from the top.
		/// </summary>
		private void DoPreview(int width, int height, string title) {
			HallPreviewForm pf = new HallPreviewForm();
			pf.Width = width + 6; pf.Height = height + 20 + 29;
			pf.Text = title;
			pf.pnlPreview.Location = new Point(0, 20);
			int oldCX = CX;
			int oldCY = CY;
			CX = 0;
			CY = 0;
			UpdateTables();
			pf.pnlPreview.Width = width;
			pf.pnlPreview.Height = height;
			pf.pnlPreview.Paint += new PaintEventHandler(pnlPreview_Paint);
			pf.ShowDialog();
			pf.Dispose();
			//restore panel and parent form
			CX = oldCX;
			CY = oldCY;
			UpdateTables();
		}

		private void btnPreview800_Click(object sender, EventArgs e) {
			if(CurrentHall == null) {
				QUAVORIXMessageBox.Show(Trl.T("Please select a hall to display the preview"), Trl.T("Warning"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DoPreview(704, 513, Trl.T("Preview hall {0}: 800 x 600 (double click to close)", CurrentHall["CODE"]));
		}

		private void btnPreview1024_Click(object sender, EventArgs e) {
			if(CurrentHall == null) {
				QUAVORIXMessageBox.Show(Trl.T("Please select a hall to display the preview"), Trl.T("Warning"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DoPreview(928, 681, Trl.T("Preview hall {0}: 1024 x 768 (double click to close)", CurrentHall["CODE"]));
		}

		/// <summary>
		/// Rectangle from the origin to the furthest right and bottom edges over all images: images
		/// ending at x 500 and x 720 give a width of 720.
		/// </summary>
		private Rectangle GetHallBounds() {
			Rectangle rect = new Rectangle(0, 0, 0, 0);
			for(int i = 0; i < images.Count; i++) {
				ImageObj img = images[i] as ImageObj;
				if(img.ImageRect.AbsoluteRect.Right > rect.Right)
					rect.Width = img.ImageRect.AbsoluteRect.Right;
				if(img.ImageRect.AbsoluteRect.Bottom > rect.Bottom)
					rect.Height = img.ImageRect.AbsoluteRect.Bottom;
			}
			return rect;
		}

		/// <summary>
		/// Builds the preview once and keeps it as the panel background. When the hall fits, it is
		/// drawn at actual size and screen-captured. Otherwise, if the preview form asks for
		/// zooming out, the hall is drawn into a larger bitmap and shrunk to the panel.
		/// </summary>
		private void pnlPreview_Paint(object sender, PaintEventArgs e) {
			Panel pnlSource = sender as Panel;
			if(pnlSource.BackgroundImage == null) {
				bool zoomOut = ((HallPreviewForm)(pnlSource.Parent)).ZoomedOut;
				bool showGroups = ((HallPreviewForm)(pnlSource.Parent)).ShowGroups;
				Rectangle hall_rect = GetHallBounds();
				double zoom = 1;
				if(hall_rect.Width <= pnlSource.Width && hall_rect.Height <= pnlSource.Height)
					zoomOut = false;
				else {
					// Zoom uses the height ratio with a 10-pixel margin, or the width ratio when
					// that is smaller, capped at 1. A 704x513 panel and a 1400x600 hall give
					// 513/610 = 0.84, but 704/1400 is smaller, so zoom = 704/1410 = 0.499 and the
					// work bitmap is 1410x1027.
					zoom = pnlSource.Height / (double)(hall_rect.Height + 10);
					if(pnlSource.Width / (double)hall_rect.Width < zoom)
						zoom = pnlSource.Width / (double)(hall_rect.Width + 10);
					if(zoom > 1)
						zoom = 1;
				}

				if(zoomOut) {
					Image scaledImage = new Bitmap((int)(pnlSource.Width / zoom), (int)(pnlSource.Height / zoom));
					Graphics scaledG = Graphics.FromImage(scaledImage);
					// A floor icon is tiled, while a floor bitmap uses Clamp so it is not
					// repeated.
					if(_floorIconID != 0) {
						Image fiveScaled = GetImageFromID(_floorIconID);
						Image five = new Bitmap(scaledImage.Width, scaledImage.Height);
						TextureBrush br = new TextureBrush(fiveScaled, WrapMode.Tile);
						Graphics.FromImage(five).FillRectangle(br, 0, 0, scaledImage.Width, scaledImage.Height);
						scaledG.DrawImage(five, 0, 0);
					}
					else if(_floorBitmap != null) {
						Image five = new Bitmap(scaledImage.Width, scaledImage.Height);
						using(Bitmap zoomed = GetZoomedFloorBitmap())
						using(TextureBrush br = new TextureBrush(zoomed, WrapMode.Clamp))
							Graphics.FromImage(five).FillRectangle(br, 0, 0, scaledImage.Width, scaledImage.Height);
						scaledG.DrawImage(five, 0, 0);
					}
					DrawBackground(scaledG, hall_rect, false, showGroups);
					pnlSource.BackgroundImage = new Bitmap(scaledImage, pnlSource.Size);
					pnlSource.Invalidate();
				}
				else {
					Graphics g = Graphics.FromHwnd(pnlSource.Handle);
					if(_floorIconID != 0) {
						Image fiveScaled = GetImageFromID(_floorIconID);
						Image five = new Bitmap(pnlSource.Width, pnlSource.Height);
						TextureBrush br = new TextureBrush(fiveScaled, WrapMode.Tile);
						Graphics.FromImage(five).FillRectangle(br, 0, 0, pnlSource.Width, pnlSource.Height);
						g.DrawImage(five, 0, 0);
					}
					else if(_floorBitmap != null) {
						Image five = new Bitmap(pnlSource.Width, pnlSource.Height);
						using(Bitmap zoomed = GetZoomedFloorBitmap())
						using(TextureBrush br = new TextureBrush(zoomed, WrapMode.Clamp))
							Graphics.FromImage(five).FillRectangle(br, 0, 0, pnlSource.Width, pnlSource.Height);
						g.DrawImage(five, 0, 0);
					}
					DrawBackground(g, pnlSource.Bounds, false, showGroups);
					pnlSource.BackgroundImage = ScreenCapture.CaptureWindow(pnlSource.Handle);
					pnlSource.Invalidate();
				}
			}
		}

		/// <summary>
		/// Radio indexes 0 and 1 select Table and Image; any other index means Text.
		/// </summary>
		private enum MoveModes { Table, Image, Text }
		private MoveModes MoveMode {
			get {
				if(rgMoveMode.SelectedIndex == 0) return MoveModes.Table;
				else if(rgMoveMode.SelectedIndex == 1) return MoveModes.Image;
				return MoveModes.Text;
			}
		}

		/// <summary>
		/// Leaving Text mode drops a pending move of an existing text; a new text from the palette
		/// is kept.
		/// </summary>
		private void rgMoveMode_SelectedIndexChanged(object sender, EventArgs e) {
			if(MoveMode != MoveModes.Text) {
				if(movingText != null && movingText.OwnerTable != null)
					movingText = null;
			}
		}

		/// <summary>
		/// Trims the typed value and accepts only whole numbers from 1 to 999: " 14 " is stored as
		/// "14", while "0" or "12a" cancel the change.
		/// </summary>
		private void DropDownListFontSize_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
			string dr = e.NewValue.ToString().Trim();
			e.NewValue = dr;
			int n;
			bool isNumeric = int.TryParse(dr, out n) && (n >= 1 && n < 1000);
			e.Cancel = !(isNumeric);
		}

		/// <summary>
		/// Stores the slider's percentage in the hall record and redraws the floor at that zoom.
		/// </summary>
		private void tbFloorBitmapZoom_ValueChanged(object sender, EventArgs e) {
			if(CurrentHall != null) {
				CurrentHall["floor_bitmap_zoom"] = tbFloorBitmapZoom.Value;
				DrawFloorWithBitmap();
			}
		}

		/// <summary>
		/// Repaints the whole form each time it is activated.
		/// </summary>
		private void HallDesignForm_Refresh(object sender, EventArgs e) {
			this.Refresh();
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlHalls;
		private System.Windows.Forms.TabPage tabSimpleTables;
		private System.Windows.Forms.TabPage tabComplexTables;
		private System.Windows.Forms.TabPage tabDecorative;
		private System.Windows.Forms.TabControl tcComponents;
		private System.Windows.Forms.Panel pnlHallDesign;
		private System.Windows.Forms.Panel pnlHallDesignContainer;
		private System.Windows.Forms.TabPage tabWallPatterns;
		private System.Windows.Forms.HScrollBar hScrollBar;
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.ContextMenu mnuPopup;
		private System.Windows.Forms.TabPage tabTexts;
		private DevExpress.XtraEditors.CheckEdit chkDescription;
		private DevExpress.XtraEditors.CheckEdit chkOpenBills;
		private DevExpress.XtraEditors.CheckEdit chkOperatorCode;
		private DevExpress.XtraEditors.CheckEdit chkOperatorCodeDescription;
		private DevExpress.XtraEditors.CheckEdit chkSubtotalRounded;
		private DevExpress.XtraEditors.CheckEdit chkSubtotal;
		private DevExpress.XtraEditors.SimpleButton btnPreview800;
		private DevExpress.XtraEditors.SimpleButton btnPreview1024;
		private System.Windows.Forms.TabPage tabFloorPatterns;
		private DevExpress.XtraEditors.CheckEdit chkCustomerName;
		private DevExpress.XtraEditors.CheckEdit chkCreationDate;
		private DevExpress.XtraEditors.CheckEdit chkCreationTime;
		private DevExpress.XtraEditors.CheckEdit chkNumGuests;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCurrentHall;
		private QUAVORIX.Admin.Components.DbComboBox cbCurrentHall;
		private DevExpress.XtraEditors.RadioGroup rgMoveMode;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMoveMode;
		private DevExpress.XtraEditors.CheckEdit chkSubtotalAfterPromo;
		private DevExpress.XtraEditors.CheckEdit chkSubtotalRoundedAfterPromo;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lFontSize;
		public DevExpress.XtraEditors.ComboBoxEdit ddlFontSize;
		private System.Windows.Forms.Panel pnlFloorBitmapZoom;
		private DevExpress.XtraEditors.ZoomTrackBarControl tbFloorBitmapZoom;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFloorBitmapZoom;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides layout, this connects every handler the form relies on:
		/// dbController.SaveExtraRecordData to the save routine, drop and mouse events of
		/// pnlHallDesign (which has AllowDrop set), the scroll bars, the popup and the Texts tab
		/// checkboxes, whose Tag strings give their text type numbers.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HallDesignForm));
			this.pnlHalls = new System.Windows.Forms.Panel();
			this.pnlFloorBitmapZoom = new System.Windows.Forms.Panel();
			this.tbFloorBitmapZoom = new DevExpress.XtraEditors.ZoomTrackBarControl();
			this.lblFloorBitmapZoom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lFontSize = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.ddlFontSize = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblMoveMode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.rgMoveMode = new DevExpress.XtraEditors.RadioGroup();
			this.cbCurrentHall = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblCurrentHall = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.tcComponents = new System.Windows.Forms.TabControl();
			this.tabSimpleTables = new System.Windows.Forms.TabPage();
			this.tabComplexTables = new System.Windows.Forms.TabPage();
			this.tabTexts = new System.Windows.Forms.TabPage();
			this.chkSubtotalAfterPromo = new DevExpress.XtraEditors.CheckEdit();
			this.chkSubtotalRoundedAfterPromo = new DevExpress.XtraEditors.CheckEdit();
			this.chkCreationTime = new DevExpress.XtraEditors.CheckEdit();
			this.chkCreationDate = new DevExpress.XtraEditors.CheckEdit();
			this.chkCustomerName = new DevExpress.XtraEditors.CheckEdit();
			this.chkSubtotal = new DevExpress.XtraEditors.CheckEdit();
			this.chkSubtotalRounded = new DevExpress.XtraEditors.CheckEdit();
			this.chkOperatorCodeDescription = new DevExpress.XtraEditors.CheckEdit();
			this.chkOperatorCode = new DevExpress.XtraEditors.CheckEdit();
			this.chkOpenBills = new DevExpress.XtraEditors.CheckEdit();
			this.chkDescription = new DevExpress.XtraEditors.CheckEdit();
			this.chkNumGuests = new DevExpress.XtraEditors.CheckEdit();
			this.tabDecorative = new System.Windows.Forms.TabPage();
			this.tabWallPatterns = new System.Windows.Forms.TabPage();
			this.tabFloorPatterns = new System.Windows.Forms.TabPage();
			this.pnlHallDesign = new System.Windows.Forms.Panel();
			this.mnuPopup = new System.Windows.Forms.ContextMenu();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.pnlHallDesignContainer = new System.Windows.Forms.Panel();
			this.btnPreview800 = new DevExpress.XtraEditors.SimpleButton();
			this.btnPreview1024 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			this.pnlHalls.SuspendLayout();
			this.pnlFloorBitmapZoom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbFloorBitmapZoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbFloorBitmapZoom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ddlFontSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgMoveMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrentHall.Properties)).BeginInit();
			this.tcComponents.SuspendLayout();
			this.tabTexts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotalAfterPromo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotalRoundedAfterPromo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreationTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreationDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCustomerName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotal.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotalRounded.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOperatorCodeDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOperatorCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenBills.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNumGuests.Properties)).BeginInit();
			this.pnlHallDesign.SuspendLayout();
			this.pnlHallDesignContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.btnPreview1024);
			this.pnlControls.Controls.Add(this.pnlHalls);
			this.pnlControls.Controls.Add(this.btnPreview800);
			this.pnlControls.Controls.Add(this.pnlHallDesignContainer);
			this.pnlControls.Location = new System.Drawing.Point(0, 0);
			this.pnlControls.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.pnlControls.LookAndFeel.UseDefaultLookAndFeel = false;
			this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
			this.pnlControls.Size = new System.Drawing.Size(988, 561);
			// 
			// dbController
			// 
			this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
			// 
			// pnlHalls
			// 
			this.pnlHalls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlHalls.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlHalls.Controls.Add(this.pnlFloorBitmapZoom);
			this.pnlHalls.Controls.Add(this.lFontSize);
			this.pnlHalls.Controls.Add(this.ddlFontSize);
			this.pnlHalls.Controls.Add(this.lblMoveMode);
			this.pnlHalls.Controls.Add(this.rgMoveMode);
			this.pnlHalls.Controls.Add(this.cbCurrentHall);
			this.pnlHalls.Controls.Add(this.lblCurrentHall);
			this.pnlHalls.Location = new System.Drawing.Point(0, 0);
			this.pnlHalls.Margin = new System.Windows.Forms.Padding(2);
			this.pnlHalls.Name = "pnlHalls";
			this.pnlHalls.Size = new System.Drawing.Size(988, 73);
			this.pnlHalls.TabIndex = 0;
			// 
			// pnlFloorBitmapZoom
			// 
			this.pnlFloorBitmapZoom.Controls.Add(this.tbFloorBitmapZoom);
			this.pnlFloorBitmapZoom.Controls.Add(this.lblFloorBitmapZoom);
			this.pnlFloorBitmapZoom.Location = new System.Drawing.Point(0, 33);
			this.pnlFloorBitmapZoom.Name = "pnlFloorBitmapZoom";
			this.pnlFloorBitmapZoom.Size = new System.Drawing.Size(589, 40);
			this.pnlFloorBitmapZoom.TabIndex = 18;
			this.pnlFloorBitmapZoom.Visible = false;
			// 
			// tbFloorBitmapZoom
			// 
			this.tbFloorBitmapZoom.EditValue = 100;
			this.tbFloorBitmapZoom.Location = new System.Drawing.Point(173, 9);
			this.tbFloorBitmapZoom.Name = "tbFloorBitmapZoom";
			this.tbFloorBitmapZoom.Properties.Maximum = 500;
			this.tbFloorBitmapZoom.Properties.Middle = 255;
			this.tbFloorBitmapZoom.Properties.Minimum = 10;
			this.tbFloorBitmapZoom.Size = new System.Drawing.Size(401, 22);
			this.tbFloorBitmapZoom.TabIndex = 2;
			this.tbFloorBitmapZoom.Value = 100;
			this.tbFloorBitmapZoom.ValueChanged += new System.EventHandler(this.tbFloorBitmapZoom_ValueChanged);
			// 
			// lblFloorBitmapZoom
			// 
			this.lblFloorBitmapZoom.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblFloorBitmapZoom.Appearance.Options.UseFont = true;
			this.lblFloorBitmapZoom.Appearance.Options.UseTextOptions = true;
			this.lblFloorBitmapZoom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblFloorBitmapZoom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblFloorBitmapZoom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblFloorBitmapZoom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblFloorBitmapZoom.Location = new System.Drawing.Point(9, 6);
			this.lblFloorBitmapZoom.Margin = new System.Windows.Forms.Padding(2);
			this.lblFloorBitmapZoom.Name = "lblFloorBitmapZoom";
			this.lblFloorBitmapZoom.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblFloorBitmapZoom.Size = new System.Drawing.Size(157, 26);
			this.lblFloorBitmapZoom.TabIndex = 1;
			this.lblFloorBitmapZoom.Text = "Floor image zoom:";
			this.lblFloorBitmapZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lFontSize
			// 
			this.lFontSize.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lFontSize.Appearance.Options.UseBackColor = true;
			this.lFontSize.Appearance.Options.UseTextOptions = true;
			this.lFontSize.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lFontSize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lFontSize.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lFontSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lFontSize.Location = new System.Drawing.Point(402, 5);
			this.lFontSize.Name = "lFontSize";
			this.lFontSize.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lFontSize.Size = new System.Drawing.Size(89, 26);
			this.lFontSize.TabIndex = 16;
			this.lFontSize.Text = "Font size";
			this.lFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ddlFontSize
			// 
			this.ddlFontSize.EditValue = "";
			this.ddlFontSize.Location = new System.Drawing.Point(499, 7);
			this.ddlFontSize.Name = "ddlFontSize";
			this.ddlFontSize.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.ddlFontSize.Properties.Appearance.Options.UseFont = true;
			this.ddlFontSize.Properties.AutoComplete = false;
			this.ddlFontSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ddlFontSize.Properties.Items.AddRange(new object[] {
				8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72});
			this.ddlFontSize.Properties.PopupSizeable = true;
			this.ddlFontSize.Size = new System.Drawing.Size(75, 26);
			this.ddlFontSize.TabIndex = 17;
			this.ddlFontSize.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.DropDownListFontSize_EditValueChanging);
			// 
			// lblMoveMode
			// 
			this.lblMoveMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMoveMode.Appearance.Options.UseTextOptions = true;
			this.lblMoveMode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblMoveMode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblMoveMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblMoveMode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblMoveMode.Location = new System.Drawing.Point(579, 8);
			this.lblMoveMode.Margin = new System.Windows.Forms.Padding(2);
			this.lblMoveMode.Name = "lblMoveMode";
			this.lblMoveMode.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblMoveMode.Size = new System.Drawing.Size(110, 26);
			this.lblMoveMode.TabIndex = 3;
			this.lblMoveMode.Text = "Move mode:";
			this.lblMoveMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// rgMoveMode
			// 
			this.rgMoveMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.rgMoveMode.EditValue = 1D;
			this.rgMoveMode.Location = new System.Drawing.Point(693, 3);
			this.rgMoveMode.Margin = new System.Windows.Forms.Padding(2);
			this.rgMoveMode.Name = "rgMoveMode";
			this.rgMoveMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1D, "Table"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(2D, "Image"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(3D, "Text")});
			this.rgMoveMode.Size = new System.Drawing.Size(286, 42);
			this.rgMoveMode.TabIndex = 2;
			this.rgMoveMode.SelectedIndexChanged += new System.EventHandler(this.rgMoveMode_SelectedIndexChanged);
			// 
			// cbCurrentHall
			// 
			this.cbCurrentHall.ComboFillSql = new string[] {
				"SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
				"FROM tablename",
				"ORDER BY code"};
			this.cbCurrentHall.DbController = null;
			this.cbCurrentHall.DbFieldName = null;
			this.cbCurrentHall.LabelControl = this.lblCurrentHall;
			this.cbCurrentHall.Location = new System.Drawing.Point(173, 7);
			this.cbCurrentHall.Margin = new System.Windows.Forms.Padding(2);
			this.cbCurrentHall.Name = "cbCurrentHall";
			this.cbCurrentHall.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.cbCurrentHall.Properties.Appearance.Options.UseFont = true;
			this.cbCurrentHall.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCurrentHall.Properties.PopupSizeable = true;
			this.cbCurrentHall.Size = new System.Drawing.Size(222, 26);
			this.cbCurrentHall.TabIndex = 1;
			this.cbCurrentHall.SelectedIndexChanged += new System.EventHandler(this.cbCurrentHall_SelectedIndexChanged);
			this.cbCurrentHall.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbCurrentHall_DrawItem);
			// 
			// lblCurrentHall
			// 
			this.lblCurrentHall.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblCurrentHall.Appearance.Options.UseFont = true;
			this.lblCurrentHall.Appearance.Options.UseTextOptions = true;
			this.lblCurrentHall.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrentHall.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCurrentHall.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCurrentHall.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCurrentHall.Location = new System.Drawing.Point(9, 6);
			this.lblCurrentHall.Margin = new System.Windows.Forms.Padding(2);
			this.lblCurrentHall.Name = "lblCurrentHall";
			this.lblCurrentHall.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblCurrentHall.Size = new System.Drawing.Size(157, 26);
			this.lblCurrentHall.TabIndex = 0;
			this.lblCurrentHall.Text = "Current hall:";
			this.lblCurrentHall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcComponents
			// 
			this.tcComponents.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left);
			this.tcComponents.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tcComponents.Controls.Add(this.tabSimpleTables);
			this.tcComponents.Controls.Add(this.tabComplexTables);
			this.tcComponents.Controls.Add(this.tabTexts);
			this.tcComponents.Controls.Add(this.tabDecorative);
			this.tcComponents.Controls.Add(this.tabWallPatterns);
			this.tcComponents.Controls.Add(this.tabFloorPatterns);
			this.tcComponents.ItemSize = new System.Drawing.Size(151, 18);
			this.tcComponents.Location = new System.Drawing.Point(0, 74);
			this.tcComponents.Margin = new System.Windows.Forms.Padding(2);
			this.tcComponents.Multiline = true;
			this.tcComponents.Name = "tcComponents";
			this.tcComponents.SelectedIndex = 0;
			this.tcComponents.Size = new System.Drawing.Size(174, 407);
			this.tcComponents.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tcComponents.TabIndex = 1;
			this.tcComponents.SelectedIndexChanged += new System.EventHandler(this.tcComponents_SelectedIndexChanged);
			// 
			// tabSimpleTables
			// 
			this.tabSimpleTables.AutoScroll = true;
			this.tabSimpleTables.Location = new System.Drawing.Point(4, 127);
			this.tabSimpleTables.Margin = new System.Windows.Forms.Padding(2);
			this.tabSimpleTables.Name = "tabSimpleTables";
			this.tabSimpleTables.Size = new System.Drawing.Size(166, 276);
			this.tabSimpleTables.TabIndex = 0;
			this.tabSimpleTables.Text = "Simple Tables";
			// 
			// tabComplexTables
			// 
			this.tabComplexTables.AutoScroll = true;
			this.tabComplexTables.Location = new System.Drawing.Point(4, 127);
			this.tabComplexTables.Margin = new System.Windows.Forms.Padding(2);
			this.tabComplexTables.Name = "tabComplexTables";
			this.tabComplexTables.Size = new System.Drawing.Size(166, 276);
			this.tabComplexTables.TabIndex = 1;
			this.tabComplexTables.Text = "Complex Tables";
			// 
			// tabTexts
			// 
			this.tabTexts.AutoScroll = true;
			this.tabTexts.Controls.Add(this.chkSubtotalAfterPromo);
			this.tabTexts.Controls.Add(this.chkSubtotalRoundedAfterPromo);
			this.tabTexts.Controls.Add(this.chkCreationTime);
			this.tabTexts.Controls.Add(this.chkCreationDate);
			this.tabTexts.Controls.Add(this.chkCustomerName);
			this.tabTexts.Controls.Add(this.chkSubtotal);
			this.tabTexts.Controls.Add(this.chkSubtotalRounded);
			this.tabTexts.Controls.Add(this.chkOperatorCodeDescription);
			this.tabTexts.Controls.Add(this.chkOperatorCode);
			this.tabTexts.Controls.Add(this.chkOpenBills);
			this.tabTexts.Controls.Add(this.chkDescription);
			this.tabTexts.Controls.Add(this.chkNumGuests);
			this.tabTexts.Location = new System.Drawing.Point(4, 127);
			this.tabTexts.Margin = new System.Windows.Forms.Padding(2);
			this.tabTexts.Name = "tabTexts";
			this.tabTexts.Size = new System.Drawing.Size(166, 276);
			this.tabTexts.TabIndex = 4;
			this.tabTexts.Text = "Table texts";
			// 
			// chkSubtotalAfterPromo
			// 
			this.chkSubtotalAfterPromo.Location = new System.Drawing.Point(9, 248);
			this.chkSubtotalAfterPromo.Margin = new System.Windows.Forms.Padding(2);
			this.chkSubtotalAfterPromo.Name = "chkSubtotalAfterPromo";
			this.chkSubtotalAfterPromo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkSubtotalAfterPromo.Properties.Caption = "Subtotal after promo";
			this.chkSubtotalAfterPromo.Size = new System.Drawing.Size(215, 21);
			this.chkSubtotalAfterPromo.TabIndex = 7;
			this.chkSubtotalAfterPromo.Tag = "18";
			this.chkSubtotalAfterPromo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkSubtotalAfterPromo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkSubtotalAfterPromo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkSubtotalRoundedAfterPromo
			// 
			this.chkSubtotalRoundedAfterPromo.Location = new System.Drawing.Point(9, 215);
			this.chkSubtotalRoundedAfterPromo.Margin = new System.Windows.Forms.Padding(2);
			this.chkSubtotalRoundedAfterPromo.Name = "chkSubtotalRoundedAfterPromo";
			this.chkSubtotalRoundedAfterPromo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkSubtotalRoundedAfterPromo.Properties.Caption = "Subtotal rounded after promo";
			this.chkSubtotalRoundedAfterPromo.Size = new System.Drawing.Size(215, 21);
			this.chkSubtotalRoundedAfterPromo.TabIndex = 6;
			this.chkSubtotalRoundedAfterPromo.Tag = "17";
			this.chkSubtotalRoundedAfterPromo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkSubtotalRoundedAfterPromo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkSubtotalRoundedAfterPromo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkCreationTime
			// 
			this.chkCreationTime.Location = new System.Drawing.Point(9, 347);
			this.chkCreationTime.Margin = new System.Windows.Forms.Padding(2);
			this.chkCreationTime.Name = "chkCreationTime";
			this.chkCreationTime.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkCreationTime.Properties.Caption = "Creation Time";
			this.chkCreationTime.Size = new System.Drawing.Size(215, 21);
			this.chkCreationTime.TabIndex = 10;
			this.chkCreationTime.Tag = "10";
			this.chkCreationTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkCreationTime.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkCreationTime.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkCreationDate
			// 
			this.chkCreationDate.Location = new System.Drawing.Point(9, 314);
			this.chkCreationDate.Margin = new System.Windows.Forms.Padding(2);
			this.chkCreationDate.Name = "chkCreationDate";
			this.chkCreationDate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkCreationDate.Properties.Caption = "Creation Date";
			this.chkCreationDate.Size = new System.Drawing.Size(215, 21);
			this.chkCreationDate.TabIndex = 9;
			this.chkCreationDate.Tag = "9";
			this.chkCreationDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkCreationDate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkCreationDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkCustomerName
			// 
			this.chkCustomerName.Location = new System.Drawing.Point(9, 280);
			this.chkCustomerName.Margin = new System.Windows.Forms.Padding(2);
			this.chkCustomerName.Name = "chkCustomerName";
			this.chkCustomerName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkCustomerName.Properties.Caption = "Customer name";
			this.chkCustomerName.Size = new System.Drawing.Size(215, 21);
			this.chkCustomerName.TabIndex = 8;
			this.chkCustomerName.Tag = "8";
			this.chkCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkCustomerName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkCustomerName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkSubtotal
			// 
			this.chkSubtotal.Location = new System.Drawing.Point(9, 182);
			this.chkSubtotal.Margin = new System.Windows.Forms.Padding(2);
			this.chkSubtotal.Name = "chkSubtotal";
			this.chkSubtotal.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkSubtotal.Properties.Caption = "Subtotal";
			this.chkSubtotal.Size = new System.Drawing.Size(215, 21);
			this.chkSubtotal.TabIndex = 5;
			this.chkSubtotal.Tag = "7";
			this.chkSubtotal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkSubtotal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkSubtotal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkSubtotalRounded
			// 
			this.chkSubtotalRounded.Location = new System.Drawing.Point(9, 149);
			this.chkSubtotalRounded.Margin = new System.Windows.Forms.Padding(2);
			this.chkSubtotalRounded.Name = "chkSubtotalRounded";
			this.chkSubtotalRounded.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkSubtotalRounded.Properties.Caption = "Subtotal rounded";
			this.chkSubtotalRounded.Size = new System.Drawing.Size(215, 21);
			this.chkSubtotalRounded.TabIndex = 4;
			this.chkSubtotalRounded.Tag = "6";
			this.chkSubtotalRounded.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkSubtotalRounded.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkSubtotalRounded.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkOperatorCodeDescription
			// 
			this.chkOperatorCodeDescription.Location = new System.Drawing.Point(9, 116);
			this.chkOperatorCodeDescription.Margin = new System.Windows.Forms.Padding(2);
			this.chkOperatorCodeDescription.Name = "chkOperatorCodeDescription";
			this.chkOperatorCodeDescription.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkOperatorCodeDescription.Properties.Caption = "Curr.operator code, desc.";
			this.chkOperatorCodeDescription.Size = new System.Drawing.Size(215, 21);
			this.chkOperatorCodeDescription.TabIndex = 3;
			this.chkOperatorCodeDescription.Tag = "5";
			this.chkOperatorCodeDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkOperatorCodeDescription.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkOperatorCodeDescription.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkOperatorCode
			// 
			this.chkOperatorCode.Location = new System.Drawing.Point(9, 83);
			this.chkOperatorCode.Margin = new System.Windows.Forms.Padding(2);
			this.chkOperatorCode.Name = "chkOperatorCode";
			this.chkOperatorCode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkOperatorCode.Properties.Caption = "Curr.operator code";
			this.chkOperatorCode.Size = new System.Drawing.Size(215, 21);
			this.chkOperatorCode.TabIndex = 2;
			this.chkOperatorCode.Tag = "4";
			this.chkOperatorCode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkOperatorCode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkOperatorCode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkOpenBills
			// 
			this.chkOpenBills.Location = new System.Drawing.Point(9, 50);
			this.chkOpenBills.Margin = new System.Windows.Forms.Padding(2);
			this.chkOpenBills.Name = "chkOpenBills";
			this.chkOpenBills.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkOpenBills.Properties.Caption = "Open bills";
			this.chkOpenBills.Size = new System.Drawing.Size(215, 21);
			this.chkOpenBills.TabIndex = 1;
			this.chkOpenBills.Tag = "3";
			this.chkOpenBills.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkOpenBills.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkOpenBills.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkDescription
			// 
			this.chkDescription.Location = new System.Drawing.Point(9, 17);
			this.chkDescription.Margin = new System.Windows.Forms.Padding(2);
			this.chkDescription.Name = "chkDescription";
			this.chkDescription.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkDescription.Properties.Caption = "Description";
			this.chkDescription.Size = new System.Drawing.Size(215, 21);
			this.chkDescription.TabIndex = 0;
			this.chkDescription.Tag = "2";
			this.chkDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkDescription.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkDescription.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// chkNumGuests
			// 
			this.chkNumGuests.Location = new System.Drawing.Point(9, 380);
			this.chkNumGuests.Margin = new System.Windows.Forms.Padding(2);
			this.chkNumGuests.Name = "chkNumGuests";
			this.chkNumGuests.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.chkNumGuests.Properties.Caption = "Num.Guests";
			this.chkNumGuests.Size = new System.Drawing.Size(215, 21);
			this.chkNumGuests.TabIndex = 11;
			this.chkNumGuests.Tag = "11";
			this.chkNumGuests.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseDown);
			this.chkNumGuests.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseMove);
			this.chkNumGuests.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkbox_MouseUp);
			// 
			// tabDecorative
			// 
			this.tabDecorative.AutoScroll = true;
			this.tabDecorative.Location = new System.Drawing.Point(4, 127);
			this.tabDecorative.Margin = new System.Windows.Forms.Padding(2);
			this.tabDecorative.Name = "tabDecorative";
			this.tabDecorative.Size = new System.Drawing.Size(166, 276);
			this.tabDecorative.TabIndex = 2;
			this.tabDecorative.Text = "Decorative";
			// 
			// tabWallPatterns
			// 
			this.tabWallPatterns.AutoScroll = true;
			this.tabWallPatterns.Location = new System.Drawing.Point(4, 127);
			this.tabWallPatterns.Margin = new System.Windows.Forms.Padding(2);
			this.tabWallPatterns.Name = "tabWallPatterns";
			this.tabWallPatterns.Size = new System.Drawing.Size(166, 276);
			this.tabWallPatterns.TabIndex = 3;
			this.tabWallPatterns.Text = "Wall patterns";
			// 
			// tabFloorPatterns
			// 
			this.tabFloorPatterns.AutoScroll = true;
			this.tabFloorPatterns.Location = new System.Drawing.Point(4, 127);
			this.tabFloorPatterns.Margin = new System.Windows.Forms.Padding(2);
			this.tabFloorPatterns.Name = "tabFloorPatterns";
			this.tabFloorPatterns.Size = new System.Drawing.Size(166, 276);
			this.tabFloorPatterns.TabIndex = 5;
			this.tabFloorPatterns.Text = "Floor patterns";
			// 
			// pnlHallDesign
			// 
			this.pnlHallDesign.AllowDrop = true;
			this.pnlHallDesign.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.pnlHallDesign.BackColor = System.Drawing.SystemColors.Control;
			this.pnlHallDesign.ContextMenu = this.mnuPopup;
			this.pnlHallDesign.Controls.Add(this.vScrollBar);
			this.pnlHallDesign.Controls.Add(this.hScrollBar);
			this.pnlHallDesign.Location = new System.Drawing.Point(0, 0);
			this.pnlHallDesign.Margin = new System.Windows.Forms.Padding(2);
			this.pnlHallDesign.Name = "pnlHallDesign";
			this.pnlHallDesign.Size = new System.Drawing.Size(813, 482);
			this.pnlHallDesign.TabIndex = 2;
			this.pnlHallDesign.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlHallDesign_DragDrop);
			this.pnlHallDesign.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlHallDesign_DragEnter);
			this.pnlHallDesign.DragOver += new System.Windows.Forms.DragEventHandler(this.pnlHallDesign_DragOver);
			this.pnlHallDesign.DragLeave += new System.EventHandler(this.pnlHallDesign_DragLeave);
			this.pnlHallDesign.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHallDesign_Paint);
			this.pnlHallDesign.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHallDesign_MouseDown);
			this.pnlHallDesign.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHallDesign_MouseMove);
			this.pnlHallDesign.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlHallDesign_MouseUp);
			// 
			// mnuPopup
			// 
			this.mnuPopup.Popup += new System.EventHandler(this.mnuPopup_Popup);
			// 
			// vScrollBar
			// 
			this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right);
			this.vScrollBar.LargeChange = 100;
			this.vScrollBar.Location = new System.Drawing.Point(794, 0);
			this.vScrollBar.Maximum = 1000;
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(24, 463);
			this.vScrollBar.SmallChange = 10;
			this.vScrollBar.TabIndex = 1;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.hScrollBar.LargeChange = 100;
			this.hScrollBar.Location = new System.Drawing.Point(0, 466);
			this.hScrollBar.Maximum = 1000;
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Size = new System.Drawing.Size(813, 21);
			this.hScrollBar.SmallChange = 10;
			this.hScrollBar.TabIndex = 0;
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
			// 
			// pnlHallDesignContainer
			// 
			this.pnlHallDesignContainer.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.pnlHallDesignContainer.BackColor = System.Drawing.SystemColors.Control;
			this.pnlHallDesignContainer.Controls.Add(this.pnlHallDesign);
			this.pnlHallDesignContainer.Location = new System.Drawing.Point(174, 74);
			this.pnlHallDesignContainer.Margin = new System.Windows.Forms.Padding(2);
			this.pnlHallDesignContainer.Name = "pnlHallDesignContainer";
			this.pnlHallDesignContainer.Size = new System.Drawing.Size(813, 482);
			this.pnlHallDesignContainer.TabIndex = 2;
			// 
			// btnPreview800
			// 
			this.btnPreview800.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnPreview800.Location = new System.Drawing.Point(0, 527);
			this.btnPreview800.Margin = new System.Windows.Forms.Padding(2);
			this.btnPreview800.Name = "btnPreview800";
			this.btnPreview800.Size = new System.Drawing.Size(86, 34);
			this.btnPreview800.TabIndex = 3;
			this.btnPreview800.Text = "Prev. 800 x 600";
			this.btnPreview800.Click += new System.EventHandler(this.btnPreview800_Click);
			// 
			// btnPreview1024
			// 
			this.btnPreview1024.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnPreview1024.Location = new System.Drawing.Point(86, 527);
			this.btnPreview1024.Margin = new System.Windows.Forms.Padding(2);
			this.btnPreview1024.Name = "btnPreview1024";
			this.btnPreview1024.Size = new System.Drawing.Size(86, 34);
			this.btnPreview1024.TabIndex = 4;
			this.btnPreview1024.Text = "Prev. 1024 x 768";
			this.btnPreview1024.Click += new System.EventHandler(this.btnPreview1024_Click);
			// 
			// HallDesignForm
			// 
			this.AutoResize = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(988, 561);
			this.Controls.Add(this.tcComponents);
			this.EnableToolbarClean = false;
			this.EnableToolbarDelete = false;
			this.EnableToolbarInsert = false;
			this.EnableToolbarSearch = false;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.ListSize = 215;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MenuText = "Hall design";
			this.MinimumSize = new System.Drawing.Size(640, 517);
			this.Name = "HallDesignForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Table service";
			this.RibbonPageName = "Shops";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hall design";
			this.BeforeActionUndo += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.HallDesignForm_BeforeActionUndo);
			this.BeforeActionUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.HallDesignForm_BeforeActionUpdate);
			this.Activated += new System.EventHandler(this.HallDesignForm_Refresh);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.HallDesignForm_Closing);
			this.Load += new System.EventHandler(this.HallDesignForm_Load);
			this.Controls.SetChildIndex(this.pnlControls, 0);
			this.Controls.SetChildIndex(this.tcComponents, 0);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			this.pnlHalls.ResumeLayout(false);
			this.pnlFloorBitmapZoom.ResumeLayout(false);
			this.pnlFloorBitmapZoom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbFloorBitmapZoom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbFloorBitmapZoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ddlFontSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgMoveMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrentHall.Properties)).EndInit();
			this.tcComponents.ResumeLayout(false);
			this.tabTexts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotalAfterPromo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotalRoundedAfterPromo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreationTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreationDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCustomerName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotal.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSubtotalRounded.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOperatorCodeDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOperatorCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOpenBills.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNumGuests.Properties)).EndInit();
			this.pnlHallDesign.ResumeLayout(false);
			this.pnlHallDesignContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Dragged or wall picture paired with the icon record ID, which is 0 when the source
		/// palette box carried no record.
		/// </summary>
		public class ExtImage

		{
			public int ImageID;
			public Image Picture;

			public ExtImage(Image picture, int imageID) {
				Picture = picture;
				ImageID = imageID;
			}
		}

		/// <summary>
		/// Drag state for an image already in the hall. CurrentTable is null for decorative images,
		/// so DragDrop updates their decorative record instead of a table record.
		/// </summary>
		class MovingTableImageObject
		{
			public TableContainer CurrentTable;
			public ImageObj CurrentImageObj;
		}

		/// <summary>
		/// Drag payload for table texts. OwnerTable is null for a new text from a checkbox and set
		/// for a text already on a table.
		/// </summary>
		class TextMoveStructure
		{
			public TableContainer OwnerTable;
			public TableContainer.TextTypes TextType = TableContainer.TextTypes.Description;
			public Rectangle TextRectangle = Rectangle.Empty;
			/// <summary>
			/// Short placeholder label measured in DragEnter to size the box of a new text; types
			/// without a label fall back to the enum name.
			/// </summary>
			public string Text {
				get {
					switch(TextType) {
						case TableContainer.TextTypes.Description:
							return "description";
						case TableContainer.TextTypes.CurrentOperatorCode:
							return "op.code";
						case TableContainer.TextTypes.CurrentOperatorCodeDescription:
							return "op.code desc";
						case TableContainer.TextTypes.OpenedBills:
							return "bills";
						case TableContainer.TextTypes.Subtotal:
							return "subtotal";
						case TableContainer.TextTypes.SubtotalRounded:
							return "subtotal (r)";
						case TableContainer.TextTypes.SubtotalAfterPromo:
							return "subtotal a-p";
						case TableContainer.TextTypes.SubtotalRoundedAfterPromo:
							return "subtotal (r) a-p";
						case TableContainer.TextTypes.TableNumber:
							return "num";
						case TableContainer.TextTypes.CreationTableDate:
							return "date creation";
						case TableContainer.TextTypes.CreationTableTime:
							return "time creation";
						default: return TextType.ToString();
					}
				}
			}

			/// <summary>
			/// Builds a new, unowned text from the number a checkbox carries in its Tag.
			/// </summary>
			public TextMoveStructure(int textTypeTag) {
				TextType = TableContainer.GetTextTypeFromInt(textTypeTag);
			}

			public TextMoveStructure(TableContainer owner, TableContainer.TextTypes textType) {
				OwnerTable = owner;
				TextType = textType;
			}
		}
	}
}
