namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Undefined is 0, the default value, so an unset identifier maps to it.
    /// </summary>
    public enum InformationIdentifiers
    {
        /// <summary>
        /// Order sets the numeric values; append new members at the end to keep stored or exchanged
        /// values stable.
        /// </summary>
        Undefined,
        CurrentOperator,
        Subtotal,
        ArticlesCount,
        CurrentCourse,
        AmountToPay,
        Payments,
        CurrentTable,
        CurrentPricelevel,
        CustomerInfo,
        ConnectAndSend,
        OnlineOffline,
        PromotionSuggestedSale,
        Plugin,
        VATInfo,
        SplitDivideInfo,
        Button,
        SelectedArticleInfo,
        CurrentShop,
        CurrentTill,
        CurrentSeatNumber,
        CurrentGuestsNumber,
        HandheldLevels,
        SelectedArticleExtendedInfo,
        ComputerName,
        SubtotalWithoutTax,
        SoftwareVersion,
        TableOwner,
        ButtonBlink,
        ButtonBlink_DataField,
        ButtonCustomParams,
        ButtonFunctionActivation,
        SuggestedSaleInfo,
        ui_generic_info,
        BarItems,
        Navigation,
        LineDisplay,
        PaymentsLast,
        ScalePriceAndTare,
        Text,
        Total,
        TransactionCounter,
        TransactionTotalInformation,
        iiButton = Button,
        Course = CurrentCourse,
        Customer = CustomerInfo,
        Guest = CurrentGuestsNumber,
        Seat = CurrentSeatNumber,
        Shop = CurrentShop,
        Till = CurrentTill,
        Operator = CurrentOperator,
        Pricelevel = CurrentPricelevel,
        Table = CurrentTable,
        TotalNoVat = SubtotalWithoutTax,
        VAT = VATInfo,
        Version = SoftwareVersion,
        OnlineStatus = OnlineOffline,
        ConnectSendStatus = ConnectAndSend,
        TransactionArticleSelected = SelectedArticleInfo,
        TransactionSplitInformation = SplitDivideInfo
    }
}
