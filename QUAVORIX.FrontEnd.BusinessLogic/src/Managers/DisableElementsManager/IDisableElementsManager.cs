using System.Collections.Generic;
using System.Xml;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DisableElementsManager
{
    /// <summary>
    /// Used to disable keys on the cash desk.
    /// Disabling key functions prevent cashier to see the functions
    /// and execute them.
    /// </summary>
    public interface IDisableElementsManager
    {
        /// <summary>
        /// Determines if the manager is enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Gets or sets the <see cref="MessageServiceProcessor"/> instance used for returning the Disabled articles.
        /// </summary>
        MessageServiceProcessor MSP {get;set;}

        /// <summary>
        /// Get the disabled keys belong to the given key type id.
        /// </summary>
        /// <param name="keyTypeId"></param>
        /// <param name="includeArticleTypeElementsForBackwardCompatibility">if true, include also the old settings for backward compatibility (if any)</param>
        List<int> GetDisabledElementsByType(int keyTypeId, bool includeArticleTypeElementsForBackwardCompatibility = false);

        /// <summary>
        /// Get the disabled keys belong to the given key type id.
        /// </summary>
        /// <param name="keyTypeId"></param>
        /// <returns></returns>
        [System.Obsolete("This method is obsolete. Use GetDisabledElementsByType instead.")]
        List<int> GetDisabledKeys(int keyTypeId);

        /// <summary>
        /// Determines whether the key specified by its function code and key id
        /// is disabled or not.
        /// </summary>
        /// <param name="functionCode"></param>
        /// <param name="idElement"></param>
        /// <returns></returns>
        bool IsDisabledElement(int functionCode, int idElement);
        /// <summary>
        /// Determines whether the key is disabled or not.
        /// 
        /// Article ean code is still used in this context for platform compatibility.
        /// </summary>
        /// <param name="article"></param>
        /// <returns></returns>
        bool IsDisabledArticle(DbArticle article);
        /// <summary>
        /// Enable or disable a list of articles.
        /// </summary>
        /// <param name="idArticle"></param>
        void EnableDisableArticle(int idArticle);

        /// <summary>
        /// Determines whether the key is disabled or not.
        /// 
        /// Article ean code is still used in this context for platform compatibility.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        bool IsDisabledElement(KeyData keyData);
        /// <summary>
        /// Determines whether a plugin event should be skipped.
        /// </summary>
        /// <param name="keydata"></param>
        bool SkipPluginEventProcessKey(KeyData keydata);
        /// <summary>
        /// Executes functions associated to a key only if the key is not disabled.
        /// 
        /// Article ean code is still used in this context for platform compatibility.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        bool TryToProcessKeyPressed(KeyData keyData);

        /// <summary>
        /// Check if the selected key has associated some function
        /// 
        /// Article ean code is still used in this context for platform compatibility.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        bool HasFunctionsToExecute(KeyData keyData);

        /// <summary>
        /// Wait until ean is added before sort action.
        /// 
        /// Article ean code is still used in this context for platform compatibility.
        /// </summary>
        /// <param name="keyData"></param>
        void SetEnableDisableKeysMode(KeyData keyData);
        /// <summary>
        /// Get the already disabled Keys from the server.
        /// </summary>
        void GetP2PDisabledKeysSituation();
        /// <summary>
        /// Try to re-apply what is already disabled in other cash desk.
        /// </summary>
        /// <param name="doc"></param>
        void ProcessEnableDisableKeysSituationMsg(XmlNode doc);
        /// <summary>
        /// Load disabled articles file after restart.
        /// </summary>
        void LoadDisabledElementsFromFile();

    }
}
