/*
 * Defines the profit center plugin's key codes and function domains, and pairs each member with an
 * English caption through a Trl_T attribute from the translation library.
 */
using QUAVORIX.Translation;

namespace Plugin.ProfitCenters.Shared
{
    /// <summary>
    /// Values are set explicitly and are not in sequence, so reordering the members leaves each
    /// integer unchanged.
    /// </summary>
    public enum KeyCodes
    {
        [Trl_T("Profit Centers: Set current profit center")]
        SetProfitCenter = 500,
        [Trl_T("Profit Centers: Choose current profit center")]
        ChooseProfitCenter = 501,
        [Trl_T("Profit Centers: Set current activity")]
        SetActivity = 2411,
        [Trl_T("Profit Centers: Choose current activity")]
        ChooseActivity = 2412,
        [Trl_T("Profit Centers: Change Profit Center for selected article")]
        ChangeProfitCenter = 2311,
        [Trl_T("Profit Centers: Switch Profit Center View")]
        SwitchView = 2312
    }

    /// <summary>
    /// WholeTransaction is 0, so it is the default value of this enum.
    /// </summary>
    public enum FunctionDomain
    {
        [Trl_T("On whole transaction")]
        WholeTransaction = 0,

        [Trl_T("On following articles")]
        FollowingArticles = 1,

        [Trl_T("On selected article")]
        SelectedArticle = 2,

        [Trl_T("Until next change")]
        UntilNextChange = 3
    }
}
