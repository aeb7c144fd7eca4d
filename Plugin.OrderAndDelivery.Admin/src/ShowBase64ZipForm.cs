/*
 * Utility form that turns a Base64 string holding a compressed object back into text. Pressing
 * Translate decodes the string, decompresses it and shows the result. The form's record toolbar
 * actions and search grid are turned off.
 */
using QUAVORIX.Admin;
using QUAVORIX.Compression;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using System;
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.Admin
{
    /// <summary>
    /// This form decodes a compressed Base64 string and shows its text.
    /// </summary>
    public partial class ShowBase64ZipForm : QUAVORIX.Admin.Components.FormBase
    {
        #region constructor

        public ShowBase64ZipForm()
        {
            InitializeComponent();
        }

        #endregion constructor

        #region events

        void btnTranslate_Click(object sender, EventArgs e)
        {
            // Any failure, such as invalid Base64, data that does not decompress, or an object
            // that is not a string, shows a translated error message in the text box instead.
            try
            {
                rbXml.Text = (string)CompressionHelper.DecompressObject(Convert.FromBase64String(edBase64Zip.Text));
            }
            catch (Exception)
            {
                rbXml.Text = Trl.T("Can't convert string");
            }
        }

        #endregion events
    }
}
