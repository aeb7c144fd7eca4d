/*
 * Extension methods that prepare a form for control injection: CheckTabControl moves the contents
 * of the form's pnlControls panel onto a tab page on first use, and both InjectControl overloads
 * run it before calling FormBase.InjectControl. Later calls find the existing tabControl and leave
 * the layout alone.
 */
using System.Drawing;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Plugin.Obrolix.Admin.Extensions
{
    public static class Extension
    {
        public static System.Windows.Forms.Control InjectControl<T>(this FormBase formBase, string controlToBeInjectedName, string receivingControlName, out T injectedForm) where T : FormBase, new()
        {
            injectedForm = null;
            CheckTabControl(formBase);
            T form = default(T);
            FormBase.InjectControl(controlToBeInjectedName, formBase, receivingControlName, ref form); 
            // Unlike the overload below, this one discards FormBase.InjectControl's return value
            // and returns the form written back through the ref argument.
            injectedForm = form;
            return injectedForm;
        }
        public static System.Windows.Forms.Control InjectControl<T>(this FormBase formBase, string controlToBeInjectedName, string receivingControlName) where T : FormBase, new()
        {
            CheckTabControl(formBase);
            T form = default(T);
            return FormBase.InjectControl(controlToBeInjectedName, formBase, receivingControlName, ref form);
        }
        public static void CheckTabControl(this FormBase formBase)
        {
            if (formBase.GetControlByName("pnlControls") is DevExpress.XtraEditors.PanelControl pnlControls)
            {
                XtraTabControl tabControl = formBase.GetControlByName("tabControl") as XtraTabControl;
                // Only the first call builds the tabs; later calls find tabControl by name and
                // skip, so repeated injections don't nest tab controls.
                if (tabControl == null)
                {
                    tabControl = new XtraTabControl
                    {
                        Location = new System.Drawing.Point(0, 0),
                        Name = "tabControl",
                        Size = pnlControls.Size,
                        TabIndex = 0,
                        Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right

                    };
                    XtraTabPage tabControlPage = new XtraTabPage
                    {
                        Name = "tabMain",
                        Size = new Size(683, 536),
                        Text = Trl.T("Main definitions"),
                    };
                    // Adding a control to the page removes it from pnlControls.Controls, so index
                    // 0 always holds the next child and the loop ends once the panel is empty.
                    while(pnlControls.Controls.Count > 0)
                    {
                        tabControlPage.Controls.Add(pnlControls.Controls[0]);
                    }
                    tabControl.TabPages.AddRange(new XtraTabPage[] { tabControlPage });
                    tabControl.SelectedTabPage = tabControlPage;
                    // The tab control becomes the panel's only child.
                    pnlControls.Controls.Add(tabControl);
                }
            }            
        }
    }
}
