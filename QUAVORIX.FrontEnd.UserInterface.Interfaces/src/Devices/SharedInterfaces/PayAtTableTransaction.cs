using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// Pay at Table Transaction Object
	/// </summary>
	public class PayAtTableTransaction
	{
		/// <summary>
		/// Item shown on a pay at table summary
		/// </summary>
		public class Item
		{
			/// <summary>
			/// Initialize an item instance
			/// </summary>
			public Item(string description, string amount)
			{
				// Amount stays as text, so any formatting is done before the item is built.
				this.Description = description;
				this.Amount = amount;
			}
			/// <summary>
			/// Description of the article
			/// </summary>
			public readonly string Description;
			/// <summary>
			/// Amount
			/// </summary>
			public readonly string Amount;
		}
		/// <summary>
		/// TableNumber
		/// </summary>
		public string TableNum;
		/// <summary>
		/// BillNum
		/// </summary>
		public int BillNum;
		/// <summary>
		/// Guests number
		/// </summary>
		public int Guests;
		/// <summary>
		/// Items
		/// </summary>
		public List<Item> Items = new List<Item>();
		/// <summary>
		/// Amount total
		/// </summary>
		public decimal TotalAmount;
		/// <summary>
		/// Amount to pay
		/// </summary>
		public decimal AmountToPay;
		/// <summary>
		/// Indicates if a tip is available
		/// </summary>
		public bool HasTip;
	}
}
