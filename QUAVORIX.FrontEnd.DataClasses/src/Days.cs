/*
 * Day selections: values 1 to 7 are single days and 8 to 10 are day ranges, each with a Trl_T
 * display text.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum Days
    {
        [Trl_T("Monday")]
        Monday = 1,
        [Trl_T("Tuesday")]
        Tuesday = 2,
        [Trl_T("Wednesday")]
        Wednesday = 3,
        [Trl_T("Thursday")]
        Thursday = 4,
        [Trl_T("Friday")]
        Friday = 5,
        [Trl_T("Saturday")]
        Saturday = 6,
        [Trl_T("Sunday")]
        Sunday = 7,
        /// <summary>
        /// This is not a Flags enum, so the range members are separate values and cannot be built
        /// by combining single days bitwise.
        /// </summary>
        [Trl_T("From Monday to Friday")]
        MondayToFriday = 8,
        [Trl_T("Saturday and Sunday")]
        Weekend = 9,
        [Trl_T("From Monday to Sunday")] 
        Everyday = 10
    }
}
