/*
 * Contract for the main sale window: its list boxes and selling area, status flags, print button
 * states, key invalidation and translation, and layer and modality settings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface
{
    public interface ISaleForm
    {
        List<IPosListBox> GetListBoxes();
        IPosListBox GetCurrentLayerListBox();
        Rectangle GetSellingListArea();
        bool Online { set; }
        bool P2POnline { set; }
        bool Training { set;}
        bool RefreshingLocalDB { set; }
        void EnablePrintButtons(bool bill, bool receipt, bool invoice, bool mustPrint);

        void SetPrintButtons(bool billButton, bool receiptButton, bool invoiceButton);
        void Hide();
        void Show();
        void Refresh();
        void InvalidateKeys(object buttonType, object buttonParameter);
        /// <summary>
        /// TopMost, Hide, Show and Refresh share Form's signatures, so a Form subclass implements
        /// them without extra code.
        /// </summary>
        bool TopMost { get; set; }
        void TranslateKeys(int languageID,bool force);
        int Layer { get; set; }
        bool FakeModal { get; set; }
    }
}
