/*
 * Hooks every TextBox nested anywhere in a FormBase to one shared KeyPress handler, so that
 * pressing Enter runs the form's search. ManageENTERKeyAsSearchAction walks the form's control
 * tree once and attaches the handler. On each Enter press the handler climbs the Parent chain to
 * the nearest FormBase and calls ActionSearch.
 */
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Enables trigger of the search action when "Enter" key is pressed
    /// </summary>
    internal class EnterKeyManagement
    {
        public EnterKeyManagement() { }

        public void ManageENTERKeyAsSearchAction(FormBase form)
        {
            // No handlers are attached when toolbar search is off or the search grid is hidden.
            // Calling this again subscribes each TextBox a second time.
            if (!form.EnableToolbarSearch || form.HideSearchGrid) return;
            foreach (Control ctrl in form.Controls)
            {
                AddKeypressEventsRecursively(ctrl);
            }
        }

        private void AddKeypressEventsRecursively(Control ctrl)
        {
            if (ctrl is TextBox)
            {
                ctrl.KeyPress += new KeyPressEventHandler(GenericControl_SharedKeyPress);
            }
            if (ctrl.Controls != null)
            {
                foreach (Control c in ctrl.Controls)
                {
                    AddKeypressEventsRecursively(c);
                }
            }
        }

        private void GenericControl_SharedKeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress reports Enter as '\r'; every other key passes through untouched.
            if (e.KeyChar == '\r')
            {
                var possibleForm = sender as Control;

                while (possibleForm != null && !(possibleForm is FormBase))
                {
                    possibleForm = possibleForm.Parent;
                }
                if (possibleForm != null)
                {                   
                    FormBase form = possibleForm as FormBase;
                    if (form.EnableToolbarSearch)
                        form.ActionSearch();
                }
            }
        }
    }
}
