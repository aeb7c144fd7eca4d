/*
 * Extends the transaction with the interactive popup-layer flow that attaches linked articles and
 * comments to articles, plus helpers for barcode entry inside such a popup, automatic guest
 * numbers, attaching article comments and payment rounding. ProcessArticlePopupLayers shows each
 * layer through bl.CoordinEvent(OpenPopupLayer) and acts on the returned KeyData. A Barcode key
 * goes to AnalyzesBarcodeIntoMenuPopup, which can rewrite it into a SelectArticle key. The popup
 * loop shares the _quantityBuffer and KeyBuffer fields with numeric key handling, and sets
 * processArticlePopupLayersInProgress while it runs. CheckPaymentRounding picks between
 * ApplyPaymentRounding and a plain total rounding, then adds any new rounding item and
 * recalculates the total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System.Linq.Expressions;
using QUAVORIX.Core.CommonLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction : TransItem, ITransaction
    {
        /// <summary>
        /// Runs every popup layer configured on the first article and applies each layer to all
        /// articles in the list. A layer runs in free navigation mode when the article has no owner
        /// menu item and both quantity limits are unset. Otherwise it runs in a quantity-limited
        /// selection mode. When interactive is false, or an article belongs to a different
        /// transaction than the one passed in, user warnings become trace entries.
        /// </summary>
        internal void ProcessArticlePopupLayers(BLogic bl, List<TransArticle> articles, Transaction transaction,
                                                bool interactive = true)
        {
            // A null or empty list returns before the in-progress flag is touched.
            if (articles == null || articles.Count == 0)
            {
                return;
            }

            // Only the first article's PopupLayers, OwnerMenuItem and Data.IsAddition choose the
            // layers, the mode and the key filters; the other articles only share the outcome.
            TransArticle art = articles[0];
            int quantity;
            int minQuantityAll;
            int maxQuantityAll;
            int maxQuantityNotAll;
            int quantityNotAll;

            if (art.PopupLayers.Length == 0)
            {
                return;
            }

            // The flag is set before the try so the finally block resets it even when a popup or
            // key handler throws.
            this.processArticlePopupLayersInProgress = true;
            try
            {
                // The mouse position is saved once, before the first popup of any layer is shown.
                bl.CoordinEvent(BLogic.BLogicEvents.SaveMousePosition);
                foreach(DbArticlePopuplayer layPop in art.PopupLayers)
                {
                    // A configured layer ID with no database record is logged and skipped; the
                    // remaining layers still run.
                    DbPopupLayer layer = bl.DB.GetPopupLayerByID(layPop.PopupLayerID);
                    if (layer == null)
                    {
                        Trace.Log("Popup ID {0} not found", layPop.PopupLayerID);
                        continue;
                    }
                    bl.RefreshTransactionItems(false);

                    // int.MinValue in MinQuantity and MaxQuantity means "no limit configured";
                    // only when both are unset and the article is not a menu component does the
                    // unrestricted navigation below run.
                    if (art.OwnerMenuItem == null && layPop.MinQuantity == int.MinValue && layPop.MaxQuantity == int.MinValue)
                    {
                        foreach(TransArticle a in articles)
                        {
                            // Each article gets its own stack of layer parameters: the top entry
                            // is the layer currently shown, and nested layers opened by keys are
                            // pushed on it.
                            Stack<PopupLayerParameters> pars = new Stack<PopupLayerParameters>();
                            PopupLayerParameters par = new PopupLayerParameters(layer.ID);
                            par.KeyItemID = a.ID;
                            par.Modal = true;
                            pars.Push(par);
                            KeyData key;
                            bool opened;
                            // Records that the child layer just pushed is auto-closing, so its
                            // entry is popped right after it has returned one key.
                            bool autocloseLayer = false;
                            while (pars.Count > 0)
                            {
                                par = pars.Peek();
                                do
                                {
                                    opened = false;
                                    // CoordinEvent shows the layer at the top of the stack and
                                    // returns the pressed key; null means the layer had no visible
                                    // key to press.
                                    key = (KeyData)bl.CoordinEvent(BLogic.BLogicEvents.OpenPopupLayer, par);
                                    // This runs after the auto-closing child has delivered its
                                    // key, so the next Peek returns the parent again.
                                    if (autocloseLayer)
                                    {
                                        autocloseLayer = false;
                                        if (pars.Count > 0)
                                        {
                                            pars.Pop();
                                        }
                                    }

                                    if (key == null)
                                    {
                                        if (interactive && a.OwnerTransaction == transaction)
                                        {
                                            bl.MsgWarning(Trl.T("The article opened a popup layer with no visible keys inside."), Int32.MaxValue);
                                        }
                                        else
                                        {
                                            Trace.Trc("The article opened a popup layer with no visible keys inside.");
                                        }

                                        // Leaving the do loop on a null key pops one stack entry,
                                        // so the while loop goes back to the parent layer if there
                                        // is one.
                                        break;
                                    }

                                    
                                    // A key that opens another layer pushes it and sets opened,
                                    // which keeps the do loop going with the new layer on top.
                                    if (key.FunctionCode == (int)BLogic.KeyCodes.OpenPopupLayer)
                                    {
                                        par = new PopupLayerParameters(key.FunctionParameter);
                                        par.KeyItemID = a.ID;
                                        par.Modal = true;
                                        pars.Push(par);
                                        opened = true;
                                        DbPopupLayer newLayer = bl.DB.GetPopupLayerByID(key.FunctionParameter);
                                        autocloseLayer = newLayer != null && newLayer.AutoClose;
                                    }
                                    else if (key.FunctionCode == (int)BLogic.KeyCodes.CloseAfterThisKey)
                                    {
                                        par = pars.Peek();
                                        par.Modal = true;
                                    }
                                    else if (key.FunctionCode == (int)BLogic.KeyCodes.CloseAfterNextKey)
                                    {
                                        // CloseAfterNextKey empties the whole stack, which ends
                                        // navigation for this article at every nesting level.
                                        pars.Clear();
                                        break;
                                    }
                                    else
                                    {
                                        // Any other key is handled by the business logic; inside a
                                        // nested layer opened is set so the do loop reopens the
                                        // top entry rather than returning to the parent.
                                        bl.ProcessKey(key);
                                        par = pars.Peek();
                                        par.Modal = true;
                                        // Check the situation described into WI222113
                                        // When the layer is closed because some custom is pressed we don't continue asking key in parent layers
                                        if (pars.Count > 1)
                                        {
                                            opened = true;
                                        }
                                    }
                                } while (opened || (!layer.AutoClose && key.FunctionCode != (int)BLogic.KeyCodes.CloseAfterThisKey &&
                                                    key.FunctionCode != (int)BLogic.KeyCodes.CloseAfterNextKey));

                                // When CloseAfterNextKey has cleared the stack there is nothing to
                                // pop, and the while loop ends.
                                if (pars.Count > 0)
                                {
                                    pars.Pop();
                                }
                            }
                        }
                    }
                    else
                    {
                        // pendingQuantity holds the part of a typed quantity that did not fit the
                        // current article and carries it to the next article. key is kept across
                        // articles so that the same selection can be repeated there without
                        // reopening the popup.
                        int pendingQuantity = 0;
                        KeyData key = null;

                        for (int i = 0; i < articles.Count; i++)
                        {
                            TransArticle a = articles[i];

                            // quantity is what is already linked to this article: the quantities
                            // of its linked articles plus those of its comments.
                            quantity = 0;
                            foreach(TransArticle linked in a.GetItems(typeof(TransArticle), true))
                            {
                                quantity += (int)linked.GetSafeQuantity(bl);
                            }

                            foreach(TransArticleComment comment in a.GetItems(typeof(TransArticleComment), true))
                            {
                                quantity += comment.Quantity;
                            }
                            // The limits scale with the article's own quantity. Example: min 1,
                            // max 2, article quantity 3 and one unit already linked gives
                            // minQuantityAll 1+3=4 and maxQuantityAll 1+6=7. An unset max counts
                            // as 9999 per unit.
                            minQuantityAll = quantity + (layPop.MinQuantity == int.MinValue ? 0 : layPop.MinQuantity) * (int)a.GetSafeQuantity(bl);
                            maxQuantityAll = quantity + (layPop.MaxQuantity == int.MinValue ? 9999 : layPop.MaxQuantity) * (int)a.GetSafeQuantity(bl);
                            // maxQuantityNotAll is the room across this article and every article
                            // after it, and quantityNotAll is what those articles already hold.
                            // Example: two articles of quantity 1, max 2 and nothing linked give,
                            // for the first article, maxQuantityNotAll 2+2+0=4 and quantityNotAll
                            // 0.
                            maxQuantityNotAll = (layPop.MaxQuantity == int.MinValue ? 9999 : layPop.MaxQuantity) * (int)a.GetSafeQuantity(bl);
                            quantityNotAll = quantity;
                            for (int j = i + 1; j < articles.Count; j++)
                            {
                                maxQuantityNotAll += (layPop.MaxQuantity == int.MinValue ? 9999 : layPop.MaxQuantity) * (int)articles[j].GetSafeQuantity(bl);
                                foreach (TransArticle linked in articles[j].GetItems(typeof(TransArticle), true))
                                {
                                    quantityNotAll += (int)linked.GetSafeQuantity(bl);
                                }

                                foreach (TransArticleComment comment in articles[j].GetItems(typeof(TransArticleComment), true))
                                {
                                    quantityNotAll += comment.Quantity;
                                }
                            }
                            maxQuantityNotAll += quantityNotAll;

                            PopupLayerParameters par = new PopupLayerParameters(layer.ID);
                            par.KeyItemID = a.ID;
                            par.Modal = true;
                            // Key filters handed to the layer together with a relevance for each
                            // key code. They cover the close keys, the numeric entry keys,
                            // comments, barcode, nested layers and composed comments.
                            List<PopupLayerKeyFilter> shownKeys = new List<PopupLayerKeyFilter>();
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.CloseAfterThisKey, PopupLayerKeyFilter.KeyRelevance.Required));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.CloseAfterNextKey, PopupLayerKeyFilter.KeyRelevance.Required));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.CommentsKeypad, PopupLayerKeyFilter.KeyRelevance.Optional));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.NumericLeft, PopupLayerKeyFilter.KeyRelevance.Required));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.NumericRight, PopupLayerKeyFilter.KeyRelevance.Required));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.DeleteLastChar, PopupLayerKeyFilter.KeyRelevance.Required));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.OpenPopupLayer, PopupLayerKeyFilter.KeyRelevance.NotRelevant));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.Barcode, PopupLayerKeyFilter.KeyRelevance.Optional));
                            shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.AddCommentComposed, PopupLayerKeyFilter.KeyRelevance.NotRelevant));
                            // For additions and for articles belonging to a menu item, the
                            // SelectArticle filter is built with parameter 1 and
                            // bl.DB.CheckArticleAddition instead of the plain optional filter.
                            if (!art.Data.IsAddition)
                            {
                                if (art.OwnerMenuItem == null)
                                {
                                    shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.SelectArticle, PopupLayerKeyFilter.KeyRelevance.Optional));
                                }
                                else
                                {
                                    shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.SelectArticle, 1,
                                                                          bl.DB.CheckArticleAddition, PopupLayerKeyFilter.KeyRelevance.Optional));
                                }
                            }
                            else
                            {
                                shownKeys.Add(new PopupLayerKeyFilter((int)BLogic.KeyCodes.SelectArticle, 1,
                                                                      bl.DB.CheckArticleAddition, PopupLayerKeyFilter.KeyRelevance.Optional));
                            }

                            par.ShownKeys = shownKeys.ToArray();
                            // The loop runs until the linked quantity reaches the room left for
                            // this and the following articles. Math.Abs makes the test work the
                            // same way for negative quantities.
                            while (Math.Abs(quantity) < Math.Abs(maxQuantityNotAll))
                            {
                                // Only the current article is selected, so the display shows which
                                // article the popup refers to.
                                ClearSelection(bl);
                                
                                a.Selected = true;
                                bl.RefreshTransactionItems(false);
                                // The popup is shown again only when no quantity is pending from
                                // the previous article or no key is known yet; otherwise the
                                // previous key is reused.
                                if (pendingQuantity == 0 || key == null)
                                {
                                    // The result implementation is stored in par so
                                    // AnalyzesBarcodeIntoMenuPopup can later check scanned
                                    // articles against this layer.
                                    par.ObjectResultImplementation = AcceptArticlesInPopupImplementation.GetInstance(bl,
                                                                                                                     par.LayerID);
                                    key = (KeyData)bl.CoordinEvent(BLogic.BLogicEvents.OpenPopupLayer, par);
                                    // Nested layer keys are followed by changing LayerID on the
                                    // same parameters until a non-navigation key arrives. LayerID
                                    // is then reset so that the next round starts from the
                                    // configured layer again.
                                    while (key != null && key.FunctionCode == (int)BLogic.KeyCodes.OpenPopupLayer)
                                    {
                                        par.LayerID = key.FunctionParameter;
                                        key = (KeyData)bl.CoordinEvent(BLogic.BLogicEvents.OpenPopupLayer, par);
                                    }
                                    par.LayerID = layPop.PopupLayerID;

                                    // Without a usable key the article's loop ends after a
                                    // warning, and processing goes on with the next article.
                                    if (key == null)
                                    {
                                        DbPopupLayer popupLayer = bl.DB.GetPopupLayerByID(layPop.PopupLayerID);
                                        if (interactive && a.OwnerTransaction == transaction)
                                        {
                                            bl.MsgWarning(
                                                Trl.T(
                                                    "The article '{0}' opened a popup layer '{1}' with no relevant key inside.",
                                                    a.GetDescription(bl), popupLayer?.Description ?? ""), Int32.MaxValue);
                                        }
                                        else
                                        {
                                            Trace.Trc("The article '" + a.GetDescription(bl) + "' opened a popup layer ('" + (popupLayer == null ? "" : popupLayer.Description) + "') with no relevant key inside.");
                                        }

                                        break;
                                    }
                                }

                                // A barcode that cannot be turned into an allowed SelectArticle
                                // key restarts the loop without recounting, so the popup is shown
                                // again.
                                if (key.FunctionCode == (int)BLogic.KeyCodes.Barcode && !AnalyzesBarcodeIntoMenuPopup(bl, ref key, par))
                                {
                                    continue;
                                }

                                // A positive FunctionParameter marks a key that carries an item
                                // ID; keys with zero or a negative parameter are handled as
                                // control keys in the else branch.
                                if (key.FunctionParameter > 0)
                                {
                                    // Composed comments go straight to key processing and skip
                                    // both the quantity accounting and the recount at the end of
                                    // the loop.
                                    if (key.FunctionCode == (int)BLogic.KeyCodes.AddCommentComposed)
                                    {
                                        bl.ProcessKey(key);
                                        continue;
                                    }

                                    // The typed quantity takes the sign of the article, so a
                                    // negative article gets negative linked quantities.
                                    _quantityBuffer = GetQuantityBuffer(bl, true, null, false);
                                    if (a.GetSafeQuantity(bl) < 0 && _quantityBuffer > 0)
                                    {
                                        _quantityBuffer = -_quantityBuffer;
                                    }

                                    // A quantity carried over from the previous article replaces
                                    // whatever was typed.
                                    if (pendingQuantity != 0)
                                    {
                                        _quantityBuffer = pendingQuantity;
                                    }

                                    int finalQuantity = (int)_quantityBuffer;
                                    int finalQuantityNotAll = quantityNotAll;

                                    // The amount must fit the room shared with the following
                                    // articles. It is then clamped to this article's own room, and
                                    // the excess stays in pendingQuantity. Example: with room 4
                                    // over two articles and 2 for this one, typing 3 links 2 here
                                    // and carries 1 over.
                                    if (Math.Abs(finalQuantity + finalQuantityNotAll) <= Math.Abs(maxQuantityNotAll))
                                    {
                                        pendingQuantity = finalQuantity;
                                        // The clamp direction follows the sign: positive amounts
                                        // are limited with Min, negative ones with Max.
                                        if (finalQuantity >= 0)
                                        {
                                            finalQuantity = Math.Min(finalQuantity, maxQuantityAll - quantity);
                                        }
                                        else
                                        {
                                            finalQuantity = Math.Max(finalQuantity, maxQuantityAll - quantity);
                                        }

                                        // The clamped amount is left in _quantityBuffer while the
                                        // item is created, and is reset to decimal.MaxValue
                                        // afterwards.
                                        _quantityBuffer = finalQuantity;
                                        pendingQuantity -= (int)_quantityBuffer;

                                        // Add linked item
                                        if (key.FunctionCode == (int)BLogic.KeyCodes.SelectArticle)
                                        {
                                            // The linked article is added only if the allergen
                                            // check returns true in Item1. It receives the
                                            // transaction's article causal when one is set, and
                                            // then has its own popup layers processed recursively.
                                            TransArticle linked = CreateTransArticle(bl, this, key.FunctionParameter);
                                            if (linked != null)
                                            {
                                                linked.AddedFromPopupLayer = true;
                                                if (a.CheckAllergensUsed(bl, linked, this, true, true, interactive).Item1)
                                                {
                                                    if (ArticleCausal != null)
                                                    {
                                                        linked.SetArticleCausal(bl, ArticleCausal);
                                                    }
                                                    a.AddItem(bl, linked);
                                                    bl.RefreshTransactionItems(false);
                                                    ProcessArticlePopupLayers(bl, linked, transaction);
                                                }
                                            }
                                            else
                                            {
                                                // When the linked article cannot be created,
                                                // finalQuantity becomes 0, so the break tests below
                                                // only see the existing quantity.
                                                finalQuantity = 0;
                                            }
                                        }
                                        else if (key.FunctionCode == (int)BLogic.KeyCodes.CommentsKeypad)
                                        {
                                            a.AddComment(bl, bl.DB.GetArticleCommentByID(key.FunctionParameter));
                                        }

                                        // After each accepted item, both the quantity buffer and
                                        // the typed key buffer are reset for the next entry.
                                        _quantityBuffer = decimal.MaxValue;
                                        KeyBuffer = "";
                                        // The breaks use quantity as counted before this item. The
                                        // loop stops when this article's maximum is reached, or
                                        // when its minimum is reached on an auto-closing layer.
                                        if (Math.Abs(finalQuantity + quantity) >= Math.Abs(maxQuantityAll))
                                        {
                                            break;
                                        }
                                        if (Math.Abs(finalQuantity + quantity) >= Math.Abs(minQuantityAll) && layer.AutoClose)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Over the limit nothing is added. The warning gives the
                                        // room still left, and the pending quantity and typed
                                        // buffer are cleared so the popup is shown again.
                                        if (interactive && a.OwnerTransaction == transaction)
                                        {
                                            bl.MsgWarning(
                                                Trl.T(
                                                    "Max quantity limit reached.\r\nUnable to add more than {0} items to the transaction",
                                                    maxQuantityNotAll - quantityNotAll), Int32.MaxValue);
                                        }
                                        else
                                        {
                                            Trace.Trc(
                                                "Max quantity limit reached.\r\nUnable to add more than {0} items to the transaction",
                                                maxQuantityNotAll - quantityNotAll);
                                        }

                                        _quantityBuffer = decimal.MaxValue;
                                        pendingQuantity = 0;
                                        KeyBuffer = "";
                                        bl.UserDisplay.KeyBuffer(KeyBuffer);
                                    }
                                }
                                else
                                {
                                    // A SelectArticle key with no positive article ID is reported
                                    // as not found and the popup reopens.
                                    if (key.FunctionCode == (int)BLogic.KeyCodes.SelectArticle)
                                    {
                                        bl.MsgError(Trl.T("Article not found"), Int32.MaxValue);
                                        continue;
                                    }
                                    // Digits are appended up to 20 characters and parsed on each
                                    // key. An unparsable buffer, including an empty one, sets the
                                    // quantity to 0.
                                    if (key.FunctionCode == (int)BLogic.KeyCodes.NumericRight)
                                    {
                                        if (KeyBuffer.Length < 20)
                                        {
                                            KeyBuffer += key.Chars;
                                            Trace.Trc("Key: Char '{0}', String='{1}'", key.Chars, KeyBuffer);
                                            bl.UserDisplay.KeyBuffer(KeyBuffer);
                                        }

                                        try
                                        {
                                            _quantityBuffer = Convert.ToDecimal(KeyBuffer);
                                        }
                                        catch (FormatException)
                                        {
                                            _quantityBuffer = 0;
                                        }
                                        continue;
                                    }
                                    // Removing the last character parses the shortened buffer
                                    // again, with the same fallback to 0.
                                    if (key.FunctionCode == (int)BLogic.KeyCodes.DeleteLastChar)
                                    {
                                        if (KeyBuffer.Length > 0)
                                        {
                                            KeyBuffer = KeyBuffer.Substring(0, KeyBuffer.Length - 1);
                                            Trace.Trc("Key: Char '{0}', String='{1}'", key.Chars, KeyBuffer);
                                            bl.UserDisplay.KeyBuffer(KeyBuffer);
                                        }
                                        try
                                        {
                                            _quantityBuffer = Convert.ToDecimal(KeyBuffer);
                                        }
                                        catch (FormatException)
                                        {
                                            _quantityBuffer = 0;
                                        }
                                        continue;
                                    }
                                    // NumericLeft goes to the general key processing and does not
                                    // end the loop.
                                    if (key.FunctionCode == (int)BLogic.KeyCodes.NumericLeft)
                                    {
                                        bl.ProcessKey(key);
                                        continue;
                                    }
                                    // Any other key, such as a close key, ends the article's loop.
                                    // Below the minimum, the loop ends only if the key allows
                                    // closing, the call is interactive and the user confirms;
                                    // otherwise a warning is shown and the loop continues.
                                    if (Math.Abs(quantity) < Math.Abs(minQuantityAll) &&
                                        (!key.AllowCloseLayer || !interactive ||
                                         !bl.MsgQuestion(@Trl.T("Minimal quantity of linked item to specify not reached yet.\r\nBut, the Till may be in a state where it is not possible to complete the operation.\r\nDo you want to stop adding items?"), Int32.MaxValue)))
                                    {
                                        if (interactive && (a.OwnerTransaction == transaction))
                                        {
                                            bl.MsgWarning(Trl.T("Minimal quantity of linked item to specify not reached yet.\r\nAt least {0} linked items have to be specified.\r\n{1} still missing", layPop.MinQuantity * a.GetSafeQuantity(bl), minQuantityAll - quantity), Int32.MaxValue);
                                        }
                                        else
                                        {
                                            Trace.Trc("Minimal quantity of linked item to specify not reached yet.\r\nAt least {0} linked items have to be specified.\r\n{1} still missing", layPop.MinQuantity * a.GetSafeQuantity(bl), minQuantityAll - quantity);
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // The linked quantity is counted again after each handled key, so
                                // the loop condition sees items added by this round and by
                                // recursive popups.
                                quantity = 0;
                                foreach(TransArticle linked in a.GetItems(typeof(TransArticle), true))
                                {
                                    quantity += (int)linked.GetSafeQuantity(bl);
                                }
                                foreach(TransArticleComment comment in a.GetItems(typeof(TransArticleComment), true))
                                {
                                    quantity += comment.Quantity;
                                }
                            }
                        }
                    }
                }
                // The selection is cleared only when all layers finish without an exception; the
                // flag reset in finally runs in every case.
                ClearSelection(bl);
            }
            finally
            {
                this.processArticlePopupLayersInProgress = false;
            }
        }

        /// <summary>
        /// Asks for a barcode and, if it resolves to an article allowed in the current popup,
        /// replaces key with a SelectArticle key for that article. Returns true only in that case.
        /// FunctionParameter 1 asks through the alphanumeric keypad and any other value through the
        /// numeric one. The keypad also closes when a BarcodeInfo object arrives.
        /// param.ObjectResultImplementation must hold an AcceptArticlesInPopupImplementation, as
        /// set by ProcessArticlePopupLayers.
        /// </summary>
        public bool AnalyzesBarcodeIntoMenuPopup(BLogic bl, ref KeyData key, PopupLayerParameters param)
        {
            Trace.Trc("Key: Barcode");
            bool isBarcodeIntoMenuPopup = false;
            string codeInput = "";
            BarcodeInfo barcodeBuffer = null;
            // ask for barcode
            KeypadResult res;
            KeypadParameters par = new KeypadParameters(Trl.T("Barcode"), 40);
            par.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            // In both keypad modes a received BarcodeInfo object is kept as is, and typed text is
            // kept as a string.
            if (key.FunctionParameter == 1)
            {
                if (bl.AlphaKeypad(par, out res))
                {
                    if (res.ObjectValue is BarcodeInfo)
                    {
                        barcodeBuffer = (BarcodeInfo)res.ObjectValue;
                    }
                    else
                    {
                        codeInput = res.StringValue;
                    }
                }
            }
            else
            {
                if (bl.NumericKeypad(par, out res))
                {
                    if (res.ObjectValue is BarcodeInfo)
                    {
                        barcodeBuffer = (BarcodeInfo)res.ObjectValue;
                    }
                    else
                    {
                        codeInput = res.StringValue;
                    }
                }
            }

            // A cancelled keypad or empty input returns false with no message.
            if (codeInput != "" || barcodeBuffer != null)
            {
                // Typed text is wrapped as a manual-input barcode, and a received BarcodeInfo
                // object replaces it.
                BarcodeInfo barcode = new BarcodeInfo(codeInput);
                barcode.ManualInput = true;
                if (barcodeBuffer != null)
                {
                    barcode = barcodeBuffer;
                }

                AcceptArticlesInPopupImplementation impl = (AcceptArticlesInPopupImplementation)param.ObjectResultImplementation;
                // The popup implementation decides whether the barcode is acceptable and gives the
                // article code. An accepted barcode with an empty code returns false without a
                // message.
                if (impl.AcceptObject(barcode))
                {
                    string articleCode = AcceptArticlesInPopupImplementation.GetArticleCode(barcode);
                    if (!string.IsNullOrEmpty(articleCode))
                    {
                        // The article is looked up by code with the transaction's price level ID,
                        // or null when no price level is set. It must also be in the popup's
                        // allowed article IDs before the key is replaced.
                        DbArticle article = bl.SelectArticleByCode(articleCode, Pricelevel?.ID, true);
                        if (article != null)
                        {
                            if (impl.AllowedArticleIds.Contains(article.ID))
                            {
                                key = new KeyData((int)BLogic.KeyCodes.SelectArticle, article.ID);
                                key.ArticleCode = article.Code;
                                isBarcodeIntoMenuPopup = true;
                            }
                            else
                            {
                                bl.MsgError(Trl.T("Article with code '{0}' not found into popup!", articleCode),
                                    Int32.MaxValue);
                            }
                        }
                        else
                        {
                            bl.MsgError(Trl.T("Article code '{0}' not found!", articleCode), Int32.MaxValue);
                        }
                    }
                }
                else
                {
                    bl.MsgError(Trl.T("Barcode '{0}' not found!", codeInput), Int32.MaxValue);
                }
            }
            return isBarcodeIntoMenuPopup;
        }

        /// <summary>
        /// Applies a guest count automatically when GuestsNum is negative on a transaction that is
        /// not a partial storno, or positive on a partial storno. The till either asks every time
        /// through the guests key, or sets its default and marks it as defaulted. A default of -1
        /// or lower leaves the count unchanged.
        /// </summary>
        public void ProcessAutomaticGuestsNum(BLogic bl)
        {
            if (((GuestsNum < 0) && (ResumeType != TransactionResumeData.DeleteTypes.StornoPartialTransaction)) ||
                ((GuestsNum > 0) && (ResumeType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)))
            {
                if ((int)bl.DB.Till.AskGuestNumber == (int)DbTill.AskGuestNumberTypes.EveryTime)
                {
                    bl.ProcessGuestsNumKey();
                }
                else
                {
                    if (bl.DB.Till.DefaultGuestNum > -1)
                    {
                        SetGuestsNum(bl, bl.DB.Till.DefaultGuestNum);
                        GuestNumSetToDefault = true;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the comment by ID and reports an error, adding nothing, when it does not exist.
        /// </summary>
        public void AddArticleComment(BLogic bl, int commentID, long keyItemID)
        {
            DbArticleComment comment = bl.DB.GetArticleCommentByID(commentID);
            if (comment == null)
            {
                bl.MsgError(Trl.T("The article comment with ID={0} was not found!", commentID), Int32.MaxValue);
                return;
            }
            AddArticleComment(bl, comment, keyItemID);
        }

        /// <summary>
        /// A nonzero keyItemID targets that item, and zero targets the selected item. A found item
        /// must be an article that was not entered as a subsidy or automatically, or an error is
        /// shown.
        /// </summary>
        public void AddArticleComment(BLogic bl, DbArticleComment comment, long keyItemID)
        {
            TransItem item;
            if (keyItemID != 0)
            {
                item = GetItem(keyItemID);
            }
            else
            {
                item = GetSelected();
            }

            if (item != null)
            {
                if (item is TransArticle && (item.Entered != EnterMode.Subsidy && item.Entered != EnterMode.Automatic))
                {
                    ((TransArticle)item).AddComment(bl, comment);
                }
                else
                {
                    bl.MsgError(Trl.T("The selected item is not an article"), Int32.MaxValue);
                }
            }
            else
            {
                // When no item was found, including an unknown keyItemID, the comment goes to the
                // last article not entered as a subsidy, automatically or by promotion, searched
                // from the end of the transaction.
                TransArticle artCommmented = null;

                ArrayList items = GetItems(typeof(TransArticle), true);
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    TransArticle art = (TransArticle)items[i];
                    if (art != null && art.Entered != EnterMode.Subsidy && art.Entered != EnterMode.Automatic && art.Entered != EnterMode.Promotion)
                    {
                        artCommmented = art;
                        break;
                    }
                }

                if (artCommmented == null)
                {
                    bl.MsgError(Trl.T("The transaction does not contain any article."), Int32.MaxValue);
                    return;
                }

                // An addition is replaced by its owner, which is cast to TransArticle, so the
                // comment lands on the parent article.
                if (artCommmented.Data.IsAddition)
                {
                    // Apply comment to the parent article instead of the non-selectable addition
                    artCommmented = (TransArticle)artCommmented.Owner;
                }
                artCommmented.AddComment(bl, comment);
            }
        }

        /// <summary>
        /// Same check as the overload below, with the rounding item discarded.
        /// </summary>
        public IResult<bool> CheckPaymentRounding(BLogic bl, DbPayment paymentData, ref decimal paymentAmount, bool noMessages)
        {
            TransItem roundingItem;
            return this.CheckPaymentRounding(bl, paymentData, ref paymentAmount, out roundingItem, noMessages);
        }

        /// <summary>
        /// A payment is rounded when its ID appears in the system's rounded payments list; a null
        /// payment counts as rounded. Rounded payments use ApplyPaymentRounding on the amount to
        /// pay. Otherwise the difference between the rounded and the raw total becomes the rounding
        /// item and is added to paymentAmount.
        /// </summary>
        [Obsolete("From version 7, use overloaded version")]
        public IResult<bool> CheckPaymentRounding(BLogic bl, DbPayment paymentData, ref decimal paymentAmount, out TransItem roundingItem, bool noMessages)
        {
            roundingItem = null;
            bool isRounded = false;
            if (paymentData != null)
            {
                foreach (DbSysParamRoundedPayments sysParamRounded in bl.DB.SystemParameters.RoundedPayments)
                {
                    if (paymentData.ID == sysParamRounded.PaymentID)
                    {
                        isRounded = true;
                        break;
                    }
                }
            }
            else
            {
                isRounded = true;
            }

            IResult<bool> result = new SuccessResult<bool>(true);
            bool isNewRoundingItem = false;
            if (isRounded)
            {
                // roundingItem is reported only when ApplyPaymentRounding created a new one;
                // otherwise the out value is null.
                var r = this.ApplyPaymentRounding(bl, this.AmountToPay(), ref paymentAmount, paymentData, ref roundingItem, out isNewRoundingItem, noMessages);
                result = result.Merge(r);
                if (!isNewRoundingItem)
                {
                    roundingItem = null;
                }
            }
            else
            {
                // Example: if bl.Round turns a total of 10.03 into 10.05, diff is 0.02, and on
                // success a payment of 10.03 becomes 10.05.
                decimal diff = bl.Round(Total) - Total;
                if (diff != 0)
                {
                    var r = this.SetRoundingItem(bl, diff, ref roundingItem, out isNewRoundingItem);

                    if (r.IsSuccessful)
                    {
                        paymentAmount = paymentAmount + diff;
                    }

                    result = result.Merge(r);
                }
            }
            // Only a newly created rounding item is added, without the usual item checks, followed
            // by a recalculation of the transaction total.
            if (roundingItem != null && isNewRoundingItem)
            {
                AddItemNoCheck(bl, roundingItem);
                this.CalculateTransTotal(bl);
            }
            return result;
        }

        /// <summary>
        /// Rounds both the payment and the amount to pay to PayRoundFactor with the configured
        /// method. For Up and Down, the direction is reversed when paymentAmount is negative, and
        /// the sign of the payment also decides the direction for the amount to pay. The rounding
        /// item and the changed payment are applied only when rounding changed the amount to pay
        /// and the payment is large enough to settle it.
        /// </summary>
        public IResult<bool> ApplyPaymentRounding(BLogic bl, decimal toPayAmount, ref decimal paymentAmount, DbPayment paymentData,
                                                  ref TransItem roundingItem, out bool isNewRoundingItem, bool noMessages)
        {
            IResult<bool> result = new SuccessResult<bool>();
            isNewRoundingItem = false;

            decimal payAmount = paymentAmount;
            decimal toPay = toPayAmount;
            switch (bl.DB.SystemParameters.PayRoundingMethod)
            {
                case DbSystemParameters.RoundingMethod.Up:
                    payAmount = Util.Round(payAmount, bl.DB.SystemParameters.PayRoundFactor,
                                           paymentAmount >= 0 ? Util.RoundingMethod.Up : Util.RoundingMethod.Down);
                    toPay = Util.Round(toPay, bl.DB.SystemParameters.PayRoundFactor,
                                       paymentAmount >= 0 ? Util.RoundingMethod.Up : Util.RoundingMethod.Down);
                    break;
                case DbSystemParameters.RoundingMethod.Down:
                    payAmount = Util.Round(paymentAmount, bl.DB.SystemParameters.PayRoundFactor,
                                           paymentAmount >= 0 ? Util.RoundingMethod.Down : Util.RoundingMethod.Up);
                    toPay = Util.Round(toPay, bl.DB.SystemParameters.PayRoundFactor,
                                       paymentAmount >= 0 ? Util.RoundingMethod.Down : Util.RoundingMethod.Up);
                    break;
                default:
                    payAmount = Util.Round(paymentAmount, bl.DB.SystemParameters.PayRoundFactor, Util.RoundingMethod.Near);
                    toPay = Util.Round(toPay, bl.DB.SystemParameters.PayRoundFactor, Util.RoundingMethod.Near);
                    break;
            }

            // Example: with factor 0.05 and an amount to pay of 10.03 rounded to 10.05, a payment
            // of 10.03 passes because 10.03 > 10.00, and the rounding item gets 0.02. A payment of
            // 5 fails the test and leaves everything unchanged.
            if (toPayAmount != toPay && (Math.Abs(paymentAmount) > Math.Abs(toPay) - bl.DB.SystemParameters.PayRoundFactor))
            {
                var r = this.SetRoundingItem(bl, toPay - toPayAmount, ref roundingItem, out isNewRoundingItem);
                result = result.Merge(r);
                // The payment is replaced by its rounded value. An info message is added unless
                // messages are suppressed, the payment's amount input is CorrectValue, or
                // paymentData is null.
                if (payAmount != paymentAmount)
                {
                    if (paymentData != null && paymentData.AmountInput != DbPayment.AmountSpecification.CorrectValue && !noMessages)
                    {
                        result.AddMessage(MessageTypes.Info, Trl.T("The payment {0} amount will be changed\r\nfrom {1:N} to {2:N}.", paymentData.Description, paymentAmount, payAmount));
                    }
                    paymentAmount = payAmount;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the transaction's payment rounding item, if any, and recalculates the total;
        /// with no such item nothing changes.
        /// </summary>
        public void DeletePaymentRoundItem(BLogic bl)
        {
            TransItem roundingItem = this.GetPaymentRoundingItem(bl);
            if (roundingItem != null)
            {
                this.DeleteItem(bl, roundingItem, false);
                this.CalculateTransTotal(bl);
            }
        }
    }
}
