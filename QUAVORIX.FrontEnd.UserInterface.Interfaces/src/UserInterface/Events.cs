/*
 * Delegate types for UI callbacks; ListBoxClickEvent identifies an item by both its till ID and
 * its item ID.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    public delegate void AddCustomerEvent(object cardInfo);
    public delegate void KeyClickEvent(string transactionKey);
    public delegate void ListBoxClickEvent(int itemTillID, int itemID);
    public delegate void SimpleEvent();
}
