using System.IO;
using System.Text;
using Microsoft.Extensions.Configuration;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Configuration.Extensions;
using Xunit;

namespace QUAVORIX.Tests
{
    public class CoreConfigurationTests
    {
        private static CoreConfiguration Bind(IConfigurationBuilder builder)
        {
            return builder.Build().GetSection("Core").Get<CoreConfiguration>();
        }

        [Fact]
        public void IniLinesBindToTheirOptions()
        {
            const string ini = "SHOP 12\nTILL 3\nSERVER central@jhttp://127.0.0.1:9090 Compressed=Yes\nFISCAL_PRINTER Type=TEST\n";
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(ini));

            var core = Bind(new ConfigurationBuilder().AddCoreIni(stream, "till.ini"));

            Assert.Equal("till.ini", core.Source);
            Assert.Equal("12", core.Shop.Value.Value);
            Assert.Equal("central@jhttp://127.0.0.1:9090", core.Server.Value.Value);
            Assert.True(core.Server.Compressed.Value);
            // A section named by its legacy spelling reaches its property.
            Assert.Equal("TEST", core.FiscalPrinter.Type.Value);
        }

        [Fact]
        public void JsonFileBindsTheSameOptions()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            File.WriteAllText(file, "{ \"Core\": { \"Shop\": { \"Value\": \"7\" }, \"Server\": { \"Value\": \"central@tcp://127.0.0.1:9091\", \"Compressed\": \"false\" } } }");
            try
            {
                var core = Bind(new ConfigurationBuilder().AddCoreJson(file));

                Assert.Equal("7", core.Shop.Value.Value);
                Assert.Equal("central@tcp://127.0.0.1:9091", core.Server.Value.Value);
                Assert.False(core.Server.Compressed.Value);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
