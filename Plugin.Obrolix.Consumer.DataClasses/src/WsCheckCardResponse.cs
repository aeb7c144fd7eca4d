/*
 * Card-check response that treats status 0 as success as well as 200.
 */
namespace Plugin.Obrolix.Consumer.DataClasses
{
  public class WsCheckCardResponse : WsResponseBase
  {
    public override void SetResult(int statusCode, string message, string errorMessage)
    {
      base.SetResult(statusCode, message, errorMessage);
      this.Success |= statusCode == 0;
    }
  }
}
