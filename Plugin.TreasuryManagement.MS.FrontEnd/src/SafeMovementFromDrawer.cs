/*
 * Describes a safe movement that comes from a drawer, holding its count type, shift and operator
 * ID, which are set only through the three-argument constructor and exposed read-only.
 */
using QUAVORIX.Core.DataClasses;
using DrawerCountType = QUAVORIX.FrontEnd.BusinessLogic.BLogic.DrawerCountType;

namespace Plugin.TreasuryManagement.MS.FrontEnd 
{
    public class SafeMovementFromDrawer  
    {
         DrawerCountType countType;

        public DrawerCountType CountType
        {
            get { return countType; }

        }
        DbShift shift;

        public DbShift Shift
        {
            get { return shift; }

        }
        int operatorID;

        public int OperatorID
        {
            get { return operatorID; }

        }

        /// <summary>
        /// Leaves shift null, operator ID zero and count type at its enum default.
        /// </summary>
        public SafeMovementFromDrawer() { }

        public SafeMovementFromDrawer(DrawerCountType type, DbShift shift, int opID)
        {
            this.countType = type;
            this.shift = shift;
            this.operatorID = opID;
        }
    }
}
