/*
 * Builds dash-joined identifiers from the current tick count padded to 18 digits, a caller code
 * fitted to 8 characters and an 8-digit random number, with one shared instance created on first
 * use of Guid.
 */
using System;

namespace QUAVORIX.Concentrator
{
  public class Counters
  {
    public string GetGuid(int code)
    {
      // Seeded from the current millisecond (0 to 999), so the random part comes from at most 1000
      // distinct sequences.
      Random r = new Random(DateTime.Now.Millisecond);
      System.Threading.Thread.Sleep(10);
      // Code 42 becomes 00000042; a code longer than 8 characters keeps only its first 8.
      return  DateTime.Now.Ticks.ToString().PadLeft(18, '0').Substring(0, 18) + "-" +  
	        code.ToString().PadLeft(8, '0').Substring(0, 8) + "-" +
	        r.Next(99999999).ToString().PadLeft(8, '0').Substring(0, 8);

    }

    public string GetGuid(string code)
    {
      Random r = new Random(DateTime.Now.Millisecond);
      System.Threading.Thread.Sleep(10);
      return DateTime.Now.Ticks.ToString().PadLeft(18, '0').Substring(0, 18) + "-" +
              code.PadLeft(8, '0').Substring(0, 8) + "-" +
              r.Next(99999999).ToString().PadLeft(8, '0').Substring(0, 8);
    }
    private static Counters currentInstance;
    public static Counters Guid
    {
      get
      {
        if (currentInstance == null)
        {
          currentInstance = new Counters();
        }
        return currentInstance;
      }
    }
  }
}
