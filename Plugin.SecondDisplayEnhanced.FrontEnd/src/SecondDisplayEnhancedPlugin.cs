/*
 * Drives a customer-facing second display form on a till. Register creates the form and subscribes
 * handlers to plugin manager events. An ini section named SECOND-DISPLAY or SECOND_DISPLAY sets
 * the form's bounds and aspect ratio. Once that section and the database data have both arrived,
 * in either order, RefreshDisplay loads the layout, texts, graphics, fonts and columns for the
 * display. Two thread-pool timers then run: one rebuilds the form when the scheduled display
 * changes, and one switches the logout and idle panels. After each refresh of the list box, items
 * are restyled with per-display fonts and columns, and hidden lines are dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using QUAVORIX.Compression;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.UserInterface;

namespace Plugin.SecondDisplayEnhanced.FrontEnd
{
	/// <summary>
	/// Holds one DisplayForm for the plugin's whole lifetime. The fields below are written by event
	/// handlers and read by timer callbacks that run on thread-pool threads.
	/// </summary>
	public class SecondDisplayEnhancedPlugin : IPlugin, ILicensedFrontEndPlugin
	{
		BLogic BL;
		private DisplayForm display;
        /// <summary>
        /// RefreshDisplay does nothing until the ini section has been processed, so a till without
        /// that section never shows the display.
        /// </summary>
        private bool parametersFound = false;
        /// <summary>
        /// Display id last recorded by the scheduling timer. -1 means not yet known: the next tick
        /// then only records the current id and does not trigger a second rebuild right after a
        /// refresh.
        /// </summary>
        private int lastDisplayID = -1;

		/// <summary>
		/// This till's schedule rows, ordered by weekday and then newest valid_from first.
		/// GetConvertedDisplayID takes the first match, so this order decides which of two
		/// overlapping rows wins. The field is null when the scheduling table is absent.
		/// </summary>
		private DbSecondDisplayScheduling[] displaySchedulings = null;
		/// <summary>
		/// Per-display font overrides, looked up by item type. While the field is null, GetItemFont
		/// falls back to the global fonts.
		/// </summary>
		private DbSecondDisplayItemFont[] itemFonts = null;
		/// <summary>
		/// Per-display column layouts, looked up by item type. While the field is null, list items
		/// keep the columns they already have.
		/// </summary>
		private DbItemColumns[] itemColumnsList = null;
		private System.Threading.Timer checkSchedulingsTimer;
		private System.Threading.Timer checkDistributionSetsTimer;
		/// <summary>
		/// Set once data has arrived, so a later ini section can refresh immediately instead of
		/// waiting for another data event.
		/// </summary>
		private bool dataAlreadyAvailable = false;
		/// <summary>
		/// While true, the panel timer leaves the logout panel as the logout handler set it.
		/// </summary>
		private bool loggedOut = false;

		public void Register(BLogic BL, PluginManager PM)
		{
			this.BL = BL;

            // The form is created before any ini parsing because the ini handler writes its bounds
            // and aspect ratio directly.
            display = new DisplayForm();

			PM.OnProcessUnknownIniParameter += new IniParameterEvent(PM_OnProcessUnknownIniParameter);
			PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);
			PM.OnBeforeDownloadSnapshot += new BeforeDownloadSnapshot(PM_OnBeforeDownloadSnapshot);
			PM.OnAfterRefreshPosListBox += new RefreshPosListBoxEvent(PM_OnAfterRefreshPosListBox);
            PM.OnAfterLogin += new NotificationEvent(PM_OnAfterLogin);
			PM.OnAfterLogout += new NotificationEvent(PM_OnAfterLogout);
		}

		private void PM_OnProcessUnknownIniParameter(IniValue param, ref bool processed)
		{
			// Another handler has already claimed this parameter, so it is left alone.
			if (processed)
			{
				return;
			}

			if (param.Name == "SECOND-DISPLAY" || param.Name == "SECOND_DISPLAY")
			{
				try
				{
					// Bounds are read as top,left,width,height. For example, "0,1024,800,600"
					// gives Top 0, Left 1024, Width 800 and Height 600. A non-numeric part makes
					// Convert.ToInt32 throw, and the catch below handles it.
					string boundsStr = param.ValueOf("Bounds");
					if (boundsStr != null)
					{
						string[] bounds = boundsStr.Split(',');
						if (bounds.Length != 4)
						{
							throw new ArgumentOutOfRangeException("Invalid Bounds parameter specified");
						}
						display.Top = Convert.ToInt32(bounds[0]);
						display.Left = Convert.ToInt32(bounds[1]);
						display.Width = Convert.ToInt32(bounds[2]);
						display.Height = Convert.ToInt32(bounds[3]);
					}
						

					if (param.ValueOf("ASPECTRATIO", "4:3").StartsWith("16"))		// any ratio starting with "16" is taken as 16:9
					{
						// Any other value leaves the form's AspectRatio as it was; the default
						// "4:3" is never assigned explicitly.
						display.AspectRatio = UserInterfaceHelper.ScreenAspectRatios.Ratio16to9;
					}

					if (!String.IsNullOrEmpty(param.ValueOf("Code")))
					{
						Trace.Log("Plugin SecondDisplayEnhanced: The \"CODE\" parameter for second display is obsolete.\nIt must be set using the Admin tills configuration");
					}

					parametersFound = true;
					// Data arrived first, so the rebuild that the data event skipped happens here,
					// with the schedule id reset.
					if (dataAlreadyAvailable)
					{
						lastDisplayID = -1;
						RefreshDisplay();
					}
				}
				catch (Exception ex)
				{
					// The message is stored on the parameter so the ini processing can report it.
					// The exception is then rethrown, and processed stays false.
					param.ErrorDescription = ex.Message;
					throw ex;
				}

				// Only the recognised section is marked, so other section names stay available to
				// other handlers.
				processed = true;
			}
		}

		private void PM_OnDataAvailable()
		{
            // Resetting to -1 stops the scheduling timer from rebuilding the form a second time
            // for the same id.
            lastDisplayID = -1;
            RefreshDisplay();
            // The flag is set after the refresh attempt. If parameters are still missing,
            // RefreshDisplay returns at once and the ini handler performs the rebuild later.
            dataAlreadyAvailable = true;
		}

        /// <summary>
        /// Rebuilds the form for the display that is in force now. It returns without any change
        /// when parameters are missing, when the second_displays table is absent, or when the
        /// resolved id is 0, and it shows an error when no row exists for the id.
        /// </summary>
        private void RefreshDisplay()
		{
			if (!parametersFound)
			{
				return;
			}


            if (BL.DB.TableExists("second_displays"))
            {
                string sqlStr;

                if (BL.DB.TableExists("second_display_scheduling"))
                {
                    sqlStr = "SELECT * FROM second_display_scheduling WHERE till_id=" + BL.DB.Till.ID + " ORDER BY day_of_week, valid_from DESC";
                    // Schedules are reloaded only here. The scheduling timer evaluates this cached
                    // copy, so schedule rows added in the database take effect only after the next
                    // refresh.
                    displaySchedulings = BL.DB.SelectObjectArray<DbSecondDisplayScheduling>(sqlStr);
                }
                else
                {
                    displaySchedulings = null;
                }

                // Must run after the schedules are loaded, because GetConvertedDisplayID reads
                // displaySchedulings.
                int dispId = GetConvertedDisplayID();

                // 0 means the till has no second display configured and no schedule applies.
                if (dispId == 0)
                {
                    Trace.Trc("No second display set for the till, aborting display");
                    return;
                }

                sqlStr = string.Format("SELECT * FROM second_displays WHERE id = {0}", dispId);
                DbSecondDisplay dbDisplay = BL.DB.SelectObject<DbSecondDisplay>(sqlStr);
                if (dbDisplay == null)
                {
                    BL.MsgError(Trl.T("Second display with id {0} not found in the database", dispId));
                    return;
                }

                string selectBgColorStr, pStr;

                if (BL.DB.FieldExists("secdisp_parameters", "selling_list_backcolor"))
                {
                    // Each optional fragment ends with its own comma, so it fits just before
                    // op_display_x. An empty string leaves the column list valid on databases that
                    // lack the column.
                    selectBgColorStr = "secdisp_parameters.selling_list_backcolor,";
                }
                else
                {
                    selectBgColorStr = "";
                }

                if (BL.DB.FieldExists("secdisp_parameters", "op_display_fgcolor"))
                {
                    pStr = "secdisp_parameters.op_display_fgcolor, secdisp_parameters.op_display_bgcolor, ";
                }
                else
                {
                    pStr = "";
                }

                // {0} and {1} insert the optional colour columns and {2} filters by display. The
                // LEFT JOIN keeps the parameter row even when it has no bitmap.
                sqlStr = string.Format("SELECT\n" +
                "secdisp_parameters.id,\n" +
                "secdisp_parameters.second_display_id,\n" +
                "secdisp_parameters.selling_list_x,\n" +
                "secdisp_parameters.selling_list_y,\n" +
                "secdisp_parameters.selling_list_width,\n" +
                "secdisp_parameters.selling_list_height,\n" +
                "secdisp_parameters.selling_list_scrollsize,\n" +
                "secdisp_parameters.selling_list_scalefont,\n" +
                "{0}" +
                "{1}" +
                "secdisp_parameters.op_display_x,\n" +
                "secdisp_parameters.op_display_y,\n" +
                "secdisp_parameters.op_display_width,\n" +
                "secdisp_parameters.op_display_height,\n" +
                "secdisp_parameters.bitmap_id,\n" +
                "secdisp_parameters.bitmap_position,\n" +
                "bitmaps.bitmap_file,\n"+
                "secdisp_parameters.background_color_1,\n" +
                " secdisp_parameters.background_color_2, bitmaps.transparent as icon_transparent \n" +
                "FROM secdisp_parameters LEFT JOIN bitmaps ON secdisp_parameters.bitmap_id=bitmaps.id\n" +
                    "WHERE secdisp_parameters.second_display_id={2}", 
                    selectBgColorStr,
                    pStr,
                    dbDisplay.ID);
                DbSecondDisplayParameter dbDisplayParams = BL.DB.SelectObject<DbSecondDisplayParameter>(sqlStr);

            
                sqlStr = string.Format("SELECT\n" +
                "secdisp_info_texts.id,\n" +
                "secdisp_info_texts.function_num,\n" +
                "secdisp_info_texts.data_id,\n" +
                "secdisp_info_texts.border_style,\n" +
                "secdisp_info_texts.title_text,\n" +
                "secdisp_info_texts.title_position,\n" +
                "secdisp_info_texts.title_fg_color,\n" +
                "secdisp_info_texts.title_bg_color,\n" +
                "secdisp_info_texts.title_font_name,\n" +
                "secdisp_info_texts.title_font_size,\n" +
                "secdisp_info_texts.title_font_attributes,\n" +
                "secdisp_info_texts.fg_color,\n" +
                "secdisp_info_texts.bg_color,\n" +
                "secdisp_info_texts.font_name,\n" +
                "secdisp_info_texts.font_size,\n" +
                "secdisp_info_texts.font_attributes,\n" +
                "secdisp_info_texts.text,\n" +
                "secdisp_info_texts.bitmap_position,\n" +
                "bitmaps.bitmap_file,\n"+
                "bitmaps.transparent as icon_transparent,\n"+
                "secdisp_info_texts.location_x,\n"+
                "secdisp_info_texts.location_y,\n"+
                "secdisp_info_texts.width,\n"+
			    "secdisp_info_texts.height \n"+
                "FROM secdisp_info_texts LEFT JOIN bitmaps ON secdisp_info_texts.bitmap_id=bitmaps.id\n" +
				    "WHERE secdisp_info_texts.second_display_id={0}\n" +
                    "ORDER BY secdisp_info_texts.id"
                    , dbDisplay.ID);
                // Per-display info text boxes, in id order, with the optional bitmap file joined
                // in.
                DbTillInfoText[] dbTexts = BL.DB.SelectObjectArray<DbTillInfoText>(sqlStr);
            
                // The full list of available info texts, passed with the per-display boxes so
                // SetupForm receives both.
                DbInfoTextDetail[] infoTextsDetails = BL.DB.GetAvailableInfoTexts();

                DbTillGraphicControl[] dbGraphics;
			    if (BL.DB.TableExists("secdisp_graphic_items")) 
                {
				    sqlStr = string.Format("SELECT\n" +
					    "secdisp_graphic_items.id,\n" +
					    "secdisp_graphic_items.graphic_type,\n" +
					    "secdisp_graphic_items.border_color,\n" +
					    "secdisp_graphic_items.fill_color,\n" +
					    "secdisp_graphic_items.radius,\n" +
					    "secdisp_graphic_items.arrow_shape,\n" +
					    "secdisp_graphic_items.line_direction,\n" +
					    "secdisp_graphic_items.border_width,\n" +
					    "secdisp_graphic_items.location_x,\n" +
					    "secdisp_graphic_items.location_y,\n" +
					    "secdisp_graphic_items.width,\n"+
						"secdisp_graphic_items.height\n" +
					    "FROM secdisp_graphic_items\n" +
					    "WHERE secdisp_graphic_items.second_display_id={0}\n" +
					    "ORDER BY secdisp_graphic_items.id"
					    , dbDisplay.ID);
				    dbGraphics = BL.DB.SelectObjectArray<DbTillGraphicControl>(sqlStr);
			    }
			    else 
                {
				    // An empty array rather than null, so SetupForm always receives an array when
				    // the graphics table is absent.
				    dbGraphics = new DbTillGraphicControl[0]; 
			    }
            
                display.SetupForm(BL, dbDisplay, dbDisplayParams, null, dbTexts, infoTextsDetails, dbGraphics);

                if (!display.Visible)
                {
                    display.Show();
                }

                // With no operator logged in after setup, the logout handler switches the logout
                // panel and sets loggedOut, so the panel timer stops overriding it.
                if (display != null && BL.CurrentOperator == null)
                {
                    PM_OnAfterLogout();
                }

                // Both timers are created on the first successful refresh only, and later
                // refreshes reuse them. The scheduling check first runs after 10 s and then every
                // 10 s.
                if (checkSchedulingsTimer == null)
                {
                    checkSchedulingsTimer = new System.Threading.Timer(CheckSchedulingChanged, null, 10000, 10000);
                }
                if (checkDistributionSetsTimer == null)
                {
                    // The panel check first runs after 1 s and then every 200 ms.
                    checkDistributionSetsTimer = new System.Threading.Timer(CheckDistributionSets, null, 1000, 200);
                }

                // Fonts and columns are loaded after the form is shown. List refreshes in between
                // use the arrays from the previous display, or the defaults when none were loaded.
                if (BL.DB.TableExists("secdisp_item_fonts"))
                {
                    sqlStr = "SELECT * FROM secdisp_item_fonts WHERE second_display_id=" + dbDisplay.ID;
                    itemFonts = BL.DB.SelectObjectArray<DbSecondDisplayItemFont>(sqlStr);
                }

                if (BL.DB.TableExists("secdisp_item_columns"))
                {
                    sqlStr = "SELECT * FROM secdisp_item_columns WHERE second_display_id=" + dbDisplay.ID;
                    itemColumnsList = BL.DB.SelectObjectArray<DbItemColumns>(sqlStr);
                }
            }
		}

		/// <summary>
		/// Check if the scheduled second display of the till has changed
		/// </summary>
		private void CheckSchedulingChanged(object o)
		{
			// Have one thread only checking, avoid deadlock
			if (!Monitor.TryEnter(checkSchedulingsTimer, 500))
			{
				// A tick that cannot get the lock within 500 ms is skipped, so overlapping ticks
				// never run a rebuild at the same time.
				return;
			}
	
			try 
			{
				// Schedules are evaluated only when the till has a base display id above 0, which
				// matches the fallback rule in GetConvertedDisplayID.
				if (BL.DB.Till != null && SafeConvert.ToInt32(BL.DB.Till["second_display_id"]) > 0)
				{
					if (displaySchedulings != null && displaySchedulings.Length > 0)
					{
						int currentId = GetConvertedDisplayID();
						if (currentId != lastDisplayID)
						{
							// With -1, no earlier id is known: the refresh that set it already
							// built the current display, so the id is only recorded.
							if (lastDisplayID > -1)
							{
								RefreshDisplay();
							}
							lastDisplayID = GetConvertedDisplayID();
						}
					}
				}
			}
			finally 
			{
				// Runs even when the refresh throws, so later ticks are not locked out.
				Monitor.Exit(checkSchedulingsTimer); 
			}
		}

        /// <summary>
        /// Explicit interface implementations, visible only through ILicensedFrontEndPlugin.
        /// </summary>
        string ILicensedFrontEndPlugin.ModuleDescription
        {
            get { return "Second display"; }
        }

        string ILicensedFrontEndPlugin.ModuleID
        {
            // Constant module identifier handed to the licensed-plugin interface.
            get { return "seconddisplay"; }
        }

		/// <summary>
		/// Returns the till's own display id when there are no schedules or the till's id is 0 or
		/// less. Otherwise it returns the first schedule whose weekday and time window contain now
		/// and whose date range contains the bookkeeping date. If none matches, the till's id is
		/// returned.
		/// </summary>
		private int GetConvertedDisplayID()
		{
			if (displaySchedulings == null || displaySchedulings.Length == 0 || SafeConvert.ToInt32(BL.DB.Till["second_display_id"]) <= 0)
			{
				return SafeConvert.ToInt32(BL.DB.Till["second_display_id"]);
			}

			// A local copy of the reference, so a refresh that reassigns the field during the loop
			// cannot swap arrays under it.
			DbSecondDisplayScheduling[] schedul = displaySchedulings;
			for (int i = 0; i < schedul.Length; i++) 
			{
				if (BL.IsNowInPeriod(schedul[i].DayOfWeek, schedul[i].StartTime, schedul[i].EndTime)
				        && schedul[i].FromDate <= BL.BookkeepingDate
				        && schedul[i].ToDate >= BL.BookkeepingDate)
                {
                    return schedul[i].SecondDisplayID;
                }
			}

			return SafeConvert.ToInt32(BL.DB.Till["second_display_id"]);
		}

		/// <summary>
		/// When the snapshot is downloaded from file, extracts the second display files of the shop into the file repository.
		/// </summary>
		private void PM_OnBeforeDownloadSnapshot(ref bool downloadFromFile, ref bool downloadFromDb, ref long bitmapsChecksum, ref bool abortOperation)
		{
			// Only file-based snapshot downloads carry the display files, so database downloads
			// are left alone.
			if (!downloadFromFile)
			{
				return;
			}

			string fileRepository = Path.Combine(BL.DBM.FilesPath, "FileRepository");
			// For example, shop code 12 gives "s12_SecondDisplayFiles.exp" in the configuration
			// folder.
			string zipFile = Path.Combine(BL.DBM.ConfigurationPath, "s" + BL.DBM.ShopCode + "_SecondDisplayFiles.exp");
			if (!File.Exists(zipFile))
			{
				// A missing file is reported, but abortOperation is left unchanged, so the
				// snapshot download goes on.
				BL.MsgError(Trl.T("Missing Second Display file \n{0}", zipFile));
				return;
			}
			FilesArray fileArray = CompressionHelper.ZipFileToFilesArray(zipFile);
			// The count of files written is not used here.
			WriteToDirectory(fileArray, fileRepository);
		}

		/// <summary>
		/// Writes every archive entry under outputPath and returns how many were written. Entries
		/// that fail or resolve outside the folder are not counted.
		/// </summary>
		private int WriteToDirectory(FilesArray zipFileToFilesArray, string outputPath)
		{
			int filesWritten = 0;

			// A trailing separator makes basePath end with one. The prefix test below then rejects
			// a sibling such as "FileRepository2" as well as paths above the folder.
			if (!outputPath.EndsWith("\\") && !outputPath.EndsWith("/"))
			{
				outputPath += Path.DirectorySeparatorChar;
			}

			Directory.CreateDirectory(outputPath);

			string basePath = Path.GetFullPath(outputPath);

			for (int i = 0; i < zipFileToFilesArray.FilesCount; i++)
			{
				try
				{
					// GetFullPath resolves ".." segments, so an entry named "..\\x.bmp" resolves
					// above the repository and is skipped.
					string fullPath = Path.GetFullPath(Path.Combine(outputPath, zipFileToFilesArray.GetFileName(i)));
					if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
					{
						Trace.Log("Plugin SecondDisplayEnhanced: file \"" + zipFileToFilesArray.GetFileName(i) + "\" is outside the file repository and was not extracted");
						continue;
					}

					// Entry names can contain subfolders, which are created on demand.
					if (!Directory.Exists(Path.GetDirectoryName(fullPath)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
					}

					File.WriteAllBytes(fullPath, zipFileToFilesArray.GetFile(i));
					filesWritten++;
				}
				catch (Exception ex)
				{
					// A failure on one file is logged and the loop moves on to the next entry.
					Trace.LogException(ex);
				}
			}

			return filesWritten;
		}

		/// <summary>
		/// Chooses font, colour, columns and visibility from the item type and state. For articles,
		/// the first matching state wins, in this order: offered, discarded, deleted, manual
		/// search, subsidized, negative quantity, menu, plain. For example, an article that is both
		/// offered and deleted gets the offered font.
		/// </summary>
		private void SetListBoxItemProperties(PosListBoxItem listItem, TransItem transItem, out bool drawItem)
		{
			drawItem = true;

			Font itemFont = null;
			Color itemColor = Color.Black;
			bool hidden = false;

			DbItemColumns itemColumns = null;

			if (transItem.ItemType == TransItem.ItemTypes.TransArticle)
			{
				// Article columns are the default; only the manual search, subsidized and negative
				// cases replace them below.
				itemColumns = GetItemColumns(DbItemColumns.Types.Article);

				TransArticle ta = transItem as TransArticle;
				if (ta.Offered)
				{
					// is offered
					GetFont(GetItemFont(DbItemFont.Types.OfferedArticle, out hidden), out itemFont, out itemColor);
				}
				else if (ta.Discarded)
				{
					GetFont(GetItemFont(DbItemFont.Types.DiscardedArticle, out hidden), out itemFont, out itemColor);
				}
				else if (ta.Deleted)
				{
					if (ta.BelongsToMenu)
					{
						GetFont(GetItemFont(DbItemFont.Types.VoidedMenuArticle, out hidden), out itemFont, out itemColor);
					}
					else
					{
						GetFont(GetItemFont(DbItemFont.Types.VoidedArticle, out hidden), out itemFont, out itemColor);
					}
				}
				else if (ta.Entered == TransItem.EnterMode.ManualSearch)
				{
					GetFont(GetItemFont(DbItemFont.Types.ManualSearchArticle, out hidden), out itemFont, out itemColor);
					itemColumns = GetItemColumns(DbItemColumns.Types.ManualSearchArticle);
				}
				else if (ta.Subsidized)
				{
					GetFont(GetItemFont(DbItemFont.Types.SubsidizedArticle, out hidden), out itemFont, out itemColor);
					itemColumns = GetItemColumns(DbItemColumns.Types.SubsidizedArticle);
				}
				else if (ta.GetSafeQuantity(BL) < 0)
				{
					itemColumns = GetItemColumns(DbItemColumns.Types.NegativeArticle);
					GetFont(GetItemFont(DbItemFont.Types.NegativeArticle, out hidden), out itemFont, out itemColor);
				}
				else if (ta.BelongsToMenu)
				{
					GetFont(GetItemFont(DbItemFont.Types.MenuArticle, out hidden), out itemFont, out itemColor);
				}
				else
				{
					GetFont(GetItemFont(DbItemFont.Types.Article, out hidden), out itemFont, out itemColor);
				}
			}
			else if (transItem.ItemType == TransItem.ItemTypes.HeaderComment)
			{
				GetFont(GetItemFont(DbItemFont.Types.HeaderComment, out hidden), out itemFont, out itemColor);
				itemColumns = GetItemColumns(DbItemColumns.Types.HeaderComment);
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransMenu)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Menu);

				TransMenu menu = transItem as TransMenu;
				if (menu.Deleted)
				{
					GetFont(GetItemFont(DbItemFont.Types.VoidedMenu, out hidden), out itemFont, out itemColor);
				}
				else
				{
					GetFont(GetItemFont(DbItemFont.Types.Menu, out hidden), out itemFont, out itemColor);
				}
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransArticleComment)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Comment);

				TransArticleComment itemComment = transItem as TransArticleComment;
				if (itemComment.Deleted)
				{
					GetFont(GetItemFont(DbItemFont.Types.VoidedArticleComment, out hidden), out itemFont, out itemColor);
				}
				else
				{
					GetFont(GetItemFont(DbItemFont.Types.Comment, out hidden), out itemFont, out itemColor);
				}
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransPayment)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Payment);
				GetFont(GetItemFont(DbItemFont.Types.Payment, out hidden), out itemFont, out itemColor);
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransDiscount)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Discount);
				GetFont(GetItemFont(DbItemFont.Types.Discount, out hidden), out itemFont, out itemColor);
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransServiceSupplement)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Service);
				GetFont(GetItemFont(DbItemFont.Types.Service, out hidden), out itemFont, out itemColor);
			}
			else if (transItem.ItemType == TransItem.ItemTypes.Ruling)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Ruling);
				GetFont(GetItemFont(DbItemFont.Types.Ruling, out hidden), out itemFont, out itemColor);
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransPromotion)
			{
				itemColumns = GetItemColumns(DbItemColumns.Types.Promotion);
				GetFont(GetItemFont(DbItemFont.Types.Promotion, out hidden), out itemFont, out itemColor);
			}
			else if (transItem.ItemType == TransItem.ItemTypes.TransCustomer)
			{
				GetFont(GetItemFont(DbItemFont.Types.Customer, out hidden), out itemFont, out itemColor);

				// prepend the customer data to the description
				TransCustomer tc = (TransCustomer)transItem;

				// Builds the customer prefix: the card number if enabled for that card type, then
				// the name, then the balance. For example, a prepay card "1234" with description
				// "Guest" and balance 5 gives "1234 Guest 5.00". Without the card number, the
				// result starts with a space.
				string itemDescriptionStart = "";

				if (tc.CardType == DbCustomer.Types.CreditCard && BL.DB.SystemParameters.ShowCreditCardNum ||
					tc.CardType == DbCustomer.Types.PrepayCard && BL.DB.SystemParameters.ShowPrepayCardNum)
				{
					itemDescriptionStart += tc.Data.CardNum;
				}

				if (BL.DB.SystemParameters.ShowCustomerName)
				{
					itemDescriptionStart = itemDescriptionStart + " " + tc.Data.Description;
				}

				if (tc.CardType == DbCustomer.Types.CreditCard && !tc.Data.IsWildcard)
				{
					if (BL.DB.SystemParameters.ShowCreditBalance)
					{
						// display credit balance
						itemDescriptionStart = itemDescriptionStart + " " + tc.Data.CreditBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
					}
				}
				else if (tc.CardType == DbCustomer.Types.PrepayCard)
				{
					if (BL.DB.SystemParameters.ShowPrepayBalance)
					{
						// display prepay balance
						itemDescriptionStart = itemDescriptionStart + " " + tc.Data.PrepayBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
					}
				}

				// apply the start to the first line of the description
				int firstEnd = listItem.Description.IndexOf("\n", StringComparison.Ordinal);
				// Everything from the first newline on is kept, so only the first line is
				// replaced. For example, "Old\nLine2" becomes the prefix followed by "\nLine2";
				// with no newline, the whole description is replaced.
				if (firstEnd >= 0)
				{
					string firstPart = listItem.Description.Substring(firstEnd);
					itemDescriptionStart += firstPart;
				}

				listItem.Description = itemDescriptionStart;
			}
			else if (transItem.ItemType == TransItem.ItemTypes.Available)
			{
				GetFont(GetItemFont(DbItemFont.Types.Available, out hidden), out itemFont, out itemColor);
			}


			// itemFont stays null for item types not listed above, and such items keep their
			// existing font and colour. Hiding is applied only when a font was resolved.
			if (itemFont != null)
			{
				listItem.Font = itemFont;
				listItem.ForeColor = itemColor;
				if (hidden)
				{
					// return false, so the item is skipped and is not displayed
					drawItem = false;
				}
			}

			if (itemColumns != null)
			{
				// remove cells if already exist
				if (listItem.ItemCells != null)
				{
					// Existing cells are replaced with an empty list before SetItemColumns fills
					// the new ones.
					listItem.ItemCells = new List<PosListBoxItemCell>();
				}

				ListboxItemsCreator.SetItemColumns(listItem, itemColumns, transItem);
			}
		}

        /// <summary>
        /// Rebuilds the items of the second display list applying the custom fonts and columns,
        /// skipping the items whose line is set as hidden.
        /// </summary>
        private void PM_OnAfterRefreshPosListBox(object posListBox)
		{
			// Reacts only to the display's own list box, and only while a transaction is open.
			if (display == null || display.ListBox == null || display.ListBox != posListBox || BL.CurrentTransaction == null)
			{
				return;
			}

            // Copies are taken before Clear, so the items survive the list being emptied.
            List<PosListBoxItem> currentItems = new List<PosListBoxItem>();
            for (int i = 0; i < display.ListBox.Count; i++)
            {
                currentItems.Add(display.ListBox[i].GetACopy());
            }

            display.ListBox.Clear();

            foreach (var listItem in currentItems)
            {
                TransItem transItem = BL.CurrentTransaction.GetItem(listItem.TillID, listItem.ItemID);
                // Lines whose transaction item can no longer be found are dropped from the
                // display.
                if (transItem != null)
                {
                    SetListBoxItemProperties(listItem, transItem, out bool drawItem);

                    if (drawItem)
                    {
                        display.ListBox.AddItem(listItem);
                    }
                }
            }

            // Scrolls to the newest line after the rebuild.
            display.ListBox.ShowLastItem();
        }

		/// <summary>
		/// The first custom font with a matching type wins, and only a custom font can hide the
		/// line. Without one, the global font from the database is returned and hideLine stays
		/// false.
		/// </summary>
		private DbItemFont GetItemFont(DbItemFont.Types itemType, out bool hideLine)
		{
			DbItemFont itemFont = null;
			hideLine = false;

			if (itemFonts != null)
			{
				// find in the array of custom defined fonts
				for (int i = 0; i < itemFonts.Length; i++)
				{
					if (itemFonts[i].ItemType == itemType)
					{
						itemFont = itemFonts[i];
						hideLine = itemFonts[i].HideLine;
						break;
					}
				}
			}

            // if not found in custom fonts, use the global default fonts
            return itemFont ?? BL.DB.GetItemFont(itemType);
		}

		/// <summary>
		/// Turns the stored name, size, attributes and colour into a Font and a Color.
		/// </summary>
		private void GetFont(DbItemFont itemFont, out Font font, out Color color)
		{
            AttributeHelper.GetFont(itemFont.FontName, itemFont.FontSize, itemFont.FontAttributes, itemFont.FontColor, out font, out color);
		}

		/// <summary>
		/// Returns the first custom layout with a matching type, or null. Null makes
		/// SetListBoxItemProperties leave the item's cells untouched.
		/// </summary>
		private DbItemColumns GetItemColumns(DbItemColumns.Types itemType)
		{
			DbItemColumns itemColumns = null;

			if (itemColumnsList != null)
			{
				// find in the array of custom defined columns
				for (int i = 0; i < itemColumnsList.Length; i++)
				{
					if (itemColumnsList[i].ItemType == itemType)
					{
						itemColumns = itemColumnsList[i];
						break;
					}
				}
			}

			return itemColumns;
		}

        private void PM_OnAfterLogout()
        {
			// Set before the panel switch, so the panel timer stops overriding the logout panel
			// from then on.
			loggedOut = true;
            if (display != null)
            {
                display.SwitchLogoutPanel(false);
            }
        }

        private void PM_OnAfterLogin()
        {
			// Clearing the flag hands panel control back to the timer.
			loggedOut = false;
            if (display != null)
            {
                display.SwitchLogoutPanel(true);
            }
        }

        /// <summary>
        /// Periodically check if the till is paused, to show the logout panel, and
        /// if the idle time elapsed, to show the idle panel
        /// </summary>
        private void CheckDistributionSets(object o)
        {
            // Have only one thread checking, avoid deadlock
            if (!Monitor.TryEnter(checkDistributionSetsTimer, 500))
            {
                // A tick that cannot get the lock within 500 ms is skipped; the interval is only
                // 200 ms, so slow ticks would otherwise pile up.
                return;
            }

            try
            {
				// The return happens inside the try, so the finally still releases the lock.
				if (loggedOut || display == null || display.IsDisposed || display.Disposing)
				{
					return;
				}

                try
                {
                    if (BL.TillPaused)
                    {
                        display.SwitchLogoutPanel(false);
                    }
                    else
                    {
                        display.SwitchLogoutPanel(true);
                        // LastOperatorActivity is compared in ticks, and the elapsed time is
                        // divided into whole seconds. For example, 95 s since the last activity
                        // with an IdleTimeout of 90 shows the idle panel.
                        if ((DateTime.Now.Ticks - BL.LastOperatorActivity) / TimeSpan.TicksPerSecond > display.IdleTimeout)
                        {
                            display.SwitchIdlePanel(true);
                        }
                        else
                        {
                            display.SwitchIdlePanel(false);
                        }
                    }
                }
                catch (ObjectDisposedException ex)
                {
                    // The form can be disposed between the check above and a panel switch; that
                    // case is traced and the tick is dropped.
                    Trace.TrcFull("SecondDisplayEnhancedPlugin: System.ObjectDisposedException: {0}", ex.Message);
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("Exception in CheckDistributionSets");
                // Other exceptions are logged, and the timer keeps running on its next tick.
                Trace.LogException(ex);
            }
            finally
            {
                Monitor.Exit(checkDistributionSetsTimer);
            }

        }
	}
}
