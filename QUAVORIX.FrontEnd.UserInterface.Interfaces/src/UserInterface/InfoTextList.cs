/*
 * Holds info-text details in a list sorted by PanelInfoKey, which groups them by operation, then
 * parameter, then ID. GetDetailsForEvent maps a user-interface event to an info-text operation,
 * then walks the sorted keys to collect that operation's block, filtering by the caller's
 * parameter for some operations.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Specifies a collection of InfoTexts necessary to fill a dock of an interface
    /// </summary>
    public class InfoTextList : SortedList<PanelInfoKey, DbInfoTextDetail>
    {

        private DbInfoTextDetail.InfoTextOperations ConvertEventID(InformationEvents eventIdentifier)
        {
            switch (eventIdentifier)
            {
                case InformationEvents.ArticleSale:
                    return DbInfoTextDetail.InfoTextOperations.ArticleSale;
                case InformationEvents.CustomerRead:
                    return DbInfoTextDetail.InfoTextOperations.CustomerRead;
                case InformationEvents.InitTransaction:
                    return DbInfoTextDetail.InfoTextOperations.InitTransaction;
                case InformationEvents.Login:
                    return DbInfoTextDetail.InfoTextOperations.Login;
                case InformationEvents.Logout:
                    return DbInfoTextDetail.InfoTextOperations.Logout;
                case InformationEvents.PaymentAdd:
                    return DbInfoTextDetail.InfoTextOperations.PaymentAdd;
                case InformationEvents.ShowTotal:
                    return DbInfoTextDetail.InfoTextOperations.ShowTotal;
                case InformationEvents.ArticleGroupSale:
                    return DbInfoTextDetail.InfoTextOperations.ArticleGroupSale;
                case InformationEvents.MenuSale:
                    return DbInfoTextDetail.InfoTextOperations.MenuSale;
                default:
                    // Unmapped events become -1 cast to the enum, so they match only keys whose
                    // operation holds that same value.
                    return (DbInfoTextDetail.InfoTextOperations)(-1);
            }
        }
        /// <summary>
        /// Retrieves all entries matching an event
        /// </summary>
        /// <param name="eventIdentifier"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<DbInfoTextDetail> GetDetailsForEvent(InformationEvents eventIdentifier, object param)
        {
            var operation = this.ConvertEventID(eventIdentifier);
            System.Collections.Generic.List<DbInfoTextDetail> list = new System.Collections.Generic.List<DbInfoTextDetail>();
            // Because keys sort by operation first, matching keys are contiguous; once a match has
            // been seen, the first key that doesn't match ends the scan early.
            bool seekFinished = false;
            foreach (PanelInfoKey key in this.Keys)
            {
                if (key.InfoTextOperation == operation)
                {
                    DbInfoTextDetail info = this[key];
                    switch (operation)
                    {
                        case DbInfoTextDetail.InfoTextOperations.CustomerRead:
                        case DbInfoTextDetail.InfoTextOperations.PaymentAdd:
                        case DbInfoTextDetail.InfoTextOperations.ArticleGroupSale:
                        case DbInfoTextDetail.InfoTextOperations.MenuSale:
                            // param is unboxed as int here, so for these operations it must be a
                            // boxed int; null or another type throws. Example: a key with
                            // parameter 5 is added only when param is 5.
                            if (key.OperationParameter == (int)param)
                            {
                                list.Add(info);
                            }
                            break;
                        case DbInfoTextDetail.InfoTextOperations.ArticleSale:
                            // ArticleSale entries with UseDetailImage are taken whatever their
                            // parameter, but the cast runs first, so param must still be an int.
                            if ((key.OperationParameter == (int)param) || info.UseDetailImage)
                            {
                                list.Add(info);
                            }
                            break;
                        // Login, Logout, InitTransaction and ShowTotal ignore param and return
                        // every entry of their operation.
                        default:
                            list.Add(info);
                            break;
                    }
                    seekFinished = true;
                }
                else if (seekFinished)
                    break;
            }
            // Results come in key order, by parameter and then by ID.
            return list;
        }
    }
}
