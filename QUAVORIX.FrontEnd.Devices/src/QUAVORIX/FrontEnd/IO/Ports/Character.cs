namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>ASCII control characters, as an enumeration (cast to byte to send them).</summary>
    public enum Character : byte
    {
        STX = 0x02,
        ETX = 0x03,
        EOT = 0x04,
        ENQ = 0x05,
        ACK = 0x06,
        NAK = 0x15,
        ESC = 0x1B
    }
}
