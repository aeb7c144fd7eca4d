namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Column positions in the row of the StatNumBills query that the invoice count correction
    /// (invoices less credit notes) edits. That query counts no credit notes, so each pair points
    /// at one of its zero prepay placeholder columns (amount_prepay_nonfiscal 5, _fiscal 11,
    /// _invoices 17, _invoicebills 23, _receipts 29), which the StatNumBillsPrepay values then
    /// overwrite: the correction leaves the counts as they are.
    /// </summary>
    public enum FieldNumberStatNumBills
    {
        MENUS_FATTURE = 5,
        MENUS_NC = 5,
        MENUS_SUM_OF_PERSONS_FATTURE = 11,
        MENUS_SUM_OF_PERSONS_NC = 11,
        ARTICLES_FATTURE = 17,
        ARTICLES_NC = 17,
        GROUPVAT_FATTURE = 23,
        GROUPVAT_NC = 23,
        TAX_FATTURE = 29,
        TAX_NC = 29,
    }
}
