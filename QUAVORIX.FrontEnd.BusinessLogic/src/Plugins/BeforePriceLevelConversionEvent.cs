/*
 * The handler gets the conversion and may set ref discardConservation.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforePriceLevelConversionEvent(DbPricelevelConversion conversion, ref bool discardConservation);
}
