/*
 * Declares a serializable subclass of GenericAdditionalServerVersion that adds no members.
 */
using System;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Server
{
    /// <summary>
    /// The Serializable attribute is not inherited, so each subclass must declare it.
    /// </summary>
    [Serializable]
    public class AdditionalServerVersion : GenericAdditionalServerVersion
    {
        public AdditionalServerVersion()
        {
        }
    }
}
