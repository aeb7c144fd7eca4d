/*
 * Edits credit card records stored in CREDIT_CARDS, with each editor bound to one column through
 * dbController.
 */
using System.Windows.Forms;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Server;

using QUAVORIX.SharedData;

namespace QUAVORIX.Admin
{
    public partial class CreditCardsForm : QUAVORIX.Admin.Components.FormBase
    {
        public CreditCardsForm()
        {
            // Creates and binds every editor; these fields stay null until this call runs.
            InitializeComponent();
        }
    }
}
