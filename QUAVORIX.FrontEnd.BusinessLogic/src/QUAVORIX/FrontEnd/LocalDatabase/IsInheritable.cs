namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Values of tilltpl_inheritable_layers.is_inheritable.
    /// </summary>
    public enum IsInheritable
    {
        NotInheritable = 0,
        IsInheritable = 1,
    }
}
