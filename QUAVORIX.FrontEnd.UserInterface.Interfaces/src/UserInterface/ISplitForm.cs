/*
 * Exposes two transaction list boxes, numbered 1 and 2, each with guest, total and item quantity
 * labels, and buttons for moving items, amounts and guests between them. SetupForm prepares the
 * form. Every control is get-only, so callers cannot replace it.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface ISplitForm
    {
        IPosListBox lbTrans1 { get; }
        IPosListBox lbTrans2 { get; }
        ILabel lblGuests1 { get; }
        ILabel lblGuests2 { get; }
        IPosButton btnMoveRight { get; }
        IPosButton btnMovePartiallyRight { get; }
        IPosButton btnMoveRightAll { get; }
        IPosButton btnMoveLeft { get; }
        IPosButton btnMoveGuestsRight { get; }
        ILabel lblTotal1 { get; }
        ILabel lblTotal2 { get; }
        ILabel lblItemQty2 { get; }
        ILabel lblItemQty1 { get; }
        IPosButton btnMoveGuestsLeft { get; }
        IPosButton btnMoveAmountRight { get; }
        void SetupForm();
    }
}
