/*
 * A lazily created single instance maps menu names to form types, then builds and caches, per menu
 * name, a sorted set of labelled controls that fill a combo box. ManageForm registers a menu name
 * with its form type. InitCombo then asks for that name: on the first request ParseControls
 * creates the form, walks its controls and builds labels through GetControlLabel and
 * GetParentTabLabel. Registration must come first, because GetOrAdd also caches the empty result
 * returned for an unregistered name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class FormControlsParser
    {
        private static FormControlsParser _instance;
        public static FormControlsParser Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FormControlsParser();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Protected, so outside code reaches the shared instance through Instance.
        /// </summary>
        protected FormControlsParser()
        {
        }

        /// <summary>
        /// Outer key is the ampersand-free menu name. Inner key is the built control label, mapped
        /// to that control's details.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, ControlDetails>> fullControlsList = new ConcurrentDictionary<string, ConcurrentDictionary<string, ControlDetails>>();
        private ConcurrentDictionary<string, string> ManagedFormList = new ConcurrentDictionary<string, string>();
        public bool ManageForm(string menuName, Type formType)
        {
            bool result = false;
            if(menuName != null && formType != null)
            {
                // Ampersands are WinForms mnemonic markers, so "&Orders" and "Orders" register
                // under one key. TryAdd returns false for a name already present, and the first
                // registered type stays.
                result = ManagedFormList.TryAdd(menuName.Replace("&", string.Empty), formType.AssemblyQualifiedName);
            }
            return result;
        }

        public void InitCombo(GridComboBox cmbFormControls, string formFullName, DetailType whichDetail)
        {
            if (cmbFormControls != null)
            {
                cmbFormControls.Items.Clear();
                // A blank first entry with a null value lets the user pick no control.
                cmbFormControls.Items.Add(new ImageComboBoxItem(" ", null, -1));
                // Entries are sorted by label. Only controls with a non-empty value for the
                // requested detail are offered.
                foreach(KeyValuePair<string, ControlDetails> kvp in fullControlsList.GetOrAdd(formFullName, ParseControls).OrderBy(kvp => kvp.Key))
                {
                    if(!string.IsNullOrEmpty(kvp.Value.GetDetail(whichDetail)))
                    {
                        cmbFormControls.Items.Add(new ImageComboBoxItem(kvp.Key, kvp.Value.GetDetail(whichDetail), -1));
                    }
                }
            }
        }
        private ConcurrentDictionary<string, ControlDetails> ParseControls(string formFullName)
        {
            ConcurrentDictionary<string, ControlDetails> result = new ConcurrentDictionary<string, ControlDetails>();
            if (ManagedFormList.ContainsKey(formFullName))
            {
                // An assembly-qualified name such as "Ns.FrmOrders, Ns.Admin, Version=..." splits
                // into type name, assembly name and further parts. Only the first two are rejoined
                // for the lookup below.
                string[] formType = ManagedFormList[formFullName].Split(',');
                if (formType.Length > 0 && !fullControlsList.ContainsKey(formFullName))
                {
                    Type type = Type.GetType(string.Format("{0}, {1}", formType[0], formType[1]));
                    if (type != null)
                    {
                        using FormBase form = (FormBase)Activator.CreateInstance(type);
                        Globals.FormBaseInitialized(form);
                        List<string> ctrlNames = FormBase.GetNamesOfControls(form, null);
                        foreach (string ctrlName in ctrlNames)
                        {
                            Control ctrl = form.GetControlByName(ctrlName);
                            // Nested forms are skipped, so only the form's own controls are
                            // listed.
                            if (ctrl != null && ctrl is not FormBase)
                            {
                                string ctrlLabel = GetControlLabel(form, ctrl);
                                if(!string.IsNullOrEmpty(ctrlLabel))
                                {
                                    // Labels are the keys, so when two controls build the same
                                    // label only the first is kept.
                                    result.TryAdd(ctrlLabel, new ControlDetails(ctrl));
                                }
                            }
                        }
                    }
                    fullControlsList.TryAdd(formFullName, result);
                }
            }
            return result;
        }

        private string GetControlLabel(FormBase form, Control ctrl)
        {
            string ctrlLabel = "";
            // Layout containers with these names get no label and so never reach the list.
            if (ctrl.Name is "pnlControls" or "grdSearch" or "splitter" or "tabControl") return ctrlLabel;

            string tabLabel = "";
            // A tab page title is preferred. The direct parent's text is used only when no tab
            // page lies above the control.
            tabLabel = GetParentTabLabel(ctrl);
            if(string.IsNullOrEmpty(tabLabel))
            {
                tabLabel = ctrl.Parent != null ? ctrl.Parent.Text.T() : "";
            }
                
            if(ctrl is DbGrid)
            {
                DbGrid dbGrid = ctrl as DbGrid;
                // Labels read "tab - text - control name", for example tab "Address", text "City",
                // name "txtCity" gives "Address - City - txtCity". Without a tab the result is
                // "City - txtCity".
                ctrlLabel = string.Format("{0}{1} - {2}", (string.IsNullOrEmpty(tabLabel) ? "" : tabLabel + " - "), dbGrid.DbTableName, ctrl.Name);
            } else if(ctrl is IDbControl && (ctrl is not DbFieldRepository)) {
                IDbControl dbCtrl = ctrl as IDbControl;
                // Date and time editors skip their own Text and fall through to their label
                // controls.
                if(!string.IsNullOrEmpty(ctrl.Text) && (ctrl is not DbTimeEdit) && (ctrl is not DbDateEdit))
                {
                    ctrlLabel = string.Format("{0}{1} - {2}", (string.IsNullOrEmpty(tabLabel) ? "" : tabLabel + " - "), ctrl.Text.T(), ctrl.Name);
                } else if (dbCtrl.LabelControl != null) {
                    QUAVORIXLabelControl label = form.GetControlByName(dbCtrl.LabelControl.Name) as QUAVORIXLabelControl;
                    if(label != null)
                    {
                        ctrlLabel = string.Format("{0}{1} - {2}", (string.IsNullOrEmpty(tabLabel) ? "" : tabLabel + " - "), label.Text.T(), ctrl.Name);
                    }
                } else if(dbCtrl.Label != null) {
                    System.Windows.Forms.Label label = form.GetControlByName((dbCtrl.Label).Name) as System.Windows.Forms.Label;
                    if(label != null)
                    {
                        ctrlLabel = string.Format("{0}{1} - {2}", (string.IsNullOrEmpty(tabLabel) ? "" : tabLabel + " - "), label.Text.T(), ctrl.Name);
                    }
                }
            }
            else if(ctrl is not System.Windows.Forms.Label && ctrl is not QUAVORIXLabelControl && ctrl is not IDbControl)
            {
                ctrlLabel = string.Format("{0}{1} - {2}", (string.IsNullOrEmpty(tabLabel) ? "" : tabLabel + " - "), ctrl.Text.T(), ctrl.Name);
            }
            return ctrlLabel;
        }

        private string GetParentTabLabel(Control ctrl)
        {
            // Climbs the parent chain until it finds an XtraTabPage and returns its translated
            // text. It returns an empty string when the top is reached without one.
            if(ctrl.Parent is not DevExpress.XtraTab.XtraTabPage && ctrl.Parent != null)
            {
                return GetParentTabLabel(ctrl.Parent);
            } 
            else
            {
                if(ctrl.Parent != null)
                {
                    return ctrl.Parent.Text.T();
                }
            }
            return "";
        }
    }
}
