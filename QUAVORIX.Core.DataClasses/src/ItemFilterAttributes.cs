using System;

namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Marks a field with whether it is fiscally certified; the value is fixed at construction.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FiscalCertificationAttribute : Attribute
	{
        public bool FiscalCertification { get; protected set; }

		public FiscalCertificationAttribute(bool isCertified)
        {
            this.FiscalCertification = isCertified;
        }
	}

	/// <summary>
	/// Includes DB IDs needed to filter items by the ABC of their article/menu IDs
	/// </summary>
	public class ItemComplexFilterAttributesAbcClass
	{
		/// <summary>
		/// DB ID of selected ABC (from DbABCs)
		/// </summary>
		public int ABCID;
		/// <summary>
		/// DB-IDs of article IDs that belong to the selected ABC
		/// </summary>
		public int[] ArticleIDsABCs;
		/// <summary>
		/// DB-IDs of menu IDs that belong to the selected ABC
		/// </summary>
		public int[] MenuIDsABCs;
	}

	/// <summary>
	/// Used to filter items by custom attributes
	/// </summary>
	public class ItemComplexFilterAttributesCasesClass
	{
		/// <summary>
		/// DB-ID of the custom attribute cases
		/// </summary>
		public int CustomAttrCasesID;
		/// <summary>
		/// Selected custom attributes
		/// </summary>
		public DbCustomAttribute[] CustomAttributes;
	}
}
