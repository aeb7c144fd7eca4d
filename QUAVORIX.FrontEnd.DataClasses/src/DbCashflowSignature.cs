/*
 * Builds and stores the signature of a cashflow and chains each signature to the one before it.
 * The cashflow constructor records the cashflow, marks whether a previous signature exists and
 * copies that signature's text and id. It then turns the cashflow into a comma-separated string
 * and passes it to the supplied delegate, whose result becomes Signature. The previous signature's
 * text is inside the signed string, so each signature depends on the whole chain before it. Sign
 * is the entry point that attaches the new object to the cashflow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("cashflow_signatures")]
	public class DbCashflowSignature : LocalDBClassBase
	{
		#region Db Fields

		public const string TblName = "cashflow_signatures";

		public const string FldNameId = "id";
		[DbField("id")]
		public int Id;

		public const string FldNameCashflowId = "cashflow_id";
		[DbField("cashflow_id")]
		public int CashflowId;

		public const string FldNameFirstSignature = "is_first_signature";

		public const string FldNamePreviousSignatureId = "previous_signature_id";
		[DbField("previous_signature_id", Nullable = true)]
		public int PreviousSignatureId;

		public const string FldNamePreviousSignature = "previous_signature";
		[DbField("previous_signature", Nullable = true)]
		public string PreviousSignature;

		public const string FldNameSignature = "signature";
		[DbField("signature")]
		public string Signature;

		public const string FldNameDataToSign = "signed_token";
		/// <summary>
		/// Filled as a side effect of GenerateDataToSign, so it holds the last string built; a null
		/// VAT list leaves it unchanged.
		/// </summary>
		[DbField("signed_token")]
		private string _dataToSign;

		/// <summary>
		/// Stores OuiNon.Non for a first signature and OuiNon.Oui otherwise (see IsFirstSignature).
		/// Because of this initializer, a new object reads as not first until the property is set.
		/// This raw string, not the bool, goes into the signed data.
		/// </summary>
		[DbField("is_first_signature")]
		private string _isFirstSignature = OuiNon.Oui.ToCharString();

		#endregion Db Fields

		/// <summary>
		/// Set only by the cashflow constructor. GenerateDataToSign reads the totals, date and
		/// UniqueId from it, so on an object built with the parameterless constructor a non-null
		/// VAT list makes that call throw.
		/// </summary>
		private DbCashflow signedCashflow;

		#region Init
		public DbCashflowSignature()
		{
		}

		public DbCashflowSignature(DbCashflow cashflow, DbCashflowSignature latestSignature, DelegateGetDigitalSignature getSignature)
		{
			// Must come first, because GenerateDataToSign at the end of the constructor reads this
			// field.
			signedCashflow = cashflow;

			// Set before signing because the flag and PreviousSignature are both inside the signed
			// string. For a first signature PreviousSignature stays null and enters the string as
			// an empty last field.
			IsFirstSignature = latestSignature == null;

			if (!IsFirstSignature)
			{
				PreviousSignature = latestSignature.Signature;
				PreviousSignatureId = latestSignature.Id;
			}

			Signature = getSignature(GenerateDataToSign(cashflow));
		}
		#endregion

		/// <summary>
		/// Replaces cashflow.CashFlowSignature with a new object; latestSignature is null for the
		/// first signature in a chain.
		/// </summary>
		public static void Sign(DbCashflow cashflow, DbCashflowSignature latestSignature, DelegateGetDigitalSignature getSignature)
		{
			Debug.Trace.Assert(cashflow != null, "I need a cashflow to sign!");

			cashflow.CashFlowSignature = new DbCashflowSignature(cashflow, latestSignature, getSignature);
		}

		public bool IsFirstSignature
		{
			get { return _isFirstSignature == OuiNon.Non.ToCharString(); }
			set
			{
				_isFirstSignature = value ?
				OuiNon.Non.ToCharString() :
				OuiNon.Oui.ToCharString();
			}
		}

		#region Hash args factory
		private string FormatForSignature(bool IsFirstSignature)
		{
			return IsFirstSignature ? "1" : "0";
		}

		/// <summary>
		/// Math.Round on decimal rounds half to even on the cents, so 12.345 becomes 1234 and
		/// 12.355 becomes 1236. The VAT lines below are truncated instead.
		/// </summary>
		private string FormatForSignature(decimal num)
		{
			return Math.Round(num * 100, 0).ToString();
		}

		private string FormatForSignature(DateTime datetime)
		{
			return datetime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		}
		#endregion

		/// <summary>
		/// Takes only the VAT lines and the type from the argument; the amounts, date and UniqueId
		/// come from the cashflow held since construction. A null argument gives an empty string.
		/// </summary>
		public string GenerateDataToSign(DbCashflow cashflowToSign)
		{
			return GenerateDataToSign(cashflowToSign?.CashFlowVATDetails , cashflowToSign?.CashflowType);
		}

		[Obsolete("Use overloaded version of this method")]
		public string GenerateDataToSign(List<DbCashflowVAT> vats, DbCashflow.CashflowTypes? cashflowType = null)
		{
			// Returns before signedCashflow or _dataToSign is touched, so the delegate is asked to
			// sign an empty string.
			if (vats == null)
				return string.Empty;
			
			if (cashflowType == null)
				cashflowType = DbCashflow.CashflowTypes.NotAvailable;

			List<string> args = new List<string>();

			// Args Order Matters!!!
			List<string> rates = new List<string>();
			string vatRatesAndAmountsString;

			if (vats != null)
			{
				// Each line becomes rate:amount in hundredths, truncated toward zero, e.g. 20 on
				// 12.349 gives 2000:1234 and 5.5 on -3.999 gives 0550:-399. Entries keep the list
				// order, so reordering the list changes the signature.
				foreach (var vat in vats)
				{
					var rate = (long)Math.Truncate(vat.VATPercent * 100);
					var amt = (long)Math.Truncate(vat.GrossAmount * 100);

					rates.Add(string.Format(CultureInfo.InvariantCulture, "{0:0000}", rate).Replace(".", "") + ":" + string.Format(CultureInfo.InvariantCulture, "{0:0}", amt).Replace(".", ""));
				}
			}

			// An empty list yields an empty first field.
			vatRatesAndAmountsString = string.Join("|", rates);

			args.Add(vatRatesAndAmountsString);
			args.Add(FormatForSignature(signedCashflow.TotalGrossAmount));
			args.Add(FormatForSignature(signedCashflow.TotalGrossAmountExcludingReversals));
			args.Add(FormatForSignature(signedCashflow.CreationDate));
			args.Add(signedCashflow.UniqueId);
			args.Add(_isFirstSignature);
			args.Add(PreviousSignature);



			// Nulls become empty fields and spaces become underscores, then the seven fields are
			// joined with commas in the order above; a first signature ends with an empty field
			// after the last comma.
			_dataToSign = args.Select(i => i ?? "").Select(i => i.Replace(" ", "_"))
				.Aggregate((a, b) => a + "," + b);

			return _dataToSign;
		}

		/// <summary>
		/// Receives the string to sign and returns the text that the constructor stores in
		/// Signature.
		/// </summary>
		public delegate string DelegateGetDigitalSignature(string stringToSign);
	}
}
