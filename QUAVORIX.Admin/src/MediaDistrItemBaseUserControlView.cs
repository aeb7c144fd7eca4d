/*
 * Provides a WinForms list-item view with Load and Delete buttons and a media panel, and connects
 * it to a presenter. A subclass supplies the presenter through CreatePresenter, and Initialize
 * then forwards the presenter's load, create, change and delete events to the parent container
 * presenter and shows its notifications in a message box. Button clicks and the extra-record load,
 * save and delete calls go straight to the presenter, so Initialize must run before any of them.
 */
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;


namespace QUAVORIX.Admin
{
    public class MediaDistrItemBaseUserControlView : UserControl, IListableItemView
    {
        /// <summary>
        /// Set only by the model-taking constructor; with the parameterless one it stays null and
        /// IsEmpty would throw.
        /// </summary>
        protected IListableItemModel _model;
        protected IListableItemPresenter _presenter;
        private IContainer components;
        protected DevExpress.XtraEditors.PanelControl pnlMedia;
        protected DevExpress.XtraEditors.SimpleButton btnDelete;
        protected DevExpress.XtraEditors.SimpleButton btnLoad;

        /// <summary>
        /// Explicit implementations pass the interface members through to the control's own Click,
        /// Location, Size and BorderStyle.
        /// </summary>
        event EventHandler IListableItemView.Click
        {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        Point IListableItemView.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        Size IListableItemView.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        BorderStyle IListableItemView.BorderStyle
        {
            get { return this.BorderStyle; }
            set { this.BorderStyle = value; }
        }

        public bool IsEmpty
        {
            get { return _model.IsEmpty; }
        }

        public MediaDistrItemBaseUserControlView()
        {
            InitializeComponent();
            Globals.TranslateForm(this);
        }

        public MediaDistrItemBaseUserControlView(IListableItemModel model) : this()
        {
            _model = model;
        }

        public Control MediaContainer
        {
            get { return this.pnlMedia; }
        }

        public List<IDbControl> DbControls
        {
            // Searches only direct children of this control, not controls nested inside panels
            // such as pnlMedia.
            get { return this.Controls.OfType<IDbControl>().Where(x => x != null).ToList(); }
        }

        public void Initialize(IListableContainerPresenter parentPresenter)
        {
            // The base CreatePresenter returns null, so a subclass must override it or the
            // subscriptions below fail.
            _presenter = CreatePresenter(this, _model);
            // Handlers are attached before _presenter.Initialize so events raised during
            // initialization still reach the parent.
            _presenter.OnLoadEvent += (s, m) =>
            {
                parentPresenter.LoadItem(this);
            };
            _presenter.OnCreateEvent += (s, m) =>
            {
                parentPresenter.CreateItem(this);
            };
            _presenter.OnChangeEvent += (s, m) =>
            {
                parentPresenter.ChangeItem(this);
            };
            _presenter.OnDeleteEvent += (s, m) =>
            {
                parentPresenter.Remove(this);
            };
            _presenter.OnNotifyEvent += (s, m) =>
            {
                // Each notification carries its own text, caption, buttons and icon.
                QUAVORIXMessageBox.Show(this, m.Text, m.Caption, m.Buttons, m.Icon);
            };
            _presenter.Initialize();
        }

        protected virtual IListableItemPresenter CreatePresenter(IListableItemView view, IListableItemModel model)
        {
            return null;
        }

        /// <summary>
        /// These three calls need _presenter, which exists only after Initialize.
        /// </summary>
        public void LoadExtraRecordData(DbDataRecord dataRecord)
        {
            _presenter.LoadExtraRecord(dataRecord);
        }

        public void SaveExtraRecordData(DbDataRecord dataRecord)
        {
            _presenter.SaveExtraRecordData(dataRecord);
        }

        public void DeleteExtraRecordData(DbDataRecord dataRecord)
        {
            _presenter.DeleteExtraRecordData(dataRecord);
        }

        public void AddMediaContainerControl(Control control)
        {
            // The control is added to the panel's collection, so the parent assignment after it
            // finds the parent already set.
            MediaContainer.Controls.Add(control);
            control.Parent = MediaContainer;
        }

        /// <summary>
        /// Load and Delete only delegate; the presenter decides what happens and signals back
        /// through its events.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            _presenter.Load();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            _presenter.Delete();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The media panel is anchored top-right and the buttons bottom-left, so resizing the item
        /// keeps them at opposite corners.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMedia = new DevExpress.XtraEditors.PanelControl();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
            ((ISupportInitialize)(this.pnlMedia)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMedia
            // 
            this.pnlMedia.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pnlMedia.Location = new Point(425, 11);
            this.pnlMedia.Name = "pnlMedia";
            this.pnlMedia.Size = new Size(117, 94);
            this.pnlMedia.TabIndex = 8;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDelete.Appearance.Options.UseTextOptions = true;
            this.btnDelete.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.btnDelete.Location = new Point(124, 73);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(110, 32);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnLoad.Appearance.Options.UseTextOptions = true;
            this.btnLoad.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.btnLoad.Location = new Point(8, 73);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new Size(110, 32);
            this.btnLoad.TabIndex = 9;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            // 
            // MediaDistrItemBaseUserControlView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlMedia);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnLoad);
            this.Name = "MediaDistrItemBaseUserControlView";
            this.Size = new Size(550, 115);
            ((ISupportInitialize)(this.pnlMedia)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
