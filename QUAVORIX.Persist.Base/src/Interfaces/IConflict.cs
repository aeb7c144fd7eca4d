/*
 * Describes one conflicting revision of a stored document, and a container holding such revisions
 * that can single out a master and a deleted one.
 */
using System.Collections.Generic;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IConflict
    {
        bool Deleted { get; set; }
        string Id { get; set; }
        string Rev { get; set; }
        string Document { get; set; }
    }

    public interface IConflictContainer
    {
        List<IConflict> Conflicts { get; set; }

        bool OriginalIsDeleted { get; }

        IConflict GetMaster();
        IConflict GetDeleted();
    }
}
