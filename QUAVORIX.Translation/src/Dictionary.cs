/*
 * Loads one XML translation table into memory and looks up texts in it. The constructor or FromXml
 * feeds an XmlTextReader to LoadFromReader, which collects language codes, their display names and
 * rows of native text with one translation per language, then sorts the rows so Translate can
 * binary-search them. Three language selections (system, customer and operator) each hold an index
 * into the language list plus an optional base-language fallback index, and GetLanguageIndex turns
 * a code into that pair. SetSystemLanguage also overwrites the other two selections, so it has to
 * run before the customer and operator setters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections.Specialized;

namespace QUAVORIX.Translation
{

	internal class Dictionary
	{
		/// <summary>
		/// Rows are sorted by native text with ordinal comparison after loading, and the binary
		/// search in Translate depends on that order.
		/// </summary>
		internal readonly List<DictionaryItem> items;
		/// <summary>
		/// Language codes in the order their LANGUAGE elements appear; a code's position is the
		/// column it uses in every DictionaryItem.Translations array.
		/// </summary>
		internal readonly StringCollection languages;

		/// <summary>
		/// Each selection is a pair: the index of the chosen code and, for a five-character
		/// regional code such as es-es, the index of its two-letter base code or -1.
		/// </summary>
		int systemLanguageIndex;
		int systemLanguageFallbackIndex;
		int customerLanguageIndex;
		int customerLanguageFallbackIndex;
		internal int operatorLanguageIndex;
		int operatorLanguageFallbackIndex = -1;

		/// <summary>
		/// Negative indexes are sentinels: -1 selects the native text, and -2 and -3 select the two
		/// synthetic test transforms; an index of zero or more points into languages and into each
		/// item's Translations.
		/// </summary>
		private const int nativeLanguage = -1;
		private const int testDictionaryUpper = -2;
		private const int testDictionaryReverse = -3;


		/// <summary>
		/// One reusable probe for BinarySearch; Translate locks it while setting its Native so
		/// concurrent lookups do not overwrite each other's key.
		/// </summary>
		readonly DictionaryItem searchItem;

		/// <summary>
		/// Maps each language code to the text content of its LANGUAGE element, its display name.
		/// </summary>
		public StringDictionary AvailableLanguages;

		readonly string fileName;
		public string FileName {
			get { return fileName; }
		}

		private Dictionary()
		{
			items = new List<DictionaryItem>();
			languages = new StringCollection();
			AvailableLanguages = new StringDictionary();
			systemLanguageIndex = nativeLanguage;
			customerLanguageIndex = nativeLanguage;
			operatorLanguageIndex = nativeLanguage;
			searchItem = new DictionaryItem(0);
		}

		public Dictionary(string dictionaryFile) : this(null, dictionaryFile) { }
		public Dictionary(Stream dictionaryReader, string dictionaryFileName) : this()
		{
			// With no stream and no existing file the dictionary stays empty but still remembers
			// the file name.
			if (dictionaryReader == null && File.Exists(dictionaryFileName))
			{
				dictionaryReader = new FileStream(dictionaryFileName, FileMode.Open, System.IO.FileAccess.Read);
			}
			fileName = dictionaryFileName;
			if (dictionaryReader != null) {
				// XmlResolver is null so the parser does not fetch external entities or DTDs.
				LoadFromReader(new XmlTextReader(dictionaryReader) { XmlResolver = null });
			}
		}

		private void LoadFromReader(XmlTextReader reader)
		{
			if(reader != null) {
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						// Only the code attribute is read, and the text node right after the start
						// tag becomes the display name; a second LANGUAGE with the same code makes
						// StringDictionary.Add throw.
						if (reader.Name == "LANGUAGE")
						{
							string language = "";
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "code")
								{
									language = reader.Value;
									languages.Add(language);
									break;
								}
							}
							reader.Read();
							AvailableLanguages.Add(language, reader.Value);
						}
						else if (reader.Name == "ROW")
						{
							// Sized by the languages declared before this row, which sets how many
							// translation columns the row has.
							DictionaryItem item = new DictionaryItem(languages.Count);
							int baseDepth = reader.Depth;
							// Reads child nodes until the reader climbs back to the ROW's own
							// depth, which happens at its end tag.
							do
							{
								reader.Read();
								if (reader.NodeType == XmlNodeType.Element)
								{
									if (reader.Name == "NATIVE")
									{
										reader.Read();
										item.Native = ParseEscapeSequences(reader.Value);
									}
									else if (reader.Name == "TR")
									{
										reader.MoveToAttribute("code");
										// TR elements whose code was not declared in a LANGUAGE
										// element are skipped.
										int idx = languages.IndexOf(reader.Value);
										if (idx >= 0)
										{
											reader.Read();
											item.Translations[idx] = ParseEscapeSequences(reader.Value);
										}
									}
								}
							} while (reader.Depth > baseDepth);
							// Rows without a NATIVE element are dropped, since no lookup key could
							// reach them.
							if (item.Native != null)
							{
								items.Add(item);
							}
						}
					}
				}
				reader.Close();
			}
			// Sorting is required for the binary search in Translate, and it also runs on an empty
			// list when there was no reader.
			items.Sort();
		}

		internal static Dictionary FromXml(string dictionaryXml)
		{
			Dictionary dic = new Dictionary();
			dic.LoadFromReader(new XmlTextReader(new StringReader(dictionaryXml)) { XmlResolver = null });
			return dic;
		}

		/// <summary>
		/// Turns the backslash escapes \n, \r, \\, \" and \' in file text into the characters they
		/// stand for; a string without a backslash is returned unchanged.
		/// </summary>
		private string ParseEscapeSequences(string str)
		{
			if (str.IndexOf('\\') >= 0)
			{
				str = str.Replace("\\n", "\n");
				str = str.Replace("\\r", "\r");
				str = str.Replace("\\\\", "\\");
				str = str.Replace("\\\"", "\"");
				str = str.Replace("\\'", "'");
			}
			return str;
		}


		/// <summary>
		/// The argument is lowercased before IndexOf, which compares it with the stored codes
		/// exactly as written. Example: es-es at 3 and es at 1 give index 3 and fallback 1; an
		/// unlisted fr-ca gives index -1 and dictionaryFound false; an empty code also gives -1 but
		/// counts as found, meaning native text was asked for. A null code throws.
		/// </summary>
		internal void GetLanguageIndex(string language, out int index, out int fallbackIndex, out bool dictionaryFound)
		{
			dictionaryFound = true;
			fallbackIndex = -1;

			language = language.ToLower();
			if (language == "test")
			{
				index = testDictionaryUpper;
				return;
			}
			else if (language == "test2")
			{
				index = testDictionaryReverse;
				return;
			}
			index = languages.IndexOf(language);
			if (index < 0)
			{
				index = nativeLanguage;
			}
			else if (language.Contains("-") && language.Length == 5)
			{
				// es-ES	
				string fallback = language.Substring(0, 2);
				fallbackIndex = languages.IndexOf(fallback);
			}
			dictionaryFound = index >= 0 || language == "";
		}

		internal bool SetSystemLanguage(string language)
		{
			bool dictionaryFound;
			GetLanguageIndex(language, out systemLanguageIndex, out systemLanguageFallbackIndex, out dictionaryFound);
			// Resetting customer and operator to the system choice is why callers set the system
			// language first.
			customerLanguageIndex = operatorLanguageIndex = systemLanguageIndex;
			customerLanguageFallbackIndex = operatorLanguageFallbackIndex = systemLanguageFallbackIndex;
			return dictionaryFound;
		}

		internal string GetSystemLanguage()
		{
			// Native selection and the test codes have negative indexes and read back as an empty
			// string, as in the other getters.
			if (systemLanguageIndex < 0 || systemLanguageIndex >= languages.Count)
			{
				return "";
			}
			return languages[systemLanguageIndex];
		}

		internal bool SetCustomerLanguage(string language)
		{
			bool dictionaryFound;
			GetLanguageIndex(language, out customerLanguageIndex, out customerLanguageFallbackIndex, out dictionaryFound);
			return dictionaryFound;
		}

		internal string GetCustomerLanguage()
		{
			if (customerLanguageIndex < 0 || customerLanguageIndex >= languages.Count)
			{
				return "";
			}
			return languages[customerLanguageIndex];
		}

		internal bool SetOperatorLanguage(string language)
		{
			bool dictionaryFound;
			GetLanguageIndex(language, out operatorLanguageIndex, out operatorLanguageFallbackIndex, out dictionaryFound);
			return dictionaryFound;
		}

		internal string GetOperatorLocalLanguage()
		{
			if (operatorLanguageIndex < 0 || operatorLanguageIndex >= languages.Count)
			{
				return "";
			}
			return languages[operatorLanguageIndex];
		}

		internal string GetOperatorLanguage()
		{
			// Reports the base code when a regional code with a listed base was chosen, otherwise
			// the chosen code itself; for example, de-ch with de listed gives de.
			if (operatorLanguageFallbackIndex >= 0 && operatorLanguageFallbackIndex < languages.Count)
			{
				return languages[operatorLanguageFallbackIndex];
			}
			return GetOperatorLocalLanguage();
		}

		/// <summary>
		/// Returns null when the index selects native text or the message has no row, so callers
		/// can try another dictionary; a found row with an empty or missing entry uses the fallback
		/// column when one is given.
		/// </summary>
		internal string Translate(string message, int languageIndex, int fallbackLanguageIndex)
		{
			string translated = null;
			if (languageIndex == testDictionaryUpper)
			{
				if (message != null)
				{
					translated = message.ToUpper();
				}
			}
			else if (languageIndex == testDictionaryReverse)
			{
				StringBuilder sb = new StringBuilder(message);
				for (int i = 0; i < sb.Length; i++)
				{
					if (char.IsLower(sb[i]))
					{
						sb[i] = char.ToUpper(sb[i]);
					}
					else
					{
						sb[i] = char.ToLower(sb[i]);
					}
				}
				translated = sb.ToString();
			}
			else if (languageIndex > nativeLanguage)
			{
				int at;
				lock (searchItem)
				{
					searchItem.Native = message;
					// A null comparer makes BinarySearch use DictionaryItem.CompareTo, the same
					// ordinal order Sort used.
					at = items.BinarySearch(0, items.Count, searchItem, null);
				}
				if (at >= 0)
				{
					DictionaryItem item = items[at];
					translated = item.Translations[languageIndex];
					// An empty entry with no fallback index is returned as the empty string rather
					// than null.
					if (string.IsNullOrEmpty(translated) && fallbackLanguageIndex >= 0)
					{
						translated = item.Translations[fallbackLanguageIndex];
					}
				}
			}
			return translated;
		}

		internal string TranslateSystem(string message)
		{
			return Translate(message, systemLanguageIndex, systemLanguageFallbackIndex);
		}

		internal string TranslateCustomer(string message)
		{
			return Translate(message, customerLanguageIndex, customerLanguageFallbackIndex);
		}

		internal string TranslateOperator(string message)
		{
			return Translate(message, operatorLanguageIndex, operatorLanguageFallbackIndex);
		}
	}

	/// <summary>
	/// One row: the native source text and one translation slot per language, null where the file
	/// had no TR for it.
	/// </summary>
	internal class DictionaryItem : IComparable
	{
		public string Native;
		public string[] Translations;

		public DictionaryItem(int numLanguages)
		{
			Translations = new string[numLanguages];
		}

		/// <summary>
		/// Ordinal comparison keeps sorting and searching independent of the current culture.
		/// </summary>
		public int CompareTo(object o)
		{
			return String.Compare(Native, ((DictionaryItem)o).Native, StringComparison.Ordinal);
		}
	}
}
