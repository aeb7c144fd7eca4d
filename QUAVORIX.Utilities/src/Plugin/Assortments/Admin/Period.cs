/*
 * Represents a closed date range and tests dates and other ranges against it, either singly or
 * across a list. The constructor takes object arguments so that null can mean open-ended: a null
 * start becomes DateTime.MinValue and a null end becomes DateTime.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.Assortments.Admin
{
	public class Period
	{
		#region Properties
		public DateTime Start { get; private set; }
		public DateTime End { get; private set; }
		#endregion


		public Period(object start, object end)
		{
			if (start == null) start = DateTime.MinValue;
			if (end == null) end = DateTime.MaxValue;

			// Any non-null argument that is not a boxed DateTime, such as DBNull or a string,
			// raises ArgumentException. An end before the start raises
			// ArgumentOutOfRangeException.
			if (start is DateTime && end is DateTime)
			{
				Start = (DateTime)start;
				End = (DateTime)end;
				if (End < Start) throw new ArgumentOutOfRangeException("'from' date must be before 'to' date");
			}
			else throw new ArgumentException();
		}

		public TimeSpan Span 
		{
			get
			{
				return End - Start;
			}
		}

		public bool Contains(DateTime d)
		{
			// Both bounds are inclusive, so a date equal to End counts as contained.
			return Start <= d && End >= d;
		}
		public bool OverlapsWith(Period p)
		{
			// Ranges that only touch, where one ends exactly when the other starts, count as
			// overlapping.
			return p.End >= Start && p.Start <= End;
		}

		public static bool AnyContains(IEnumerable<Period> periodsList, DateTime d)
		{
			// A null or empty list returns false. The list may be enumerated several times.
			return periodsList != null && periodsList.Count() > 0 && periodsList.Where(p => p.Contains(d)).FirstOrDefault() != null;
		}
		public static bool AllContain(IEnumerable<Period> periodsList, DateTime d)
		{
			return periodsList != null && periodsList.Count() > 0 && periodsList.Where(p => p.Contains(d)).Count() == periodsList.Count();
		}
		public static bool AnyOverlaps(IEnumerable<Period> periodsList, Period p)
		{
			return periodsList != null && periodsList.Count() > 0 && periodsList.Where(e => e.OverlapsWith(p)).FirstOrDefault() != null;
		}
	}
}
