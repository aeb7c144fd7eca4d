namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>ASCII control bytes of the serial device protocols.</summary>
    public static class Ascii
    {
        public const byte STX = 0x02;
        public const byte ETX = 0x03;
        public const byte EOT = 0x04;
        public const byte ENQ = 0x05;
        public const byte ACK = 0x06;
        public const byte NAK = 0x15;
        public const byte ESC = 0x1B;
    }
}
