/*
 * Models credit card types stored in credit_cards and decides whether a card read at payment
 * belongs to one of them. IsSameCard checks the stored name identifiers first and tries the number
 * identifiers only when no name check applies. Each identifier field holds one entry per line, and
 * number entries are patterns matched by WildcardMatch. Matches are traced with the card number
 * passed through MaskCardNumber.
 */
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Core.DataClasses
{
  [DbTable("credit_cards"), System.Serializable()]
  public class DbCreditCard : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("manual_authorization")]
    public bool ManualAuthorization;
    [DbField("card_name_ident")]
    public string CardNameIdentifier;
    [DbField("card_number_ident")]
    public string CardNumberIdentifier;
    [DbField("is_debit_card")]
    public bool IsDebitCard;

    /// <summary>
    /// Compares position by position: '?' and '#' both accept any character, and the first '*'
    /// accepts the rest. For example, "4111222" against "41*" stops at index 2 and returns true,
    /// while "4" against "41*" ends the loop and fails because pattern[1] is not '*'.
    /// </summary>
    public static bool WildcardMatch(string str, string pattern)
    {
      // Without a '*', only equal lengths can match, which also keeps pattern[i] in range in the
      // loop below.
      if (str.Length != pattern.Length && pattern.IndexOf("*", System.StringComparison.Ordinal) < 0) return false;

      for (int i = 0; i < str.Length; i++)
      {
        if (str[i] != pattern[i] && pattern[i] != '?' && pattern[i] != '#' && pattern[i] != '*')
          return false;
        if (pattern[i] == '*')
          return true;
      }
      // Reached when str ran out before any '*'. A shorter str still matches if the next pattern
      // character is '*', so "41" matches "41*".
      return str.Length >= pattern.Length || pattern[str.Length] == '*';
    }
    
    /// <summary>
    /// A card number for traces: only its last four characters stay visible, and null or four
    /// characters or fewer give "****".
    /// </summary>
    public static string MaskCardNumber(string cardNumber)
    {
      // For example, a 16-character number becomes 12 asterisks followed by its last four
      // characters.
      return cardNumber == null || cardNumber.Length <= 4 ? "****" : new string('*', cardNumber.Length - 4) + cardNumber.Substring(cardNumber.Length - 4);
    }

    public bool IsSameCard(string cardName, string cardNumber)
    {
      bool founded = false;
      // Name identifiers take precedence. When they are set and a name is supplied, the number
      // identifiers are never tried, even if no name matches.
      if (!string.IsNullOrEmpty(CardNameIdentifier) && cardName != "")
      {
        // The '\r' characters are removed before splitting on '\n', so identifiers entered with
        // either line ending give one entry per line.
        foreach (string s in CardNameIdentifier.ToUpper().Replace("\r", "").Split('\n'))
        {
          // Empty lines are skipped. Any identifier found anywhere inside the card name counts,
          // regardless of case.
          if (!string.IsNullOrEmpty(s) && cardName.IndexOf(s, System.StringComparison.OrdinalIgnoreCase) >= 0)
          {
            founded = true;
            break;
          }
        }
      }
      else if (CardNumberIdentifier != null)
      {
        // Each line is a wildcard pattern for the whole card number. The first line that matches
        // ends the search.
        foreach (string s in CardNumberIdentifier.Replace("\r", "").Split('\n'))
        {
          if (WildcardMatch(cardNumber, s))
          {
            founded = true;
            break;
          }
        }
      }

      if (founded)
        Trace.Trc("Credit card found: (CardNameIdentifier = {0}; CardNumberIdentifier = {1}) contains searched identifiers (CardNameIdentifier = {2}; CardNumberIdentifier = {3})",
          CardNameIdentifier, CardNumberIdentifier, cardName,
          MaskCardNumber(cardNumber));

      return founded;
    }
  }
}
