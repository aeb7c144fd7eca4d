/*
 * Point-balance response that reads the point count from the message text of a 200 reply.
 */
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.Consumer.DataClasses
{
  public class WsPointBalanceResponse : WsResponseBase
  {
    public int Points { get; set; }

    public override void SetResult(int statusCode, string message, string errorMessage)
    {
      base.SetResult(statusCode, message, errorMessage);
      if (statusCode == 200)
        this.Points = SafeConvert.ToInt32(message);
      // Status 0 also counts as success, but Points is parsed only for 200 and so stays 0 in that
      // case.
      this.Success |= statusCode == 0;
    }
  }
}
