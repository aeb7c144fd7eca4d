using System;

namespace QUAVORIX.Core.DataClasses
{
	[DbTable("courses")]
	public class DbCourse : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary>
		/// Database Identificator 
		/// </summary>

		[DbField("id")] 
		public int		ID;
		
		/// <summary>
		/// Course order
		/// </summary>

		[DbField("course_order", IsUniqueKeyMember =true)]
		public int CourseOrder;

		/// <summary>
		/// Course indicator text
		/// </summary>

		[DbField("indicator_text")] 
		public string IndicatorText;

		/// <summary>
		/// Caller text
		/// </summary>

		[DbField("caller_text")] 
		public string CallerText;

		/// <summary>
		/// Immediate print mode
		/// </summary>

		[DbField("immediate_print")]
		public bool ImmediatePrint;
	}
}
