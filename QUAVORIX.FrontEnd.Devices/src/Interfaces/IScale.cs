/*
 * Declares a scale that reports weights through ScaleEvent, returns a WeightInfo when enabled for
 * an article description, and holds a write-only tare and a price per kg.
 */
namespace QUAVORIX.FrontEnd.Devices.Interfaces
{
    using SharedInterfaces;

    public delegate void ScaleEvent(WeightInfo info);

    public interface IScale
    {
        decimal Tare
        { set; }

        decimal KgPrice
        { set; get; }

        event ScaleEvent ScaleEvent;

        WeightInfo Enable(string articleDescription);

        void Disable();

        void Close();

        void ResetTare();
    }
}
