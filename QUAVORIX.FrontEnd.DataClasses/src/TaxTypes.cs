/*
 * Tax type codes numbered 1 to 3; the default value 0 matches no member.
 */
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum TaxTypes
    {
        NotSignificant = 1,
        QualifyingCompanionL1 = 2,
        QualifyingArticleL2 = 3
    }
}
