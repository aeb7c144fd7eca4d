namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// State of an article at its production centre, written with the transaction: not sent, sent,
    /// being prepared, cancelled after the centre was notified.
    /// </summary>
    public enum ProductionCenterStates
    {
        NULL,
        ENVOYE,
        EN_COURS,
        ANNULLE
    }
}
