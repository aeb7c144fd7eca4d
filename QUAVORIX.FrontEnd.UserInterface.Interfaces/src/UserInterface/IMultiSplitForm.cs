/*
 * Contract for a form that shows several transactions side by side, each identified by a string
 * transaction key used to fetch its list box and its total and guest labels. Callers wire
 * behaviour by assigning delegates to the set-only properties, and GetTransactionListBox also
 * reports a flag through isNew.
 */
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface IMultiSplitForm
    {
        IPosListBox GetTransactionListBox(string transactionKey, out bool isNew);
        ILabel GetTransactionLblTotal(string transactionKey);
        ILabel GetTransactionLblGuests(string transactionKey);
        IPosButton btnFractionateItem { get; }
        IPosButton btnBreakupMenu { get; }
        IPosButton btnCreateSeatsBills { get; }
        IPosButton btnMoveSeat { get; }
        IPosButton btnDivideIntoBills { get; }
        IPosButton btnCreateTransaction { get; }
        IPosButton btnScrollListBoxLeft { get; }
        IPosButton btnScrollListBoxRight { get; }
        IPosButton btnDelete { get; }
        /// <summary>
        /// Because these delegate properties have no getter, they accept plain assignment only; +=
        /// and -= do not compile, since compound assignment needs a getter.
        /// </summary>
        ListBoxClickEvent ListBoxClick { set; }
        KeyClickEvent ListBoxMouseClick { set; }
        KeyClickEvent AddGuestClick { set; }
        KeyClickEvent RemoveGuestClick { set; }
        KeyClickEvent SelectAllClick { set; }
        KeyClickEvent SelectTransactionClick { set; }
        SimpleEvent FormRefresh { set; }
        void SetupForm();
        void SelectListBox(string transactionKey);
        void RefreshForm(string grantVisibleTransactionKey);
        void RemoveTransaction(string transactionKey);
        void ScrollListBoxes(int scroll);
        AddCustomerEvent AddCustomer { set; }
        SimpleEvent OnShow { set; }
    }
}
