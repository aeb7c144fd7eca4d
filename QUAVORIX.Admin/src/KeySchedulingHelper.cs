/*
 * Builds and manages a vertical stack of scheduling group boxes on a host panel. Each group holds
 * a from-date, a function combo, two parameter combos and a key text memo for one dated key
 * setting. Groups are created either one at a time by CreateSchedulingGroup or in bulk by
 * SetButtonScheduling from a record's scheduling table. They are read back by zero-based index
 * through the Get methods, which map index n to the group named grpScheduling_(n+1), so group
 * names must stay numbered 1 to N without gaps. Picking a function runs FunctionChanged, which
 * decides which parameter control is shown and enabled. The matching KeyType and any data combos
 * created for the group live in a GroupDetails object on the group's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    internal class KeySchedulingHelper
    {
        /// <summary>
        /// Per-group state kept on the GroupBox Tag; the event handlers recover it from the
        /// sender's parent group.
        /// </summary>
        class GroupDetails
        {
            /// <summary>
            /// The KeyType whose FunctionNum matches the selected function; FunctionChanged
            /// replaces it through a ref parameter, and if no KeyType matches, the previous value
            /// is kept.
            /// </summary>
            public KeyType GroupKeyData;
            /// <summary>
            /// Data combos created for this group, one per distinct fill SQL, so switching back to
            /// a function with the same SQL reuses the existing control instead of adding another
            /// one on top of the parameter combo.
            /// </summary>
            public List<IDbControl> GroupSearchCombos = new List<IDbControl>();
        }
     
        private readonly KeyboardConfig configurator;
        /// <summary>
        /// Host whose GroupBox children are the scheduling groups; every lookup, count and removal
        /// in this class scans its Controls collection.
        /// </summary>
        private readonly Control pnlSchedulingDetails;
        
        /// <summary>
        /// Outer size of each group; its height is also the distance later groups move up when one
        /// is deleted.
        /// </summary>
        private Size SchedulingGroupSize;
        private Size labelSize;
        private Size comboSize;
        private Size textSize;
        
        /// <summary>
        /// Captions copied from the owning form's labels so that each group's rows carry the same
        /// labels as the main key editor.
        /// </summary>
        private readonly string functionText;
        private readonly string parameterText;
        private readonly string parameter2Text;
        private readonly string keyTextText;
        
        /// <summary>
        /// Variant for the first designer form; fields must be assigned before CalculateSizes,
        /// which reads the panel width.
        /// </summary>
        public KeySchedulingHelper(KeyDesignerForm mainForm)
        {
            configurator = mainForm.Configurator;
            pnlSchedulingDetails = mainForm.pnlSchedulingDetails;
            functionText = mainForm.lblCurrentFunction.Text;
            parameterText = mainForm.lblCurrentParameter.Text;
            parameter2Text = mainForm.lblParameter2.Text;
            keyTextText = mainForm.lblButtonText.Text;
            CalculateSizes();
        }
        
        /// <summary>
        /// Same wiring for the layout-control based designer form, taking captions from its layout
        /// items.
        /// </summary>
        public KeySchedulingHelper(KeyDesigner2Form mainForm)
        {
            configurator = mainForm.Configurator;
            pnlSchedulingDetails = mainForm.spScheduling;
            functionText = mainForm.lciCurrentFunction.Text;
            parameterText = mainForm.lciCurrentParameter.Text;
            parameter2Text = mainForm.lciParameter2.Text;
            keyTextText = mainForm.lcgKeyText.Text;
            CalculateSizes();
        }

        /// <summary>
        /// Derives control sizes from the panel width, capped at 650. Example: a 800-wide panel
        /// gives 650, then 650-100-5 = 545, so labels are 136 wide and combos and memo are 409
        /// wide. A 400-wide panel gives 390 → 285, so labels are 71 and combos 214.
        /// </summary>
        private void CalculateSizes()
        {
            int width = Math.Min(650, pnlSchedulingDetails.Width - 10);
            SchedulingGroupSize = new Size(width, 200);
            width -= 5 * 20;
            width -= 5;
            labelSize = new Size(width / 4, 20);
            comboSize = new Size(width - labelSize.Width, 20);
            textSize = new Size(comboSize.Width, 80);
        }
        
        /// <summary>
        /// Places a new group 5 pixels below the lowest existing group, or at 5 when there are
        /// none. It returns through newGroupIndex the group count plus one, so the first group is
        /// number 1.
        /// </summary>
        private Point GetNextSchedulingGroupLocation(out int newGroupIndex)
        {
            int lastBottom = 5;
            newGroupIndex = 1;
            foreach (Control gb in pnlSchedulingDetails.Controls)
            {
                if (gb is GroupBox)
                {
                    newGroupIndex++;
                    if (gb.Bottom + 5 > lastBottom)
                        lastBottom = gb.Bottom + 5;
                }
            }
            return new Point(5, lastBottom);
        }
        
        /// <summary>
        /// Each group has one memo, so the first MemoEdit found is the key text editor; returns
        /// null when none is present.
        /// </summary>
        private MemoEdit GetGroupMemoEdit(GroupBox grp)
        {
            foreach (Control c in grp.Controls)
            {
                if (c is MemoEdit)
                    return c as MemoEdit;
            }
            return null;
            
        }
        
        /// <summary>
        /// Lookup is by name prefix rather than by full name, so it still works after
        /// btnDelete_Click renames the group but not its children.
        /// </summary>
        private DbComboBox GetGroupFunctionsCombo(GroupBox grp)
        {
            foreach (Control c in grp.Controls)
            {
                if (c is DbComboBox && c.Name.StartsWith("cbFunctions_"))
                    return c as DbComboBox;
            }
            return null;
        }
        
        /// <summary>
        /// "cbParameter2_" does not start with "cbParameter_", because the character after
        /// "cbParameter" differs, so this never returns the second parameter combo.
        /// </summary>
        private DbComboBox GetGroupParameterCombo(GroupBox grp)
        {
            foreach (Control c in grp.Controls)
            {
                if (c is DbComboBox && c.Name.StartsWith("cbParameter_"))
                    return c as DbComboBox;
            }
            return null;
        }
        
        private DbComboBox GetGroupParameter2Combo(GroupBox grp)
        {
            foreach (Control c in grp.Controls)
            {
                if (c is DbComboBox && c.Name.StartsWith("cbParameter2_"))
                    return c as DbComboBox;
            }
            return null;
        }
        
        private DbDateEdit GetGroupDateEdit(GroupBox grp)
        {
            foreach (Control c in grp.Controls)
            {
                if (c is DbDateEdit)
                    return c as DbDateEdit;
            }
            return null;
        }
        
        /// <summary>
        /// Adds a new group below the existing ones and fills it with five rows: date, function,
        /// parameter, parameter 2 and text. Each row's top is the previous row's top plus its
        /// height plus 5. Returns the group so callers can fill its editors.
        /// </summary>
        public GroupBox CreateSchedulingGroup() {
       		int idx;
       		Point point = GetNextSchedulingGroupLocation(out idx);
       		GroupBox gb = new GroupBox();
       		gb.Location = point;
       		gb.Name = "grpScheduling_" + idx.ToString();
       		gb.Size = SchedulingGroupSize;
       		gb.Parent = pnlSchedulingDetails;
       		pnlSchedulingDetails.Controls.Add(gb);
       		
       		int nextTop = 10;
       		
       		// date
            QUAVORIXLabelControl lblGroupDate = new QUAVORIXLabelControl();
            lblGroupDate.Location = new Point(5, nextTop);
            lblGroupDate.Size = labelSize;
            lblGroupDate.Text = Trl.T("From date");
            lblGroupDate.Parent = gb;
            gb.Controls.Add(lblGroupDate);
            DbDateEdit dtGroupDate = new DbDateEdit();
            dtGroupDate.Name = "edFromDate_" + idx.ToString();
            dtGroupDate.Properties.DisplayFormat.FormatString = "d";
            dtGroupDate.Properties.DisplayFormat.FormatType = FormatType.DateTime;
	        dtGroupDate.Location = new Point(lblGroupDate.Right, nextTop);
            dtGroupDate.Properties.EditFormat.FormatString = "d";
            dtGroupDate.Properties.EditFormat.FormatType = FormatType.DateTime;
            dtGroupDate.Size = new Size(100, comboSize.Height);
            dtGroupDate.Parent = gb;
            gb.Controls.Add(dtGroupDate);
            nextTop += dtGroupDate.Height + 5;

            // functions
            QUAVORIXLabelControl lblGroupFunction = new QUAVORIXLabelControl();
            lblGroupFunction.Location = new Point(5, nextTop);
            lblGroupFunction.Size = labelSize;
            lblGroupFunction.Text = functionText;
            lblGroupFunction.Parent = gb;
            gb.Controls.Add(lblGroupFunction); 
            DbComboBox cbGroupFunction = new DbComboBox();
            cbGroupFunction.Name = "cbFunctions_" + idx.ToString();
            cbGroupFunction.Location = new Point(lblGroupFunction.Right, nextTop);
            cbGroupFunction.Size = comboSize;
            cbGroupFunction.LabelControl = lblGroupFunction;
            cbGroupFunction.Properties.Items.Clear();
            // Item values are the FunctionNum of each KeyType, which FunctionChanged converts back
            // from EditValue to find the matching KeyType.
            foreach (KeyType kt in configurator.KeyParameters)
            {
                cbGroupFunction.Properties.Items.Add(new ImageComboBoxItem(kt.FunctionDescription, kt.FunctionNum));
            }
            cbGroupFunction.Parent = gb;
            // Only the function and first parameter combos get selection handlers; the second
            // parameter combo has none.
            cbGroupFunction.SelectedIndexChanged += cbFuncs_SelectedIndexChanged;
            gb.Controls.Add(cbGroupFunction);
            nextTop += cbGroupFunction.Height + 5;

            // parameters
            QUAVORIXLabelControl lblGroupParameter = new QUAVORIXLabelControl();
            lblGroupParameter.Location = new Point(5, nextTop);
            lblGroupParameter.Size = labelSize;
            lblGroupParameter.Text = parameterText;
            lblGroupParameter.Parent = gb;
            gb.Controls.Add(lblGroupParameter);
            DbComboBox cbGroupParameter = new DbComboBox();
            cbGroupParameter.Name = "cbParameter_" + idx.ToString();
            cbGroupParameter.Location = new Point(lblGroupParameter.Right, nextTop);
            cbGroupParameter.Size = comboSize;
            cbGroupParameter.LabelControl = lblGroupParameter;
            cbGroupParameter.Parent = gb;
            // Data combos created later by FunctionChanged receive their own EditValueChanged
            // handler instead.
            cbGroupParameter.SelectedIndexChanged += cbParam_SelectedIndexChanged;
            gb.Controls.Add(cbGroupParameter);
            nextTop += cbGroupParameter.Height + 5;
            
            // parameter 2
            QUAVORIXLabelControl lblGroupParameter2 = new QUAVORIXLabelControl();
            lblGroupParameter2.Location = new Point(5, nextTop);
            lblGroupParameter2.Size = labelSize;
            lblGroupParameter2.Text = parameter2Text;
            lblGroupParameter2.Parent = gb;
            gb.Controls.Add(lblGroupParameter2);
            DbComboBox cbGroupParameter2 = new DbComboBox();
            cbGroupParameter2.Name = "cbParameter2_" + idx.ToString();
            cbGroupParameter2.Location = new Point(lblGroupParameter2.Right, nextTop);
            cbGroupParameter2.Size = comboSize;
            cbGroupParameter2.LabelControl = lblGroupParameter2;
            cbGroupParameter2.Parent = gb;
            gb.Controls.Add(cbGroupParameter2);
            nextTop += cbGroupParameter2.Height + 5;
            
            // the text is mandatory, even if is not visible
            QUAVORIXLabelControl lblButtonText = new QUAVORIXLabelControl();
            lblButtonText.Location = new Point(5, nextTop);
            lblButtonText.Size = labelSize;
            lblButtonText.Text = keyTextText;
            lblButtonText.Parent = gb;
            gb.Controls.Add(lblButtonText);
            MemoEdit edButtonText = new MemoEdit();
            edButtonText.Name = "edText_" + idx.ToString();
            edButtonText.Location = new Point(lblButtonText.Right, nextTop);
            edButtonText.Size = textSize;
            // FunctionChanged reads this Tag to show or hide the label together with the memo.
            edButtonText.Tag = lblButtonText;
            edButtonText.Properties.ScrollBars = ScrollBars.None;
            edButtonText.EditValue="";
            // All text copied into the memo from combo descriptions is cut to this length before
            // assignment.
            edButtonText.Properties.MaxLength = 40;

            edButtonText.Parent = gb;
            gb.Controls.Add(edButtonText);
            
            // store the group details on the tag of the group
            GroupDetails gd = new GroupDetails();
            // Stored before any function is chosen by the user, since the selection handlers
            // dereference the Tag without a null check.
            gb.Tag = gd;

            // delete
            SimpleButton btnDelete = new SimpleButton();
            btnDelete.Size = new Size(85, 35);
            // The delete button sits to the right of the function combo, aligned with the date
            // row.
            btnDelete.Location = new Point(cbGroupFunction.Right + 5, dtGroupDate.Top);
            btnDelete.Text = Trl.T("Delete");
            btnDelete.Parent = gb;
            btnDelete.Click += btnDelete_Click;
            gb.Controls.Add(btnDelete);

            // return
            return gb;
       	}
		
		/// <summary>
		/// Resolves the group from the combo's parent and passes the group's controls and state to
		/// FunctionChanged; the ref argument lets the matched KeyType be written back into the
		/// group's details.
		/// </summary>
		void cbFuncs_SelectedIndexChanged(object sender, EventArgs e)
		{
			GroupBox grp = ((DbComboBox)sender).Parent as GroupBox;
			GroupDetails gd = grp.Tag as GroupDetails;
			FunctionChanged(grp, (DbComboBox) sender, GetGroupParameterCombo(grp), GetGroupParameter2Combo(grp), GetGroupMemoEdit(grp), gd.GroupSearchCombos, ref gd.GroupKeyData);
		}
		
		/// <summary>
		/// Re-fills the second parameter and the text memo for the newly chosen parameter, using
		/// the KeyType last stored by FunctionChanged.
		/// </summary>
		void cbParam_SelectedIndexChanged(object sender, EventArgs e)
		{
			GroupBox grp = ((DbComboBox)sender).Parent as GroupBox;
			GroupDetails gd = grp.Tag as GroupDetails;
			ParameterChanged((DbComboBox)sender, GetGroupParameter2Combo(grp), GetGroupMemoEdit(grp), gd.GroupKeyData);
		}
       	
       	/// <summary>
       	/// Only the date part is compared, so two groups on the same day at different times count
       	/// as duplicates. Stops at the first duplicate with an error message and returns false;
       	/// returns true when no two groups share a date, including when there are no groups.
       	/// </summary>
       	public bool CheckSchedulings()
       	{
       		List<DateTime> dateList = new List<DateTime>();
       		foreach(Control c in pnlSchedulingDetails.Controls)
       		{
       			GroupBox grp = c as GroupBox;
       			if (grp != null)
       			{
       				DateTime date = GetGroupDateEdit(grp).DateTime.Date;
       				if (dateList.Contains(date))
       				{
       					QUAVORIXMessageBox.Show(Trl.T("Duplicate key scheduling found for date {0:d}", date), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
       					return false;
       				}
       				else dateList.Add(date);
       			}
       		}
       		return true;
       	}
       	
       	private void CleanSchedulingGroups()
       	{
       		// Walks backwards because removing a control shifts the indexes of those after it.
       		for(int i = pnlSchedulingDetails.Controls.Count - 1 ; i >= 0 ; i--){
       			Control c = pnlSchedulingDetails.Controls[i];
       			GroupBox grp = c as GroupBox;
       			if (grp != null) {
       				pnlSchedulingDetails.Controls.Remove(grp);
       				grp.Dispose();
       			}
       		}
       	}
       	
       	/// <summary>
       	/// Replaces all groups with one group per row of the record's scheduling table; with no
       	/// such table, the panel is left empty.
       	/// </summary>
       	public void SetButtonScheduling(DbDataRecord record, int languageID)
       	{
            CleanSchedulingGroups();
 
            DbDataTable schedulingTable = record.GetTable(configurator.SchedulingTableName);
 
            if(schedulingTable != null)
            {
                foreach(DbDataRecord scheduling in schedulingTable)
                {
                    GroupBox grp = CreateSchedulingGroup();

                    // Each group is filled from the from_date, function_num, data_id,
                    // secondary_data_id and key_text columns of its row.
                    GetGroupDateEdit(grp).DbValue = scheduling["from_date"];
                    GetGroupFunctionsCombo(grp).DbValue = scheduling["function_num"];

                    DbComboBox cbParameter = GetGroupParameterCombo(grp);
                    
                    // The Enabled flags tested here are set only by FunctionChanged, so the
                    // parameter value goes to whichever control that method left enabled: the
                    // plain parameter combo, or else the first enabled data combo.
                    if (cbParameter.Enabled)
                        cbParameter.DbValue = scheduling["data_id"];
                    else
                    {
                        GroupDetails gd = grp.Tag as GroupDetails;
                        // Without group details, the second parameter and text for this row are
                        // left unset.
                        if (gd == null)
                            continue;
                        foreach(IDbControl c in gd.GroupSearchCombos)
                        {
                            if (c.Control.Enabled)
                            {
                                c.DbValue = scheduling["data_id"];
                                break;
                            }
                        }
                    }
                    
                    GetGroupParameter2Combo(grp).DbValue = scheduling["secondary_data_id"];
                    
                    MemoEdit memo = GetGroupMemoEdit(grp);
                    memo.EditValue = QUAVORIX.Utilities.SafeConvert.ToString(scheduling["key_text"]);
                    // The untranslated key_text is written first; a translation row whose
                    // language_id matches languageID then overrides it.
                    if (record.TablesCount > 0)
                    {
                        DbDataTable translationsTable = scheduling.GetTable(configurator.SchedulingTranslationsTableName);
                        DbDataRecord translation = translationsTable == null ? null : translationsTable.GetRecordByFieldValue("language_id", languageID);
                        if (translation != null)
                            memo.EditValue = translation["key_text"];
                    }
                }
            }
       	}
       	
       	#region Retrieve data
       	
       	/// <summary>
       	/// Counts only GroupBox children, ignoring any other controls on the panel.
       	/// </summary>
       	public int GetSchedulingNumber()
       	{
       		int cnt = 0;
       		foreach(Control c in pnlSchedulingDetails.Controls)
       		{
       			if (c is GroupBox)
       				cnt++;
       		}
       		return cnt;
       	}
       	
       	/// <summary>
       	/// Callers pass zero-based indexes, while group names start at 1, so index 0 finds
       	/// grpScheduling_1.
       	/// </summary>
       	private GroupBox GetGroupBoxByIndex(int index)
       	{
       		index ++;
       		foreach(Control c in pnlSchedulingDetails.Controls)
       		{
       			if (c is GroupBox && ((GroupBox)c).Name == "grpScheduling_" + index.ToString())
       				return c as GroupBox;
       		}
       		return null;
       	}
       		
       	/// <summary>
       	/// Returns null when no group has that index.
       	/// </summary>
       	public object GetSchedulingDate(int index)
       	{
       		GroupBox grp = GetGroupBoxByIndex(index);
       		if (grp == null)
       			return null;
       		return GetGroupDateEdit(grp).DbValue;
       	}
       	
       	/// <summary>
       	/// Returns -1 when the group is missing; an empty function combo converts to 0.
       	/// </summary>
       	public int GetSchedulingFunctionNum(int index)
       	{
       		GroupBox grp = GetGroupBoxByIndex(index);
       		if (grp == null)
       			return -1;
       		return Convert.ToInt32(GetGroupFunctionsCombo(grp).EditValue);
       	}
       	
       	/// <summary>
       	/// Returns the value from the plain parameter combo when it is enabled, otherwise from the
       	/// first enabled data combo in the group, and DBNull.Value when neither is enabled.
       	/// </summary>
       	public object GetSchedulingParameter(int index)
       	{
       		GroupBox grp = GetGroupBoxByIndex(index);
       		if (grp == null)
       			return null;
       		DbComboBox cbParameter = GetGroupParameterCombo(grp);
       		if (cbParameter.Enabled)
				return cbParameter.DbValue;
			
			GroupDetails gd = grp.Tag as GroupDetails;
       		foreach(IDbControl c in gd.GroupSearchCombos)
       		{
       			if (c.Control.Enabled)
       				return c.DbValue;
       		}
       		return DBNull.Value;
       	}
       	
       	public object GetSchedulingParameter2(int index)
       	{
       		GroupBox grp = GetGroupBoxByIndex(index);
       		if (grp == null)
       			return null;
       		return GetGroupParameter2Combo(grp).DbValue;
       	}
       	
       	/// <summary>
       	/// Returns an empty string for a missing group, otherwise the memo text.
       	/// </summary>
       	public string GetSchedulingText(int index)
       	{
       		GroupBox grp = GetGroupBoxByIndex(index);
       		if (grp == null)
       			return "";
       		return GetGroupMemoEdit(grp).Text;
       	}
       	
       	#endregion
       	
        // delete

		void btnDelete_Click(object sender, EventArgs e)
		{
			// The group number is everything after the first underscore of the group name.
			GroupBox grp = ((SimpleButton)sender).Parent as GroupBox;
			int idx = Convert.ToInt32(grp.Name.Substring(grp.Name.IndexOf("_")+1));
			// Taken before the removal, so cnt is the old count N and the loop visits the groups
			// numbered idx+1 to N.
			int cnt = GetSchedulingNumber();
			pnlSchedulingDetails.Controls.Remove(grp);
			// Each later group moves up one group height and takes the number one lower. Example:
			// with 3 groups, deleting number 2 gives idx = 2 and cnt = 3, so i = 2 finds
			// grpScheduling_3 and renames it to grpScheduling_2.
			for (int i = idx ; i < cnt ; i++)
			{
				GroupBox grpToMove = GetGroupBoxByIndex(i);
				grpToMove.Top -= SchedulingGroupSize.Height;
				grpToMove.Name = "grpScheduling_" + i.ToString();
			}      		
		}
        
        #region Other cells logic
		
		/// <summary>
		/// First hides and disables every parameter control, then shows the text row only when the
		/// function number is not 0. It then finds the KeyType for the selected function and stores
		/// it in currentKeyData. Finally it enables the control that KeyType calls for: a static
		/// list in the parameter combo, a SQL-filled data combo, or none. When there is no fill
		/// SQL, it puts a default text in the memo.
		/// </summary>
		private void FunctionChanged(Control container, DbComboBox functionCombo, DbComboBox parameterCombo, DbComboBox parameterCombo2, MemoEdit textEdit, List<IDbControl> searchComboCollection, ref KeyType currentKeyData)
		{
            int currentFunction = Convert.ToInt32(functionCombo.EditValue);
			bool textVisible = currentFunction != 0;
            parameterCombo.Visible = false; 
            parameterCombo.Enabled = false; 
            foreach(IDbControl c in searchComboCollection)
           	{
           		c.Control.Visible = false;
           		c.Control.Enabled = false;
           	}
            parameterCombo2.Visible = false;
            if (parameterCombo.LabelControl != null) parameterCombo.LabelControl.Visible = false; 
            if (parameterCombo2.LabelControl != null) parameterCombo2.LabelControl.Visible = false; 
            textEdit.Visible = textVisible;
            ((Control)textEdit.Tag).Visible = textVisible;
            
            foreach (KeyType kt in configurator.KeyParameters)
            {
                if (kt.FunctionNum == currentFunction)
                {
                    currentKeyData = kt;
                    break;
                }
            }
            
            // When the KeyType has no fill SQL, Items fills the first parameter combo. When it
            // does have fill SQL, the same Items fill the second parameter combo instead, and the
            // SQL drives the data combo below.
            if (currentKeyData.Items != null)
            {
            	if (String.IsNullOrEmpty(currentKeyData.ComboFillSql))
            	{
            		parameterCombo.Properties.Items.Clear();
            		foreach (CodeDescription cd in currentKeyData.Items)
	                {
	                    parameterCombo.Properties.Items.Add(new ImageComboBoxItem(cd.Description, cd.ID));
	                }
	                parameterCombo.Visible = true;
	                parameterCombo.Enabled = true;
	                if (parameterCombo.LabelControl != null) parameterCombo.LabelControl.Visible = true;
	                // Selecting the first item and calling ParameterChanged directly sets the
	                // second parameter and text to match that item right away.
	                parameterCombo.SelectedIndex = 0;
	                ParameterChanged(parameterCombo, parameterCombo2, textEdit, currentKeyData);
            	}
            	else
            	{
	                parameterCombo2.Properties.Items.Clear();
	
	                parameterCombo2.ComboFillSql = null;
	
	                foreach (CodeDescription cd in currentKeyData.Items)
	                {
	                    parameterCombo2.Properties.Items.Add(new ImageComboBoxItem(cd.Description, cd.ID));
	                }
	
	                parameterCombo2.Visible = true;
	                parameterCombo2.Enabled = true;
	                parameterCombo2.SelectedIndex = 0;

	            }
            }

            if (!String.IsNullOrEmpty(currentKeyData.ComboFillSql))
            {
            	// The SQL's field count chooses the control: more than two fields gets a
            	// searchable combo, two or fewer gets a plain data combo.
            	if (new SqlParser(currentKeyData.ComboFillSql).Fields.Count > 2)
            	{
            		DbSearchComboBox sc = null;
            		for(int i = 0 ; i < searchComboCollection.Count ; i++)
            		{
            			// An existing control is reused when its joined fill SQL equals this
            			// KeyType's SQL exactly.
            			if (searchComboCollection[i] is DbSearchComboBox && String.Join("", ((DbSearchComboBox)searchComboCollection[i]).ComboFillSql) == currentKeyData.ComboFillSql)
            			{
            				sc = (DbSearchComboBox)searchComboCollection[i];
            				sc.Visible = true;
            				sc.Enabled = true;
            				break;
            			}
            		}
            		if (sc == null)
            		{
		            	sc = new DbSearchComboBox();
		            	// A new control copies the bounds and tab index of the hidden parameter
		            	// combo so that it takes its place in the layout.
		            	sc.Bounds = parameterCombo.Bounds;
		            	sc.TabIndex = parameterCombo.TabIndex;
						sc.ComboFillSql = new string[] { currentKeyData.ComboFillSql };
						sc.NullDescription = currentKeyData.NullDescription;
						sc.Nullable = currentKeyData.NullDescription != null;
						sc.FillComboBox();
						sc.EditValueChanged += SearchComboEditValueChanged;
						sc.Properties.Buttons.Clear();
						sc.Properties.Buttons.Add(new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close));
            			sc.Parent = container;
						container.Controls.Add(sc);
            			searchComboCollection.Add(sc);
            		}
            		// Clearing the text and selecting record 0 puts the reused or new search combo
            		// back on its first entry.
            		sc.EditText = "";
		            sc.SelectRecord(0);
            	}
            	else
            	{
            		DbComboBox cb = null;
            		for(int i = 0 ; i < searchComboCollection.Count ; i++)
            		{
            			if (searchComboCollection[i] is DbComboBox && String.Join("", ((DbComboBox)searchComboCollection[i]).ComboFillSql) == currentKeyData.ComboFillSql)
            			{
            				cb = (DbComboBox)searchComboCollection[i];
            				cb.Visible = true;
            				cb.Enabled = true;
            				break;
            			}
            		}
            		if (cb == null)
            		{
		            	cb = new DbComboBox();
		            	cb.Bounds = parameterCombo.Bounds;
		            	cb.TabIndex = parameterCombo.TabIndex;
						cb.ComboFillSql = new string[] { currentKeyData.ComboFillSql };
						cb.NullDescription = currentKeyData.NullDescription;
						cb.Nullable = currentKeyData.NullDescription != null;
						cb.FillComboBox();
						cb.EditValueChanged += SearchComboEditValueChanged;
        				cb.Parent = container;
						container.Controls.Add(cb);
            			searchComboCollection.Add(cb);
            		}
		            cb.SelectedIndex = 0;
            	}
            }
            else
            {
               // With no fill SQL, functions numbered above 1 use their own description as the key
               // text, cut to the memo's MaxLength. Example: a 50-character description becomes
               // its first 40 characters. Functions 0 and 1 clear the text.
               if(Convert.ToInt32(functionCombo.EditValue) > 1)
                {
                   string text = functionCombo.Text;
                   textEdit.Text = text.Substring(0, Math.Min(text.Length, textEdit.Properties.MaxLength));
                }
                else textEdit.Text = "";
            }

		}
		
        /// <summary>
        /// Copies the selected parameter's text into the memo, cut to MaxLength. The selected index
        /// is used to pick from Items, which holds because FunctionChanged added the combo items in
        /// Items order.
        /// </summary>
        private void ParameterChanged(DbComboBox parameterCombo, DbComboBox parameterCombo2, MemoEdit textEdit, KeyType currentKeyData)
        {
            string text = parameterCombo.Text;
            textEdit.Text = text.Substring(0, Math.Min(text.Length, textEdit.Properties.MaxLength));

            parameterCombo2.Visible = false;

            if (currentKeyData.Items != null && parameterCombo.SelectedIndex>=0)
            {
                CodeDescription cd = currentKeyData.Items[parameterCombo.SelectedIndex];

                // A per-item SQL takes priority over a per-item static list. When the item has
                // neither, the second parameter combo stays hidden.
                if (cd.Combo2FillSQL != null)
                {
                    parameterCombo2.Properties.Items.Clear();
                    parameterCombo2.ComboFillSql = new string[] { cd.Combo2FillSQL };
                    parameterCombo2.NullDescription = cd.NullDescription;
                    // The second combo allows an empty choice only when the item supplies a
                    // non-empty null description.
                    parameterCombo2.Nullable = !String.IsNullOrEmpty(cd.NullDescription);
                    parameterCombo2.FillComboBox();

                    parameterCombo2.Visible = true;
                    parameterCombo2.SelectedIndex = 0;
                }
                else if(cd.Combo2List != null)
                {
                    parameterCombo2.ComboFillSql = null;
                    parameterCombo2.Properties.Items.Clear();
                    foreach (CodeDescription d in cd.Combo2List)
                    {
                        parameterCombo2.Properties.Items.Add(new ImageComboBoxItem(d.Description, d.ID));
                    }
                    parameterCombo2.Visible = true;
                    parameterCombo2.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Handles both kinds of data combo: a search combo reports its description through
        /// GetCodeDescription, while a plain combo uses its displayed text. The description is
        /// written to the memo of the sender's group, cut to MaxLength, and nothing happens if no
        /// memo is found.
        /// </summary>
        private void SearchComboEditValueChanged(object sender, EventArgs e)
        {
            string descr;
            MemoEdit textEdit;
            if (sender is DbSearchComboBox)
            {
                DbSearchComboBox scb = (DbSearchComboBox)sender;
                string code;
                scb.GetCodeDescription(out code, out descr);
                textEdit = GetGroupMemoEdit(scb.Parent as GroupBox);
            }
            else
            {
                DbComboBox dbc = (DbComboBox)sender;
                descr = dbc.Text;
                textEdit = GetGroupMemoEdit(dbc.Parent as GroupBox);
            }
            if (textEdit != null) textEdit.Text = descr.Substring(0, Math.Min(descr.Length, textEdit.Properties.MaxLength));
        }
        #endregion
	}
}
