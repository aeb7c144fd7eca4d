using System.IO;
using System.IO.Compression;
using QUAVORIX.Compression;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
	public class IniTests
	{
		[Fact]
		public void LineParsedAndWrittenBack()
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, "; till settings\r\n\r\nserver alias@http://host:9090 Compressed=Yes\r\nSCREENSIZE Top=10 Font=\"Courier New\"\r\n");
				IniReader reader = new IniReader(file);
				IniValue server = reader.ReadParam();
				Assert.Equal("SERVER", server.Name);
				Assert.Equal(3, server.NumLine);
				Assert.Equal("YES", server.ValueOf("compressed", "NO").ToUpper());
				Assert.Null(server.ValueOf("Fallback"));
				Assert.Equal("alias@http://host:9090", server.Parameters[0]);
				Assert.Equal("", server.Values[0]);
				Assert.Equal(1, server.Count);

				IniValue screen = IniValue.GetParameter(file, "SCREENSIZE");
				IniValue copy = screen.GetACopy();
				Assert.Equal("Courier New", screen.ValueOf("Font", ""));
				Assert.Equal(1, screen.Count);
				Assert.Equal(2, copy.Count);
				Assert.Equal("SCREENSIZE", reader.ReadParam().Name);
				Assert.Null(reader.ReadParam());

				copy.AddParamValue("Top", "20");
				copy.AddParamValue("Left", "5");
				copy.WriteToIniFile(file);
				Assert.Equal("SCREENSIZE Top=20 Font=\"Courier New\" Left=5", File.ReadAllLines(file)[3]);
				Assert.True(IniValue.ReplaceInFile(file, "host:9090", "other:80"));
				Assert.Equal("alias@http://other:80", IniValue.GetParameter(file, "SERVER").Parameters[0]);
				Assert.Equal("20", IniValue.GetParameter(file, "SCREENSIZE").ValueOf("TOP"));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void GZipStringRoundTrip()
		{
			string text = "<transaction>Caffè € 1,20</transaction>";
			byte[] packed = CompressionHelper.GZipStringToArray(text);
			Assert.Equal(text, CompressionHelper.GZipArrayToString(packed));
			Assert.Equal(text, (string)CompressionHelper.DecompressObject(CompressionHelper.CompressObject(text, CompressionLevel.Optimal)));

			Crc32 crc = new Crc32();
			crc.Update(System.Text.Encoding.ASCII.GetBytes("123456789"));
			Assert.Equal(0xCBF43926L, crc.Value);
		}
	}
}
