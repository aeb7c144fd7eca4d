namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Language ids of key translations; None (0) marks the entry used when no translation for the
    /// current language exists.
    /// </summary>
    public enum Language
    {
        None = 0
    }
}
