using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Extensions;

/// <summary>
/// Class representing extensions methods of PosButton2.
/// </summary>
public static class PosButton2Extensions
{
    public static int GetKeyNum(this PosButton2 key)
    {
        // Tag holds the key number; SafeConvert handles a tag that is missing or not a number.
        return SafeConvert.ToInt32(key.Tag);
    }
}
