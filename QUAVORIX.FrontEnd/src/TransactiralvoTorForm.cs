/*
 * Choice-list form whose setup accepts parameters lacking cell lines and whose inherited list box
 * is reachable from outside; Dispose frees the component container if it exists, then defers to
 * the base.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd
{
    public class TransactiralvoTorForm : ChoiceListForm
    {
        private System.ComponentModel.IContainer components = null;

        public TransactiralvoTorForm()
        {
        }

        public void SetupForm(ChoiceListParameters p)
        {
            // Writes an empty list into the passed parameters themselves, so later reads of
            // p.CellLines also see it.
            if (p.CellLines == null)
                p.CellLines = new List<ChoiceListLine>();

            base.SetupForm(p);
        }

        public PosListBox LbList
        {
            get { return base.lbList; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
