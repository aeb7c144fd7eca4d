/*
 * Declares two enums for profit center handling, attaching an English caption to each member
 * through Trl_T attributes from QUAVORIX.Translation.
 */
using QUAVORIX.Translation;

namespace Plugin.ProfitCenters.Shared
{
    /// <summary>
    /// Scope a profit center function applies to: the whole transaction, following articles, the
    /// selected article, or until the next change.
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

    /// <summary>
    /// Values are explicit and not contiguous, so each member keeps its fixed number whatever the
    /// declaration order.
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
}
