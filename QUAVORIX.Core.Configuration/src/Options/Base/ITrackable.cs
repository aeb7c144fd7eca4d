namespace QUAVORIX.Core.Configuration.Options.Base
{
    /// <summary>
    /// Lets CoreOptionsBase set and track typed values without knowing their type arguments.
    /// </summary>
    public interface ITrackable
    {
        /// <summary>
        /// Indicates whether the current value has been processed.
        /// </summary>
        bool Processed { get; }

        /// <summary>
        /// Marks the current value as processed.
        /// </summary>
        void MarkAsProcessed();

        /// <summary>
        /// Sets the value of this <see cref="ITrackable" /> from its string representation.
        /// </summary>
        /// <param name="value">The value as a string.</param>
        void SetValueFromString(string value);
    }
}
