/*
 * Static entry point that translates program texts through a stack of loaded Dictionary tables
 * plus one optional custom table. T, TC and TS translate into the operator, customer and system
 * language, and TL into a language given per call. Each tries the custom table first, then the
 * loaded tables from the most recently added back to the first. The first loaded table is the
 * reference for reading the current languages, and later tables copy its settings when added. The
 * overloads with arguments also rewrite N and C placeholders using SetLocalFormat's patterns,
 * format with LocalFormat and map digits for one language code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;

namespace QUAVORIX.Translation
{
	public static class Trl
	{

		/// <summary>
		/// Each ID packs the two lowercase letters as high and low byte, the same value
		/// LanguageCodeToHash returns for that code; for example, en is 101*256+110 = 25966.
		/// </summary>
		public const int LanguageIDen = ('e' << 8) + 'n';
		public const int LanguageIDde = ('d' << 8) + 'e';
		public const int LanguageIDfr = ('f' << 8) + 'r';
		public const int LanguageIDit = ('i' << 8) + 't';
		public const int LanguageIDar = ('a' << 8) + 'r';
		public const int LanguageIDhe = ('h' << 8) + 'e';

		/// <summary>
		/// Index 0 is the reference for the getters; lookups walk the list from the end, so a later
		/// table overrides an earlier one for the same text.
		/// </summary>
		static readonly List<Dictionary> dictionaries = new List<Dictionary>();
		/// <summary>
		/// Consulted before every table in dictionaries. It starts at native text until a
		/// Set...Language call reaches it, because loading does not copy the current languages to
		/// it.
		/// </summary>
		static Dictionary customDictionary;
		static CultureInfo localFormat = CultureInfo.CurrentCulture;
		public static CultureInfo LocalFormat{ get { return localFormat; } }
		static int optionalDecimals = 0;
		public static int OptionalDecimals { get { return optionalDecimals; } }

		static string currencyFormatString = "C";
		public static string CurrencyFormatString { get { return currencyFormatString; } }

		static string amountFormatString = "N";
		public static string AmountFormatString { get { return amountFormatString; } }

		/// <summary>
		/// With optDecimals above zero, builds custom patterns from the culture's fixed currency
		/// decimals followed by optional ones. Example: 2 currency digits and optDecimals 1 give
		/// ###,###,###,##0.00#, and currency pattern 0 with symbol $ prepends the symbol. Pattern
		/// values other than 0 to 3 leave the currency pattern without a symbol. With zero, the
		/// standard N and C specifiers are restored.
		/// </summary>
		public static void SetLocalFormat(CultureInfo format, int optDecimals)
		{
			localFormat = format;
			optionalDecimals = optDecimals;
			if (optionalDecimals > 0)
			{
				// Create format strings with optional decimals
				string amountFmt = "###,###,###,##0";
				if (format.NumberFormat.CurrencyDecimalDigits > 0 || optionalDecimals > 0)
				{
					amountFmt += ".";
				}
				amountFmt += new string('0', format.NumberFormat.CurrencyDecimalDigits);
				amountFmt += new string('#', optionalDecimals);
				amountFormatString = amountFmt;

				// Patterns 0 and 1 put the symbol directly in front or behind, patterns 2 and 3
				// put a spaced symbol in front or behind.
				switch (format.NumberFormat.CurrencyPositivePattern)
				{
					case 0:
						amountFmt = format.NumberFormat.CurrencySymbol + amountFmt;
						break;
					case 1:
						amountFmt = amountFmt + format.NumberFormat.CurrencySymbol;
						break;
					case 2:
						amountFmt = format.NumberFormat.CurrencySymbol + " " + amountFmt;
						break;
					case 3:
						amountFmt = amountFmt + " " + format.NumberFormat.CurrencySymbol;
						break;
				}

				currencyFormatString = amountFmt;
			}
			else
			{
				amountFormatString = "N";
				currencyFormatString = "C";
			}
		}

		/// <summary>
		/// Only exact {n:N} and {n:C} items are rewritten; for example, {0:N} becomes
		/// {0:###,###,###,##0.00#}, while items with a precision like {0:N2} or with an alignment
		/// are left alone.
		/// </summary>
		private static string ConvertCurrencyFormat(string fmt)
		{
			if (optionalDecimals == 0)
			{
				return fmt;
			}
			return
				System.Text.RegularExpressions.Regex.Replace(
				System.Text.RegularExpressions.Regex.Replace(fmt, @"({\d+:)N}", "$1" + amountFormatString + "}")
				, @"({\d+:)C}", "$1" + currencyFormatString + "}")
				;
		}

		public static void LoadDictionary(string fileName)
		{
			LoadDictionary(null, fileName);
		}

		/// <summary>
		/// Loading the same file twice adds a second table; IsDictionaryLoaded lets callers check
		/// first.
		/// </summary>
		public static void LoadDictionary(Stream fileReader, string fileName)
		{
			LoadDictionary(new Dictionary(fileReader, fileName));
		}

		public static void LoadDictionaryFromXml(string dictionaryXml)
		{
			LoadDictionary(Dictionary.FromXml(dictionaryXml));
		}

		/// <summary>
		/// A dictionary added later takes on the first dictionary's languages. Its operator
		/// language keeps the regional local choice, or the base code when it lacks the regional one.
		/// </summary>
		private static void LoadDictionary(Dictionary dic)
		{
			if (dictionaries.Count > 0)
			{
				Dictionary principal = dictionaries[0];
				dic.SetSystemLanguage(principal.GetSystemLanguage());
				dic.SetCustomerLanguage(principal.GetCustomerLanguage());
				if (!dic.SetOperatorLanguage(principal.GetOperatorLocalLanguage()))
				{
					dic.SetOperatorLanguage(principal.GetOperatorLanguage());
				}
			}
			dictionaries.Add(dic);
		}

		/// <summary>
		/// Compares against the name passed when loading; tables built from an XML string have no
		/// file name.
		/// </summary>
		public static bool IsDictionaryLoaded(string fileName)
		{
			for (int i = 0; i < dictionaries.Count; i++)
			{
				if (dictionaries[i].FileName == fileName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Replaces any earlier custom table; a missing file leaves the current one in place and
		/// returns false.
		/// </summary>
		public static bool LoadCustomDictionary(string fileName)
		{
			if (File.Exists(fileName))
			{
				customDictionary = new Dictionary(fileName);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false if any loaded table lacks the language, while the custom table's result is
		/// ignored; null changes nothing and returns true. Each table also resets its customer and
		/// operator choices to this language.
		/// </summary>
		public static bool SetLanguage(string language)
		{
			bool languageFound = true;
			if(language!=null) {
				for (int i = 0; i < dictionaries.Count; i++)
				{
					if (!dictionaries[i].SetSystemLanguage(language))
					{
						languageFound = false;
					}
				}
				if (customDictionary != null)
				{
					customDictionary.SetSystemLanguage(language);
				}
			}
			return languageFound;
		}

		/// <summary>
		/// Changes only the customer selection, leaving system and operator untouched.
		/// </summary>
		public static bool SetCustomerLanguage(string language)
		{
			bool languageFound = true;
			if(language!=null) {
				for (int i = 0; i < dictionaries.Count; i++)
				{
					if (!dictionaries[i].SetCustomerLanguage(language))
					{
						languageFound = false;
					}
				}
				if (customDictionary != null)
				{
					customDictionary.SetCustomerLanguage(language);
				}
			}
			return languageFound;
		}

		/// <summary>
		/// Changes only the operator selection, which T and TrlEnum use.
		/// </summary>
		public static bool SetOperatorLanguage(string language)
		{
			bool languageFound = true;
			if(language!=null) {
				for (int i = 0; i < dictionaries.Count; i++)
				{
					if (!dictionaries[i].SetOperatorLanguage(language))
					{
						languageFound = false;
					}
				}
				if (customDictionary != null)
				{
					customDictionary.SetOperatorLanguage(language);
				}
			}
			return languageFound;
		}

		/// <summary>
		/// These getters read dictionaries[0] only and return an empty string when no table is
		/// loaded or the choice is native.
		/// </summary>
		public static string GetSystemLanguage()
		{
			if (dictionaries.Count > 0)
			{
				return dictionaries[0].GetSystemLanguage();
			}
			return "";
		}

		public static string GetCustomerLanguage()
		{
			if (dictionaries.Count > 0)
			{
				return dictionaries[0].GetCustomerLanguage();
			}
			return "";
		}

		public static string GetOperatorLanguage()
		{
			if (dictionaries.Count > 0)
			{
				return dictionaries[0].GetOperatorLanguage();
			}
			return "";

		}

		public static string GetOperatorLocalLanguage()
		{
			if (dictionaries.Count > 0)
			{
				return dictionaries[0].GetOperatorLocalLanguage();
			}
			return "";
		}

		/// <summary>
		/// Returns the first table's own map, so later removals by CleanUnusedDictionaries show
		/// through; with no tables, a new empty map.
		/// </summary>
		public static StringDictionary GetAvailableLanguages()
		{
			if (dictionaries.Count > 0)
			{
				return dictionaries[0].AvailableLanguages;
			}
			return new StringDictionary();
		}

		/// <summary>
		/// Reloads every table from its file by name and restores the languages afterwards, since
		/// fresh tables start native. System goes first because setting it resets customer and
		/// operator, and the operator's regional code is used unless it reads empty. The custom
		/// table is not reloaded.
		/// </summary>
		public static void RenewDictionaries()
		{
			string[] fileNames = new string[dictionaries.Count];
			for (int i = 0; i < dictionaries.Count; i++)
			{
				fileNames[i] = dictionaries[i].FileName;
			}
			string systemLanguage = GetSystemLanguage();
			string customerLanguage = GetCustomerLanguage();
			string operatorLanguage = GetOperatorLocalLanguage();
			if (string.IsNullOrEmpty(operatorLanguage))
			{
				operatorLanguage = GetOperatorLanguage();
			}
			dictionaries.Clear();
			for (int i = 0; i < fileNames.Length; i++)
			{
				LoadDictionary(fileNames[i]);
			}
			if (!string.IsNullOrEmpty(systemLanguage))
			{
				SetLanguage(systemLanguage);
			}
			if (!string.IsNullOrEmpty(customerLanguage))
			{
				SetCustomerLanguage(customerLanguage);
			}
			if (!string.IsNullOrEmpty(operatorLanguage))
			{
				SetOperatorLanguage(operatorLanguage);
			}
		}

		/// <summary>
		/// Frees the translation columns of languages not in usedLanguages, keeping a regional code
		/// whose two-letter base is listed; with {de}, de-ch stays and fr goes. Columns are nulled
		/// rather than removed so language indexes stay valid, and a cleared code can still be
		/// selected but finds no text. A null or empty set leaves everything.
		/// </summary>
		public static void CleanUnusedDictionaries(SortedSet<string> usedLanguages)
		{
			if (usedLanguages == null || usedLanguages.Count == 0)
			{
				return;
			}
			for (int i = dictionaries.Count - 1; i >= 0; i--)
			{
				Dictionary d = dictionaries[i];
				// Codes are collected first because removing keys from AvailableLanguages while
				// enumerating them would throw.
				List<String> unusedLanguages = new List<string>();
				// StringDictionary returns its keys lowercased, so usedLanguages is matched
				// against lowercase codes.
				foreach (string lang in d.AvailableLanguages.Keys)
				{
					bool used = false;
					if (usedLanguages.Contains(lang))
					{
						used = true;
					}
					else if (lang.Contains("-") && lang.Length == 5)
					{
						// es-ES	
						string fallback = lang.Substring(0, 2);
						if (usedLanguages.Contains(fallback))
						{
							used = true;
						}
					}
					if (!used)
					{
						unusedLanguages.Add(lang);
					}
				}
				foreach (string lang in unusedLanguages)
				{
					int index, fallback;
					bool success;
					// success is false for a code missing from languages, so only existing columns
					// are cleared.
					d.GetLanguageIndex(lang, out index, out fallback, out success);
					if (success)
					{
						foreach (DictionaryItem item in d.items)
						{
							item.Translations.SetValue(null, index);
						}
					}
				}
				foreach (string lang in unusedLanguages)
				{
					d.AvailableLanguages.Remove(lang);
				}
			}
		}

		/// <summary>
		/// Only for the language code _ar_! are ASCII digits replaced by the Arabic-Indic digits
		/// U+0660 to U+0669. Digits inside a format item are kept so indexes and specifiers still
		/// work, and doubled braces are skipped as escapes. Example: in "{0:N2} of 15" the 0 and 2
		/// stay and 15 becomes U+0661 U+0665.
		/// </summary>
		private static string TranslateArabicDigits(string language, string message)
		{
			if (language == "_ar_!")
			{
				var chars = message.ToCharArray();
				int len = chars.Length;
				bool translating = false;
				for (int i = 0; i < len; i++)
				{
					var digit = chars[i];
					var next = i < len - 1 ? chars[i + 1] : '\0';
					if (digit == '{')
					{
						if (next == '{')
							i++;
						else
							translating = true;
					}
					else if (digit == '}')
					{
						if (next == '}')
							i++;
						else
							translating = false;
					}
					else if (!translating && digit >= '0' && digit <= '9')
					{
						chars[i] = (char)(digit - '0' + '\u0660');
					}
				}
				message = new string(chars);
			}
			return message;
		}

		/// <summary>
		/// Extension form: translates into the operator language and records the text pair, with no
		/// formatting or digit mapping.
		/// </summary>
		public static string T(this string message)
		{
			return T(false, message);
		}

		/// <summary>
		/// The first non-null result wins: the custom table, then the tables from newest to oldest.
		/// With none, the message comes back as given.
		/// </summary>
		public static string T(bool skipLastStringMemorisation, string message)
		{
			if (!skipLastStringMemorisation)
			{
				LastOriginalString = message;
			}
			string translation = null;
			if (customDictionary != null)
			{
				translation = customDictionary.TranslateOperator(message);
			}
			if (translation == null)
			{
				for (int i = dictionaries.Count - 1; i >= 0; i--)
				{
					translation = dictionaries[i].TranslateOperator(message);
					if (translation != null)
					{
						break;
					}
				}
			}
			string finalStr = message;
			if (translation != null)
			{
				finalStr = translation;
			}
			if (!skipLastStringMemorisation)
			{
				LastTranslatedString = finalStr;
			}
			return finalStr;
		}

		/// <summary>
		/// Returns the LanguageID of the customer or system language.
		/// </summary>
		public static int CustomerLanguageID
		{
			get
			{
				if (dictionaries.Count > 0)
				{
					string language = dictionaries[0].GetCustomerLanguage();
					if (language == "")
					{
						// If customer language is not specified use the system language.
						language = dictionaries[0].GetSystemLanguage();
					}
					// -1 stands for no table or a native choice on both selections; otherwise the
					// result is the code's LanguageCodeToHash value, such as 25966 for en.
					return language == "" ? -1 : LanguageCodeToHash(language);
				}
				else
				{
					return -1;
				}
			}
		}
		/// <summary>
		/// Returns the LanguageID of the operator's base language.
		/// </summary>
		public static int CurrentLanguageID
		{
			get
			{
				if (dictionaries.Count > 0)
				{
					// Uses the base code of a regional choice, such as de for de-ch, whereas
					// CurrentLocalLanguageID keeps de-ch.
					string language = dictionaries[0].GetOperatorLanguage();
					return language == "" ? -1 : LanguageCodeToHash(language);
				}
				else
				{
					return -1;
				}
			}
		}
		/// <summary>
		/// Returns the LanguageID of the operator's local language.
		/// </summary>
		public static int CurrentLocalLanguageID
		{
			get
			{
				if (dictionaries.Count > 0)
				{
					string language = dictionaries[0].GetOperatorLocalLanguage();
					return language == "" ? -1 : LanguageCodeToHash(language);
				}
				else
				{
					return -1;
				}
			}
		}
		/// <summary>
		/// Returns the LanguageID of the system language.
		/// </summary>
		public static int SystemLanguageID
		{
			get
			{
				if (dictionaries.Count > 0)
				{
					string language = dictionaries[0].GetSystemLanguage();
					return language == "" ? -1 : LanguageCodeToHash(language);
				}
				else
				{
					return -1;
				}
			}
		}

		public static int OperatorLanguageID
		{
			get
			{
				return CurrentLanguageID;
			}
		}

		public static string T(string message, params object[] args)
		{
			// With T(string) an extension method, a "using static" call T(text) lands here: no arguments, no formatting.
			if (args == null || args.Length == 0)
				return T(message);
			// The operator translation is looked up first, then its N and C items are widened,
			// then it is formatted and its digits are mapped for the operator's base language.
			string translation = ConvertCurrencyFormat(T(message));

			string finalStr;
			// LocalFormat starts as the current culture and is null only after SetLocalFormat was
			// given null, in which case string.Format uses the current culture.
			if (LocalFormat == null)
			{
				finalStr = string.Format(translation, args);
			}
			else
			{
				finalStr = string.Format(LocalFormat, translation, args);
			}
			finalStr = TranslateArabicDigits(GetOperatorLanguage(), finalStr);
			return finalStr;
		}

		/// <summary>
		/// Translates into any language code without changing the stored selections. A table that
		/// does not know the code is skipped; an empty code counts as known but selects native
		/// text, so the message returns with only digit mapping. test and test2 return the
		/// upper-cased or case-swapped message from the first table tried.
		/// </summary>
		public static string TL(string message, string language)
		{
			int index;
			int fallback;
			bool success;
			string translation = null;
			if (customDictionary != null)
			{
				customDictionary.GetLanguageIndex(language, out index, out fallback, out success);
				if (success)
				{
					translation = customDictionary.Translate(message, index, fallback);
				}
			}
			if (translation == null)
			{
				for (int i = dictionaries.Count - 1; i >= 0; i--)
				{
					Dictionary dic = dictionaries[i];
					dic.GetLanguageIndex(language, out index, out fallback, out success);
					if (success)
					{
						translation = dic.Translate(message, index, fallback);
						if (translation != null)
						{
							break;
						}
					}
				}
			}
			if (translation == null)
			{
				return TranslateArabicDigits(language, message);
			}
			else
			{
				return TranslateArabicDigits(language, translation);
			}
		}

		/// <summary>
		/// Digits from the formatted arguments are mapped too; digits already mapped in the
		/// template lie outside 0 to 9 and stay as they are.
		/// </summary>
		public static string TL(string message, string language, params object[] args)
		{
			string translation = ConvertCurrencyFormat(TL(message, language));

			string finalStr;
			if (LocalFormat == null)
			{
				finalStr = string.Format(translation, args);
			}
			else
			{
				finalStr = string.Format(LocalFormat, translation, args);
			}
			return TranslateArabicDigits(language, finalStr);
		}

		/// <summary>
		/// When no table has a customer entry, falls back to the system-language result of TS, then
		/// maps digits for the customer code.
		/// </summary>
		public static string TC(string message)
		{
			string translation = null;
			if (customDictionary != null)
			{
				translation = customDictionary.TranslateCustomer(message);
			}
			if (translation == null)
			{
				for (int i = dictionaries.Count - 1; i >= 0; i--)
				{
					translation = dictionaries[i].TranslateCustomer(message);
					if (translation != null)
					{
						break;
					}
				}
			}
			if (translation == null)
			{
				return TranslateArabicDigits(GetCustomerLanguage(), TS(message));
			}
			else
			{
				return TranslateArabicDigits(GetCustomerLanguage(), translation);
			}
		}

		public static string TC(string message, params object[] args)
		{
			string translation = ConvertCurrencyFormat(TC(message));

			string finalStr;
			if (LocalFormat == null)
			{
				finalStr = string.Format(translation, args);
			}
			else
			{
				finalStr = string.Format(LocalFormat, translation, args);
			}
			return TranslateArabicDigits(GetCustomerLanguage(), finalStr);
		}

		/// <summary>
		/// Does the same lookup through the system selection; untranslated text is returned as
		/// given, apart from digit mapping.
		/// </summary>
		public static string TS(string message)
		{
			string translation = null;
			if (customDictionary != null)
			{
				translation = customDictionary.TranslateSystem(message);
			}
			if (translation == null)
			{
				for (int i = dictionaries.Count - 1; i >= 0; i--)
				{
					translation = dictionaries[i].TranslateSystem(message);
					if (translation != null)
					{
						break;
					}
				}
			}
			if (translation == null)
			{
				return TranslateArabicDigits(GetSystemLanguage(), message);
			}
			else
			{
				return TranslateArabicDigits(GetSystemLanguage(), translation);
			}
		}

		public static string TS(string message, params object[] args)
		{
			string translation = ConvertCurrencyFormat(TS(message));

			string finalStr;
			if (LocalFormat == null)
			{
				finalStr = string.Format(translation, args);
			}
			else
			{
				finalStr = string.Format(LocalFormat, translation, args);
			}
			return TranslateArabicDigits(GetSystemLanguage(), finalStr);
		}

		/// <summary>
		/// A single value shared by all callers, so it holds whatever the most recent recording T
		/// call saw.
		/// </summary>
		[NonSerialized]
		public static string LastOriginalString = "";

		[NonSerialized]
		public static string LastTranslatedString = "";

		/// <summary>
		/// Uses the operator's base language, the one GetOperatorLanguage reports.
		/// </summary>
		public static string TrlEnum(Enum value)
		{
			return TrlEnum(value, GetOperatorLanguage());
		}

		public static string TrlEnum(Enum value, string language)
		{
			// A value that alias members share is named by the member declared first: its ToString
			// may name any of them (Mono names the last, DbPayment.PrintoutType's KEEP_DEFAULT).
			var member = Array.Find(value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static), field => value.Equals(field.GetValue(null)));
			if (member != null)
			{
				// The lookup text is the attribute's text when present, else the member name; a
				// value matching no member, such as a flags combination, uses ToString.
				var att = (Trl_TAttribute)Attribute.GetCustomAttribute(member, typeof(Trl_TAttribute));
				if (att != null)
				{
					return TL(att.Translation, language);
				}
			}
			return TL(member != null ? member.Name : value.ToString(), language);
		}

		[Obsolete("This method is obsolete. Use GetAvailableLanguages instead.")]
		public static StringDictionary GetLanguages()
		{
			return GetAvailableLanguages();
		}

		// Builds the integer encoding of a language so it fits well in databases
		public static int LanguageCodeToHash(string languageCode)
		{
			if (string.IsNullOrEmpty(languageCode))
				return 0;
			int result = 0;
			languageCode = languageCode.ToLower();
			// Check if the languageCode is composed of a language followed by a country
			if (languageCode.Contains("-") && languageCode.Length == 5)
			{
				// en-us will be transformed into usen
				languageCode = languageCode.Replace("-", "");
				languageCode = languageCode.Substring(2, 2) + languageCode.Substring(0, 2);
				for (int index = 0; index < languageCode.Length; index++)
				{
					result = (result << 7) + languageCode[index];
				}
			}
			else
			{
				for (int index = 0; index < languageCode.Length; index++)
				{
					result = (result << 8) + languageCode[index];
				}
			}
			return result;
		}

		// This function might return the wrong why, two translations might share the same description
		public static string DescriptionToCode(string description)
		{
			// Returns the first code whose display name matches exactly, lowercased, or an empty
			// string when none does.
			var result = "";
			// Search for the LanguageCode with provided LanguageDescription
			foreach (System.Collections.DictionaryEntry item in GetAvailableLanguages())
			{
				if (object.Equals(item.Value, description))
				{
					return item.Key.ToString().ToLower();
				}
			}
			return result;
		}

		// This function is reverse to LanguageCodeToHash
		public static string HashToLanguageCode(int hash)
		{
			var result = "";
			var originalHash = hash;
			// Values above the largest three-letter code are decoded as a [xx-XX] languageCode
			if (hash > 8026746)
			{
				while (hash > 0)
				{
					result = ((char)((char)hash & (char)127)) + result;
					hash = hash >> 7;
				}
			}
			else
			{
				while (hash > 0)
				{
					result = ((char)((char)hash & (char)255)) + result;
					hash = hash >> 8;
				}
			}
			if (originalHash > 8026746)
			{
				result = result.Substring(2, 2) + '-' + result.Substring(0, 2);
			}
			return result;
		}
	}
}
