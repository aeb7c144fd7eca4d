/*
 * Tracks which keys, by key type and id, are disabled, and lets an operator toggle them while an
 * enable/disable mode is active. The set is saved to an XML file in the local DB directory and
 * kept in line with other workstations through notifications over BL.MSP. Key presses arrive
 * through ProcessKeyPresses; leaving the mode logs the set, broadcasts it as complete and saves
 * it. Peer messages reach ProcessEnableDisableKeysSituationMsg, which either answers a "get" or
 * replaces the local set on a "set". The instance itself is the monitor guarding DisabledKeys: the
 * UI path waits two seconds for it, the peer path up to ten minutes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class KeyStatusManager
    {
        private readonly BLogic BL;
        /// <summary>
        /// 0 means the mode is off and any positive value means it is on; 2 is handled as "enable
        /// all" and is never stored here.
        /// </summary>
        private int enableDisableModeFunctionParameter;
        /// <summary>
        /// Maps a key type to its disabled ids; loading from file replaces the whole dictionary, so
        /// a list obtained earlier from GetDisabledKeys may no longer be the live one.
        /// </summary>
        private Dictionary<int, List<int>> DisabledKeys;
        private const String disabledKeysSituationMessage = "disabled-keys-situation";
        /// <summary>
        /// Set when this workstation asked peers for their situation; the next "set" reply is then
        /// accepted even when it is not marked complete.
        /// </summary>
        private bool newEnableDisableSituationRequested = false;
        private const String DisabledKeysFileName = "DisabledKeys";

        public bool Enabled
        {
            get { return enableDisableModeFunctionParameter > 0; }
        }

        #region Setup

        public KeyStatusManager(BLogic bl)
        {
            BL = bl;
            DisabledKeys = new Dictionary<int, List<int>>();
        }

        #endregion Setup

        #region Get Key Status

        /// <summary>
        /// Only PLU and group keys can be disabled; every other type reports enabled. The lock is
        /// there because a peer message may rewrite the dictionary at the same time.
        /// </summary>
        public bool IsKeyDisabled(int keyType, int id)
        {
            switch (keyType)
            {
                case (int)QUAVORIX.FrontEnd.DataClasses.KeyTypes.PluDef:
                case (int)QUAVORIX.FrontEnd.DataClasses.KeyTypes.GroupDef:
                    lock (this)
                    {
                        if (DisabledKeys == null)
                            return false;
                        List<int> l;
                        if (DisabledKeys.TryGetValue(keyType, out l))
                            return l.Contains(id);
                        return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null when the type has no entry; otherwise it returns the stored list itself,
        /// read without taking the lock.
        /// </summary>
        public List<int> GetDisabledKeys(int keyType)
        {
            List<int> l;
            DisabledKeys.TryGetValue(keyType, out l);
            return l;
        }

        #endregion Get Key Status

        #region Enable / Disable Keys

        /// <summary>
        /// Returns true when the press is consumed here; for codes 21, 28, 30, 31, 32 and 126 it
        /// returns false and does nothing else.
        /// </summary>
        internal bool ProcessKeyPresses(int functionCode, int functionParameter)
        {
            switch (functionCode)
            {
                // Pressing the mode key while the mode is active turns it off, which logs and
                // broadcasts, and then saves; when the mode is already off it only reports the
                // press as handled.
                case BLogic.FunctionIDs.EnableDisableKeysMode:
                    if (enableDisableModeFunctionParameter > 0)
                    {
                        SetEnableDisableKeysMode(0);
                        lock (this)
                        {
                            // The save runs even if SetEnableDisableKeysMode gave up on the lock
                            // and left the mode unchanged.
                            SaveDisabledKeysStatus();
                        }
                    }
                    return true;


                case (int)QUAVORIX.FrontEnd.DataClasses.KeyTypes.GroupDef:
                case (int)QUAVORIX.FrontEnd.DataClasses.KeyTypes.PluDef:
                    if (enableDisableModeFunctionParameter > 0)
                    {
                        // Toggling happens only while the mode is active, but windows are
                        // invalidated either way so the key redraws.
                        EnableDisableKey(functionCode, functionParameter);
                    }
                    BL.CoordinEvent(BLogic.BLogicEvents.InvalidateWindows, functionCode, functionParameter);
                    return true;
                case 21:
                case 28:
                case 30:
                case 31:
                case 32:
                case 126:
                    return false;
                default:
                    BL.MsgInfo(Trl.T("Unable to use this function while selecting keys to enable/disable"));
                    return true;
            }
        }

        /// <summary>
        /// Parameter 0 leaves the mode, 2 enables every key after confirmation, and any other value
        /// enters the mode with that value. Example: 1 sets the mode to 1, blinks the mode button
        /// every 500 ms and refreshes the item list; 0 logs each type's ids, broadcasts them and
        /// stops the blinking.
        /// </summary>
        internal void SetEnableDisableKeysMode(int functionParameter)
        {
            bool lockTaken = false;
            try
            {
                // The two-second wait keeps the UI from hanging behind a long peer message; on
                // timeout the operator is told to retry and nothing changes.
                System.Threading.Monitor.TryEnter(this, 2000, ref lockTaken);
                if (!lockTaken)
                {
                    BL.MsgInfo(Trl.T("Synchronization in progress, try again in few seconds."));
                    return;
                }
                if (functionParameter == 0)
                {
                    foreach (var kvp in DisabledKeys)
                    {
                        string ids = "";
                        foreach (var item in kvp.Value)
                        {
                            ids = ids + item + ", ";
                        }
                        // Trims the trailing ", ": ids 3 and 7 give "3, 7, ", which becomes "3,
                        // 7"; an empty list stays "".
                        if (ids.Length > 2)
                            ids = ids.Substring(0, ids.Length - 2);
                        QUAVORIX.Debug.Trace.Log("New disabled keys situation (key type {0}): {1}", kvp.Key, ids);
                    }

                    BroadcastP2PDisabledKeysSituation();
                }
                // For 2 the mode value is left as it was; declining the question returns before
                // the refresh events.
                if (functionParameter == 2)   // enable all
                {
                    if (BL.MsgQuestion(Trl.T("Are you sure you want to enable all disabled keys?")))
                    {
                        DisabledKeys.Clear();
                        SaveDisabledKeysStatus();
                        BroadcastP2PDisabledKeysSituation();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    enableDisableModeFunctionParameter = functionParameter;
                    InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.ButtonBlink);
                    // Blinking is on for a positive parameter and off for 0; ButtonParameter is
                    // sent only when the parameter is nonzero.
                    info.AddInformation("ButtonBlink", functionParameter > 0 ? 1 : 0);
                    info.AddInformation("ButtonFunction", BLogic.FunctionIDs.EnableDisableKeysMode);
                    info.AddInformation("BlinkTimer", 500);        // interval in miliseconds
                    if (functionParameter != 0)
                    {
                        info.AddInformation("ButtonParameter", functionParameter);
                    }
                    BL.CoordinEvent(BLogic.BLogicEvents.MakeKeyBlink, info);
                    BL.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null);
                }
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshAbcAreas);
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshWindows);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
            finally
            {
                // The monitor is released only if TryEnter actually took it, including after a
                // logged exception.
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds the id if absent and removes it if present, creating the type's list on first use,
        /// so pressing the same key twice leaves it enabled again.
        /// </summary>
        private void EnableDisableKey(int keyType, int id)
        {
            try
            {
                List<int> l;
                if (!DisabledKeys.TryGetValue(keyType, out l))
                {
                    l = new List<int>();
                    DisabledKeys.Add(keyType, l);
                }
                if (l.Contains(id))
                    l.Remove(id);
                else
                    l.Add(id);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        #endregion Enable / Disable Keys

        #region P2P Communication
        //
        // In a multi-register environment, the current enable/disable key situation is a common one and all
        // workstations must be aligned with it.
        // For this, when the enabled/disabled key situation is changed, a message (broadcast) is sent to
        // all other workstation to align their local enabled/disabled situation list with this workstation.
        //

        internal void GetP2PDisabledKeysSituation()
        {
            // Without a messaging service nothing is sent and the request flag stays false.
            if (BL.MSP == null)
                return;
            Trace.Trc("KSM - GetP2PDisabledKeysSituation");
            XmlStringWriter w = new XmlStringWriter();
            w.WriteStartElement(disabledKeysSituationMessage);
            w.WriteElement("ip-address", BL.MSP.LocalIPAddress);
            w.WriteElement("get", true);
            w.WriteEndElement();
            // The flag is set before sending, so even an immediate reply is treated as requested.
            newEnableDisableSituationRequested = true;
            BL.MSP.SendNotification(w.ToString(), null, null);
        }
        /// <summary>
        /// The message holds ip-address, a set flag, an optional complete-situation flag, then one
        /// disabled-keys element per type with key-id children; a type with an empty list still
        /// appears. Returns null on failure, which callers treat as nothing to send.
        /// </summary>
        private string BuildDisabledKeysSituationMessage(bool isCompleteSituation)
        {
            try
            {
                XmlStringWriter w = new XmlStringWriter();
                w.WriteStartElement(disabledKeysSituationMessage);
                w.WriteElement("ip-address", BL.MSP.LocalIPAddress);
                w.WriteElement("set", true);
                if (isCompleteSituation)
                    w.WriteElement("complete-situation", true);

                foreach (var kvp in DisabledKeys)
                {
                    w.WriteStartElement("disabled-keys");
                    w.WriteAttribute("key-type", kvp.Key);
                    foreach (var item in kvp.Value)
                    {
                        w.WriteElement("key-id", item);
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                return w.ToString();
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }
        private void BroadcastP2PDisabledKeysSituation()
        {
            // Marked complete so every peer resets and takes this set even without having asked;
            // unlike the reply to a get, no target address is passed.
            string s = BuildDisabledKeysSituationMessage(true);
            if (!string.IsNullOrEmpty(s))
            {
                Trace.TrcFull("BroadcastP2PDisabledKeysSituation");
                BL.MSP.SendNotification(s, null, null);
            }
        }
        internal void ProcessEnableDisableKeysSituationMsg(XmlNode doc)
        {
            Trace.Trc("KSM - ProcessEnableDisableKeysSituationMsg BEGIN\n{0}",doc.InnerXml);
            bool lockTaken = false;
            try
            {
                // Waits up to 600000 ms, ten minutes, for the lock, and drops the message on
                // timeout.
                System.Threading.Monitor.TryEnter(this, 600000, ref lockTaken);
                if (!lockTaken)
                {
                    return;
                }
                Trace.Trc("KSM - ProcessEnableDisableKeysSituationMsg START");
                // While this workstation is in the mode, peer messages are ignored so the
                // selection in progress is not overwritten.
                if (enableDisableModeFunctionParameter > 0)
                {
                    return;
                }
                // The message root is read as the first child of doc.
                XmlNode addr = doc.FirstChild;
                if (addr.SelectSingleNode("get") != null)
                {
                    // The reply to a get is not marked complete and goes only to the requester's
                    // address; the requester accepts it because its own request flag is set.
                    string s = BuildDisabledKeysSituationMessage(false);
                    if (!string.IsNullOrEmpty(s))
                    {
                        XmlNode node = addr.SelectSingleNode("ip-address");
                        if (node != null)
                        {
                            Trace.TrcFull("Answer 'Keys' get request to {0}", node.InnerText);
                            BL.MSP.SendNotification(s, null, node.InnerText);
                        }
                    }
                }
                else if (addr.SelectSingleNode("set") != null)
                {
                    // A set is accepted when it was requested or marked complete, and is otherwise
                    // dropped. Accepting first deletes the files and clears memory, so the message
                    // fully replaces the local set.
                    if (newEnableDisableSituationRequested)
                        ResetDisabledKeysStatus();
                    else
                    {
                        XmlNode node = addr.SelectSingleNode("complete-situation");
                        if (node != null && Convert.ToBoolean(node.InnerText))
                            ResetDisabledKeysStatus();
                        else
                            return;
                    }
                    XmlNodeList disabledKeyList = addr.SelectNodes("disabled-keys");
                    if (disabledKeyList != null)
                    {
                        foreach (XmlNode node in disabledKeyList)
                        {
                            if (node.Attributes != null)
                            {
                                // Duplicate key-id values are skipped. A non-numeric key-id
                                // throws, and the catch logs it, leaving the ids read so far in
                                // memory, unsaved and with the request flag still set.
                                int keyType = SafeConvert.ToInt32(node.Attributes["key-type"].Value);
                                List<int> disabledKeys;
                                if (!DisabledKeys.TryGetValue(keyType, out disabledKeys))
                                {
                                    disabledKeys = new List<int>();
                                    DisabledKeys.Add(keyType, disabledKeys);
                                }
                                XmlNodeList keyIdList = node.SelectNodes("key-id");
                                if (keyIdList != null)
                                {
                                    foreach (XmlNode cnode in keyIdList)
                                    {
                                        int id = Convert.ToInt32(cnode.InnerText);
                                        if (!disabledKeys.Contains(id))
                                            disabledKeys.Add(id);
                                    }
                                }
                            }
                        }
                    }
                    // Clearing the flag here means later replies that are not marked complete are
                    // ignored.
                    newEnableDisableSituationRequested = false;
                    // An empty set is not saved; the reset above already deleted the file, and a
                    // missing file loads as an empty set.
                    if (DisabledKeys.Count > 0)
                        SaveDisabledKeysStatus();
                    BL.CoordinEvent(BLogic.BLogicEvents.RefreshAbcAreas);
                    BL.CoordinEvent(BLogic.BLogicEvents.RefreshWindows);
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(this);
                Trace.Trc("KSM - ProcessEnableDisableKeysSituationMsg END");
            }
        }

        #endregion P2P Communication

        #region Misc

        private string filePath
        {
            // The directory is joined by plain concatenation, so it must end with a path
            // separator.
            get { return BL.DB.LocalDbDirectory + DisabledKeysFileName + ".xml"; }
        }

        private string tmpFilePath
        {
            get { return BL.DB.LocalDbDirectory + DisabledKeysFileName + ".tmp"; }
        }

        /// <summary>
        /// In case of application re-start, the last enable/disable key program status is restored
        /// (This does not apply on power failure)
        /// </summary>
        internal void LoadDisabledKeysFromFile()
        {
            Trace.Trc("KSM - LoadDisabledKeysFromFile");
            try
            {
                // A missing file means no key is disabled.
                if (!System.IO.File.Exists(filePath))
                {
                    DisabledKeys.Clear();
                    return;
                }
                Serializator s = new Serializator();
                Dictionary<int, List<int>> dic = (Dictionary<int, List<int>>)s.Deserialize(filePath);
                // A null result keeps the current set and informs the operator; PM is notified in
                // both cases.
                if (dic != null)
                    DisabledKeys = dic;
                else
                    BL.MsgInfo(Trl.T("Unable to load the disabled keys situation from file."));
                BL.PM.DisabledKeysChange();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                try
                {
                    // After an exception the file is deleted, so the next start begins with an
                    // empty set instead of failing on the same file.
                    if (System.IO.File.Exists(filePath))
                        System.IO.File.Delete(filePath);
                }
                catch { }
            }
        }

        /// <summary>
        /// Serializes to the .tmp file first, then deletes the .xml and moves the .tmp into its
        /// place, so a failure during serialization leaves the previous .xml untouched.
        /// </summary>
        private void SaveDisabledKeysStatus()
        {
            Trace.Trc("KSM - SaveDisabledKeysStatus");
            try
            {
                if (System.IO.File.Exists(tmpFilePath))
                    System.IO.File.Delete(tmpFilePath);
                Serializator s = new Serializator();
                s.Serialize(tmpFilePath, DisabledKeys);
                if (System.IO.File.Exists(filePath))
                    System.IO.File.Delete(filePath);
                if (System.IO.File.Exists(tmpFilePath))
                    System.IO.File.Move(tmpFilePath, filePath);
                BL.PM.DisabledKeysChange();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
            }
        }

        private void ResetDisabledKeysStatus()
        {
            Trace.Trc("KSM - ResetDisabledKeysStatus");
            try
            {
                // Both the temporary and the final file are removed, so a later load finds nothing
                // and starts empty.
                if (System.IO.File.Exists(tmpFilePath))
                    System.IO.File.Delete(tmpFilePath);
                if (System.IO.File.Exists(filePath))
                    System.IO.File.Delete(filePath);
                DisabledKeys.Clear();
                BL.PM.DisabledKeysChange();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
            }
        }
        #endregion Misc
    }
}
