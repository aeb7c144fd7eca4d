/*
 * Names the two dashboard entity kinds, Till and Restaurant Hall, numbered from 1.
 */
using QUAVORIX.Translation;

namespace Plugin.Calrafen.TransactionExtension.Admin.Enums
{
    public enum EnumDashboardEntity
    {
        [Trl_T("Till")]
        Till = 1,
        
        [Trl_T("Restaurant Hall")]
        RestaurantHall = 2
    }
}
