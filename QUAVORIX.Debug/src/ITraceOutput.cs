/*
 * Receives each trace line through Trc and each programmer message through Log.
 */
namespace QUAVORIX.Debug
{
    public interface ITraceOutput
    {
        void Log(string message);
        void Trc(string message);
    }
}
