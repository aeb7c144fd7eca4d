/*
 * Hosts the administration program's main window. It is an MDI container: its ribbon is built at
 * run time from form types and menu programs, and its tab header buttons pass record actions to
 * the active child form. Its backstage view holds user preferences, licence data and password
 * change. CreateRibbonButton places each entry into a page, a group and an optional drop-down.
 * SetMenuVisibility then hides entries the GetPermission callback denies, and
 * CheckRibbonMenuItemsVisibility hides pages and groups left empty. Ribbon clicks open children
 * through OpenMdiChild and OpenNewMDIForm, which route each child's table, selection and closing
 * events back here.
 */
#pragma warning disable RCS1043 // Use 'https' instead of 'http'.
#pragma warning disable CA5379 // SSL-E069: BCL Classes Uses Weak Cryptographic Hash Function.
#pragma warning disable CA5350 // Weak Cryptographic Algorithm (SHA1)
#pragma warning disable CS0618 // Questo tipo o membro è obsoleto

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab.Buttons;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.Properties;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;



namespace QUAVORIX.Admin
{

  /// <summary>
  /// Implementing IMessageFilter lets PreFilterMessage see keyboard messages for every window of
  /// the application once InitializeForm registers it, not only messages aimed at this form.
  /// </summary>
  public class MainForm : global::DevExpress.XtraBars.Ribbon.RibbonForm, IMessageFilter
  {

    private global::DevExpress.XtraBars.DefaultBarAndDockingController defaultBarAndDockingController;
    /// <summary>
    /// Created enabled, with this form as SynchronizingObject, so Elapsed handlers attached from
    /// outside run on the UI thread.
    /// </summary>
    public global::System.Timers.Timer tmrCloseSplash;
    /// <summary>
    /// Set only by the constructor that was chosen: the parameterless one leaves it false.
    /// </summary>
    internal readonly bool IsZM;

    /// <summary>
    /// Created lazily by Translate and passed to Globals.TranslateForm on every call, so the same
    /// dictionary is reused when the form is translated again after a language change.
    /// </summary>
    private Dictionary<string, string> _nativeTranslations;

    public QUAVORIX.Admin.Components.QUAVORIXRibbonControl rcMain;
    private DevExpress.XtraBars.Docking2010.DocumentManager dmMain;
    public QUAVORIX.Admin.Components.QUAVORIXBackstageViewControl backstageViewControl;
    private DevExpress.XtraBars.Ribbon.BackstageViewClientControl bsvccChangePassword;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem bsvtiChangePassword;
    internal DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView;
    private DevExpress.XtraBars.BarStaticItem bsiOperator;
    private DevExpress.XtraBars.BarStaticItem bsiDbName;
    private DevExpress.XtraBars.BarStaticItem bsiQUAVORIX;
    public DevExpress.XtraBars.RibbonGalleryBarItem rgbiSkins;
    private DevExpress.XtraBars.Ribbon.RibbonPage rpTools;
    private DevExpress.XtraBars.BarStaticItem bsiServer;
    public DevExpress.XtraBars.BarButtonItem bbiHelp;
    private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
    public DevExpress.XtraBars.Ribbon.BackstageViewButtonItem bsvbiReLogin;
    private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem bsvbiExit;
    private DevExpress.XtraBars.Ribbon.BackstageViewClientControl bsvccLicenses;
    private DevExpress.XtraBars.Ribbon.BackstageViewClientControl bsvccUserPref;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem bsvccLicensesData;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem bsvtiUserPref;
    private DevExpress.XtraTab.XtraTabControl tabUserPreferences;
    private DevExpress.XtraTab.XtraTabPage tabPageSkins;
    private DevExpress.XtraTab.XtraTabPage tabPageMain;
    private DevExpress.XtraBars.Ribbon.GalleryControl gCSkins;
    private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
    private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator2;
    private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator1;
    private DevExpress.XtraEditors.ImageComboBoxEdit icbLanguage;
    private DevExpress.XtraEditors.PanelControl pnlLicensesMain;
    private DevExpress.XtraEditors.PanelControl pnlLicensesActioms;
    private DevExpress.XtraEditors.SimpleButton btnLicUndo;
    private DevExpress.XtraEditors.SimpleButton btnLicUpdate;
    private DevExpress.XtraEditors.PanelControl pnlLicensesFormContainer;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLogo;
    private DevExpress.XtraEditors.PictureEdit peReportsLogo;
    private DevExpress.XtraEditors.ColorEdit ceDeletedColor;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
    private DevExpress.XtraEditors.ColorEdit ceReadOnlyColor;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
    private DevExpress.XtraEditors.CheckEdit chkDisableActionbuttonCaption;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private QUAVORIX.Admin.Components.DbTextEdit edOldPassword;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOldPasswrd;
    private QUAVORIX.Admin.Components.DbTextEdit edNewPassword2;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNewPassword2;
    private QUAVORIX.Admin.Components.DbTextEdit edNewPassword;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblNewPassword;
    private DevExpress.XtraEditors.SimpleButton btnChangePasswordOK;
    private DevExpress.XtraEditors.SimpleButton btnChangePasswordCancel;
    private DevExpress.XtraBars.BarStaticItem bsiShop;
    private DevExpress.XtraEditors.SimpleButton btnRefreshCache;
    private DevExpress.XtraEditors.SimpleButton btnRefreshMacros;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCurrentLanguage;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl labelRefreshingMacros;
    private QUAVORIX.Admin.Components.QUAVORIXLabelControl labelRefreshingCache;
    private PasswordMeter.PasswordStrengthControl pwdStrengthControl;
    private DevExpress.XtraBars.BarStaticItem bsiLicenseStatus;
    private DevExpress.XtraBars.BarStaticItem bsiVersion;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem backstageViewTabItem1;
    private DevExpress.XtraBars.Ribbon.BackstageViewClientControl backstageViewClientControl1;
    private DevExpress.XtraBars.Ribbon.BackstageViewTabItem bsvtiAbout;
    private System.Windows.Forms.Panel pnlEula;
    private EulaBox eulaBox1;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.BarStaticItem bsiLanguage;
    private DevExpress.XtraEditors.SimpleButton btnLoadBitmap;

    /// <summary>
    /// Permission lookup keyed by a control or form name. SetMenuVisibility, openReport_ItemClick
    /// and ReloadUserPreference skip it when no handler is attached. OpenNewMDIForm calls it
    /// directly, so a handler has to be attached before any child form is opened.
    /// </summary>
    public event GetPermissionCallback GetPermission;
    /// <summary>
    /// Raised by SetMenuVisibility after the per-item permission pass and before pages and groups
    /// are re-evaluated, so listeners can still change item visibility and have empty groups hidden
    /// afterwards.
    /// </summary>
    public event SetMenuVisibilityEvent OnSetMenuVisibility;

    public MainForm()
    {
      this.IsZM = false;
      this.InitializeForm();
    }

    public MainForm(bool isZM)
    {
      this.IsZM = isZM;
      this.InitializeForm();
    }

    /// <summary>
    /// Shared by both constructors. It looks for a .jpg named like the executable by passing that
    /// path and 2 to Util.GetFileInParentDir, and shows any file found as a zoomed background.
    /// </summary>
    private void InitializeForm()
    {
      this.InitializeComponent();
      var filename = Util.GetFileInParentDir(Path.ChangeExtension(Application.ExecutablePath, ".jpg"), 2);
      if (filename != null)
      {
        // The loaded bitmap is copied into a new Bitmap and then disposed, so GDI+ no longer holds
        // the image file open while the copy stays in use as the background.
        var image = new Bitmap(filename);
        this.BackgroundImage = new Bitmap(image);
        this.BackgroundImageLayout = ImageLayout.Zoom;
        image.Dispose();
      }
      // init the skins gallery...
      DevExpress.XtraBars.Helpers.SkinHelper.InitSkinGallery(gCSkins);
      // Registered once per form instance; from here on PreFilterMessage runs for messages bound
      // for any window in the application.
      Application.AddMessageFilter(this);
      DPIManager.ApplyDPI = false;
    }
    

    #region Language selection
    /// <summary>
    /// Status-bar texts are kept in fields so that SetStatusBar can rewrite every caption later.
    /// The beta and licence texts share the single bsiQUAVORIX caption.
    /// </summary>
    private string licenseText = "";
    private string betaText = "";
    private string versionText = "";
    private string _shopText = "";

    /// <summary>
    /// Fills the language combo from Trl.GetAvailableLanguages, whose entries are read as
    /// DictionaryEntry pairs. Each item shows the value (display name) and stores the key (language
    /// code). Nothing is cleared first, so a second call adds every language again.
    /// </summary>
    public void AddLanguages()
    {
        var i = Trl.GetAvailableLanguages();
        var items = new List<KeyValuePair<string, string>>();
        foreach (DictionaryEntry l in i)
            items.Add(new KeyValuePair<string, string>(l.Key.ToString(), l.Value.ToString()));

        // Ordinal comparison sorts by character code: uppercase names come before lowercase ones,
        // and names starting with accented letters come after plain ASCII ones. For example,
        // "Zulu" sorts before "español".
        items.Sort((x, y) => string.CompareOrdinal(x.Value, y.Value));

        foreach (var l in items)
        {
            var imageComboBoxItem = new ImageComboBoxItem(l.Value, l.Key);
            icbLanguage.Properties.Items.Add(imageComboBoxItem);
        }
    }

    /// <summary>
    /// With no selection, the next Translate call picks the combo item again from the operator's
    /// language settings.
    /// </summary>
    public void ResetLanguage()
    {
      icbLanguage.SelectedItem = null;
    }

    public event SimpleEvent ChangeLanguage;

