namespace QUAVORIX.FrontEnd.DeviceManager.Printers
{
    /// <summary>
    /// ISO 216 A paper sizes. Each step halves the longer side of the one before, so A4 at 210 ×
    /// 297 mm gives A5 at 148 × 210 mm.
    /// </summary>
    public enum IsoASize
    {
        /// <summary>
        /// 841 × 1189 mm
        /// </summary>
        A0,
        /// <summary>
        /// 594 × 841 mm
        /// </summary>
        A1,
        /// <summary>
        /// 420 × 594 mm
        /// </summary>
        A2,
        /// <summary>
        /// 297 × 420 mm
        /// </summary>
        A3,
        /// <summary>
        /// 210 × 297 mm
        /// </summary>
        A4,
        /// <summary>
        /// 148 × 210 mm
        /// </summary>
        A5,
        /// <summary>
        /// 105 × 148 mm
        /// </summary>
        A6,
        /// <summary>
        /// 74 × 105 mm
        /// </summary>
        A7,
        /// <summary>
        /// 52 × 74 mm
        /// </summary>
        A8,
        /// <summary>
        /// 37 × 52 mm
        /// </summary>
        A9,
        /// <summary>
        /// 26 × 37 mm
        /// </summary>
        A10
    }
}
