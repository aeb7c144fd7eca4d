/*
 * Reports sale and stock article IDs, with the owning form, after a stock update.
 */
using System.Windows.Forms;

namespace QUAVORIX.Admin.Plugins;

public delegate void StockConnectorUpdatedStockEvent(Form owner, int saleArticleID, int stockArticleID);
