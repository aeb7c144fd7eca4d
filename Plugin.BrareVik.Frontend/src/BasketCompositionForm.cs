/*
 * A modal Windows Forms dialog lets the user build a basket inside a transaction menu: one
 * container article plus a limited number of content articles. The constructor loads the allowed
 * container and content article IDs from the database and takes the menu's first two menu items as
 * the container slot and the contents slot. It then fills the list from articles already in the
 * menu and adds the first allowed container if the first slot is empty. Each lookup button
 * resolves a code, builds a one-unit TransArticle and passes it to AddArticle, which routes it by
 * ID into the right slot. After every add or remove, the list, the total and the enabled buttons
 * are refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Globalization;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using Translation = QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
  internal class BasketCompositionForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// These values are matched against menu item order numbers in InitializeAllowedItems and
    /// stored as a custom field on each added article: 1 marks the container, 2 marks a content
    /// article.
    /// </summary>
    public enum BasketItemType
    {
      Basket = 1,
      Article = 2
    }
    #region Fields and Properties

    /// <summary>
    /// False when InitializeAllowedItems failed; the constructor then returns early, leaving both
    /// slot fields null, and the other methods dereference them.
    /// </summary>
    public bool Initialized { get; set; }

    private readonly TransMenu currentMenu;

    /// <summary>
    /// The first TransMenuItem of the menu; AddArticle allows at most one article in it.
    /// </summary>
    private readonly TransMenuItem currentItemMenu;

    /// <summary>
    /// The second TransMenuItem of the menu; its PopupMaxQuantity caps how many content articles it
    /// can hold.
    /// </summary>
    private readonly TransMenuItem currentItemArticles;

    private readonly BLogic BL;

    /// <summary>
    /// Article IDs allowed as basket contents, compared with TransArticle.Data.ID in AddArticle.
    /// </summary>
    private List<int> allowedArticles;

    /// <summary>
    /// Container article IDs; AddContainer uses only the first entry.
    /// </summary>
    private List<int> allowedBaskets;

    /// <summary>
    /// Chooses whether the first list column shows a barcode or the article code.
    /// </summary>
    private readonly bool showBarcodeInList;

    private readonly Font listItemFont = new Font("Arial", 13, FontStyle.Bold);

    #endregion

    #region UI

    private PosButton2 btnManualBarcode;
    private PosButton2 btnPlu;
    public PosListBox lbxArticles;
    private PosButton2 btRemoveArticle;
    private PosButton2 btAccept;
    private PosButton2 btCancel;
    private System.Windows.Forms.Label lbTotal;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lbTitle;
    private PosButton2 btnArtByDescription;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;

    public PosLabel tbArticlesTotal;

    /// <summary>
    /// Lays out the list on the left and the action buttons stacked on the right, and wires every
    /// click handler; the remove button starts disabled until UpdateButtonState runs.
    /// </summary>
    private void InitializeComponent()
    {
      tbArticlesTotal = new PosLabel();
      btnManualBarcode = new PosButton2();
      btnPlu = new PosButton2();
      lbxArticles = new PosListBox();
      btRemoveArticle = new PosButton2();
      btAccept = new PosButton2();
      btCancel = new PosButton2();
      lbTotal = new System.Windows.Forms.Label();
      panel1 = new Panel();
      lbTitle = new System.Windows.Forms.Label();
      btnArtByDescription = new PosButton2();
      panel2 = new Panel();
      panel3 = new Panel();
      panel1.SuspendLayout();
      SuspendLayout();
      // 
      // tbArticlesTotal
      // 
      tbArticlesTotal.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      tbArticlesTotal.BackColor = System.Drawing.Color.White;
      tbArticlesTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      tbArticlesTotal.Font = new System.Drawing.Font("Arial Black", 18F);
      tbArticlesTotal.ForeColor = System.Drawing.Color.Black;
      tbArticlesTotal.Location = new System.Drawing.Point(12, 85);
      tbArticlesTotal.Name = "tbArticlesTotal";
      tbArticlesTotal.Size = new System.Drawing.Size(300, 32);
      tbArticlesTotal.TabIndex = 10;
      tbArticlesTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // btnManualBarcode
      // 
      btnManualBarcode.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btnManualBarcode.Clickable = true;
      btnManualBarcode.DialogResult = System.Windows.Forms.DialogResult.None;
      btnManualBarcode.DisplaySkinCheckbox = false;
      btnManualBarcode.DoubleClickToClick = true;
      btnManualBarcode.DrawFocusRectangle = false;
      btnManualBarcode.DrawInvalid = false;
      btnManualBarcode.DrawPushed = false;
      btnManualBarcode.DrawShadow = false;
      btnManualBarcode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      btnManualBarcode.ForcedParent = null;
      btnManualBarcode.Image = null;
      btnManualBarcode.ImagePosition = ImgPosition.Center;
      btnManualBarcode.InvertedColors = false;
      btnManualBarcode.Location = new System.Drawing.Point(550, 250);
      btnManualBarcode.MinimumSize = new System.Drawing.Size(30, 20);
      btnManualBarcode.Name = "btnManualBarcode";
      btnManualBarcode.Size = new System.Drawing.Size(209, 48);
      btnManualBarcode.TabIndex = 11;
      btnManualBarcode.TabStop = false;
      btnManualBarcode.Text = "Article by manual barcode";
      btnManualBarcode.UseVisualStyleBackColor = true;
      btnManualBarcode.Click += new EventHandler(btnManualBarcode_Click);
      // 
      // btnPlu
      // 
      btnPlu.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btnPlu.Clickable = true;
      btnPlu.DialogResult = System.Windows.Forms.DialogResult.None;
      btnPlu.DisplaySkinCheckbox = false;
      btnPlu.DoubleClickToClick = true;
      btnPlu.DrawFocusRectangle = false;
      btnPlu.DrawInvalid = false;
      btnPlu.DrawPushed = false;
      btnPlu.DrawShadow = false;
      btnPlu.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      btnPlu.ForcedParent = null;
      btnPlu.Image = null;
      btnPlu.ImagePosition = ImgPosition.Center;
      btnPlu.InvertedColors = false;
      btnPlu.Location = new System.Drawing.Point(550, 142);
      btnPlu.MinimumSize = new System.Drawing.Size(30, 20);
      btnPlu.Name = "btnPlu";
      btnPlu.Size = new System.Drawing.Size(209, 48);
      btnPlu.TabIndex = 11;
      btnPlu.TabStop = false;
      btnPlu.Text = "Article by PLU";
      btnPlu.UseVisualStyleBackColor = true;
      btnPlu.Click += new EventHandler(btnPlu_Click);
      // 
      // lbxArticles
      // 
      lbxArticles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      lbxArticles.AutomaticScrollHandling = true;
      lbxArticles.BackColor = System.Drawing.SystemColors.Window;
      lbxArticles.ButtonsColor = System.Drawing.SystemColors.Control;
      lbxArticles.ButtonsOnLeft = false;
      lbxArticles.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
      lbxArticles.DefaultListBackColor = System.Drawing.Color.White;
      lbxArticles.DisableAlternateColors = false;
      lbxArticles.DisplaySkinCheckbox = false;
      lbxArticles.DrawInvalid = false;
      lbxArticles.Header = null;
      lbxArticles.ItemHeightPercent = 130F;
      lbxArticles.Location = new System.Drawing.Point(12, 142);
      lbxArticles.MinimumSize = new System.Drawing.Size(55, 45);
      lbxArticles.MultiSelect = false;
      lbxArticles.Name = "lbxArticles";
      lbxArticles.ScrollButtonsPercentWidth = 13;
      lbxArticles.ShowCloseButton = false;
      lbxArticles.ShowLoadingIcon = false;
      lbxArticles.ShowOfflineIcon = false;
      lbxArticles.ShowPrintButton = false;
      lbxArticles.ShowSelectAllButton = false;
      lbxArticles.ShowStatusPanel = false;
      lbxArticles.ShowTrainingBackground = false;
      lbxArticles.Size = new System.Drawing.Size(518, 435);
      lbxArticles.SkipItemColumns = true;
      lbxArticles.TabIndex = 12;
      // 
      // btRemoveArticle
      // 
      btRemoveArticle.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btRemoveArticle.Clickable = true;
      btRemoveArticle.DialogResult = System.Windows.Forms.DialogResult.None;
      btRemoveArticle.DisplaySkinCheckbox = false;
      btRemoveArticle.DoubleClickToClick = true;
      btRemoveArticle.DrawFocusRectangle = false;
      btRemoveArticle.DrawInvalid = false;
      btRemoveArticle.DrawPushed = false;
      btRemoveArticle.DrawShadow = false;
      btRemoveArticle.Enabled = false;
      btRemoveArticle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      btRemoveArticle.ForcedParent = null;
      btRemoveArticle.Image = null;
      btRemoveArticle.ImagePosition = ImgPosition.Center;
      btRemoveArticle.InvertedColors = false;
      btRemoveArticle.Location = new System.Drawing.Point(550, 361);
      btRemoveArticle.MinimumSize = new System.Drawing.Size(30, 20);
      btRemoveArticle.Name = "btRemoveArticle";
      btRemoveArticle.Size = new System.Drawing.Size(209, 48);
      btRemoveArticle.TabIndex = 11;
      btRemoveArticle.TabStop = false;
      btRemoveArticle.Text = "Remove selected article";
      btRemoveArticle.UseVisualStyleBackColor = true;
      btRemoveArticle.Click += new EventHandler(btnRemoveArticle_Click);
      // 
      // btAccept
      // 
      btAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btAccept.BackColor = System.Drawing.Color.Lime;
      btAccept.Clickable = true;
      btAccept.DialogResult = System.Windows.Forms.DialogResult.None;
      btAccept.DisplaySkinCheckbox = false;
      btAccept.DoubleClickToClick = true;
      btAccept.DrawFocusRectangle = false;
      btAccept.DrawInvalid = false;
      btAccept.DrawPushed = false;
      btAccept.DrawShadow = false;
      btAccept.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      btAccept.ForcedParent = null;
      btAccept.Image = null;
      btAccept.ImagePosition = ImgPosition.Center;
      btAccept.InvertedColors = false;
      btAccept.Location = new System.Drawing.Point(550, 529);
      btAccept.MinimumSize = new System.Drawing.Size(30, 20);
      btAccept.Name = "btAccept";
      btAccept.Size = new System.Drawing.Size(209, 48);
      btAccept.TabIndex = 11;
      btAccept.TabStop = false;
      btAccept.Text = "Confirm Basket";
      btAccept.UseVisualStyleBackColor = false;
      btAccept.Click += new EventHandler(btAcceptBasket_Click);
      // 
      // btCancel
      // 
      btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btCancel.BackColor = System.Drawing.Color.Red;
      btCancel.Clickable = true;
      btCancel.DialogResult = System.Windows.Forms.DialogResult.None;
      btCancel.DisplaySkinCheckbox = false;
      btCancel.DoubleClickToClick = true;
      btCancel.DrawFocusRectangle = false;
      btCancel.DrawInvalid = false;
      btCancel.DrawPushed = false;
      btCancel.DrawShadow = false;
      btCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      btCancel.ForcedParent = null;
      btCancel.Image = null;
      btCancel.ImagePosition = ImgPosition.Center;
      btCancel.InvertedColors = false;
      btCancel.Location = new System.Drawing.Point(550, 475);
      btCancel.MinimumSize = new System.Drawing.Size(30, 20);
      btCancel.Name = "btCancel";
      btCancel.Size = new System.Drawing.Size(209, 48);
      btCancel.TabIndex = 11;
      btCancel.TabStop = false;
      btCancel.Text = "Cancel";
      btCancel.UseVisualStyleBackColor = false;
      btCancel.Click += new EventHandler(btCancelBasket_Click);
      // 
      // lbTotal
      // 
      lbTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
      lbTotal.Location = new System.Drawing.Point(318, 85);
      lbTotal.Name = "lbTotal";
      lbTotal.Size = new System.Drawing.Size(441, 32);
      lbTotal.TabIndex = 13;
      lbTotal.Text = "Basket Total";
      lbTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panel1
      // 
      panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
      panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      panel1.Controls.Add(lbTitle);
      panel1.Location = new System.Drawing.Point(12, 14);
      panel1.Name = "panel1";
      panel1.Size = new System.Drawing.Size(747, 59);
      panel1.TabIndex = 14;
      // 
      // lbTitle
      // 
      lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
      lbTitle.Location = new System.Drawing.Point(19, 6);
      lbTitle.Name = "lbTitle";
      lbTitle.Size = new System.Drawing.Size(704, 45);
      lbTitle.TabIndex = 15;
      lbTitle.Text = "Basket Composition";
      lbTitle.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // btnArtByDescription
      // 
      btnArtByDescription.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btnArtByDescription.Clickable = true;
      btnArtByDescription.DialogResult = System.Windows.Forms.DialogResult.None;
      btnArtByDescription.DisplaySkinCheckbox = false;
      btnArtByDescription.DoubleClickToClick = true;
      btnArtByDescription.DrawFocusRectangle = false;
      btnArtByDescription.DrawInvalid = false;
      btnArtByDescription.DrawPushed = false;
      btnArtByDescription.DrawShadow = false;
      btnArtByDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      btnArtByDescription.ForcedParent = null;
      btnArtByDescription.Image = null;
      btnArtByDescription.ImagePosition = ImgPosition.Center;
      btnArtByDescription.InvertedColors = false;
      btnArtByDescription.Location = new System.Drawing.Point(550, 196);
      btnArtByDescription.MinimumSize = new System.Drawing.Size(30, 20);
      btnArtByDescription.Name = "btnArtByDescription";
      btnArtByDescription.Size = new System.Drawing.Size(209, 48);
      btnArtByDescription.TabIndex = 15;
      btnArtByDescription.TabStop = false;
      btnArtByDescription.Text = "Article by description";
      btnArtByDescription.UseVisualStyleBackColor = true;
      btnArtByDescription.Click += new EventHandler(btnArtByDescription_Click);
      // 
      // panel2
      // 
      panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
      panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      panel2.Location = new System.Drawing.Point(550, 326);
      panel2.Name = "panel2";
      panel2.Size = new System.Drawing.Size(209, 10);
      panel2.TabIndex = 16;
      // 
      // panel3
      // 
      panel3.BackColor = System.Drawing.SystemColors.ActiveCaption;
      panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      panel3.Location = new System.Drawing.Point(550, 438);
      panel3.Name = "panel3";
      panel3.Size = new System.Drawing.Size(209, 10);
      panel3.TabIndex = 17;
      // 
      // BasketCompositionForm
      // 
      ClientSize = new System.Drawing.Size(771, 589);
      ControlBox = false;
      Controls.Add(panel3);
      Controls.Add(panel2);
      Controls.Add(btnArtByDescription);
      Controls.Add(btAccept);
      Controls.Add(panel1);
      Controls.Add(lbTotal);
      Controls.Add(lbxArticles);
      Controls.Add(btCancel);
      Controls.Add(btRemoveArticle);
      Controls.Add(btnPlu);
      Controls.Add(btnManualBarcode);
      Controls.Add(tbArticlesTotal);
      MaximizeBox = false;
      MinimumSize = new System.Drawing.Size(787, 605);
      Name = "BasketCompositionForm";
      ShowInTaskbar = false;
      panel1.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    #region Constructor

    public BasketCompositionForm(BLogic bl, TransMenu menu, bool showBarcodes)
    {
      InitializeComponent();
      this.showBarcodeInList = showBarcodes;
      this.BL = bl;
      SkinHelper.ApplySkinToForm(this);
      UserInterfaceHelper.TranslateForm(this);
      UserInterfaceHelper.CenterWindow(this);
      lbxArticles.MultiSelect = false;
      // The header row uses column sizes 35, 50 and 15, the same as each row built in
      // UpdateListBox, and cannot be selected.
      PosListBoxItem header = new PosListBoxItem(0, 0, 0, false)
      {
        Font = new Font("Arial", 15, FontStyle.Bold),
        BackColor = Color.Khaki,
        DrawTopLine = true,
        ItemID = 0
      };
      header.AddItemCell(
        this.showBarcodeInList
          ? new PosListBoxItemCell(Translation.Trl.T("Barcode"), ContentAlignment.MiddleLeft, 35)
          : new PosListBoxItemCell(Translation.Trl.T("Code"), ContentAlignment.MiddleLeft, 35));
      header.AddItemCell(new PosListBoxItemCell(Translation.Trl.T("Description"), ContentAlignment.MiddleLeft, 50));
      header.AddItemCell(new PosListBoxItemCell(Translation.Trl.T("Price"), ContentAlignment.MiddleLeft, 15));
      header.Selectable = false;
      this.lbxArticles.Header = header;
      this.currentMenu = menu;
      // If the menu lacks a container or content articles, an error has already been shown and
      // construction stops here.
      Initialized = this.InitializeAllowedItems(menu.Data.ID);
      if (!Initialized) return;
      // The code expects at least two menu items: index 0 becomes the container slot and index 1
      // the contents slot.
      var menus = this.currentMenu.GetItems(typeof(TransMenuItem), false);
      this.currentItemMenu = menus[0] as TransMenuItem;
      this.currentItemArticles = menus[1] as TransMenuItem;
      // Unlike the call above, this passes true, collecting the articles already in the menu so
      // that a reopened basket shows its existing lines.
      ArrayList list = this.currentMenu.GetItems(typeof(TransArticle), true);
      if (list.Count > 0)
      {
        for (var i = 0; i < list.Count; i++)
        {
          if (list[i] is TransArticle article)
          {
            this.UpdateListBox(article);
          }
        }
      }
      this.lbTitle.Text = string.Format("{0}: {1}", Translation.Trl.T("Basket Composition"), menu.Data.Description);
      // An empty first slot gets the first allowed container automatically, through the same
      // checks as any other article.
      if (this.currentMenu[0] != null && this.currentMenu[0].SubItemsCount == 0)
      {
        this.AddContainer();
      }
      this.UpdateTotal();
      this.UpdateButtonState();
      UserInterfaceHelper.TranslateForm(this);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Aggiunge la prima possibile confezione alla composizione.
    /// </summary>
    /// <returns>false se non trova nessuna confezione, true se va a buon fine.</returns>
    public bool AddContainer()
    {
      DbArticle article;
      DbPrice[] prices;

      // Safe to index because InitializeAllowedItems returns false when this list is empty.
      int firstBasketArticleID = allowedBaskets[0];

      var cd = BL.DB.GetArticleCodeByID(firstBasketArticleID);

      // The stored ID is turned into a code, and the code into an article with its prices; a
      // missing article shows an error and returns false.
      BL.DB.GetArticleAndPricesByCode(cd, BL.CurrentTransaction, out article, out prices);
      if (article == null)
      {
        BL.MsgError(Translation.Trl.T("No article found with Code {0}", cd));
        return false;
      }

      // The container is built exactly as SearchAndAddArticle builds articles: quantity one and a
      // UOM assigned with no explicit unit.
      var storedArticle = new TransArticle(BL.CurrentTransaction, article, prices);
      storedArticle.SetQuantity(BL, decimal.One);

      storedArticle.AssignUOM(BL, null, false);

      return this.AddArticle(storedArticle);
    }

    /// <summary>
    /// Inizializza la lista delle confezioni e articoli della confezione ammessi
    /// </summary>
    private bool InitializeAllowedItems(int menuID)
    {
      // Both lists are recreated, so a repeated call starts from scratch.
      allowedArticles = new List<int>();
      allowedBaskets = new List<int>();

      // populate
      string query =
        string.Format(@"SELECT m.id menuid, m.code, m.description, mi.order_num lineNum, mi.article_id basketContainerID, epk.data_id basketArticleID, 
                        mi.popup_max_qty maxQuantity, mi.popup_min_qty minQuantity, epk.function_num Funct
                        FROM menus m 
                        INNER JOIN menu_items mi ON (mi.menu_id = m.id) 
                        LEFT JOIN enhanced_popup_keys epk ON (epk.popup_layer_id = mi.popup_layer_id)
                        WHERE m.is_valid = 1 AND m.id = {0} 
                        AND ((epk.function_num in (2, 30) AND epk.data_id IS NOT NULL) OR epk.function_num IS NULL) ",
          menuID);
      // Each row is one menu item line joined to its popup keys. Its order number decides the
      // role: order 1 reads the container from article_id, and order 2 reads the content article
      // from data_id.
      var res = BL.DB.ExecuteDataTable(query);
      int skipped = 0;
      foreach (DataRow row in res.Rows)
      {
        int lineNum = SafeConvert.ToInt32(row["lineNum"]);
        int basketID = SafeConvert.ToInt32(row["basketContainerID"]);
        int basketArticleID = SafeConvert.ToInt32(row["basketArticleID"]);

        // Example: a row with lineNum 2 and basketArticleID 57 adds 57 to allowedArticles. A row
        // with lineNum 1 and basketContainerID 0 falls to the else branch and is counted as
        // skipped.
        if (lineNum == (int)BasketItemType.Basket && basketID > 0)
        {
          allowedBaskets.Add(basketID);
        }
        else if (lineNum == (int)BasketItemType.Article && basketArticleID > 0)
        {
          allowedArticles.Add(basketArticleID);
        }
        else
        {
          skipped++;
        }
      }

      // A missing container is reported before missing contents; skipped rows only raise a warning
      // and do not stop initialization.
      if (allowedBaskets.Count == 0)
      {
        BL.MsgError(Translation.Trl.T("Missing main container article for basket."));
        return false;
      }

      if (allowedArticles.Count == 0)
      {
        BL.MsgError(Translation.Trl.T("Missing articles for basket."));
        return false;
      }

      if (skipped > 0)
      {
        BL.MsgWarning(Translation.Trl.T("{0} items defined in the menu are not valid for the basket", skipped), int.MaxValue);
      }

      return true;
    }

    /// <summary>
    /// Adds a product to the composition.
    /// </summary>
    /// <param name="article">Article to be added.</param>
    /// <returns>True if the article is correctly added to the composition. False otherwise.</returns>
    public bool AddArticle(TransArticle article)
    {
      // The container list is checked first, so an ID present in both lists is treated as a
      // container.
      if (allowedBaskets.Contains(article.Data.ID))
      {
        if (this.currentItemMenu.SubItemsCount > 0)
        {
          BL.MsgError(Translation.Trl.T("Only one basket allowed."));
          return false;
        }

        // The custom field tags the article with its basket role.
        article.SetCustomField(RestaurationPlugin.BasketItemTypeCustomField, (int)BasketItemType.Basket);
        this.currentItemMenu.AddItem(BL, article);
      }
      else if (allowedArticles.Contains(article.Data.ID))
      {
        // Example: with PopupMaxQuantity 3 and three content articles already present, a fourth is
        // refused.
        if (this.currentItemArticles.SubItemsCount >= this.currentItemArticles.Data.PopupMaxQuantity)
        {
          // The message shows the maximum quantity and the description of the refused article.
          BL.MsgError(Translation.Trl.T("Only {0} basket articles allowed.\n" +
                                        " The article {1} will not be added.",
            this.currentItemArticles.Data.PopupMaxQuantity,
            article.GetDescription(BL)));
          return false;
        }

        article.SetCustomField(RestaurationPlugin.BasketItemTypeCustomField, (int)BasketItemType.Article);
        this.currentItemArticles.AddItem(BL, article);
      }
      else
      {
        BL.MsgError(Translation.Trl.T("This is not an eligible article to be used in a basket."));
        return false;
      }

      // When barcodes are displayed and the article has none, one is looked up by the article's
      // code. A found barcode is attached as manual input; otherwise only a trace line is written,
      // and the row later shows the "code:" prefix.
      if (this.showBarcodeInList && article.Barcode == null)
      {
        var match = BL.DB.SelectObject<DbBarcode>(
          string.Format(@"SELECT * FROM barcodes WHERE article_code = {0} ",
            SqlHelper.ToCharNull(article.Data.Code)), false);
        if (match != null)
        {
          article.Barcode = new BarcodeInfo(match.Barcode)
          {
            ManualInput = true
          };
        }
        else
        {
          Trace.Trc("Barcode for article {0} not found.", article.Data.Code);
        }
      }

      this.UpdateListBox(article);
      this.UpdateTotal();
      this.UpdateButtonState();
      return true;
    }

    /// <summary>
    /// Removes an article from the composition.
    /// </summary>
    /// <param name="article">Article to be removed.</param>
    public void RemoveArticle(TransArticle article)
    {
      // The article is removed from both slots because it may sit in either. The list is then
      // rebuilt from the whole menu rather than by deleting one row.
      this.currentItemArticles.RemoveItem(article);
      this.currentItemMenu.RemoveItem(article);
      lbxArticles.Clear();

      foreach (TransArticle art in this.currentMenu.GetItems(typeof(TransArticle), true))
      {
        this.UpdateListBox(art);
      }

      this.UpdateTotal();
      this.UpdateButtonState();
    }

    /// <summary>
    /// The three lookup buttons stay enabled while the contents are below their maximum. Example:
    /// with a maximum of 2 and two contents, they are disabled. Accepting requires at least one
    /// content article and exactly one container.
    /// </summary>
    private void UpdateButtonState()
    {
      btnArtByDescription.Enabled = this.currentItemArticles.SubItemsCount <
                                    this.currentItemArticles.Data.PopupMaxQuantity;
      btnManualBarcode.Enabled = this.currentItemArticles.SubItemsCount <
                                    this.currentItemArticles.Data.PopupMaxQuantity;
      btnPlu.Enabled = this.currentItemArticles.SubItemsCount <
                                    this.currentItemArticles.Data.PopupMaxQuantity;
      btRemoveArticle.Enabled = this.currentItemArticles.SubItemsCount + this.currentItemMenu.SubItemsCount > 0;
      btAccept.Enabled = this.currentItemArticles.SubItemsCount > 0 && this.currentItemMenu.SubItemsCount == 1;
    }

    private void UpdateListBox(TransArticle article)
    {
      // The row's ID is the article ID. The amount uses "{0:n}" formatting, which follows the
      // current culture.
      PosListBoxItem item = new PosListBoxItem(1, article.Data.ID, 0, true)
      {
        Font = this.listItemFont,
        Amount = String.Format("{0:n}", article.GetTotalPrice(BL)).ToString(CultureInfo.InvariantCulture),
        Description = article.GetDescription(BL)
      };
      // The first column shows the article code by default. In barcode mode it shows the barcode
      // if one is known, otherwise the translated "code:" label followed by the code.
      var b = article.Data.Code;
      if (showBarcodeInList && article.Barcode != null)
      {
        b = article.Barcode.Barcode;
      }
      else if (showBarcodeInList)
      {
        b = Translation.Trl.T("code:") + article.Data.Code;
      }
      item.AddItemCell(new PosListBoxItemCell(b, ContentAlignment.MiddleLeft, 35));
      item.AddItemCell(new PosListBoxItemCell(article.GetDescription(BL), ContentAlignment.MiddleLeft, 50));
      item.AddItemCell(new PosListBoxItemCell(String.Format("{0:n}", article.GetTotalPrice(BL)).ToString(CultureInfo.InvariantCulture), ContentAlignment.MiddleRight, 15));
      item.Selectable = true;
      item.Selected = false;
      // The article is kept on the row so the remove handler can get it back from the selection.
      item.ItemObject = article;
      lbxArticles.AddItem(item);
      // The list scrolls to the newest row.
      lbxArticles.ShowLastItem();
      lbxArticles.Invalidate();
    }

    public void UpdateTotal()
    {
      // Shows the price of the whole menu with two decimals and a dot separator, for example 12.5
      // becomes "12.50".
      tbArticlesTotal.Text = currentMenu.GetTotalPrice(BL).ToString("0.00", CultureInfo.InvariantCulture);
    }

    #endregion

    #region Control Event Handlers

    private void btAcceptBasket_Click(object sender, EventArgs e)
    {
      Trace.Trc("Confirmed basket");
      // The form stays open unless the menu reports itself fully specified.
      if (!this.currentMenu.GetFullySpecified(BL))
      {
        BL.MsgError(Translation.Trl.T("The basket is not complete."));

        return;
      }

      DialogResult = DialogResult.OK;
    }

    private void btCancelBasket_Click(object sender, EventArgs e)
    {
      Trace.Trc("Not confirmed basket");
      // Only the list display is cleared here; this handler does not change the menu items.
      lbxArticles.Clear();

      DialogResult = DialogResult.Cancel;
    }

    private void btnRemoveArticle_Click(object sender, EventArgs e)
    {
      TransArticle artToRemove = null;
      // The loop keeps the last selected row; with MultiSelect off there is at most one.
      for (int i = 0; i < lbxArticles.Count; i++)
      {
        if (lbxArticles[i].Selected)
          artToRemove = lbxArticles[i].ItemObject as TransArticle;
      }

      if (artToRemove == null)
      {
        BL.MsgWarning(Translation.Trl.T("No article selected"), int.MaxValue);

        return;
      }

      RemoveArticle(artToRemove);
    }

    private void btnArtByDescription_Click(object sender, EventArgs e)
    {
      // The returned string is passed on as an article code; an empty one means nothing was
      // chosen.
      var article = BL.SearchArticleByDescription(Translation.Trl.T("Article description"));

      if (string.IsNullOrEmpty(article))
      {
        return;
      }

      this.SearchAndAddArticle(article);
    }

    private void btnManualBarcode_Click(object sender, EventArgs e)
    {
      var barcode = this.AskArticleCode(Translation.Trl.T("Insert Article barcode"));

      if (string.IsNullOrEmpty(barcode))
      {
        return;
      }

      var barcodeInfo = new BarcodeInfo(barcode)
      {
        ManualInput = true
      };

      // The barcode is resolved to an article code, which then follows the same path as a PLU
      // entry.
      var code = BL.DB.GetArticleMenuCodeByBarcode(barcodeInfo, out bool weighedByBarcode);
      if (string.IsNullOrEmpty(code))
      {
        BL.MsgError(Translation.Trl.T("No article found with barcode {0}", barcode));

        return;
      }

      this.SearchAndAddArticle(code);
    }

    private void btnPlu_Click(object sender, EventArgs e)
    {
      var code = this.AskArticleCode(Translation.Trl.T("Insert Article code"));

      if (string.IsNullOrEmpty(code))
      {
        return;
      }

      this.SearchAndAddArticle(code);
    }

    /// <summary>
    /// Opens an alphanumeric keypad limited to 40 characters. A null result becomes an empty
    /// string, which every caller treats as cancellation.
    /// </summary>
    private string AskArticleCode(string message)
    {
      KeypadParameters par = new KeypadParameters(message)
      {
        MaxLength = 40
      };
      KeypadResult res;
      this.BL.AlphaKeypad(par, out res);
      if (res != null)
      {
        return res.StringValue;
      }

      return "";
    }

    private void SearchAndAddArticle(string code)
    {
      DbArticle article;
      DbPrice[] prices;

      BL.DB.GetArticleAndPricesByCode(code, BL.CurrentTransaction, out article, out prices);
      if (article == null)
      {
        BL.MsgError(Translation.Trl.T("No article found with Code {0}", code));

        return;
      }

      var storedArticle = new TransArticle(BL.CurrentTransaction, article, prices);
      storedArticle.SetQuantity(BL, decimal.One);

      storedArticle.AssignUOM(BL, null, false);

      // The result is ignored because AddArticle shows its own error for every refusal.
      this.AddArticle(storedArticle);
    }


    #endregion
  }

}
