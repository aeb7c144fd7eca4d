/*
 * Links the business logic to the coordinator: it tracks the current and visualized layer numbers,
 * exposes an event, and dispatches BLogic events with zero, one or two parameters.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public interface ICoordinatorInterop
    {
        int LayerNum { set; get; }

        int VisualizedLayerNum { set; get; }

        event BLogic.BLogicEvent Event;

        object CoordinEvent(BLogic.BLogicEvents e);

        object CoordinEvent(BLogic.BLogicEvents e, object param);

        object CoordinEvent(BLogic.BLogicEvents e, object param, object param2);
    }
}
