/*
 * Aspect ratio choices numbered from 1, so the default value 0 matches no member.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum AspectRatios
    {
        Ratio4to3 = 1,
        Ratio16to9 = 2
    }
}
