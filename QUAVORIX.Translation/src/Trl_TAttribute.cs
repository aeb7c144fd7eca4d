/*
 * Marks a field with the source text that TrlEnum translates in place of the member's name.
 */
using System;

namespace QUAVORIX.Translation
{
	[AttributeUsage(AttributeTargets.Field)]
	public class Trl_TAttribute : Attribute
	{
		public string Translation { get; protected set; }

		public Trl_TAttribute( string translation ) { Translation = translation; }
	}
}
