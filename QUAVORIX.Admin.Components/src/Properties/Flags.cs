namespace QUAVORIX.Admin.Components.Properties
{
    /// <summary>
    /// The flag images of the languages (Flags.resx), looked up by language code through
    /// Globals.FlagResourceManager; a flag not there reads as no image.
    /// </summary>
    internal class Flags
    {
    }
}
