using System;

namespace QUAVORIX.Core.DataClasses
{
	//============================================================================
	/// <summary>
	/// Decorative elements
	/// (Overview)
	/// </summary>

	[DbTable("decorative_elements")]
	public class DbDecorativeElement : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary> 
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int ID;

		/// <summary>
		/// Hall identifier
		/// </summary>

		[DbField("hall_id")]
		public int HallID;

		/// <summary>
		/// Icon identifier
		/// </summary>

		[DbField("icon_id")]
		public int IconID;

		/// <summary>
		/// Flag is pattern or not
		/// </summary>
		[DbField("is_pattern")]
		public bool IsPattern;

		/// <summary>
		/// X table position
		/// </summary>

		[DbField("position_x")]
		public int X;
		
		/// <summary>
		/// Y table position
		/// </summary>
		
		[DbField("position_y")]
		public int Y;

		/// <summary>
		/// Element width
		/// </summary>

		[DbField("position_width")]
		public int Width;

		/// <summary>
		/// Element height
		/// </summary>

		[DbField("position_height")]
		public int Height;
	}
}
