using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager
{
    /// <summary>
    /// There are the only two class that should use SystemTimeManager directly instead of BL.SystemTime.
    /// BLogic and DbHelper.General
    /// System time differences between client and server should not be considered. Only DBServer time centralized in SystemTime get/set property matters;
    /// </summary>
    public interface ISystemTimeManager
    {
        /// <summary>
        /// Gets the current fake system time date that will be used for date selection purposes and filtering
        /// fiscal close active business days.
        /// </summary>
        /// <remarks>
        /// It will throw an exception if no value has been assigned earlier. 
        /// This requires the application to force the user to choose a date the first time it gets first opened.
        /// </remarks>
        DateTime SystemTime { get; }

        /// <summary>
        /// Sets the fake system time mainly used for mocking day fractions. Now that legacy implementation is no longer
        /// available.
        /// </summary>
        /// <remarks>
        /// Not used anymore! The fake system time is obtained by End of day filter controls that
        /// were existing on the old BTouch interface as well as on the new 8"
        /// </remarks>
        /// <param name="dayFraction">The day fraction.</param>
        void SetFakeSystemTime(double dayFraction);

        /// <summary>
        /// Gets a date time and applies to it the time obtained starting from milliseconds passed from midnight.
        /// </summary>
        /// <remarks>
        /// Not used anymore! The fake system time is obtained by End of day filter controls that
        /// were existing on the old BTouch interface as well as on the new 8"
        /// </remarks>
        /// <param name="dayFraction">Milliseconds passed from midnight</param>
        void SetFakeSystemTimeFromMidnight(double dayFraction);

        /// <summary>
        /// Checks whether the current set system time falls between two times of the current day
        /// </summary>
        /// <remarks>
        /// Used from the command execution parsing to activate hidden buttons
        /// </remarks>
        /// <param name="day">The current day</param>
        /// <param name="startTime">The starting time</param>
        /// <param name="endTime">The ending time</param>
        /// <returns>True if the current system time falls between the two passed times of the day</returns>
        bool IsNowInPeriod(Days day, int startTime, int endTime);
    }

}
