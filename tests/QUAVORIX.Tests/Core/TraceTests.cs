using System;
using System.IO;
using System.Linq;
using QUAVORIX.Core.Debug;
using Xunit;

namespace QUAVORIX.Tests
{
    public class TraceTests
    {
        [Fact]
        public void TracerWritesItsDailyFileByLevel()
        {
            var dir = Path.Combine(Path.GetTempPath(), "trace-" + Guid.NewGuid().ToString("N"));
            var conf = Trace.Configuration;
            conf.Path = dir;
            conf.Prefix = "test_";
            conf.Level = Trace.TraceLevel.Standard;
            Trace.ApplyConfiguration(conf);
            bool raised = false;
            EventHandler<QUAVORIX.Core.Debug.Delegates.ExceptionLoggedEventArgs> handler = (s, e) => raised = e.ShowDialog;
            Trace.ExceptionLogged += handler;
            try
            {
                Trace.Trc("sold {0} items", 3);
                Trace.TrcFull("full detail hidden at standard level");
                Trace.LogException(new InvalidOperationException("broken drawer"), "while closing", true);
                Trace.Close();

                var file = Trace.GetTracesFileNameByDate(DateTime.Now).Single();
                Assert.Equal(Path.Combine(dir, "test_" + DateTime.Now.ToString("yyyy-MM-dd") + ".trace"), file);
                var text = File.ReadAllText(file);
                Assert.Contains("sold 3 items", text);
                Assert.DoesNotContain("full detail", text);
                Assert.Contains("broken drawer", text);
                Assert.True(raised);
            }
            finally
            {
                Trace.ExceptionLogged -= handler;
                Trace.Close();
                Directory.Delete(dir, true);
            }
        }
    }
}
