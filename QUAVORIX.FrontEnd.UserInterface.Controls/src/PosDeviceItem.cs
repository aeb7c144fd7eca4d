/*
 * Plain data holders for point-of-sale devices: each item keeps its type, status and name, and
 * each type keeps its item list, icon, order and text settings.
 */
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;


namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public class PosDeviceItem
    {
        public PosDeviceItem(PosDeviceItemType deviceType)
        {
            // Only the type is stored here; this item is not added to that type's Devices list.
            DeviceType = deviceType;
        }

        public PosDeviceItemType DeviceType { get; }

        public DeviceAreaItemStatus Status { get; set; }

        public string DeviceName { get; set; }
    }
}


namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    


    public class PosDeviceItemType
    {
        /// <summary>
        /// Starts as an empty list, so it is never null unless a caller assigns null.
        /// </summary>
        public List<PosDeviceItem> Devices { get; set; } = new List<PosDeviceItem>();

        public Image Icon { get; set; }

        public int DeviceType { get; set; }

        public int Order { get; set; }

        public bool ShowText { get; set; }

        public string DeviceText { get; set; }
    }
}
