/*
 * Plain record pairing a DbPromotion with two instance counts; it holds no logic.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
    public class TmpCheckPromoInstances
    {
        public DbPromotion Promotion;
        public int NumInstances;
        public int NumPromotions;
    }
}
