/*
 * Exposes an application's executable name and whether it supports backup.
 */
using System;

namespace QUAVORIX.Update.Components
{
    public interface IAppInfo
    {
        string ExeName { get; }
        
        Boolean SupportBackup { get; }
    }
}
