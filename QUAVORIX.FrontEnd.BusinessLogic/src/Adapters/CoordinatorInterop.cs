/*
 * Passes each coordinator event on to the handler subscribed to Event and returns that handler's
 * result. It also keeps the active and shown keyboard layer numbers in step with layer-change
 * events. The one- and two-argument overloads fill the missing parameters with null and call the
 * three-argument form, so the layer tracking applies to every call.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public class CoordinatorInterop : ICoordinatorInterop
    {
        public event BLogic.BLogicEvent Event;
        // the currently active layer
        public int LayerNum { get; set; } = 1;
        // the actually shown layer. Normally they are the same unless someone sets them separately
        public int VisualizedLayerNum { get; set; } = 1;

        public object CoordinEvent(BLogic.BLogicEvents e)
        {
            return this.CoordinEvent(e, null, null);
        }

        public object CoordinEvent(BLogic.BLogicEvents e, object param)
        {
            return this.CoordinEvent(e, param, null);
        }

        public object CoordinEvent(BLogic.BLogicEvents e, object param, object param2)
        {
            // With no subscriber nothing is passed on and the layer numbers stay as they are, even
            // for a layer change; null is returned.
            if (this.Event == null)
            {
                return null;
            }

            if (e == BLogic.BLogicEvents.ChangeKeyboardLayer)
            {
                // A layer of 0 leaves the active layer alone but still sets the shown layer. For
                // example, param 3 sets both to 3, while param 0 sets only VisualizedLayerNum to
                // 0.
                if (SafeConvert.ToInt32(param) != 0)
                {
                    this.LayerNum = SafeConvert.ToInt32(param);
                }

                this.VisualizedLayerNum = SafeConvert.ToInt32(param);
            }

            return this.Event(e, param, param2);
        }
    }
}
