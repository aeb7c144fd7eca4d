/*
 * Controls for the logo window: connection and mode flags, per-event and function buttons,
 * restricted mode and the shop and till caption.
 */
namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// Logo 窗体接口
    /// </summary>
    public interface ILogoForm
    {
        bool Online { get; set; }
        /// <summary>
        /// P2POnline and Training are write-only, so callers cannot read back the current value
        /// through this interface.
        /// </summary>
        bool P2POnline { set; }
        void SetLogoButton(LogoUserEvents logoEvent, string buttonText, bool visible);
        void SetLogoFunctionButton(QUAVORIX.Core.DataClasses.KeyData key, bool visible);
        bool Initializing { get; set; }
        bool Training { set; }
        bool DownloadBarVisible { get; set; }
        void EnableRestrictedMode(bool onlyHideExitButton);
        void ShowShopTill(string shopCode, string tillCode);
        void Show();
        void Hide();
        void Refresh();
    }
}
