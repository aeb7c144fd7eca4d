namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    /// <summary>
    /// What IngredientsCallback hands back through its out parameter; no caller reads any values yet.
    /// </summary>
    public class IngredientsResult
    {
    }
}
