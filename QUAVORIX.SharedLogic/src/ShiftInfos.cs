/*
 * Serializable holder for the opened shifts and the last primary till closing shift, mapped for
 * serialization by a fixed id plus a compatibility name. Shifts starts as an empty array, while
 * LastPrimaryTillClosing starts null until it is set.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.SharedLogic {
    [SerializationMap("ShiftInfos-1dc7d0b9-cee4-4da4-8522-26e33d1430d9")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.LocalDatabase.ShiftInfos")]
    public class ShiftInfos {
        DbShift[] OpenedShifts = new DbShift[0];

        public DbShift[] Shifts
        {
            get
            {
                return OpenedShifts;
            }
            set
            {
                OpenedShifts = value;
            }
        }

        DbShift LastClosing24Hours;

        public DbShift LastPrimaryTillClosing
        {
            get
            {
                return LastClosing24Hours;
            }
            set
            {
                LastClosing24Hours = value;
            }
        }
    }
}
