/*
 * The handler gets the change amounts and may set ref showChangeDialog and changeMsg.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeShowChangeDialog(decimal cashChange, TransPayment[] currencyChanges, ref bool showChangeDialog, ref string changeMsg);
}
