/*
 * Choice-list form that tolerates parameters without cell lines and exposes its inherited list box
 * to callers; Dispose releases the component container only when one was created.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace QUAVORIX.FrontEnd
{
    public class CustomAttributesForm : ChoiceListForm
    {
        private System.ComponentModel.IContainer components = null;

        public CustomAttributesForm()
        {
        }

        public void SetupForm(ChoiceListParameters p)
        {
            // A null cell-line list is replaced on the caller's own parameter object before the
            // base setup runs.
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
