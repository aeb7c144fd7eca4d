/*
 * Keeps the disabled buttons and articles, grouped by element type, and lets a user toggle them
 * through a special key mode. While the mode parameter is above zero, TryToProcessKeyPressed
 * routes each key press: the mode key resets the mode and saves, manageable keys toggle their id
 * in the matching group, listed standard keys pass through, and every other key is refused with a
 * message. The state is persisted to DisabledElements.json through a temporary file and migrated
 * once from an older XML dictionary. It is exchanged with peers as XML notifications that carry
 * the list as JSON. SetEnableDisableKeysMode and ProcessEnableDisableKeysSituationMsg both take
 * the instance lock before changing state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

using Newtonsoft.Json;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager
{
    /// <summary>
    /// All state lives in memory in _disabledTypesElements, which starts empty; until
    /// LoadDisabledElementsFromFile or an accepted peer set message fills it, every query returns
    /// false or an empty list.
    /// </summary>
    public class DisableElementsManager : IDisableElementsManager
    {
        [Obsolete("Used for the old manager version(KeyStatusManager)")]
        private const string DisabledKeysFileName = "DisabledKeys";
        private const string DisabledElementsFileName = "DisabledElements";

        private readonly IMsgBoxManager _msgBoxManager;
        private readonly IDatabaseManager _dbm;
        private readonly IPluginEventManager _pluginEventManager;
        private readonly ICoordinatorInterop _coordinatorInterop;
        private readonly IDisableElementsManagerConfiguration _disabledElementsManagerConfiguration;

        [Obsolete("This property is obsolete(KeyStatusManager). Use IsEnabled instead.")]
        public bool Enabled => IsEnabled;
        /// <summary>
        /// Assigned from outside, not by the constructor. While it is null,
        /// GetP2PDisabledKeysSituation returns at once, and building a situation message fails
        /// inside its try block, so nothing is sent.
        /// </summary>
        public MessageServiceProcessor MSP { get; set; } = null;
        /// <summary>
        /// Compares the stored mode parameter as its underlying number; SetEnableDisableKeysMode is
        /// the only place that changes it.
        /// </summary>
        public bool IsEnabled => _enableDisableModeFunctionParameter > 0;
        [Obsolete("This property is obsolete(KeyStatusManager). Use _disabledElementsfilePath instead.")]
        private string _disabledKeysFilePath => _dbm.LocalDbDirectory + "DisabledKeys.xml";
        /// <summary>
        /// LocalDbDirectory is joined without a separator, so it has to end with one for this file
        /// and the temp file below to sit inside it.
        /// </summary>
        private string _disabledElementsfilePath => _dbm.LocalDbDirectory + "DisabledElements.json";
        private string _tmpFilePath => _dbm.LocalDbDirectory + "DisabledElements.tmp";

        [Obsolete("This property is obsolete(KeyStatusManager). Use _disabledTypesElements instead.")]
        private Dictionary<int, List<int>> _disabledKeys = new Dictionary<int, List<int>>();
        /// <summary>
        /// One group per element type, each holding its id list. Lookups use SingleOrDefault, which
        /// throws when two groups share a type, so the adding paths look for an existing group
        /// first.
        /// </summary>
        private List<DisabledTypeElements> _disabledTypesElements = new List<DisabledTypeElements>();

        /// <summary>
        /// Maps each manageable function code to the element type its ids are stored under. Its
        /// keys define IsManagedType, and its indexer throws KeyNotFoundException for any other
        /// code, so lookups by code must use one of these three codes.
        /// </summary>
        private readonly Dictionary<int, DisabledTypeElements.ElementType> _keyDataFunctionCodeAssociatedToManeageableElementType =
            new Dictionary<int, DisabledTypeElements.ElementType>
            {
                { 2 , DisabledTypeElements.ElementType.ArticleButton}, // Article Button
                { 29 , DisabledTypeElements.ElementType.ArticleCommentButton}, // Article Comment Button
                { 89, DisabledTypeElements.ElementType.MenuButton } // Menu Button
            };

        /// <summary>
        /// Used only when writing the local file; peer messages serialize the list with default
        /// settings.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Newtonsoft.Json.Formatting.Indented,
        };
        /// <summary>
        /// TryToProcessKeyPressed checks this list first, so a code here wins over the lists below.
        /// </summary>
        private readonly ReadOnlyCollection<int> _buttonTypesToEnableManager =
            new ReadOnlyCollection<int>(new List<int>()
            {
                129 // Enable/Disable Keys mode
            });
        /// <summary>
        /// Codes whose press toggles an element while the mode is active; the same three codes as
        /// the map above.
        /// </summary>
        private readonly ReadOnlyCollection<int> _buttonTypesManageable =
           new ReadOnlyCollection<int>(new List<int>()
           {
                2 ,// Article Button
                29, // Article Comment Button
                89 // Menu Button 
           });
        /// <summary>
        /// Keys that keep working while the mode is active: TryToProcessKeyPressed returns false
        /// for them, and HasFunctionsToExecute reports nothing to do for them.
        /// </summary>
        private readonly ReadOnlyCollection<int> _buttonTypesWithStandardBehaviour =
            new ReadOnlyCollection<int>(new List<int>()
            {
                30, // Show main group
                28, // Show article group
                31, // Confirm
                32, // Cancel
                21, // Print bill
                126, // Print Dokket
                47, // Paste for add item in the order
                36 //Generic Select
            });
        /// <summary>
        /// Read only by SkipPluginEventProcessKey; its single code is also in the
        /// standard-behaviour list.
        /// </summary>
        private readonly ReadOnlyCollection<int> _buttonTypesSkipPlugin =
            new ReadOnlyCollection<int>(new List<int>()
            {
                47, // Paste for add item in the order
            });

        /// <summary>
        /// Set by each SetEnableDisableKeysMode call that gets past the lock and does not choose
        /// EnableAllKeys. It defaults to the enum's zero value, which leaves IsEnabled false.
        /// </summary>
        private DisabledTypeElements.EnableDisableKeyFunctionParameter _enableDisableModeFunctionParameter;

        /// <summary>
        /// Set when this instance asks peers for their state. It makes the next set message be
        /// accepted even without complete-situation, and is cleared once that message is applied.
        /// </summary>
        private bool _newStatusSituationRequested;

        /// <summary>
        /// Every dependency is required; MSP is not among them and must be assigned before any peer
        /// exchange.
        /// </summary>
        public DisableElementsManager(IMsgBoxManager msgBoxManager,
            IDatabaseManager databaseManager,
            IPluginEventManager pluginEventManager,
            ICoordinatorInterop coordinatorInterop,
            IDisableElementsManagerConfiguration disabledElementsManagerConfiguration
        )
        {
            _msgBoxManager = msgBoxManager ?? throw new ArgumentNullException(nameof(msgBoxManager));
            _dbm = databaseManager ?? throw new ArgumentNullException(nameof(databaseManager));
            _pluginEventManager = pluginEventManager ?? throw new ArgumentNullException(nameof(pluginEventManager));
            _coordinatorInterop = coordinatorInterop ?? throw new ArgumentNullException(nameof(coordinatorInterop));
            _disabledElementsManagerConfiguration = disabledElementsManagerConfiguration ?? throw new ArgumentNullException(nameof(disabledElementsManagerConfiguration));
        }

        [Obsolete("This method is obsolete. Use IsDisabledElement instead.")]
        public bool IsKeyDisabled(int functionCode, int idElement) => IsDisabledElement(functionCode, idElement);

        /// <summary>
        /// Unmanaged codes return false before the map indexer is reached, since the indexer would
        /// throw for them.
        /// </summary>
        public bool IsDisabledElement(int functionCode, int idElement)
        {
            if (!IsManagedType(functionCode) || !_disabledTypesElements.Any()) return false;

            // Special case manage cause previously articles/keys were managed with article codes, now they have idarticle
            if (_keyDataFunctionCodeAssociatedToManeageableElementType[functionCode] == DisabledTypeElements.ElementType.ArticleButton)
            {
                // An article key counts as disabled if its id is in either the Article group or
                // the ArticleButton group. For example, id 57 held only in the Article group still
                // gives true for code 2.
                return IsDisabledElement(DisabledTypeElements.ElementType.Article, idElement) ||
                       IsDisabledElement(DisabledTypeElements.ElementType.ArticleButton, idElement);
            }

            return IsDisabledElement(_keyDataFunctionCodeAssociatedToManeageableElementType[functionCode], idElement);
        }

        /// <summary>
        /// Same test as the overload above, but the id comes from FunctionParameter and the
        /// ArticleButton group is skipped for fake buttons.
        /// </summary>
        public bool IsDisabledElement(KeyData keyData)
        {
            if (!IsManagedType(keyData.FunctionCode) || !_disabledTypesElements.Any()) return false;

            // Special case manage cause previously articles/keys were managed with article codes, now they have idarticle
            if (_keyDataFunctionCodeAssociatedToManeageableElementType[keyData.FunctionCode] ==
                DisabledTypeElements.ElementType.ArticleButton)
            {
                // With code 2, parameter 57 and 57 stored only under ArticleButton, a fake button
                // gives false and a real button gives true.
                return IsDisabledElement(DisabledTypeElements.ElementType.Article, keyData.FunctionParameter) ||
                       !keyData.IsFakeButton && IsDisabledElement(DisabledTypeElements.ElementType.ArticleButton, keyData.FunctionParameter);
            }

            return IsDisabledElement(_keyDataFunctionCodeAssociatedToManeageableElementType[keyData.FunctionCode], keyData.FunctionParameter);

        }
        /// <summary>
        /// Checks only the Article group by the database ID; ArticleButton entries do not count
        /// here.
        /// </summary>
        public bool IsDisabledArticle(DbArticle article)
        {
            if (!_disabledTypesElements.Any()) return false;

            return IsDisabledElement(DisabledTypeElements.ElementType.Article, article.ID);
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the state. An unmanaged
        /// keyTypeId throws from the map indexer. With the flag set and code 2, the ArticleButton
        /// ids come first, then the Article ids; an id held in both groups appears twice.
        /// </summary>
        public List<int> GetDisabledElementsByType(int keyTypeId, bool includeArticleTypeElementsForBackwardCompatibility = false)
        {
            var elementType = _keyDataFunctionCodeAssociatedToManeageableElementType[keyTypeId];
            var disabledArticleList = new List<int>();

            disabledArticleList.AddRange(GetDisabledElementsByType(elementType));

            if (includeArticleTypeElementsForBackwardCompatibility && elementType == DisabledTypeElements.ElementType.ArticleButton)
            {
                disabledArticleList.AddRange(GetDisabledElementsByType(DisabledTypeElements.ElementType.Article));
            }

            return disabledArticleList;
        }
        /// <summary>
        /// Keeps the older behaviour of always adding Article ids for article keys.
        /// </summary>
        [Obsolete("This method is obsolete. Use GetDisabledElementsByType instead.")]
        public List<int> GetDisabledKeys(int keyTypeId) => GetDisabledElementsByType(keyTypeId, true);
        /// <summary>
        /// Returns the stored list itself when the group exists, so changing the result changes the
        /// state; a missing group gives a new empty list.
        /// </summary>
        private List<int> GetDisabledElementsByType(DisabledTypeElements.ElementType elementType)
        {
            return _disabledTypesElements.SingleOrDefault(x => x.Type == elementType)?.ElementIds ?? new List<int>();
        }

        /// <summary>
        /// Handles the mode key while the mode is active. FunctionParameter is overwritten in place
        /// with DoNothing, so SetEnableDisableKeysMode logs and broadcasts the state and then
        /// stores DoNothing as the mode. The blink info built for DoNothing has ButtonBlink 0 and
        /// no ButtonParameter. The file is saved afterwards even if the lock could not be taken.
        /// </summary>
        private bool EnableDisableManager(KeyData keyData)
        {
            keyData.FunctionParameter = (int)DisabledTypeElements.EnableDisableKeyFunctionParameter.DoNothing;
            SetEnableDisableKeysMode(keyData);
            SaveDisabledTypeElementsStatus();

            return true;
        }

        /// <summary>
        /// Reports the press as handled after the message, unlike the standard-behaviour keys,
        /// which return false.
        /// </summary>
        private bool UnableToUseElementWhenManagerIsEnable()
        {
            _msgBoxManager.MsgInfo(Trl.T("Unable to use this function while selecting keys to enable/disable"), int.MaxValue);

            return true;
        }

        public bool SkipPluginEventProcessKey(KeyData keydata) => _buttonTypesSkipPlugin.Contains(keydata.FunctionCode);

        /// <summary>
        /// Branch order matters: the mode key is tested before the manageable and standard keys,
        /// and a code in none of the lists is refused. Only the standard-behaviour branch returns
        /// false.
        /// </summary>
        public bool TryToProcessKeyPressed(KeyData keyData)
        {
            var functionCode = keyData.FunctionCode;

            if (_buttonTypesToEnableManager.Any(x => x == functionCode))
                return EnableDisableManager(keyData);

            if (_buttonTypesManageable.Any(x => x == functionCode))
                return EnableDisableElement(keyData);

            if (_buttonTypesWithStandardBehaviour.Any(x => x == functionCode))
                return false;

            return UnableToUseElementWhenManagerIsEnable();
        }

        /// <summary>
        /// False while the mode is off. While it is on, any code outside the standard-behaviour
        /// list gives true: code 89 gives true and code 31 gives false. The mode key, 129, is
        /// outside that list, so it gives true whatever its parameter.
        /// </summary>
        public bool HasFunctionsToExecute(KeyData keyData)
        {
            var functionCode = keyData.FunctionCode;

            return IsEnabled && ((_buttonTypesToEnableManager.Any(x => x == functionCode) &&
                                  keyData.FunctionParameter == (int)DisabledTypeElements.EnableDisableKeyFunctionParameter.DoNothing) ||
                                 !_buttonTypesWithStandardBehaviour.Any(x => x == functionCode));
        }

        /// <summary>
        /// Waits at most two seconds for the instance lock. DoNothing logs and broadcasts, then
        /// also takes the else branch below, so it is stored as the mode as well. EnableAllKeys
        /// asks for confirmation; if accepted, it clears every group without changing the stored
        /// mode. Any other value starts the key selection and becomes the mode.
        /// </summary>
        public void SetEnableDisableKeysMode(KeyData keyData)
        {
            var functionParameter = (DisabledTypeElements.EnableDisableKeyFunctionParameter)keyData.FunctionParameter;

            try
            {
                // The finally block checks IsEntered because this early return never took the
                // lock.
                if (!Monitor.TryEnter(this, 2000))
                {
                    _msgBoxManager.MsgInfo(Trl.T("Synchronization in progress, try again in few seconds."), int.MaxValue);
                    return;
                }

                if (functionParameter == DisabledTypeElements.EnableDisableKeyFunctionParameter.DoNothing)
                {
                    LogSelectedElements();
                    BroadcastP2PDisabledKeysSituation();
                }

                if (functionParameter == DisabledTypeElements.EnableDisableKeyFunctionParameter.EnableAllKeys)
                {
                    if (_msgBoxManager.MsgQuestion(Trl.T("Are you sure you want to enable all disabled keys?"), int.MaxValue))
                    {
                        Trace.Trc("DisabledElementsManager - EnableAllKeys");
                        EnableAllKeys();
                    }
                    else
                    {
                        // A declined confirmation skips the refresh events; the finally block
                        // still releases the lock.
                        return;
                    }
                }
                else
                {
                    EnableButtonsSelection(functionParameter);
                    _enableDisableModeFunctionParameter = functionParameter;
                }

                _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.RefreshAbcAreas);
                _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.RefreshWindows);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets no sign that the mode did
                // not change.
                Trace.LogException(ex);
            }
            finally
            {
                if (Monitor.IsEntered(this))
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// A missing group or a missing id both give false.
        /// </summary>
        private bool IsDisabledElement(DisabledTypeElements.ElementType elementType, int idElement)
        {
            return _disabledTypesElements.SingleOrDefault(t => t.Type == elementType)?.Exists(idElement) ?? false;
        }

        /// <summary>
        /// Writes one log line per group, including groups left empty after their last id was
        /// re-enabled.
        /// </summary>
        private void LogSelectedElements()
        {
            _disabledTypesElements.Select(e => new { KeyType = e.Type.ToString(), e.ElementIds })
                .ToList().ForEach(e => Trace.Log("New disabled keys situation (key type " + e.KeyType + "): " + string.Join(", ", e.ElementIds)));
        }

        /// <summary>
        /// Clearing removes the groups themselves, so an empty list is saved and then broadcast as
        /// a complete situation.
        /// </summary>
        private void EnableAllKeys()
        {
            _disabledTypesElements.Clear();
            SaveDisabledTypeElementsStatus();
            BroadcastP2PDisabledKeysSituation();
        }

        private void EnableButtonsSelection(DisabledTypeElements.EnableDisableKeyFunctionParameter functionParameter)
        {
            Trace.Trc("DisabledElementsManager - Enable/Disable single elements");

            var blinkButton = CreateBlinkButton(functionParameter);

            _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.MakeKeyBlink, blinkButton);

            // refresh the tzbuttons
            _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null);
        }

        /// <summary>
        /// Describes the mode key, function 129, with BlinkTimer 500. For DoNothing, ButtonBlink is
        /// 0 and ButtonParameter is left out. For a mode value above DoNothing, ButtonBlink is 1
        /// and that value is sent as ButtonParameter.
        /// </summary>
        private static InterfaceInformation CreateBlinkButton(DisabledTypeElements.EnableDisableKeyFunctionParameter functionParameter)
        {
            var blinkButton = new InterfaceInformation(InformationIdentifiers.iiButton);
            blinkButton.AddInformation("ButtonBlink", (int)functionParameter > (int)DisabledTypeElements.EnableDisableKeyFunctionParameter.DoNothing ? 1 : 0);
            blinkButton.AddInformation("ButtonFunction", 129);
            blinkButton.AddInformation("BlinkTimer", 500);

            if (functionParameter != DisabledTypeElements.EnableDisableKeyFunctionParameter.DoNothing)
            {
                blinkButton.AddInformation("ButtonParameter", (int)functionParameter);
            }

            return blinkButton;
        }

        /// <summary>
        /// A key with an empty ArticleCode, or any real button, toggles its id under the element
        /// type of its function code. Only a fake button with an ArticleCode toggles
        /// FunctionParameter as an id in the Article group. Nothing is saved here;
        /// EnableDisableManager saves when the mode key is handled.
        /// </summary>
        private bool EnableDisableElement(KeyData keyData)
        {
            var functionParameter = keyData.FunctionParameter;

            if (String.IsNullOrEmpty(keyData.ArticleCode) || !keyData.IsFakeButton)
            {
                EnableDisableKey(keyData.FunctionCode, functionParameter);
            }
            else
            {
                EnableDisableArticle(functionParameter);
            }

            _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.InvalidateWindows, keyData.FunctionCode, keyData.FunctionParameter);

            return true;
        }

        /// <summary>
        /// Used during XML migration; an unknown function code in the old file throws here from the
        /// map indexer, and LoadDisabledElementsFromFile logs it.
        /// </summary>
        private DisabledTypeElements ConvertDisabledKeyRecordToDisabledElement(int keyDataTypeId, List<int> articleButtonIds)
        {
            return new DisabledTypeElements(_keyDataFunctionCodeAssociatedToManeageableElementType[keyDataTypeId], articleButtonIds);
        }

        private bool IsManagedType(int functionCode)
        {
            return _keyDataFunctionCodeAssociatedToManeageableElementType.Any(x => x.Key == functionCode);
        }

        /// <summary>
        /// Removes the id when the Article group holds it. Otherwise it adds the id to the group
        /// found by IsArticle, or creates a new Article group when there is none. The return after
        /// AddElement keeps a second group from being added.
        /// </summary>
        public void EnableDisableArticle(int idArticle)
        {
            if (IsDisabledElement(DisabledTypeElements.ElementType.Article, idArticle))
            {
                _disabledTypesElements.SingleOrDefault(x => x.IsArticle).ElementIds.Remove(idArticle);
            }
            else
            {
                var disabledTypeArticleButtons = _disabledTypesElements.SingleOrDefault(e => e.IsArticle);
                if (disabledTypeArticleButtons != null)
                {
                    disabledTypeArticleButtons.AddElement(DisabledTypeElements.ElementType.Article,
                        idArticle);
                    return;
                }

                _disabledTypesElements.Add(new DisabledTypeElements(DisabledTypeElements.ElementType.Article,
                    idArticle));
            }
        }

        /// <summary>
        /// Works on the stored list directly. When no group exists, one is created around
        /// disabledElementIds and added before the toggle, so the Add below lands in the state.
        /// Example: code 89, id 12 and no MenuButton group give a new group holding 12; a second
        /// press removes 12 and leaves the group empty.
        /// </summary>
        private void EnableDisableKey(int keyTypeId, int keyId)
        {
            var elementType = _keyDataFunctionCodeAssociatedToManeageableElementType[keyTypeId];

            try
            {
                // Search for the element type in the list of disabled type elements.
                var disabledTypeElement = _disabledTypesElements.SingleOrDefault(t => t.Type == elementType);

                // Get the list of disabled elements if it's not null; otherwise set an empty list.
                var disabledElementIds = disabledTypeElement?.ElementIds ?? new List<int>();

                if (disabledTypeElement == null) _disabledTypesElements.Add(new DisabledTypeElements(elementType, disabledElementIds));

                // Remove key from the list if it's disabled, and
                // add the key if it's enabled; 
                if (disabledElementIds.Contains(keyId))
                {
                    disabledElementIds.Remove(keyId);
                }
                else
                {
                    // An article key whose id is disabled in the Article group is re-enabled there
                    // instead of being added under ArticleButton; an ArticleButton group created
                    // just above stays behind empty.
                    if (elementType == DisabledTypeElements.ElementType.ArticleButton &&
                        IsDisabledElement(DisabledTypeElements.ElementType.Article, keyId))
                    {
                        EnableDisableArticle(keyId);
                        return;
                    }

                    disabledElementIds.Add(keyId);
                }
            }
            catch (Exception ex)
            {
                // Errors, such as SingleOrDefault throwing on a duplicate type, are logged, and
                // EnableDisableElement still returns true.
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Sends a get message carrying this instance's IP address, with no target address. The
        /// flag set before sending makes the next set message replace the local state even when it
        /// is not marked complete.
        /// </summary>
        public void GetP2PDisabledKeysSituation()
        {
            if (MSP == null) return;

            Trace.Trc("DEM - GetP2PDisabledKeysSituation");

            var doc = new XmlStringWriter();
            doc.WriteStartElement("disabled-articles-situation");
            doc.WriteElement("ip-address", MSP.LocalIPAddress);
            doc.WriteElement("get", true);
            doc.WriteEndElement();

            _newStatusSituationRequested = true;

            MSP.SendNotification(doc.ToString(), null, null);

            Trace.Trc("DEM - GetP2PDisabledKeysSituation - Sent notification"); 
        }

        /// <summary>
        /// Waits up to ten minutes (600000 ms) for the instance lock and drops the message if it
        /// cannot get it. Messages are also ignored while the mode is active, so peer state does
        /// not overwrite an active selection. The first child decides the branch: get is answered
        /// and set is applied.
        /// </summary>
        public void ProcessEnableDisableKeysSituationMsg(XmlNode doc)
        {
            Trace.Trc("DEM - ProcessEnableDisableKeysSituationMsg BEGIN\n{0}", doc.InnerXml);

            try
            {
                if (!Monitor.TryEnter(this, 600000)) return;
                Trace.Trc("DEM - ProcessEnableDisableKeysSituationMsg START");

                if (IsEnabled) return;

                XmlNode MainNode = doc.FirstChild;
                if (MainNode.SelectSingleNode("get") != null)
                {
                    ProcessGetSituationMessage(MainNode);
                }
                else if (MainNode.SelectSingleNode("set") != null)
                {
                    ProcessSetSituationMessage(MainNode);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                if (Monitor.IsEntered(this))
                    Monitor.Exit(this);
                Trace.Trc("DEM - ProcessEnableDisableKeysSituationMsg END");
            }
        }

        /// <summary>
        /// Replies only to the sender's ip-address, with a set message not marked complete, so a
        /// peer accepts it only while its own request flag is set. Nothing is sent if building the
        /// message failed or the address is missing.
        /// </summary>
        private void ProcessGetSituationMessage(XmlNode MainNode)
        {
            var situationMessage = BuildDisabledKeysSituationMessage(false);

            if (!string.IsNullOrEmpty(situationMessage))
            {
                var ipAddress = MainNode.SelectSingleNode("ip-address");
                if (ipAddress != null)
                {
                    Trace.TrcFull("Answer 'Keys' get request to {0}", ipAddress.InnerText);
                    MSP.SendNotification(situationMessage, null, ipAddress.InnerText);
                }
            }
        }

        /// <summary>
        /// A set message is applied only when this instance asked for it or the message has
        /// complete-situation true; otherwise it is dropped before any change. An accepted message
        /// first deletes the local files and clears the list, so the incoming content replaces the
        /// local state instead of merging with it.
        /// </summary>
        private void ProcessSetSituationMessage(XmlNode MainNode)
        {
            if (_newStatusSituationRequested)
            {
                ResetDisabledElementsStatus();
            }
            else
            {
                var completeSituation = MainNode.SelectSingleNode("complete-situation");

                if (completeSituation != null && Convert.ToBoolean(completeSituation.InnerText))
                {
                    ResetDisabledElementsStatus();
                }
                else return;
            }

            var disabledKeysNodeList = MainNode.SelectNodes("disabled-keys");

            // Any disabled-keys node marks the older XML message format. Without such nodes the
            // message falls through to the json-content branch.
            if (disabledKeysNodeList != null && disabledKeysNodeList.Count > 0)
            {
                ProcessOldSetSituationMessages(disabledKeysNodeList);
            }
            else
            {
                var jsonContent = MainNode.SelectSingleNode("json-content");

                // A null deserialization result becomes an empty list, so later Count and lookups
                // still work; a missing json-content node leaves the list cleared by the reset.
                if (jsonContent != null)
                    _disabledTypesElements = JsonConvert.DeserializeObject<List<DisabledTypeElements>>(jsonContent.InnerText)
                                             ?? new List<DisabledTypeElements>();
            }

            _newStatusSituationRequested = false;

            // An empty incoming state writes no file, and the reset has already deleted the files.
            // For example, a complete message with json-content [] leaves no DisabledElements.json
            // behind.
            if (_disabledTypesElements.Count > 0)
            {
                SaveDisabledTypeElementsStatus();
            }

            _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.RefreshAbcAreas);
            _coordinatorInterop.CoordinEvent(BLogic.BLogicEvents.RefreshWindows);
        }

        /// <summary>
        /// Each disabled-keys node names a function code in its key-type attribute and lists key-id
        /// children. Ids already present are skipped, so repeated nodes for one type add each id
        /// once. A missing key-type attribute or an unmanaged code throws, which ends the message
        /// in the handler of ProcessEnableDisableKeysSituationMsg.
        /// </summary>
        private void ProcessOldSetSituationMessages(XmlNodeList disabledKeysNodeList)
        {
            foreach (XmlNode node in disabledKeysNodeList)
            {
                if (node.Attributes == null) continue;

                var keyTypeId = SafeConvert.ToInt32(node.Attributes["key-type"].Value);
                var disabledTypeElement = _disabledTypesElements.SingleOrDefault(t => t.Type == _keyDataFunctionCodeAssociatedToManeageableElementType[keyTypeId]);
                var disabledElements = disabledTypeElement?.ElementIds;

                if (disabledElements == null)
                {
                    disabledElements = new List<int>();
                    _disabledTypesElements.Add(new DisabledTypeElements(_keyDataFunctionCodeAssociatedToManeageableElementType[keyTypeId], disabledElements));
                }

                XmlNodeList valueNodes = node.SelectNodes("key-id");

                if (valueNodes != null)
                    foreach (var keyId in valueNodes)
                    {
                        var newKeyId = Convert.ToInt32(((XmlNode)keyId).InnerText);
                        if (!disabledElements.Contains(newKeyId))
                        {
                            disabledElements.Add(newKeyId);
                        }
                    }
            }
        }


        /// <summary>
        /// Holds this instance's IP address, the set flag, complete-situation only when asked for,
        /// and the whole list as compact JSON. Any exception, including one from a null MSP, is
        /// logged and becomes a null result, which both senders check.
        /// </summary>
        private string BuildDisabledKeysSituationMessage(bool isCompleteSituation)
        {
            try
            {
                var doc = new XmlStringWriter();
                doc.WriteStartElement("disabled-articles-situation");
                doc.WriteElement("ip-address", MSP.LocalIPAddress);
                doc.WriteElement("set", true);
                if (isCompleteSituation)
                {
                    doc.WriteElement("complete-situation", true);
                }

                doc.WriteElement("json-content", JsonConvert.SerializeObject(_disabledTypesElements));
                doc.WriteEndElement();

                return doc.ToString();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends the full state marked complete with no target address, so receivers replace their
        /// state even when they did not ask for it. Called after a DoNothing mode change and after
        /// EnableAllKeys.
        /// </summary>
        private void BroadcastP2PDisabledKeysSituation()
        {
            var situationMessage = BuildDisabledKeysSituationMessage(true);

            if (!string.IsNullOrEmpty(situationMessage))
            {
                Trace.TrcFull("BroadcastP2PDisabledKeysSituation");
                MSP.SendNotification(situationMessage, null, null);
            }
        }

        /// <summary>
        /// Prefers the JSON file. If only the old XML file exists, its dictionary is converted into
        /// groups and saved, and the save deletes the XML file, so the migration runs once. Errors
        /// reading or parsing the JSON file are not caught here.
        /// </summary>
        public void LoadDisabledElementsFromFile()
        {
            var oldVersionExist = File.Exists(_disabledKeysFilePath);
            var newVersionExist = File.Exists(_disabledElementsfilePath);

            if (!newVersionExist && !oldVersionExist)
            {
                _disabledKeys.Clear();
                _disabledTypesElements.Clear();
            }

            if (newVersionExist)
            {
                using (StreamReader sr = new StreamReader(_disabledElementsfilePath))
                {
                    var s = sr.ReadToEnd();
                    _disabledTypesElements = JsonConvert.DeserializeObject<List<DisabledTypeElements>>(s)
                                             ?? new List<DisabledTypeElements>();
                }
            }
            else if (oldVersionExist)
            {
                try
                {
                    _disabledKeys = LoadDisabledKeysFromFile();

                    // Each dictionary entry becomes one group, typed by mapping its function code.
                    _disabledTypesElements = _disabledKeys
                        .Select(x => ConvertDisabledKeyRecordToDisabledElement(x.Key, _disabledKeys[x.Key]))
                        .ToList();

                    SaveDisabledTypeElementsStatus();
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the stored dictionary, or an empty one on failure. A null result shows a message
        /// and notifies plugins. An exception is logged instead, and the XML file is deleted so a
        /// broken file is not read again.
        /// </summary>
        private Dictionary<int, List<int>> LoadDisabledKeysFromFile()
        {
            Trace.Trc("DEM - LoadDisabledKeysFromXMLFile");

            try
            {
                var disabledKeynedKeys = Serializator.DeserializeFile<Dictionary<int, List<int>>>(_disabledKeysFilePath);

                if (disabledKeynedKeys != null)
                {
                    return disabledKeynedKeys;
                }

                _msgBoxManager.MsgInfo(Trl.T("Unable to load the disabled keys situation from file."), int.MaxValue);
                _pluginEventManager.DisabledKeysChange();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                try
                {
                    if (File.Exists(_disabledKeysFilePath))
                    {
                        File.Delete(_disabledKeysFilePath);
                    }
                }
                catch
                {
                    Trace.Trc("KeyStatusManager - Error LoadDisabledKeysFromFile");
                }
            }
            return new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Writes through a temporary file. It removes any stale temp file, writes the JSON to it,
        /// deletes the target and then moves the temp file into place, because File.Move does not
        /// overwrite an existing file. A failure while writing leaves the previous file in place.
        /// The old XML file is removed and plugins are notified only when every earlier step
        /// succeeded.
        /// </summary>
        private void SaveDisabledTypeElementsStatus()
        {
            Trace.Trc("DisabledElementsManager - START SaveDisabledTypeElementsStatus");
            try
            {
                if (File.Exists(_tmpFilePath))
                {
                    File.Delete(_tmpFilePath);
                }

                var json = JsonConvert.SerializeObject(_disabledTypesElements, _jsonSerializerSettings);

                File.WriteAllText(_tmpFilePath, json);

                if (File.Exists(_disabledElementsfilePath))
                {
                    File.Delete(_disabledElementsfilePath);
                }

                if (File.Exists(_tmpFilePath))
                {
                    File.Move(_tmpFilePath, _disabledElementsfilePath);
                }

                // Remove old xml file created from old manager version
                if (File.Exists(_disabledKeysFilePath))
                {
                    File.Delete(_disabledKeysFilePath);
                }

                _pluginEventManager.DisabledKeysChange();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
            }

            Trace.Trc("DisabledElementsManager - END SaveDisabledTypeElementsStatus");
        }

        /// <summary>
        /// Deletes the temp, JSON and old XML files, clears the list and notifies plugins; used
        /// before an accepted peer set message is applied. An exception is logged, and the caller
        /// goes on applying the message.
        /// </summary>
        private void ResetDisabledElementsStatus()
        {
            Trace.Trc("DEM - ResetDisabledElementsStatus");
            try
            {
                if (File.Exists(_tmpFilePath))
                {
                    File.Delete(_tmpFilePath);
                }

                if (File.Exists(_disabledElementsfilePath))
                {
                    File.Delete(_disabledElementsfilePath);
                }
                // Remove old xml file created from old manager version
                if (File.Exists(_disabledKeysFilePath))
                {
                    File.Delete(_disabledKeysFilePath);
                }

                _disabledTypesElements.Clear();

                _pluginEventManager.DisabledKeysChange();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
            }
        }
    }
}
