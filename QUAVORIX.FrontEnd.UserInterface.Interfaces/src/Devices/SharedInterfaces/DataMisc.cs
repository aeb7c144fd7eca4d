/*
 * Defines the data objects that device code and the front end exchange: scale readings, barcode
 * scans, banknotes, cards, printer jobs and fiscal-printer options. BarcodeInfo decodes a scanned
 * code on demand, trying a GS1 parse first and otherwise reading price, weight or quantity from
 * fixed character positions. GS1 splits a GS1 barcode, in either parenthesised or raw form, into a
 * dictionary keyed by application identifier and validates the GTIN check digit. The fiscal
 * management classes pair capability flags with setters that check whether the operation is
 * supported, so IsSupported has to be set before the dependent options. The other classes are
 * mostly plain field holders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.Specialized;
using QUAVORIX.Core.Debug;
using Trace = QUAVORIX.Core.Debug.Trace;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// Immutable weighing result; the four amounts are set only through the constructors, while
	/// State, ErrorMessage and the text fields stay writable.
	/// </summary>
	public class WeightInfo
	{
		/// <summary>
		/// The aliases share numeric values with WeightOk and ScaleNotResponding, so they compare
		/// equal to them and a switch cannot list an alias and its target as separate cases.
		/// </summary>
		public enum ScaleState
		{
			WeightOk,
			RemoveItem,
			ScaleNotResponding,
			GenericError,
			Abort,
			ClearedReconnected,
			Ok = WeightOk,
			Success = WeightOk,
			NotResponding = ScaleNotResponding
		}
		private readonly decimal grossWeight;
		public decimal GrossWeight
		{
			get { return grossWeight; }
		}
		/// <summary>
		/// Computed on every read rather than stored; with the error constructor it yields
		/// decimal.MaxValue, because tare stays zero.
		/// </summary>
		public decimal NetWeight
		{
			get { return (grossWeight - tare); }
		}
		private readonly decimal tare;
		public bool BarcodeTare;
		public decimal Tare
		{
			get { return tare; }
		}
		private readonly decimal kgPrice;
		public decimal KgPrice
		{
			get { return kgPrice; }
		}
		private readonly decimal scalePrice;
		public decimal ScalePrice
		{
			get { return scalePrice; }
		}
		public ScaleState State;
		public string ErrorMessage;

		public string ArticleDescription;
		public string RawScaleInfo; //info from raw weight reception, needed only for some scales

		/// <summary>
		/// Every successful reading starts in WeightOk; callers change State afterwards if needed.
		/// </summary>
		public WeightInfo(decimal tare, decimal kgPrice, decimal grossWeight, decimal scalePrice)
		{
			this.grossWeight = grossWeight;
			this.tare = tare;
			this.kgPrice = kgPrice;
			this.scalePrice = scalePrice;
			State = ScaleState.WeightOk;
		}

		public WeightInfo(decimal tare, decimal kgPrice, decimal grossWeight, decimal scalePrice, string rawScaleInfo)
			: this(tare, kgPrice, grossWeight, scalePrice)
		{
			RawScaleInfo = rawScaleInfo;
		}

		/// <summary>
		/// Carries only tare and unit price, so gross weight and scale price are zero and NetWeight
		/// is the negated tare.
		/// </summary>
		public WeightInfo(decimal tare, decimal kgPrice)
			: this(tare, kgPrice, 0, 0)
		{
		}

		/// <summary>
		/// Error result: the amounts other than gross weight are left at zero, and gross weight is
		/// set to decimal.MaxValue so it can't be mistaken for a real reading.
		/// </summary>
		public WeightInfo(ScaleState state, string errorMessage)
		{
			grossWeight = decimal.MaxValue;
			State = state;
			ErrorMessage = errorMessage;
		}
	}
	public class WaiterKeyInfo
	{
		public string KeyNum;
		public bool IsWaiterKey;

		/// <summary>
		/// Every instance built here is flagged as a waiter key; only later assignment can clear
		/// the flag.
		/// </summary>
		public WaiterKeyInfo(string keyNum)
		{
			KeyNum = keyNum;
			IsWaiterKey = true;
		}
	}
	/// <summary>
	/// Wraps a scanned code and extracts amounts from it, preferring GS1 fields and falling back to
	/// fixed positions in an EAN-13 style code.
	/// </summary>
	public class BarcodeInfo
	{
		public string Barcode;
		public bool ManualInput;
		private bool includesPrice;
		public bool IncludesPrice
		{
			// Reading this property triggers the lazy GS1 parse, so it can log parse failures as a
			// side effect.
			get { return includesPrice || GS1 != null && GS1.AmountPayable.HasValue; }
			set {includesPrice = value;}
		}
		private bool includesWeigth;
		public bool IncludesWeight
		{
			// Same rule as IncludesPrice, using the GS1 net weight field instead of the amount
			// payable.
			get { return includesWeigth || GS1 != null && GS1.NetWeightKG.HasValue; }
			set { includesWeigth = value; }
		}
		public BarcodeType BarcodeType;
		public decimal ExchangeRate = 1.0m;
		/// <summary>
		/// Zero-based index of the first price, weight or quantity digit in a positional barcode.
		/// </summary>
		public int PriceStartCharacter = 7;
		/// <summary>
		/// Inclusive zero-based index of the last price digit, used only for barcodes that are not
		/// 13 characters long; with the default -1 the computed length is negative, so it must be
		/// set for those barcodes.
		/// </summary>
		public int PriceEndCharacter = -1;
		public int PriceDecimalsNumber = 2;
		/// <summary>
		/// Number of decimals encoded in the weight digits; GetWeight scales by 10^(3 - this), so 3
		/// leaves the digits unchanged and 2 multiplies by 10.
		/// </summary>
		public int WeightDecimalsNumber = 3;

		private GS1 gs1;
		/// <summary>
		/// Guards the single GS1 parse attempt; once true, the stored result (possibly null) is
		/// returned even if Barcode is changed later.
		/// </summary>
		private bool parsed;

		public BarcodeInfo()
		{
		}

		public BarcodeInfo(string barcode)
		{
			Barcode = barcode;
		}

		public BarcodeInfo(BarcodeType barcodeType, string barcode)
		{
			BarcodeType = barcodeType;
			Barcode = barcode;
		}
		public GS1 GS1
		{
			get
			{
				if (!parsed)
				{
					// Only codes of at least 16 characters or in parenthesised form are tried, so
					// a plain 13-digit EAN never reaches the GS1 parser and GS1 stays null for it.
					if (Barcode.Length >= 16 || Barcode.StartsWith("("))
					{
						try
						{
							gs1 = new GS1(Barcode);

						}
						catch (ArgumentException argumentException)
						{
							// Argument errors, which the GS1 constructor raises for any parse
							// failure, are logged with the full exception at verbose level and as
							// a message otherwise.
							if (Trace.Configuration.Level == Trace.TraceLevel.Verbose)
								Trace.LogException(argumentException, false);
							else
								Trace.Trc(argumentException.Message.ToString());
						}
						catch (Exception ex)
						{
							// Any other exception is logged only at verbose level and is otherwise
							// swallowed silently.
							if (Trace.Configuration.Level == Trace.TraceLevel.Verbose)
								Trace.LogException(ex, false);
						}
					}
					// Set even after a failed parse so a bad code isn't reparsed and logged on
					// every access.
					parsed = true;
				}
				return gs1;
			}
		}
		/// <summary>
		/// Returns GTIN from a GS1 that have AI 01, if not parseble, returns barcode
		/// </summary>
		public string GTIN
		{
			get
			{
				string gtin = null;
				// Falls back to the raw barcode both when no GS1 parse exists and when the GS1
				// data has no AI 01.
				if (GS1 != null)
					gtin = GS1.GTIN;
				return gtin ?? Barcode;
			}
		}
		public decimal GetPrice()
		{
			// A GS1 amount payable takes precedence over positional digits and is returned without
			// exchange-rate conversion.
			if (GS1 != null)
			{
				if (GS1.AmountPayable != null)
					return GS1.AmountPayable.Value;
			}
			int start, end;
			// For 13 characters the price runs up to the last character, excluding it: with the
			// defaults, "2001234012345" gives Substring(7, 5) = "01234".
			if (Barcode.Length == 13)
			{
				start = PriceStartCharacter;
				end = Barcode.Length - 1;
			}
			else
			{
				start = PriceStartCharacter;
				// PriceEndCharacter is inclusive, hence the +1 to form the exclusive end used for
				// the Substring length.
				end = PriceEndCharacter + 1;
			}

			// The digits are divided by 10^PriceDecimalsNumber: "01234" with 2 decimals becomes
			// 12.34.
			decimal p = Convert.ToDecimal(Barcode.Substring(start, end - start)) / Convert.ToDecimal(Math.Pow(10, PriceDecimalsNumber));
			// A non-unit rate divides the decoded price and passes the result to Util.Round with
			// step 0.01 and RoundingMethod.Up.
			if (ExchangeRate != 1.0m)
				p = Util.Round(p / ExchangeRate, 0.01m, Util.RoundingMethod.Up);
			return p;
		}

		public decimal GetWeight()
		{
			// GS1 weight is held in kilograms and multiplied by 1000, so both branches return
			// thousandths of a kilogram.
			if (GS1 != null)
			{
				if (GS1.NetWeightKG != null)
					return GS1.NetWeightKG.Value * 1000;
			}
			// Reads the 12 - PriceStartCharacter characters before the last of a 13-character
			// code: with the defaults, "01234" at positions 7 to 11 becomes 1234, and with
			// WeightDecimalsNumber 2 it becomes 12340.
			return Convert.ToDecimal(Barcode.Substring(PriceStartCharacter, 13 - PriceStartCharacter - 1)) * Convert.ToDecimal(Math.Pow(10, 3 - WeightDecimalsNumber));
		}

		public decimal GetQuantity()
		{
			// AI 30 wins over AI 37 when both are present; neither is checked for a fractional
			// value.
			if (GS1 != null)
			{
				if (GS1.CountOfItems != null)
					return GS1.CountOfItems.Value;
				if (GS1.NumberOfUnitsContained != null)
					return GS1.NumberOfUnitsContained.Value;
			}
			// Uses the same digit window as GetWeight but with no decimal scaling.
			return Convert.ToDecimal(Barcode.Substring(PriceStartCharacter, 13 - PriceStartCharacter - 1));
		}
	}
	

	/// <summary>
	/// Parses a GS1 element string into AI and value pairs; every failure surfaces from the
	/// constructor as an ArgumentException.
	/// </summary>
	public class GS1
	{
		private readonly Dictionary<int, string> fields;
		/// <summary>
		/// Leaves fields null, so AIs and the Get methods throw NullReferenceException on an
		/// instance built this way.
		/// </summary>
		public GS1()
		{
		}
		public GS1(string barcode)
		{
			fields = new Dictionary<int, string>();
			try
			{
				// A leading "(" selects the human-readable form, where the parentheses delimit
				// each AI; anything else is parsed as raw concatenated data with separators.
				if (barcode.StartsWith("("))
				{
					// in human readable format, e.g. "(01)12345678901231"
					var pos = 0;
					while ((pos = barcode.IndexOf("(", pos, StringComparison.Ordinal)) >= 0)
					{
						var end = barcode.IndexOf(")", pos, StringComparison.Ordinal);
						if (end < 0)
							throw new ArgumentException("Missing AI terminator");
						// The value ends at the next "(" after the closing parenthesis or at the
						// end of the string, so values themselves must not contain "(".
						var end2 = barcode.IndexOf("(", end, StringComparison.Ordinal);
						if (end2 < 0)
							end2 = barcode.Length;
						// Any non-numeric AI text makes int.Parse throw, which the outer catch
						// wraps.
						var ai = int.Parse(barcode.Substring(pos + 1, end - pos - 1));
						var val = barcode.Substring(end + 1, end2 - end - 1);
						// Measurement AIs carry the decimal count in their last digit:
						// "(3102)001250" gives idx 4, stores key 310 with value "0012.50". The key
						// drops that digit, so 3102 and 3103 both land on 310.
						if (ai >= 3100 && ai <= 3999)
						{
							var idx = val.Length - ai % 10;
							ai = ai / 10;
							if (idx > 0)
								val = val.Substring(0, idx) + "." + val.Substring(idx);
							// The result is discarded; the call only validates that the value is
							// numeric, throwing otherwise.
							decimal.Parse(val, NumberFormatInfo.InvariantInfo);
						}
						// Dictionary.Add throws on a repeated AI, including two measurement AIs
						// that collapse to the same three-digit key.
						fields.Add(ai, val);
						pos = end2;
					}
				}
				else
				{
					var i = 0;
					while (i < barcode.Length)
					{
						// Every AI begins with two digits; the branches below read one or two
						// further digits for the AI families that need them and set the lengths
						// that drive value extraction.
						var ai = int.Parse(barcode.Substring(i, 2));
						i += 2;
						var fixlen = 0;
						var maxlen = 0;
						var alnumlen = 0;
						// length of the fixed-length numeric part
						// max length of the numeric variable-length part
						// max length of the alphanumeric variable-length part

						if (ai == 00)
							fixlen = 18;
						else if (ai == 01)
							fixlen = 14;
						else if (ai == 02)
							fixlen = 14;
						else if (ai == 10)
							alnumlen = 20;
						else if (ai >= 11 && ai <= 13)
							fixlen = 6;
						else if (ai >= 15 && ai <= 17)
							fixlen = 6;
						else if (ai == 20)
							fixlen = 2;
						else if (ai == 21)
							alnumlen = 20;
						else if (ai == 24)
						{
							// Extends the AI by one digit, e.g. "24" then "1" gives 241; a third
							// digit not listed leaves all lengths zero and is rejected below.
							ai = ai * 10 + int.Parse(barcode.Substring(i, 1));
							i += 1;
							if (ai == 240 || ai == 241)
								alnumlen = 30;
							else if (ai == 242)
								maxlen = 6;
							else if (ai == 243)
								alnumlen = 20;
						}
						else if (ai == 25)
						{
							ai = ai * 10 + int.Parse(barcode.Substring(i, 1));
							i += 1;
							if (ai == 250 || ai == 251)
								alnumlen = 30;
							else if (ai == 253)
							{
								fixlen = 13;
								alnumlen = 17;
							}
							else if (ai == 254)
								alnumlen = 20;
							else if (ai == 255)
							{
								fixlen = 13;
								maxlen = 12;
							}
						}
						else if (ai == 30)
							maxlen = 8;
						else if (ai >= 31 && ai <= 36)
						{
							// Four-digit measurement AIs such as 3102; only the listed ranges get
							// a six-digit value, others fall through to the invalid-AI check.
							ai = ai * 100 + int.Parse(barcode.Substring(i, 2));
							i += 2;
							if ((ai >= 3100 && ai <= 3169) ||
								(ai >= 3200 && ai <= 3299) ||
								(ai >= 3300 && ai <= 3379) ||
								(ai >= 3400 && ai <= 3499) ||
								(ai >= 3500 && ai <= 3579) ||
								(ai >= 3600 && ai <= 3699))
								fixlen = 6;
						}
						else if (ai == 37)
							maxlen = 8;
						else if (ai == 39)
						{
							ai = ai * 100 + int.Parse(barcode.Substring(i, 2));
							i += 2;
							if (ai >= 3900 && ai <= 3909)
								maxlen = 15;
							else if (ai >= 3910 && ai <= 3919)
							{
								fixlen = 3;
								maxlen = 15;
							}
							else if (ai >= 3920 && ai <= 3929)
								maxlen = 15;
							else if (ai >= 3930 && ai <= 3939)
							{
								fixlen = 3;
								maxlen = 15;
							}
							else if (ai >= 3940 && ai <= 3949)
								fixlen = 4;
						}
						else if (ai >= 40 && ai <= 42)
						{
							ai = ai * 10 + int.Parse(barcode.Substring(i, 1));
							i += 1;
							if (ai == 400 || ai == 401)
								alnumlen = 30;
							else if (ai == 402)
								fixlen = 17;
							else if (ai == 403)
								alnumlen = 30;
							else if (ai >= 410 && ai <= 415)
								fixlen = 13;
							else if (ai == 420)
								alnumlen = 20;
							else if (ai == 421)
							{
								fixlen = 3;
								alnumlen = 9;
							}
							else if (ai == 422)
								fixlen = 3;
							else if (ai == 423)
							{
								fixlen = 3;
								maxlen = 12;
							}
							else if (ai >= 424 && ai <= 426)
								fixlen = 3;
							else if (ai == 427)
								alnumlen = 3;
						}
						else if (ai == 70)
						{
							ai = ai * 100 + int.Parse(barcode.Substring(i, 2));
							i += 2;
							if (ai == 7001)
								fixlen = 13;
							else if (ai == 7002)
								alnumlen = 30;
							else if (ai == 7003)
								fixlen = 10;
							else if (ai == 7004)
								maxlen = 4;
							else if (ai == 7005)
								alnumlen = 12;
							else if (ai == 7006)
								fixlen = 6;
							else if (ai == 7007)
							{
								fixlen = 6;
								maxlen = 6;
							}
							else if (ai == 7008)
								alnumlen = 3;
							else if (ai == 7009)
								alnumlen = 10;
							else if (ai == 7010)
								alnumlen = 2;
							else if (ai >= 7030 && ai <= 7039)
							{
								fixlen = 3;
								alnumlen = 27;
							}
						}
						else if (ai == 71)
						{
							ai = ai * 10 + int.Parse(barcode.Substring(i, 1));
							i += 1;
							if (ai >= 710 && ai <= 713)
								alnumlen = 20;
						}
						else if (ai >= 80 && ai <= 82)
						{
							ai = ai * 100 + int.Parse(barcode.Substring(i, 2));
							i += 2;
							if (ai == 8001)
								fixlen = 14;
							else if (ai == 8002)
								alnumlen = 20;
							else if (ai == 8003)
							{
								fixlen = 14;
								alnumlen = 16;
							}
							else if (ai == 8004)
								alnumlen = 30;
							else if (ai == 8005)
								fixlen = 6;
							else if (ai == 8006)
								fixlen = 18;
							else if (ai == 8007)
								alnumlen = 34;
							else if (ai == 8008)
							{
								fixlen = 8;
								maxlen = 4;
							}
							else if (ai == 8010)
								alnumlen = 30;
							else if (ai == 8011)
								maxlen = 12;
							else if (ai == 8012)
								alnumlen = 20;
							else if (ai == 8017)
								fixlen = 18;
							else if (ai == 8018)
								fixlen = 18;
							else if (ai == 8019)
								maxlen = 10;
							else if (ai == 8020)
								alnumlen = 25;
							else if (ai == 8110)
								alnumlen = 70;
							else if (ai == 8111)
								fixlen = 4;
							else if (ai == 8200)
								alnumlen = 70;
						}
						else if (ai == 90)
						{
							alnumlen = 30;
						}
						else if (ai >= 91 && ai <= 99)
						{
							alnumlen = 30;
						}
						// Any AI that set no length, because it isn't listed or its extension
						// digits aren't recognised, aborts the whole parse.
						if (fixlen + maxlen + alnumlen == 0)
							throw new ArgumentException(string.Format("Invalid GS1 application identifier {0}, pos={1}", ai, i));

						var vFixed = "";
						if (fixlen > 0)
						{
							// The fixed part must be entirely digits: long.Parse throws otherwise,
							// and Substring throws if the barcode is too short.
							vFixed = barcode.Substring(i, fixlen);
							long.Parse(vFixed);
							i += fixlen;
						}
						var v = "";
						// The variable part may run up to the larger of the numeric and
						// alphanumeric maxima.
						var i2 = Math.Max(maxlen, alnumlen);
						if (i2 > 0)
						{
							var ext = 0;
							int j;
							// Scans for a group separator (U+001D) or '#', stopping at the maximum
							// length or at the end of the string; ext records that a separator was
							// found so it is skipped along with the value.
							for (j = 0; j < i2 && j + i < barcode.Length; j++)
								if ("\u001D#".IndexOf(barcode[j + i]) >= 0)
								{
									ext = 1;
									break;
								}
							v = barcode.Substring(i, j);
							// Numeric variable parts are validated by parsing; an empty variable
							// part is allowed here because the fixed part may already hold the
							// value.
							if (maxlen > 0 && v != "")
								long.Parse(v);
							i += j + ext;
							// Skips one more separator directly after a value that filled its full
							// maximum length, including one that is the last character of the barcode.
							if (i < barcode.Length && "\u001D#".IndexOf(barcode[i]) >= 0)
								i += 1;
						}
						var val = vFixed + v;
						// Rejects an AI with nothing after it, e.g. a barcode ending right after
						// "10".
						if (val == "")
							throw new ArgumentException(string.Format("Empty value for GS1 application identifier {0}, pos={1}", ai, i));
						// Same decimal insertion as the parenthesised form: raw "3103000750"
						// stores key 310 with value "000.750".
						if (ai >= 3100 && ai <= 3999)
						{
							var idx = val.Length - ai % 10;
							ai = ai / 10;
							if (idx > 0)
								val = val.Substring(0, idx) + "." + val.Substring(idx);
						}
						fields.Add(ai, val);
					}
				}
				// Runs after every field is stored; a barcode without AI 01 passes because
				// CheckDigits accepts null.
				if (!CheckDigits(GTIN))
					throw new ArgumentException("Invalid GTIN check digits");
			}
			catch (Exception exception)
			{
				// Every failure, including the ArgumentExceptions thrown above, is rewrapped so
				// callers see one exception type with the cause as InnerException.
				throw new ArgumentException("This barcode is not a GS1 - see inner exception for details", exception);
			}
		}

		/// <summary>
		/// The list of application identifiers found in this GS1 barcode.
		/// </summary>
		public IEnumerable<int> AIs
		{
			// Keys are stored after collapsing, so measurement AIs appear as three-digit numbers
			// such as 310.
			get { return fields.Keys; }
		}
		/// <summary>
		/// Check the calculated check digits with the one passed in value, that should be a GTIN.
		/// </summary>
		public bool CheckDigits(string value)
		{
			// Null or empty counts as valid so that absence of a GTIN does not fail parsing.
			if (string.IsNullOrEmpty(value))
				return true;
			try
			{
				var sum = 0;
				// Walks from the second-to-last digit leftwards, weighting positions 2, 4, 6 and
				// so on from the right by 3 and the others by 1. For "12345678901231" the sum is
				// 109 and (1000 - 109) % 10 = 1, matching the last digit.
				for (var i = 2; i <= value.Length; i++)
				{
					var x = int.Parse(value.Substring(value.Length - i, 1));
					if (i % 2 == 0)
						sum += x * 3;
					else
						sum += x;
				}
				var y = int.Parse(value.Substring(value.Length - 1, 1));
				sum = (1000 - sum) % 10;
				return sum == y;
			}
			catch
			{
				// Any non-digit character makes int.Parse throw and is reported as a failed check
				// rather than an exception.
				return false;
			}
		}
		/// <summary>
		/// Gets a field as a string.
		/// </summary>
		public string GetString(int ai)
		{
			string val;
			// Returns null for an absent AI rather than throwing.
			if (!fields.TryGetValue(ai, out val))
				val = null;
			return val;
		}

		/// <summary>
		/// Gets a field as a decimal.
		/// </summary>
		public decimal? GetNumber(int ai)
		{
			string val;
			if (!fields.TryGetValue(ai, out val))
				return null;
			// Absent AIs give null; a present but non-numeric value, possible for AIs not
			// validated during parsing, throws FormatException.
			return decimal.Parse(val, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Gets a field as a date.
		/// </summary>
		public DateTime? GetDate(int ai)
		{
			string val;
			if (!fields.TryGetValue(ai, out val))
				return null;
			// Six-digit YYMMDD values are read with century 20, so "251231" becomes 2025-12-31; a
			// value that doesn't form a valid date makes ParseExact throw.
			return DateTime.ParseExact("20" +val, "yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
		}
		/// <summary>
		/// Property of AI 01, global trade item number
		/// </summary>
		public string GTIN
		{
			get { return GetString(1); }
		}

		/// <summary>
		/// Property of AI 20, product variant
		/// </summary>
		public string ProductVariant
		{
			get { return GetString(20); }
		}

		/// <summary>
		/// Property of AI 21, serial number
		/// </summary>
		public string SerialNumber
		{
			get { return GetString(21); }
		}

		/// <summary>
		/// Property of AI 241, customer part number
		/// </summary>
		public string CustomerPartNumber
		{
			get { return GetString(241); }
		}

		/// <summary>
		/// Property of AI 10, lot number
		/// </summary>
		public string LotNumber
		{
			get { return GetString(10); }
		}

		/// <summary>
		/// Property of AI 310 3102 ..., Net weight, declaration
		/// </summary>
		public decimal? NetWeightKG
		{
			// Key 310 is the collapsed form of AIs 3100 to 3109, already holding the decimal point
			// inserted during parsing.
			get { return GetNumber(310); }
		}

		/// <summary>
		/// Property of AI 30 count of items
		/// </summary>
		public decimal? CountOfItems
		{
			get { return GetNumber(30); }
		}

		/// <summary>
		/// Property of AI 37, count of trade items contained; GetQuantity falls back to it when AI
		/// 30 is absent.
		/// </summary>
		public decimal? NumberOfUnitsContained
		{
			get { return GetNumber(37); }
		}

		/// <summary>
		/// Property of AI 17 expiration date
		/// </summary>
		public DateTime? ExpirationDate
		{
			get { return GetDate(17); }
		}

		/// <summary>
		/// Property of AI 16, sell by date
		/// </summary>
		public DateTime? SellByDate
		{
			get { return GetDate(16); }
		}
		/// <summary>
		/// Property of AI 15, best before date
		/// </summary>
		public DateTime? BestBeforeDate
		{
			get { return GetDate(15); }
		}

		/// <summary>
		/// Property of AI 390 39020, amount to pay as fixed point (not percentage). Returns null if not present.
		/// </summary>
		public decimal? AmountPayable
		{
			// Key 390 holds the collapsed AIs 3900 to 3909.
			get { return GetNumber(390); }
		}
	}
	/// <summary>
	/// Banknote event data; the acceptor handle comes from the reader index given at construction
	/// and cannot change afterwards.
	/// </summary>
	public class NoteInfo
	{
		private readonly int handle;
		public int NoteAcceptorHandle
		{
			get { return handle; }
		}		
		public decimal NoteValue;
		public string CurrencyCode;
		public bool Stacked;
		public bool CumulatedValue;
		public bool HardwareProblems;

		public NoteInfo(int readerIndex)
		{
			handle = readerIndex;
			Stacked = false;
		}

	}

	public class CardRemovedInfo
	{

	}

	//info about card presence, used in messages passed from card reader device manager to front end
	public class CardInfo : IExpirableCard
	{
		/// <summary>
		/// Fields marked NonSerialized are skipped by formatters that honour that attribute, so
		/// track data and write outcomes are not carried along with a serialised card.
		/// </summary>
		[NonSerialized]
		public string[] Tracks;
		public bool IsBarcode;
		public string CardID;

		public decimal CashBalance;
		public decimal VoucherBalance;
		public decimal BonusBalance;
		/// <summary>
		/// Total of the three current balances; NewBalance applies the same sum to the pending
		/// values.
		/// </summary>
		public decimal Balance
		{
			get { return  CashBalance + VoucherBalance + BonusBalance; }
		}

		public decimal MaxCashBalance;
		public decimal MaxVoucherBalance;
		public decimal MaxBonusBalance;
        public decimal MinCashBalance;
        public decimal MinVoucherBalance;
        public decimal MinBonusBalance;

		public decimal NewCashBalance;
		public decimal NewVoucherBalance;
		public decimal NewBonusBalance;
		public decimal NewBalance
		{
			get { return NewCashBalance + NewVoucherBalance + NewBonusBalance; }
		}

		/// <summary>
		/// A card is treated as holding its own balance exactly when CardID has been set.
		/// </summary>
		public bool BalanceOnCard
		{
			get { return CardID != null; }
		}

		/// <summary>
		/// Settable property in the configuration file.
		/// The default value is true.
		/// When a user states to always overwrite the card in case of different balance on card/db, the value should be false.
		/// </summary>
		public static bool OverwriteDBBalanceOnCard {get; set;}

		/// <summary>
		/// The flag is static, so one setting applies to every card in the process.
		/// </summary>
		static CardInfo()
		{
			OverwriteDBBalanceOnCard = true;
		}

		/// <summary>
		/// DateTime.MaxValue means no expiry; IExpirableCard.ValidTo maps it to and from null.
		/// </summary>
		public System.DateTime Expiration = DateTime.MaxValue;
		public System.DateTime ValidFrom = DateTime.MinValue;
		public DateTime TransDate;
		public int TransNum;

		[NonSerialized]
		public WriteResult WriteCardResult;

		public int CardPricelevelCode;
		public int OperationNum;
		public int DeleteOperationNum;

		[NonSerialized]
		public WriteContinue WriteContinueResult;
		[NonSerialized]
		public string WriteErrorMessage;

		public int CardReaderHandle;
		public enum WriteContinue
		{
			Choose,
			MustContinue,
			Abort,
			Ignore,
			Unknown,
			Default = Choose
		}
		public enum WriteResult
		{
			NoOperation,			
			WriteOk,
			DoNotWriteAgain,
			CardNotPresent,
			CardIsDifferent,
			GenericWriteError,
			InvalidReaderHandle,
			ReadOnly,
			NoAnswer,
			CustomError,
			BalanceOverwritten,
			CannotVoid,
			HasMoreWrites,
			Ok = WriteOk,
			Written = WriteOk,
			Done = WriteOk,
			NotWritten = NoOperation,
			NoChanges = NoOperation,
			UnknownCard = CardIsDifferent,
			NoCard = CardNotPresent,
			DontWrite = DoNotWriteAgain,
			BadHandle = InvalidReaderHandle,
			ExternalError = CustomError,
			WriteError = GenericWriteError,
			Fail = GenericWriteError
		}

		/// <summary>
		/// The parameterless form leaves Tracks and CardNum null and MaxCashBalance at zero, unlike
		/// the reader constructor.
		/// </summary>
		public CardInfo()
		{
			WriteCardResult = WriteResult.NoOperation;
			WriteContinueResult = WriteContinue.Choose;
			otherFields = new List<NonStandardField>();
		}

		/// <summary>
		/// Sets reader defaults: unlimited cash balance, voucher and bonus balances disabled and
		/// CardPricelevelCode at int.MinValue.
		/// </summary>
		public CardInfo(int readerIndex, bool canCheckPresence)
			: this()
		{
			Tracks = new string[4];
			MaxCashBalance = decimal.MaxValue;
			MaxVoucherBalance = 0;
			MaxBonusBalance = 0;
			Expiration = DateTime.MaxValue;
			ValidFrom = DateTime.MinValue;
			CardPricelevelCode = int.MinValue;
			CardReaderHandle = readerIndex;
			CanCheckCardPresence = canCheckPresence;
			EnableSpecialPrepayment = SpecialPrepaymentBehaviour.Deny;
			CardNum = "";
			otherFields = new List<NonStandardField>();
		}

		public bool VoucherBalanceSupported
		{
			get
			{
				return this.MaxVoucherBalance > 0;
			}
		}
		/// <summary>
		/// Bonus balance is considered supported whenever the balance is not on the card,
		/// regardless of MaxBonusBalance.
		/// </summary>
		public bool BonusBalanceSupported
		{
			get
			{
				return !this.BalanceOnCard || this.MaxBonusBalance > 0;
			}
		}
		public enum SpecialPrepaymentBehaviour
		{
			Deny,
			WildCardAccepted,
			WildCardNotAccepted,
			SupportedWithoutWildcard,
			WildcardOnlyWithReader,
			NotSupported = Deny,
			WildcardNotSupported = WildCardNotAccepted
		}

		/// <summary>
		/// The attribute arguments pair the bool values false and true with Deny and
		/// WildCardAccepted.
		/// </summary>
		[FieldValueConversionMapping(typeof(bool), typeof(SpecialPrepaymentBehaviour), false, SpecialPrepaymentBehaviour.Deny)]
		[FieldValueConversionMapping(typeof(bool), typeof(SpecialPrepaymentBehaviour), true, SpecialPrepaymentBehaviour.WildCardAccepted)]
		public SpecialPrepaymentBehaviour EnableSpecialPrepayment;
		public bool CanCheckCardPresence;
		public string CardNum;

		public int PricelevelID;
		public int CompanyID;

		/// <summary>
		/// Non-standard fields are kept in a sorted list, and both accessors search it with the
		/// upper-cased name; a missing name reads as null.
		/// </summary>
		public object this[string fieldName]
		{
			get
			{
				NonStandardField s = new NonStandardField(fieldName.ToUpper(), null);
				// A null comparer makes BinarySearch use the default comparer of NonStandardField,
				// so the list must stay sorted by that same order.
				int i = otherFields.BinarySearch(0, otherFields.Count, s, null);
				if (i >= 0)
					return otherFields[i].Value;
				return null;
			}

			set
			{
				NonStandardField s = new NonStandardField(fieldName.ToUpper(), null);
				int i = otherFields.BinarySearch(0, otherFields.Count, s, null);
				if (i >= 0)
					otherFields[i].Value = value;
				else
				{
					// New entries are appended and the whole list re-sorted so later binary
					// searches stay valid; each insertion therefore costs a full sort.
					otherFields.Add(new NonStandardField(fieldName, value));
					otherFields.Sort();
				}
			}
		}

		private readonly List<NonStandardField> otherFields;
		/// <summary>
		/// Builds a new collection on every call, in the list's sorted order, so changes to it do
		/// not affect the card.
		/// </summary>
		public StringCollection CustomFieldNames
		{
			get
			{
				var result = new StringCollection();
				foreach (NonStandardField f in otherFields)
					result.Add(f.Name);
				return result;
			}
		}
		public bool SkipEjectCard;


		#region IExpirableCard Members
		string IExpirableCard.CardNum
		{
			get { return CardNum; }
		}

		DateTime? IExpirableCard.ValidTo
		{
			get
			{
				// Reports null for the MaxValue sentinel and the stored date otherwise; the setter
				// stores MaxValue for null.
				return Expiration.CompareTo(DateTime.MaxValue) == 0 ? null : Expiration;
			}
			set { Expiration = !value.HasValue ? DateTime.MaxValue : value.Value; }
		}

		#endregion
	}

	/// <summary>
	/// Class used by printers devices to communicate print data type to printer front end
	/// </summary>
	public class SlipPrinterPrinterData
	{
		/// <summary>
		/// RECEIPT is an alias of Receipt and compares equal to it.
		/// </summary>
		public enum PrintType
		{
			Invoice,
			Receipt,
			Copy,
			ACopy,
			DrawerCountReport,
			LineTicket,
			NoLogo,
			Continous,
			RECEIPT = Receipt
		}
		public decimal Total;
		public decimal TotalTaxableAmount;
		public PrintType Type;
		public string Data;
	}

    public class FiscalPrinterPrintByNumData
    {
        public int ClosingNumFrom;
        public int ClosingNumTo;
    }

    public class FiscalPrinterPrintByDateData
    {
        public DateTime DateFrom;
        public DateTime DateTo;
    }
    public class FiscalPrinterClosingData
    {
		public string SerialNumber;
		public int ClosingNum;
        public int FiscalBillsPrinted;
        public decimal TurnoverAmount;
        public decimal RefundsAmount;
        public decimal DiscountsAmount;
        public decimal CollectedAmount;
        public decimal NonCollectedAmount;
        public int ReturnTransactions;
        public decimal ReturnTransactionsAmount;
        public int JournalLinesAvaliable;
        public int JournalClosingsAvailable;
    }

    public class FiscalDocumentId
    {
        public int DocumentNumber;
        public int FiscalClosingNumber;
    }

	/// <summary>
	/// Base for fiscal-printer capability objects: IsSupported says whether the printer handles the
	/// operation, and the message applies only when it doesn't.
	/// </summary>
	public abstract class QUAVORIXFiscalManagement
	{
		public bool IsSupported;
		/// <summary>
		/// The constructor runs while IsSupported is still false, so setting the default message
		/// here always passes the check.
		/// </summary>
		public QUAVORIXFiscalManagement(string defaultErrorMessage)
		{
			ErrorMessageNotManaged = defaultErrorMessage;
		}
		private string valueOfErrorMessageNotManaged;
		/// <summary>
		/// Sets or gets information to be displayed in a popup window in case provided data is not managed by fiscal printer.
		/// If null or empty the a default message will be displayed
		/// </summary>
		public string ErrorMessageNotManaged
		{
			get
			{
				return valueOfErrorMessageNotManaged;
			}
			set
			{
				// Checks that a non-empty message is set only while the operation is unsupported;
				// setting IsSupported to true first and then a message trips it.
				Trace.Assert(!IsSupported || string.IsNullOrEmpty(value), "This message is needed only in case of not supported operation");
				valueOfErrorMessageNotManaged = value;
			}
		}
	}
	public class QUAVORIXFunctionsFiscalManagement : QUAVORIXFiscalManagement
	{
		public QUAVORIXFunctionsFiscalManagement(int functionCode, int functionParameter, int functionSecondaryParameter, string defaultErrorMessage):base(defaultErrorMessage)
		{
			FunctionCode = functionCode;
			FunctionParameter = functionParameter;
			SecondaryFunctionParameter = functionSecondaryParameter;
		}
		public int FunctionCode;
		public int FunctionParameter;
		public int SecondaryFunctionParameter;
		public enum DeviceFunctions
		{
			ManualResumeFailedPrint = 1
		}
		/// <summary>
		/// Codes of the customer-data functions a fiscal printer may refuse; no key of the Admin
		/// carries these numbers.
		/// </summary>
		public static class FunctionCodes
		{
			public const int BirthDate = 1001;
			public const int SetRegistrationDate = 1002;
		}
	}
	/// <summary>
	/// Describes how a delete or reversal is handled fiscally; both option setters below require
	/// IsSupported to be true before they are set to true.
	/// </summary>
	public class DeleteOperationsFiscalManagement:QUAVORIXFiscalManagement
	{
		public DeleteOperationsFiscalManagement(DeleteTypes deleteType, string defaultErrorMessage) : base(defaultErrorMessage)
		{
			this.DeleteType = deleteType;
		}
		public DeleteTypes DeleteType;
		public enum DeleteTypes
		{
			Deleted,
			ResumedAndDeleted,
			ChangePayment,
			ModifyTransaction,
			StornoTransaction,
			StornoTransactionBackground,
			StornoTransactionChangePayment,
			StornoPartialTransaction,
			ReverseAndChangePayment,
			FiscalCancel
		}
		
		/// <summary>
		/// Works only in case if delete type is StornoTransaction or StornoTransactionBackground.
		/// If true, delete operation will not create new folder and will work with old folder but with new user.
		/// The new fiscal receipt will be printed with the old stornated folder id
		/// </summary>
		private bool valueOfPrintFiscally;
		public bool PrintFiscally
		{
			get
			{
				return valueOfPrintFiscally;
			}
			set
			{
				// Setting false is always accepted; setting true is checked against IsSupported,
				// so IsSupported must be assigned first.
				Trace.Assert(IsSupported || !value, "Can print fiscally only supported delete operations");
				valueOfPrintFiscally = value;
			}
		}
		/// <summary>
		/// Works only in case if delete type is StornoTransaction or StornoTransactionBackground.
		/// If true, fiscal delete operation assign a new id to the fiscal paid folder.
		/// </summary>
		private bool valueOfAutoGenerateFiscalReturnId;
		public bool AutoGenerateFiscalReturnId
		{
			get
			{
				return valueOfAutoGenerateFiscalReturnId;
			}
			set
			{
				// Same ordering rule as PrintFiscally.
				Trace.Assert(IsSupported || !value, "Can generate FiscalReturnId only supported delete operations");
				valueOfAutoGenerateFiscalReturnId = value;
			}
		}
	}

	/// <summary>
	/// Base for per-country fiscal unit data; the protected constructor leaves TransactionType at
	/// Normal until set.
	/// </summary>
	public abstract class FiscalUnitTransactionData
	{
		public enum TransactionTypes
		{
			Normal,
			Copy,
			Training,
			Proforma,
			Transaction,
			DeleteTransaction,
			Regular = Normal,
			ReprintSale = Copy,
			Preprint = Proforma
		}
		protected FiscalUnitTransactionData()
		{
		}
		public TransactionTypes TransactionType;
	}
	public class SwedishFiscalUnitTransactionData : FiscalUnitTransactionData
	{
		public DateTime TransactionDate;
		public int ReceiptNumber;
		public string CashierID;
		public decimal TransactionAmount;
		public decimal NegativeAmounts;
		public string UnitManufactoringCode;
		public string SignatureCode;
		public string MerchantCode;
		/// <summary>
		/// Created empty for each instance so callers can add entries without a null check; keys
		/// must be unique.
		/// </summary>
		public Dictionary<decimal, decimal> Vats = new Dictionary<decimal, decimal>();
	}
}
