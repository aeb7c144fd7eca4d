using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Choice of the layer to copy the current layer of an enhanced keyboard to: the total (0)
    /// and layers 1 to 20, named with their labels, without the current one.
    /// SelectedDestinationLayer is -1 until a layer is chosen.
    /// </summary>
    public class CopyLayerForm : XtraForm
    {
        private const int LayerCount = 21;
        private ImageComboBoxEdit cbDestinationLayer;
        private QUAVORIXLabelControl lblDestinationLayer;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public int SelectedDestinationLayer
        {
            get { return cbDestinationLayer.EditValue is int layer ? layer : -1; }
        }

        public CopyLayerForm()
        {
            lblDestinationLayer = new QUAVORIXLabelControl { Location = new Point(8, 12), Size = new Size(120, 20), Text = Trl.T("Copy to layer") };
            cbDestinationLayer = new ImageComboBoxEdit { Location = new Point(136, 10), Size = new Size(200, 20) };
            btnOK = new SimpleButton { Location = new Point(152, 44), Size = new Size(88, 30), Text = Trl.T("OK"), DialogResult = DialogResult.OK };
            btnCancel = new SimpleButton { Location = new Point(248, 44), Size = new Size(88, 30), Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel };
            Controls.Add(lblDestinationLayer);
            Controls.Add(cbDestinationLayer);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(344, 82);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("Copy layer");
        }

        public void SetupForm(int currentLayer, DbDataTable layerParameters)
        {
            string[] names = new string[LayerCount];
            names[0] = Trl.T("Total");
            for (int i = 1; i < LayerCount; i++)
                names[i] = Trl.T("Layer {0}", i);
            if (layerParameters != null)
                foreach (DbDataRecord record in layerParameters)
                {
                    int layerNum = Convert.ToInt32(record["layer_num"]);
                    if (layerNum >= 0 && layerNum < LayerCount && !(record["label"] is DBNull))
                        names[layerNum] = Trl.T("Layer {0} - {1}", layerNum, record["label"].ToString());
                }
            cbDestinationLayer.Properties.Items.Clear();
            for (int i = 0; i < LayerCount; i++)
                if (i != currentLayer)
                    cbDestinationLayer.Properties.Items.Add(new ImageComboBoxItem(names[i], i, -1));
        }
    }
}
