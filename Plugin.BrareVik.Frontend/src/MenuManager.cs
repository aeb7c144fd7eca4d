/*
 * Builds, from the menu configuration in the database, an index of which articles can appear in
 * which menus and which articles each menu line accepts, then drives a dialog that turns chosen
 * transaction articles into a menu or swaps an existing menu for another. ReloadData fills
 * articlesMenus and allMenus by walking direct menu items, popup keys, placeholder conversions and
 * nested popups. Setup prices every menu and creates the form, SetupArticles loads the candidate
 * articles, and Execute shows the dialog. Each article click narrows the candidate menus through
 * GetValidMenusIDs and BuildMenu, and confirming hands the chosen articles to CreateTransMenu.
 * Calls must come in the order ReloadData, Setup, SetupArticles, Execute, since each relies on
 * state the previous one leaves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using System.Data;
using QUAVORIX.FrontEnd.SharedClasses;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Messaging;
using System.Linq;
using System.Reflection;


namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Holds the loaded menu structure and the dialog state between calls, so one instance is
    /// reused across several openings of the upgrade/downgrade form.
    /// </summary>
    class MenuManager
    {
        /// <summary>
        /// Maps placeholder key IDs to concrete article IDs; rows with function 20 are expanded
        /// through this table into every article it converts to, skipping conversions whose target
        /// is 0.
        /// </summary>
        private DbPlaceholderConversion[] placeholderConversions;

        /// <summary>
        /// One entry per article with the menus it can join; kept sorted so BinarySearch with an
        /// (articleID, 0) probe finds an article's entry by its ID.
        /// </summary>
        private List<ArticleMenuAssociation> articlesMenus;
        /// <summary>
        /// Recreated by each Setup call, with the previous instance disposed first.
        /// </summary>
        private MenuUpgradeDowngradeForm form;
        /// <summary>
        /// Candidate articles shown in the dialog; a list box row's ItemID is its index in this
        /// list, so both must be rebuilt together.
        /// </summary>
        private List<Article> articles;
        /// <summary>
        /// Sorted at the end of BuildArticlesMenusAssociations so SetupMenus and GetValidMenusIDs
        /// can find a menu with BinarySearch on a probe Menu built from an ID.
        /// </summary>
        private List<Menu> allMenus;        //All loaded menus
        /// <summary>
        /// Menus currently offered in the dialog; the list box row ItemID indexes into this list,
        /// as lbMenus_ListClick relies on.
        /// </summary>
        private List<Menu> menus;
        /// <summary>
        /// The menu being replaced when switching, or null when a new menu is built from loose
        /// articles; CreateTransMenu reads it to dissolve the old menu.
        /// </summary>
        private TransMenu selectedMenu;

        /// <summary>
        /// Popup layers already visited during one recursive walk, so a popup reached twice, or one
        /// that contains itself, is not expanded again.
        /// </summary>
        private List<int> scannedPopupLayers = new List<int>();

        private BLogic BL;
        private RestaurationPlugin RP;

        /// <summary>
        /// Only stores the collaborators; no data is loaded until ReloadData runs.
        /// </summary>
        public MenuManager(BLogic bl, RestaurationPlugin rp)
        {
            this.BL = bl;
            this.RP = rp;
        }

        /// <summary>
        /// Sets up the form to use during the articles selection for the menu
        /// </summary>
        public bool Setup()
        {
            // Either collection being null or empty means ReloadData has not run, is still
            // running, or the database holds no valid menus; opening the form then would offer
            // nothing.
            if (this.articlesMenus == null || this.articlesMenus.Count == 0 || this.allMenus == null || this.allMenus.Count == 0)
            {
                this.BL.MsgWarning(Trl.T("Data used by this function is stil beeing prepared or it's not configured.\r\n Try again in a few time."));
                return false;
            }
            PerfTimer t = new PerfTimer();

            // Each menu's price is computed by building a temporary TransMenu on the current
            // transaction, so prices reflect that transaction's context and are refreshed on every
            // Setup.
            foreach (Menu menu in allMenus)
            {
                TransMenu transMenu = new TransMenu(BL.CurrentTransaction, BL.DB.GetMenuByID(menu.ID), 1);
                menu.Price = transMenu.GetMenuPrice(BL);
            }

            this.menus = new List<Menu>();
            // Disposing the old form before replacing it releases its window resources; its list
            // click handlers go with it.
            if (this.form != null)
            {
                this.form.Dispose();
            }
            this.form = new MenuUpgradeDowngradeForm();
            this.form.SetupForm();
            // Both handlers resolve the clicked row through ItemID as an index into articles or
            // menus, matching how the refresh methods number the rows.
            this.form.lbArticles.ListClick += new ClickEvent(lbArticles_ListClick);
            this.form.lbMenus.ListClick += new ClickEvent(lbMenus_ListClick);
            
            int ms = t.Stop();
            Trace.TrcFull("MENU MANAGER : After setup {0} ms", ms);
            return true;
        }

        /// <summary>
        /// Rebuilds both association lists from scratch; Setup will refuse to open the dialog until
        /// this has filled them.
        /// </summary>
        public void ReloadData()
        {
            PerfTimer t = new PerfTimer();

            //Retrieve placeholder conversions held by the database service
            //We need it to calculate the article-menu associations
            var fieldInfo = BL.DB.GetType().GetField("placeholderConversions", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // If the database object has no such field, the array keeps whatever value it held
            // before.
            if (fieldInfo != null)
            {
                this.placeholderConversions = (DbPlaceholderConversion[])fieldInfo.GetValue(BL.DB);
            }

            // The lists are replaced rather than cleared, so an earlier failed build never leaves
            // stale entries mixed with new ones.
            articlesMenus = new List<ArticleMenuAssociation>();
            allMenus = new List<Menu>();

            int t1 = t.Intermediate();
            Trace.Trc("MENU MANAGER : Before BuildArticlesMenusAssociations {0} ms", t1);

            BuildArticlesMenusAssociations();

            int t2 = t.Stop();
            Trace.Trc("MENU MANAGER : After BuildArticlesMenusAssociations {0} ms", t2);
        }

        /// <summary>
        /// Add the article-menu associations of a given popup (all types included)
        /// </summary>
        private void AddPopupArticlesAssociation(int popupID, int menuID, bool clearScannedPopup)
        {
            // A fresh walk clears the visited set instead of checking it, so the popup passed in
            // is scanned even if an earlier walk for another menu already saw it.
            if (clearScannedPopup)
            {
                scannedPopupLayers.Clear();
            }
            else if(scannedPopupLayers.Contains(popupID))
            {
                return;
            }
            // Popup 0 stands for the whole-database scan and is never a real layer, so it is not
            // recorded as visited.
            if (popupID > 0)
            {
                scannedPopupLayers.Add(popupID);
            }

            PerfTimer t = new PerfTimer();

            string query;
            // For the global scan the query joins popup keys to every menu whose items point at
            // that popup layer, keeping only menus marked valid and whose date range covers today;
            // rows are ordered by DataID then MenuID.
            if (popupID == 0)
            {
                query = string.Format("select distinct pk.data_id DataID, m.id MenuID, pk.function_num Funct " +
                                "from enhanced_popup_keys pk, menus m, menu_items mi " +
                                "where pk.popup_layer_id = mi.popup_layer_id and mi.menu_id = m.id and pk.function_num in ({1}, {2}, {3}) and pk.data_id IS NOT NULL and m.is_valid = 1 and (m.valid_from <= {0} OR m.valid_from IS NULL) and (m.valid_to >= {0} OR valid_to IS NULL) " +
                                "order by DataID, MenuID",
                                    SqlHelper.TO_DATE(DateTime.Now.Date), 2, 20, 30);
                // Popup layers that also have ABC areas are listed here with their menus, because
                // those areas carry extra keys that the popup key query does not return.
                string popupQuery = string.Format("select distinct mi.menu_id, mi.popup_layer_id from menu_items mi, popup_abc_areas paa, menus m " +
                                                        "where mi.popup_layer_id = paa.popup_layer_id and mi.menu_id = m.id and m.is_valid = 1");

                int t1 = 0;
                if (clearScannedPopup)
                {
                    t1 = t.Intermediate();
                    Trace.TrcFull("MENU MANAGER : After AddPopupArticlesAssociation first foreach {0} ms", t1);
                }

                // Only ABC keys with function 2 (direct articles) are associated here; other ABC
                // key functions are not followed.
                foreach (DataRow menuPopupRow in this.BL.DB.ExecuteDataTable(popupQuery).Rows)
                {
                    foreach (DbAbcEnhancedKey key in GetAbcPopupKeys(SafeConvert.ToInt32(menuPopupRow["popup_layer_id"])))
                    {
                        if (key.FunctionNum == 2)
                        {
                            AddArticleMenuAssociation(key.DataID, SafeConvert.ToInt32(menuPopupRow["menu_id"]));
                        }
                    }
                }

                if (clearScannedPopup)
                {
                    t1 = t.Intermediate();
                    Trace.TrcFull("MENU MANAGER : before AddPopupArticlesAssociation first foreach {0} ms", t1);
                }
            }
            else
            {
                // The menu ID is injected as a constant column so each row has the same shape as
                // the global query and the shared loop below can treat both alike.
                query = string.Format("select distinct pk.data_id DataID, {0} MenuID, pk.function_num Funct " +
                                        "from enhanced_popup_keys pk where pk.popup_layer_id = {1} and pk.function_num in ({2}, {3}, {4}) and pk.data_id IS NOT NULL " +
                                        "order by DataID", menuID, popupID, 2, 20, 30);

                int t1 = 0;
                if (clearScannedPopup)
                {
                    t1 = t.Intermediate();
                    Trace.TrcFull("MENU MANAGER : Before AbcPopupKeys foreach {0} ms", t1);
                }
                // The nested popup's own ABC area keys are added to the same menu, mirroring the
                // global scan.
                foreach (DbAbcEnhancedKey key in GetAbcPopupKeys(popupID))
                {
                    if (key.FunctionNum == 2)
                    {
                        AddArticleMenuAssociation(key.DataID, menuID);
                    }
                }
                if (clearScannedPopup)
                {
                    t1 = t.Intermediate();
                    Trace.TrcFull("MENU MANAGER : After AbcPopupKeys foreach {0} ms", t1);
                }
            }

            int t2 = 0;
            if (clearScannedPopup)
            {
                t2 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : Before AddArticleMenuAssociation foreach {0} ms", t2);
            }

            //Read associations
            int lastMenu = menuID;
            foreach (DataRow dr in this.BL.DB.ExecuteDataTable(query).Rows)
            {
                if (Convert.ToInt32(dr["Funct"]) == 2)
                {
                    AddArticleMenuAssociation(Convert.ToInt32(dr["DataID"]), Convert.ToInt32(dr["MenuID"]));
                }
                else if (Convert.ToInt32(dr["Funct"]) == 20)
                {
                    // One placeholder may convert to several articles, so every matching
                    // conversion adds its own association.
                    foreach (DbPlaceholderConversion conversion in this.placeholderConversions)
                    {
                        if (conversion.KeyPlaceholderID == Convert.ToInt32(dr["DataID"]) && conversion.ToArticleID != 0)
                        {
                            AddArticleMenuAssociation(conversion.ToArticleID, Convert.ToInt32(dr["MenuID"]));
                        }
                    }
                }
                else if (Convert.ToInt32(dr["Funct"]) == 30)
                {
                    // Example: rows (popup 7, menu 1), (popup 7, menu 2) — the second row has a
                    // new MenuID, so popup 7 is scanned again for menu 2 instead of being skipped
                    // as already visited.
                    AddPopupArticlesAssociation(Convert.ToInt32(dr["DataID"]), Convert.ToInt32(dr["MenuID"]), Convert.ToInt32(dr["MenuID"]) != lastMenu);
                }
                lastMenu = Convert.ToInt32(dr["MenuID"]);
            }
            int t3 = t.Stop();
            if (clearScannedPopup)
            {
                Trace.TrcFull("MENU MANAGER : After AddArticleMenuAssociation foreach {0} ms", t3);
            }
        }

        /// <summary>
        /// Add a new (articleID, menuID) association in the articlesMenus list
        /// </summary>
        private void AddArticleMenuAssociation(int dataID, int menuID)
        {
            ArticleMenuAssociation current = new ArticleMenuAssociation(dataID, menuID);
            this.articlesMenus.Sort();
            int index = this.articlesMenus.BinarySearch(current);
            if (index >= 0)
            {
                articlesMenus[index].Merge(current);
            }
            else
            {
                this.articlesMenus.Add(current);
            }
        }

        /// <summary>
        /// Collects the enhanced keys of every ABC area attached to a popup layer; areas without an
        /// ABC or without keys are skipped, and a popup with no areas returns an empty list, never
        /// null.
        /// </summary>
        private List<DbAbcEnhancedKey> GetAbcPopupKeys(int popupID)
        {
            List<DbAbcEnhancedKey> result = new List<DbAbcEnhancedKey>();
            DbTillAbcArea[] abcAreas = this.BL.DB.GetPopupAbcAreas(popupID, false);
            if (abcAreas != null && abcAreas.Length > 0)
            {
                foreach (DbTillAbcArea area in abcAreas)
                {
                    if (area.Abc != null && area.Abc.AbcEnhancedKeys != null)
                    {
                        result.AddRange(area.Abc.AbcEnhancedKeys);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Add a new line to a menu
        /// Change several quantities for articles placeholders or popups (based on each placeholder quantity)
        /// </summary>
        private void AddPopupArticleToMenuLine(Menu menu, int lineNum, int maxQuantity, int minQuantity, int popupID, bool clearScannedPopup)
        {
            // Only the top-level call clears the visited set; recursive calls pass false, so
            // within one line a popup reachable by two paths contributes its articles once.
            if (clearScannedPopup)
            {
                scannedPopupLayers.Clear();
            }
            else if (scannedPopupLayers.Contains(popupID))
            {
                return;
            }

            PerfTimer t = new PerfTimer();

            // The popup is marked visited before its rows are read, so a popup that contains
            // itself stops at the Contains check instead of recursing without end.
            scannedPopupLayers.Add(popupID);

            string query = string.Format("select pk.data_id dataID, pk.function_num Funct " +
                                                "from enhanced_popup_keys pk where pk.popup_layer_id = {0} and pk.function_num in (2, 30) ",
                                                    popupID);

            int t1 = 0;
            if (clearScannedPopup)
            {
                t1 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : Before first AddPopupArticleToMenuLine query foreach {0} ms", t1);
            }
            foreach (DataRow dr in this.BL.DB.ExecuteDataTable(query).Rows)
            {
                if (Convert.ToInt32(dr["Funct"]) == 2)
                {
                    menu.AddLineItem(lineNum, maxQuantity, minQuantity, Convert.ToInt32(dr["dataID"]));
                }
                else if (Convert.ToInt32(dr["Funct"]) == 30)
                {
                    // The nested popup's articles land on the same lineNum with the same limits as
                    // the outer line.
                    AddPopupArticleToMenuLine(menu, lineNum, maxQuantity, minQuantity, Convert.ToInt32(dr["dataID"]), false);
                }
            }

            if (clearScannedPopup)
            {
                t1 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : After first and before second AddPopupArticleToMenuLine query foreach {0} ms", t1);
            }
         
            foreach (DbAbcEnhancedKey key in GetAbcPopupKeys(popupID))
            {
                if (key.FunctionNum == 2)
                {
                    menu.AddLineItem(lineNum, maxQuantity, minQuantity, key.DataID);
                }
            }
            if (clearScannedPopup)
            {
                t1 = t.Stop();
                Trace.TrcFull("MENU MANAGER : Before second AddPopupArticleToMenuLine query foreach {0} ms", t1);
            }
        }

        /// <summary>
        /// Build articles/menus and menus/lines/articles associations
        /// </summary>
        private void BuildArticlesMenusAssociations()
        {
            PerfTimer t = new PerfTimer();

            Trace.Log("Building articles menus associations...");
            // Any failure is caught and reported once, leaving whatever had been collected so far
            // in the lists.
            try
            {
                //menu item by menu item article association
                string query = string.Format("select distinct mi.article_id ArticleID, m.id MenuID from menu_items mi, menus m " +
                                                "where m.id = mi.menu_id and m.is_valid = 1 and " +
                                                "(m.valid_from <= {0} OR m.valid_from IS NULL) and (m.valid_to >= {0} OR valid_to IS NULL) and " +
                                                "mi.article_id is not null ", SqlHelper.TO_DATE(DateTime.Now.Date));

                int t1 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : Before first BuildArticlesMenusAssociations query foreach {0} ms", t1);
                // Same sort-search-merge step as AddArticleMenuAssociation, giving one entry per
                // article that gathers all its menus.
                foreach (DataRow dr in this.BL.DB.ExecuteDataTable(query).Rows)
                {
                    ArticleMenuAssociation association = new ArticleMenuAssociation(Convert.ToInt32(dr["ArticleID"]), Convert.ToInt32(dr["MenuID"]));
                    this.articlesMenus.Sort();
                    int index = this.articlesMenus.BinarySearch(association);
                    if (index >= 0)
                    {
                        articlesMenus[index].Merge(association);
                    }
                    else
                    {
                        articlesMenus.Add(association);
                    }
                }
                t1 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : After first BuildArticlesMenusAssociations query foreach {0} ms", t1);

                // The global popup scan runs after direct items so both feed the same merged
                // entries; it passes true to start a clean visited set.
                AddPopupArticlesAssociation(0, 0, true);

                // The final sort is what later BinarySearch calls in SetupArticles and
                // GetValidMenusIDs rely on, since nothing after this point adds to the list.
                articlesMenus.Sort();

                t1 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : After BuildArticlesMenusAssociations articlesMenu Sort {0} ms", t1);
                // Union of three sources, each giving menu, line number, quantity limits, data ID
                // and a function code: popup layers with ABC areas, tagged with the nested popup
                // code so they are expanded; popup keys of functions 2, 20 and 30; and direct
                // article items, tagged as function 2 with both limits 1.
                query = "select m.id menuid, m.code, m.description, mi.order_num lineNum, mi.popup_max_qty maxQuantity, mi.popup_min_qty minQuantity, paa.popup_layer_id dataID, {3} Funct from menus m, menu_items mi, popup_abc_areas paa " +
                            "where paa.popup_layer_id = mi.popup_layer_id and mi.menu_id = m.id and m.is_valid = 1 and " +
                            "(m.valid_from <= {0} OR m.valid_from IS NULL) and (m.valid_to >= {0} OR valid_to IS NULL) and " +
                            "m.not_used_updown = 0 " +
                            "union all select m.id menuid, m.code, m.description, mi.order_num lineNum, mi.popup_max_qty maxQuantity, mi.popup_min_qty minQuantity, pk.data_id dataID, pk.function_num Funct from menus m, menu_items mi, enhanced_popup_keys pk " +
                            "where pk.popup_layer_id = mi.popup_layer_id and mi.menu_id = m.id and pk.function_num in ({1}, {2}, {3}) and pk.data_id IS NOT NULL and m.is_valid = 1 and " +
                            "(m.valid_from <= {0} OR m.valid_from IS NULL) and (m.valid_to >= {0} OR valid_to IS NULL) and " +
                            "m.not_used_updown = 0 " +
                            "union all select m.id menuid, m.code, m.description, mi.order_num lineNum, 1 maxQuantity, 1 minQuantity, mi.article_id dataID, 2 Funct from menus m, menu_items mi " +
                            "where mi.menu_id = m.id and mi.article_id is not null and m.is_valid = 1 and " +
                            "(m.valid_from <= {0} OR m.valid_from IS NULL) and (m.valid_to >= {0} OR valid_to IS NULL) and " +
                            "m.not_used_updown = 0 " +
                            "order by menuid, lineNum, dataID ";
                // Argument 0 is today's date, and 2, 20 and 30 fill the function codes used in the
                // query.
                query = string.Format(query,                                              
                                            SqlHelper.TO_DATE(DateTime.Now.Date), 2, 20, 30);

                t1 = t.Intermediate();
                Trace.TrcFull("MENU MANAGER : Before second BuildArticlesMenusAssociations query foreach {0} ms", t1);

                // Rows come ordered by menuid, so a new Menu is started whenever the ID changes
                // and every row of a menu lands on the same object.
                Menu current = null;
                foreach (DataRow dr in this.BL.DB.ExecuteDataTable(query).Rows)
                {
                    if (current == null || current.ID != Convert.ToInt32(dr["menuid"]))
                    {
                        current = new Menu(Convert.ToInt32(dr["menuid"]), dr["CODE"].ToString(), dr["DESCRIPTION"].ToString(), 0);

                        allMenus.Add(current);
                    }
                    if (Convert.ToInt32(dr["Funct"]) == 2)
                    {
                        current.AddLineItem(Convert.ToInt32(dr["lineNum"]), Convert.ToInt32(dr["maxQuantity"]), Convert.ToInt32(dr["minQuantity"]), Convert.ToInt32(dr["dataID"]));
                    }
                    else if (Convert.ToInt32(dr["Funct"]) == 20)
                    {
                        foreach (DbPlaceholderConversion conversion in this.placeholderConversions)
                        {
                            if (conversion.KeyPlaceholderID == Convert.ToInt32(dr["DataID"]) && conversion.ToArticleID != 0)
                            {
                                current.AddLineItem(Convert.ToInt32(dr["lineNum"]), Convert.ToInt32(dr["maxQuantity"]), Convert.ToInt32(dr["minQuantity"]), conversion.ToArticleID);
                            }
                        }
                    }
                    else if (Convert.ToInt32(dr["Funct"]) == 30)
                    {
                        // Each popup line starts its own fresh visited set, so the same popup used
                        // on two lines is expanded for both.
                        AddPopupArticleToMenuLine(current, Convert.ToInt32(dr["lineNum"]), Convert.ToInt32(dr["maxQuantity"]), Convert.ToInt32(dr["minQuantity"]), Convert.ToInt32(dr["dataID"]), true);
                    }
                }
                t1 = t.Stop();
                Trace.TrcFull("MENU MANAGER : After second BuildArticlesMenusAssociations query foreach {0} ms", t1);

                // Sorting allMenus here is what makes the later BinarySearch lookups by menu ID
                // valid.
                allMenus.Sort();

                Trace.Log("Articles menus associations built, menus:{0}, articlesMenus:{1}", allMenus.Count, articlesMenus.Count);
            }
            catch (Exception ex)
            {
                this.BL.MsgWarning(Trl.T("Error while building the article-menus associations.\r\nMenu management won't work properly."));
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Sets up the articles to display
        /// - if selectedMenu is not null, the selected menu must be switched for another menu (upsizing/downsizing)
        /// - if addAllArticles is true, the articles already in the transaction not in a menu are displayed
        /// </summary>
        public bool SetupArticles(Transaction transaction, TransMenu selectedMenu, bool addAllArticles)
        {
            this.selectedMenu = selectedMenu;
            this.articles = new List<Article>();
            if (selectedMenu != null)
            {
                //Add menu articles
                foreach (TransArticle article in selectedMenu.GetItems<TransArticle>())
                {
                    // Counted articles use their quantity; others use the sign of their uncounted
                    // quantity, so a 0.35 weighed item shows as 1 and a negative one as -1.
                    decimal qty = article.GetIsCountedArticle(BL) ? article.GetQuantity(BL) : Math.Sign(article.GetNotCountedQty(BL));
                    Article a = new Article(article.Data.ID, article.Data.Code, article.Data.Description, qty, article.GetUnitPrice(BL), true, article.ID);
                    // Negative quantities (returns) and deleted lines are marked unselectable and
                    // left out of the list entirely, so they can never be moved into a menu.
                    if (qty < 0 || article.Deleted)
                    {
                        a.Selectable = false;
                    }
                    else
                    {
                        this.articles.Add(a);
                    }
                }
            }

            if (addAllArticles || selectedMenu == null)
            {
                foreach (TransArticle article in transaction.GetItems<TransArticle>())
                {
                    // Articles already inside some menu are skipped, so only loose articles are
                    // offered for grouping.
                    if (article.OwnerMenu == null)
                    {
                        decimal qty = article.GetIsCountedArticle(BL) ? article.GetQuantity(BL) : Math.Sign(article.GetNotCountedQty(BL));
                        Article a = new Article(article.Data.ID, article.Data.Code, article.Data.Description, qty, article.GetUnitPrice(BL), false, article.ID);
                        if (qty < 0 || article.Deleted)
                        {
                            a.Selectable = false;
                        }
                        else
                        {
                            this.articles.Add(a);
                        }
                    }
                }
            }

            foreach (Item item in articles)
            {
                // The probe uses menu 0 only to fill the constructor; the search matches on the
                // article, and a miss means the article fits no menu.
                if (articlesMenus.BinarySearch(new ArticleMenuAssociation(item.ID, 0)) < 0)
                {
                    item.Selected = false;
                    item.Selectable = false;
                }
            }

            // Returns false when nothing is offered, letting the caller skip opening an empty
            // dialog.
            return articles.Count > 0 ? true : false;
        }

        /// <summary>
        /// Redraws the article list and the total of the selected articles' prices. Row IDs are
        /// list indexes, which lbArticles_ListClick uses to find the clicked article.
        /// </summary>
        private void RefreshArticlesListBox()
        {
            this.form.lbArticles.Clear();
            if (articles != null && articles.Count > 0)
            {
                for (int i = 0; i < articles.Count; ++i)
                {
                    Item a = articles[i];

                    PosListBoxItem item = new PosListBoxItem(1, i, 0, a.Selected);

                    item.AddItemCell(new PosListBoxItemCell(a.Code, ContentAlignment.MiddleLeft, 25));
                    item.AddItemCell(new PosListBoxItemCell(a.Description, ContentAlignment.MiddleLeft, 50));
                    item.AddItemCell(new PosListBoxItemCell(a.Quantity.ToString(), ContentAlignment.MiddleRight, 25));
                    item.Selected = a.Selected;
                    item.Selectable = a.Selectable;
                    if (!a.Selectable)
                    {
                        item.ForeColor = Color.LightGray;
                    }


                    this.form.lbArticles.AddItem(item);
                }
                this.form.lbArticles.TopIndex = 0;
                this.form.lbArticles.Refresh();
            }
            List<Article> selectedArticles = this.GetSelectedArticles();
            decimal totalPrice = 0;
            foreach (Article a in selectedArticles)
            {
                totalPrice += SafeConvert.ToDecimal(a.Price);
            }
            // Invariant formatting keeps a dot as decimal separator and shows two to three
            // decimals, e.g. 12.5 as "12.50" and 3.125 as "3.125".
            this.form.lblArticlesTotal.Text = totalPrice.ToString("0.00#", System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Redraws the candidate menus with row IDs equal to their index in menus; a menu without a
        /// price shows an empty price cell.
        /// </summary>
        private void RefreshMenusListBox()
        {
            this.form.lbMenus.Clear();
            if (menus != null && menus.Count > 0)
            {
                for (int i = 0; i < menus.Count; ++i)
                {
                    Menu a = menus[i];

                    PosListBoxItem item = new PosListBoxItem(1, i, 0, false);

                    item.AddItemCell(new PosListBoxItemCell(a.Code, ContentAlignment.MiddleLeft, 25));
                    item.AddItemCell(new PosListBoxItemCell(a.Description, ContentAlignment.MiddleLeft, 50));

                    string priceString = "";
                    if (a.Price.HasValue)
                    {
                        // Shows two to five decimals, e.g. 9 as "9.00" and 9.12345 as "9.12345".
                        priceString = a.Price.Value.ToString("0.00###", System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                    item.AddItemCell(new PosListBoxItemCell(priceString, ContentAlignment.MiddleRight, 25));
                    item.Selected = a.Selected;

                    this.form.lbMenus.AddItem(item);
                }
                this.form.lbMenus.TopIndex = 0;
                this.form.lbMenus.Refresh();
            }
        }

        /// <summary>
        /// - if selectedMenu is not null, switch from selectedMenu to any menu from the selected articles
        /// - if selectedMenu is null, create a new menu grouping the selected articles if they are compatible
        /// </summary>
        private void SetupMenus(List<int> ValidMenuIDs)
        {
            //Select the cheaper menu
            this.menus.Clear();
            if (ValidMenuIDs == null)
                return;

            decimal minPrice;
            // Every menu is deselected first because Selected lives on the shared objects in
            // allMenus and survives between calls.
            foreach (Menu menu in allMenus)
            {
                menu.Selected = false;
            }
            minPrice = decimal.MaxValue;
            for (int i = 0; i < ValidMenuIDs.Count; i++)
            {
                Menu testMenu = new Menu(ValidMenuIDs[i]);
                // Menus outside their configured day and time windows are dropped even when the
                // articles fit.
                if (BL.IsDayTimeValid(this.BL.DB.GetMenuValidities(testMenu.ID, false)))
                {
                    // IDs not found in allMenus, such as menus excluded as not_used_updown, are
                    // ignored.
                    int realIndex = allMenus.BinarySearch(testMenu);
                    if (realIndex >= 0 && menus.BinarySearch(allMenus[realIndex]) < 0)
                    {
                        // A menu without a price counts as decimal.MaxValue so it never lowers the
                        // minimum.
                        minPrice = Math.Min(minPrice, allMenus[realIndex].Price.HasValue ? allMenus[realIndex].Price.Value : decimal.MaxValue);
                        menus.Add(allMenus[realIndex]);
                    }
                }
            }
            // The first menu at the minimum price wins. A menu with no price is never chosen here,
            // because a lifted comparison with null is false; e.g. prices 12, none, 10 select the
            // third menu.
            foreach (Menu menu in menus)
            {
                if (menu.Price <= minPrice)
                {
                    menu.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the dialog and returns the new TransMenu, or null. Cancel ends the loop;
        /// confirming with no menu selected warns and shows the dialog again. If BuildMenu cannot
        /// place the selected articles into the chosen menu, selectedMenu is already set, so the
        /// loop ends and null is returned.
        /// </summary>
        public TransMenu Execute()
        {
            RefreshArticlesListBox();
            // Runs the same narrowing as an article click so the lists are consistent before the
            // dialog first appears.
            SetupMenus(GetValidMenusIDs(GetSelectedArticles()));
            RefreshMenusListBox();

            Menu selectedMenu = null;

            while (selectedMenu == null)
            {
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    break;
                }

                foreach (Menu menu in menus)
                {
                    if (menu.Selected)
                    {
                        selectedMenu = menu;
                        break;
                    }
                }
                if (selectedMenu == null)
                {
                    BL.MsgWarning(Trl.T("Select a menu to continue or press cancel to exit."));
                }
                else
                {
                    List<Article> selectedArticles = GetSelectedArticles();
                    List<Article> validArticlesCombination;
                    Dictionary<int, int> validCombinationToMenuItemIndex;
                    // Starting with one extra slot per line lets BuildMenu look for the smallest
                    // layout that fits, growing only when needed.
                    if (BuildMenu(selectedMenu, selectedArticles, 1, out validArticlesCombination, out validCombinationToMenuItemIndex))
                    {
                        return CreateTransMenu(selectedMenu, validArticlesCombination, validCombinationToMenuItemIndex);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the new TransMenu and moves the chosen transaction articles into its items. When
        /// switching, the old menu is dissolved first so its articles become loose items again and
        /// can be picked up by ID.
        /// </summary>
        private TransMenu CreateTransMenu(Menu menu, List<Article> validArticleIDsCombination, Dictionary<int, int> validCombinationToMenuItemIndex)
        {
            // This is the field set in SetupArticles, not the menu parameter.
            if (selectedMenu != null)
            {
                int selectedMenuIndex = BL.CurrentTransaction.IndexOf(selectedMenu);
                foreach (TransArticle article in selectedMenu.GetItems<TransArticle>())
                {
                    BL.CurrentTransaction.InsertItem(BL, selectedMenuIndex, article);
                    article.Owner = BL.CurrentTransaction;
                }
                BL.CurrentTransaction.RemoveItem(selectedMenu);
            }

            DbMenu dbMenu = BL.DB.GetMenuByID(menu.ID);
            TransMenu transMenu = new TransMenu(BL.CurrentTransaction, dbMenu, 1);

            // A till-forced default price level wins; otherwise the transaction's own price level
            // is kept when the till saves item price levels.
            if (BL.DB.Till.ForcePricelevel && BL.DB.Till.DefaultPricelevelID != 0)
            {
                transMenu.SetForcedPricelevelID(BL, BL.ConvertPricelevel(transMenu.CreationTimestamp, BL.DB.Till.DefaultPricelevelID));
            }
            else if (BL.DB.Till.SaveItemPricelevel && transMenu.OwnerTransaction.Pricelevel != null)
            {
                transMenu.SetForcedPricelevelID(BL, transMenu.OwnerTransaction.Pricelevel.ID);
            }
            for (int i = 0; i < validArticleIDsCombination.Count; ++i)
            {
                long selectedTransItemID = validArticleIDsCombination[i].OriginalTransItemID;
                // Slots filled with an ID that did not come from the transaction carry no original
                // item ID and are skipped, so only real items are moved.
                if (selectedTransItemID != 0)
                {
                    foreach (TransArticle article in BL.CurrentTransaction.GetItems<TransArticle>())
                    {
                        if (article.ID == selectedTransItemID)
                        {
                            // A counted line with several units is split: e.g. quantity 3 leaves a
                            // copy of 2 in the transaction and moves the original, reduced to 1,
                            // into the menu.
                            if (article.GetIsCountedArticle(BL) && article.GetQuantity(BL) > 1)
                            {
                                TransArticle articleCopy = (TransArticle)article.GetACopy(BL, true, true);
                                articleCopy.SetQuantity(BL, articleCopy.GetQuantity(BL) - 1);
                                article.SetQuantity(BL, 1);
                                BL.CurrentTransaction.AddItem(BL, articleCopy);
                            }
                            int itemIndex = 0;
                            // The map turns the slot index into the menu item index; a slot
                            // without an entry leaves the article where it is.
                            if (!validCombinationToMenuItemIndex.TryGetValue(i, out itemIndex))
                            {
                                break;
                            }
                            ((TransMenuItem)transMenu[itemIndex]).AddItemNoCheck(BL, article);
                            break;
                        }
                    }
                }
            }

            return transMenu;
        }

        /// <summary>
        /// Returns the selected entries in list order; each call builds a new list.
        /// </summary>
        private List<Article> GetSelectedArticles()
        {
            List<Article> selectedArticles = new List<Article>();
            foreach (Article a in articles)
            {
                if (a.Selected)
                {
                    selectedArticles.Add(a);
                }
            }

            return selectedArticles;
        }

        /// <summary>
        /// Returns the IDs of menus that can hold all selected articles at once, or null when none
        /// is selected. Each article's menu set is intersected in turn, and any article with no
        /// entry makes the result empty. Survivors are then tested with BuildMenu at maximum line
        /// size, removing those that cannot place every article.
        /// </summary>
        private List<int> GetValidMenusIDs(List<Article> selectedArticles)
        {
            List<int> validMenusIDs = null;

            foreach (Article ar in selectedArticles)
            {
                int articleIndex = articlesMenus.BinarySearch(new ArticleMenuAssociation(ar.ID, 0));
                if (articleIndex >= 0)
                {
                    validMenusIDs = articlesMenus[articleIndex].GetMenuIDsIntersection(validMenusIDs);
                }
                else
                {
                    validMenusIDs = new List<int>();
                    break;
                }
            }
            //Keep only the menus that can be built with the selected articles
            if (validMenusIDs != null)
            {
                // The index only advances when the current ID is kept, because RemoveAt shifts the
                // next ID into position i.
                for (int i = 0; i < validMenusIDs.Count; )
                {
                    Menu testMenu = new Menu(validMenusIDs[i]);
                    int menuTestIndex = allMenus.BinarySearch(testMenu);
                    if (menuTestIndex >= 0)
                    {
                        // If the ID is not in allMenus, the bare probe Menu is passed to
                        // BuildMenu.
                        testMenu = allMenus[menuTestIndex];
                    }

                    string msg = "";
                    foreach (Article a in selectedArticles)
                    {
                        msg += a.ID + ", ";
                    }
                    Trace.Log("Selected articles to build the menus: " + msg);


                    List<Article> VACDummy;
                    Dictionary<int, int> COMTIIDummy;
                    // int.MaxValue gives every line its maximum slot count and turns off the
                    // growing retry, so one call answers whether the menu can fit the articles at
                    // all.
                    if (!BuildMenu(testMenu, selectedArticles, int.MaxValue, out VACDummy, out COMTIIDummy))
                    {
                        validMenusIDs.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }
            }
            return validMenusIDs;
        }

        /// <summary>
        /// Build a menu with a single line of items:
        /// - validArticlesIDs : IDs of the articles that CAN be in a menus of this structure
        /// - possibleCombinations : IDs of ALL articles possible combinations for the selected menu
        /// - Only one of the arrays of possible combinations will have all the selected articles in the correct quantities
        /// </summary>
        private bool BuildMenu(Menu menu, List<Article> selectedArticles, int tryWithAdditionalLines, out List<Article> validArticleCombination, out Dictionary<int, int> validCombinationToMenuItemIndex)
        {
            Trace.Log("Building menu, id:{0}, code:{1}", menu.ID, menu.Code);
            try
            {
                // The out parameters are set first so every early return leaves them defined.
                validArticleCombination = null;
                validCombinationToMenuItemIndex = null;
                if (selectedArticles.Count > menu.GetMaxItems())
                {
                    return false;
                }

                // The plugin's articles manager can block a menu for the transaction's current
                // price level.
                if (RP != null && RP.ArticlesManager != null && RP.ArticlesManager.IsMenuBlocked(menu.ID, BL.CurrentTransaction.Pricelevel.ID))
                {
                    return false;
                }

                //First build array with all (VALID + INVALID) possible combinations of Articles for the desired Menu
                List<List<int>> lineArticles = new List<List<int>>();
                int maxCount = 1;

                validCombinationToMenuItemIndex = new Dictionary<int, int>();
                foreach (int menuLineNumber in menu.articleIDsPerLines.Keys)
                {
                    int maxItems = 1;
                    // Example: a line with min 1 and max 3 gets 1 slot at try 1, 2 at try 2, and 3
                    // at try 4 or int.MaxValue.
                    maxItems = Math.Max(menu.minQuantitiesPerLines[menuLineNumber], tryWithAdditionalLines);
                    maxItems = Math.Min(maxItems, menu.maxQuantitiesPerLines[menuLineNumber]);
                    maxCount = Math.Max(maxCount, menu.maxQuantitiesPerLines[menuLineNumber]);
                    for (int iter = 1; iter <= maxItems; ++iter)
                    {
                        List<int> validArticlesIDs = new List<int>();
                        lineArticles.Add(validArticlesIDs);
                        // Records which menu item the slot belongs to; line numbers are turned
                        // into zero-based item indexes by subtracting 1.
                        validCombinationToMenuItemIndex[lineArticles.Count - 1] = menuLineNumber - 1;
                        List<int> validArticleIDs = menu.articleIDsPerLines[menuLineNumber];
                        for (int j = 0; j < validArticleIDs.Count; ++j)
                        {
                            int menuArticleID = validArticleIDs[j];
                            foreach (Article ar in selectedArticles)
                            {
                                if (ar.ID == menuArticleID)
                                {
                                    validArticlesIDs.Add(menuArticleID);
                                    break;
                                }
                            }
                        }
                    }
                }
                // maxCount is the largest max quantity over all lines; once the retry exceeds it,
                // no line can grow further and the search gives up.
                if (tryWithAdditionalLines != int.MaxValue && maxCount < tryWithAdditionalLines)
                {
                    return false;
                }

                //Calculate the total number of combinations
                int nPossibleCombinations = 1;
                foreach (List<int> articles in lineArticles)
                {
                    if (articles != null && articles.Count > 0)
                    {
                        nPossibleCombinations *= articles.Count;
                        // The grid is capped at 500,000,000 cells, about 2 GB of ints; e.g. with
                        // 10 slots the row count is cut to 50,000,000, which also drops the
                        // remaining combinations.
                        if (nPossibleCombinations * lineArticles.Count > 2.0 * Math.Pow(10, 9) / 4)
                        {
                            //We let some memory room for "possibleCombinations"
                            nPossibleCombinations = (int)(2.0 * Math.Pow(10, 9) / 4 / lineArticles.Count);
                            Trace.Log("Maximum object size of 2GB reached, reducing the size of possibilities to: {0}", nPossibleCombinations);
                            break;
                        }
                    }
                }

                //Then build the complete combinations system of menu possible lineArticles : possibleCombinations
                int[,] possibleCombinations = new int[nPossibleCombinations, lineArticles.Count];

                // Fills the grid like a mixed-radix counter. Example: slots of 2 and 3 articles
                // give 6 rows; the first column is a0,a0,a0,a1,a1,a1 (multiplier 3) and the second
                // b0,b1,b2,b0,b1,b2 (multiplier 1), so every pair appears once.
                int multiplier = nPossibleCombinations;
                for (int i = 0; i < lineArticles.Count; ++i)
                {
                    List<int> articles = lineArticles[i];
                    // Slots with no acceptable article are skipped, so their column stays 0 in
                    // every row.
                    if (articles != null && articles.Count > 0)
                    {
                        multiplier /= articles.Count;
                        if (multiplier <= 0)
                        {
                            break;
                        }
                        for (int j = 0; j < nPossibleCombinations / multiplier; ++j)
                        {
                            for (int k = 0; k < multiplier; ++k)
                            {
                                possibleCombinations[j * multiplier + k, i] = articles[j % articles.Count];
                            }
                        }
                    }
                }

                List<int> lineCombination = new List<int>();
                bool foundCombination = false;

                //foreach line from all possible combinations system
                for (int i = 0; i <= possibleCombinations.GetUpperBound(0); ++i)
                {
                    lineCombination.Clear();
                    //foreach article within the line
                    for (int j = 0; j <= possibleCombinations.GetUpperBound(1); ++j)
                    {
                        lineCombination.Add(possibleCombinations[i, j]);
                    }

                    //Must be a valid combination to support all selected articles
                    foundCombination = true;
                    // Each selected article must remove one matching ID from the row, so an
                    // article selected twice needs two slots holding it.
                    foreach (Article ar in selectedArticles)
                    {
                        if (lineCombination.Contains(ar.ID))
                        {
                            lineCombination.Remove(ar.ID);
                        }
                        else
                        {
                            foundCombination = false;
                            break;
                        }
                    }

                    if (foundCombination)
                    {
                        // The sorted copy allows BinarySearch, and removing each match lets a
                        // repeated article fill only as many slots as times it was selected.
                        List<Article> selectedArticlesCopy = new List<Article>(selectedArticles);
                        selectedArticlesCopy.Sort();

                        validArticleCombination = new List<Article>();
                        for (int j = 0; j <= possibleCombinations.GetUpperBound(1); ++j)
                        {
                            Article newArticle = new Article(possibleCombinations[i, j]);
                            int index = selectedArticlesCopy.BinarySearch(newArticle);
                            if (index >= 0)
                            {
                                validArticleCombination.Add(selectedArticlesCopy[index]);
                                selectedArticlesCopy.RemoveAt(index);
                            }
                            else
                            {
                                // Slots not filled by a selected article get a new Article from
                                // the grid value, which CreateTransMenu skips since it has no
                                // original item.
                                validArticleCombination.Add(newArticle);
                            }
                        }
                        break;
                    }
                }

                if (!foundCombination)
                {
                    if (tryWithAdditionalLines != int.MaxValue)
                    {
                        // Retrying with one more slot per line keeps the first successful layout
                        // as small as possible.
                        return BuildMenu(menu, selectedArticles, ++tryWithAdditionalLines, out validArticleCombination, out validCombinationToMenuItemIndex);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and treated as "menu cannot be built", with empty results.
                Trace.LogException(ex);
                validArticleCombination = new List<Article>();
                validCombinationToMenuItemIndex = new Dictionary<int, int>();
                return false;
            }
        }

        /// <summary>
        /// Single selection: every menu is deselected, the clicked row's menu is selected by index,
        /// and the list is redrawn.
        /// </summary>
        private void lbMenus_ListClick(PosListBoxItem item)
        {
            foreach (Menu menu in this.menus)
            {
                menu.Selected = false;
            }
            menus[item.ItemID].Selected = true;

            RefreshMenusListBox();
        }
        /// <summary>
        /// Clicks on unselectable rows are ignored; otherwise the selection is toggled and the
        /// candidate menus recomputed, which reruns BuildMenu for each remaining candidate on every
        /// click.
        /// </summary>
        private void lbArticles_ListClick(PosListBoxItem item)
        {
            if (item.Selectable)
            {
                articles[item.ItemID].Selected = !item.Selected;

                RefreshArticlesListBox();
                SetupMenus(GetValidMenusIDs(GetSelectedArticles()));
                RefreshMenusListBox();
            }
        }
    }
}
