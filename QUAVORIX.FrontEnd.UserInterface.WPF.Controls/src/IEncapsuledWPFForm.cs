namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    /// <summary>
    /// Marks a WPF user control shown as a till window inside a Windows Forms container form; only
    /// such controls take the skin (SkinHelperWPF).
    /// </summary>
    public interface IEncapsuledWPFForm
    {
    }
}
