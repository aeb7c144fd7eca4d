namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// What IngredientsCallback is asked to show; no caller passes any values yet.
    /// </summary>
    public class IngredientsParameters
    {
    }
}
