namespace QUAVORIX.Admin
{
    public partial class CustomersForm
    {
        private void InitializeComponentPart4()
        {
            lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOtherInfo
            // 
            this.edOtherInfo.DbController = this.dbController;
            this.edOtherInfo.DbFieldName = "OTHER_INFOS";
            this.edOtherInfo.EditValue = "";
            this.edOtherInfo.LabelControl = this.lblOtherInfo;
            this.edOtherInfo.Location = new System.Drawing.Point(110, 370);
            this.edOtherInfo.MaxLineLength = null;
            this.edOtherInfo.Name = "edOtherInfo";
            this.edOtherInfo.Size = new System.Drawing.Size(464, 97);
            this.edOtherInfo.TabIndex = 41;
            // 
            // lblOtherInfo
            // 
            this.lblOtherInfo.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOtherInfo.Appearance.Options.UseBackColor = true;
            this.lblOtherInfo.Appearance.Options.UseTextOptions = true;
            this.lblOtherInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOtherInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblOtherInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOtherInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOtherInfo.Location = new System.Drawing.Point(10, 370);
            this.lblOtherInfo.Name = "lblOtherInfo";
            this.lblOtherInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOtherInfo.Size = new System.Drawing.Size(95, 33);
            this.lblOtherInfo.TabIndex = 40;
            this.lblOtherInfo.Text = "Other info";
            this.lblOtherInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblName
            // 
            this.lblName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Appearance.Options.UseBackColor = true;
            this.lblName.Appearance.Options.UseTextOptions = true;
            this.lblName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblName.Location = new System.Drawing.Point(205, 117);
            this.lblName.Name = "lblName";
            this.lblName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblName.Size = new System.Drawing.Size(90, 26);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCity
            // 
            this.lblCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCity.Appearance.Options.UseBackColor = true;
            this.lblCity.Appearance.Options.UseTextOptions = true;
            this.lblCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCity.Location = new System.Drawing.Point(205, 197);
            this.lblCity.Name = "lblCity";
            this.lblCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCity.Size = new System.Drawing.Size(90, 26);
            this.lblCity.TabIndex = 18;
            this.lblCity.Text = "City";
            this.lblCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNation
            // 
            this.lblNation.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNation.Appearance.Options.UseBackColor = true;
            this.lblNation.Appearance.Options.UseTextOptions = true;
            this.lblNation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNation.Location = new System.Drawing.Point(309, 224);
            this.lblNation.Name = "lblNation";
            this.lblNation.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNation.Size = new System.Drawing.Size(84, 26);
            this.lblNation.TabIndex = 22;
            this.lblNation.Text = "Nation";
            this.lblNation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFax
            // 
            this.lblFax.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFax.Appearance.Options.UseBackColor = true;
            this.lblFax.Appearance.Options.UseTextOptions = true;
            this.lblFax.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFax.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFax.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFax.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFax.Location = new System.Drawing.Point(309, 251);
            this.lblFax.Name = "lblFax";
            this.lblFax.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFax.Size = new System.Drawing.Size(84, 26);
            this.lblFax.TabIndex = 26;
            this.lblFax.Text = "Fax";
            this.lblFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUrl
            // 
            this.lblUrl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblUrl.Appearance.Options.UseBackColor = true;
            this.lblUrl.Appearance.Options.UseTextOptions = true;
            this.lblUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblUrl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUrl.Location = new System.Drawing.Point(309, 278);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUrl.Size = new System.Drawing.Size(84, 26);
            this.lblUrl.TabIndex = 30;
            this.lblUrl.Text = "URL";
            this.lblUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCategory
            // 
            this.lblCategory.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory.Appearance.Options.UseBackColor = true;
            this.lblCategory.Appearance.Options.UseTextOptions = true;
            this.lblCategory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCategory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCategory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCategory.Location = new System.Drawing.Point(10, 332);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCategory.Size = new System.Drawing.Size(94, 26);
            this.lblCategory.TabIndex = 36;
            this.lblCategory.Text = "Category";
            this.lblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCategory
            // 
            this.edCategory.DbController = this.dbController;
            this.edCategory.DbFieldName = "CATEGORY";
            this.edCategory.EditValue = "";
            this.edCategory.LabelControl = this.lblCategory;
            this.edCategory.Location = new System.Drawing.Point(110, 335);
            this.edCategory.Name = "edCategory";
            this.edCategory.SearchMode = Components.DbSearchMode.Like;
            this.edCategory.Size = new System.Drawing.Size(180, 20);
            this.edCategory.TabIndex = 37;
            // 
            // lblFiscalCode
            // 
            this.lblFiscalCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFiscalCode.Appearance.Options.UseBackColor = true;
            this.lblFiscalCode.Appearance.Options.UseTextOptions = true;
            this.lblFiscalCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFiscalCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFiscalCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFiscalCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFiscalCode.Location = new System.Drawing.Point(10, 305);
            this.lblFiscalCode.Name = "lblFiscalCode";
            this.lblFiscalCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFiscalCode.Size = new System.Drawing.Size(95, 26);
            this.lblFiscalCode.TabIndex = 32;
            this.lblFiscalCode.Text = "Fiscal code";
            this.lblFiscalCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edFiscalCode
            // 
            this.edFiscalCode.DbController = this.dbController;
            this.edFiscalCode.DbFieldName = "FISCAL_CODE";
            this.edFiscalCode.EditValue = "";
            this.edFiscalCode.LabelControl = this.lblFiscalCode;
            this.edFiscalCode.Location = new System.Drawing.Point(110, 308);
            this.edFiscalCode.Name = "edFiscalCode";
            this.edFiscalCode.SearchMode = Components.DbSearchMode.Like;
            this.edFiscalCode.Size = new System.Drawing.Size(180, 20);
            this.edFiscalCode.TabIndex = 33;
            // 
            // edUrl
            // 
            this.edUrl.DbController = this.dbController;
            this.edUrl.DbFieldName = "URL";
            this.edUrl.EditValue = "";
            this.edUrl.LabelControl = this.lblUrl;
            this.edUrl.Location = new System.Drawing.Point(399, 281);
            this.edUrl.Name = "edUrl";
            this.edUrl.SearchMode = Components.DbSearchMode.Like;
            this.edUrl.Size = new System.Drawing.Size(175, 20);
            this.edUrl.TabIndex = 31;
            // 
            // lblEmail
            // 
            this.lblEmail.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Appearance.Options.UseBackColor = true;
            this.lblEmail.Appearance.Options.UseTextOptions = true;
            this.lblEmail.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEmail.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblEmail.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEmail.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEmail.Location = new System.Drawing.Point(10, 278);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblEmail.Size = new System.Drawing.Size(95, 26);
            this.lblEmail.TabIndex = 28;
            this.lblEmail.Text = "E-mail";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edEmail
            // 
            this.edEmail.DbController = this.dbController;
            this.edEmail.DbFieldName = "EMAIL";
            this.edEmail.EditValue = "";
            this.edEmail.LabelControl = this.lblEmail;
            this.edEmail.Location = new System.Drawing.Point(110, 281);
            this.edEmail.Name = "edEmail";
            this.edEmail.SearchMode = Components.DbSearchMode.Like;
            this.edEmail.Size = new System.Drawing.Size(180, 20);
            this.edEmail.TabIndex = 29;
            // 
            // edCustomerName
            // 
            this.edCustomerName.DbController = null;
            this.edCustomerName.DbFieldName = null;
            this.edCustomerName.EditValue = "";
            this.edCustomerName.Location = new System.Drawing.Point(299, 120);
            this.edCustomerName.Name = "edCustomerName";
            this.edCustomerName.Size = new System.Drawing.Size(275, 20);
            this.edCustomerName.TabIndex = 11;
            this.edCustomerName.EditValueChanged += new System.EventHandler(this.edCustomerName_EditValueChanged);
            // 
            // edFax
            // 
            this.edFax.DbController = this.dbController;
            this.edFax.DbFieldName = "FAX";
            this.edFax.EditValue = "";
            this.edFax.LabelControl = this.lblFax;
            this.edFax.Location = new System.Drawing.Point(399, 254);
            this.edFax.Name = "edFax";
            this.edFax.SearchMode = Components.DbSearchMode.Like;
            this.edFax.Size = new System.Drawing.Size(175, 20);
            this.edFax.TabIndex = 27;
            // 
            // lblPhone
            // 
            this.lblPhone.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPhone.Appearance.Options.UseBackColor = true;
            this.lblPhone.Appearance.Options.UseTextOptions = true;
            this.lblPhone.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPhone.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPhone.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPhone.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPhone.Location = new System.Drawing.Point(10, 251);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPhone.Size = new System.Drawing.Size(95, 26);
            this.lblPhone.TabIndex = 24;
            this.lblPhone.Text = "Phone";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPhone
            // 
            this.edPhone.DbController = this.dbController;
            this.edPhone.DbFieldName = "PHONE";
            this.edPhone.EditValue = "";
            this.edPhone.LabelControl = this.lblPhone;
            this.edPhone.Location = new System.Drawing.Point(110, 254);
            this.edPhone.Name = "edPhone";
            this.edPhone.SearchMode = Components.DbSearchMode.Like;
            this.edPhone.Size = new System.Drawing.Size(180, 20);
            this.edPhone.TabIndex = 25;
            // 
            // edNation
            // 
            this.edNation.DbController = this.dbController;
            this.edNation.DbFieldName = "NATION";
            this.edNation.EditValue = "";
            this.edNation.LabelControl = this.lblNation;
            this.edNation.Location = new System.Drawing.Point(399, 227);
            this.edNation.Name = "edNation";
            this.edNation.SearchMode = Components.DbSearchMode.Like;
            this.edNation.Size = new System.Drawing.Size(175, 20);
            this.edNation.TabIndex = 23;
            // 
            // lblCounty
            // 
            this.lblCounty.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCounty.Appearance.Options.UseBackColor = true;
            this.lblCounty.Appearance.Options.UseTextOptions = true;
            this.lblCounty.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCounty.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCounty.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCounty.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCounty.Location = new System.Drawing.Point(10, 224);
            this.lblCounty.Name = "lblCounty";
            this.lblCounty.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCounty.Size = new System.Drawing.Size(95, 26);
            this.lblCounty.TabIndex = 20;
            this.lblCounty.Text = "Country";
            this.lblCounty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCounty
            // 
            this.edCounty.DbController = this.dbController;
            this.edCounty.DbFieldName = "COUNTRY";
            this.edCounty.EditValue = "";
            this.edCounty.LabelControl = this.lblCounty;
            this.edCounty.Location = new System.Drawing.Point(110, 227);
            this.edCounty.Name = "edCounty";
            this.edCounty.SearchMode = Components.DbSearchMode.Like;
            this.edCounty.Size = new System.Drawing.Size(180, 20);
            this.edCounty.TabIndex = 21;
            // 
            // edCity
            // 
            this.edCity.DbController = this.dbController;
            this.edCity.DbFieldName = "CITY";
            this.edCity.EditValue = "";
            this.edCity.LabelControl = this.lblCity;
            this.edCity.Location = new System.Drawing.Point(299, 200);
            this.edCity.Name = "edCity";
            this.edCity.SearchMode = Components.DbSearchMode.Like;
            this.edCity.Size = new System.Drawing.Size(275, 20);
            this.edCity.TabIndex = 19;
            // 
            // edZipCode
            // 
            this.edZipCode.DbController = this.dbController;
            this.edZipCode.DbFieldName = "ZIP_CODE";
            this.edZipCode.EditValue = "";
            this.edZipCode.LabelControl = this.lblZip;
            this.edZipCode.Location = new System.Drawing.Point(110, 200);
            this.edZipCode.Name = "edZipCode";
            this.edZipCode.SearchMode = Components.DbSearchMode.Like;
            this.edZipCode.Size = new System.Drawing.Size(75, 20);
            this.edZipCode.TabIndex = 17;
            // 
            // lblZip
            // 
            this.lblZip.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblZip.Appearance.Options.UseBackColor = true;
            this.lblZip.Appearance.Options.UseTextOptions = true;
            this.lblZip.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblZip.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblZip.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblZip.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblZip.Location = new System.Drawing.Point(10, 197);
            this.lblZip.Name = "lblZip";
            this.lblZip.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblZip.Size = new System.Drawing.Size(95, 26);
            this.lblZip.TabIndex = 16;
            this.lblZip.Text = "ZIP";
            this.lblZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edStreet
            // 
            this.edStreet.DbController = this.dbController;
            this.edStreet.DbFieldName = "STREET";
            this.edStreet.EditValue = "";
            this.edStreet.LabelControl = this.lblStreet;
            this.edStreet.Location = new System.Drawing.Point(110, 174);
            this.edStreet.Name = "edStreet";
            this.edStreet.SearchMode = Components.DbSearchMode.Like;
            this.edStreet.Size = new System.Drawing.Size(270, 20);
            this.edStreet.TabIndex = 15;
            // 
            // lblStreet
            // 
            this.lblStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblStreet.Appearance.Options.UseBackColor = true;
            this.lblStreet.Appearance.Options.UseTextOptions = true;
            this.lblStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblStreet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStreet.Location = new System.Drawing.Point(10, 171);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblStreet.Size = new System.Drawing.Size(95, 26);
            this.lblStreet.TabIndex = 14;
            this.lblStreet.Text = "Street";
            this.lblStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCO
            // 
            this.edCO.DbController = this.dbController;
            this.edCO.DbFieldName = "C_O";
            this.edCO.EditValue = "";
            this.edCO.LabelControl = this.lblCO;
            this.edCO.Location = new System.Drawing.Point(110, 147);
            this.edCO.Name = "edCO";
            this.edCO.SearchMode = Components.DbSearchMode.Like;
            this.edCO.Size = new System.Drawing.Size(270, 20);
            this.edCO.TabIndex = 13;
            // 
            // lblCO
            // 
            this.lblCO.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCO.Appearance.Options.UseBackColor = true;
            this.lblCO.Appearance.Options.UseTextOptions = true;
            this.lblCO.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCO.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCO.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCO.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCO.Location = new System.Drawing.Point(10, 144);
            this.lblCO.Name = "lblCO";
            this.lblCO.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCO.Size = new System.Drawing.Size(95, 26);
            this.lblCO.TabIndex = 12;
            this.lblCO.Text = "C/O";
            this.lblCO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTitle
            // 
            this.edTitle.DbController = this.dbController;
            this.edTitle.DbFieldName = "TITLE";
            this.edTitle.EditValue = "";
            this.edTitle.LabelControl = this.lblTitle_;
            this.edTitle.Location = new System.Drawing.Point(110, 120);
            this.edTitle.Name = "edTitle";
            this.edTitle.SearchMode = Components.DbSearchMode.Like;
            this.edTitle.Size = new System.Drawing.Size(75, 20);
            this.edTitle.TabIndex = 9;
            // 
            // lblTitle_
            // 
            this.lblTitle_.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle_.Appearance.Options.UseBackColor = true;
            this.lblTitle_.Appearance.Options.UseTextOptions = true;
            this.lblTitle_.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTitle_.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle_.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle_.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTitle_.Location = new System.Drawing.Point(10, 117);
            this.lblTitle_.Name = "lblTitle_";
            this.lblTitle_.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTitle_.Size = new System.Drawing.Size(95, 26);
            this.lblTitle_.TabIndex = 8;
            this.lblTitle_.Text = "Title";
            this.lblTitle_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes4
            // 
            this.edNotes4.DbController = this.dbController;
            this.edNotes4.DbFieldName = "NOTES4";
            this.edNotes4.EditValue = "";
            this.edNotes4.LabelControl = this.lblCustNotes4;
            this.edNotes4.Location = new System.Drawing.Point(110, 86);
            this.edNotes4.Name = "edNotes4";
            this.edNotes4.SearchMode = Components.DbSearchMode.Like;
            this.edNotes4.Size = new System.Drawing.Size(270, 20);
            this.edNotes4.TabIndex = 7;
            // 
            // edNotes3
            // 
            this.edNotes3.DbController = this.dbController;
            this.edNotes3.DbFieldName = "NOTES3";
            this.edNotes3.EditValue = "";
            this.edNotes3.LabelControl = this.lblCustNotes3;
            this.edNotes3.Location = new System.Drawing.Point(110, 61);
            this.edNotes3.Name = "edNotes3";
            this.edNotes3.SearchMode = Components.DbSearchMode.Like;
            this.edNotes3.Size = new System.Drawing.Size(270, 20);
            this.edNotes3.TabIndex = 5;
            // 
            // edNotes2
            // 
            this.edNotes2.DbController = this.dbController;
            this.edNotes2.DbFieldName = "NOTES2";
            this.edNotes2.EditValue = "";
            this.edNotes2.LabelControl = this.lblCustNotes2;
            this.edNotes2.Location = new System.Drawing.Point(110, 36);
            this.edNotes2.Name = "edNotes2";
            this.edNotes2.SearchMode = Components.DbSearchMode.Like;
            this.edNotes2.Size = new System.Drawing.Size(270, 20);
            this.edNotes2.TabIndex = 3;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblNotes.Appearance.Options.UseBackColor = true;
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNotes.Location = new System.Drawing.Point(10, 8);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size = new System.Drawing.Size(95, 26);
            this.lblNotes.TabIndex = 0;
            this.lblNotes.Text = "Cust. notes 1";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes1
            // 
            this.edNotes1.DbController = this.dbController;
            this.edNotes1.DbFieldName = "NOTES1";
            this.edNotes1.EditValue = "";
            this.edNotes1.LabelControl = this.lblNotes;
            this.edNotes1.Location = new System.Drawing.Point(110, 11);
            this.edNotes1.Name = "edNotes1";
            this.edNotes1.SearchMode = Components.DbSearchMode.Like;
            this.edNotes1.Size = new System.Drawing.Size(270, 20);
            this.edNotes1.TabIndex = 1;
            // 
            // tabBillingInfos
            // 
            this.tabBillingInfos.Controls.Add(this.lcBillingInfo);
            this.tabBillingInfos.Name = "tabBillingInfos";
            this.tabBillingInfos.Size = new System.Drawing.Size(724, 533);
            this.tabBillingInfos.Text = "Billing infos";
            // 
            // lcBillingInfo
            // 
            this.lcBillingInfo.Controls.Add(this.edBillingZipCode);
            this.lcBillingInfo.Controls.Add(this.lblBillingZipCode);
            this.lcBillingInfo.Controls.Add(this.lblBillingCity);
            this.lcBillingInfo.Controls.Add(this.edBillingCity);
            this.lcBillingInfo.Controls.Add(this.lblBillingAddress);
            this.lcBillingInfo.Controls.Add(this.edBillingAddress);
            this.lcBillingInfo.Controls.Add(this.lblBillingDescription);
            this.lcBillingInfo.Controls.Add(this.edBillingDescription);
            this.lcBillingInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcBillingInfo.Location = new System.Drawing.Point(0, 0);
            this.lcBillingInfo.Name = "lcBillingInfo";
            this.lcBillingInfo.Root = this.lcgBillingInfo;
            this.lcBillingInfo.Size = new System.Drawing.Size(724, 533);
            this.lcBillingInfo.TabIndex = 8;
            // 
            // edBillingZipCode
            // 
            this.edBillingZipCode.DbController = this.dbController;
            this.edBillingZipCode.DbFieldName = "BILLING_ZIP_CODE";
            this.edBillingZipCode.EditValue = "";
            this.edBillingZipCode.LabelControl = this.lblBillingZipCode;
            this.edBillingZipCode.Location = new System.Drawing.Point(148, 96);
            this.edBillingZipCode.Name = "edBillingZipCode";
            this.edBillingZipCode.SearchMode = Components.DbSearchMode.Like;
            this.edBillingZipCode.Size = new System.Drawing.Size(459, 20);
            this.edBillingZipCode.StyleController = this.lcBillingInfo;
            this.edBillingZipCode.TabIndex = 7;
            // 
            // lblBillingZipCode
            // 
            this.lblBillingZipCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBillingZipCode.Appearance.Options.UseBackColor = true;
            this.lblBillingZipCode.Appearance.Options.UseTextOptions = true;
            this.lblBillingZipCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBillingZipCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBillingZipCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBillingZipCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBillingZipCode.Location = new System.Drawing.Point(12, 96);
            this.lblBillingZipCode.MinimumSize = new System.Drawing.Size(132, 24);
            this.lblBillingZipCode.Name = "lblBillingZipCode";
            this.lblBillingZipCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBillingZipCode.Size = new System.Drawing.Size(132, 24);
            this.lblBillingZipCode.StyleController = this.lcBillingInfo;
            this.lblBillingZipCode.TabIndex = 6;
            this.lblBillingZipCode.Text = "Billing Zip code";
            this.lblBillingZipCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBillingCity
            // 
            this.lblBillingCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBillingCity.Appearance.Options.UseBackColor = true;
            this.lblBillingCity.Appearance.Options.UseTextOptions = true;
            this.lblBillingCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBillingCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBillingCity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBillingCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBillingCity.Location = new System.Drawing.Point(12, 68);
            this.lblBillingCity.MinimumSize = new System.Drawing.Size(132, 24);
            this.lblBillingCity.Name = "lblBillingCity";
            this.lblBillingCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBillingCity.Size = new System.Drawing.Size(132, 24);
            this.lblBillingCity.StyleController = this.lcBillingInfo;
            this.lblBillingCity.TabIndex = 4;
            this.lblBillingCity.Text = "Billing city";
            this.lblBillingCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBillingCity
            // 
            this.edBillingCity.DbController = this.dbController;
            this.edBillingCity.DbFieldName = "BILLING_CITY";
            this.edBillingCity.EditValue = "";
            this.edBillingCity.LabelControl = this.lblBillingCity;
            this.edBillingCity.Location = new System.Drawing.Point(148, 68);
            this.edBillingCity.Name = "edBillingCity";
            this.edBillingCity.SearchMode = Components.DbSearchMode.Like;
            this.edBillingCity.Size = new System.Drawing.Size(459, 20);
            this.edBillingCity.StyleController = this.lcBillingInfo;
            this.edBillingCity.TabIndex = 5;
            // 
            // lblBillingAddress
            // 
            this.lblBillingAddress.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBillingAddress.Appearance.Options.UseBackColor = true;
            this.lblBillingAddress.Appearance.Options.UseTextOptions = true;
            this.lblBillingAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBillingAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBillingAddress.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBillingAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBillingAddress.Location = new System.Drawing.Point(12, 40);
            this.lblBillingAddress.MinimumSize = new System.Drawing.Size(132, 24);
            this.lblBillingAddress.Name = "lblBillingAddress";
            this.lblBillingAddress.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBillingAddress.Size = new System.Drawing.Size(132, 24);
            this.lblBillingAddress.StyleController = this.lcBillingInfo;
            this.lblBillingAddress.TabIndex = 2;
            this.lblBillingAddress.Text = "Billing address";
            this.lblBillingAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBillingAddress
            // 
            this.edBillingAddress.DbController = this.dbController;
            this.edBillingAddress.DbFieldName = "BILLING_ADDRESS";
            this.edBillingAddress.EditValue = "";
            this.edBillingAddress.LabelControl = this.lblBillingAddress;
            this.edBillingAddress.Location = new System.Drawing.Point(148, 40);
            this.edBillingAddress.Name = "edBillingAddress";
            this.edBillingAddress.SearchMode = Components.DbSearchMode.Like;
            this.edBillingAddress.Size = new System.Drawing.Size(459, 20);
            this.edBillingAddress.StyleController = this.lcBillingInfo;
            this.edBillingAddress.TabIndex = 3;
            // 
            // lblBillingDescription
            // 
            this.lblBillingDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblBillingDescription.Appearance.Options.UseBackColor = true;
            this.lblBillingDescription.Appearance.Options.UseTextOptions = true;
            this.lblBillingDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBillingDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBillingDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBillingDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBillingDescription.Location = new System.Drawing.Point(12, 12);
            this.lblBillingDescription.MinimumSize = new System.Drawing.Size(132, 24);
            this.lblBillingDescription.Name = "lblBillingDescription";
            this.lblBillingDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBillingDescription.Size = new System.Drawing.Size(132, 24);
            this.lblBillingDescription.StyleController = this.lcBillingInfo;
            this.lblBillingDescription.TabIndex = 0;
            this.lblBillingDescription.Text = "Billing description";
            this.lblBillingDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBillingDescription
            // 
            this.edBillingDescription.DbController = this.dbController;
            this.edBillingDescription.DbFieldName = "BILLING_DESCRIPTION";
            this.edBillingDescription.EditValue = "";
            this.edBillingDescription.LabelControl = this.lblBillingDescription;
            this.edBillingDescription.Location = new System.Drawing.Point(148, 12);
            this.edBillingDescription.Name = "edBillingDescription";
            this.edBillingDescription.SearchMode = Components.DbSearchMode.Like;
            this.edBillingDescription.Size = new System.Drawing.Size(459, 20);
            this.edBillingDescription.StyleController = this.lcBillingInfo;
            this.edBillingDescription.TabIndex = 1;
            // 
            // lcgBillingInfo
            // 
            this.lcgBillingInfo.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgBillingInfo.GroupBordersVisible = false;
            this.lcgBillingInfo.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcilblBillingDescription,
            this.emptySpaceItem7,
            this.lciedBillingDescription,
            this.lcilblBillingAddress,
            this.lciedBillingAddress,
            this.lcilblBillingCity,
            this.lciedBillingCity,
            this.lcilblBillingZipCode,
            this.lciedBillingZipCode,
            this.emptySpaceItem8,
            this.emptySpaceItem9,
            this.emptySpaceItem10,
            this.emptySpaceItem11});
            this.lcgBillingInfo.Name = "lcgBillingInfo";
            this.lcgBillingInfo.Size = new System.Drawing.Size(724, 533);
            this.lcgBillingInfo.TextVisible = false;
            // 
            // lcilblBillingDescription
            // 
            this.lcilblBillingDescription.Control = this.lblBillingDescription;
            this.lcilblBillingDescription.Location = new System.Drawing.Point(0, 0);
            this.lcilblBillingDescription.Name = "lcilblBillingDescription";
            this.lcilblBillingDescription.Size = new System.Drawing.Size(136, 28);
            this.lcilblBillingDescription.TextSize = new System.Drawing.Size(0, 0);
            this.lcilblBillingDescription.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 112);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(704, 401);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciedBillingDescription
            // 
            this.lciedBillingDescription.Control = this.edBillingDescription;
            this.lciedBillingDescription.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lciedBillingDescription.Location = new System.Drawing.Point(136, 0);
            this.lciedBillingDescription.Name = "lciedBillingDescription";
            this.lciedBillingDescription.Size = new System.Drawing.Size(463, 28);
            this.lciedBillingDescription.TextSize = new System.Drawing.Size(0, 0);
            this.lciedBillingDescription.TextVisible = false;
            // 
            // lcilblBillingAddress
            // 
            this.lcilblBillingAddress.Control = this.lblBillingAddress;
            this.lcilblBillingAddress.Location = new System.Drawing.Point(0, 28);
            this.lcilblBillingAddress.Name = "lcilblBillingAddress";
            this.lcilblBillingAddress.Size = new System.Drawing.Size(136, 28);
            this.lcilblBillingAddress.TextSize = new System.Drawing.Size(0, 0);
            this.lcilblBillingAddress.TextVisible = false;
            // 
            // lciedBillingAddress
            // 
            this.lciedBillingAddress.Control = this.edBillingAddress;
            this.lciedBillingAddress.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lciedBillingAddress.Location = new System.Drawing.Point(136, 28);
            this.lciedBillingAddress.Name = "lciedBillingAddress";
            this.lciedBillingAddress.Size = new System.Drawing.Size(463, 28);
            this.lciedBillingAddress.TextSize = new System.Drawing.Size(0, 0);
            this.lciedBillingAddress.TextVisible = false;
            // 
            // lcilblBillingCity
            // 
            this.lcilblBillingCity.Control = this.lblBillingCity;
            this.lcilblBillingCity.Location = new System.Drawing.Point(0, 56);
            this.lcilblBillingCity.Name = "lcilblBillingCity";
            this.lcilblBillingCity.Size = new System.Drawing.Size(136, 28);
            this.lcilblBillingCity.TextSize = new System.Drawing.Size(0, 0);
            this.lcilblBillingCity.TextVisible = false;
            // 
            // lciedBillingCity
            // 
            this.lciedBillingCity.Control = this.edBillingCity;
            this.lciedBillingCity.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lciedBillingCity.Location = new System.Drawing.Point(136, 56);
            this.lciedBillingCity.Name = "lciedBillingCity";
            this.lciedBillingCity.Size = new System.Drawing.Size(463, 28);
            this.lciedBillingCity.TextSize = new System.Drawing.Size(0, 0);
            this.lciedBillingCity.TextVisible = false;
            // 
            // lcilblBillingZipCode
            // 
            this.lcilblBillingZipCode.Control = this.lblBillingZipCode;
            this.lcilblBillingZipCode.Location = new System.Drawing.Point(0, 84);
            this.lcilblBillingZipCode.Name = "lcilblBillingZipCode";
            this.lcilblBillingZipCode.Size = new System.Drawing.Size(136, 28);
            this.lcilblBillingZipCode.TextSize = new System.Drawing.Size(0, 0);
            this.lcilblBillingZipCode.TextVisible = false;
            // 
            // lciedBillingZipCode
            // 
            this.lciedBillingZipCode.Control = this.edBillingZipCode;
            this.lciedBillingZipCode.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lciedBillingZipCode.Location = new System.Drawing.Point(136, 84);
            this.lciedBillingZipCode.Name = "lciedBillingZipCode";
            this.lciedBillingZipCode.Size = new System.Drawing.Size(463, 28);
            this.lciedBillingZipCode.TextSize = new System.Drawing.Size(0, 0);
            this.lciedBillingZipCode.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(599, 0);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
        }
    }
}