    /// <summary>
    /// Runs when the drop-down closes. e.Value is expected to be the chosen ImageComboBoxItem,
    /// whose stored key is used as the language code.
    /// </summary>
    private void icbLanguage_CloseUp(object sender, CloseUpEventArgs e)
    {
      if (e.Value == null)
        return;

      string value;

      // Any exception while reading the chosen value cancels the change without a message.
      try
      {
        value = (e.Value as ImageComboBoxItem)?.Value.ToString();
      }
      catch (Exception)
      {
        return;
      }

      // Without a ChangeLanguage listener nothing changes, not even the operator's stored
      // language.
      if (ChangeLanguage == null)
        return;

      // Ribbon popup forms are owned forms too, so they are left out of the count. Only more than
      // one remaining owned form blocks the switch; with exactly one, the language still changes.
      if (OwnedForms.Where(f => f is not RibbonBasePopupForm).ToList().Count > 1)
      {
        QUAVORIXMessageBox.Show(Trl.T("Please close all open reports before changing the language"), "QUAVORIX Admin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        // SetOperatorLanguage and the ChangeLanguage callback run only when the code differs from
        // the operator's current local language, so choosing the current language again does
        // nothing.
        if (Trl.GetOperatorLocalLanguage() != value)
        {
          Trl.SetOperatorLanguage(value);
          ChangeLanguage();
        }
      }
    }
    #endregion

    #region MDIForm handling / ActionButtons
    private void lbiHelp_ItemClick(object sender, ItemClickEventArgs e)
    {
      Globals.ShowHelp(this, ActiveMdiChild);
    }

    // localize DevExpress controls
    private void MainForm_Load(object sender, EventArgs e)
    {
      // The type check keeps an already installed MyBarLocalizer, so loading the form again does
      // not create a new localizer.
      if (!(BarLocalizer.Active is MyBarLocalizer))
        BarLocalizer.Active = new MyBarLocalizer();

      // Both progress labels start hidden; the refresh handlers show them only while their work
      // runs.
      labelRefreshingCache.Visible = false;
      labelRefreshingMacros.Visible = false;

      Translate();
    }
    /// <summary>
    /// Safe to call again after a language change. It retranslates the whole form and rebuilds the
    /// licence page only if its container already holds a form. It picks a language item only when
    /// none is selected yet.
    /// </summary>
    public void Translate()
    {
      if (_nativeTranslations == null)
        _nativeTranslations = new Dictionary<string, string>();
      Globals.TranslateForm(this, true, null, _nativeTranslations);
      if (pnlLicensesFormContainer.Controls.Count > 0)
        CreateLicensesPage();

      if (icbLanguage.SelectedItem is null)
      {
        // Selection falls back in order: the operator's local language, then the code for
        // Trl.CurrentLocalLanguageID, then "en". If none matches, the selection stays null.
        // SingleOrDefault requires that at most one item carries each code.
        icbLanguage.SelectedItem = icbLanguage.Properties.Items.SingleOrDefault(k => k.Value.ToString() == Trl.GetOperatorLocalLanguage()) ??
                                   icbLanguage.Properties.Items.SingleOrDefault(k => k.Value.ToString() == Trl.HashToLanguageCode(Trl.CurrentLocalLanguageID)) ??
                                   icbLanguage.Properties.Items.SingleOrDefault(k => k.Value.ToString() == "en");
      }
    }

    /// <summary>
    /// The ribbon's user parameters are written before anything else, and Application.Exit is
    /// called only when the form is still visible as it closes.
    /// </summary>
    private void MainForm_Closed(object sender, EventArgs e)
    {
      Admin.ConfigParameters.WriteUserParameters(this.rcMain);
      if (this.Visible)
        Application.Exit();
    }

    private void MainForm_MdiChildActivate(object sender, EventArgs e)
    {

      // Returns when there is no active child or it is not a FormBase. RefreshToolbars relies on
      // this because it passes null for both arguments.
      if (ActiveMdiChild is not FormBase formBase)
        return;
      RefreshActionButtons(formBase);
    }

    public void ChildSelectionChanged(FormBase form)
    {
      RefreshActionButtons(form);
    }

    /// <summary>
    /// Each header button's Tag selects the flag that enables it. The six built-in tags map to the
    /// EnableToolbar properties, and any other tag is answered by form.GetButtonEnabled, so extra
    /// buttons with custom tags follow the form too. AfterRefreshActionButtons fires once, after
    /// all buttons are set.
    /// </summary>
    private void RefreshActionButtons(FormBase form)
    {
      foreach (CustomHeaderButton button in tabbedView.DocumentGroupProperties.CustomHeaderButtons)
      {
        switch (button.Tag.ToString())
        {
          case "update":
            button.Enabled = form.EnableToolbarUpdate;
            break;
          case "insert":
            button.Enabled = form.EnableToolbarInsert;
            break;
          case "delete":
            button.Enabled = form.EnableToolbarDelete;
            break;
          case "undo":
            button.Enabled = form.EnableToolbarUndo;
            break;
          case "clear":
            button.Enabled = form.EnableToolbarClean;
            break;
          case "search":
            button.Enabled = form.EnableToolbarSearch;
            break;
          default:
            button.Enabled = form.GetButtonEnabled(button.Tag.ToString());
            break;
        }
      }
      OnAfterRefreshActionButtons();
    }

    private void OnAfterRefreshActionButtons()
    {
      AfterRefreshActionButtons?.Invoke();
    }

    /// <summary>
    /// OpenNewMDIForm subscribes every opened FormBase here and ChildFormClosed unsubscribes it, so
    /// every open child is notified on each refresh, not only the active one.
    /// </summary>
    [Category("QUAVORIX Admin")]
    public event AfterRefreshActionButtonsEvent AfterRefreshActionButtons;
    public delegate void AfterRefreshActionButtonsEvent();

    #region Menu handling

    /// <summary>
    /// Re-evaluates the header buttons for the active child by reusing the MdiChildActivate
    /// handler.
    /// </summary>
    public void RefreshToolbars()
    {
      MainForm_MdiChildActivate(null, null);
    }

    [Obsolete]
    public BarSubItem InsertBarSubItem(int index, string barName, string caption)
    {
      return new BarSubItem();
    }
    [Obsolete]
    public BarSubItem InsertBarSubItem(string beforeItemName, string barName, string caption)
    {
      return new BarSubItem();
    }

    [Obsolete]
    public BarSubItem AddBarSubItem(string barName, string caption)
    {
      return new BarSubItem();
    }
    public event TableModifiedEvent OnDatabaseTableModified;


    [Obsolete("Use CreateRibbonButton instead")]
    public IAdminForm InsertFormMenuItem(Type formType)
    {
      // Passes the same FormBase-subclass test that CreateRibbonButton applies by itself when
      // isMDIChild is null.
      return CreateRibbonButton(formType, formType.IsSubclassOf(typeof(FormBase)));
    }

    [Obsolete("Use CreateRibbonButton instead")]
    public IAdminForm InsertProgramMenuItem(MenuProgram program)
    {
      // Menu programs are always registered as non-MDI entries; their click starts a process.
      return CreateRibbonButton(program, false);
    }

    [Obsolete("Use CreateRibbonButton instead")]
    public IAdminForm InsertBarButtonItem(object menuObject, bool isMDIChild)
    {
      return CreateRibbonButton(menuObject, isMDIChild);
    }

    /// <summary>
    /// Bottom-up visibility pass. An item counts as shown unless its Visibility is Never, and a
    /// drop-down link is hidden when none of its sub-items is shown. A group is hidden when none of
    /// its links counted, and a page when none of its groups did. Example: a page whose only group
    /// holds one drop-down with two Never items ends up with link, group and page all hidden.
    /// </summary>
    public void CheckRibbonMenuItemsVisibility(bool disableEmptyMenu)
    {

      foreach (RibbonPage page in rcMain.Pages)
      {
        // Each page and group is first made visible, so a hide from an earlier pass is undone
        // before it is judged again.
        page.Visible = true;
        if (page.Groups.Count == 0)
        {
          page.Visible = false;
          continue;
        }
        var showPage = false;
        foreach (RibbonPageGroup pageGroup in page.Groups)
        {
          pageGroup.Visible = true;
          if (pageGroup.ItemLinks.Count == 0)
          {
            pageGroup.Visible = false;
            continue;
          }

          var showGroup = false;

          foreach (BarItemLink itemLink in pageGroup.ItemLinks)
          {
            // Links without an item are skipped and never make their group visible.
            if (itemLink.Item == null)
              continue;

            if (itemLink.Item is BarSubItem barSubItem)
            {
              var hasMenuItems = false;
              itemLink.Visible = true;
              foreach (BarItemLink subItemLink in barSubItem.ItemLinks)
              {
                if (subItemLink.Item != null && subItemLink.Item.Visibility != BarItemVisibility.Never)
                {
                  hasMenuItems = true;
                  break;
                }
              }

              if (!hasMenuItems)
                itemLink.Visible = false;
              else
              {
                showGroup = true;
              }
              continue;
            }

            if (itemLink.Item.Visibility != BarItemVisibility.Never)
            {
              showGroup = true;
            }
          }

          if (!showGroup)
            pageGroup.Visible = false;
          else
          {
            showPage = true;
          }
        }

        if (!showPage)
          page.Visible = false;
      }


    }
    /// <summary>
    /// Adds one ribbon button for a form type or a MenuProgram and returns its IAdminForm
    /// description. It returns null when the entry is skipped: the type does not implement
    /// IAdminForm, the entry is not available in the current online or offline mode, or MenuText is
    /// empty. The page and group are matched by Name, created when missing and placed relative to a
    /// named sibling.
    /// </summary>
    public IAdminForm CreateRibbonButton(object menuObject, bool? isMDIChild = null)
    {
      // With no explicit flag, only a Type deriving from FormBase opens as an MDI child; a
      // MenuProgram gets false.
      if (isMDIChild == null)
        isMDIChild = menuObject is Type type && type.IsSubclassOf(typeof(FormBase));

      IAdminForm adminForm;
      Type bitType = null;
      if (menuObject is Type type1)
      {
        bitType = type1;
        if (!typeof(IAdminForm).IsAssignableFrom(bitType))
          return null;

        // A form type is described by Globals.GetFormData and registered with both the controls
        // parser and Admin under the key "page - menu text", for example "Tools - Users".
        adminForm = Globals.GetFormData(bitType);

        FormControlsParser.Instance.ManageForm(string.Format("{0} - {1}", adminForm.RibbonPageName, adminForm.MenuText), bitType);
        Admin.AddAdminForm(string.Format("{0} - {1}", adminForm.RibbonPageName, adminForm.MenuText), bitType);
      }
      else
        adminForm = (MenuProgram)menuObject;

      // CentralOnly entries are dropped while offline and LocalOnly entries while online. && binds
      // tighter than ||, so each line is one complete case.
      if (Globals.Offline && adminForm.FormAvailability == FormAvailabilityOptions.CentralOnly ||
        !Globals.Offline && adminForm.FormAvailability == FormAvailabilityOptions.LocalOnly)
        return null;

      if (string.IsNullOrEmpty(adminForm.MenuText))
        return null;

      RibbonPage ribbonPage = null;
      // Pages are matched by Name. A created page keeps the given name as Name and shows its
      // translation as Text. The fallback "Tools" is translated before use, so the Name of that
      // page depends on the current language.
      var ribbonPageName = string.IsNullOrEmpty(adminForm.RibbonPageName) ? Trl.T("Tools") : adminForm.RibbonPageName;
      foreach (RibbonPage page in rcMain.Pages)
      {
        if (page.Name == ribbonPageName)
        {
          ribbonPage = page;
          break;
        }
      }
      if (ribbonPage == null)
      {
        ribbonPage = new RibbonPage();
        ribbonPage.Name = ribbonPageName;
        ribbonPage.Text = Trl.T(ribbonPageName);
        // A new page goes last unless RelativeRibbonPageName names an existing page. After puts it
        // one past that page, Instead removes that page and takes its slot, and any other position
        // keeps the index so the new page goes in front. Example: relative page at index 2 gives 3
        // for After and 2 otherwise.
        var index = rcMain.Pages.Count;
        if (!string.IsNullOrEmpty(adminForm.RelativeRibbonPageName))
        {
          foreach (RibbonPage page in rcMain.Pages)
          {
            if (page.Name == adminForm.RelativeRibbonPageName)
            {
              index = rcMain.Pages.IndexOf(page);
              if (adminForm.RelativeRibbonPagePosition == RelativeItemPositionStyle.After)
                index++;
              else if (adminForm.RelativeRibbonPagePosition == RelativeItemPositionStyle.Instead)
                rcMain.Pages.Remove(page);
              break;
            }
          }
        }
        rcMain.Pages.Insert(index, ribbonPage);
      }

      RibbonPageGroup ribbonPageGroup = null;
      // Groups follow the same find, create and position scheme as pages; an empty group name
      // falls back to the translated "Main".
      var pageGroupName = string.IsNullOrEmpty(adminForm.RibbonPageGroupName) ? Trl.T("Main") : adminForm.RibbonPageGroupName;
      foreach (RibbonPageGroup pageGroup in ribbonPage.Groups)
      {
        if (pageGroup.Name == pageGroupName)
        {
          ribbonPageGroup = pageGroup;
          break;
        }
      }
      if (ribbonPageGroup == null)
      {
        // The group glyph comes from the icon of the entry that creates the group, and later
        // entries do not change it; the caption button is turned off.
        ribbonPageGroup = new RibbonPageGroup() { ShowCaptionButton = false, Name = pageGroupName, Text = Trl.T(pageGroupName), Glyph = adminForm.Icon?.ToBitmap() };

        var index = ribbonPage.Groups.Count;
        if (!string.IsNullOrEmpty(adminForm.RelativeRibbonPageGroupName))
        {
          foreach (RibbonPageGroup pageGroup in ribbonPage.Groups)
          {
            if (pageGroup.Name == adminForm.RelativeRibbonPageGroupName)
            {
              index = ribbonPage.Groups.IndexOf(pageGroup);
              if (adminForm.RelativeRibbonPageGroupPosition == RelativeItemPositionStyle.After)
                index++;
              else if (adminForm.RelativeRibbonPageGroupPosition == RelativeItemPositionStyle.Instead)
                ribbonPage.Groups.Remove(pageGroup);
              break;
            }
          }
        }

        ribbonPage.Groups.Insert(index, ribbonPageGroup);
      }

      // With RibbonButtonGroupName set, the entry goes into a drop-down whose Name joins the page,
      // group and button-group names, for example "btngrpTools_Main_Reports". Later entries with
      // the same three names find and reuse that drop-down.
      BarSubItem ribbonButtonGroup = null;
      if (!string.IsNullOrEmpty(adminForm.RibbonButtonGroupName))
      {
        foreach (BarItemLink barItemLink in ribbonPageGroup.ItemLinks)
        {
          if (barItemLink.Item is BarSubItem && barItemLink.Item.Name == "btngrp" + ribbonPage.Name + "_" + ribbonPageGroup.Name + "_" + adminForm.RibbonButtonGroupName)
          {
            ribbonButtonGroup = (BarSubItem)barItemLink.Item;
            break;
          }
        }
        if (ribbonButtonGroup == null)
        {
          ribbonButtonGroup = new BarSubItem(rcMain.Manager, Trl.T(adminForm.RibbonButtonGroupName))
          {
            MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText,
            LargeGlyph = adminForm.Icon.ToBitmap(),
            Name = "btngrp" + ribbonPage.Name + "_" + ribbonPageGroup.Name + "_" + adminForm.RibbonButtonGroupName
          };
          rcMain.Items.Add(ribbonButtonGroup);
          ribbonPageGroup.ItemLinks.Add(ribbonButtonGroup);
        }
      }

      // Name is the form's Name, which SetMenuVisibility passes to GetPermission. Tag keeps the
      // menu object so the click handlers can cast it back to a Type or a MenuProgram.
      var ribbonButton = new BarButtonItem(rcMain.Manager, Trl.T(adminForm.MenuText)) { Name = adminForm.Name, Tag = menuObject };

      if (adminForm.RibbonBigButton)
        ribbonButton.RibbonStyle = RibbonItemStyles.Large;
      else
        ribbonButton.RibbonStyle = RibbonItemStyles.SmallWithText;
      // A large glyph is set only for big buttons, while the small glyph is set for every entry
      // that has an icon.
      if (adminForm.Icon != null)
      {
        if (adminForm.RibbonBigButton)
          ribbonButton.LargeGlyph = adminForm.Icon.ToBitmap();
        ribbonButton.Glyph = adminForm.Icon.ToBitmap();
      }
      // Handler choice, in order: a MenuProgram starts a process, an MDI child opens as a tab, a
      // ReportParameterForm type opens as a floating owned window, and anything else opens as a
      // modal dialog.
      if (menuObject is MenuProgram)
        ribbonButton.ItemClick += new ItemClickEventHandler(openProgram_ItemClick);
      else if (isMDIChild.Value)
        ribbonButton.ItemClick += new ItemClickEventHandler(openForm_ItemClick);
      else if (bitType != null && typeof(ReportParameterForm).IsAssignableFrom(bitType))
        ribbonButton.ItemClick += new ItemClickEventHandler(openReport_ItemClick);
      else
        ribbonButton.ItemClick += new ItemClickEventHandler(openNonMDIForm_ItemClick);

      // Without a drop-down, the default index counts the group's drop-down links and places the
      // new button just before that many trailing links. Example: links [A, B, DropDown] give 3
      // minus 1 = 2, between B and the drop-down.
      var _subMenuCount = 0;
      if (ribbonButtonGroup == null)
      {
        foreach (BarItemLink ci in ribbonPageGroup.ItemLinks)
        {
          if (ci.Item is BarSubItem)
            ++_subMenuCount;
        }
      }
      var insertIndex = ribbonPageGroup.ItemLinks.Count - _subMenuCount;
      // RelativeItemTypeName replaces that index using the same After, Instead or in-front scheme
      // as for pages and groups, matched against item Names.
      if (!string.IsNullOrEmpty(adminForm.RelativeItemTypeName))
      {
        foreach (BarItemLink barItemLink in ribbonPageGroup.ItemLinks)
        {
          if (barItemLink.Item.Name == adminForm.RelativeItemTypeName)
          {
            insertIndex = ribbonPageGroup.ItemLinks.IndexOf(barItemLink);
            if (adminForm.RelativeItemPosition == RelativeItemPositionStyle.After)
              insertIndex++;
            else if (adminForm.RelativeItemPosition == RelativeItemPositionStyle.Instead)
              ribbonPageGroup.ItemLinks.Remove(barItemLink);
            break;
          }
        }
      }
      rcMain.Items.Add(ribbonButton);
      if (ribbonButtonGroup != null)
      {
        // Inside a drop-down, entries that are not big are drawn as caption-only menu lines.
        if (!adminForm.RibbonBigButton)
        {
          ribbonButton.RibbonStyle = RibbonItemStyles.SmallWithText;
          ribbonButton.PaintStyle = BarItemPaintStyle.CaptionInMenu;
        }
        ribbonButtonGroup.AddItem(ribbonButton);
      }
      else
        ribbonPageGroup.ItemLinks.Insert(insertIndex, ribbonButton);

      return adminForm;
    }

    public void SetMenuVisibility()
    {
      // Applies permissions without forcing any item visible.
      SetMenuVisibility(false);
    }

    /// <summary>
    /// With forceVisible, every item is shown whatever its permission. Otherwise items whose Name
    /// gets NoPermission are hidden, and all others become visible, including ones hidden earlier.
    /// The built-in skin gallery and help button are among rcMain.Items, so their names are checked
    /// too.
    /// </summary>
    public void SetMenuVisibility(bool forceVisible)
    {
      if (GetPermission != null)
      {
        for (var i = 0; i < rcMain.Items.Count; ++i)
        {
          if (GetPermission(rcMain.Items[i].Name) == Permissions.NoPermission && !forceVisible)
            rcMain.Items[i].Visibility = BarItemVisibility.Never;
          else
            rcMain.Items[i].Visibility = BarItemVisibility.Always;
        }
      }

      OnSetMenuVisibility?.Invoke(this);

      // The licence tab is enabled only for a permission other than NoPermission on
      // admin_permissions/LicenseDataForm; offline mode then disables both it and the password tab
      // regardless.
      Permissions adminSeeAboutTab = Admin.GetPermission("admin_permissions", nameof(LicenseDataForm));
      if (!backstageViewControl.Visible)
      {
        // While the backstage view is not shown, About is made its selected tab, so the view opens
        // there next time.
        backstageViewControl.SelectedTab = bsvtiAbout;
      }

      if (adminSeeAboutTab != Permissions.NoPermission)
      {
        bsvccLicensesData.Enabled = true;
      }
      else
      {
        bsvccLicensesData.Enabled = false;
      }

      if (Globals.Offline)
      {
        bsvccLicensesData.Enabled = false;
        bsvtiChangePassword.Enabled = false;
      }
      // Runs last so that pages and groups are judged after both the permission pass and any
      // OnSetMenuVisibility listener have set item visibility.
      CheckRibbonMenuItemsVisibility(true);
    }

    /// <summary>
    /// Pairs a plugin form type with the Name of the form it replaces; the list below is filled by
    /// AddPluginFormOverride and read each time a form is created.
    /// </summary>
    private class FormOverride
    {
      public readonly Type OverrideType;
      public readonly string OverriddenFormName;

      public FormOverride(Type overrideType, string overriddenFormName)
      {
        this.OverrideType = overrideType;
        this.OverriddenFormName = overriddenFormName;
      }
    }
    private readonly List<FormOverride> pluginFormOverrides = new();
    /// <summary>
    /// Creates an instance only to read its position settings. The type is recorded only when it
    /// declares Instead together with a RelativeItemTypeName; otherwise nothing is registered.
    /// </summary>
    public void AddPluginFormOverride(Type formType)
    {
      var form = (FormBase)Activator.CreateInstance(formType);

      if (form.RelativeItemPosition == RelativeItemPositionStyle.Instead &&
        !string.IsNullOrEmpty(form.RelativeItemTypeName))
      {

        this.pluginFormOverrides.Add(new FormOverride(formType, form.RelativeItemTypeName));
      }
    }
    /// <summary>
    /// Creates the requested form, then checks each registered override whose target Name matches
    /// the current instance, swaps in the override type and disposes the replaced instance.
    /// Overrides chain only in registration order: if B replaces A and C replaces B, asking for A
    /// yields C when B was registered first, otherwise B.
    /// </summary>
    private FormBase InstantiateFormCheckOverride(Type formType)
    {
      var currentType = (FormBase)Activator.CreateInstance(formType);
      foreach (var formOverride in this.pluginFormOverrides)
      {
        if (formOverride.OverriddenFormName == currentType.Name)
        {
          var overridden = currentType;
          currentType = (FormBase)Activator.CreateInstance(formOverride.OverrideType);
          overridden.Dispose();
        }
      }
      return currentType;
    }
    public void OpenMdiChild(Type formType)
    {
      OpenMdiChild(formType, 0);
    }
    /// <summary>
    /// An open child whose type equals formType exactly is reused: activated and re-selected.
    /// Otherwise a new one is opened and saved window properties are applied. A recordId of 0 means
    /// no record is selected.
    /// </summary>
    public void OpenMdiChild(Type formType, int recordId)
    {
      foreach (var f in MdiChildren)
      {
        if (f.GetType() == formType)
        {
          f.Activate(); SelectRecord(f as FormBase, recordId);
          return;
        }
      }

      FormBase form = OpenNewMDIForm(formType);
      if (form == null)
        return;

      var properties = Admin.ConfigParameters.GetWindowProperties(formType);
      if (properties != null && form != null)
      {
        // Saved column widths apply only when their count matches the form's. Otherwise the saved
        // entry is replaced by one holding only the current list size, which drops the old widths.
        // Example: five saved widths for a form that now has six columns are ignored and
        // overwritten.
        if (properties.ColumnWidhts != null)
        {
          if (form.ColumnWidths?.Length == properties.ColumnWidhts.Length)
          {
            form.ColumnWidths = properties.ColumnWidhts;
            form.AutomaticColumnWidths = false;
          }
          else
          {
            var prop = new WindowProperties();
            prop.SearchGridWidth = form.ListSize;
            Admin.ConfigParameters.SaveWindowProperties(formType, prop);
          }
        }

        if (properties.SearchGridWidth > 0) form.ListSize = properties.SearchGridWidth;
      }
      SelectRecord(form, recordId);
    }
    /// <summary>
    /// Loads a single record into the form's search list. It does nothing for a null form, a record
    /// id of 0, a form without a controller, or when DiscardModifiedFormData returns false.
    /// </summary>
    private void SelectRecord(FormBase form, int recordId)
    {
      if (form == null || recordId == 0 || form.dbController == null)
        return;
      try
      {
        if (!form.DiscardModifiedFormData())
          return;
        form.ActionClear();

        SqlParser sqlParser = form.dbController.ParsedSearch();
        string alias = form.dbController.SearchTableAlias();
        // The search SQL is narrowed with an id condition on the search table alias, for example "
        // AND a.id = 42", and run once. The finally block restores it from OriginalSql, so later
        // searches are unfiltered even if this search throws.
        sqlParser.Conditions += $" AND {alias}.id = {recordId}";
        form.dbController.SearchStatement = sqlParser.ToString().Split('\n');
        try
        {
          form.ActionSearch();
        }
        finally
        {
          form.dbController.SearchStatement = sqlParser.OriginalSql.Split('\n');
        }
        // The first result row is selected if any came back; an exception anywhere in this process
        // is only written to the trace.
        DevExpress.XtraGrid.Views.Grid.GridView gridView = form.GetSearchGridView();
        if (gridView.RowCount > 0)
          gridView.SelectRow(0);
        form.Refresh();
      }
      catch (Exception ex)
      {
        QUAVORIX.Core.Debug.Trace.Trc(ex.Message);
      }
    }

    /// <summary>
    /// Returns null, after a message, when GetPermission gives BlockAccess or NoPermission.
    /// Otherwise it creates the form with override substitution, applies colours, wires the form's
    /// events to this window, sets ReadOnly for a ReadOnly permission or a read-only database, and
    /// shows it. A form that sets FormToClose is closed right away but still returned.
    /// </summary>
    public FormBase OpenNewMDIForm(Type formType)
    {
      FormBase form = null;
      try
      {
        Permissions formPermissions = GetPermission(formType.Name);
        if (formPermissions == Permissions.BlockAccess || formPermissions == Permissions.NoPermission)
        {
          string message = Trl.T("No Permission to open form {0}", formType.Name);
          QUAVORIXMessageBox.Show(this, message, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return null;
        }

        form = InstantiateFormCheckOverride(formType);

        form.ShowWaitForm(this);
        form.ReadOnlyColor = Admin.ConfigParameters.ReadOnlyColor;
        form.DeletedColor = Admin.ConfigParameters.DeletedColor;
        // Removed again in ChildFormClosed. Both delegates are built from the same instance and
        // method, so they compare equal and the removal finds this subscription.
        AfterRefreshActionButtons += new AfterRefreshActionButtonsEvent(form.OnAfterRefreshActionButtonsRouted);
        form.MdiParent = this;
        form.TableModified += new TableModifiedEvent(this.TableModified);
        form.OpenMdiForm += new QUAVORIX.Admin.Components.OpenMdiForm(this.OpenMdiChild);
        form.SelectionChanged += new global::QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.ChildSelectionChanged);
        form.FormClosed += new FormClosedEventHandler(this.ChildFormClosed);
        form.Closing += new CancelEventHandler(this.ChildClosing);
        form.ReadOnly = formPermissions == Permissions.ReadOnly || Globals.ReadOnlyDatabase;
        Globals.FormBaseInitialized(form);
        form.Show();
        if (form.FormToClose)
          form.Close();
      }
      finally
      {
        // The wait form shown before setup is closed even when a step throws, as long as the form
        // was created.
        form?.CloseWaitForm();
      }
      return form;
    }

    public void ChildFormClosed(object sender, FormClosedEventArgs e)
    {
      if (sender is FormBase formBaseObj)
        AfterRefreshActionButtons -= new AfterRefreshActionButtonsEvent(formBaseObj.OnAfterRefreshActionButtonsRouted);
    }

    private void openForm_ItemClick(object sender, ItemClickEventArgs e)
    {
      OpenMdiChild((Type)e.Item.Tag);
    }

    private void openReport_ItemClick(object sender, ItemClickEventArgs e)
    {
      // A report window of this type that is already owned is brought to the front instead of
      // opening a second one. It is restored if minimized, and TopMost is switched on and off to
      // raise it without keeping it on top.
      Type bEType = (Type)e.Item.Tag;
      foreach (Form f in OwnedForms)
      {
        if (f.GetType() == bEType)
        {
          if (f.WindowState == FormWindowState.Minimized) f.WindowState = FormWindowState.Normal;
          f.TopMost = true;
          f.TopMost = false;
          return;
        }
      }
      var paramForm = (ReportParameterForm)Activator.CreateInstance(bEType);
      if (GetPermission != null)
        paramForm.AllowReportCustomization = GetPermission("ReportCustomization") != Permissions.NoPermission;
      paramForm.Owner = this;
      paramForm.StartPosition = FormStartPosition.Manual;
      // Centred by hand over this form. Example: main window 1000×800 at (100,50) and a 400×300
      // dialog give left 100+(1000−400)/2 = 400 and top 50+(800−300)/2 = 300.
      paramForm.Left = Left + (Width - paramForm.Width) / 2;
      paramForm.Top = Top + (Height - paramForm.Height) / 2;
      paramForm.Show();
    }

    private void openNonMDIForm_ItemClick(object sender, ItemClickEventArgs e)
    {
      var formType = (Type)e.Item.Tag;
      try
      {
        // Shown modally and disposed by the using statement once the dialog returns. While it is
        // open, a GenericAdminForm is published as Admin.CurrentFormNoMDI, which the finally block
        // clears.
        using var form = (Form)Activator.CreateInstance(formType);
        Globals.NonMDIFormInitialized(form);
        if (form is GenericAdminForm _)
        {
          Admin.CurrentFormNoMDI = form as GenericAdminForm;
        }
        form.ShowDialog(this);
      }
      finally
      {
        Admin.CurrentFormNoMDI = null;
      }
    }

    private static void openProgram_ItemClick(object sender, ItemClickEventArgs e)
    {
      var menuProgram = (MenuProgram)e.Item.Tag;
      // Disposing the Process object after Start only releases the handle; the started program
      // keeps running.
      using (var process = new Process { StartInfo = { FileName = menuProgram.ProgramName } })
        process.Start();
    }


    #endregion
    #endregion
    /// <summary>
    /// Every child raises this. The table name is added once to each open FormBase child's
    /// ModifiedTables, including the child that made the change, and then OnDatabaseTableModified
    /// is raised.
    /// </summary>
    private void TableModified(string tableName)
    {
      foreach (var child in MdiChildren)
      {
        if (child is FormBase current && current.ModifiedTables.IndexOf(tableName) < 0)
          current.ModifiedTables.Add(tableName);
      }
      OnDatabaseTableModified?.Invoke(tableName);
    }

    private void ChildSelectionChanged()
    {
      if (ActiveMdiChild is FormBase form) // none while a child closes: its search list is bound anew then
        ChildSelectionChanged(form);
    }

    /// <summary>
    /// Saves search-grid column widths as a child closes. Any width different from the calculated
    /// width marks the layout as manual. Manual layouts save their widths; automatic ones save null
    /// widths plus the list size, which OpenMdiChild treats as nothing to restore. Example:
    /// calculated [100,80] and grid [100,95] save [100,95].
    /// </summary>
    private void ChildClosing(object sender, CancelEventArgs e)
    {
      if (!(sender is FormBase form))
        return;

      GridView searchGridView = form.GetSearchGridView(); 
      for (var index = 0; index < searchGridView.Columns.Count; ++index)
      {
        form.ColumnWidths[index] = searchGridView.Columns[index].Width;
        if (form.ColumnWidths[index] != form.CalculatedColumnWidths[index])
          form.AutomaticColumnWidths = false;
      }
      if (!form.AutomaticColumnWidths)
        Admin.ConfigParameters.SaveWindowProperties(form.GetType(), new WindowProperties(form.ColumnWidths, form.ListSize));
      else
        Admin.ConfigParameters.SaveWindowProperties(form.GetType(), new WindowProperties(null, form.ListSize));
    }

    /// <summary>
    /// Returning true swallows a message before any window sees it. Only the two handled character
    /// codes of message 258 are swallowed; the 256 branch acts but always lets the message
    /// continue.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
      bool result = false;
      if (m.Msg == 258)
      {
        switch ((int)m.WParam)
        {
          case 12:
            FocusSearchList();
            result = true;
            break;
          case 20:
            SelectNextTab();
            result = true;
            break;
        }
      }
      else if (m.Msg == 256)
      {
        // Bits 16 to 24 of lParam are kept by shifting and masking with 511. Example: lParam
        // 0x003B0001 gives 0x3B = 59; under Mono, 67 − 8 gives 59.
        long key = (((long)m.LParam >> 16) - (Type.GetType("Mono.Runtime") != null ? 8 : 0)) & 511; // Mono gives the X key code, the scan code plus 8
        if (key != 59)
        {
          switch (key)
          {
            case 87:
              FocusSearchList();
              break;
            case 88:
              SelectNextTab();
              break;
          }
        }
        else
        {
          // For key 59, help goes to the innermost owned window by following each form's first
          // owned form until one owns nothing. When this form owns nothing, the active MDI child
          // is used.
          Form openforms = this;
          while (openforms.OwnedForms.Length != 0 && openforms != openforms.OwnedForms[0])
            openforms = openforms.OwnedForms[0];
          if (openforms == this)
            openforms = ActiveMdiChild;

          Globals.ShowHelp(this, openforms);
        }

      }
      return result;

    }

