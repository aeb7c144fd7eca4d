/*
 * Keeps the requested data kinds as bit flags in one int. Request gives the value as a decimal
 * string, and Init parses such a string back. An empty or unparsable string falls back to
 * requesting everything.
 */
using QUAVORIX.Core.Debug;

namespace QUAVORIX.SharedLogic
{
  public class DataCollectorHelperRequest
  {
    private int _requests;

    public DataCollectorHelperRequest(bool setAll = false)
    {
      if (setAll)
        RequestAll();
    }

    public bool IsSet(DataCollectorHelperRequestEnum dchr)
    {
      // True if any bit of the given flag is set, so a flag made of several bits counts as
      // requested when only some of them are set.
      return (_requests & (int)dchr) != 0;
    }

    public void Set(DataCollectorHelperRequestEnum dchr)
    {
      // Missing bits are added with OR and bits already set stay as they are, so the value never
      // double counts.
      if ((_requests & (int)dchr) != (int)dchr)
        _requests |= (int)dchr;
    }

    public string Request
    {
      get
      {
        return _requests.ToString();
      }
    }

    public bool IsEmpty
    {
      get
      {
        return _requests == 0;
      }
    }

    public void RequestAll()
    {
      // int.MaxValue sets every bit except the sign bit, so each positive flag value reads as set.
      _requests = int.MaxValue;
    }

    public void Init(string stringParameter)
    {
      if (string.IsNullOrWhiteSpace(stringParameter))
      {
        Trace.Log("WARNING DataCollectorHelperRequest.Init called with empty parameter, set all values");
        RequestAll();
        return;
      }

      int checkedParameter;
      if (!int.TryParse(stringParameter, out checkedParameter))
      {
        Trace.Log("ERROR DataCollectorHelperRequest.Init called with wrong parameter " + stringParameter + ", set all values");
        RequestAll();
        return;
      }

      // Any integer is accepted as it is, including zero. CreateZipFilesList treats zero as a
      // request for everything.
      _requests = checkedParameter;
    }
  }
}
