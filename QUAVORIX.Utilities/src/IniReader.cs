using System.IO;

namespace QUAVORIX.Utilities
{
	/// <summary>
	/// Reads an ini file line by line as IniValue objects. Blank lines and comment lines (starting
	/// with ';', '#' or "//") are skipped.
	/// </summary>
	public class IniReader
	{
		private readonly TextReader reader;
		private int numLine;

		/// <summary>The whole file is read at once, so it is not kept open.</summary>
		public IniReader(string fileName) : this(new StringReader(File.ReadAllText(fileName)))
		{
		}

		public IniReader(TextReader reader)
		{
			this.reader = reader;
		}

		/// <summary>Returns the next line, or null at the end of the text.</summary>
		public IniValue ReadParam()
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				numLine++;
				line = line.Trim();
				if (line.Length == 0 || line[0] == ';' || line[0] == '#' || line.StartsWith("//")) continue;
				return new IniValue(line, numLine);
			}
			return null;
		}
	}
}
