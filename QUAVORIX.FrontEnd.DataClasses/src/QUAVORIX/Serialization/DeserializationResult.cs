/*
 * Flags result in which Failed, 0xFFFFFF, sets all lower 24 bits and so contains every other flag.
 */
namespace QUAVORIX.Serialization
{
    [System.Flags]
    public enum DeserializationResult : int
    {
        OK = 0,
        MissingField = 0x1,
        DictionaryError = 0x2,
        RemappedField = 0x4,
        Failed = 0xFFFFFF,
    }
}
