/*
 * Shows a modal dialog for changing an article's features, with removable features on the left
 * that are ticked or unticked, available features in the middle, and extras on the right that are
 * built by clicking the middle list. The static Show fills the lists from the feature sets passed
 * in and stores each listed feature in the static FeaturesDictionary by Id. When OK is pressed,
 * Show reads the features back from that dictionary. Each click handler changes its list and then
 * recomputes the matching price total from the dictionary. On OK a new ArticleFeatures is built
 * from the ticked removable rows and every extra row, and then its amount is recalculated.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using static Plugin.BrareVik.Frontend.RestaurationPlugin;
using Plugin.ArticleCounter.FrontEnd;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    public class ArticleFeaturesForm : Form
    {
        #region Fields (12) 

        /// <summary>
        /// Keyed by feature Id and shared by every instance for as long as the process runs. No
        /// code in this class removes entries, so it keeps features from earlier dialogs. List rows
        /// keep only the Id, so every price and feature object is fetched from here.
        /// </summary>
        public static Dictionary<int, DbFeature> FeaturesDictionary = new Dictionary<int, DbFeature>();

        private PosListBox lbAvailableFeatures;
        private PosListBox lbExtraFeatures;
        private Label lblOptionalFeatures;
        private Label lblAvailableFeatures;
        private Label lblExtraFeatures;
        private TextBox tbRemovedTotal;
        private TextBox tbExtraTotal;
        private TextBox tbArticleDescription;
        private PosButton2 btnCancel;
        private PosButton2 btnOk;
        private PosListBox lbRemovableFeature;

        #endregion Fields 

        #region Constructors (1) 

        public ArticleFeaturesForm()
        {
            this.InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (11) 

        // Public Methods (1) 

        public static DialogResult Show(ArticleFeatures inParameters, ArticleFeatures selectedArticleFeatures, out ArticleFeatures articleFeatures)
        {
            // Skin, translation and centering are applied before the lists are filled. The Bounds
            // assignment afterwards sets both the size and the position to the application area.
            ArticleFeaturesForm form = new ArticleFeaturesForm();
            SkinHelper.ApplySkinToForm(form);
            UserInterfaceHelper.TranslateForm(form);
            UserInterfaceHelper.CenterWindow(form);

            form.Bounds = UserInterfaceHelper.ApplicationArea;
            // set removable (free features) 
            form.tbArticleDescription.Text = inParameters.ArticleDescription;
            // inParameters supplies what can be offered, while selectedArticleFeatures only
            // decides which removable rows start ticked.
            AddFeatures(inParameters.RemoveFeatures, form.lbRemovableFeature, selectedArticleFeatures.RemoveFeatures);
            AddFeatures(inParameters.AddFeatures, form.lbAvailableFeatures);

            // cleare and add extra merkmale 
            form.lbExtraFeatures.Clear();
            foreach (DbFeature feature in selectedArticleFeatures.AddFeatures)
            {
                // Earlier extras are reloaded as selected rows so RefreshTotal counts them. Their
                // Ids must already be in FeaturesDictionary, which holds only what AddFeatures
                // stored, or the total and OK lookups throw KeyNotFoundException.
                form.lbExtraFeatures.AddItem(CreateFeaturePLBI(feature, true));
            }
            form.lbExtraFeatures.ShowLastItem();
            // Totals are filled after both lists are loaded, since they read prices from
            // FeaturesDictionary.
            form.RefreshTotal(form.lbExtraFeatures, form.tbExtraTotal);
            form.RefreshTotal(form.lbRemovableFeature, form.tbRemovedTotal);
            

            // The out value stays null unless the dialog returns OK.
            articleFeatures = null;
            // ShowDialog blocks until OK or Cancel closes the form, because those buttons have
            // their DialogResult set in InitializeComponent. ControlBox is off, so the title bar
            // offers no close button.
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                articleFeatures = new ArticleFeatures();
                for (int i = 0; i < form.lbRemovableFeature.Count; i++)
                {
                    // Only ticked removable rows are copied. Each one is looked up by ItemID, so
                    // the object added is the dictionary entry, not necessarily the instance that
                    // was passed in.
                    if (form.lbRemovableFeature[i].Selected)
                        articleFeatures.RemoveFeatures.Add(FeaturesDictionary[form.lbRemovableFeature[i].ItemID]);
                }
                for (int i = 0; i < form.lbExtraFeatures.Count; i++)
                {
                    // Every row in the extras list is taken regardless of Selected, because rows
                    // are only ever added as selected and a click deletes the row instead of
                    // unticking it.
                    articleFeatures.AddFeatures.Add(FeaturesDictionary[form.lbExtraFeatures[i].ItemID]);
                }
                // The accounting mode is copied before recalculateFeatureAmount, in case the
                // recalculation reads it.
                articleFeatures.AccountingMode = inParameters.AccountingMode;
                articleFeatures.recalculateFeatureAmount();
            }
            // The lists are read before the form is disposed. On Cancel the caller gets Cancel and
            // a null out value.
            form.Dispose();
            return result;
        }

        // Private Methods (10) 

        private static void AddFeatures(List<DbFeature> featuresList, PosListBox featuresListbox)
        {
            // No feature counts as preselected for the available list.
            AddFeatures(featuresList, featuresListbox, new List<DbFeature>());
        }

        /// <summary>
        /// Scans the whole list even after a match. For selected Ids {3, 7} and a feature with Id
        /// 7, it returns true.
        /// </summary>
        private static bool featureInSelectedFeatures(DbFeature feature, List<DbFeature> selectedFeatures)
        {
            bool contains = false;
            // Returns true if any Id matches; an empty list gives false.
            foreach (DbFeature selFeature in selectedFeatures)
            {
                if (selFeature.Id == feature.Id)
                    contains = true;
            }
            return contains;
        }

        /// <summary>
        /// Adds one row per feature in list order and stores each Id in FeaturesDictionary as it
        /// goes. A null featuresList throws at the foreach.
        /// </summary>
        private static void AddFeatures(List<DbFeature> featuresList, PosListBox featuresListbox, List<DbFeature> selectedFeatures)
        {
            foreach (DbFeature feature in featuresList)
            {
                // A removable row starts ticked when a feature with the same Id is in the earlier
                // selection; matching is by Id, not by reference.
                featuresListbox.AddItem(CreateFeaturePLBI(feature, featureInSelectedFeatures(feature, selectedFeatures)));
                if (!FeaturesDictionary.ContainsKey(feature.Id))
                    FeaturesDictionary.Add(feature.Id, feature);
                // The dictionary is static and outlives the form, so an entry made by an earlier
                // dialog is kept, but its price is overwritten with the latest one passed in.
                FeaturesDictionary[feature.Id].Price = feature.Price;
            }
            featuresListbox.ShowLastItem();
        }

        private static PosListBoxItem CreateFeaturePLBI(DbFeature feature)
        {
            return CreateFeaturePLBI(feature, false);
        }

        /// <summary>
        /// Builds a row that shows the feature description in a 14-point bold font. The handlers
        /// and RefreshTotal use the row's ItemID as a FeaturesDictionary key, so the row has to
        /// carry the feature Id.
        /// </summary>
        private static PosListBoxItem CreateFeaturePLBI(DbFeature feature, bool sel)
        {
            return new PosListBoxItem(0, feature.Id, 0, false)
            {
                Description = feature.Description,
                Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold),
                Selected = sel
            };
        }

        /// <summary>
        /// Wired to lbRemovableFeature.ListClick. Invalidating redraws the changed tick, then the
        /// total is recomputed. For example, ticking features priced 0.50 and 1.20 shows Total:
        /// 1.70.
        /// </summary>
        private void lbRemovableFeature_ListClick(PosListBoxItem item)
        {
            // Toggling the tick is the only way a removable ingredient is chosen or unchosen.
            item.Selected = !item.Selected;
            lbRemovableFeature.Invalidate();
            RefreshTotal(lbRemovableFeature, tbRemovedTotal);
        }

        /// <summary>
        /// Used by both outer lists. It recomputes the total from every row on each call rather
        /// than adjusting it by the clicked price, so the shown total always matches the rows.
        /// </summary>
        private void RefreshTotal(PosListBox plbFeatures, TextBox tbTotal)
        {
            decimal total = 0;
            for (int i = 0; i < plbFeatures.Count; i++)
            {
                // Every row in the extras list is selected, so for that list this adds up all
                // rows.
                if (plbFeatures[i].Selected)
                    total += FeaturesDictionary[plbFeatures[i].ItemID].Price;
            }
            // Formats the sum of prices of selected rows to two decimals, e.g. extras of 1.50 and
            // 2.25 show "Total: 3.75"; with no selection it shows 0.00.
            tbTotal.Text = Trl.T("Total: {0:f2}", total);
            tbTotal.Invalidate();
        }

        /// <summary>
        /// Each click deletes only the clicked row. If the same feature was added twice, one copy
        /// stays and its price stays in the total.
        /// </summary>
        private void lbExtraFeatures_ListClick(PosListBoxItem item)
        {
            // hier wird der extra Merkmal aus die Liste der Extras entfernt
            lbExtraFeatures.RemoveItem(item);
            lbExtraFeatures.Refresh();
            RefreshTotal(lbExtraFeatures, tbExtraTotal);
        }

        /// <summary>
        /// Each click adds a new selected row even when the feature is already among the extras.
        /// Clicking a 1.00 extra twice gives two rows and a total of 2.00, and on OK that feature
        /// goes into AddFeatures twice.
        /// </summary>
        private void lbAvailableFeatures_ListClick(PosListBoxItem item)
        {
            // hier wird der extra Merkmal in die liste der Extras hinzugefügt   
            PosListBoxItem newFeature = CreateFeaturePLBI(FeaturesDictionary[item.ItemID]);
            newFeature.Selected = true;
            lbExtraFeatures.AddItem(newFeature);
            lbExtraFeatures.ShowLastItem();
            RefreshTotal(lbExtraFeatures, tbExtraTotal);
        }

        /// <summary>
        /// Lays out the removable, available and extra lists from left to right, with a total under
        /// each outer list and Cancel and OK between them. It hooks each list's ListClick to its
        /// handler. The text boxes are disabled and only display values, and their "Total: 0" text
        /// is replaced by RefreshTotal in Show.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbRemovableFeature = new PosListBox();
            this.lbAvailableFeatures = new PosListBox();
            this.lbExtraFeatures = new PosListBox();
            this.lblOptionalFeatures = new Label();
            this.lblAvailableFeatures = new Label();
            this.lblExtraFeatures = new Label();
            this.tbRemovedTotal = new TextBox();
            this.tbExtraTotal = new TextBox();
            this.tbArticleDescription = new TextBox();
            this.btnCancel = new PosButton2();
            this.btnOk = new PosButton2();
            this.SuspendLayout();
            // 
            // lbRemovableFeature
            // 
            this.lbRemovableFeature.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbRemovableFeature.AutomaticScrollHandling = true;
            this.lbRemovableFeature.BackColor = SystemColors.Window;
            this.lbRemovableFeature.ButtonsColor = SystemColors.Control;
            this.lbRemovableFeature.ButtonsOnLeft = false;
            this.lbRemovableFeature.DefaultListAlternateBackColor = Color.Transparent;
            this.lbRemovableFeature.DefaultListBackColor = Color.White;
            this.lbRemovableFeature.DisableAlternateColors = false;
            this.lbRemovableFeature.DisplaySkinCheckbox = false;
            this.lbRemovableFeature.DrawInvalid = false;
            this.lbRemovableFeature.Header = null;
            this.lbRemovableFeature.ItemHeightPercent = 130F;
            this.lbRemovableFeature.Location = new Point(12, 74);
            this.lbRemovableFeature.MinimumSize = new Size(50, 40);
            this.lbRemovableFeature.MultiSelect = false;
            this.lbRemovableFeature.Name = "lbRemovableFeature";
            this.lbRemovableFeature.ScrollButtonsPercentWidth = 13;
            this.lbRemovableFeature.ShowCloseButton = false;
            this.lbRemovableFeature.ShowLoadingIcon = false;
            this.lbRemovableFeature.ShowOfflineIcon = false;
            this.lbRemovableFeature.ShowPrintButton = false;
            this.lbRemovableFeature.ShowSelectAllButton = false;
            this.lbRemovableFeature.ShowStatusPanel = false;
            this.lbRemovableFeature.ShowTrainingBackground = false;
            this.lbRemovableFeature.Size = new Size(241, 424);
            this.lbRemovableFeature.TabIndex = 0;
            this.lbRemovableFeature.ListClick += new ClickEvent(this.lbRemovableFeature_ListClick);
            // 
            // lbAvailableFeatures
            // 
            this.lbAvailableFeatures.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.lbAvailableFeatures.AutomaticScrollHandling = true;
            this.lbAvailableFeatures.BackColor = SystemColors.Window;
            this.lbAvailableFeatures.ButtonsColor = SystemColors.Control;
            this.lbAvailableFeatures.ButtonsOnLeft = false;
            this.lbAvailableFeatures.DefaultListAlternateBackColor = Color.Transparent;
            this.lbAvailableFeatures.DefaultListBackColor = Color.White;
            this.lbAvailableFeatures.DisableAlternateColors = false;
            this.lbAvailableFeatures.DisplaySkinCheckbox = false;
            this.lbAvailableFeatures.DrawInvalid = false;
            this.lbAvailableFeatures.Header = null;
            this.lbAvailableFeatures.ItemHeightPercent = 130F;
            this.lbAvailableFeatures.Location = new Point(278, 74);
            this.lbAvailableFeatures.MinimumSize = new Size(50, 40);
            this.lbAvailableFeatures.MultiSelect = false;
            this.lbAvailableFeatures.Name = "lbAvailableFeatures";
            this.lbAvailableFeatures.ScrollButtonsPercentWidth = 13;
            this.lbAvailableFeatures.ShowCloseButton = false;
            this.lbAvailableFeatures.ShowLoadingIcon = false;
            this.lbAvailableFeatures.ShowOfflineIcon = false;
            this.lbAvailableFeatures.ShowPrintButton = false;
            this.lbAvailableFeatures.ShowSelectAllButton = false;
            this.lbAvailableFeatures.ShowStatusPanel = false;
            this.lbAvailableFeatures.ShowTrainingBackground = false;
            this.lbAvailableFeatures.Size = new Size(241, 424);
            this.lbAvailableFeatures.TabIndex = 0;
            this.lbAvailableFeatures.ListClick += new ClickEvent(this.lbAvailableFeatures_ListClick);
            // 
            // lbExtraFeatures
            // 
            this.lbExtraFeatures.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.lbExtraFeatures.AutomaticScrollHandling = true;
            this.lbExtraFeatures.BackColor = SystemColors.Window;
            this.lbExtraFeatures.ButtonsColor = SystemColors.Control;
            this.lbExtraFeatures.ButtonsOnLeft = false;
            this.lbExtraFeatures.DefaultListAlternateBackColor = Color.Transparent;
            this.lbExtraFeatures.DefaultListBackColor = Color.White;
            this.lbExtraFeatures.DisableAlternateColors = false;
            this.lbExtraFeatures.DisplaySkinCheckbox = false;
            this.lbExtraFeatures.DrawInvalid = false;
            this.lbExtraFeatures.Header = null;
            this.lbExtraFeatures.ItemHeightPercent = 130F;
            this.lbExtraFeatures.Location = new Point(544, 74);
            this.lbExtraFeatures.MinimumSize = new Size(50, 40);
            this.lbExtraFeatures.MultiSelect = false;
            this.lbExtraFeatures.Name = "lbExtraFeatures";
            this.lbExtraFeatures.ScrollButtonsPercentWidth = 13;
            this.lbExtraFeatures.ShowCloseButton = false;
            this.lbExtraFeatures.ShowLoadingIcon = false;
            this.lbExtraFeatures.ShowOfflineIcon = false;
            this.lbExtraFeatures.ShowPrintButton = false;
            this.lbExtraFeatures.ShowSelectAllButton = false;
            this.lbExtraFeatures.ShowStatusPanel = false;
            this.lbExtraFeatures.ShowTrainingBackground = false;
            this.lbExtraFeatures.Size = new Size(241, 424);
            this.lbExtraFeatures.TabIndex = 0;
            this.lbExtraFeatures.ListClick += new ClickEvent(this.lbExtraFeatures_ListClick);
            // 
            // lblOptionalFeatures
            // 
            this.lblOptionalFeatures.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.lblOptionalFeatures.Location = new Point(8, 47);
            this.lblOptionalFeatures.Name = "lblOptionalFeatures";
            this.lblOptionalFeatures.Size = new Size(63, 24);
            this.lblOptionalFeatures.TabIndex = 1;
            this.lblOptionalFeatures.Text = "Avoid";
            // 
            // lblAvailableFeatures
            // 
            this.lblAvailableFeatures.Anchor = AnchorStyles.Top;
            this.lblAvailableFeatures.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.lblAvailableFeatures.Location = new Point(274, 47);
            this.lblAvailableFeatures.Name = "lblAvailableFeatures";
            this.lblAvailableFeatures.Size = new Size(95, 24);
            this.lblAvailableFeatures.TabIndex = 1;
            this.lblAvailableFeatures.Text = "Available";
            // 
            // lblExtraFeatures
            // 
            this.lblExtraFeatures.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblExtraFeatures.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.lblExtraFeatures.Location = new Point(540, 47);
            this.lblExtraFeatures.Name = "lblExtraFeatures";
            this.lblExtraFeatures.Size = new Size(58, 24);
            this.lblExtraFeatures.TabIndex = 1;
            this.lblExtraFeatures.Text = "Extra";
            // 
            // tbRemovedTotal
            // 
            this.tbRemovedTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.tbRemovedTotal.Enabled = false;
            this.tbRemovedTotal.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.tbRemovedTotal.Location = new Point(12, 505);
            this.tbRemovedTotal.Name = "tbRemovedTotal";
            this.tbRemovedTotal.Size = new Size(241, 29);
            this.tbRemovedTotal.TabIndex = 2;
            this.tbRemovedTotal.Text = "Total: 0";
            // 
            // tbExtraTotal
            // 
            this.tbExtraTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.tbExtraTotal.Enabled = false;
            this.tbExtraTotal.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.tbExtraTotal.Location = new Point(544, 505);
            this.tbExtraTotal.Name = "tbExtraTotal";
            this.tbExtraTotal.Size = new Size(241, 29);
            this.tbExtraTotal.TabIndex = 2;
            this.tbExtraTotal.Text = "Total: 0";
            // 
            // tbArticleDescription
            // 
            this.tbArticleDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbArticleDescription.Enabled = false;
            this.tbArticleDescription.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.tbArticleDescription.Location = new Point(12, 12);
            this.tbArticleDescription.Name = "tbArticleDescription";
            this.tbArticleDescription.Size = new Size(773, 29);
            this.tbArticleDescription.TabIndex = 2;
            this.tbArticleDescription.Text = "Article description";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.BackColor = Color.Red;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.DisplaySkinCheckbox = false;
            this.btnCancel.DoubleClickToClick = true;
            this.btnCancel.DrawFocusRectangle = false;
            this.btnCancel.DrawInvalid = false;
            this.btnCancel.DrawPushed = false;
            this.btnCancel.DrawShadow = false;
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.btnCancel.ForcedParent = null;
            this.btnCancel.Image = null;
            this.btnCancel.InvertedColors = false;
            this.btnCancel.Location = new Point(278, 505);
            this.btnCancel.MinimumSize = new Size(30, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(116, 39);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom;
            this.btnOk.BackColor = Color.Green;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.DisplaySkinCheckbox = false;
            this.btnOk.DoubleClickToClick = true;
            this.btnOk.DrawFocusRectangle = false;
            this.btnOk.DrawInvalid = false;
            this.btnOk.DrawPushed = false;
            this.btnOk.DrawShadow = false;
            this.btnOk.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.btnOk.ForcedParent = null;
            this.btnOk.Image = null;
            this.btnOk.InvertedColors = false;
            this.btnOk.Location = new Point(403, 505);
            this.btnOk.MinimumSize = new Size(30, 20);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(116, 39);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // ArticleFeaturesForm
            // 
            this.ClientSize = new Size(798, 549);
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbExtraTotal);
            this.Controls.Add(this.tbArticleDescription);
            this.Controls.Add(this.tbRemovedTotal);
            this.Controls.Add(this.lblExtraFeatures);
            this.Controls.Add(this.lblAvailableFeatures);
            this.Controls.Add(this.lblOptionalFeatures);
            this.Controls.Add(this.lbExtraFeatures);
            this.Controls.Add(this.lbAvailableFeatures);
            this.Controls.Add(this.lbRemovableFeature);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ArticleFeaturesForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Methods 
    }
}
