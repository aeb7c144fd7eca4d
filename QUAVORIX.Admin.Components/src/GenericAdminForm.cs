/*
 * A DevExpress XtraForm base class for admin forms that implements IAdminForm. It mostly carries
 * designer-visible settings that say where the form appears in the admin menu and ribbon: text,
 * reference item and position, page, group, button group, button size and online/offline
 * availability. Most settings are plain stored values. MenuText and RibbonPageName compute
 * fallbacks when left empty. The class also logs activation at run time and offers empty virtual
 * hooks for card and barcode input that subclasses can override.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.Admin.Components
{
	public class GenericAdminForm : XtraForm, IAdminForm
	{
		private MenuDelimiterStyle menuDelimiter;
		private string menuText;
		private string relativeItemTypeName;
		private FormAvailabilityOptions formAvailability;
		private string ribbonPageName;
		private RelativeItemPositionStyle relativeItemPosition = RelativeItemPositionStyle.After;
		[Obsolete]
		public string MenuName;

		/// <summary>
		/// The two ribbon position auto-properties have no initializer, so they are set to After
		/// here, before InitializeComponent runs; otherwise they would hold the enum's default
		/// value.
		/// </summary>
		public GenericAdminForm()
		{
			RelativeRibbonPagePosition = RelativeItemPositionStyle.After;
			RelativeRibbonPageGroupPosition = RelativeItemPositionStyle.After;
			InitializeComponent();
		}

		/// <summary>
		/// Designer-style setup: a 292x266 client area, Tahoma 8.25, an icon loaded from resources,
		/// centring on the parent, and the Activated handler. Layout is suspended while these are
		/// set.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericAdminForm));
			this.SuspendLayout();
			// 
			// GenericAdminForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GenericAdminForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Activated += new System.EventHandler(this.GenericAdminForm_Activated);
			this.ResumeLayout(false);

		}

		[Obsolete]
		public MenuDelimiterStyle MenuDelimiter
		{
			get
			{
				return menuDelimiter;
			}
			set
			{
				menuDelimiter = value;
			}
		}

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"This is the text that appears in the main menu for this form\n" +
			"If not defined, Text is used.")
		]
		public string MenuText
		{
			get
			{
				// An empty or null menuText falls back to the form's Text, so the caption doubles
				// as the menu label until a separate one is set.
				if (string.IsNullOrEmpty(menuText))
					return Text;
				return menuText;
			}
			set
			{
				menuText = value;
			}
		}

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"Defines the name of the type, which existing menu item has to be choosen as reference for setting the position" +
			" of the the current form within the menu.")
		]
		public string RelativeItemTypeName
		{
			get
			{
				return relativeItemTypeName;
			}
			set
			{
				relativeItemTypeName = value;
			}
		}

		[DefaultValue(RelativeItemPositionStyle.After), Category("QUAVORIX Admin Menu"), Description(
			"Defines where the form has to appear, within the menu, relative to the form type specified in RelativeItemType")
		]
		public RelativeItemPositionStyle RelativeItemPosition
		{
			get
			{
				return relativeItemPosition;
			}
			set
			{
				relativeItemPosition = value;
			}
		}

		[DefaultValue(FormAvailabilityOptions.OnlineOnly), Category("QUAVORIX Admin Menu"), Description(
			"Defines if the form is available in online mode, in offline mode or in both cases")
		]
		public FormAvailabilityOptions FormAvailability
		{
			get
			{
				return formAvailability;
			}
			set
			{
				formAvailability = value;
			}
		}

		private void GenericAdminForm_Activated(object sender, EventArgs e)
		{
			// Skipped in the designer. GetType() reports the concrete subclass, so each derived
			// form is logged under its own type.
			if (!DesignMode)
				Trace.Trc("Form {0} has been activated.", GetType());
		}

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon page name the form must appear within.")
		]
		public string RibbonPageName
		{
			get
			{
				// With no page name set, the obsolete MenuName is used instead. "BSITools" in any
				// casing becomes the translated "Tools", and "Reports" stays "Reports". If both
				// are unset, null or empty is returned as stored.
				if (string.IsNullOrEmpty(ribbonPageName) && MenuName != null)
				{
					return MenuName.ToLowerInvariant() == "bsitools" ? Trl.T("Tools") : MenuName;
				}

				return ribbonPageName;
			}
			set
			{
				ribbonPageName = value;
			}
		}

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon page name the form must appear within.")
		]
		public string RelativeRibbonPageName { get; set; }

		[DefaultValue(RelativeItemPositionStyle.After), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon page name the form must appear within.")
		]
		public RelativeItemPositionStyle RelativeRibbonPagePosition { get; set; }

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon group the form must appear within.")
		]
		public string RibbonPageGroupName { get; set; }

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon group the form must appear within.")
		]
		public string RelativeRibbonPageGroupName { get; set; }

		[DefaultValue(RelativeItemPositionStyle.After), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon group the form must appear within.")
		]
		public RelativeItemPositionStyle RelativeRibbonPageGroupPosition { get; set; }

		[DefaultValue(""), Category("QUAVORIX Admin Menu"), Description(
			"Defines the ribbon button group to which the form must belongs.")
		]
		public string RibbonButtonGroupName { get; set; }

		[DefaultValue(false), Category("QUAVORIX Admin Menu"), Description(
			"Defines the size of the ribbon button.")
		]
		public bool RibbonBigButton { get; set; }

		#region IAdminForm Membri di

		/// <summary>
		/// Explicit IAdminForm members forward directly to the form's own Name and Icon, so both
		/// views always stay in step.
		/// </summary>
		string IAdminForm.Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}

		System.Drawing.Icon IAdminForm.Icon
		{
			get
			{
				return Icon;
			}
			set
			{
				Icon = value;
			}
		}

		#endregion

		/// <summary>
		/// The body is empty by default, so nothing happens unless a derived form overrides it.
		/// </summary>
		public virtual void CardRead(CardInfo info)
		{
			
		}

		public virtual void BarcodeRead(string barcode)
		{
			
		}
	}
}
