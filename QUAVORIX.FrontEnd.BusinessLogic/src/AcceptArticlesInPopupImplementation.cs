/*
 * Resolves scanned barcodes to articles for a popup, decides whether a scan is accepted and, when
 * a barcode is assigned, stores the resulting key. Instances are kept one per popup id in a static
 * registry, and GetInstance writes each new one into the base class registry too. Barcode-to-code
 * lookups are memoized in a static map shared by all popups. ClearCaches empties both static maps
 * and is subscribed to the plugin manager's data-available event by the first instance
 * constructed. AcceptObject only checks that the barcode maps to a cached article, while the
 * ObjectResult setter also requires the article to be in the popup's lazily built allowed id set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class AcceptArticlesInPopupImplementation : PopupItemsRetriever, IObjectResult
    {
        /// <summary>
        /// Keyed by popup id; it has the same name as the base class registry, so inside this class
        /// the name reaches this map unless qualified with PopupItemsRetriever.
        /// </summary>
        protected static readonly Dictionary<int, AcceptArticlesInPopupImplementation> myInstancesByPopupId =
            new Dictionary<int, AcceptArticlesInPopupImplementation>();

        /// <summary>
        /// Barcode text to article code, shared by all instances; a null value records an ambiguous
        /// or unknown barcode, so ContainsKey, not a null check, decides whether the database is
        /// asked again.
        /// </summary>
        private static Dictionary<string, string> myArticleCodesByBarcodes = new Dictionary<string, string>();
        /// <summary>
        /// Set by the ObjectResult setter when a barcode resolves to a code; null before that.
        /// </summary>
        private KeyData myKey;
        private SortedSet<int> _allowedArticlesIds = null;

        /// <summary>
        /// Takes the instance lock before the barcode lock; GetInstance and GetArticleCode each
        /// take only one of them, so the order is never reversed.
        /// </summary>
        protected override void ClearCaches()
        {
            lock (myInstancesByPopupId)
            {
                lock (myArticleCodesByBarcodes)
                {
                    myInstancesByPopupId.Clear();
                    myArticleCodesByBarcodes.Clear();
                }
            }
        }

        /// <summary>
        /// Creation and registration in both registries happen inside the lock, so concurrent
        /// callers asking for the same id share one instance.
        /// </summary>
        public static AcceptArticlesInPopupImplementation GetInstance(BLogic bl, int popupId)
        {
            lock (myInstancesByPopupId)
            {
                if (!myInstancesByPopupId.ContainsKey(popupId))
                {
                    myInstancesByPopupId[popupId] = new AcceptArticlesInPopupImplementation(bl, popupId);
                    PopupItemsRetriever.myInstancesByPopupId[popupId] = myInstancesByPopupId[popupId];
                }
                return myInstancesByPopupId[popupId];
            }
        }

        public static string GetArticleCode(BarcodeInfo barcodeInfo)
        {
            string articleCode = null;
            if (barcodeInfo != null)
            {
                lock (myArticleCodesByBarcodes)
                {
                    // Example: the first scan of a barcode queries the database and stores the
                    // code, or null if it was ambiguous or not found; later scans of that barcode
                    // return the stored value without a query until ClearCaches runs.
                    if (!myArticleCodesByBarcodes.ContainsKey(barcodeInfo.Barcode))
                    {
                        bool ambiguous;
                        articleCode = BL.DB.GetArticleMenuCodeByBarcode(barcodeInfo, out ambiguous);
                        if (ambiguous)
                        {
                            articleCode = null;
                        }
                        myArticleCodesByBarcodes[barcodeInfo.Barcode] = articleCode; //we memorize the exact outcome, null included
                    }
                    else
                    {
                        articleCode= myArticleCodesByBarcodes[barcodeInfo.Barcode];
                    }
                                      
                }
            }
            return articleCode;

        }

        [Obsolete("From version 7: use LocalDatabaseCache")]
        protected static LocalDbCache myDbCache { get { return BL.DB.DbCache; } }
        public virtual bool AcceptObject(object o)
        {
            bool accepted = false;
            var info = o as BarcodeInfo;
            if (info != null)
            {
                // The connection is opened only if it was closed, and the finally block closes it
                // only in that case, so a connection the caller already opened stays open.
                bool closeConnection = !myLocalDbDataAccess.IsOpenConnection();
                if (closeConnection)
                {
                    myLocalDbDataAccess.OpenConnection();
                }
                try
                {
                    string articleCode = GetArticleCode(info);
                    if (!string.IsNullOrEmpty(articleCode))
                    {
                        // Only existence in the cache is checked here; membership in the popup is
                        // checked in the ObjectResult setter.
                        accepted = BL.DB.DbCache.GetItemByCode<DbArticle>(articleCode) != null;
                    }
                }
                finally
                {
                    if (closeConnection)
                    {
                        myLocalDbDataAccess.CloseConnection();
                    }
                }
            }
            return accepted;
        }

        public virtual object ObjectResult
        {
            get
            {
                return myKey;
            }
            set
            {
                bool closeConnection = !myLocalDbDataAccess.IsOpenConnection();
                if (closeConnection)
                {
                    myLocalDbDataAccess.OpenConnection();
                }
                try
                {
                    // The value is cast directly, so anything other than a BarcodeInfo or null
                    // throws; an empty or unresolved code leaves myKey unchanged.
                    string articleCode = GetArticleCode((BarcodeInfo)value);
                    if (!string.IsNullOrEmpty(articleCode))
                    {
                        DbArticle article = BL.DB.DbCache.GetItemByCode<DbArticle>(articleCode);
                        // An article outside this popup's allowed ids is handled like an unknown
                        // code: an error is shown and the key becomes KeyNotUsed.
                        if (article != null && AllowedArticleIds.Contains(article.ID))
                        {
                            myKey = new KeyData(KeyData.KeyArticle, article.ID);
                            myKey.ArticleCode = article.Code;
                        }
                        else
                        {
                            BL.MsgError(Trl.T("Article with code '{0}' not found into popup!", articleCode));
                            myKey = new KeyData(KeyData.KeyNotUsed);
                        }
                    }
                }
                finally
                {
                    if (closeConnection)
                    {
                        myLocalDbDataAccess.CloseConnection();
                    }
                }
            }
        }

        [Obsolete ("From version 7: use AllowedArticleIds")]
        protected SortedSet<int> allowedArticleIds { get { return AllowedArticleIds; } }
        /// <summary>
        /// Built from the popup's article items on first read and kept until ClearInstanceCache.
        /// </summary>
        public SortedSet<int> AllowedArticleIds
        {
            get
            {
                if (_allowedArticlesIds == null)
                {
                    _allowedArticlesIds = InitArticles();
                }
                return _allowedArticlesIds;
            }
        }

        public void ClearInstanceCache()
        {
            // The set is dropped, so it is rebuilt on the next access to AllowedArticleIds.
            if (_allowedArticlesIds != null)
            {
                _allowedArticlesIds = null;
            }
        }

        protected SortedSet<int> InitArticles()
        {
            return InitArticles(popupId);
        }

        [Obsolete ("From version 7: AllowedArticleIds must be used")]
        public SortedSet<int> InitArticles(int popupId)
        {
            return GetItems(popupId, KeyData.KeyArticle);
        }

        protected static bool clearEventRegistered = false;

        protected AcceptArticlesInPopupImplementation(BLogic BL, int popupId)
            : base(BL, popupId)
        {
            // The flag is static, so only the first instance subscribes, using its own ClearCaches
            // and the plugin manager of the BLogic it was given.
            if (!clearEventRegistered)
            {
                BL.PM.OnDataAvailable += ClearCaches;
                clearEventRegistered = true;
            }
        }
    }
}
