/*
 * Lets the user tick articles from the given groups and hands the IDs of the ticked ones to the
 * ArticlesSelected subscriber. The constructor that takes group codes builds the layout, replaces
 * the list box's query with one limited to those groups, and fills the list. Start report raises
 * the event with the checked IDs, then disposes the form.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using QUAVORIX.Admin.Components;
using DevExpress.Utils;

namespace Report.ArticleAnalysis
{
  public class ArticlesSelectionForm : GenericAdminForm
  {
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.GroupControl gbArticles;
    private DbCheckedListBox clbArticles;
    private QUAVORIXLabelControl lblArticleSelection;
    private DevExpress.XtraEditors.SimpleButton btnStartReport;
    private DevExpress.XtraEditors.SimpleButton btnClose;

    public event ArticlesSelectedEvent ArticlesSelected;
    public delegate void ArticlesSelectedEvent(StringCollection articleCodes);

    public ArticlesSelectionForm()
    {
    }

    public ArticlesSelectionForm(StringCollection groupCodes, string groupLetter)
    {
      // Must run first, because it creates clbArticles, which the lines below configure.
      this.InitializeComponent();
      // Only group codes that parse as long are kept, because they are concatenated straight into
      // the SQL.
      var groupArray=groupCodes.Cast<string>().Where(code => long.TryParse(code, out long id)).ToArray();
      // The letter becomes part of a column name, so only letters and digits are kept.
      var safeGroupLetter=new string((groupLetter ?? "").Where(char.IsLetterOrDigit).ToArray());
      // Each label uses the current-language description, then the main-language one, then the
      // article's own. For example, codes {"12","x","7"} with letter "B" join on a.group_B_id and
      // filter IN (12,7). With no valid codes the filter becomes IN (NULL), which matches no row,
      // so the list stays empty.
      clbArticles.ListFillSql = new string[] {
        "SELECT a.id,CAST(a.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, a.description) ",
        "FROM articles a ",
        "LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = a.id)" ,
        "LEFT JOIN groups g ON (g.id = a.group_"+safeGroupLetter+"_id)",
        "WHERE 1=1 " +
        "AND g.id IN ("+ string.Join(",", groupArray.DefaultIfEmpty("NULL")) + ")"
      };
      // Runs the query set just above, which replaces the one assigned in InitializeComponent.
      this.clbArticles.FillListBox();
    }

    private void btnClose_Click(object sender, EventArgs e) => this.Close();

    private void btnStartReport_Click(object sender, EventArgs e)
    {
       // The form is disposed after the event is raised, so the checked list box is read before
       // Dispose.
       if (this.ArticlesSelected != null)
       {
        // The IDs of the checked articles are handed to the subscriber. If nobody subscribed,
        // nothing happens.
        this.ArticlesSelected(this.clbArticles.GetSelectedItemsIDs());
       }
       this.Dispose();
    }

    /// <summary>
    /// Disposes the designer components only on an explicit dispose, then lets the base form clean
    /// up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ArticlesSelectionForm));
      this.gbArticles = new DevExpress.XtraEditors.GroupControl();
      this.clbArticles = new DbCheckedListBox();
      this.btnClose = new DevExpress.XtraEditors.SimpleButton();
      this.btnStartReport = new DevExpress.XtraEditors.SimpleButton();
      this.lblArticleSelection = new QUAVORIXLabelControl();
      ((System.ComponentModel.ISupportInitialize) this.gbArticles).BeginInit();
      this.gbArticles.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.clbArticles).BeginInit();
      this.SuspendLayout();
      this.gbArticles.Controls.Add((System.Windows.Forms.Control) this.clbArticles);
      this.gbArticles.Location = new System.Drawing.Point(12, 56);
      this.gbArticles.Name = "gbArticles";
      this.gbArticles.Size = new System.Drawing.Size(332, 262);
      this.gbArticles.TabIndex = 12;
      this.gbArticles.Text = "Articles";
      this.clbArticles.AlphanumericSort = true;
      this.clbArticles.CheckOnClick = true;
      this.clbArticles.Dock = System.Windows.Forms.DockStyle.Fill;
      this.clbArticles.ListFillSql = new string[3]
      {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM tablename",
        "ORDER BY code"
      };
      this.clbArticles.Location = new System.Drawing.Point(2, 20);
      this.clbArticles.Name = "clbArticles";
      this.clbArticles.NullDescription = (string) null;
      this.clbArticles.SearchMinNumChars = 0;
      this.clbArticles.SearchText = "";
      this.clbArticles.SelectedIndex = -1;
      this.clbArticles.ShowSearchEdit = true;
      this.clbArticles.Size = new System.Drawing.Size(328, 240);
      this.clbArticles.TabIndex = 110;
      this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnClose.Location = new System.Drawing.Point(197, 336);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(96, 38);
      this.btnClose.TabIndex = 13;
      this.btnClose.Text = "Close";
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      this.btnStartReport.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnStartReport.Location = new System.Drawing.Point(51, 336);
      this.btnStartReport.Name = "btnStartReport";
      this.btnStartReport.Size = new System.Drawing.Size(96, 38);
      this.btnStartReport.TabIndex = 14;
      this.btnStartReport.Text = "Start report";
      this.btnStartReport.Click += new System.EventHandler(this.btnStartReport_Click);
      this.lblArticleSelection.Appearance.Font = new System.Drawing.Font("Tahoma", 18f);
      this.lblArticleSelection.Appearance.ForeColor = System.Drawing.Color.Firebrick;
      this.lblArticleSelection.Appearance.Options.UseFont = true;
      this.lblArticleSelection.Appearance.Options.UseForeColor = true;
      this.lblArticleSelection.Appearance.Options.UseTextOptions = true;
      this.lblArticleSelection.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
      this.lblArticleSelection.Appearance.TextOptions.VAlignment = VertAlignment.Center;
      this.lblArticleSelection.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
      this.lblArticleSelection.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblArticleSelection.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblArticleSelection.Location = new System.Drawing.Point(0, 0);
      this.lblArticleSelection.Name = "lblArticleSelection";
      this.lblArticleSelection.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblArticleSelection.Size = new System.Drawing.Size(354, 50);
      this.lblArticleSelection.TabIndex = 0;
      this.lblArticleSelection.Text = "Article selection";
      this.lblArticleSelection.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(354, 386);
      this.Controls.Add((System.Windows.Forms.Control) this.btnStartReport);
      this.Controls.Add((System.Windows.Forms.Control) this.btnClose);
      this.Controls.Add((System.Windows.Forms.Control) this.gbArticles);
      this.Controls.Add((System.Windows.Forms.Control) this.lblArticleSelection);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
      this.MaximizeBox = false;
      this.MenuText = "Report Article Analysis";
      this.Name = nameof (ArticlesSelectionForm);
      this.Text = "Report Article Analysis";
      ((System.ComponentModel.ISupportInitialize) this.gbArticles).EndInit();
      this.gbArticles.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize) this.clbArticles).EndInit();
      this.ResumeLayout(false);
    }
  }
}
