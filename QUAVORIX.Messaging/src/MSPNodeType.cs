/*
 * Flag set of node roles, where Any combines Server, MobileDevice and Slave but not BackOffice.
 */
using System;

namespace QUAVORIX.Messaging;

[Flags]
public enum MSPNodeType
{
    None = 0,
    Server = 1,
    MobileDevice = 2,
    Slave = 4,
    Any = 7,
    MasterOrClient = Server | MobileDevice,
    BackOffice = 8
}
