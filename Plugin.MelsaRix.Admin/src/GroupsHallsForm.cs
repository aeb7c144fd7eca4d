/*
 * Edit form for GROUPS_HALLS records. Five text editors are bound through the inherited
 * dbController to CODE, DESCRIPTION and NOTES1 to NOTES3. The lookup lists id, code and
 * description ordered by code, and code and description search by equality. The form's properties
 * place it in the "Table service" ribbon group.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Plugin.MelsaRix.Admin
{
    public class GroupsHallsForm : FormBase
    {
        private IContainer components;
        private DbTextEdit dbteNotes1;
        private DbTextEdit dbteNotes2;
        private DbTextEdit dbteNotes3;
        private DbTextEdit dbteDescription;
        private DbTextEdit dbteCode;
        private ContextMenuStrip contextMenuStrip1;
        private Label lNotes;
        private Label label1;
        private Label lCode;

        public GroupsHallsForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the components container, which owns the context menu.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dbteNotes1 = new DbTextEdit();
            this.dbteNotes2 = new DbTextEdit();
            this.dbteNotes3 = new DbTextEdit();
            this.dbteDescription = new DbTextEdit();
            this.dbteCode = new DbTextEdit();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.lCode = new Label();
            this.label1 = new Label();
            this.lNotes = new Label();
            ((ISupportInitialize)this.pnlControls).BeginInit();
            this.pnlControls.SuspendLayout();
            ((ISupportInitialize)this.dbteCode.Properties).BeginInit();
            ((ISupportInitialize)this.dbteDescription.Properties).BeginInit();
            ((ISupportInitialize)this.dbteNotes3.Properties).BeginInit();
            ((ISupportInitialize)this.dbteNotes2.Properties).BeginInit();
            ((ISupportInitialize)this.dbteNotes1.Properties).BeginInit();
            this.SuspendLayout();
            this.pnlControls.Controls.Add((Control)this.lNotes);
            this.pnlControls.Controls.Add((Control)this.label1);
            this.pnlControls.Controls.Add((Control)this.lCode);
            this.pnlControls.Controls.Add((Control)this.dbteNotes1);
            this.pnlControls.Controls.Add((Control)this.dbteNotes2);
            this.pnlControls.Controls.Add((Control)this.dbteNotes3);
            this.pnlControls.Controls.Add((Control)this.dbteDescription);
            this.pnlControls.Controls.Add((Control)this.dbteCode);
            this.dbController.DbTableName = "GROUPS_HALLS";
            this.dbController.SearchStatement = new string[3]
            {
                "select id, code, description",
                "from groups_halls",
                "order by code"
            };
            this.dbteCode.DbController = this.dbController;
            this.dbteCode.DbFieldName = "CODE";
            this.dbteCode.Location = new Point(95, 44);
            this.dbteCode.Name = "dbteCode";
            this.dbteCode.Properties.Buttons.AddRange(new EditorButton[1]
            {
                new EditorButton()
            });
            this.dbteCode.SearchMode = DbSearchMode.Equal;
            this.dbteCode.Size = new Size(138, 20);
            this.dbteCode.TabIndex = 1;
            this.dbteDescription.DbController = this.dbController;
            this.dbteDescription.DbFieldName = "DESCRIPTION";
            this.dbteDescription.Location = new Point(96, 85);
            this.dbteDescription.Name = "dbteDescription";
            this.dbteDescription.Properties.Buttons.AddRange(new EditorButton[1]
            {
                new EditorButton()
            });
            this.dbteDescription.SearchMode = DbSearchMode.Equal;
            this.dbteDescription.Size = new Size(338, 20);
            this.dbteDescription.TabIndex = 2;
            this.dbteNotes3.DbController = this.dbController;
            this.dbteNotes3.DbFieldName = "NOTES3";
            this.dbteNotes3.Location = new Point(96, 230);
            this.dbteNotes3.Name = "dbteNotes3";
            this.dbteNotes3.Properties.Buttons.AddRange(new EditorButton[1]
            {
                new EditorButton()
            });
            this.dbteNotes3.Size = new Size(338, 20);
            this.dbteNotes3.TabIndex = 5;
            this.dbteNotes2.DbController = this.dbController;
            this.dbteNotes2.DbFieldName = "NOTES2";
            this.dbteNotes2.Location = new Point(95, 194);
            this.dbteNotes2.Name = "dbteNotes2";
            this.dbteNotes2.Properties.Buttons.AddRange(new EditorButton[1]
            {
                new EditorButton()
            });
            this.dbteNotes2.Size = new Size(338, 20);
            this.dbteNotes2.TabIndex = 4;
            this.dbteNotes1.DbController = this.dbController;
            this.dbteNotes1.DbFieldName = "NOTES1";
            this.dbteNotes1.Location = new Point(96, 158);
            this.dbteNotes1.Name = "dbteNotes1";
            this.dbteNotes1.Properties.Buttons.AddRange(new EditorButton[1]
            {
                new EditorButton()
            });
            this.dbteNotes1.Size = new Size(338, 20);
            this.dbteNotes1.TabIndex = 3;
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(61, 4);
            this.lCode.AutoSize = true;
            this.lCode.ForeColor = Color.Blue;
            this.lCode.Location = new Point(35, 47);
            this.lCode.Name = "lCode";
            this.lCode.Size = new Size(39, 13);
            this.lCode.TabIndex = 0;
            this.lCode.Text = "Codice";
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Blue;
            this.label1.Location = new Point(13, 88);
            this.label1.Name = "label1";
            this.label1.Size = new Size(61, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Descrizione";
            this.lNotes.AutoSize = true;
            this.lNotes.Location = new Point(44, 161);
            this.lNotes.Name = "lNotes";
            this.lNotes.Size = new Size(30, 13);
            this.lNotes.TabIndex = 0;
            this.lNotes.Text = "Note";
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.ClientSize = new Size(974, 601);
            this.MenuText = "Gruppi sale";
            this.Name = "GroupsHallsForm";
            this.RelativeItemTypeName = "HallDesignForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Table service";
            this.RibbonPageName = "Shops";
            this.Text = "Gruppi sale";
            this.Controls.SetChildIndex(pnlControls, 0);
            ((ISupportInitialize)this.pnlControls).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            ((ISupportInitialize)this.dbteCode.Properties).EndInit();
            ((ISupportInitialize)this.dbteDescription.Properties).EndInit();
            ((ISupportInitialize)this.dbteNotes3.Properties).EndInit();
            ((ISupportInitialize)this.dbteNotes2.Properties).EndInit();
            ((ISupportInitialize)this.dbteNotes1.Properties).EndInit();
            this.ResumeLayout(false);
        }
    }
}
