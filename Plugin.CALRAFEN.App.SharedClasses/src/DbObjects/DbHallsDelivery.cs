/*
 * Maps the restaurant_halls_dl table: a unique id key and a restauranthall_id reference field,
 * both non-nullable, linking each row to a hall.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    [DbTable("restaurant_halls_dl")]
    public class DbHallsDelivery : LocalDBClassBase
    {
        [DbField("id", IsUniqueKeyMember = true, Nullable = false)]
        public int ID;

        [DbField("restauranthall_id", IsReferenceField = true, Nullable = false)]
        public int HallId;
    }
}