    private void FocusSearchList()
    {
      (ActiveMdiChild as FormBase)?.FocusSearchList();
    }

    private void SelectNextTab()
    {
      (ActiveMdiChild as FormBase)?.SelectNextTab();
    }

    /// <summary>
    /// The beta and licence texts share one caption, so each setter rebuilds it from the stored
    /// other half, joined with two spaces; for example "BETA" and "Demo" give "BETA  Demo".
    /// </summary>
    public void SetLicenseBarText(string text)
    {
      this.licenseText = text;
      this.bsiQUAVORIX.Caption = this.betaText + "  " + this.licenseText;
    }
    public void SetBetaBarText(string text)
    {
      this.betaText = text;
      this.bsiQUAVORIX.Caption = this.betaText + "  " + this.licenseText;
    }
    public void SetVersion(string text)
    {
      // The stored text gets a "v" prefix, so "4.6" is shown as "v4.6".
      this.versionText = "v" + text;
      this.bsiVersion.Caption = this.versionText;
    }
    public void SetShopText(string text)
    {
      this._shopText = text;
      this.bsiShop.Caption = this._shopText;
    }

    /// <summary>
    /// Rewrites every status caption from the stored texts, so it gives the same result before or
    /// after the Set*Text calls. A languageId of 0 or less shows the "en" flag. A non-blank
    /// authenticatedUser is added to the operator caption.
    /// </summary>
    public void SetStatusBar(string username, string authenticatedUser, string dbName, int languageId = 0)
    {
      var tmpUser = username;
      if (!string.IsNullOrWhiteSpace(authenticatedUser))
        tmpUser = Trl.T("{0} (Remote Support User: {1})", username, authenticatedUser);

      string lngStr = languageId > 0 ? Trl.HashToLanguageCode(languageId) : "en";
      bsiLanguage.ImageOptions.Image = (Image)Globals.FlagResourceManager.GetObject(lngStr);
      this.bsiOperator.Caption = tmpUser;
      this.bsiDbName.Caption = dbName;
      this.bsiVersion.Caption = this.versionText;
      this.bsiShop.Caption = this._shopText;
      this.bsiQUAVORIX.Caption = this.betaText + "  " + this.licenseText;
      this.ribbonStatusBar.Refresh();
    }
    private void btnChangePasswordOK_Click(object sender, EventArgs e)
    {
      // Checks run in order: old password against the stored hash (VerifyHash also receives the
      // operator ID), new password not empty, repeat equal, then policy validation. Each of the
      // first three failures shows a message and focuses the field at fault.
      if (!(Encryption.VerifyHash(this.edOldPassword.Text, Globals.Operator["passwd"].ToString(), Globals.Operator.ID, Algorithm.SHA256)))
      {
        QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("The old password does not match"), global::QUAVORIX.Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.edOldPassword.Focus();
        return;
      }
      string newPasswrod = this.edNewPassword.Text;
      if (newPasswrod == "")
      {
        QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("The new password cannot be empty"), global::QUAVORIX.Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.edNewPassword.Focus();
        return;
      }
      if (newPasswrod != this.edNewPassword2.Text)
      {
        QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("The new password was not entered correctly"), global::QUAVORIX.Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.edNewPassword2.Focus();
        return;
      }

      bool isPasswordValid = true;
      DateTime? nextChangePasswordDate = null;
      // The result comes back through ref parameters. When invalid, this handler returns without a
      // message of its own, and the fields are not cleared, since the try block below has not
      // started.
      Admin.PM.ValidatePasswordChange(QUAVORIX.Admin.Components.Globals.Operator.ID, newPasswrod, ref isPasswordValid, ref nextChangePasswordDate);
      if (!isPasswordValid)
        return;

      DbOperator dbOperator = LocalDatabase.GetRecord<DbOperator>(Globals.Operator);
      DbDataRecord profile = Globals.SelectRecord("permission_profiles", Convert.ToInt32(Globals.Operator["permission_profile_ID"]));
      DbPasswordPolicies passwordPolicy = null;
      // A positive password_policy_id on the operator's permission profile loads that policy.
      // Otherwise passwordPolicy stays null when passed to Admin.ChangePassword.
      if (QUAVORIX.Utilities.SafeConvert.ToInt32(profile["password_policy_id"]) > 0)
      {
        DbDataRecord policyrecord = Globals.SelectRecord("password_policies", Convert.ToInt32(profile["password_policy_id"]));
        if (policyrecord != null)
          passwordPolicy = LocalDatabase.GetRecord<DbPasswordPolicies>(policyrecord);
      }

      try
      {
        var algo = Algorithm.SHA256;

        if (Globals.TillsPrevToSha256Present())
        {
          algo = Algorithm.SHA1;
          QUAVORIXMessageBox.Show(global::QUAVORIX.Translation.Trl.T("Tills with versions prior to 4.5.19 have been found. Password will be hashed with old SHA1 algorithm"),
                               global::QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        if (!Admin.ChangePassword(global::QUAVORIX.Admin.Components.Globals.Operator, global::QUAVORIX.Admin.Components.Globals.Operator.ID, newPasswrod, nextChangePasswordDate, passwordPolicy, Globals.AuthenticatedUserUsername, algo))
          return;
        QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("Password changed"), global::QUAVORIX.Translation.Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      finally
      {
        // Runs whether the change succeeded, was refused by Admin.ChangePassword or threw. The
        // meter is reset with strength 0 before the three fields are emptied.
        this.pwdStrengthControl.SetPassword(this.edNewPassword.Text, 0);
        this.edOldPassword.Text = "";
        this.edNewPassword.Text = "";
        this.edNewPassword2.Text = "";
      }
    }
    private void bsvbiExit_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
    {
      this.Close();
    }
    /// <summary>
    /// Uses the same tag mapping as RefreshActionButtons, and unknown tags go to ActionCustom.
    /// Clicks do nothing when the active child is not a FormBase.
    /// </summary>
    private void tabbedView_CustomHeaderButtonClick(object sender, CustomHeaderButtonEventArgs e)
    {
      if (ActiveMdiChild is FormBase formBase)
      {
        switch ((string)e.Button.Tag)
        {
          case "update":
            formBase.ActionUpdate();
            break;
          case "insert":
            formBase.ActionInsert();
            break;
          case "delete":
            formBase.ActionDelete();
            break;
          case "undo":
            formBase.ActionUndo();
            break;
          case "clear":
            formBase.ActionClear();
            break;
          case "search":
            formBase.ActionSearch();
            break;
          default:
            formBase.ActionCustom((string)e.Button.Tag);
            break;

        }
      }
    }

    /// <summary>
    /// Licence form embedded in the backstage Licenses tab; it stays null until CreateLicensesPage
    /// runs with permission.
    /// </summary>
    LicenseDataForm licForm = null;
    /// <summary>
    /// Set by the back button so that the next change to tab index 1 reloads licence info once and
    /// then clears the flag.
    /// </summary>
    private bool backstageViewControlBackButtonClicked = false;
    #region Backstage View - LicenseData Tab

    private void btnLicUpdate_Click(object sender, EventArgs e)
    {
      licForm?.ActionUpdate();
    }

    private void btnLicUndo_Click(object sender, EventArgs e)
    {
      licForm?.ActionUndo();
    }

    private void backstageViewControl_BackButtonClick(object sender, EventArgs e)
    {
      backstageViewControlBackButtonClicked = true;
      backstageViewControl.SelectedTabIndex = 0;
    }

    private void backstageViewControl_SelectedTabChanged(object sender, BackstageViewItemEventArgs e)
    {
      // Reloads only when a licence form exists, the index is 1 and the back button was used;
      // other tab changes leave the flag as it is.
      if (this.licForm != null && this.backstageViewControl.SelectedTabIndex == 1)
      {
        if (this.backstageViewControlBackButtonClicked)
        {
          this.licForm.ReloadLicenseInfo();
          this.backstageViewControlBackButtonClicked = false;
        }
      }
    }

    /// <summary>
    /// Builds the licence page when its backstage client control first loads.
    /// </summary>
    private void bsvccLicenses_Load(object sender, EventArgs e)
    {
      CreateLicensesPage();
    }
    /// <summary>
    /// Builds the licence form, with overrides applied, as a borderless non-top-level child that
    /// fills the container and replaces whatever the container held. Without permission nothing is
    /// built and licForm keeps its earlier value.
    /// </summary>
    private void CreateLicensesPage()
    {
      if (Admin.GetPermission("admin_permissions", nameof(QUAVORIX.Admin.LicenseDataForm)) == Permissions.NoPermission)
        return;

      licForm = InstantiateFormCheckOverride(typeof(QUAVORIX.Admin.LicenseDataForm)) as QUAVORIX.Admin.LicenseDataForm;

      licForm.TopLevel = false;
      licForm.Dock = DockStyle.Fill;
      licForm.FormBorderStyle = FormBorderStyle.None;
      licForm.Visible = true;
      Globals.TranslateForm(licForm, false);
      this.pnlLicensesFormContainer.Controls.Clear();
      this.pnlLicensesFormContainer.Controls.Add(licForm);

    }

    /// <summary>
    /// Re-checks the licence permission on every paint of the backstage view and hides the embedded
    /// form when it is denied.
    /// </summary>
    private void backstageViewControl_Paint(object sender, PaintEventArgs e)
    {
      if (licForm == null)
        return;

      Permissions adminSeeAboutTab = Admin.GetPermission("admin_permissions", nameof(LicenseDataForm));

      licForm.Visible = adminSeeAboutTab != Permissions.NoPermission;
    }

    private void bsvccLicenses_SizeChanged(object sender, EventArgs e)
    {
      if (licForm == null)
        return;
    }

    /// <summary>
    /// Stores the report logo only while online. Clearing the image deletes every row of
    /// additional_parameters. Otherwise the bytes, saved in the image's own format, go into row id
    /// 0, which is updated if present or inserted with id 0.
    /// </summary>
    private void peReportsLogo_EditValueChanged(object sender, EventArgs e)
    {
      if (Globals.Offline)
        return;
      if (this.peReportsLogo.Image == null)
      {
        Globals.Server.ExecuteSql(Globals.DbAlias, "delete from additional_parameters");
        return;
      }
      DbDataRecord originalData = Globals.SelectRecord("select * from additional_parameters where id = 0");
      var ms = new MemoryStream();
      this.peReportsLogo.Image.Save(ms, this.peReportsLogo.Image.RawFormat);
      if (originalData != null)
      {
        originalData["reports_logo"] = ms.ToArray();
        Globals.UpdateRecord(ref originalData);
      }
      else
      {
        originalData = new DbDataRecord("additional_parameters");
        originalData.ID = 0;
        originalData["reports_logo"] = ms.ToArray();
        Globals.InsertRecord(ref originalData, false);
      }
    }

    private void bsvccUserPref_Load(object sender, EventArgs e)
    {
      ReloadUserPreference();
    }

    /// <summary>
    /// Offline hides the logo controls. Online shows the logo from the first returned row when its
    /// reports_logo is not NULL. Colours, the caption option and button states then come from the
    /// config parameters and permissions.
    /// </summary>
    internal void ReloadUserPreference()
    {
      if (Globals.Offline)
      {
        this.peReportsLogo.Visible = false;
        this.lblLogo.Visible = false;
      }
      else
      {
        var finfo = Globals.SelectRecord("SELECT * FROM additional_parameters");
        if (finfo != null)
        {
          if (finfo["reports_logo"] != DBNull.Value)
          {
            var bmp = new global::System.Drawing.Bitmap(new MemoryStream((byte[])finfo["reports_logo"]));
            this.peReportsLogo.Image = bmp;
          }

        }

      }
      // Slot 0 of the custom colours is overwritten so the current colour is offered as the first
      // custom swatch.
      this.ceReadOnlyColor.Properties.CustomColors[0] = Admin.ConfigParameters.ReadOnlyColor;
      this.ceReadOnlyColor.Color = Admin.ConfigParameters.ReadOnlyColor;
      this.ceDeletedColor.Properties.CustomColors[0] = Admin.ConfigParameters.DeletedColor;
      this.ceDeletedColor.Color = Admin.ConfigParameters.DeletedColor;

      // With no GetPermission handler, the logo stays editable through the FullAccess default.
      Permissions imgSetPermissions = Permissions.FullAccess;

      if (GetPermission != null)
      {
        imgSetPermissions = GetPermission("ReportLogoSet");
      }

      if (imgSetPermissions == Permissions.NoPermission || imgSetPermissions == Permissions.BlockAccess)
      {
        this.peReportsLogo.Properties.ShowMenu = false;
        this.btnLoadBitmap.Enabled = false;
      }
      else
      {
        this.peReportsLogo.Properties.ShowMenu = true;
        this.btnLoadBitmap.Enabled = true;
      }

      this.chkDisableActionbuttonCaption.Checked = Admin.ConfigParameters.DisableActionButtonsCaptions;
      btnRefreshMacros.Enabled = Admin.GetPermission("admin_permissions", "EnableButtonRefreshMacros") != Permissions.NoPermission;
      btnRefreshCache.Enabled = Admin.GetPermission("admin_permissions", "EnableButtonRefreshCache") != Permissions.NoPermission;
    }

    /// <summary>
    /// Checked sets header-button images to MiddleLeft, unchecked to TopCenter, and the choice is
    /// stored. dmMain_DocumentActivate applies the stored value again each time a document is
    /// activated.
    /// </summary>
    private void chkDisableActionbuttonCaption_CheckedChanged(object sender, EventArgs e)
    {
      if (this.chkDisableActionbuttonCaption.Checked)
      {
        foreach (CustomHeaderButton customHeaderButton in this.tabbedView.DocumentGroupProperties.CustomHeaderButtons)
          customHeaderButton.ImageLocation = ImageLocation.MiddleLeft;
      }
      else
      {
        foreach (CustomHeaderButton customHeaderButton in this.tabbedView.DocumentGroupProperties.CustomHeaderButtons)
          customHeaderButton.ImageLocation = ImageLocation.TopCenter;
      }
      Admin.ConfigParameters.DisableActionButtonsCaptions = this.chkDisableActionbuttonCaption.Checked;
    }

    private void ceReadOnlyColor_EditValueChanged(object sender, EventArgs e)
    {
      Admin.ConfigParameters.ReadOnlyColor = this.ceReadOnlyColor.Color;
    }

    private void ceDeletedColor_EditValueChanged(object sender, EventArgs e)
    {
      Admin.ConfigParameters.DeletedColor = this.ceDeletedColor.Color;
    }

    #endregion

    /// <summary>
    /// The reset button replaces the config object with a new ConfigurationParameters that carries
    /// over only the old parameters member, then applies user parameters to the ribbon again.
    /// </summary>
    private void tabUserPreferences_CustomHeaderButtonClick(object sender, DevExpress.XtraTab.ViewInfo.CustomHeaderButtonEventArgs e)
    {
      var parameters = Admin.ConfigParameters.parameters;
      Admin.ConfigParameters = new QUAVORIX.Admin.Components.ConfigurationParameters();
      Admin.ConfigParameters.parameters = parameters;
      Admin.ConfigParameters.SetupUserParameters(this.rcMain);
    }

    private void dmMain_DocumentActivate(object sender, DocumentEventArgs e)
    {
      if (Admin.ConfigParameters.DisableActionButtonsCaptions)
      {
        foreach (CustomHeaderButton customHeaderButton in this.tabbedView.DocumentGroupProperties.CustomHeaderButtons)
          customHeaderButton.ImageLocation = ImageLocation.MiddleLeft;
      }
      else
      {
        foreach (CustomHeaderButton customHeaderButton in this.tabbedView.DocumentGroupProperties.CustomHeaderButtons)
          customHeaderButton.ImageLocation = ImageLocation.TopCenter;
      }
    }

    private void gCSkins_Leave(object sender, EventArgs e)
    {
      // The chosen skin is stored when focus leaves the gallery, not when a skin is clicked.
      Admin.ConfigParameters.SkinName = UserLookAndFeel.Default.SkinName;
    }

    public void HideLicensesForm()
    {
      // Removes the licence tab item if it is still present; a second call finds nothing to
      // remove.
      if (bsvccLicensesData != null && backstageViewControl.Items.Contains(bsvccLicensesData))
        backstageViewControl.Items.Remove(bsvccLicensesData);
    }

    private void btnRefreshMacros_Click(object sender, EventArgs e)
    {
      if (!Globals.Offline)
      {
        // The label is shown and both controls repainted before the synchronous call, so the label
        // appears while the UI thread is busy. It is hidden in finally, and the done message
        // appears only when the call returns normally.
        this.labelRefreshingMacros.Visible = true;
        this.labelRefreshingMacros.Refresh();
        this.Refresh();
        try
        {
          QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
        }
        finally
        {
          this.labelRefreshingMacros.Visible = false;
        }
        QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("Macros Refreshed"), global::QUAVORIX.Translation.Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      else
        QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("Cannot refresh macros when offline"), global::QUAVORIX.Translation.Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

    }

    private void btnRefreshCache_Click(object sender, EventArgs e)
    {
      // Does nothing without Admin.CurrentApp; otherwise it follows the same show, run, hide and
      // confirm sequence as the macro refresh.
      if (Admin.CurrentApp == null)
        return;
      this.labelRefreshingCache.Visible = true;
      this.labelRefreshingCache.Refresh();
      this.Refresh();
      try
      {
        Admin.CurrentApp.RefreshCache();
      }
      finally
      {
        this.labelRefreshingCache.Visible = false;

      }
      QUAVORIXMessageBox.Show(this, global::QUAVORIX.Translation.Trl.T("Cache Refreshed"), global::QUAVORIX.Translation.Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    private void edNewPassword_EditValueChanging(object sender, ChangingEventArgs e)
    {
      DbOperator dbOperator = LocalDatabase.GetRecord<DbOperator>(Globals.Operator);
      DbDataRecord profile = Globals.SelectRecord("permission_profiles", Convert.ToInt32(Globals.Operator["permission_profile_ID"]));
      // The meter is updated only when the operator's profile names a positive policy id and that
      // policy record loads. The strength comes from PasswordCheck's out parameter, and its error
      // text is not shown.
      if (QUAVORIX.Utilities.SafeConvert.ToInt32(profile["password_policy_id"]) > 0)
      {
        DbPasswordPolicies password_policy = LocalDatabase.GetRecord<DbPasswordPolicies>(Globals.SelectRecord("password_policies", Convert.ToInt32(profile["password_policy_id"])));
        if (password_policy != null)
        {
          var errorMsg = "";
        password_policy.PasswordCheck(dbOperator, edNewPassword.Text, null, true, out int strength, out errorMsg);
        pwdStrengthControl.SetPassword(edNewPassword.Text, strength);
        }
      }
    }

    private void bsvtiChangePassword_ItemPressed(object sender, BackstageViewItemEventArgs e)
    {
      // The strength meter starts hidden each time the tab is pressed and is shown only when the
      // profile's positive policy id has a matching policy record.
      DbDataRecord profile = Globals.SelectRecord("permission_profiles", Convert.ToInt32(Globals.Operator["permission_profile_ID"]));
      this.pwdStrengthControl.Visible = false;
      if (QUAVORIX.Utilities.SafeConvert.ToInt32(profile["password_policy_id"]) > 0)
      {
        DbDataRecord policyrecord = Globals.SelectRecord("password_policies", Convert.ToInt32(profile["password_policy_id"]));
        if (policyrecord != null)
          this.pwdStrengthControl.Visible = true;
      }
    }

    private void btnChangePasswordCancel_Click(object sender, EventArgs e)
    {
      this.edNewPassword.Text = "";
      this.edNewPassword2.Text = "";
      this.edOldPassword.Text = "";
    }

    /// <summary>
    /// Reads status and hint from Admin.LicenseData and hides the item when no status key exists. A
    /// status other than Error, Warning or Ok keeps the previous image.
    /// </summary>
    internal void UpdateLicenseStatusIcon()
    {
      if (Admin.LicenseData.ContainsKey("statusbar_license_status"))
      {
        this.bsiLicenseStatus.Visibility = BarItemVisibility.Always;
        var status = (Admin.LicenseStatusIconValues)Admin.LicenseData["statusbar_license_status"];
        var hint = (string)Admin.LicenseData["statusbar_license_hint"];
        this.bsiLicenseStatus.Caption = hint;

        switch (status)
        {
          case Admin.LicenseStatusIconValues.Error:
            this.bsiLicenseStatus.ImageOptions.Image = Resources.red_led_transparent;
            break;
          case Admin.LicenseStatusIconValues.Warning:
            this.bsiLicenseStatus.ImageOptions.Image = Resources.yellow_led_transparent;
            break;
          case Admin.LicenseStatusIconValues.Ok:
            this.bsiLicenseStatus.ImageOptions.Image = Resources.green_led_transparent;
            break;
          default:
            break;
        }
      }
      else
      {
        this.bsiLicenseStatus.Visibility = BarItemVisibility.Never;
      }

      this.ribbonStatusBar.Refresh();
    }

    private void btnLoadBitmap_Click(object sender, EventArgs e)
    {
      this.peReportsLogo.LoadImage();
    }

    /// <summary>
    /// Designer-built layout. The header-button tags set here ("search", "clear", "undo", "insert",
    /// "update", "delete") are the strings RefreshActionButtons and
    /// tabbedView_CustomHeaderButtonClick switch on. The backstage items are added in the order
    /// About, User preferences, Licenses, then password, re-login and exit.
    /// </summary>
    private void InitializeComponent()
    {
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions7 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.defaultBarAndDockingController = new DevExpress.XtraBars.DefaultBarAndDockingController();
      this.tmrCloseSplash = new System.Timers.Timer();
      this.rcMain = new QUAVORIX.Admin.Components.QUAVORIXRibbonControl();
      this.backstageViewControl = new QUAVORIX.Admin.Components.QUAVORIXBackstageViewControl();
      this.backstageViewClientControl1 = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
      this.pnlEula = new System.Windows.Forms.Panel();
      this.eulaBox1 = new EulaBox();
      this.bsvccUserPref = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
      this.tabUserPreferences = new DevExpress.XtraTab.XtraTabControl();
      this.tabPageMain = new DevExpress.XtraTab.XtraTabPage();
      this.btnLoadBitmap = new DevExpress.XtraEditors.SimpleButton();
      this.labelRefreshingMacros = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.labelRefreshingCache = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.btnRefreshCache = new DevExpress.XtraEditors.SimpleButton();
      this.btnRefreshMacros = new DevExpress.XtraEditors.SimpleButton();
      this.lblCurrentLanguage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.chkDisableActionbuttonCaption = new DevExpress.XtraEditors.CheckEdit();
      this.lblLogo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.peReportsLogo = new DevExpress.XtraEditors.PictureEdit();
      this.ceDeletedColor = new DevExpress.XtraEditors.ColorEdit();
      this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.ceReadOnlyColor = new DevExpress.XtraEditors.ColorEdit();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.icbLanguage = new DevExpress.XtraEditors.ImageComboBoxEdit();
      this.tabPageSkins = new DevExpress.XtraTab.XtraTabPage();
      this.gCSkins = new DevExpress.XtraBars.Ribbon.GalleryControl();
      this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
      this.bsvccLicenses = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
      this.pnlLicensesMain = new DevExpress.XtraEditors.PanelControl();
      this.pnlLicensesFormContainer = new DevExpress.XtraEditors.PanelControl();
      this.pnlLicensesActioms = new DevExpress.XtraEditors.PanelControl();
      this.btnLicUndo = new DevExpress.XtraEditors.SimpleButton();
      this.btnLicUpdate = new DevExpress.XtraEditors.SimpleButton();
      this.bsvccChangePassword = new DevExpress.XtraBars.Ribbon.BackstageViewClientControl();
      this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
      this.pwdStrengthControl = new PasswordMeter.PasswordStrengthControl();
      this.edOldPassword = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblOldPasswrd = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edNewPassword2 = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblNewPassword2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edNewPassword = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblNewPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.btnChangePasswordOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnChangePasswordCancel = new DevExpress.XtraEditors.SimpleButton();
      this.bsvtiAbout = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.bsvtiUserPref = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.bsvccLicensesData = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.backstageViewItemSeparator2 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
      this.bsvtiChangePassword = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      this.bsvbiReLogin = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
      this.backstageViewItemSeparator1 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
      this.bsvbiExit = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
      this.rgbiSkins = new DevExpress.XtraBars.RibbonGalleryBarItem();
      this.bbiHelp = new DevExpress.XtraBars.BarButtonItem();
      this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
      this.bsiVersion = new DevExpress.XtraBars.BarStaticItem();
      this.bsiOperator = new DevExpress.XtraBars.BarStaticItem();
      this.bsiLanguage = new DevExpress.XtraBars.BarStaticItem();
      this.bsiLicenseStatus = new DevExpress.XtraBars.BarStaticItem();
      this.bsiShop = new DevExpress.XtraBars.BarStaticItem();
      this.bsiDbName = new DevExpress.XtraBars.BarStaticItem();
      this.bsiQUAVORIX = new DevExpress.XtraBars.BarStaticItem();
      this.dmMain = new DevExpress.XtraBars.Docking2010.DocumentManager();
      this.tabbedView = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView();
      this.rpTools = new DevExpress.XtraBars.Ribbon.RibbonPage();
      this.bsiServer = new DevExpress.XtraBars.BarStaticItem();
      this.backstageViewTabItem1 = new DevExpress.XtraBars.Ribbon.BackstageViewTabItem();
      ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController.Controller)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tmrCloseSplash)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rcMain)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.backstageViewControl)).BeginInit();
      this.backstageViewControl.SuspendLayout();
      this.backstageViewClientControl1.SuspendLayout();
      this.pnlEula.SuspendLayout();
      this.bsvccUserPref.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabUserPreferences)).BeginInit();
      this.tabUserPreferences.SuspendLayout();
      this.tabPageMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.chkDisableActionbuttonCaption.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.peReportsLogo.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceDeletedColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceReadOnlyColor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.icbLanguage.Properties)).BeginInit();
      this.tabPageSkins.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gCSkins)).BeginInit();
      this.gCSkins.SuspendLayout();
      this.bsvccLicenses.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlLicensesMain)).BeginInit();
      this.pnlLicensesMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlLicensesFormContainer)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlLicensesActioms)).BeginInit();
      this.pnlLicensesActioms.SuspendLayout();
      this.bsvccChangePassword.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edOldPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNewPassword2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNewPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dmMain)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).BeginInit();
      this.SuspendLayout();
      // 
      // defaultBarAndDockingController
      // 
      this.defaultBarAndDockingController.Controller.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
      // 
      // tmrCloseSplash
      // 
      this.tmrCloseSplash.Enabled = true;
      this.tmrCloseSplash.SynchronizingObject = this;
      // 
      // rcMain
      // 
      this.rcMain.ApplicationButtonDropDownControl = this.backstageViewControl;
      this.rcMain.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("System", new System.Guid("c7b01693-3dc0-49d2-a79a-7d2dd2190831"))});
      this.rcMain.ExpandCollapseItem.Id = 0;
      this.rcMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rcMain.ExpandCollapseItem,
            this.rcMain.SearchEditItem,
            this.rgbiSkins,
            this.bbiHelp});
      this.rcMain.Location = new System.Drawing.Point(0, 0);
      this.rcMain.MaxItemId = 8;
      this.rcMain.Name = "rcMain";
      this.rcMain.PageHeaderItemLinks.Add(this.bbiHelp);
      this.rcMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2019;
      this.rcMain.ShowToolbarCustomizeItem = false;
      this.rcMain.Size = new System.Drawing.Size(990, 58);
      this.rcMain.StatusBar = this.ribbonStatusBar;
      this.rcMain.Toolbar.ShowCustomizeItem = false;
      this.rcMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Above;
      // 
      // backstageViewControl
      // 
      this.backstageViewControl.Controls.Add(this.backstageViewClientControl1);
      this.backstageViewControl.Controls.Add(this.bsvccUserPref);
      this.backstageViewControl.Controls.Add(this.bsvccLicenses);
      this.backstageViewControl.Controls.Add(this.bsvccChangePassword);
      this.backstageViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.backstageViewControl.Items.Add(this.bsvtiAbout);
      this.backstageViewControl.Items.Add(this.bsvtiUserPref);
      this.backstageViewControl.Items.Add(this.bsvccLicensesData);
      this.backstageViewControl.Items.Add(this.backstageViewItemSeparator2);
      this.backstageViewControl.Items.Add(this.bsvtiChangePassword);
      this.backstageViewControl.Items.Add(this.bsvbiReLogin);
      this.backstageViewControl.Items.Add(this.backstageViewItemSeparator1);
      this.backstageViewControl.Items.Add(this.bsvbiExit);
      this.backstageViewControl.Location = new System.Drawing.Point(0, 58);
      this.backstageViewControl.MinimumSize = new System.Drawing.Size(850, 650);
      this.backstageViewControl.Name = "backstageViewControl";
      this.backstageViewControl.OwnerControl = this.rcMain;
      this.backstageViewControl.SelectedTab = this.bsvtiUserPref;
      this.backstageViewControl.SelectedTabIndex = 1;
      this.backstageViewControl.Size = new System.Drawing.Size(990, 701);
      this.backstageViewControl.TabIndex = 6;
      this.backstageViewControl.VisibleInDesignTime = true;
      this.backstageViewControl.SelectedTabChanged += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.backstageViewControl_SelectedTabChanged);
      this.backstageViewControl.BackButtonClick += new System.EventHandler(this.backstageViewControl_BackButtonClick);
      this.backstageViewControl.Paint += new System.Windows.Forms.PaintEventHandler(this.backstageViewControl_Paint);
      // 
      // backstageViewClientControl1
      // 
      this.backstageViewClientControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.backstageViewClientControl1.Appearance.ForeColor = System.Drawing.Color.Black;
      this.backstageViewClientControl1.Appearance.Options.UseBackColor = true;
      this.backstageViewClientControl1.Appearance.Options.UseForeColor = true;
      this.backstageViewClientControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.backstageViewClientControl1.Controls.Add(this.pnlEula);
      this.backstageViewClientControl1.Location = new System.Drawing.Point(215, 62);
      this.backstageViewClientControl1.Name = "backstageViewClientControl1";
      this.backstageViewClientControl1.Size = new System.Drawing.Size(775, 648);
      this.backstageViewClientControl1.TabIndex = 4;
      // 
      // pnlEula
      // 
      this.pnlEula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlEula.Controls.Add(this.eulaBox1);
      this.pnlEula.Location = new System.Drawing.Point(0, 0);
      this.pnlEula.Name = "pnlEula";
      this.pnlEula.Size = new System.Drawing.Size(803, 665);
      this.pnlEula.TabIndex = 9;
      // 
      // eulaBox1
      // 
      this.eulaBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.eulaBox1.Location = new System.Drawing.Point(0, 0);
      this.eulaBox1.Name = "eulaBox1";
      this.eulaBox1.Size = new System.Drawing.Size(803, 611);
      this.eulaBox1.TabIndex = 0;
      // 
      // bsvccUserPref
      // 
      this.bsvccUserPref.Controls.Add(this.tabUserPreferences);
      this.bsvccUserPref.Location = new System.Drawing.Point(215, 63);
      this.bsvccUserPref.Name = "bsvccUserPref";
      this.bsvccUserPref.Size = new System.Drawing.Size(774, 637);
      this.bsvccUserPref.TabIndex = 3;
      this.bsvccUserPref.Load += new System.EventHandler(this.bsvccUserPref_Load);
      // 
      // tabUserPreferences
      // 
      editorButtonImageOptions1.Image = global::QUAVORIX.Admin.Properties.Resources.Undo;
      editorButtonImageOptions1.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      this.tabUserPreferences.CustomHeaderButtons.AddRange(new DevExpress.XtraTab.Buttons.CustomHeaderButton[] {
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Reset to default", -1, true, true, editorButtonImageOptions1, serializableAppearanceObject1, "", "ResetToDefault", null)});
      this.tabUserPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabUserPreferences.Location = new System.Drawing.Point(0, 0);
      this.tabUserPreferences.Name = "tabUserPreferences";
      this.tabUserPreferences.SelectedTabPage = this.tabPageMain;
      this.tabUserPreferences.Size = new System.Drawing.Size(774, 637);
      this.tabUserPreferences.TabIndex = 0;
      this.tabUserPreferences.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageMain,
            this.tabPageSkins});
      this.tabUserPreferences.CustomHeaderButtonClick += new DevExpress.XtraTab.ViewInfo.CustomHeaderButtonEventHandler(this.tabUserPreferences_CustomHeaderButtonClick);
      // 
      // tabPageMain
      // 
      this.tabPageMain.Controls.Add(this.btnLoadBitmap);
      this.tabPageMain.Controls.Add(this.labelRefreshingMacros);
      this.tabPageMain.Controls.Add(this.labelRefreshingCache);
      this.tabPageMain.Controls.Add(this.btnRefreshCache);
      this.tabPageMain.Controls.Add(this.btnRefreshMacros);
      this.tabPageMain.Controls.Add(this.lblCurrentLanguage);
      this.tabPageMain.Controls.Add(this.chkDisableActionbuttonCaption);
      this.tabPageMain.Controls.Add(this.lblLogo);
      this.tabPageMain.Controls.Add(this.peReportsLogo);
      this.tabPageMain.Controls.Add(this.ceDeletedColor);
      this.tabPageMain.Controls.Add(this.label1);
      this.tabPageMain.Controls.Add(this.ceReadOnlyColor);
      this.tabPageMain.Controls.Add(this.lblCode);
      this.tabPageMain.Controls.Add(this.icbLanguage);
      this.tabPageMain.Name = "tabPageMain";
      this.tabPageMain.Size = new System.Drawing.Size(772, 595);
      this.tabPageMain.Text = "General";
      // 
      // btnLoadBitmap
      // 
      this.btnLoadBitmap.Location = new System.Drawing.Point(385, 107);
      this.btnLoadBitmap.Name = "btnLoadBitmap";
      this.btnLoadBitmap.Size = new System.Drawing.Size(112, 34);
      this.btnLoadBitmap.TabIndex = 28;
      this.btnLoadBitmap.Text = "Load image";
      this.btnLoadBitmap.Click += new System.EventHandler(this.btnLoadBitmap_Click);
      // 
      // labelRefreshingMacros
      // 
      this.labelRefreshingMacros.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelRefreshingMacros.Appearance.ForeColor = System.Drawing.Color.Red;
      this.labelRefreshingMacros.Appearance.Options.UseFont = true;
      this.labelRefreshingMacros.Appearance.Options.UseForeColor = true;
      this.labelRefreshingMacros.Appearance.Options.UseTextOptions = true;
      this.labelRefreshingMacros.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.labelRefreshingMacros.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.labelRefreshingMacros.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.labelRefreshingMacros.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.labelRefreshingMacros.Location = new System.Drawing.Point(178, 213);
      this.labelRefreshingMacros.Name = "labelRefreshingMacros";
      this.labelRefreshingMacros.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.labelRefreshingMacros.Size = new System.Drawing.Size(184, 26);
      this.labelRefreshingMacros.TabIndex = 27;
      this.labelRefreshingMacros.Text = "Refreshing Macros";
      this.labelRefreshingMacros.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelRefreshingMacros.Visible = false;
      // 
      // labelRefreshingCache
      // 
      this.labelRefreshingCache.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelRefreshingCache.Appearance.ForeColor = System.Drawing.Color.Red;
      this.labelRefreshingCache.Appearance.Options.UseFont = true;
      this.labelRefreshingCache.Appearance.Options.UseForeColor = true;
      this.labelRefreshingCache.Appearance.Options.UseTextOptions = true;
      this.labelRefreshingCache.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.labelRefreshingCache.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.labelRefreshingCache.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.labelRefreshingCache.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.labelRefreshingCache.Location = new System.Drawing.Point(178, 255);
      this.labelRefreshingCache.Name = "labelRefreshingCache";
      this.labelRefreshingCache.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.labelRefreshingCache.Size = new System.Drawing.Size(184, 26);
      this.labelRefreshingCache.TabIndex = 26;
      this.labelRefreshingCache.Text = "Refreshing Cache";
      this.labelRefreshingCache.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelRefreshingCache.Visible = false;
      // 
      // btnRefreshCache
      // 
      this.btnRefreshCache.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.Update;
      this.btnRefreshCache.Location = new System.Drawing.Point(14, 250);
      this.btnRefreshCache.Name = "btnRefreshCache";
      this.btnRefreshCache.Size = new System.Drawing.Size(158, 37);
      this.btnRefreshCache.TabIndex = 25;
      this.btnRefreshCache.Text = "Refresh Cache";
      this.btnRefreshCache.Click += new System.EventHandler(this.btnRefreshCache_Click);
      // 
      // btnRefreshMacros
      // 
      this.btnRefreshMacros.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.Update;
      this.btnRefreshMacros.Location = new System.Drawing.Point(14, 208);
      this.btnRefreshMacros.Name = "btnRefreshMacros";
      this.btnRefreshMacros.Size = new System.Drawing.Size(158, 36);
      this.btnRefreshMacros.TabIndex = 24;
      this.btnRefreshMacros.Text = "Refresh Macros";
      this.btnRefreshMacros.Click += new System.EventHandler(this.btnRefreshMacros_Click);
      // 
      // lblCurrentLanguage
      // 
      this.lblCurrentLanguage.Appearance.Options.UseTextOptions = true;
      this.lblCurrentLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCurrentLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCurrentLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblCurrentLanguage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCurrentLanguage.Location = new System.Drawing.Point(11, 13);
      this.lblCurrentLanguage.Name = "lblCurrentLanguage";
      this.lblCurrentLanguage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCurrentLanguage.Size = new System.Drawing.Size(203, 26);
      this.lblCurrentLanguage.TabIndex = 20;
      this.lblCurrentLanguage.Text = "Current language";
      this.lblCurrentLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkDisableActionbuttonCaption
      // 
      this.chkDisableActionbuttonCaption.Location = new System.Drawing.Point(12, 52);
      this.chkDisableActionbuttonCaption.MenuManager = this.rcMain;
      this.chkDisableActionbuttonCaption.Name = "chkDisableActionbuttonCaption";
      this.chkDisableActionbuttonCaption.Properties.Caption = "Disable action buttons captions";
      this.chkDisableActionbuttonCaption.Size = new System.Drawing.Size(229, 20);
      this.chkDisableActionbuttonCaption.TabIndex = 19;
      this.chkDisableActionbuttonCaption.CheckedChanged += new System.EventHandler(this.chkDisableActionbuttonCaption_CheckedChanged);
      // 
      // lblLogo
      // 
      this.lblLogo.Appearance.Options.UseTextOptions = true;
      this.lblLogo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblLogo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblLogo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblLogo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblLogo.Location = new System.Drawing.Point(11, 107);
      this.lblLogo.Name = "lblLogo";
      this.lblLogo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblLogo.Size = new System.Drawing.Size(184, 52);
      this.lblLogo.TabIndex = 18;
      this.lblLogo.Text = "Logo image for reports. Right click on image area for options";
      this.lblLogo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // peReportsLogo
      // 
      this.peReportsLogo.Cursor = System.Windows.Forms.Cursors.Default;
      this.peReportsLogo.Location = new System.Drawing.Point(222, 107);
      this.peReportsLogo.Name = "peReportsLogo";
      this.peReportsLogo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.peReportsLogo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.peReportsLogo.Properties.Appearance.Options.UseBackColor = true;
      this.peReportsLogo.Properties.Appearance.Options.UseFont = true;
      this.peReportsLogo.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.Image;
      this.peReportsLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
      this.peReportsLogo.Size = new System.Drawing.Size(140, 82);
      this.peReportsLogo.TabIndex = 17;
      this.peReportsLogo.EditValueChanged += new System.EventHandler(this.peReportsLogo_EditValueChanged);
      // 
      // ceDeletedColor
      // 
      this.ceDeletedColor.EditValue = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
      this.ceDeletedColor.Location = new System.Drawing.Point(505, 354);
      this.ceDeletedColor.Name = "ceDeletedColor";
      this.ceDeletedColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.ceDeletedColor.Properties.CustomColors = new System.Drawing.Color[] {
            System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0))))),
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty};
      this.ceDeletedColor.Size = new System.Drawing.Size(200, 20);
      this.ceDeletedColor.TabIndex = 16;
      this.ceDeletedColor.Visible = false;
      this.ceDeletedColor.EditValueChanged += new System.EventHandler(this.ceDeletedColor_EditValueChanged);
      // 
      // label1
      // 
      this.label1.Appearance.Options.UseTextOptions = true;
      this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.label1.Location = new System.Drawing.Point(294, 351);
      this.label1.Name = "label1";
      this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.label1.Size = new System.Drawing.Size(203, 26);
      this.label1.TabIndex = 15;
      this.label1.Text = "Background color for deleted items";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.label1.Visible = false;
      // 
      // ceReadOnlyColor
      // 
      this.ceReadOnlyColor.EditValue = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
      this.ceReadOnlyColor.Location = new System.Drawing.Point(505, 322);
      this.ceReadOnlyColor.Name = "ceReadOnlyColor";
      this.ceReadOnlyColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.ceReadOnlyColor.Properties.CustomColors = new System.Drawing.Color[] {
            System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0))))),
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty,
            System.Drawing.Color.Empty};
      this.ceReadOnlyColor.Size = new System.Drawing.Size(200, 20);
      this.ceReadOnlyColor.TabIndex = 14;
      this.ceReadOnlyColor.Visible = false;
      this.ceReadOnlyColor.EditValueChanged += new System.EventHandler(this.ceReadOnlyColor_EditValueChanged);
      // 
      // lblCode
      // 
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCode.Location = new System.Drawing.Point(294, 319);
      this.lblCode.Name = "lblCode";
      this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCode.Size = new System.Drawing.Size(203, 26);
      this.lblCode.TabIndex = 13;
      this.lblCode.Text = "Background color for read-only items";
      this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblCode.Visible = false;
      // 
      // icbLanguage
      // 
      this.icbLanguage.Location = new System.Drawing.Point(222, 16);
      this.icbLanguage.MenuManager = this.rcMain;
      this.icbLanguage.Name = "icbLanguage";
      this.icbLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.icbLanguage.Size = new System.Drawing.Size(200, 20);
      this.icbLanguage.TabIndex = 6;
      this.icbLanguage.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.icbLanguage_CloseUp);
      // 
      // tabPageSkins
      // 
      this.tabPageSkins.Controls.Add(this.gCSkins);
      this.tabPageSkins.Name = "tabPageSkins";
      this.tabPageSkins.Size = new System.Drawing.Size(773, 606);
      this.tabPageSkins.Text = "Skins";
      // 
      // gCSkins
      // 
      this.gCSkins.Controls.Add(this.galleryControlClient1);
      this.gCSkins.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gCSkins.Location = new System.Drawing.Point(0, 0);
      this.gCSkins.Name = "gCSkins";
      this.gCSkins.Size = new System.Drawing.Size(773, 606);
      this.gCSkins.TabIndex = 0;
      this.gCSkins.Leave += new System.EventHandler(this.gCSkins_Leave);
      // 
      // galleryControlClient1
      // 
      this.galleryControlClient1.GalleryControl = this.gCSkins;
      this.galleryControlClient1.Location = new System.Drawing.Point(2, 2);
      this.galleryControlClient1.Size = new System.Drawing.Size(752, 602);
      // 
      // bsvccLicenses
      // 
      this.bsvccLicenses.Controls.Add(this.pnlLicensesMain);
      this.bsvccLicenses.Location = new System.Drawing.Point(215, 62);
      this.bsvccLicenses.Name = "bsvccLicenses";
      this.bsvccLicenses.Size = new System.Drawing.Size(775, 648);
      this.bsvccLicenses.TabIndex = 2;
      this.bsvccLicenses.Load += new System.EventHandler(this.bsvccLicenses_Load);
      this.bsvccLicenses.SizeChanged += new System.EventHandler(this.bsvccLicenses_SizeChanged);
      // 
      // pnlLicensesMain
      // 
      this.pnlLicensesMain.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.pnlLicensesMain.Appearance.Options.UseBackColor = true;
      this.pnlLicensesMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnlLicensesMain.Controls.Add(this.pnlLicensesFormContainer);
      this.pnlLicensesMain.Controls.Add(this.pnlLicensesActioms);
      this.pnlLicensesMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlLicensesMain.Location = new System.Drawing.Point(0, 0);
      this.pnlLicensesMain.Name = "pnlLicensesMain";
      this.pnlLicensesMain.Size = new System.Drawing.Size(775, 648);
      this.pnlLicensesMain.TabIndex = 2;
      // 
      // pnlLicensesFormContainer
      // 
      this.pnlLicensesFormContainer.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.pnlLicensesFormContainer.Appearance.Options.UseBackColor = true;
      this.pnlLicensesFormContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnlLicensesFormContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlLicensesFormContainer.Location = new System.Drawing.Point(0, 37);
      this.pnlLicensesFormContainer.Name = "pnlLicensesFormContainer";
      this.pnlLicensesFormContainer.Size = new System.Drawing.Size(775, 611);
      this.pnlLicensesFormContainer.TabIndex = 4;
      // 
      // pnlLicensesActioms
      // 
      this.pnlLicensesActioms.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.pnlLicensesActioms.Appearance.Options.UseBackColor = true;
      this.pnlLicensesActioms.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnlLicensesActioms.Controls.Add(this.btnLicUndo);
      this.pnlLicensesActioms.Controls.Add(this.btnLicUpdate);
      this.pnlLicensesActioms.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlLicensesActioms.Location = new System.Drawing.Point(0, 0);
      this.pnlLicensesActioms.Name = "pnlLicensesActioms";
      this.pnlLicensesActioms.Size = new System.Drawing.Size(775, 37);
      this.pnlLicensesActioms.TabIndex = 3;
      // 
      // btnLicUndo
      // 
      this.btnLicUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnLicUndo.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.Undo;
      this.btnLicUndo.Location = new System.Drawing.Point(558, 0);
      this.btnLicUndo.Name = "btnLicUndo";
      this.btnLicUndo.Size = new System.Drawing.Size(108, 36);
      this.btnLicUndo.TabIndex = 4;
      this.btnLicUndo.Text = "Undo";
      this.btnLicUndo.Click += new System.EventHandler(this.btnLicUndo_Click);
      // 
      // btnLicUpdate
      // 
      this.btnLicUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnLicUpdate.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.Update;
      this.btnLicUpdate.Location = new System.Drawing.Point(667, 0);
      this.btnLicUpdate.Name = "btnLicUpdate";
      this.btnLicUpdate.Size = new System.Drawing.Size(108, 36);
      this.btnLicUpdate.TabIndex = 3;
      this.btnLicUpdate.Text = "Update";
      this.btnLicUpdate.Click += new System.EventHandler(this.btnLicUpdate_Click);
      // 
      // bsvccChangePassword
      // 
      this.bsvccChangePassword.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.bsvccChangePassword.Appearance.Options.UseBackColor = true;
      this.bsvccChangePassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.bsvccChangePassword.Controls.Add(this.panelControl1);
      this.bsvccChangePassword.Location = new System.Drawing.Point(215, 62);
      this.bsvccChangePassword.Name = "bsvccChangePassword";
      this.bsvccChangePassword.Size = new System.Drawing.Size(775, 648);
      this.bsvccChangePassword.TabIndex = 0;
      // 
      // panelControl1
      // 
      this.panelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.panelControl1.Appearance.Options.UseBackColor = true;
      this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelControl1.Controls.Add(this.pwdStrengthControl);
      this.panelControl1.Controls.Add(this.edOldPassword);
      this.panelControl1.Controls.Add(this.edNewPassword2);
      this.panelControl1.Controls.Add(this.edNewPassword);
      this.panelControl1.Controls.Add(this.lblOldPasswrd);
      this.panelControl1.Controls.Add(this.btnChangePasswordOK);
      this.panelControl1.Controls.Add(this.lblNewPassword);
      this.panelControl1.Controls.Add(this.btnChangePasswordCancel);
      this.panelControl1.Controls.Add(this.lblNewPassword2);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl1.Location = new System.Drawing.Point(0, 0);
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.Size = new System.Drawing.Size(775, 648);
      this.panelControl1.TabIndex = 18;
      // 
      // pwdStrengthControl
      // 
      this.pwdStrengthControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pwdStrengthControl.Location = new System.Drawing.Point(182, 168);
      this.pwdStrengthControl.Name = "pwdStrengthControl";
      this.pwdStrengthControl.Size = new System.Drawing.Size(216, 20);
      this.pwdStrengthControl.TabIndex = 27;
      // 
      // edOldPassword
      // 
      this.edOldPassword.DbController = null;
      this.edOldPassword.DbFieldName = null;
      this.edOldPassword.LabelControl = this.lblOldPasswrd;
      this.edOldPassword.Location = new System.Drawing.Point(182, 68);
      this.edOldPassword.Name = "edOldPassword";
      this.edOldPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.edOldPassword.Properties.Appearance.Options.UseFont = true;
      this.edOldPassword.Properties.Appearance.Options.UseTextOptions = true;
      this.edOldPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.edOldPassword.Properties.PasswordChar = '•';
      this.edOldPassword.Size = new System.Drawing.Size(216, 20);
      this.edOldPassword.TabIndex = 19;
      // 
      // lblOldPasswrd
      // 
      this.lblOldPasswrd.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblOldPasswrd.Appearance.Options.UseBackColor = true;
      this.lblOldPasswrd.Appearance.Options.UseTextOptions = true;
      this.lblOldPasswrd.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblOldPasswrd.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblOldPasswrd.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblOldPasswrd.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblOldPasswrd.Location = new System.Drawing.Point(36, 65);
      this.lblOldPasswrd.Name = "lblOldPasswrd";
      this.lblOldPasswrd.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblOldPasswrd.Size = new System.Drawing.Size(140, 26);
      this.lblOldPasswrd.TabIndex = 26;
      this.lblOldPasswrd.Text = "Old password";
      this.lblOldPasswrd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edNewPassword2
      // 
      this.edNewPassword2.DbController = null;
      this.edNewPassword2.DbFieldName = null;
      this.edNewPassword2.LabelControl = this.lblNewPassword2;
      this.edNewPassword2.Location = new System.Drawing.Point(182, 133);
      this.edNewPassword2.Name = "edNewPassword2";
      this.edNewPassword2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.edNewPassword2.Properties.Appearance.Options.UseFont = true;
      this.edNewPassword2.Properties.Appearance.Options.UseTextOptions = true;
      this.edNewPassword2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.edNewPassword2.Properties.PasswordChar = '•';
      this.edNewPassword2.Size = new System.Drawing.Size(216, 20);
      this.edNewPassword2.TabIndex = 22;
      // 
      // lblNewPassword2
      // 
      this.lblNewPassword2.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblNewPassword2.Appearance.Options.UseBackColor = true;
      this.lblNewPassword2.Appearance.Options.UseTextOptions = true;
      this.lblNewPassword2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNewPassword2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNewPassword2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblNewPassword2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblNewPassword2.Location = new System.Drawing.Point(36, 130);
      this.lblNewPassword2.Name = "lblNewPassword2";
      this.lblNewPassword2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblNewPassword2.Size = new System.Drawing.Size(140, 26);
      this.lblNewPassword2.TabIndex = 24;
      this.lblNewPassword2.Text = "Repeat new password";
      this.lblNewPassword2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edNewPassword
      // 
      this.edNewPassword.DbController = null;
      this.edNewPassword.DbFieldName = null;
      this.edNewPassword.LabelControl = this.lblNewPassword;
      this.edNewPassword.Location = new System.Drawing.Point(182, 101);
      this.edNewPassword.Name = "edNewPassword";
      this.edNewPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.edNewPassword.Properties.Appearance.Options.UseFont = true;
      this.edNewPassword.Properties.Appearance.Options.UseTextOptions = true;
      this.edNewPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.edNewPassword.Properties.PasswordChar = '•';
      this.edNewPassword.Size = new System.Drawing.Size(216, 20);
      this.edNewPassword.TabIndex = 20;
      this.edNewPassword.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edNewPassword_EditValueChanging);
      // 
      // lblNewPassword
      // 
      this.lblNewPassword.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblNewPassword.Appearance.Options.UseBackColor = true;
      this.lblNewPassword.Appearance.Options.UseTextOptions = true;
      this.lblNewPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNewPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNewPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblNewPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblNewPassword.Location = new System.Drawing.Point(36, 98);
      this.lblNewPassword.Name = "lblNewPassword";
      this.lblNewPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblNewPassword.Size = new System.Drawing.Size(140, 26);
      this.lblNewPassword.TabIndex = 21;
      this.lblNewPassword.Text = "New password";
      this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnChangePasswordOK
      // 
      this.btnChangePasswordOK.Location = new System.Drawing.Point(182, 203);
      this.btnChangePasswordOK.Name = "btnChangePasswordOK";
      this.btnChangePasswordOK.Size = new System.Drawing.Size(98, 32);
      this.btnChangePasswordOK.TabIndex = 23;
      this.btnChangePasswordOK.Text = "&OK";
      this.btnChangePasswordOK.Click += new System.EventHandler(this.btnChangePasswordOK_Click);
      // 
      // btnChangePasswordCancel
      // 
      this.btnChangePasswordCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnChangePasswordCancel.Location = new System.Drawing.Point(300, 203);
      this.btnChangePasswordCancel.Name = "btnChangePasswordCancel";
      this.btnChangePasswordCancel.Size = new System.Drawing.Size(98, 32);
      this.btnChangePasswordCancel.TabIndex = 25;
      this.btnChangePasswordCancel.Text = "&Cancel";
      this.btnChangePasswordCancel.Click += new System.EventHandler(this.btnChangePasswordCancel_Click);
      // 
      // bsvtiAbout
      // 
      this.bsvtiAbout.Caption = "About";
      this.bsvtiAbout.ContentControl = this.backstageViewClientControl1;
      this.bsvtiAbout.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.UserPreferences;
      this.bsvtiAbout.Name = "bsvtiAbout";
      // 
      // bsvtiUserPref
      // 
      this.bsvtiUserPref.Caption = "User preferences";
      this.bsvtiUserPref.ContentControl = this.bsvccUserPref;
      this.bsvtiUserPref.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.UserPreferences;
      this.bsvtiUserPref.Name = "bsvtiUserPref";
      this.bsvtiUserPref.Selected = true;
      // 
      // bsvccLicensesData
      // 
      this.bsvccLicensesData.Caption = "Licenses";
      this.bsvccLicensesData.ContentControl = this.bsvccLicenses;
      this.bsvccLicensesData.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.licenses;
      this.bsvccLicensesData.Name = "bsvccLicensesData";
      // 
      // backstageViewItemSeparator2
      // 
      this.backstageViewItemSeparator2.Name = "backstageViewItemSeparator2";
      // 
      // bsvtiChangePassword
      // 
      this.bsvtiChangePassword.Caption = "Change password";
      this.bsvtiChangePassword.ContentControl = this.bsvccChangePassword;
      this.bsvtiChangePassword.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.Password;
      this.bsvtiChangePassword.Name = "bsvtiChangePassword";
      this.bsvtiChangePassword.ItemPressed += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.bsvtiChangePassword_ItemPressed);
      // 
      // bsvbiReLogin
      // 
      this.bsvbiReLogin.Caption = "Re-Login";
      this.bsvbiReLogin.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.Re_Login;
      this.bsvbiReLogin.Name = "bsvbiReLogin";
      // 
      // backstageViewItemSeparator1
      // 
      this.backstageViewItemSeparator1.Name = "backstageViewItemSeparator1";
      // 
      // bsvbiExit
      // 
      this.bsvbiExit.Caption = "Exit";
      this.bsvbiExit.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.Exit;
      this.bsvbiExit.Name = "bsvbiExit";
      this.bsvbiExit.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(this.bsvbiExit_ItemClick);
      // 
      // rgbiSkins
      // 
      this.rgbiSkins.Caption = "Skins";
      this.rgbiSkins.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.rgbiSkins.Id = 1;
      this.rgbiSkins.Name = "rgbiSkins";
      // 
      // bbiHelp
      // 
      this.bbiHelp.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bbiHelp.Id = 12;
      this.bbiHelp.ImageOptions.Image = global::QUAVORIX.Admin.Properties.Resources.Help;
      this.bbiHelp.ImageOptions.ImageIndex = 6;
      this.bbiHelp.Name = "bbiHelp";
      this.bbiHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lbiHelp_ItemClick);
      // 
      // ribbonStatusBar
      // 
      this.ribbonStatusBar.ItemLinks.Add(this.bsiVersion);
      this.ribbonStatusBar.ItemLinks.Add(this.bsiOperator);
      this.ribbonStatusBar.ItemLinks.Add(this.bsiLanguage);
      this.ribbonStatusBar.ItemLinks.Add(this.bsiLicenseStatus);
      this.ribbonStatusBar.ItemLinks.Add(this.bsiShop);
      this.ribbonStatusBar.ItemLinks.Add(this.bsiDbName);
      this.ribbonStatusBar.ItemLinks.Add(this.bsiQUAVORIX);
      this.ribbonStatusBar.Location = new System.Drawing.Point(0, 735);
      this.ribbonStatusBar.Name = "ribbonStatusBar";
      this.ribbonStatusBar.Ribbon = this.rcMain;
      this.ribbonStatusBar.Size = new System.Drawing.Size(990, 24);
      // 
      // bsiVersion
      // 
      this.bsiVersion.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.bsiVersion.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiVersion.Id = 8;
      this.bsiVersion.Name = "bsiVersion";
      // 
      // bsiOperator
      // 
      this.bsiOperator.Caption = "<No user>";
      this.bsiOperator.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiOperator.Id = 8;
      this.bsiOperator.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.bsiOperator.ItemAppearance.Normal.Options.UseFont = true;
      this.bsiOperator.Name = "bsiOperator";
      // 
      // bsiLanguage
      // 
      this.bsiLanguage.Id = 7;
      this.bsiLanguage.Name = "bsiLanguage";
      // 
      // bsiLicenseStatus
      // 
      this.bsiLicenseStatus.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiLicenseStatus.Id = 6;
      this.bsiLicenseStatus.ImageOptions.ImageIndex = 0;
      this.bsiLicenseStatus.Name = "bsiLicenseStatus";
      this.bsiLicenseStatus.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
      // 
      // bsiShop
      // 
      this.bsiShop.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.bsiShop.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiShop.Id = 1;
      this.bsiShop.Name = "bsiShop";
      // 
      // bsiDbName
      // 
      this.bsiDbName.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.bsiDbName.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiDbName.Id = 11;
      this.bsiDbName.Name = "bsiDbName";
      this.bsiDbName.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // bsiQUAVORIX
      // 
      this.bsiQUAVORIX.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.bsiQUAVORIX.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiQUAVORIX.Id = 10;
      this.bsiQUAVORIX.Name = "bsiQUAVORIX";
      // 
      // dmMain
      // 
      this.dmMain.MdiParent = this;
      this.dmMain.MenuManager = this.rcMain;
      this.dmMain.View = this.tabbedView;
      this.dmMain.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView});
      this.dmMain.DocumentActivate += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.dmMain_DocumentActivate);
      // 
      // tabbedView
      // 
      this.tabbedView.DocumentGroupProperties.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InActiveTabPageHeaderAndOnMouseHover;
      editorButtonImageOptions2.Image = global::QUAVORIX.Admin.Properties.Resources.Search;
      editorButtonImageOptions2.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      editorButtonImageOptions3.Image = global::QUAVORIX.Admin.Properties.Resources.Clear;
      editorButtonImageOptions3.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      editorButtonImageOptions4.Image = global::QUAVORIX.Admin.Properties.Resources.Undo;
      editorButtonImageOptions4.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      editorButtonImageOptions5.Image = global::QUAVORIX.Admin.Properties.Resources.Insert;
      editorButtonImageOptions5.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      editorButtonImageOptions6.Image = global::QUAVORIX.Admin.Properties.Resources.Update;
      editorButtonImageOptions6.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      editorButtonImageOptions7.Image = global::QUAVORIX.Admin.Properties.Resources.Delete;
      editorButtonImageOptions7.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
      this.tabbedView.DocumentGroupProperties.CustomHeaderButtons.AddRange(new DevExpress.XtraTab.Buttons.CustomHeaderButton[] {
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Search", -1, true, true, editorButtonImageOptions2, serializableAppearanceObject2, "Search", "search", null),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Clear", -1, true, true, editorButtonImageOptions3, serializableAppearanceObject3, "Clear", "clear", null),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Undo", -1, true, true, editorButtonImageOptions4, serializableAppearanceObject4, "Undo", "undo", null),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Insert", -1, true, true, editorButtonImageOptions5, serializableAppearanceObject5, "Insert", "insert", null),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Update", -1, true, true, editorButtonImageOptions6, serializableAppearanceObject6, "Update", "update", null),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Delete", -1, true, true, editorButtonImageOptions7, serializableAppearanceObject7, "Delete", "delete", null)});
      this.tabbedView.DocumentGroupProperties.HeaderButtonsShowMode = DevExpress.XtraTab.TabButtonShowMode.WhenNeeded;
      this.tabbedView.DocumentProperties.AllowDock = false;
      this.tabbedView.DocumentProperties.AllowFloat = false;
      this.tabbedView.EnableFreeLayoutMode = DevExpress.Utils.DefaultBoolean.False;
      this.tabbedView.CustomHeaderButtonClick += new DevExpress.XtraBars.Docking2010.Views.CustomHeaderButtonEventHandler(this.tabbedView_CustomHeaderButtonClick);
      // 
      // rpTools
      // 
      this.rpTools.Name = "rpTools";
      this.rpTools.Text = "Tools";
      // 
      // bsiServer
      // 
      this.bsiServer.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.bsiServer.Caption = "Server: {0}";
      this.bsiServer.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
      this.bsiServer.Id = 9;
      this.bsiServer.Name = "bsiServer";
      // 
      // backstageViewTabItem1
      // 
      this.backstageViewTabItem1.Caption = "User preferences";
      this.backstageViewTabItem1.ContentControl = this.bsvccUserPref;
      this.backstageViewTabItem1.ImageOptions.ItemNormal.Image = global::QUAVORIX.Admin.Properties.Resources.UserPreferences;
      this.backstageViewTabItem1.Name = "backstageViewTabItem1";
      // 
      // MainForm
      // 
      this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
      this.Appearance.Options.UseFont = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(990, 759);
      this.Controls.Add(this.ribbonStatusBar);
      this.Controls.Add(this.backstageViewControl);
      this.Controls.Add(this.rcMain);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("MainForm.IconOptions.Icon")));
      this.IsMdiContainer = true;
      this.MinimumSize = new System.Drawing.Size(900, 690);
      this.Name = "MainForm";
      this.Ribbon = this.rcMain;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.StatusBar = this.ribbonStatusBar;
      this.Closed += new System.EventHandler(this.MainForm_Closed);
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
      ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController.Controller)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tmrCloseSplash)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rcMain)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.backstageViewControl)).EndInit();
      this.backstageViewControl.ResumeLayout(false);
      this.backstageViewClientControl1.ResumeLayout(false);
      this.pnlEula.ResumeLayout(false);
      this.bsvccUserPref.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabUserPreferences)).EndInit();
      this.tabUserPreferences.ResumeLayout(false);
      this.tabPageMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.chkDisableActionbuttonCaption.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.peReportsLogo.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceDeletedColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceReadOnlyColor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.icbLanguage.Properties)).EndInit();
      this.tabPageSkins.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gCSkins)).EndInit();
      this.gCSkins.ResumeLayout(false);
      this.bsvccLicenses.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pnlLicensesMain)).EndInit();
      this.pnlLicensesMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pnlLicensesFormContainer)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlLicensesActioms)).EndInit();
      this.pnlLicensesActioms.ResumeLayout(false);
      this.bsvccChangePassword.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edOldPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNewPassword2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNewPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dmMain)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabbedView)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
