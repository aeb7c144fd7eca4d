/*
 * A plain mutable pair of strings, with public fields for key and value.
 */
namespace QUAVORIX.Utilities
{
	public class KeyValue
	{
		public string Key;

		public string Value;

		public KeyValue()
		{
		}
	}
}
