/*
 * The handler gets the popup layer parameters and may set ref abort.
 */
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeOpenPopupLayerEvent(PopupLayerParameters layerParameters, ref bool abort);
}
