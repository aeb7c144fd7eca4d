/*
 * Provides a form where the user picks a web-service settings profile from a combo box filled from
 * the zws_settings_profiles table. It also adds an extension that embeds that form's control into
 * another form. The database field the combo box works with is set only through FieldName. The
 * extension assigns it right after the injection creates the form.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using QUAVORIX.Admin.Components;
using Valnotia.Diagnostic;

namespace Plugin.ZWebServiceSettingsProfiles.Admin.Forms
{
    public partial class FieldHandlerBase : FormBase
    {
        #region CODE
        #region Properties
        /// <summary>
        /// Reads and writes the combo box's DbFieldName directly, so the form keeps no copy of its
        /// own.
        /// </summary>
        public string FieldName
        {
            get { return cmbWsProfile2.DbFieldName; }
            set { cmbWsProfile2.DbFieldName = value; }
        }
        #endregion

        #region Constructors
        public FieldHandlerBase()
        {
            InitializeComponent();
        }
        #endregion
        #endregion
    }
    public static class FormBaseExtensions
    {
        public static System.Windows.Forms.Control InjectZwsProfileControl(
            this FormBase receivingForm,
            string controlToBeInjectedName,
            string receivingControlName,
            string zWsProfileFieldName,
            out FieldHandlerBase injectingForm)
        {
            // A ref argument must be definitely assigned, so it starts as null, and InjectControl
            // may replace it with the created form.
            injectingForm = null;
            var controlToBeInjected = FormBase.InjectControl<FieldHandlerBase>(
                controlToBeInjectedName,
                receivingForm, receivingControlName, ref injectingForm);

            // The field name is applied only when a form came back; the returned control is passed
            // on either way.
            if (injectingForm != null)
            {
                injectingForm.FieldName = zWsProfileFieldName;
            }
            return controlToBeInjected;
        }
    }
}
