using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// This class is the replacement for the formerly DbField usercontrol.
    /// </summary>
    public class DbFieldRepository : Control, IDbControl
    {
        private DbController controller;
        private string dbFieldName;
        private object controlValue;
        private bool nullable;
        private Label label;
        private QUAVORIXLabelControl labelControl;
        private DbSearchMode searchMode;

        /// <summary>
        /// The red background and the field name painted by OnPaint make this placeholder easy to
        /// spot on a form.
        /// </summary>
        public DbFieldRepository()
        {
            this.BackColor = Color.Red;
        }
        #region FrontEnd

        /// <summary>
        /// Rappresenta l'oggetto DbController che si occupa di restituire il valore del 
        /// parametro nelle diverse situazioni.
        /// </summary>
        [Category("QUAVORIX Admin")]
        public DbController DbController
        {
            get { return controller; }
            set { controller = value; }
        }

        /// <summary>
        /// Nome del campo del database relativo al parametro di riferimento 
        /// rappresentato da questo controllo. Utilizzato dall'oggetto DbController 
        /// per determinare il valore di questo campo.
        /// </summary>
        [Category("QUAVORIX Admin")]
        public string DbFieldName { get => dbFieldName; set { if (value != null) { dbFieldName = value.ToUpper(); } } }
        /// <summary>
        /// Restituisce il valore del parametro.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DbValue
        {
            get
            {
                // An unset value reads as DBNull, never null.
                if (controlValue == null)
                {
                    return DBNull.Value;
                }

                return controlValue;
            }

            set
            {
                // Enum values are stored as their Int32 value, so a member with value 3 is stored
                // as 3. The event below still receives the original enum value.
                if (value is Enum)
                {
                    controlValue = Convert.ToInt32(value);
                }
                else
                {
                    controlValue = value;
                }

                // Raised on every assignment, even when the new value equals the old one.
                if (OnFieldChanged != null)
                {
                    OnFieldChanged(DbFieldName, value);
                }
            }
        }
        [Browsable(false)]
        public object DbDefaultValue
        {
            get
            {
                return null;
            }
        }
        [Browsable(false)]
        public string SearchValue
        {
            // Always null, so this control adds no search value whatever SearchMode is.
            get { return null; }
        }

        [Browsable(false)]
        public Control Control { get { return this; } }

        /// <summary>
        /// Stabilisce se il valore del parametro può essere assente o meno.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Nullable
        {
            get { return nullable; }
            set { nullable = value; }
        }

        [DefaultValue(null)]
        public Label Label { get => label; set => label = value; }
        [Category("QUAVORIX Admin"), DefaultValue(null)]
        public QUAVORIXLabelControl LabelControl
        {
            get
            {
                return labelControl;
            }
            set
            {
                labelControl = value;
                // Setting a LabelControl clears Label, the same as in DbDateEdit.
                Label = null;
            }
        }
        /// <summary>
        /// Rappresenta il criterio usato di default dalla funzione SearchValue
        /// </summary>
        [Category("QUAVORIX Admin"), DefaultValue(DbSearchMode.None)]
        public DbSearchMode SearchMode { get => searchMode; set => searchMode = value; }
        /// <summary>
        /// Evento scaturito in caso di modifica del valore del controllo.
        /// </summary>
        [Category("QUAVORIX Admin")]
        public event FieldChanged OnFieldChanged;

        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Draws the field name at the top-left corner in black, using the control's font.
            e.Graphics.DrawString(this.DbFieldName, this.Font, Brushes.Black, 0, 0);
        }
    }
}
