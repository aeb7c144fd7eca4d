namespace Plugin.Obrolix.FrontEnd.Forms
{
    partial class SelectGiftForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectGiftForm));
            this.itemsList = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.confirmButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // itemsList
            // 
            this.itemsList.AutomaticScrollHandling = false;
            this.itemsList.BackColor = System.Drawing.SystemColors.Window;
            this.itemsList.ButtonsColor = System.Drawing.SystemColors.Control;
            this.itemsList.ButtonsOnLeft = false;
            this.itemsList.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.itemsList.DefaultListBackColor = System.Drawing.Color.White;
            this.itemsList.DisableAlternateColors = false;
            this.itemsList.DisplaySkinCheckbox = false;
            this.itemsList.DrawInvalid = false;
            this.itemsList.Header = null;
            this.itemsList.ItemHeightPercent = 130F;
            this.itemsList.Location = new System.Drawing.Point(12, 12);
            this.itemsList.MinimumSize = new System.Drawing.Size(50, 40);
            this.itemsList.MultiSelect = false;
            this.itemsList.Name = "itemsList";
            this.itemsList.ScrollButtonsPercentWidth = 13;
            this.itemsList.ShowCloseButton = false;
            this.itemsList.ShowLoadingIcon = false;
            this.itemsList.ShowOfflineIcon = false;
            this.itemsList.ShowP2POfflineIcon = null;
            this.itemsList.ShowPrintButton = false;
            this.itemsList.ShowSelectAllButton = false;
            this.itemsList.ShowStatusPanel = false;
            this.itemsList.ShowTrainingBackground = false;
            this.itemsList.Size = new System.Drawing.Size(776, 371);
            this.itemsList.SortDirections = ((System.Collections.Generic.List<QUAVORIX.FrontEnd.UserInterface.Interfaces.SortDirection>)(resources.GetObject("itemsList.SortDirections")));
            this.itemsList.TabIndex = 0;
            this.itemsList.Text = "posListBox1";
            this.itemsList.ListClick += new QUAVORIX.FrontEnd.UserInterface.Interfaces.ClickEvent(this.itemsList_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(12, 389);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(268, 74);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // confirmButton
            // 
            this.confirmButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.confirmButton.Location = new System.Drawing.Point(518, 389);
            this.confirmButton.Name = "confirmButton";
            this.confirmButton.Size = new System.Drawing.Size(268, 74);
            this.confirmButton.TabIndex = 4;
            this.confirmButton.Text = "Confirm";
            this.confirmButton.UseVisualStyleBackColor = true;
            this.confirmButton.Click += new System.EventHandler(this.confirmButton_Click);
            // 
            // SelectGiftForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 475);
            this.ControlBox = false;
            this.Controls.Add(this.confirmButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.itemsList);
            this.Name = "SelectGiftForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox itemsList;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button confirmButton;
    }
}
