/*
 * Keeps two kinds of per-terminal state on top of the inherited article counters: a list of broken
 * article IDs and a map from comment ID to a remaining count. ProcessKeyPresses switches the
 * manage-broken and counter modes and edits these collections, while UpdateCommentsFromTransaction
 * and ReloadUnloadCounterComment move comment counts as transactions change. The broken list is
 * written to a file named after the bookkeeping date, and the comment counts go to one file
 * written on a thread-pool thread under lockSaveCountedCommentsStatus. Both collections are
 * exchanged with other terminals as XML notifications through BL.MSP, and incoming get/set
 * messages are applied under a Monitor lock on the instance. Marking and unmarking broken articles
 * also writes breakpoint rows, and closing a shift appends closing rows for breakpoints still open
 * in the central database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using System.Globalization;
using System.IO;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using Plugin.ArticleCounter.FrontEnd;
using System.Data;

namespace Plugin.BrareVik.Frontend
{
    public class ArticleStatusManager : Plugin.ArticleCounter.FrontEnd.ArticleStatusManager
    {
        #region Members

        /// <summary>
        /// IDs changed by ModifyCounterComment or RemoveCounterComment since they were last
        /// handled. The list is passed with CountedComments and the save and broadcast delegates to
        /// base.SetCounterMode, which receives it as the set of changed comments.
        /// </summary>
        private List<int> commentsToUpdate = new List<int>();
        /// <summary>
        /// The manage-broken mode in force: 0 is off, 1 marks articles as broken and 2 unmarks them
        /// (see ManageBrokenArticle). A value of 3 is handled by SetManageBrokenArticleMode as
        /// "unmark all" and is never stored here. Any positive value makes Enabled true.
        /// </summary>
        public int manageBrokenModeFunctionParameter = 0;
        /// <summary>
        /// Base name only. GetBrokenArticlesFileName appends the bookkeeping date, and
        /// DeleteBrokenArticlesFiles matches files by this same prefix through a literal wildcard
        /// pattern, so the two must stay in step.
        /// </summary>
        private const string BrokenArticlesFileName = "BrokenArticles.RestaurationPlugin";
        /// <summary>
        /// Serializes every read, write and reset of the counted comments file, including the
        /// background writer in CallSaveCountedCommentsStatus.
        /// </summary>
        private object lockSaveCountedCommentsStatus = new object();
        /// <summary>
        /// Newest snapshot of CountedComments waiting to be written. SaveCountedCommentsStatus
        /// replaces it, and the worker takes it and leaves null, so when several saves queue up the
        /// first worker to run writes the newest copy and the others find null and return.
        /// </summary>
        private Dictionary<int, int> pendingCountedComments;

        /// <summary>
        /// Contains checks before each Add keep IDs unique. LoadBrokenArticlesFromFile may replace
        /// the whole list instance.
        /// </summary>
        private List<int> BrokenArticles;
        /// <summary>
        /// Comment ID to remaining quantity. Local changes are checked so that a count never drops
        /// below zero. Values that arrive in P2P set messages are stored as received.
        /// LoadCountedCommentsFromFile may replace the dictionary instance.
        /// </summary>
        private Dictionary<int, int> CountedComments;

        /// <summary>
        /// Set by GetP2PBrokenArticleKeysSituation. When true, the next accepted set message clears
        /// the local list before it is applied, even if that message is not a complete situation.
        /// The flag is then cleared.
        /// </summary>
        private bool newManageBrokenSituationRequested;

        /// <summary>
        /// Unlike the broken articles file, this name carries no date, so the counts survive a
        /// change of bookkeeping date.
        /// </summary>
        private const string CountedCommentsFileName = "CountedComments.RestaurationPlugin";

        /// <summary>
        /// Used here only for LogFunction calls that record the new broken-article situation.
        /// </summary>
        private RestaurationPlugin restaurationPlugin;
        #endregion

        #region Constructor

        /// <summary>
        /// Both collections start empty. They are filled only when the Load…FromFile methods run or
        /// when P2P set messages arrive.
        /// </summary>
        public ArticleStatusManager(BLogic bl, RestaurationPlugin _restaurationPlugin)
            : base(bl)
        {
            restaurationPlugin = _restaurationPlugin;

            BrokenArticles = new List<int>();

            CountedComments = new Dictionary<int, int>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// GetButtonStatus reads this to decide whether comment buttons with a zero count, or
        /// disabled comments, stay pressable while a mode is active.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled || manageBrokenModeFunctionParameter > 0;
            }
        }

        #endregion

        #region Methods

        #region Public

        #region Comments

        /// <summary>
        /// True for a line whose quantity change moves comment counters: a live article (its
        /// comments follow it) or a live counted comment.
        /// </summary>
        public bool IsItemToConsider(TransItem item)
        {
            // A comment line counts only if it is still live and its ID is a key in
            // CountedComments. An item that is neither a comment nor an article gives false.
            TransArticleComment comment = item as TransArticleComment;
            if (comment != null) return !comment.Deleted && IsCommentCounted(comment.Data.ID);
            TransArticle article = item as TransArticle;
            return article != null && !article.Deleted;
        }

        public bool IsCommentCounted(int commentID)
        {
            return (CountedComments != null && CountedComments.ContainsKey(commentID));
        }

        /// <summary>
        /// Returns 0 both for a comment that is not counted and for a counted one at zero. Callers
        /// use IsCommentCounted to tell the two apart.
        /// </summary>
        public int GetCommentQuantity(int commentID)
        {
            if (CountedComments == null) return 0;
            else if (!CountedComments.TryGetValue(commentID, out int q)) return 0;
            else return q;
        }

        #endregion

        public DbArticle[] GetSubstitutionArticles(int groupID)
        {
            // groupID is formatted straight into the SQL text. Each returned article is then
            // filtered against the in-memory broken list, so an article marked broken is never
            // offered as a substitute.
            string query = string.Format("SELECT * FROM articles WHERE rf_substitution_group_id = {0}", groupID);

            return BL.DB.SelectObjectArray<DbArticle>(query).Where(a => !IsArticleBroken(a.ID)).ToArray();
        }

        #region Count

        #region Comments

        /// <summary>
        /// Try to retrieve articles quantity
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="isArticle"></param>
        /// <param name="quantity"></param>
        /// <returns></returns>
		public bool TryGetQuantity(int itemID, bool isArticle, out int quantity)
        {
            // Articles are looked up in the base counters and comments in CountedComments. A false
            // result with quantity 0 tells PaintQuantityOnButton to draw nothing.
            quantity = 0;
            bool result = false;

            if (isArticle)
            {
                if (base.IsArticleCounted(itemID))
                {
                    quantity = base.GetArticleQuantity(itemID);
                    result = true;
                }
            }
            else
            {
                result = CountedComments.TryGetValue(itemID, out quantity);
            }

            return result;
        }

        /// <summary>
        /// Paint quantity of article or comment on the button
        /// </summary>
        /// <param name="buttonGraphic"></param>
        /// <param name="buttonSize"></param>
        /// <param name="itemID"></param>
        /// <param name="isArticle"></param>
        /// <returns></returns>
		public bool PaintQuantityOnButton(Graphics buttonGraphic, Size buttonSize, int itemID, bool isArticle)
        {
            // Draws only when a counter exists. Otherwise it returns false without touching the
            // graphics.
            if (TryGetQuantity(itemID, isArticle, out int q))
            {
                return base.PaintQuantityOnButton(buttonGraphic, buttonSize, q);
            }

            return false;
        }
        #endregion

        #region Broken 

        /// <summary>
        /// Draw broken line on the article key
        /// </summary>
        /// <param name="buttonGraphic"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="pen"></param>
        /// <param name="y"></param>
		public void DrawBrokenLine(Graphics buttonGraphic, int width, int height, Pen pen, int y)
        {
            // The key is split into thirds across and quarters down, giving a three-segment
            // zigzag. Example: width 90, height 40 and y 0 give e=30 and z=10, so the points run
            // (0,20)→(30,10)→(60,30)→(90,20). Integer division can leave the right edge short:
            // with width 100, e=33 and the last point sits at x=99.
            int e = width / 3;
            int z = height / 4;
            buttonGraphic.DrawLine(pen, 0, y + 2 * z, e, y + z);
            buttonGraphic.DrawLine(pen, e, y + z, 2 * e, y + 3 * z);
            buttonGraphic.DrawLine(pen, 2 * e, y + 3 * z, 3 * e, y + 2 * z);
        }

        /// <summary>
        /// Paint that the article is broken over the article button
        /// </summary>
        /// <param name="buttonGraphic"></param>
        /// <param name="buttonSize"></param>
        /// <param name="articleID"></param>
        /// <returns></returns>
		public bool PaintBrokenOnButton(Graphics buttonGraphic, Size buttonSize, int articleID)
        {
            // Both pens use alpha 99 of 255, so the key stays visible underneath. Two thin white
            // zigzags are drawn 2 px above and below, then a 3 px black one is drawn last so that
            // it lies on top between them.
            using (Pen lightPen = new Pen(Color.FromArgb(99, Color.White), 1), darkPen = new Pen(Color.FromArgb(99, Color.Black), 3))
            {
                DrawBrokenLine(buttonGraphic, buttonSize.Width, buttonSize.Height, lightPen, -2);
                DrawBrokenLine(buttonGraphic, buttonSize.Width, buttonSize.Height, lightPen, 2);
                DrawBrokenLine(buttonGraphic, buttonSize.Width, buttonSize.Height, darkPen, 0);
            }

            return false;
        }

        /// <summary>
        /// Check if the article is broken
        /// </summary>
        /// <param name="articleID"></param>
        /// <returns></returns>
		public bool IsArticleBroken(int articleID)
        {
            // A linear search of the list, run once per call, including once per article in
            // GetSubstitutionArticles.
            return (BrokenArticles != null && BrokenArticles.Contains(articleID));
        }
        #endregion
        #endregion

        /// <summary>
        /// Process key presses for this class. Like broken situation and counters
        /// </summary>
        /// <param name="functionCode"></param>
        /// <param name="functionParameter"></param>
        /// <returns></returns>
		public bool ProcessKeyPresses(int functionCode, int functionParameter)
        {
            // Every code returns true except the group just before default, which returns false
            // with no message. Any unlisted code shows the "unable to use" message and still
            // returns true.
            switch (functionCode)
            {
                //Select Article Key to Enable/Disable
                case 129:
                    // This case only shows messages. It never changes a mode, and it shows nothing
                    // when BL.KSM.IsEnabled is true.
                    if (!BL.KSM.IsEnabled)
                    {
                        if (manageBrokenModeFunctionParameter > 0)
                        {
                            BL.MsgInfo(Trl.T("Unable to use this function while manage broken articles."));
                        }
                        if (CounterModeFunctionParameter > 0)
                        {
                            BL.MsgInfo(Trl.T("Unable to use this function while selecting articles key to count."));
                        }
                    }
                    return true;
                //Select Article Key to Manage Broken
                case 652:
                    // This key can only leave manage-broken mode. SetManageBrokenArticleMode(0)
                    // logs and broadcasts the list, and the file is then saved. It never enters
                    // the mode. Outside the mode it only explains which other mode blocks it.
                    if (manageBrokenModeFunctionParameter > 0)
                    {
                        SetManageBrokenArticleMode(0, true);
                        SaveBrokenArticlesStatus();
                    }
                    else
                    {
                        if (BL.KSM.IsEnabled)
                        {
                            BL.MsgInfo(Trl.T("Unable to use this function while selecting articles key to enable/disable."));
                        }
                        if (CounterModeFunctionParameter > 0)
                        {
                            BL.MsgInfo(Trl.T("Unable to use this function while selecting articles key to count."));
                        }
                    }
                    return true;
                //Select Article Key to Count
                case 633:
                    // Leaving counter mode goes through the SetCounterMode override, so it acts on
                    // comment counters, and the comment counts are then queued for saving.
                    if (CounterModeFunctionParameter > 0)
                    {
                        SetCounterMode(0);
                        SaveCountedCommentsStatus();
                    }
                    else if (manageBrokenModeFunctionParameter > 0)
                    {
                        BL.MsgInfo(Trl.T("Unable to use this function while manage broken articles."));
                    }
                    return true;
                //ID
                case 2:
                    // In manage-broken mode an article key passes the current mode (1 mark, 2
                    // unmark) to ManageBrokenArticle, whose result is ignored. Nothing is saved or
                    // broadcast here. That happens when the mode is left through 652.
                    if (manageBrokenModeFunctionParameter > 0)
                    {
                        ManageBrokenArticle(functionParameter, manageBrokenModeFunctionParameter);
                    }
                    return true;
                //Comment ID
                case 29:
                    if (CounterModeFunctionParameter > 0)
                    {
                        // Counter mode 1 opens the keypad to set the count and 2 deletes the
                        // counter. Other positive modes do nothing.
                        if (CounterModeFunctionParameter == 1) ModifyCounterComment(functionParameter); //Modify Comment Counter By User
                        if (CounterModeFunctionParameter == 2) RemoveCounterComment(functionParameter); //Remove Comment Counter By User
                    }
                    // The Timer event with code 29 and the comment ID is raised for every comment
                    // key press, in or out of counter mode.
                    BL.CoordinEvent(BLogic.BLogicEvents.Timer, 29, functionParameter);
                    return true;
                case 21:
                case 28:
                case 30:
                case 31:
                case 32:
                case 126:
                    return false;
                default:
                    BL.MsgInfo(Trl.T("Unable to use this function while selecting articles key to enable/disable, count or manage broken"));
                    return true;
            }
        }

        [Obsolete]
        public override void SetArticleCounterMode(int functionParameter)
        {
            // Switches the base article counter mode and then the comment counters with the same
            // parameter, so both change together.
            base.SetArticleCounterMode(functionParameter);
            SetCounterMode(functionParameter, Trl.T("comment"), commentsToUpdate, CountedComments, SaveCountedCommentsStatus, BroadcastP2PCountersSituation);
        }
        
        public void SetCommentsCounterMode(int functionParameter)
        {
            // Hands the comment-specific label, change list, dictionary, save delegate and
            // broadcast delegate to the base counter-mode logic.
            base.SetCounterMode(functionParameter, Trl.T("comment"), commentsToUpdate, CountedComments, SaveCountedCommentsStatus, BroadcastP2PCountersSituation);
        }

        /// <summary>
        /// Routes every single-argument SetCounterMode call on this instance, such as
        /// SetCounterMode(0) in ProcessKeyPresses, to the comment counters.
        /// </summary>
        public override void SetCounterMode(int functionParameter)
        {
            SetCommentsCounterMode(functionParameter);
        }

        /// <summary>
        /// Any Blink call on this instance does nothing. Blinking of the manage-broken button is
        /// requested through the BlinkStart event in SetManageBrokenArticleMode.
        /// </summary>
        protected override void Blink()
        { //Nothing
        }

        #region Updates quantities Method

        /// <summary>
        /// Update quantities of comments (Update whole transaction or delete whole transaction) 
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
		public bool UpdateCommentsFromTransaction(Transaction transaction, TransactionOperation operation)
        {
            // Returns false only when a delete or an execution step would push some counted
            // comment below zero, and in that case no counter changes. Exceptions are logged and
            // the method returns true. Register and update only queue a save of the current counts
            // and leave them unchanged.
            try
            {
                if (operation == TransactionOperation.register || operation == TransactionOperation.update)
                {
                    SaveCountedCommentsStatus();
                }
                else if (operation == TransactionOperation.delete)
                {
                    // Deleting a transaction gives its counted, live comment quantities back.
                    // Every comment is checked first so that the change is all-or-nothing.
                    // Example: counter 3, a deleted line of quantity 2, result 5.
                    List<TransArticleComment> tmpList = new List<TransArticleComment>();

                    foreach (TransArticleComment comment in transaction.GetItems<TransArticleComment>())
                    {
                        if (IsCommentCounted(comment.Data.ID) && (comment.Deleted == false))
                        {
                            tmpList.Add(comment);
                        }
                    }

                    if (CheckCounterComments(tmpList))
                    {
                        foreach (var comment in tmpList)
                        {
                            int id = comment.Data.ID;
                            int quantity = comment.Quantity;


                            // Each call also sends a delta message and a Timer event for that
                            // comment. Its return value is ignored here because the checks have
                            // already passed.
                            ReloadUnloadCounterComment(id, quantity);
                        }
                        SaveCountedCommentsStatus();
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (operation == TransactionOperation.startExecution || operation == TransactionOperation.endExecution)
                {
                    List<TransArticleComment> tmpList = new List<TransArticleComment>();

                    foreach (TransArticleComment comment in transaction.GetItems<TransArticleComment>())
                    {
                        // Reads the non-public "suspendedCopy" field of TransItem by reflection,
                        // and comments without such a copy are skipped. If the field cannot be
                        // found, GetField returns null, the GetValue call throws, and the outer
                        // catch makes the method return true with no counter change.
                        TransArticleComment tmpComment = (TransArticleComment)typeof(TransItem)
                            .GetField("suspendedCopy", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetField).GetValue(comment);

                        if (IsCommentCounted(comment.Data.ID) && (tmpComment != null) && (tmpComment.Deleted == false))
                        {
                            tmpList.Add(tmpComment);
                        }
                    }

                    // startExecution takes the quantity away and endExecution gives it back.
                    // Example: counter 1 and a suspended copy of quantity 2 at startExecution
                    // gives 1−2=−1, so the check fails and nothing changes.
                    if (tmpList.All(c => CheckCounterComment(c.Data.ID, (operation == TransactionOperation.startExecution) ? -c.Quantity : c.Quantity)))
                    {
                        foreach (var comment in tmpList)
                        {
                            int id = comment.Data.ID;
                            int quantity = comment.Quantity;

                            if (operation == TransactionOperation.startExecution)
                            {
                                quantity = -quantity;
                            }

                            ReloadUnloadCounterComment(id, quantity);
                        }
                        SaveCountedCommentsStatus();
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return true;
        }

        /// <summary>
        /// Add the given quantity to a counted comment and notify the other terminals
        /// </summary>
        /// <param name="commentID"></param>
        /// <param name="quantity"></param>
        /// <returns></returns>
        public bool ReloadUnloadCounterComment(int commentID, int quantity)
        {
            // An uncounted comment returns true untouched. False means the result would be
            // negative, the comment is disabled in BL.KSM, or it is missing from the database.
            // Only the delta is broadcast, not the full situation, and no file save happens here
            // because callers queue it.
            if (IsCommentCounted(commentID))
            {
                if (!CheckCounterComment(commentID, quantity))
                {
                    return false;
                }
                if (!ModifyCounterComment(commentID, quantity))
                {
                    return false;
                }
                BroadcastP2PCounterCommentDelta(commentID, quantity);
                BL.CoordinEvent(BLogic.BLogicEvents.Timer, 29, commentID);
                return true;
            }
            return true;
        }
        #endregion

        #region Timestamps
        public void InsertBreakpoint(DbBreakpoint breakpoint)
        {
            try
            {
                // Columns are filled only when their values are meaningful: IDs above 0 and
                // timestamps after DateTime.MinValue. The rest are left out of the record.
                DbGenericRecord t = new DbGenericRecord();
                t.SetTableName("rest_fr_breakpoints");
                t["guid"] = breakpoint.Guid;
                if (breakpoint.ShopId > 0)
                {
                    t["shop_id"] = breakpoint.ShopId;
                }

                if (breakpoint.ArticleId > 0)
                {
                    t["article_id"] = breakpoint.ArticleId;
                }

                if (breakpoint.FromTimestamp > DateTime.MinValue)
                {
                    t["from_timestamp"] = breakpoint.FromTimestamp;
                }

                if (breakpoint.ToTimestamp > DateTime.MinValue)
                {
                    t["to_timestamp"] = breakpoint.ToTimestamp;
                }

                if (breakpoint.BookkeepingDate > DateTime.MinValue)
                {
                    t["bookkeeping_date"] = breakpoint.BookkeepingDate;
                }

                BL.DB.InsertPluginRecord(t);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so callers such as SaveBreakpoint cannot
                // tell whether the row was written.
                Trace.LogException(e, true);
            }
        }
        /// <summary>
        ///Saves breakpoint
        /// </summary>
        /// <param name="ArticleId"></param>
        /// <param name="mark"></param>
        /// <param name="unmark"></param>
        public void SaveBreakpoint(int ArticleId, bool mark, bool unmark)
        {
            // mark sets FromTimestamp (opening a break) and unmark sets ToTimestamp (closing it).
            // With both false, only the shop, article and bookkeeping date are written. The
            // bookkeeping date is the calendar date of DateTime.Now, not BL.BookkeepingDate.
            DbBreakpoint breakpoint = new DbBreakpoint();

            breakpoint.Guid = Guid.NewGuid().ToString();
            breakpoint.ShopId = BL.DB.Shop.ID;
            breakpoint.ArticleId = ArticleId;
            if (mark)
            {
                breakpoint.FromTimestamp = DateTime.Now;
            }
            if (unmark)
            {
                breakpoint.ToTimestamp = DateTime.Now;
            }

            breakpoint.BookkeepingDate = DateTime.Now.Date;

            InsertBreakpoint(breakpoint);
        }
        //Function is saving all opened breakpoint as closed. So after using this it is guarranteed that there is no broken articles.
        public void UnmarkAllBrokenArticleKeys()
        {
            // A closing row is written for each listed article before the list is cleared. The
            // save then deletes every dated file and writes an empty list. The broadcast carries
            // complete-situation true and no IDs, so peers that accept it clear their lists.
            foreach (int articleId in BrokenArticles)
            {
                SaveBreakpoint(articleId, false, true);
            }
            BrokenArticles.Clear();
            SaveBrokenArticlesStatus();
            restaurationPlugin.LogFunction(652.ToString(), Trl.T("New broken article situation") + ": none");
            Trace.Log(Trl.T("Unmark All Broken Article Keys"));

            BroadcastP2PBrokenArticleKeysSituation();
        }
        #endregion

        public void SetManageBrokenArticleMode(int functionParameter, bool interactive)
        {
            // Interactive calls wait up to 2 s for the instance Monitor, which the P2P message
            // handlers also hold. Non-interactive calls run without taking it.
            bool lockTaken = false;
            try
            {
                if (interactive)
                {
                    lockTaken = System.Threading.Monitor.TryEnter(this, 2000);
                }
                if (interactive && !lockTaken)
                {
                    BL.MsgInfo(Trl.T("Synchronization in progress, try again in few seconds."));
                    return;
                }

                if (functionParameter == 0)
                {
                    // Joins the IDs with ", " and drops the trailing separator. Example: [12, 40]
                    // gives "12, 40, " and then "12, 40". An empty list stays "".
                    string brokenArticleString = "";
                    foreach (var item in BrokenArticles)
                    {
                        brokenArticleString += item.ToString() + ", ";
                    }
                    if (brokenArticleString.Length > 2)
                    {
                        brokenArticleString = brokenArticleString.Substring(0, brokenArticleString.Length - 2);
                    }
                    Trace.Log("New broken article situation: " + brokenArticleString);
                    restaurationPlugin.LogFunction(652.ToString(), Trl.T("New broken article situation") + ": " + brokenArticleString);

                    BroadcastP2PBrokenArticleKeysSituation();
                }
                // Parameter 0 also falls through to the else branch below, which stores mode 0 and
                // stops the button blink.
                if (functionParameter == 3)
                {
                    // Unmark-all changes the data but leaves the stored mode as it is. Cancelling
                    // the question returns before the Refresh event.
                    if (!interactive || BL.MsgQuestion(Trl.T("Are you sure you want to unmark all broken article keys?")))
                    {
                        UnmarkAllBrokenArticleKeys();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    manageBrokenModeFunctionParameter = functionParameter;
                    var ii = new InterfaceInformation(InformationIdentifiers.Navigation);

                    // ButtonBlink is 1 while a mode is active and 0 otherwise. ButtonParameter is
                    // sent only for a non-zero mode, and BlinkStart is raised in both cases.
                    ii.AddInformation("ButtonBlink", (functionParameter > 0) ? 1 : 0);
                    ii.AddInformation("ButtonFunction", 652);
                    ii.AddInformation("BlinkTimer", 500);

                    if (functionParameter != 0)
                    {
                        ii.AddInformation("ButtonParameter", functionParameter);
                    }

                    BL.CoordinEvent(BLogic.BLogicEvents.SendInformationToUI, ii);
                    BL.CoordinEvent(BLogic.BLogicEvents.BlinkStart, null);
                }

                // Reached on every path except a failed lock wait and a cancelled unmark-all.
                BL.CoordinEvent(BLogic.BLogicEvents.Refresh); // refresh button colors

            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                // Exit only when TryEnter succeeded, because non-interactive calls never took the
                // lock.
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        public void LoadBrokenArticlesFromFile()
        {
            // The file name carries the current bookkeeping date, so a date with no file starts
            // with an empty list.
            string path = GetBrokenArticlesFileName();
            try
            {
                if (!File.Exists(path))
                {
                    BrokenArticles.Clear();
                    return;
                }
                // A null result keeps the current list and shows a message. A read or cast failure
                // is logged, the file is deleted, and the list is left as it was.
                var result = (List<int>)new Serializator().Deserialize(path);
                if (result != null)
                {
                    BrokenArticles = result;
                }
                else
                {
                    BL.MsgInfo(Trl.T("Unable to load the broken articles situation from file."));
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                try
                {
                    if (File.Exists(path))
                        File.Delete(path);
                }
                catch
                { }
            }
        }

        public void LoadCountedCommentsFromFile()
        {
            // Holds the file lock so that a load never overlaps a background write or a reset.
            lock (lockSaveCountedCommentsStatus)
            {
                string path = BL.DB.LocalDbDirectory + CountedCommentsFileName;
                try
                {
                    if (!File.Exists(path))
                    {
                        CountedComments.Clear();
                        return;
                    }
                    var result = (Dictionary<int, int>)new Serializator().Deserialize(path);
                    if (result != null)
                    {
                        CountedComments = result;
                    }
                    else
                    {
                        BL.MsgInfo(Trl.T("Unable to load the counted comments situation from file."));
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    try
                    {
                        if (File.Exists(path))
                            File.Delete(path);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// save the current BrokenArticles situation
        /// </summary>
        private void SaveBrokenArticlesStatus()
        {
            // Runs synchronously on the caller's thread. It first deletes every file with the
            // prefix, including other dates and leftover .tmp files, then writes .tmp and renames
            // it. Only the current date's file is left afterwards. If serializing throws, the
            // exception is logged and no broken articles file remains.
            string fileName = GetBrokenArticlesFileName();
            try
            {
                //serialize
                DeleteBrokenArticlesFiles();
                new Serializator().Serialize(fileName + ".tmp", BrokenArticles);
                if (File.Exists(fileName + ".tmp"))
                {
                    File.Move(fileName + ".tmp", fileName);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
            }
        }

        /// <summary>
        /// Save the current CountedComments situation (asynchronously)
        /// </summary>
        private void SaveCountedCommentsStatus()
        {
            // Saving runs on a thread pool thread on a copy of the dictionary taken here. The lock
            // keeps two writers from interleaving their temp-file steps, and a writer always
            // saves the latest copy.
            System.Threading.Interlocked.Exchange(ref pendingCountedComments, new Dictionary<int, int>(CountedComments));
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(CallSaveCountedCommentsStatus));
        }

        /// <summary>
        /// Runs on a thread-pool thread. Because loads and resets take the same lock, they never
        /// see the moment between deleting the old file and moving the new one into place.
        /// </summary>
        private void CallSaveCountedCommentsStatus(Object state)
        {
            lock (lockSaveCountedCommentsStatus)
            {
                string path = BL.DB.LocalDbDirectory + CountedCommentsFileName;
                try
                {
                    // A .tmp left by an earlier interrupted write is removed, so the existence
                    // check before the move only sees a file written in this run.
                    if (File.Exists(path + ".tmp"))
                    {
                        File.Delete(path + ".tmp");
                    }
                    Dictionary<int, int> snapshot = System.Threading.Interlocked.Exchange(ref pendingCountedComments, null);
                    if (snapshot == null)
                    {
                        return;
                    }
                    new Serializator().Serialize(path + ".tmp", snapshot);
                    // File.Move throws when the destination already exists, so the old file must
                    // go first.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    if (File.Exists(path + ".tmp"))
                    {
                        File.Move(path + ".tmp", path);
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, false);
                }
            }
        }

        private void ResetBrokenArticlesStatus()
        {
            // Deletes every dated broken-articles file, not only the current one. Callers hold the
            // instance Monitor.
            DeleteBrokenArticlesFiles();
            BrokenArticles.Clear();
        }

        private void ResetCountedCommentsStatus()
        {
            // If deleting a file throws, the exception is logged and the dictionary is left
            // uncleared.
            lock (lockSaveCountedCommentsStatus)
            {
                string path = BL.DB.LocalDbDirectory + CountedCommentsFileName;
                try
                {
                    if (File.Exists(path + ".tmp"))
                    {
                        File.Delete(path + ".tmp");
                    }
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    CountedComments.Clear();
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, true);
                }
            }
        }
        #endregion

        #region Private

        #region Broken Method 
        private bool ManageBrokenArticle(int ID, int manageBrokenMode)
        {
            // An unknown article shows a message and returns true. Marking adds the ID and opens a
            // breakpoint (false), and unmarking removes it and closes one (true). A request that
            // changes nothing returns false. Marking an already broken article, or unmarking one
            // that is not broken, writes no breakpoint.
            if (String.IsNullOrEmpty(BL.DB.GetArticleCodeByID(ID)))
            {
                BL.MsgInfo(Trl.T("Unable to find the article with id {0}", ID));
                return true;
            }

            try
            {
                if (!BrokenArticles.Contains(ID) && (manageBrokenMode == 1)) //Add broken status
                {
                    BrokenArticles.Add(ID);
                    SaveBreakpoint(ID, true, false);

                    return false;
                }
                else if (BrokenArticles.Contains(ID) && (manageBrokenMode == 2)) //Remove broken status
                {
                    BrokenArticles.Remove(ID);
                    SaveBreakpoint(ID, false, true);

                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return true;
            }
            return false;
        }
        #endregion

        #region Count Method

        /// <summary>
        /// Check if adding quantity (to CountedComments)is valid 
        /// </summary>
        /// <param name="commentID"></param>
        /// <param name="toModifyQuantity"></param>
        /// <returns></returns>
		private bool CheckCounterComment(int commentID, int toModifyQuantity)
        {
            bool result;
            // A comment without a counter always passes. A counted one passes when the new total
            // stays at zero or above. Example: 2 + (−2) = 0 passes, and 2 + (−3) = −1 fails.
            if (IsCommentCounted(commentID))
            {
                try
                {
                    result = ((CountedComments[commentID] + toModifyQuantity) >= 0);
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                    result = false;
                }
            }
            else
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// Check if adding quantity (to CountedComments) is valid for all given comments
        /// </summary>
        /// <param name="comments"></param>
        /// <returns></returns>
        private bool CheckCounterComments(List<TransArticleComment> comments)
        {
            // Stops at the first failing comment, and an empty list passes. Each line is checked
            // on its own with its positive quantity, as used when a deletion gives quantities
            // back.
            bool result = true;
            foreach (var comment in comments)
            {
                var toModifyQuantity = comment.Quantity;
                result = CheckCounterComment(comment.Data.ID, toModifyQuantity);
                if (!result)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Modify the Counter count situation
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="toAddQuantity"></param>
		private bool ModifyCounterComment(int ID, int? toAddQuantity = null)
        {
            // Both refusal paths show a message and return false. This covers a comment disabled
            // in BL.KSM for type 29 and a comment missing from the database.
            if (BL.KSM.GetDisabledElementsByType(29).Contains(ID))
            {
                BL.MsgInfo(Trl.T("This comment is disabled, enabled it before adding a counter."));
                return false;
            }
            if (BL.DB.GetArticleCommentByID(ID) == null)
            {
                BL.MsgInfo(Trl.T("Unable to find the comment with id {0}", ID));
                return false;
            }
            try
            {
                Int32 countQuantity = 0;
                if (CountedComments.ContainsKey(ID))
                {
                    CountedComments.TryGetValue(ID, out countQuantity);
                }
                if (toAddQuantity != null)
                {
                    //ModifyCounterComment function comes from a transaction (QuantityChange or addArticle or removeArticle)
                    if ((countQuantity + ((int)toAddQuantity)) >= 0)
                    {
                        countQuantity = countQuantity + (int)toAddQuantity;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // comes from a EDIT event (counter mode 1)
                    KeypadParameters parameters = new KeypadParameters(Trl.T("Insert the quantity"));
                    // The keypad allows up to 5 digits. It starts at the current count, or 0 for a
                    // new counter, and the accepted value replaces the count rather than adding to
                    // it.
                    parameters.MaxLength = 5;
                    parameters.DefaultValue = Math.Max(countQuantity, 0).ToString();
                    KeypadResult result;
                    if (!BL.NumericKeypad(parameters, out result))
                    {
                        // Cancelling reports true only if a counter already existed, so a
                        // cancelled new counter is never created.
                        return CountedComments.ContainsKey(ID);
                    }
                    countQuantity = result.IntValue;
                }
                // Creates or overwrites the entry. The ID is listed once in commentsToUpdate, so
                // the counter-mode logic can send just the changed comments.
                CountedComments[ID] = countQuantity;
                if (!commentsToUpdate.Contains(ID))
                    commentsToUpdate.Add(ID);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
        }


        /// <summary>
        /// Remove the Comment count situation
        /// </summary>
        /// <param name="commentID"></param>
		private bool RemoveCounterComment(int commentID)
        {
            if (BL.DB.GetArticleCommentByID(commentID) == null)
            {
                BL.MsgInfo(Trl.T("Unable to find the comment with id {0}", commentID));
                return false;
            }
            try
            {
                // Returns true only when an entry was actually removed. The ID stays in
                // commentsToUpdate, so a partial broadcast sends it without a quantity, which
                // peers treat as a removal.
                if (CountedComments.ContainsKey(commentID))
                {
                    CountedComments.Remove(commentID);
                    commentsToUpdate.Add(commentID);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
        }
        #endregion

        #region P2P Methods
        public void GetP2PCountedArticlesSituation(bool recreateDB)
        {
            XmlStringWriter toSend = new XmlStringWriter();
            toSend.WriteStartElement("restauration-plugin");
            toSend.WriteStartElement("articles-counters-situation");
            toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
            toSend.WriteElement("get", true);
            toSend.WriteEndElement();
            toSend.WriteEndElement();

            // This base flag is also the one ProcessCounterCommentsKeysSituationMsg reads. A
            // request sent from either method therefore makes the next comment set message reset
            // the local counts.
            newCountersSituationRequested = recreateDB;
            // No target address is given here, while replies to get requests pass the requester's
            // IP.
            BL.MSP.SendNotification(toSend.ToString(), null, null);
        }

        public void GetP2PCountedCommentsSituation(bool recreateDB)
        {
            XmlStringWriter toSend = new XmlStringWriter();
            toSend.WriteStartElement("restauration-plugin");
            toSend.WriteStartElement("comments-counters-situation");
            toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
            toSend.WriteElement("get", true);
            toSend.WriteEndElement();
            toSend.WriteEndElement();

            newCountersSituationRequested = recreateDB;
            BL.MSP.SendNotification(toSend.ToString(), null, null);
        }

        public void GetP2PBrokenArticleKeysSituation(bool recreateDB)
        {
            XmlStringWriter toSend = new XmlStringWriter();
            toSend.WriteStartElement("restauration-plugin");
            toSend.WriteStartElement("broken-articles-keys-situation");
            toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
            // The get element carries the bookkeeping date, and peers on another date ignore the
            // request.
            toSend.WriteElement("get", BL.BookkeepingDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            toSend.WriteEndElement();
            toSend.WriteEndElement();

            newManageBrokenSituationRequested = recreateDB;
            BL.MSP.SendNotification(toSend.ToString(), null, null);
        }

        /// <summary>
        /// The set element carries the bookkeeping date, followed by one article-id per broken
        /// article. It returns null on failure, and the broadcasters then send nothing.
        /// </summary>
        private string BuildBrokenArticleKeysSituationMessage(bool isCompleteSituation)
        {
            try
            {
                XmlStringWriter toSend = new XmlStringWriter();
                toSend.WriteStartElement("restauration-plugin");
                toSend.WriteStartElement("broken-articles-keys-situation");
                toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
                toSend.WriteElement("set", BL.BookkeepingDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                toSend.WriteElement("complete-situation", isCompleteSituation);
                foreach (var item in BrokenArticles)
                {
                    toSend.WriteElement("article-id", item);
                }
                toSend.WriteEndElement();
                toSend.WriteEndElement();

                return toSend.ToString();
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// With commentIDs null the full situation is sent, flagged by complete-situation. With a
        /// list, only those IDs are sent and no complete-situation element is written, so peers
        /// merge instead of resetting; isCompleteSituation is not used in that case.
        /// </summary>
        private string BuildCounterCommentKeysSituationMessage(bool isCompleteSituation, List<int> commentIDs)
        {
            try
            {
                XmlStringWriter toSend = new XmlStringWriter();
                toSend.WriteStartElement("restauration-plugin");
                toSend.WriteStartElement("comments-counters-situation");
                toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
                toSend.WriteElement("set", true);
                if (commentIDs == null)
                {
                    toSend.WriteElement("complete-situation", isCompleteSituation);
                    foreach (var kvp in CountedComments)
                    {
                        int q = 0;
                        CountedComments.TryGetValue(kvp.Key, out q);
                        toSend.WriteStartElement("comment");
                        toSend.WriteElement("comment-id", kvp.Key);
                        toSend.WriteElement("comment-quantity", q);
                        toSend.WriteEndElement();
                    }
                }
                else
                {
                    foreach (var id in commentIDs)
                    {
                        int q = 0;
                        if (CountedComments.TryGetValue(id, out q))
                        {
                            toSend.WriteStartElement("comment");
                            toSend.WriteElement("comment-id", id);
                            toSend.WriteElement("comment-quantity", q);
                            toSend.WriteEndElement();
                        }
                        else
                        {
                            // An ID no longer counted goes out without a quantity. Example: counts
                            // {5:3} and list [5, 8] send 5 with quantity 3 and 8 bare, and the
                            // receiver then drops 8.
                            toSend.WriteStartElement("comment");
                            toSend.WriteElement("comment-id", id);
                            toSend.WriteEndElement();
                        }
                    }
                }
                toSend.WriteEndElement();
                toSend.WriteEndElement();

                return toSend.ToString();
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        private string BuildCounterCommentDeltaMessage(int commentID, int quantity)
        {
            try
            {
                XmlStringWriter toSend = new XmlStringWriter();
                toSend.WriteStartElement("restauration-plugin");
                toSend.WriteStartElement("comments-counters-situation");
                toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
                toSend.WriteElement("set", true);
                toSend.WriteStartElement("comment");
                toSend.WriteElement("comment-id", commentID);
                // Peers add this value to their own count instead of replacing it. Example: a peer
                // at 4 receiving −1 ends at 3.
                toSend.WriteElement("comment-add-quantity", quantity);
                toSend.WriteEndElement();
                toSend.WriteEndElement();
                toSend.WriteEndElement();

                return toSend.ToString();
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        private void BroadcastP2PCounterCommentDelta(int commentID, int quantity)
        {
            string toSend = BuildCounterCommentDeltaMessage(commentID, quantity);

            if (!String.IsNullOrEmpty(toSend))
            {
                Trace.TrcFull("BroadcastP2PCounterCommentDelta");

                BL.MSP.SendNotification(toSend, null, null);
            }
        }

        private void BroadcastP2PBrokenArticleKeysSituation()
        {
            string toSend = BuildBrokenArticleKeysSituationMessage(true);

            if (!String.IsNullOrEmpty(toSend))
            {
                Trace.TrcFull("BroadcastP2PArticleKeysSituation");

                BL.MSP.SendNotification(toSend, null, null);
            }
        }

        /// <summary>
        /// Passed as a delegate to the base counter-mode logic, which supplies both arguments.
        /// </summary>
        private void BroadcastP2PCountersSituation(bool isCompleteSituation, List<int> commentIDs)
        {
            string toSend = BuildCounterCommentKeysSituationMessage(isCompleteSituation, commentIDs);

            if (!String.IsNullOrEmpty(toSend))
            {
                Trace.TrcFull("BroadcastP2PCountersCommentSituation");

                BL.MSP.SendNotification(toSend, null, null);
            }
        }

        public void ProcessBrokenArticlesKeysSituationMsg(XmlNode MainNode)
        {
            bool lockTaken = false;
            try
            {
                // wait untill the situation is not being processed especially within startup
                lockTaken = System.Threading.Monitor.TryEnter(this, 600000); // max 10 minutes
                if (!lockTaken)
                {
                    return;
                }

                if (manageBrokenModeFunctionParameter > 0)
                {
                    return; //if in manage broken mode then don't accept other ips modifications
                }

                if (MainNode.SelectSingleNode("get") != null) //Another terminal request the current situation
                {
                    // ParseExact throws on a malformed date, and the outer catch logs it. Only a
                    // terminal on the same bookkeeping date answers.
                    if (DateTime.ParseExact(MainNode.SelectSingleNode("get").InnerText, "yyyy-MM-dd", CultureInfo.InvariantCulture) != BL.BookkeepingDate)
                    {
                        return;
                    }

                    // The reply is not flagged complete, so the requester resets only if it set
                    // newManageBrokenSituationRequested.
                    string toSend = BuildBrokenArticleKeysSituationMessage(false);

                    if (!string.IsNullOrEmpty(toSend))
                    {
                        string ip = MainNode.SelectSingleNode("ip-address").InnerText;

                        Trace.TrcFull("Answer 'Keys' get request to {0}", ip);

                        BL.MSP.SendNotification(toSend, null, ip);
                    }
                }
                else if (MainNode.SelectSingleNode("set") != null)
                {
                    if (DateTime.ParseExact(MainNode.SelectSingleNode("set").InnerText, "yyyy-MM-dd", CultureInfo.InvariantCulture) != BL.BookkeepingDate)
                    {
                        return;
                    }

                    int numBrokenArticles = BrokenArticles.Count;



                    if (newManageBrokenSituationRequested)
                    {
                        // Clears memory and deletes every dated file before the incoming IDs are
                        // added. Without a reset, the incoming IDs are merged into the current
                        // list.
                        ResetBrokenArticlesStatus();
                    }
                    else
                    {
                        var e = MainNode.SelectSingleNode("complete-situation");
                        if ((e != null) && (Convert.ToBoolean(e.InnerText)))
                        {
                            ResetBrokenArticlesStatus();
                        }
                    }

                    foreach (XmlNode item in MainNode.SelectNodes("article-id"))
                    {
                        int id = Convert.ToInt32(item.InnerText);
                        if (!BrokenArticles.Contains(id))
                        {
                            BrokenArticles.Add(id);
                        }
                    }

                    newManageBrokenSituationRequested = false;

                    // Nothing is written for an empty list. The reset has already removed the
                    // files, and a missing file loads as an empty list.
                    if (BrokenArticles.Count > 0)
                    {
                        SaveBrokenArticlesStatus();
                    }

                    // Only a change in the number of entries triggers the Refresh event.
                    if (BrokenArticles.Count != numBrokenArticles)
                    {
                        BL.CoordinEvent(BLogic.BLogicEvents.Refresh); // refresh button colors
                    }

                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        public void ProcessCounterCommentsKeysSituationMsg(XmlNode MainNode)
        {
            bool lockTaken = false;
            try
            {
                // wait untill the situation is not being processed especially within startup
                lockTaken = System.Threading.Monitor.TryEnter(this, 600000); // max 10 minutes
                if (!lockTaken)
                {
                    return;
                }

                // Unlike the broken-articles handler, counter messages carry no bookkeeping date
                // and are applied whatever the date.
                if (CounterModeFunctionParameter > 0)
                {
                    return; //if in counter mode then don't accept other ips modifications
                }

                if (MainNode.SelectSingleNode("get") != null) //Another terminal request the current situation
                {
                    // A full situation is sent flagged not complete, directly to the requester's
                    // IP.
                    string toSend = BuildCounterCommentKeysSituationMessage(false, null);

                    if (!string.IsNullOrEmpty(toSend))
                    {
                        string ip = MainNode.SelectSingleNode("ip-address").InnerText;

                        Trace.TrcFull("Answer 'Counters' get request to {0}", ip);

                        BL.MSP.SendNotification(toSend, null, ip);
                    }
                }
                else if (MainNode.SelectSingleNode("set") != null)
                {
                    bool modified = false;

                    if (newCountersSituationRequested)
                    {
                        ResetCountedCommentsStatus();
                        modified = true;
                    }
                    else
                    {
                        var e = MainNode.SelectSingleNode("complete-situation");
                        if ((e != null) && (Convert.ToBoolean(e.InnerText)))
                        {
                            ResetCountedCommentsStatus();
                            modified = true;
                        }
                    }

                    foreach (XmlNode item in MainNode.SelectNodes("comment"))
                    {
                        int id = Convert.ToInt32(item.SelectSingleNode("comment-id").InnerText);
                        if (item.SelectSingleNode("comment-quantity") != null)
                        {
                            int q = Convert.ToInt32(item.SelectSingleNode("comment-quantity").InnerText);
                            int oldQuantity;
                            CountedComments.TryGetValue(id, out oldQuantity);
                            // An absent ID reads as 0. Example: a new entry with quantity 0 is
                            // stored but does not set modified, while 3 replacing 2 does.
                            modified |= (oldQuantity != q);
                            CountedComments[id] = q;
                        }
                        else if (item.SelectSingleNode("comment-add-quantity") != null)
                        {
                            int q = Convert.ToInt32(item.SelectSingleNode("comment-add-quantity").InnerText);
                            modified |= (q != 0);
                            if (!CountedComments.ContainsKey(id))
                            {
                                CountedComments[id] = 0;
                            }
                            // A delta for an unknown comment starts it at 0 and then adds.
                            // Example: +2 for an absent ID stores 2.
                            CountedComments[id] += q;
                        }
                        else
                        {
                            // A comment element with neither quantity removes that counter, which
                            // matches the bare elements sent for removed IDs.
                            modified = true;
                            CountedComments.Remove(id);
                        }
                    }

                    // Cleared after the first set message, whatever that message contained.
                    newCountersSituationRequested = false;

                    // An empty dictionary is saved too when the message changed the counters, so
                    // the file always matches the current counters.
                    if (CountedComments.Count > 0 || modified)
                    {
                        SaveCountedCommentsStatus();
                    }

                    if (modified)
                    {
                        BL.CoordinEvent(BLogic.BLogicEvents.Refresh); // refresh button colors
                    }

                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        #endregion

        #region Callback Method
        public void PM_OnAfterShiftClosing(DbShift shift, bool externalRequest)
        {
            if (BL.DB.Online)
            {
                // Groups breakpoints by shop, article and bookkeeping date across all shops. A
                // group is still open when its latest from_timestamp exists and there is no later
                // to_timestamp. Example: latest from later than latest to is open, and latest to
                // later than latest from is closed and skipped.
                string query = "SELECT br.shop_id shop_id, br.article_id article_id, br.bookkeeping_date bookkeeping_date, max(br.from_timestamp) max_from_timestamp, max(br.to_timestamp) max_to_timestamp";
                query += " FROM rest_fr_breakpoints br";
                query += " WHERE (br.bookkeeping_date is not null)";
                query += " GROUP BY br.shop_id, br.article_id, br.bookkeeping_date";
                query += " HAVING (max(from_timestamp) is not null) and ((max(to_timestamp) is null) or (max(from_timestamp)>max(to_timestamp)))";

                var dt = BL.DB.CentralDbSelectDataTable(query);

                if (dt != null)
                {
                    foreach (DataRow item in dt.Rows)
                    {
                        // Each open group gets a new closing row. Its id comes from the central
                        // sequence, its GUID is quoted as an SQL literal, from_timestamp is null,
                        // and to_timestamp is the shift's closing date.
                        int id = BL.DB.CentralDbGetNextVal("rest_fr_breakpoints");
                        string guid = "'" + Guid.NewGuid().ToString() + "'";
                        int shopID = item["shop_id"].ToInt32();
                        int articleID = item["article_id"].ToInt32();
                        DateTime bookkeepingDate = item["bookkeeping_date"].ToDate(DateTime.MinValue);

                        string q = "INSERT INTO rest_fr_breakpoints";
                        q += " (id, guid, shop_id, article_id, from_timestamp, to_timestamp, bookkeeping_date)";
                        q += " VALUES (" + id;
                        q += "," + guid;
                        q += "," + shopID;
                        q += "," + articleID;
                        q += ", null";
                        q += ", " + SqlHelper.TO_DATE(shift.ClosingDate);
                        q += "," + SqlHelper.TO_DATE(bookkeepingDate);
                        q += ")";

                        BL.DB.CentralDbExecuteNonQuery(q);
                    }

                }
            }

            // Only a Total-level shift reloads the broken list for the current bookkeeping date
            // and asks peers to rebuild it. The true argument makes the next accepted set message
            // replace the local list.
            if (shift.Level == DbShift.ShiftLevel.Total)
            {
                LoadBrokenArticlesFromFile();
                GetP2PBrokenArticleKeysSituation(true);
            }
        }
        #endregion

        #region Utilities
        private string GetBrokenArticlesFileName()
        {
            // Example: LocalDbDirectory followed by "BrokenArticles.RestaurationPlugin." and the
            // bookkeeping date as yyyy-MM-dd. The directory is joined by plain concatenation, as
            // in the counted comments path.
            return String.Format(CultureInfo.InvariantCulture, "{0}{1}.{2:yyyy-MM-dd}", BL.DB.LocalDbDirectory, BrokenArticlesFileName, BL.BookkeepingDate);
        }

        private void DeleteBrokenArticlesFiles()
        {
            try
            {
                // Matches the dated files, their .tmp files and the undated name in that one
                // directory. A failure part way is logged, and any files not yet deleted stay.
                string[] allfiles = Directory.GetFiles(BL.DB.LocalDbDirectory, "BrokenArticles.RestaurationPlugin*");
                foreach (var item in allfiles)
                {
                    File.Delete(item);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
            }
        }
        #endregion

        #region Block
        public bool IsArticleBlocked(int articleID, int priceLevelID)
        {
            bool result = false;
            // Reads block_sale for one article and price level. No row means not blocked.
            var tmpResult = BL.DB.ExecuteScalar(String.Format("SELECT block_sale FROM prices WHERE article_id={0} AND pricelevel_id={1}", articleID, priceLevelID));
            if (tmpResult != null)
            {
                result = SafeConvert.ToBoolean(tmpResult);
            }
            return result;
        }

        public bool IsMenuBlocked(int menuID, int priceLevelID)
        {
            bool result = false;
            // The same lookup against menu_prices for a menu button.
            var tmpResult = BL.DB.ExecuteScalar(String.Format("SELECT block_sale FROM menu_prices WHERE menu_id={0} AND pricelevel_id={1}", menuID, priceLevelID));
            if (tmpResult != null)
            {
                result = SafeConvert.ToBoolean(tmpResult);
            }
            return result;
        }
        #endregion

        public override void GetButtonStatus(int functionCode, int functionParameter, ref bool drawInvalid, ref bool isEnabled)
        {
            // For article keys the base decides first, and a blocked price only turns an enabled
            // key off. For comment keys (29) and menu keys (89) the base is never consulted, and
            // other codes are left unchanged.
            if (functionCode == 2)
            {
                base.GetButtonStatus(functionCode, functionParameter, ref drawInvalid, ref isEnabled);
                if (isEnabled)
                {
                    int articleID = functionParameter;
                    // Uses the open transaction's price level when there is one, otherwise the
                    // till's default.
                    int priceLevelID = (BL.CurrentTransaction != null && BL.CurrentTransaction.Pricelevel != null) ? BL.CurrentTransaction.Pricelevel.ID : BL.DB.Till.DefaultPricelevelID;

                    if (IsArticleBlocked(articleID, priceLevelID))
                    {
                        isEnabled = false;
                        return;
                    }
                }
            }
            else if (functionCode == 29)
            {
                int commentID = functionParameter;

                if (IsCommentCounted(commentID))
                {
                    // A counted comment with stock is always pressable. At zero it stays pressable
                    // only while a mode is active, so it can still be edited, and drawInvalid is
                    // left unchanged.
                    if (GetCommentQuantity(commentID) > 0)
                    {
                        isEnabled = true;
                    }
                    else
                    {
                        isEnabled = Enabled;
                    }
                }
                else
                {
                    if (BL.KSM.GetDisabledElementsByType(29).Contains(commentID))
                    {
                        // A comment disabled in BL.KSM is shown invalid but stays pressable while
                        // a mode is active. Otherwise it is disabled.
                        if (Enabled)
                        {
                            drawInvalid = true;
                            isEnabled = true;
                        }
                        else
                        {
                            drawInvalid = false;
                            isEnabled = false;
                        }
                    }
                    else
                    {
                        drawInvalid = false;
                        isEnabled = true;
                    }
                }
            }
            else if (functionCode == 89)
            {
                int menuID = functionParameter;
                int priceLevelID = (BL.CurrentTransaction != null && BL.CurrentTransaction.Pricelevel != null) ? BL.CurrentTransaction.Pricelevel.ID : BL.DB.Till.DefaultPricelevelID;

                if (IsMenuBlocked(menuID, priceLevelID))
                {
                    isEnabled = false;
                    return;
                }
                isEnabled = true;
            }
        }
        #endregion
        #endregion
    }
}
