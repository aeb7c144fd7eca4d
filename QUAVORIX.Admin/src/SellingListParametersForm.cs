using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The list box properties of the selling list, with the choice of its font on top: every
    /// change is applied to the list at once, as in PosListBoxPropertiesForm.
    /// </summary>
    public class SellingListParametersForm : PosListBoxPropertiesForm
    {
        private readonly FontEdit edFont;
        private PosListBox listBox;

        public SellingListParametersForm()
        {
            edFont = new FontEdit { Dock = DockStyle.Top, Name = "edFont", ToolTip = Trl.T("Font") };
            edFont.EditValueChanged += edFont_EditValueChanged;
            Controls.Add(edFont);
            Height += edFont.Height;
        }

        public DialogResult GetListboxProperties(Point startupPosition, PosListBox list, DbDataRecord skinRecord)
        {
            listBox = null;
            edFont.EditValue = list.Font.Name;
            listBox = list;
            return GetPosListBoxProperties(startupPosition, list, skinRecord);
        }

        private void edFont_EditValueChanged(object sender, EventArgs e)
        {
            string name = Convert.ToString(edFont.EditValue);
            if (listBox == null || string.IsNullOrEmpty(name))
                return;
            listBox.Font = new Font(name, listBox.Font.Size, listBox.Font.Style);
            listBox.Refresh();
        }
    }
}
