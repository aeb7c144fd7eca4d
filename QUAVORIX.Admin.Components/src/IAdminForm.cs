/*
 * Describes a form by the settings that place it in a ribbon: target page, page group and button
 * group names, with pages and groups optionally positioned relative to a named sibling, plus
 * caption, icon, menu text and availability.
 */
using System.Drawing;

namespace QUAVORIX.Admin.Components
{
    public interface IAdminForm
    {
        string RibbonPageName { get; set; }
        string RelativeRibbonPageName { get; set; }
        RelativeItemPositionStyle RelativeRibbonPagePosition { get; set; }
        string RibbonPageGroupName { get; set; }
        string RelativeRibbonPageGroupName { get; set; }
        RelativeItemPositionStyle RelativeRibbonPageGroupPosition { get; set; }
        string RibbonButtonGroupName { get; set; }

        string Name { get; set; }
        string Text { get; set; }
        Icon Icon { get; set; }
        bool RibbonBigButton { get; set; }
        string MenuText { get; set; }
        string RelativeItemTypeName { get; set; }
        RelativeItemPositionStyle RelativeItemPosition { get; set; }
        /// <summary>
        /// CentralOnly and Online share OnlineOnly's value, so comparisons cannot tell these three
        /// apart.
        /// </summary>
        FormAvailabilityOptions FormAvailability { get; set; }
    }
}
