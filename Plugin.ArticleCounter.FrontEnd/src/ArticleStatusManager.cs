using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Serialization;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;

namespace Plugin.ArticleCounter.FrontEnd
{
    /// <summary>
    /// Keeps the remaining quantity of counted articles: loaded and unloaded by the sales, edited
    /// in counter mode, saved to a file of the local database folder and shared with the other
    /// tills through "restauration-plugin" messages.
    /// </summary>
    public class ArticleStatusManager
    {
        /// <summary>Function code of the key that switches counter mode on and off.</summary>
        public const int CounterModeKey = 633;

        public enum TransactionOperation { register, update, delete, startExecution, endExecution, SuspendTransaction, SaveTransaction, DeleteTransaction, DeleteSuspended, RestoreSuspended, Voided, Deleted, Cancelled, Closed, Suspended }

        private const string CountedArticlesFileName = "CountedArticles.RestaurationPlugin";

        protected BLogic BL;
        protected bool newCountersSituationRequested;
        private Dictionary<int, int> CountedArticles = new Dictionary<int, int>();
        private readonly List<int> articlesToUpdate = new List<int>();
        private readonly object lockSaveCountedArticlesStatus = new object();
        private Dictionary<int, int> pendingCountedArticles;

        public ArticleStatusManager(BLogic bl)
        {
            BL = bl;
        }

        /// <summary>0 outside counter mode; 1 edits a counter, 2 removes it.</summary>
        public int CounterModeFunctionParameter { get; protected set; }

        public virtual bool Enabled => CounterModeFunctionParameter > 0;

        public bool IsArticleCounted(int articleID) => CountedArticles.ContainsKey(articleID);

        public int GetArticleQuantity(int articleID) => CountedArticles.TryGetValue(articleID, out int q) ? q : 0;

        #region Keys

        /// <summary>
        /// Handles the keys while counter mode is on; true means the key is consumed.
        /// </summary>
        public bool ProcessKeyPresses(int functionCode, int functionParameter)
        {
            switch (functionCode)
            {
                case CounterModeKey:
                    if (CounterModeFunctionParameter > 0)
                        SetCounterMode(0);
                    return true;
                case KeyData.KeyArticle:
                    if (CounterModeFunctionParameter == 1) ModifyCounterArticle(functionParameter);
                    if (CounterModeFunctionParameter == 2) RemoveCounterArticle(functionParameter);
                    BL.CoordinEvent(BLogic.BLogicEvents.Timer, KeyData.KeyArticle, functionParameter);
                    return true;
                // Layer and keyboard navigation stays usable in counter mode.
                case KeyData.KeyLayer:
                case KeyData.KeyPreviousLayer:
                case KeyData.KeyPopupLayer:
                case KeyData.KeyCloseLayer:
                case KeyData.KeyCloseAllPopupLayers:
                case KeyData.KeyChangeAbc:
                    return false;
                default:
                    BL.MsgInfo(Trl.T("Unable to use this function while selecting articles key to count."));
                    return true;
            }
        }

        /// <summary>
        /// The counter-mode key: turns the mode on with the key's parameter, or off when it is on.
        /// Not allowed while a transaction is open or keys are being enabled/disabled.
        /// </summary>
        public void CheckAndSetCounterMode(KeyData key)
        {
            if (CounterModeFunctionParameter > 0)
            {
                SetCounterMode(0);
                return;
            }
            if (BL.CurrentTransaction != null && BL.CurrentTransaction.HasDataDefined)
            {
                BL.MsgInfo(Trl.T("Unable to use this function with an outstanding transaction."));
                return;
            }
            if (BL.KSM.IsEnabled)
            {
                BL.MsgInfo(Trl.T("Unable to use this function while selecting articles key to enable/disable."));
                return;
            }
            SetCounterMode(key.FunctionParameter);
        }

        public virtual void SetArticleCounterMode(int functionParameter)
        {
            SetCounterMode(functionParameter, Trl.T("article"), articlesToUpdate, CountedArticles, SaveCountedArticlesStatus, BroadcastP2PCountersSituation);
        }

        public virtual void SetCounterMode(int functionParameter)
        {
            SetArticleCounterMode(functionParameter);
        }

        /// <summary>
        /// Enters or leaves counter mode for one kind of item. On leaving, the counters are saved and
        /// the changed ones are sent to the other tills.
        /// </summary>
        protected void SetCounterMode(int functionParameter, string itemName, List<int> toUpdate, Dictionary<int, int> counted,
            Action save, Action<bool, List<int>> broadcast)
        {
            CounterModeFunctionParameter = functionParameter;
            if (functionParameter > 0)
            {
                toUpdate.Clear();
                BL.MsgInfo(functionParameter == 2 ? Trl.T("Select the {0} keys whose counter is to be removed.", itemName)
                    : Trl.T("Select the {0} keys to count.", itemName));
            }
            else
            {
                save();
                broadcast(false, new List<int>(toUpdate));
                toUpdate.Clear();
            }
            Blink();
            BL.CoordinEvent(BLogic.BLogicEvents.RefreshAbcAreas);
            BL.CoordinEvent(BLogic.BLogicEvents.RefreshWindows);
        }

