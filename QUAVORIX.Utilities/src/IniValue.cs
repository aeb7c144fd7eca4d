using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace QUAVORIX.Utilities
{
	/// <summary>
	/// One line of an ini file: a NAME followed by blank-separated parameters, each either
	/// "Param=Value" or a bare "Param" (whose value is ""). Double quotes group text holding blanks.
	/// ValueOf consumes the parameter it reads, so the parameters left afterwards are the unused ones.
	/// </summary>
	public class IniValue
	{
		/// <summary>Upper-case keyword of the line (e.g. SERVER).</summary>
		public string Name { get; set; }
		public List<string> Parameters { get; } = new List<string>();
		/// <summary>Values by index of Parameters; "" for a bare parameter.</summary>
		public List<string> Values { get; } = new List<string>();
		/// <summary>The line as read, trimmed.</summary>
		public string Line { get; private set; }
		/// <summary>Line number in the file, counting from 1 (0 when not read from a file).</summary>
		public int NumLine { get; private set; }
		public string ErrorDescription { get; set; }

		public int Count
		{
			get { return Parameters.Count; }
		}

		public IniValue(string line) : this(line, 0)
		{
		}

		public IniValue(string line, int numLine)
		{
			Line = (line ?? "").Trim();
			NumLine = numLine;
			Name = "";
			StringBuilder name = new StringBuilder();
			StringBuilder value = null;
			bool quoted = false, any = false, first = true;
			foreach (char c in Line + " ")
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (!quoted && char.IsWhiteSpace(c))
				{
					if (!any) continue;
					if (first) Name = name.ToString().ToUpperInvariant();
					else
					{
						Parameters.Add(name.ToString());
						Values.Add(value == null ? "" : value.ToString());
					}
					first = false;
					any = false;
					name.Length = 0;
					value = null;
				}
				else if (!quoted && c == '=' && value == null && !first)
				{
					value = new StringBuilder();
					any = true;
				}
				else
				{
					(value ?? name).Append(c);
					any = true;
				}
			}
		}

		/// <summary>
		/// Returns the value of the parameter (name matched ignoring case) and removes it from the
		/// parameters; returns defaultValue when it is missing.
		/// </summary>
		public string ValueOf(string name, string defaultValue = null)
		{
			int i = Parameters.FindIndex(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) return defaultValue;
			string result = Values[i];
			Parameters.RemoveAt(i);
			Values.RemoveAt(i);
			return result;
		}

		/// <summary>Returns the value of the parameter like ValueOf, but leaves it in the parameters.</summary>
		public string Peek(string name, string defaultValue = null)
		{
			int i = Parameters.FindIndex(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));
			return i < 0 ? defaultValue : Values[i];
		}

		/// <summary>Sets the parameter's value, adding the parameter when it is missing.</summary>
		public void AddParamValue(string name, string value)
		{
			int i = Parameters.FindIndex(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0)
			{
				Parameters.Add(name);
				Values.Add(value ?? "");
			}
			else Values[i] = value ?? "";
		}

		/// <summary>Removes all parameters (marks them as processed).</summary>
		public void Clear()
		{
			Parameters.Clear();
			Values.Clear();
		}

		public IniValue GetACopy()
		{
			IniValue copy = new IniValue(Line, NumLine) { Name = Name, ErrorDescription = ErrorDescription };
			copy.Clear();
			copy.Parameters.AddRange(Parameters);
			copy.Values.AddRange(Values);
			return copy;
		}

		/// <summary>The line rebuilt from Name and the current parameters, as written to an ini file.</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(Name);
			for (int i = 0; i < Parameters.Count; i++)
			{
				sb.Append(' ').Append(Quote(Parameters[i]));
				if (Values[i] != "") sb.Append('=').Append(Quote(Values[i]));
			}
			return sb.ToString();
		}

		static string Quote(string text)
		{
			return text.IndexOfAny(new[] { ' ', '\t', '=' }) >= 0 ? "\"" + text + "\"" : text;
		}

		/// <summary>
		/// Writes this line into the file in place of the first line with the same name, or adds it
		/// at the end. The file is created when missing.
		/// </summary>
		public void WriteToIniFile(string fileName)
		{
			List<string> lines = File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName)) : new List<string>();
			int i = lines.FindIndex(l => new IniValue(l).Name == Name);
			if (i < 0) lines.Add(ToString());
			else lines[i] = ToString();
			File.WriteAllLines(fileName, lines);
		}

		/// <summary>Returns the first line of the file with the given name, or null.</summary>
		public static IniValue GetParameter(string fileName, string name)
		{
			if (!File.Exists(fileName)) return null;
			IniReader reader = new IniReader(fileName);
			IniValue value;
			while ((value = reader.ReadParam()) != null)
			{
				if (string.Equals(value.Name, name, StringComparison.OrdinalIgnoreCase)) return value;
			}
			return null;
		}

		/// <summary>
		/// Replaces every occurrence of oldText with newText in the file. Returns false when the
		/// file or the text is not found.
		/// </summary>
		public static bool ReplaceInFile(string fileName, string oldText, string newText)
		{
			if (string.IsNullOrEmpty(oldText) || !File.Exists(fileName)) return false;
			string text = File.ReadAllText(fileName);
			if (text.IndexOf(oldText, StringComparison.Ordinal) < 0) return false;
			File.WriteAllText(fileName, text.Replace(oldText, newText ?? ""));
			return true;
		}
	}
}
