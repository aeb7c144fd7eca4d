/*
 * Measures elapsed milliseconds with a Stopwatch that starts on construction; Intermediate returns
 * a lap time and restarts, and Stop returns the total and pauses.
 */
using System;
using System.Diagnostics;

namespace QUAVORIX.Debug
{
    [Obsolete("Use System.Diagnostic.Stopwatch class instead of this PerfTimer")]
    public class PerfTimer
    {
        private readonly Stopwatch stopwatch;

        public PerfTimer()
        {
            stopwatch = new Stopwatch();
            Start();
        }

        public void Start()
        {
            stopwatch.Start();            
        }

        /// <summary>
        /// Returns milliseconds since construction or since the previous Intermediate, then
        /// restarts the count from zero.
        /// </summary>
        public int Intermediate()
        {
            var intermediate = (int)stopwatch.ElapsedMilliseconds;
            stopwatch.Restart();
            return intermediate;
        }

        /// <summary>
        /// Does not reset, so a later Start adds to the same total.
        /// </summary>
        public int Stop()
        {
            var stop = stopwatch.ElapsedMilliseconds;
            stopwatch.Stop();
            return (int)stop;
        }

        public override string ToString()
        {
            // Reads the elapsed time without restarting or stopping the watch.
            var elapsed = (int)stopwatch.ElapsedMilliseconds;
            return String.Format("Int:{0}, Tot:{1}", elapsed, elapsed);
        }
    }
}
