/*
 * Printout modes for a production center, numbered 0 to 4, each with a Trl_T display text.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum ProductionCenterPrintout
    {
        [Trl_T("Do not print")]
        DoNotPrint = 0,
        /// <summary>
        /// The member names do not match their texts; CutAtEnd, for instance, is shown as printing
        /// all articles to one ticket.
        /// </summary>
        [Trl_T("Print all articles to one ticket")]
        CutAtEnd = 1,
        [Trl_T("Print all course articles to one ticket")]
        CutAtCourse = 2,
        [Trl_T("Print all articles (one ticket each)")]
        CutAtArticle = 3,
        [Trl_T("Print only the course callers.")]
        PrintOnlyCaller = 4
    }
}
