/*
 * Builds payment totals: credit card amounts are summed per ID, voucher quantities are counted per
 * ID and face amount, and voucher barcodes are recorded so a repeated barcode can be detected. The
 * public Add methods pass the object's own lists to private helpers that find an entry or create
 * it.
 */
using System;
using System.Collections.Generic;

namespace Plugin.SyneTra.SharedClasses
{
	[Serializable]
	public class CreditCardCounter
	{
		public int ID;
		public decimal Amount;
	}

	[Serializable]
	public class VoucherCounter
	{
		public int ID;
		public decimal Amount;
		public int Quantity;
	}

    [Serializable]
    public class PaymentData
	{
        public bool IgnoreVouchers;
        public bool IgnoreCreditCards;
		/// <summary>
		/// True only when both ignore flags are set.
		/// </summary>
		public bool IgnoreAllCounters { get { return IgnoreVouchers && IgnoreCreditCards; } }
        public readonly List<string> VoucherBarcodes = new List<string>();
        public readonly List<VoucherCounter> Vouchers = new List<VoucherCounter>();
		public readonly List<CreditCardCounter> CreditCards = new List<CreditCardCounter>();

		public void AddVoucher(int id, decimal amount, int quantity)
		{
			AddVoucher(Vouchers, id, amount, quantity);
		}

		public void AddCreditCard(int id, decimal amount)
		{
			AddCreditCard(CreditCards, id, amount);
		}

		private void AddCreditCard(List<CreditCardCounter> list, int id, decimal amount)
		{
			CreditCardCounter item = null;
			foreach (CreditCardCounter per in list)
			{
				if (per.ID == id)
				{
					item = per;
					break;
				}
			}
			if (item == null)
			{
				item = new CreditCardCounter();
				item.ID = id;
				list.Add(item);
			}
			// Amounts for one ID add up, so 12.50 then 7.50 for ID 3 gives one entry of 20.00.
			item.Amount += amount;
		}

		private void AddVoucher(List<VoucherCounter> list, int id, decimal amount, int quantity)
		{
			VoucherCounter item = null;
			foreach (VoucherCounter per in list)
			{
				// Matching on ID and amount keeps vouchers of ID 5 at 10 and 20 as separate
				// entries, so the amount is assigned rather than summed.
				if (per.ID == id && per.Amount == amount)
				{
					item = per;
					break;
				}
			}
			if (item == null)
			{
				item = new VoucherCounter();
				item.ID = id;
				list.Add(item);
			}
			item.Amount = amount;
			item.Quantity += quantity;
		}

		/// <summary>
		/// Returns true and stores the barcode the first time it appears; any later call with the
		/// same case-sensitive barcode returns false.
		/// </summary>
		public bool CheckBarcode(string barcode)
		{
			bool result = true;
			if (VoucherBarcodes.Contains(barcode))
			{
				result = false;
			}
			else
			{
				VoucherBarcodes.Add(barcode);
			}
			return result;
		}
	}
}