        /// <summary>
        /// Makes the counter-mode key blink while the mode is on.
        /// </summary>
        protected virtual void Blink()
        {
            InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ButtonBlink);
            info.AddInformation("ButtonBlink", CounterModeFunctionParameter > 0 ? 1 : 0);
            info.AddInformation("ButtonFunction", CounterModeKey);
            info.AddInformation("BlinkTimer", 500);
            if (CounterModeFunctionParameter != 0)
                info.AddInformation("ButtonParameter", CounterModeFunctionParameter);
            BL.CoordinEvent(BLogic.BLogicEvents.MakeKeyBlink, info);
        }

        /// <summary>
        /// A counted article key is enabled while stock remains; at zero only in counter mode, so it
        /// can be edited.
        /// </summary>
        public virtual void GetButtonStatus(int functionCode, int functionParameter, ref bool drawInvalid, ref bool isEnabled)
        {
            if (functionCode == KeyData.KeyArticle && IsArticleCounted(functionParameter))
            {
                isEnabled = GetArticleQuantity(functionParameter) > 0 || Enabled;
            }
        }

        #endregion

        #region Painting

        public bool PaintQuantityOnArticleButton(Graphics buttonGraphic, Size buttonSize, int articleID)
        {
            return IsArticleCounted(articleID) && PaintQuantityOnButton(buttonGraphic, buttonSize, GetArticleQuantity(articleID));
        }

