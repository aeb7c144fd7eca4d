/*
 * Contract for a disposable modal keypad dialog: configure it with SetupForm, show it, then read
 * StringResult or ObjectResult.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.SharedClasses
{
    public interface IAlphaKeypadForm: IDisposable
    {
        void SetupForm(KeypadParameters parameters);
        DialogResult ShowDialog();
        DialogResult ShowDialog(Form parentForm);
        string StringResult { get;}
        object ObjectResult { get;  set; }
    }
}
