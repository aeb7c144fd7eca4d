/*
 * Extension methods for the admin form base that put a form's content into tabs before another
 * form's control is injected. InjectControl first runs CheckTabControl, which moves the children
 * of the panel named pnlControls onto a new tabMain page inside a new tab control. It then calls
 * the static FormBase.InjectControl with the names, the form and a null reference of type T, and
 * returns that call's result.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace Plugin.Renranix.Admin.Extensions
{
    public static class Extension
    {
        ///     This method injecting an object of type T and placing it into a fixed position (*receivingControlName*)   
        public static Control InjectControl<T>(this QUAVORIX.Admin.Components.FormBase formBase, string controlToBeInjectedName, string receivingControlName) where T : QUAVORIX.Admin.Components.FormBase, new()
        {
            // Runs first so the tab control and its tabMain page exist before the static injection
            // is called.
            formBase.CheckTabControl();

            T injected = null;
            return QUAVORIX.Admin.Components.FormBase.InjectControl(controlToBeInjectedName, formBase, receivingControlName, ref injected);
        }

        ///  This method check if there is at least one TabControl (XtraTabControl) and creates its for "tabMain" one   
        public static void CheckTabControl(this QUAVORIX.Admin.Components.FormBase formBase)
        {

            if (formBase.GetControlByName("pnlControls") is PanelControl pnlControls)
            {

                // A form that already has a control named tabControl is left unchanged, so calling
                // this again adds no second tab control.
                if (!(formBase.GetControlByName("tabControl") is XtraTabControl tabControl))
                {
                    tabControl = new XtraTabControl
                    {
                        Location = new System.Drawing.Point(0, 0),
                        Name = "tabControl",
                        Size = pnlControls.Size,
                        TabIndex = 0,
                        Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
                    };

                    XtraTabPage mainTab = new XtraTabPage
                    {
                        Name = "tabMain",
                        Size = new System.Drawing.Size(683, 536),
                        Text = Trl.T("Main definitions")
                    };

                    // Adding a control to mainTab removes it from pnlControls, so index 0 always
                    // points at the next remaining child. The loop ends once the panel is empty,
                    // and the children keep their original order.
                    while (pnlControls.Controls.Count > 0)
                    {
                        mainTab.Controls.Add(pnlControls.Controls[0]);
                    }

                    tabControl.TabPages.AddRange(new XtraTabPage[] { mainTab });
                    tabControl.SelectedTabPage = mainTab;

                    // The tab control, sized to the now-empty panel and anchored on all four
                    // sides, becomes the panel's only child.
                    pnlControls.Controls.Add(tabControl);
                }
            }
        }




    }
}
