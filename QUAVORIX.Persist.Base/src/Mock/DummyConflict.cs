/*
 * Provides a conflict container that always reports no conflicts: no master, no deleted entry,
 * original not deleted.
 */
using System.Collections.Generic;
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.Persist.Base.Mock
{
    public class DummyConflict : IConflictContainer
    {
        public static readonly IConflictContainer Default = new DummyConflict();
        /// <summary>
        /// One static list serves every instance and is always returned; it stays empty only while
        /// no caller adds to it.
        /// </summary>
        private static readonly List<IConflict> _conflicts = new List<IConflict>(); // to avoid initing it every time

        List<IConflict> IConflictContainer.Conflicts
        {
            get => _conflicts;
            // Assignments are ignored, so Conflicts always returns the shared list.
            set
            {
            }
        }

        bool IConflictContainer.OriginalIsDeleted => false;

        IConflict IConflictContainer.GetMaster() => null;

        IConflict IConflictContainer.GetDeleted() => null;
    }
}
