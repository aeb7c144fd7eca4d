/*
 * Reads and sets an object's frozen flag through a pair of methods.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public interface IFreezable
    {
        bool IsFrozen();

        void SetFrozen(bool value);
    }
}
