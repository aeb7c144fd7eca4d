/*
 * Orders strings so that runs of digits compare by numeric value instead of character by
 * character, so "item2" sorts before "item10". The object overloads turn their arguments into
 * strings and pass them to the three-argument string Compare, which walks both strings in step.
 * When both current characters are digits, Compare hands off to CompareNum, which uses ScanNumEnd
 * to measure each digit run and moves both indexes past it. A lazily created shared Instance is
 * exposed, and ItemDescriptionsComparer uses it.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.Utilities
{
	public class AlphanumComparer : IComparer<string>
	{
		public int Compare(object x, object y)
		{
			return this.Compare(x, y, null);
		}

		public int Compare(object x, object y, string nullDescription)
		{
			return this.Compare(
				x?.ToString() ?? string.Empty,
				y?.ToString() ?? string.Empty,
				nullDescription);
		}

		/// <summary>
		/// Null or empty text sorts first, then any value equal (ignoring case) to nullDescription,
		/// then strings starting with a symbol or space, and last those starting with a letter or
		/// digit. Here x == y is string value equality, so identical text returns 0 at once.
		/// </summary>
		public int Compare(string x, string y, string nullDescription)
		{
			// Handling nulls
			if (x == y) return 0;
			if (string.IsNullOrEmpty(x)) return -1;
			if (string.IsNullOrEmpty(y)) return 1;

			// With nullDescription null, string.Equals returns false for a non-null x, so these
			// two checks only act when a placeholder text is supplied.
			if (x.Equals(nullDescription, StringComparison.OrdinalIgnoreCase)) return -1;
			if (y.Equals(nullDescription, StringComparison.OrdinalIgnoreCase)) return 1;


			bool isXText = Char.IsLetterOrDigit(x, 0);
			bool isYText = Char.IsLetterOrDigit(y, 0);

			if (isXText && (!isYText)) return 1;
			else if ((!isXText) && isYText) return -1;

			int xIndex = 0;
			int yIndex = 0;

			int result;

			do
			{
				// At each position, two non-digits compare either as letters or by char code, and
				// a non-letter sorts before a letter. A digit sorts before a non-digit, and two
				// digits start a numeric comparison.
				bool isXDigit = Char.IsDigit(x, xIndex);
				bool isYDigit = Char.IsDigit(y, yIndex);

				if ((!isXDigit) && (!isYDigit))
				{
					bool isXLetter = Char.IsLetter(x, xIndex);
					bool isYLetter = Char.IsLetter(y, yIndex);

					if ((isXLetter && isYLetter) || (!isXLetter && !isYLetter))
					{
						// Letters compare case-insensitively through ToLower, so "a" and "A" tie
						// here. Other characters compare by their UTF-16 code.
						if (isXLetter && isYLetter)
							result = Char.ToLower(x[xIndex]).CompareTo(Char.ToLower(y[yIndex]));
						else
							result = x[xIndex].CompareTo(y[yIndex]);

						if (result != 0)
							return result;
					}
					else if ((!isXLetter) && isYLetter) return -1;
					else if (isXLetter && (!isYLetter)) return 1;
				}
				else if (isXDigit && isYDigit)
				{
					// CompareNum leaves xIndex and yIndex on the last digit of each run, so the
					// increments below step past the whole number.
					result = CompareNum(x, ref xIndex, y, ref yIndex);
					if (result != 0) return result;
				}
				else if (isXDigit) return -1;
				else if (isYDigit) return 1;

				xIndex++;
				yIndex++;

				// If both strings run out together they tie. If x runs out first, x sorts first.
				// Leaving the loop means y ran out while x still has characters, so x sorts after
				// y.
				if (xIndex >= x.Length && yIndex >= y.Length) return 0;
				else if (xIndex >= x.Length) return -1;
			}
			while (yIndex < y.Length);

			return 1;
		}

		public int Compare(string x, string y)
		{
			return this.Compare(x, y, null);

		}
		private int CompareNum(string s1, ref int i1, string s2, ref int i2)
		{
			#region Implement Details/Trivia

			// nzStart marks the first non-zero digit. Numbers are compared first by the length of
			// the part after leading zeros, then digit by digit, then by total run length.
			// Example: "007" vs "7" both have a significant length of 1 and equal digits; their
			// run lengths are 3 and 1, so the result is -1 and "007" sorts first.
			int nzStart1 = i1, nzStart2 = i2; 				// nzStart - NonZero Starting position
			int end1 = i1, end2 = i2;

			ScanNumEnd(s1, i1, ref end1, ref nzStart1);
			ScanNumEnd(s2, i2, ref end2, ref nzStart2);

			// The indexes are left on the last digit, not past it, because Compare increments them
			// after each step.
			int start1 = i1; i1 = end1 - 1;
			int start2 = i2; i2 = end2 - 1;

			int nzLength1 = end1 - nzStart1;
			int nzLength2 = end2 - nzStart2;

			if (nzLength1 < nzLength2) return -1;
			else if (nzLength1 > nzLength2) return 1;

			//Equal Length of Numbers after 'nzStart' - so just compare the numbers as strings

			for (int i = nzStart1, j = nzStart2; i <= i1; i++, j++)
			{
				int result = s1[i].CompareTo(s2[j]);
				if (result != 0) return result;
			}

			//Nz part of the Number is equal so Reverse Compare zero starts
			int len1, len2;
			len1 = end1 - start1;
			len2 = end2 - start2;

			if (len1 == len2)
				return 0;
			else if (len1 > len2)
				return -1;
			else
				return 1;
			#endregion Implement Details/Trivia
		}
		/// <summary>
		/// Moves end to one past the last consecutive digit from start and counts leading '0'
		/// characters into nzStart. For "0042x" scanned from 0, end becomes 4 and nzStart becomes
		/// 2. An all-zero run such as "000" leaves nzStart equal to end, which gives a significant
		/// length of 0.
		/// </summary>
		private void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
		{
			#region Implement Details/Trivia

			nzStart = start;
			end = start;
			bool countZeros = true; // If Leading zeros
			while (char.IsDigit(s, end))
			{
				if (countZeros && s[end].Equals('0'))
				{
					nzStart++;
				}
				else countZeros = false;
				end++;
				// The loop stops at the end of the string because char.IsDigit(s, index) throws
				// when index equals the length.
				if (end >= s.Length) break; //Avoid IndexOutOfRangeException
			}
			#endregion Implement Details/Trivia
		}


		#region Instancing without the need of using "new" or static Instance
		/// <summary>
		/// Lazy&lt;T&gt; creates the shared comparer on the first access of Instance. In its
		/// default mode the factory runs once, even under concurrent first access.
		/// </summary>
		static readonly Lazy<AlphanumComparer> lazy = new Lazy<AlphanumComparer>(() => new AlphanumComparer());
		public static AlphanumComparer Instance { get { return lazy.Value; } }
		#endregion
	}
}
