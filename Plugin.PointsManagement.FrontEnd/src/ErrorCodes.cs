/*
 * Error codes of the points plugin, each tied to its translatable message.
 */
using QUAVORIX.Translation;

namespace Plugin.PointsManagement.FrontEnd
{
  public enum ErrorCodes
  {
    [Trl_T("Ok")]
    Ok = 0,

    [Trl_T("Could not calculate campaign points: {0}")]
    CouldNotCalculatePoints = 2001
  }
}
