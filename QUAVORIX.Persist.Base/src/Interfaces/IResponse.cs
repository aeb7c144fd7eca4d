/*
 * Outcome of a persistence call: success flag, document id and revision, error and reason text,
 * and read-only deleted and offline flags.
 */
namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IResponse
    {
        bool Ok { get; set; }
        string Id { get; set; }
        string Rev { get; set; }
        string Error { get; set; }
        string Reason { get; set; }

        bool Deleted { get; }
        bool Offline { get; }

    }
}
