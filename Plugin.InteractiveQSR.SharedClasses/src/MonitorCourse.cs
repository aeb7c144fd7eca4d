/*
 * Course data attached to a monitor article: order, short identifier, immediate print flag, and
 * the called state and time, which MonitorArticle's constructor fills in. The class also acts as
 * an equality comparer that matches courses by CourseOrder and CourseIdentifier.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

using System;
using System.Collections.Generic;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class MonitorCourse : IEqualityComparer<MonitorCourse>
    {
        public int CourseOrder;
        public string CourseIdentifier;
        public bool Called;
        public bool Immediate;
        public DateTime? CalledTimestamp;
        

        public MonitorCourse()
        {
        }

        public MonitorCourse(DbCourse course)
        {
            this.CourseOrder = course.CourseOrder;
            this.Immediate = course.ImmediatePrint;
            // The identifier comes from the iqsr_short_indicator_text extra field and stays null
            // when that field is missing.
            this.CourseIdentifier = course.GetOtherFieldByname("iqsr_short_indicator_text")?.Value.ToString();
        }

        /// <summary>
        /// Two nulls are equal. A null and a course are not, since a null order never equals a real
        /// one. Two courses with order 2 and identifier "A" are equal.
        /// </summary>
        public bool Equals(MonitorCourse x, MonitorCourse y)
        {
            var courseOrderX = x?.CourseOrder;
            var courseOrderY = y?.CourseOrder;

            if (courseOrderX == courseOrderY)
            {
                return x?.CourseIdentifier == y?.CourseIdentifier;
            }

            return false;
        }

        public int GetHashCode(MonitorCourse obj)
        {
            return base.GetHashCode();
        }
    }
}
