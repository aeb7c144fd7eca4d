/*
 * Position, size and fore and back colors of an operator display area, each returned as an int.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public interface IDbLayerParameterOperatorDisplay
    {
        int GetOperatorDisplayX();
        int GetOperatorDisplayY();
        int GetOperatorDisplayWidth();
        int GetOperatorDisplayHeight();
        int GetOperatorDisplayForeColor();
        int GetOperatorDisplayBackColor();
    }
}
