/*
 * Event data that carries one DbShift, set once in the constructor and exposed through a readonly
 * field.
 */
using System;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DevExpress.LookAndFeel;

namespace QUAVORIX.Admin
{
    public class ClosedShiftEventArgs : EventArgs
    {
        public readonly DbShift ClosedShift;
        public ClosedShiftEventArgs(DbShift shift)
        {
            // There is no null check, so a null shift is stored as given.
            ClosedShift = shift;
        }
    }
}
