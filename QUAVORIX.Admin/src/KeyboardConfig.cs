using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;

using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;

using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Server;
using System.Security.Policy;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Keyboard Configuration. Main Class.
	/// </summary>
	public partial class KeyboardConfig : IDisposable
	{
		/// <summary>
		/// Type value for a key with no function assigned.
		/// </summary>
		public const int KeyUnused = 0;
		public const int KeyChar = 1;

		//AUX-------------------------------------------------------
		#region AUX (S)
		//UI HELPER 
		internal System.Windows.Forms.Form ConfigForm;

		//DATA
		internal DbDataTable Keys;    //Keyboard Keys
        internal DbDataTable InfoPanels;    //Keyboard Graphic Info Panel; only one perm
        internal static string InfoPanelsTranslationsTableName; //name of translations table for info panels
        internal DbDataTable GraphicControls; //Keyboard Graphic Controls
		internal DbDataTable AbcAreas;
		internal DbDataTable DeviceAreas;
        private DbDataTable DeviceAreaItems;
        internal int? CurrentSkinID = null;
        private DbDataTable _skins = null;


		public DbDataTable LayerParameters;

		public KeyboardTypes KeyboardType;
		public AspectRatios AspectRatio;

        public PopupTypeEnum PopupType;

        public bool ShowSaveAll;

        /// <summary>
        /// Layer shown by the configurator window; set by the window when the layer changes.
        /// </summary>
        public int CurrentLayer;

        /// <summary>
        /// Layers that may not be changed; null when every layer may.
        /// </summary>
        private List<int> readOnlyLayers;

        /// <summary>
        /// Last temporary (negative) id given per table name by GetNewRecordID.
        /// </summary>
        private readonly System.Collections.Hashtable idTable = new System.Collections.Hashtable();

        // Categories under which the key types are listed in the key designers.
        private string catGeneric => Trl.T("Generic");
        private string catItemSale => Trl.T("Item sale");
        private string catModifyItem => Trl.T("Modify item");
        private string catModifyTransaction => Trl.T("Modify transaction");
        private string catPayment => Trl.T("Payment");
        private string catCustomer => Trl.T("Customer");
        private string catTable => Trl.T("Table");
        private string catOperator => Trl.T("Operator");
        private string catPrint => Trl.T("Print");
        private string catInfo => Trl.T("Information");

        #region members not to be cloned
        /// <summary>
        /// These two are kept per instance and are not copied when the configuration is cloned.
        /// </summary>
        private int numLayers;
        private int keyboardID; 
        #endregion members not to be cloned
        
        internal const int bitTouch = 0x0001;
		internal const int bitMacro= 0x0004;
		internal const int bitEnhancedTouch= 0x0010;
		internal const int bitEnhancedPopup = 0x0020;
		/// <summary>
		/// Mask covering the low eight bits, so it passes every check against the type bits above.
		/// </summary>
		internal const int bitAll = 0x00ff;



		private string keyboardDescription;
		public QUAVORIX.Admin.ParametersList KeyParameters;

        #region bitmap-related members
        private static BitmapsCache bitmapsCache; 
        #endregion bitmap-related members
        
        public void CleansBitmapsCache()
        {
            // Dropping the shared cache makes the next read of Bitmaps reload from the source, for
            // all instances at once.
            bitmapsCache = null;
        }

		public int LanguageID;
		private int mainLanguageID;
		public string TranslationsTableName;
		public string SchedulingTableName;
		public string SchedulingTranslationsTableName;

		public bool ShowGraphics;

		/// <summary>
		/// Grid (touch) keyboards keep colours, font, expansion and bitmap in each key.
		/// </summary>
		public bool SetGraphicalAttributes => (bitType & bitTouch) != 0;

		/// <summary>
		/// Enhanced keyboards and popups keep the whole enhanced look (corners, borders, fill,
		/// image) in each key.
		/// </summary>
		public bool SetEnhancedGraphicalAttributes => (bitType & (bitEnhancedTouch | bitEnhancedPopup)) != 0;

        internal KeyDesignerForm designerForm;
        KeyDesigner2Form enhancedDesignerForm;
        EnhancedInfoDefinition2Form enhancedInfoDefinitionForm;
        EnhancedGraphicDefinitionForm enhancedGraphicDefinitionForm;
        EnhancedAbcAreaDefinitionForm enhancedAbcAreaDefinitionForm;
        EnhancedDeviceAreaDefinitionForm enhancedDevDefinitionForm;

        /// <summary>
        /// Image used with BitBlt to redraw a group without flicker during updates.
        /// </summary>
        Bitmap memoryImage;
        KeyboardConfigAutofiller autofiller;

        /// <summary>
        /// gdi32.dll imported to remove blinking while updating group on screening
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hdcDest, // handle to destination DC 
        int nXDest, // x-coord of destination upper-left corner 
        int nYDest, // y-coord of destination upper-left corner 
        int nWidth, // width of destination rectangle 
        int nHeight, // height of destination rectangle 
        IntPtr hdcSrc, // handle to source DC 
        int nXSrc, // x-coordinate of source upper-left corner 
        int nYSrc, // y-coordinate of source upper-left corner 
        System.Int32 dwRop // raster operation code 
        );

		internal int bitType;

        private static int _touchKeyboardLayers = 20;
        /// <summary>
        /// Number of layers used in Touch Keyboard.
        /// It can be changed through the TouchKeyboardLayers registry key.
        /// In this case the new value will be used by the BL and by the KC.
        /// Otherwise the default value will be used by both.
        /// </summary>
        public static int TouchKeyboardLayers {
            get 
            {
                return _touchKeyboardLayers;
            }
            set {
                // Only 1 to 99 layers are accepted; any other value throws and leaves the previous
                // value in place.
                if (value > 99 || value < 1)
                {
                    throw new ArgumentException(string.Format("Invalid value {0} for TouchKeyboardLayers", value));
                }
                _touchKeyboardLayers = value;
            }
        }

		#endregion (E) AUX
        #region Skins

        /// <summary>
        /// Returns true if the current keyboard has Skins defined.
        /// </summary>
        internal bool SkinsInUse
        {
            get
            {
                // A null _skins yields null from the conditional access, and null compared with 0
                // is false, so a missing table counts as no skins.
                return _skins?.RecordCount > 0 ;
            }
        }

        /// <summary>
        /// Returns the current skin record, or null if there is no current skin or the underlying _skins is null.
        /// </summary>
        internal DbDataRecord GetCurrentSkinRecord()
        {
            // Both the table and a current skin ID are required; with either missing the caller
            // gets null rather than an exception.
            if (_skins != null && CurrentSkinID.HasValue)
            {
                return _skins.GetRecordByID(CurrentSkinID.Value);
            }
            else
            {
                return null;
            }
        }
        #endregion

        public int KeyboardID
        {
            get
            {
                return this.keyboardID;
            }
        }


        public static DbDataTable Bitmaps
        {
            get
            {
                // The cache is loaded lazily on first access and again after CleansBitmapsCache
                // clears it; it is static, so every KeyboardConfig shares one set of bitmaps.
                if (bitmapsCache == null) LoadBitmaps();
                return bitmapsCache.BitmapsData;
            }
        }

        /// <summary>
        /// Loads the shared bitmaps table when it is not loaded: every row of bitmaps with its
        /// picture decoded into IMAGE (transparent where TRANSPARENT is set).
        /// </summary>
        private static void LoadBitmaps()
        {
            if (bitmapsCache != null) return;
            DbDataTable bitmaps = Globals.SelectTable("SELECT * FROM bitmaps ORDER BY description");
            foreach (DbDataRecord rec in bitmaps.GetRecords())
            {
                if (rec["BITMAP_FILE"] is byte[] bytes)
                {
                    Bitmap bitmap = new Bitmap(new System.IO.MemoryStream(bytes));
                    if (Convert.ToBoolean(rec["TRANSPARENT"]))
                        bitmap.MakeTransparent();
                    rec["IMAGE"] = bitmap;
                }
                rec["BITMAP_FILE"] = null;
            }
            bitmapsCache = new BitmapsCache(bitmaps);
        }

        /// <summary>
        /// Closes the windows this configurator opened and frees the print image.
        /// </summary>
        public void Dispose()
        {
            foreach (Form form in new Form[] { ConfigForm, designerForm, enhancedDesignerForm, enhancedInfoDefinitionForm,
                enhancedGraphicDefinitionForm, enhancedAbcAreaDefinitionForm, enhancedDevDefinitionForm })
                form?.Dispose();
            memoryImage?.Dispose();
            memoryImage = null;
        }

        #region methods for defining the available key types
		public bool AddKeyTypeCheck(int type, string functionCategory, int functionNum, string functionDescription, string comboFillSql)
		{
			return this.AddKeyTypeCheck(type, functionCategory, functionNum, functionDescription, comboFillSql, null);
		}

		public bool AddKeyTypeCheck(int type, string functionCategory, int functionNum, string functionDescription, string comboFillSql, string nullDescription)
		{
			// The type is skipped when the fill query has no data on the server, so an empty list
			// is never offered; the query goes through SqlParser first so placeholders are
			// resolved before the check.
			if(!Globals.Server.HasDataDefined(Globals.DbAlias, new SqlParser(comboFillSql).ToString())) return false;
			// The last argument is null, so this path never supplies a fixed item list.
			return this.AddKeyType(type, functionCategory, functionNum, functionDescription, comboFillSql, nullDescription, null);
		}

		public void AddKeyType(int type, string functionCategory, int functionNum, string functionDescription)
		{
			this.AddKeyType(type, functionCategory, functionNum, functionDescription, null, null, null);
		}
		public void AddKeyType(int type, string functionCategory, int functionNum, string functionDescription, string comboFillSql)
		{
			this.AddKeyType(type, functionCategory, functionNum, functionDescription, comboFillSql, null, null);
		}
		public void AddKeyType(int type, string functionCategory, int functionNum, string functionDescription, string comboFillSql, string nullDescription)
		{
			this.AddKeyType(type, functionCategory, functionNum, functionDescription, comboFillSql, nullDescription, null);
		}
		public void AddKeyType(int type, string functionCategory, int functionNum, string functionDescription, CodeDescriptionList items)
		{
			this.AddKeyType(type, functionCategory, functionNum, functionDescription, null, null, items);
		}
		public bool AddKeyType(int type, string functionCategory, int functionNum, string functionDescription, string comboFillSql, string nullDescription, CodeDescriptionList items)
		{
			// A type is registered only when one of its bits is set in bitType; e.g. bitType
			// 0x0011 accepts bitTouch (0x0001) and bitEnhancedTouch (0x0010) but rejects bitMacro
			// (0x0004), and the method then returns false without adding anything.
			if((this.bitType & type) == 0) return false;
			this.KeyParameters.Add(new KeyType(functionCategory, functionNum, functionDescription, comboFillSql, nullDescription, items));
			return true;
		}

		public bool AddKeyType(int type, string functionCategory, int functionNum, string functionDescription, string comboFillSql, string nullDescription, string comboFillSql2, string nullDescription2)
		{
			// Same bit check as the other overload; this variant carries a second fill query and
			// null description for types that need two lists.
			if((this.bitType & type) == 0) return false;
			this.KeyParameters.Add(new KeyType(functionCategory, functionNum, functionDescription, comboFillSql, nullDescription, comboFillSql2, nullDescription2));
			return true;
		}
        
		/// <summary>
		/// Adds the queries used to fill the comboboxes.
		/// The !!TillKeysFilter placeholder is resolved by the SqlParser, which imposes
		/// filtering on the server side.
		/// </summary>
		/// <param name="queries"></param>
		public void AddKeyTypesQueries(QueryCollection queries)
		{
			//Query reading customers
			queries.AddDataDefined("SELECT id FROM customers");

			//Query reading subsidies
			queries.AddDataDefined("SELECT id FROM subsidies WHERE is_valid = 1 ");

			//Query reading shops with a primary closing type
			queries.AddDataDefined("primary_closing", "SELECT id FROM shops where primary_closing_type <> 0");

			//Query reading shops with a secondary closing type
			queries.AddDataDefined("secondary_closing", "SELECT id FROM shops where secondary_closing_type <> 0");

			//Query reading withdrawals
			queries.AddDataDefined("SELECT id FROM withdrawals");

            //Query reading restaurant_tables
            queries.AddDataDefined("SELECT id FROM restaurant_tables");

			//Query reading credit_cards
			queries.AddDataDefined("SELECT id FROM credit_cards");

			// The !!TillKeysFilter placeholder is resolved here by SqlParser before the query is
			// registered, so the stored text is the parsed form.
			queries.AddDataDefined(new SqlParser("SELECT id FROM articles WHERE is_valid=1 AND article_type=2 !!TillKeysFilter").ToString());
		}

		#endregion
    }
}
