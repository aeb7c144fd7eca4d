/*
 * Edits rows of ZWS_SETTINGS_PROFILES: the designer binds each text edit to one column through
 * dbController, and the additional_info column is handled here as a key/value grid. The column
 * holds a JSON object of string values, which the grid shows as one row per entry. dbController
 * raises LoadExtraRecordData when a record is shown, SaveExtraRecordData when it is written and
 * ClearExtraControls when the form is reset; each handler rebuilds the grid or reads it back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraGrid.Views.Grid;
using Valnotia.Diagnostic;
using Newtonsoft.Json;
using System.Linq;
using QUAVORIX.Utilities;

namespace Plugin.ZWebServiceSettingsProfiles.Admin.Forms
{
	public partial class ZWebServiceProfilesForm : FormBase
	{
		private QUAVORIXLabelControl quavorixLabelControlDescr;
		private DbTextEdit dbTextEditDescription;
		private QUAVORIXLabelControl quavorixLabelControlCode;
		private DbTextEdit dbTextEditCode;
		private GroupBox groupBoxCredentials;
		private QUAVORIXLabelControl quavorixLabelControlUrl;
		private DbTextEdit dbTextEditUrl;
		private QUAVORIXLabelControl lblPassword;
		private DbTextEdit txtPassword;
		private QUAVORIXLabelControl lblUsername;
		private DbTextEdit txtUsername;
		private QUAVORIXLabelControl quavorixLabelControlClientSecret;
		private DbTextEdit dbTextEditClientSecret;
		private QUAVORIXLabelControl quavorixLabelControlClientId;
		private DbTextEdit dbTextEditClientId;
		private GroupBox groupBoxAdditional;
		private QUAVORIXLabelControl lblAddInfo;
		private DevExpress.XtraGrid.GridControl quavorixGridControlAdditionalParameters;
		private GridView gridViewControlAdditionalParam;
		private BindingSource additionaParamsCollectionBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colKey;
		private DevExpress.XtraGrid.Columns.GridColumn colValue;
		public ZWebServiceProfilesForm()
		{
			this.InitializeComponent();
			// Binds an empty collection at start-up so a save before any record is loaded still
			// finds a collection to read.
			FillGridAdditionalParameters("");
		}
		private void FillGridAdditionalParameters(string additionalParameters)
		{
			// EndUpdate sits in finally so the grid resumes painting even if building the
			// collection throws.
			this.quavorixGridControlAdditionalParameters.BeginUpdate();
			
			try
			{
				this.quavorixGridControlAdditionalParameters.DataSource = null;

                this.quavorixGridControlAdditionalParameters.DataSource = GetAdditionalParamsFromString(additionalParameters);
            }
			finally
			{
				this.quavorixGridControlAdditionalParameters.EndUpdate();
			}
		}

        private AdditionaParamsCollection GetAdditionalParamsFromString(string additionalParameters)
        {
            const string FUNCNAME = "GetAdditionalParamsFromString";
            AdditionaParamsCollection addParamCol = new AdditionaParamsCollection();

            // A null or empty string yields an empty collection without parsing.
            if (!string.IsNullOrEmpty(additionalParameters))
            {
                try
                {
                    // Expects a JSON object such as {"a":"1","b":"2"}, which becomes two rows in
                    // that order; malformed JSON is traced and leaves the collection empty.
                    var additionaFromJson = JsonConvert.DeserializeObject<Dictionary<string, string>>(additionalParameters);

                    foreach (var item in additionaFromJson)
                    {
                        var param = new AdditionalParams();
                        param.Key = item.Key;
                        param.Value = item.Value;

                        addParamCol.Add(param);
                    }
                }
                catch (Exception ex)
                {
                    Trace.TrcException(FUNCNAME, ex);
                }
            }

            return addParamCol;
        }

        private String GetAdditionalParamsFromGrid()
        {
            const string FUNCNAME = "GetAdditionalParamsFromGrid";

            try
            {
                AdditionaParamsCollection allowedTags = this.quavorixGridControlAdditionalParameters.DataSource as AdditionaParamsCollection;

                // An empty grid is stored as an empty string rather than "{}", which loads back as
                // an empty grid.
                if(!allowedTags.Any())
                {
                    return string.Empty;
                }

                var dic = new Dictionary<string, string>();

                foreach (var add in allowedTags)
                {
                    // Rows without a key are dropped on save.
                    if (string.IsNullOrEmpty(add.Key))
                    {
                        continue;
                    }

                    // The indexer lets a repeated key overwrite rather than throw, so rows (a,1)
                    // and (a,2) save as {"a":"2"}.
                    dic[add.Key] = add.Value;
                }

                return JsonConvert.SerializeObject(dic);
            }
            catch (Exception ex)
            {
                // On any failure the column is saved as an empty string, so the grid's entries are
                // not written.
                Trace.TrcException(FUNCNAME, ex);

                return string.Empty;
            }
        }

        private void dbController_LoadExtraRecordData(DbDataRecord record)
		{
			string additionalParameters = SafeConvert.ToString(record["additional_info"]);
            FillGridAdditionalParameters(additionalParameters);
        }

		private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            // Replaces the whole column with the grid's current content.
            record["additional_info"] = GetAdditionalParamsFromGrid();
        }

		private void dbController_ClearExtraControls()
		{
			FillGridAdditionalParameters("");
		}

		protected override void Dispose(bool disposing)
		{
			// The components container holds the grid's binding source, so it is released with the
			// form.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
