using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace QUAVORIX.FrontEnd.Devices.NativeWifi
{
    /// <summary>
    /// Client of the Windows WLAN service: its Wi-Fi interfaces, their current connection and the
    /// access points they see.
    /// </summary>
    public class WlanClient
    {
        private readonly IntPtr clientHandle;

        public WlanClient()
        {
            uint negotiatedVersion;
            Wlan.ThrowIfError(Wlan.WlanOpenHandle(2, IntPtr.Zero, out negotiatedVersion, out clientHandle));
        }

        ~WlanClient()
        {
            Wlan.WlanCloseHandle(clientHandle, IntPtr.Zero);
        }

        /// <summary>True when the WLAN AutoConfig service (Wlansvc) is running.</summary>
        public static bool IsWlansvcStarted
        {
            get
            {
                try
                {
                    using (var service = new ServiceController("Wlansvc"))
                    {
                        return service.Status == ServiceControllerStatus.Running;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public WlanInterface[] Interfaces
        {
            get
            {
                IntPtr list;
                Wlan.ThrowIfError(Wlan.WlanEnumInterfaces(clientHandle, IntPtr.Zero, out list));
                try
                {
                    int count = Marshal.ReadInt32(list);
                    var result = new WlanInterface[count];
                    // WLAN_INTERFACE_INFO_LIST: two DWORDs, then entries of a GUID, 256 WCHARs and a state.
                    for (int i = 0; i < count; i++)
                    {
                        var guid = (Guid)Marshal.PtrToStructure(new IntPtr(list.ToInt64() + 8 + i * 532), typeof(Guid));
                        result[i] = new WlanInterface(this, guid);
                    }
                    return result;
                }
                finally
                {
                    Wlan.WlanFreeMemory(list);
                }
            }
        }

        public class WlanInterface
        {
            private readonly WlanClient client;
            private Guid interfaceGuid;

            internal WlanInterface(WlanClient client, Guid interfaceGuid)
            {
                this.client = client;
                this.interfaceGuid = interfaceGuid;
            }

            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    int size;
                    IntPtr data;
                    Wlan.ThrowIfError(Wlan.WlanQueryInterface(client.clientHandle, ref interfaceGuid, Wlan.QueryCurrentConnection, IntPtr.Zero, out size, out data, IntPtr.Zero));
                    try
                    {
                        return (Wlan.WlanConnectionAttributes)Marshal.PtrToStructure(data, typeof(Wlan.WlanConnectionAttributes));
                    }
                    finally
                    {
                        Wlan.WlanFreeMemory(data);
                    }
                }
            }

            public Wlan.WlanBssEntry[] GetNetworkBssList()
            {
                IntPtr list;
                // Any BSS type (3), security not considered.
                Wlan.ThrowIfError(Wlan.WlanGetNetworkBssList(client.clientHandle, ref interfaceGuid, IntPtr.Zero, 3, false, IntPtr.Zero, out list));
                try
                {
                    int count = Marshal.ReadInt32(list, 4);
                    int size = Marshal.SizeOf(typeof(Wlan.WlanBssEntry));
                    var entries = new List<Wlan.WlanBssEntry>();
                    for (int i = 0; i < count; i++)
                    {
                        entries.Add((Wlan.WlanBssEntry)Marshal.PtrToStructure(new IntPtr(list.ToInt64() + 8 + i * size), typeof(Wlan.WlanBssEntry)));
                    }
                    return entries.ToArray();
                }
                finally
                {
                    Wlan.WlanFreeMemory(list);
                }
            }
        }
    }
}
