/*
 * Edits ABC_AREAS rows through the inherited dbController, which binds code, description, default
 * abc, scroll mode, borders and visibility criteria by field name. Background colour and margin
 * are not bound editors: the picker and spin edit copy their values into the dbBackground and
 * dbMargin field repositories, which carry BACKGROUND_COLOR and MARGIN. Changing the visibility
 * criterion sets a SQL macro and refills the default-abc list. Each search adds a READONLY column
 * worked out from the operator's visibility.
 */
using QUAVORIX.Admin.Components;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using QUAVORIX.Utilities;
using QUAVORIX.DbUpdate;
using QUAVORIX.DbHelper;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Extensions;
using DevExpress.XtraLayout;

namespace QUAVORIX.Admin
{
    #region Forms
    public partial class AbcAreasForm : FormBase
    {
        /// <summary>
        /// The Delete button is added after InitializeComponent, so it sits after the designer's
        /// buttons on the colour picker; recent colours come from Admin.CustomColors.
        /// </summary>
        public AbcAreasForm()
        {
            InitializeComponent();

            var deleteButton = new EditorButton(ButtonPredefines.Delete);

            deleteButton.Click += new EventHandler(DeleteButton_Click);

            cpeBackground.Properties.Buttons.Add(deleteButton);

            cpeBackground.SetRecentColors(Admin.CustomColors);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Clears the stored colour to NULL; setting the picker to Transparent raises
            // ColorChanged, which stores NULL for a transparent colour.
            dbBackground.DbValue = DBNull.Value;
            cpeBackground.Color = System.Drawing.Color.Transparent;
        }
        private void CpeBackground_ColorChanged(object sender, EventArgs e)
        {
            // Keeps only the low 24 bits, so the stored value is RGB with alpha dropped; e.g.
            // opaque red 0xFFFF0000 is saved as 0xFF0000. Transparent and Empty are saved as NULL.
            dbBackground.DbValue = cpeBackground.Color.A == 0 ? DBNull.Value : cpeBackground.Color.ToArgb() & 0xffffff;
        }

        /// <summary>
        /// Resets the values the bound editors do not cover. Empty has alpha 0, so if ColorChanged
        /// fires it stores NULL again.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            dbBackground.DbValue = DBNull.Value;
            dbMargin.DbValue = DBNull.Value;
            cpeBackground.Color = System.Drawing.Color.Empty;
        }

        /// <summary>
        /// Example: a stored 0xFF0000 gives an int with alpha 0; forcing alpha to 255 yields opaque
        /// red. A NULL value leaves the picker unchanged.
        /// </summary>
        private void AbcAreasForm_SizeChanged(object sender, EventArgs e)
        {
            if (dbBackground.DbValue == DBNull.Value)
            {
                return;
            }

            // The stored value has no alpha byte, so the colour is made opaque before the editor
            // shows it.
            cpeBackground.Color = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(Convert.ToInt32(dbBackground.DbValue)));
        }

        /// <summary>
        /// When a loaded value is missing, it falls back to Transparent, and the resulting
        /// ColorChanged then keeps NULL.
        /// </summary>
        private void dbBackground_OnFieldChanged(string fieldName, object fieldValue)
        {
            cpeBackground.Color = ColorsHelper.GetSavedOrDefault(
                fieldValue,
                System.Drawing.Color.Transparent
                );
        }

        /// <summary>
        /// The designer limits the spinner to whole numbers from 0 to 10.
        /// </summary>
        private void seMargin_EditValueChanged(object sender, EventArgs e)
        {
            dbMargin.DbValue = seMargin.EditValue;
        }

        private void DbMargin_OnFieldChanged(string fieldName, object fieldValue)
        {
            seMargin.EditValue = fieldValue;
        }

        /// <summary>
        /// Only the child filter is used. It fills !!AbcAreasVisibilityFilter in cbDefaultAbc's
        /// SQL, so the list has to be refilled for the new criterion to take effect.
        /// </summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            string tableFilter, childFilter, readOnlyFilter;
            VisibilityAnalyser.PrepareVisibilityMacros(
                SafeConvert.ToString(cbVisibilityCriteria.DbValue),
                out tableFilter,
                out childFilter,
                out readOnlyFilter
                );

            SqlParser.AddMacro(
                "AbcAreasVisibilityFilter",
                childFilter
                );

            cbDefaultAbc.FillComboBox();
        }

        /// <summary>
        /// READONLY is '0' for rows matching the operator's read-write visibilities and '1'
        /// otherwise; an empty filter adds no column.
        /// </summary>
        private void dbController_CustomizeSearch(SqlParser sql)
        {
            //  Evaluate ReadOnly status
            string filterReadOnly = VisibilityAnalyser.GetCompatibleVisibilitiesReadWrite(SafeConvert.ToString(Globals.Operator["visibility_criteria_id"])).Replace("AND ", "");
            if (!string.IsNullOrEmpty(filterReadOnly))
            {
                sql.Fields.Add("CAST(CASE WHEN(" + filterReadOnly + ") THEN '0' ELSE '1' END AS VARCHAR(1)) AS READONLY");
            }
        }
    }
    #endregion
}
