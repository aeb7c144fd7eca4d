
/*
 * Delegate for handlers told about a missing combo item, with details in the arguments.
 */
namespace QUAVORIX.Admin.Components
{
    public delegate void MissingComboItemEvent(object sender, MissingComboItemEventArgs args);
}
