using System.Security.Cryptography;


using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
  /// <summary>
  /// The map key ties the stored data to this enum, so its text must not change, and the
  /// compatibility name lets data saved under the older type name still load.
  /// </summary>
  [SerializationMap("ArticlePreparationStatuses-3cd3c6cf-3595-4bc2-b059-c45691e2fac9")]
  [SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.ArticlePreparationStatuses")]
  public enum ArticlePreparationStatuses
  {
    /// <summary>
    /// Article preparation is to do
    /// </summary>
    [Trl_T("To be prepared")]
    ToBePrepared = 0,

    /// <summary>
    /// Article was prepared
    /// </summary>
    [Trl_T("Ready")]
    Ready = 1,

    /// <summary>
    /// Article has been served
    /// </summary>
    [Trl_T("Served")]
    Served = 2,

    /// <summary>
    /// Article requires e-confirmation before going to preparation
    /// </summary>
    [Trl_T("To be confirmed")]
    ToBeConfirmed = 3,
    NotSet = 4,
    Started = 5,
    WaitingFeedback = 6,
    NotPrepared = ToBePrepared,
    Prepared = Ready,
    Presented = Served
  }
}