        /// <summary>
        /// Writes the quantity in the lower right corner of the key, white on a dark box.
        /// </summary>
        public bool PaintQuantityOnButton(Graphics buttonGraphic, Size buttonSize, int quantity)
        {
            string text = quantity.ToString();
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, buttonSize.Height / 5f), FontStyle.Bold))
            {
                SizeF textSize = buttonGraphic.MeasureString(text, font);
                RectangleF box = new RectangleF(buttonSize.Width - textSize.Width - 3, buttonSize.Height - textSize.Height - 3, textSize.Width + 2, textSize.Height + 2);
                using (Brush back = new SolidBrush(Color.FromArgb(160, quantity > 0 ? Color.Black : Color.DarkRed)))
                {
                    buttonGraphic.FillRectangle(back, box);
                }
                buttonGraphic.DrawString(text, font, Brushes.White, box.X + 1, box.Y + 1);
            }
            return true;
        }

        #endregion

        #region Counters

        /// <summary>
        /// Difference to apply to the counter when a counted article's quantity changes to
        /// newQuantity (old minus new: selling more unloads). False when nothing is to be counted.
        /// </summary>
        public bool GetCountedQuantity(TransArticle transArticle, decimal newQuantity, out int quantityDiff)
        {
            quantityDiff = 0;
            if (transArticle == null || transArticle.Data == null || transArticle.Deleted || !IsArticleCounted(transArticle.Data.ID))
                return false;
            try
            {
                quantityDiff = (int)transArticle.GetSafeQuantity(BL) - Convert.ToInt32(newQuantity);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Adds the quantity (negative unloads) to a counted article and tells the other tills.
        /// False when the counter would fall below zero; uncounted articles are accepted unchanged.
        /// </summary>
        public bool ReloadUnloadCounterArticle(int articleID, int quantity)
        {
            if (!IsArticleCounted(articleID))
                return true;
            if (!CheckCounterArticle(articleID, quantity) || !ModifyCounterArticle(articleID, quantity))
                return false;
            BroadcastP2PCounterArticleDelta(articleID, quantity);
            BL.CoordinEvent(BLogic.BLogicEvents.Timer, KeyData.KeyArticle, articleID);
            return true;
        }

        /// <summary>
        /// Moves the counters for a whole transaction: deleting it returns its articles, clearing
        /// its suspended part returns the suspended ones, restoring it takes them again; saving and
        /// suspending only store the counters. False when a counter would fall below zero, in which
        /// case no counter is changed.
        /// </summary>
        public bool UpdateArticlesFromTransaction(Transaction transaction, TransactionOperation operation)
        {
            try
            {
                int sign;
                bool onlySuspended;
                switch (operation)
                {
                    case TransactionOperation.DeleteTransaction:
                    case TransactionOperation.delete:
                        sign = 1; onlySuspended = false; break;
                    case TransactionOperation.DeleteSuspended:
                        sign = 1; onlySuspended = true; break;
                    case TransactionOperation.RestoreSuspended:
                        sign = -1; onlySuspended = true; break;
                    default:
                        SaveCountedArticlesStatus();
                        return true;
                }
                if (transaction == null)
                    return true;

                Dictionary<int, int> changes = new Dictionary<int, int>();
                foreach (TransArticle article in transaction.GetTransactionItems<TransArticle>(true))
                {
                    if (article.Data == null || article.Deleted || !IsArticleCounted(article.Data.ID) || (onlySuspended && !article.Suspended))
                        continue;
                    changes.TryGetValue(article.Data.ID, out int q);
                    changes[article.Data.ID] = q + sign * (int)article.GetSafeQuantity(BL);
                }
                foreach (var change in changes)
                {
                    if (!CheckCounterArticle(change.Key, change.Value))
                        return false;
                }
                foreach (var change in changes)
                {
                    ReloadUnloadCounterArticle(change.Key, change.Value);
                }
                SaveCountedArticlesStatus();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return true;
        }

        private bool CheckCounterArticle(int articleID, int toModifyQuantity)
        {
            return !IsArticleCounted(articleID) || CountedArticles[articleID] + toModifyQuantity >= 0;
        }

        /// <summary>
        /// Applies a delta from a sale, or (toAddQuantity null) asks the user for the new value.
        /// </summary>
        private bool ModifyCounterArticle(int articleID, int? toAddQuantity = null)
        {
            if (BL.KSM.GetDisabledElementsByType(KeyData.KeyArticle).Contains(articleID))
            {
                BL.MsgInfo(Trl.T("This article is disabled, enabled it before adding a counter."));
                return false;
            }
            if (BL.DB.GetArticleByID(articleID) == null)
            {
                BL.MsgInfo(Trl.T("Unable to find the article with id {0}", articleID));
                return false;
            }
            try
            {
                CountedArticles.TryGetValue(articleID, out int countQuantity);
                if (toAddQuantity != null)
                {
                    if (countQuantity + toAddQuantity.Value < 0)
                        return false;
                    countQuantity += toAddQuantity.Value;
                }
                else
                {
                    KeypadParameters parameters = new KeypadParameters(Trl.T("Insert the quantity"), 5);
                    parameters.DefaultValue = Math.Max(countQuantity, 0).ToString();
                    if (!BL.NumericKeypad(parameters, out KeypadResult result))
                        return CountedArticles.ContainsKey(articleID);
                    countQuantity = result.IntValue;
                }
                CountedArticles[articleID] = countQuantity;
                if (!articlesToUpdate.Contains(articleID))
                    articlesToUpdate.Add(articleID);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
        }

        private bool RemoveCounterArticle(int articleID)
        {
            if (!CountedArticles.Remove(articleID))
                return false;
            // The removed ID stays listed so the broadcast carries it with no quantity.
            if (!articlesToUpdate.Contains(articleID))
                articlesToUpdate.Add(articleID);
            return true;
        }

        #endregion

        #region File

        public void LoadCountedArticlesFromFile()
        {
            lock (lockSaveCountedArticlesStatus)
            {
                string path = BL.DB.LocalDbDirectory + CountedArticlesFileName;
                try
                {
                    if (!File.Exists(path))
                    {
                        CountedArticles.Clear();
                        return;
                    }
                    var result = new Serializator().Deserialize(path) as Dictionary<int, int>;
                    if (result != null)
                        CountedArticles = result;
                    else
                        BL.MsgInfo(Trl.T("Unable to load the counted articles situation from file."));
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    try { if (File.Exists(path)) File.Delete(path); } catch { }
                }
            }
        }

        /// <summary>Saves a copy of the counters taken here on a pool thread, through a temporary
        /// file; a writer always saves the latest copy.</summary>
        private void SaveCountedArticlesStatus()
        {
            System.Threading.Interlocked.Exchange(ref pendingCountedArticles, new Dictionary<int, int>(CountedArticles));
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                lock (lockSaveCountedArticlesStatus)
                {
                    string path = BL.DB.LocalDbDirectory + CountedArticlesFileName;
                    try
                    {
                        if (File.Exists(path + ".tmp"))
                            File.Delete(path + ".tmp");
                        Dictionary<int, int> snapshot = System.Threading.Interlocked.Exchange(ref pendingCountedArticles, null);
                        if (snapshot == null)
                            return;
                        new Serializator().Serialize(path + ".tmp", snapshot);
                        if (File.Exists(path))
                            File.Delete(path);
                        if (File.Exists(path + ".tmp"))
                            File.Move(path + ".tmp", path);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, false);
                    }
                }
            });
        }

        private void ResetCountedArticlesStatus()
        {
            lock (lockSaveCountedArticlesStatus)
            {
                string path = BL.DB.LocalDbDirectory + CountedArticlesFileName;
                try
                {
                    if (File.Exists(path + ".tmp"))
                        File.Delete(path + ".tmp");
                    if (File.Exists(path))
                        File.Delete(path);
                    CountedArticles.Clear();
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, true);
                }
            }
        }

        #endregion

        #region Other tills

        private XmlStringWriter StartCountersMessage()
        {
            XmlStringWriter toSend = new XmlStringWriter();
            toSend.WriteStartElement("restauration-plugin");
            toSend.WriteStartElement("articles-counters-situation");
            toSend.WriteElement("ip-address", BL.MSP.LocalIPAddress);
            toSend.WriteElement("set", true);
            return toSend;
        }

        /// <summary>
        /// Sends the counters: all of them (articleIDs null) or the listed ones, an ID no longer
        /// counted going without quantity so that the receivers drop it.
        /// </summary>
        private void BroadcastP2PCountersSituation(bool isCompleteSituation, List<int> articleIDs)
        {
            SendCountersMessage(isCompleteSituation, articleIDs, null);
        }

        private void SendCountersMessage(bool isCompleteSituation, List<int> articleIDs, string destinationIP)
        {
            try
            {
                XmlStringWriter toSend = StartCountersMessage();
                if (articleIDs == null)
                    toSend.WriteElement("complete-situation", isCompleteSituation);
                foreach (int id in articleIDs ?? new List<int>(CountedArticles.Keys))
                {
                    toSend.WriteStartElement("article");
                    toSend.WriteElement("article-id", id);
                    if (CountedArticles.TryGetValue(id, out int q))
                        toSend.WriteElement("article-quantity", q);
                    toSend.WriteEndElement();
                }
                toSend.WriteEndElement();
                toSend.WriteEndElement();
                BL.MSP.SendNotification(toSend.ToString(), null, destinationIP);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        /// <summary>Sends a signed change that the receivers add to their own counter.</summary>
        private void BroadcastP2PCounterArticleDelta(int articleID, int quantity)
        {
            try
            {
                XmlStringWriter toSend = StartCountersMessage();
                toSend.WriteStartElement("article");
                toSend.WriteElement("article-id", articleID);
                toSend.WriteElement("article-add-quantity", quantity);
                toSend.WriteEndElement();
                toSend.WriteEndElement();
                toSend.WriteEndElement();
                BL.MSP.SendNotification(toSend.ToString(), null, null);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        /// <summary>
        /// Answers another till's request ("get") with the counters, or applies the counters it
        /// sends ("set"). Ignored while this till is in counter mode.
        /// </summary>
        public void ProcessCounterArticlesKeysSituationMsg(XmlNode MainNode)
        {
            bool lockTaken = false;
            try
            {
                lockTaken = System.Threading.Monitor.TryEnter(this, 600000);
                if (!lockTaken || CounterModeFunctionParameter > 0)
                    return;

                if (MainNode.SelectSingleNode("get") != null)
                {
                    SendCountersMessage(false, null, MainNode.SelectSingleNode("ip-address")?.InnerText);
                }
                else if (MainNode.SelectSingleNode("set") != null)
                {
                    bool modified = false;
                    XmlNode complete = MainNode.SelectSingleNode("complete-situation");
                    if (newCountersSituationRequested || (complete != null && Convert.ToBoolean(complete.InnerText)))
                    {
                        ResetCountedArticlesStatus();
                        modified = true;
                    }
                    foreach (XmlNode item in MainNode.SelectNodes("article"))
                    {
                        int id = Convert.ToInt32(item.SelectSingleNode("article-id").InnerText);
                        XmlNode quantity = item.SelectSingleNode("article-quantity");
                        XmlNode delta = item.SelectSingleNode("article-add-quantity");
                        CountedArticles.TryGetValue(id, out int oldQuantity);
                        if (quantity != null)
                        {
                            int q = Convert.ToInt32(quantity.InnerText);
                            modified |= oldQuantity != q;
                            CountedArticles[id] = q;
                        }
                        else if (delta != null)
                        {
                            int q = Convert.ToInt32(delta.InnerText);
                            modified |= q != 0;
                            CountedArticles[id] = oldQuantity + q;
                        }
                        else
                        {
                            modified = true;
                            CountedArticles.Remove(id);
                        }
                    }
                    newCountersSituationRequested = false;
                    if (CountedArticles.Count > 0 || modified)
                        SaveCountedArticlesStatus();
                    if (modified)
                        BL.CoordinEvent(BLogic.BLogicEvents.Refresh);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        #endregion
    }
}
