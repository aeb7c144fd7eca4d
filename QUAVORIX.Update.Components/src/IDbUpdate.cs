/*
 * Declares one member, GetTsxsStrings, which returns an array of strings.
 */
using System;

namespace QUAVORIX.Update.Components
{
    public interface IDbUpdate
    { 
        String[] GetTsxsStrings();
    }
}
