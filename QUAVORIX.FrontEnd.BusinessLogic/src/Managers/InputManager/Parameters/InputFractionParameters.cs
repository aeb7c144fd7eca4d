namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager.Parameters
{
    public class InputFractionParameters : InputParametersBase<Fraction>
    {
        public override string DoubleZeroString
        {
            get
            {
                //The fraction value shouldn't have that.
                return null;
            }
            set
            {
                //The function does not apply to the screen we are in.
            }
        }
    }
}
