/*
 * Declares the string matching modes, mapped for serialization and to an older type name; the last
 * three members are aliases reusing existing values.
 */
using System.Xml.Serialization;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
  /// <summary>
  /// Different matching modes for string comparison
  /// </summary>
  [SerializationMap("StringMatchingMode-1d86f1c1-e28e-428b-82ba-8d48442240cc")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.StringMatchingMode")]
  public enum StringMatchingMode
  {
    Any = 0,

    Beginning = 1,

    Exact = 2,
    Default = 3,
    Auto = 4,
    BeginsWithOrContains = 5,
    ExactCaseSensitive = 6,
    Like = 7,
    WholeWord = 8,
    IgnoreSpecialCharacters = 9,
    /// <summary>
    /// BeginsWith equals Beginning (1), so a stored 1 cannot show which of the two names was
    /// chosen.
    /// </summary>
    BeginsWith = Beginning,
    Contains = Any,
    Full = Exact
  }
}
