/*
 * Holds one function's name and description, a Boolean flag, whether its occurrences are limited,
 * and an optional maximum.
 */
namespace QUAVORIX.Admin.Components
{
	public class Permission
	{
		public string FunctionName;
		public string Description;
		public bool Boolean;
		public bool LimitedOccurrences;
		/// <summary>
		/// The constructor leaves this null.
		/// </summary>
		public int? MaxOccurrences;

		public Permission(string functionName, string description, bool boolean, bool limitedOccurrences = false)
		{
			this.FunctionName = functionName;
			this.Description = description;
			this.Boolean = boolean;
			this.LimitedOccurrences = limitedOccurrences;
		}
	}
}
