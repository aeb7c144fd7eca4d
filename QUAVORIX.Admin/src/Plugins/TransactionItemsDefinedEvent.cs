/*
 * Passes a mutable dictionary of item descriptions to handlers.
 */
using System.Collections.Specialized;

namespace QUAVORIX.Admin.Plugins;

public delegate void TransactionItemsDefinedEvent(ListDictionary itemDescriptions);
