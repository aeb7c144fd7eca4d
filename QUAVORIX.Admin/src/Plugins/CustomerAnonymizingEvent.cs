/*
 * Gives handlers both the original customer and the masked customer.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void CustomerAnonymizingEvent(DbCustomer originalCustomer, DbCustomer maskedCustomer);
