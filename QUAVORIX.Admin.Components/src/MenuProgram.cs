/*
 * Settings for a menu entry that launches a program: ribbon page, group and button placement,
 * icon, availability, and position relative to another item, exposed through IAdminForm members.
 * The constructor uses the program name as the initial menu text and places the entry after its
 * relative item, with an empty relative item type name.
 */
using System.Drawing;

namespace QUAVORIX.Admin.Components
{
	public class MenuProgram : IAdminForm
	{
		string name;
		string menuText;
		string relativeItemTypeName;
		RelativeItemPositionStyle relativeItemPosition;
		FormAvailabilityOptions formAvailability;
		/// <summary>
		/// Kept apart from Name, which the constructor leaves null.
		/// </summary>
		public string ProgramName;

		public string RibbonPageName
		{
			get;
			set;
		}

		public string RelativeRibbonPageName
		{
			get;
			set;
		}

		public RelativeItemPositionStyle RelativeRibbonPagePosition
		{
			get;
			set;
		}

		public string RibbonPageGroupName
		{
			get;
			set;
		}
		public string RelativeRibbonPageGroupName
		{
			get;
			set;
		}
		public RelativeItemPositionStyle RelativeRibbonPageGroupPosition
		{
			get;
			set;
		}
		public string RibbonButtonGroupName
		{
			get;
			set;
		}

		public Icon Icon
		{
			get;
			set;
		}
		public bool RibbonBigButton
		{
			get;
			set;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string MenuText
		{
			get { return menuText; }
			set { menuText = value; }
		}

		/// <summary>
		/// Text and MenuText share one field, so setting either one changes both.
		/// </summary>
		public string Text
		{
			get { return menuText; }
			set { menuText = value; }
		}


		public string RelativeItemTypeName
		{
			get { return relativeItemTypeName; }
			set { relativeItemTypeName = value; }
		}

		public RelativeItemPositionStyle RelativeItemPosition
		{
			get { return relativeItemPosition; }
			set { relativeItemPosition = value; }
		}

		public FormAvailabilityOptions FormAvailability
		{
			get { return formAvailability; }
			set { formAvailability = value; }
		}

		public MenuProgram(string programName)
		{
			this.ProgramName = programName;
			this.menuText = programName;
			this.relativeItemPosition = RelativeItemPositionStyle.After;
			this.relativeItemTypeName = "";
		}
	}
}
