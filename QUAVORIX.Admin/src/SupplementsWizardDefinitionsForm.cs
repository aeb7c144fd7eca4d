using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public partial class SupplementsWizardDefinitionsForm : XtraForm
    {
        private DbDataTable _menus;
        private DbDataTable _pricelevels;
        private bool _anyPricelevelSelected;
        private bool _anyMenuSelected;

        public SupplementsWizardDefinitionsForm()
        {
            InitializeComponent();

            edPrice.DbValue = 0.00M;
        }

        private void WizardDefinitionsForm_Load(object sender, EventArgs e)
        {
#if !DESIGNER
            Globals.TranslateForm(this);
#endif
            ckListArticles.FillListBox();
            ckListMenu.FillListBox();
            ckListPriceLevels.FillListBox();

            bool hasReadOnlyMenus = GetReadOnlyFilteredData(string.Concat(ckListMenu.ListFillSql), "m1", out _menus);
            bool hasReadOnlyPriceLevels = GetReadOnlyFilteredData(string.Concat(ckListPriceLevels.ListFillSql), "pl1", out _pricelevels);

            if (hasReadOnlyMenus || hasReadOnlyPriceLevels)
            {
                DisableReadOnlyRows(ckListMenu, _menus);
                DisableReadOnlyRows(ckListPriceLevels, _pricelevels);

                ckListPriceLevels.CLB.ItemCheck += CLB_PriceLevelItemCheck;
                ckListMenu.CLB.ItemCheck += CLB_MenuItemCheck;
            }

            cmbArticleSupplement.FillComboBox();

            dedValidFrom.EditValue = DateTime.Now.Date;
            edPrice.DbValue = 0;
        }

        public static bool GetReadOnlyFilteredData(
            string query,
            string tableAlias,
            out DbDataTable data)
        {
            SqlParser parser = new SqlParser(query);
            if (!string.IsNullOrWhiteSpace(tableAlias))
                parser.Fields.Add($"!!ReadOnlyVisibility({tableAlias}.)");

            string sql = parser.ToString();

            data = Globals.SelectTable(sql);
            return data.GetRecordByFieldValue("READONLY", 1) != null;
        }

        public static void DisableReadOnlyRows(DbBoundCheckedListBox listbox, DbDataTable data)
        {
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in listbox.CLB.Items)
                if (item.Value is DbCheckedListBox.ListboxItem listItem)
                {
                    var record = data.GetRecordByID(listItem.ID);
                    item.Enabled = !SafeConvert.ToBoolean(record["READONLY"], false);
                }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int supplementId = 0;
            decimal priceArticle = 0M;

            if (SafeConvert.ToInt32(cmbArticleSupplement.DbValue) != 0 && Convert.ToDecimal(edPrice.DbValue) != 0M)
            {
                supplementId = SafeConvert.ToInt32(cmbArticleSupplement.DbValue);
                priceArticle = SafeConvert.ToDecimal(edPrice.DbValue);
            }
            else
            {
                if (!chkDeleteRecords.Checked)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Article values are non valid. Please specify a supplement article and its price"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                supplementId = SafeConvert.ToInt32(cmbArticleSupplement.DbValue);
            }

            if (chkDeleteRecords.Checked && ckListArticles.CLB.CheckedItems.Count == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("For deleting records please specify at least an article."), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            if (ckListMenu.CLB.CheckedItems.Count == 0 || ckListArticles.CLB.CheckedItems.Count == 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("You must select at least one menu and one article"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //get selected menus
            Dictionary<int, string> menus = new Dictionary<int, string>();
            foreach (var checkedItem in ckListMenu.CLB.CheckedItems)
            {
                var item = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)checkedItem).Value);
                menus.Add(item.ID, ((DevExpress.XtraEditors.Controls.CheckedListBoxItem)checkedItem).Description);
            }

            if (chkDeleteRecords.Checked)
            {
                DeleteRecords(menus, supplementId);
            }
            else
            {
                InsertRecords(menus, supplementId, priceArticle);
            }

            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
        }

        private string CastMenusSelectedToString(Dictionary<int, string> menus)
        {
            string result = string.Empty;
            foreach (var menu in menus)
            {
                var menuId = menu.Key;
                if (menuId > 0)
                {
                    if (result.Length > 0)
                    {
                        result += ",";
                    }
                    result += menuId.ToString();
                }
            }

            return result;
        }

        private string CastArticlesSelectedToString(DevExpress.XtraEditors.BaseCheckedListBoxControl.CheckedItemCollection checkedArticles)
        {
            string result = string.Empty;
            foreach (var article in checkedArticles)
            {
                var supplId = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)article).Value).ID;

                if (result.Length > 0)
                {
                    result += ",";
                }
                result += supplId.ToString();
            }

            return result;
        }
        
        private string CastPriceLevelsToString(DevExpress.XtraEditors.BaseCheckedListBoxControl.CheckedItemCollection checkedPriceLevels)
        {
            string result = string.Empty;
            foreach (var pricelevel in checkedPriceLevels)
            {
                var id = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)pricelevel).Value).ID;

                if (result.Length > 0)
                {
                    result += ",";
                }
                result += id.ToString();
            }

            return result;
        }

        private void DeleteRecords(Dictionary<int, string> menus, int supplementId)
        {
            var menusSelected = CastMenusSelectedToString(menus);
            var articlesSelected = CastArticlesSelectedToString(ckListArticles.CLB.CheckedItems);
            var pricelevelsSelected = CastPriceLevelsToString(ckListPriceLevels.CLB.CheckedItems);

            string articleIdCondition = articlesSelected.Length > 0 ? $"article_id in ({articlesSelected})" : "";
            string menuIdCondition = menusSelected.Length > 0 ? $" AND menu_id in ({menusSelected})" : "";
            string priceLevelIdCondition = pricelevelsSelected.Length > 0 ? $" AND pricelevel_id in ({pricelevelsSelected})" : "";
            string supplementIdCondition = supplementId > 0 ? $" AND supplement_id = ({supplementId})" : "";

            string sqlCondition = articleIdCondition + menuIdCondition + priceLevelIdCondition + supplementIdCondition;

            if (sqlCondition.Length > 0)
            {
                string sql = $@"SELECT id FROM supplements WHERE {sqlCondition}";
                DbDataTable dtCount = Globals.SelectTable(sql);
                if (dtCount.RecordCount == 0)
                {
                    QUAVORIXMessageBox.Show(Trl.T("There are no records from supplements table that match the selected criteria"), Trl.T("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    return;
                }

                if (QUAVORIXMessageBox.Show(Trl.T("There are {0} records to be deleted from supplements table that match the selected criteria\nDo you want to proceed?", dtCount.RecordCount), Trl.T("Question"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    sql = $@"DELETE FROM supplements WHERE {sqlCondition}";
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void InsertRecords(Dictionary<int, string> menus, int supplementId, decimal priceArticle)
        {
            int supplement_Id = 0;
            string sql = string.Empty;

            int cntRowsAFFECTED = 0;
            string validFrom = dedValidFrom.DateTime == DateTime.MinValue ? "null" : SqlHelper.TO_DATE(dedValidFrom.DateTime);
            string validTo = dedValidTo.DateTime == DateTime.MinValue ? "null" : SqlHelper.TO_DATE(dedValidTo.DateTime);

            if (AnyExistingConfiguration(menus, validFrom, validTo))
            {
                QUAVORIXMessageBox.Show(Trl.T("This configuration can not saved because already exists"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (var menu in menus)
            {
                var menuId = menu.Key;

                foreach (var checkedItem in ckListArticles.CLB.CheckedItems)
                {
                    var articleId = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)checkedItem).Value).ID;

                    if (ckListPriceLevels.CLB.CheckedItems.Count > 0)
                    {
                        foreach (var priceLevel in ckListPriceLevels.CLB.CheckedItems)
                        {
                            var priceLevelId = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)priceLevel).Value).ID;

                            cntRowsAFFECTED += InsertNewRecord(supplementId, priceArticle, supplement_Id, sql, menuId, articleId, priceLevelId);
                        }
                    }
                    else
                    {
                        cntRowsAFFECTED += InsertNewRecord(supplementId, priceArticle, supplement_Id, sql, menuId, articleId);
                    }
                }
            }
        }

        private bool AnyExistingConfiguration(Dictionary<int, string> menus, string validFrom, string validTo)
        {
            foreach (var menu in menus)
            {
                foreach (var checkedItem in ckListArticles.CLB.CheckedItems)
                {
                    var articleId = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)checkedItem).Value).ID;

                    if (ckListPriceLevels.CLB.CheckedItems.Count == 0)
                    {
                        if (CheckExistingConfiguration(articleId, menu.Key, validFrom, validTo))
                            return true;
                        continue;
                    }

                    foreach (var priceLevel in ckListPriceLevels.CLB.CheckedItems)
                    {
                        var priceLevelId = ((DbCheckedListBox.ListboxItem)((DevExpress.XtraEditors.Controls.CheckedListBoxItem)priceLevel).Value).ID;
                        if (CheckExistingConfiguration(articleId, menu.Key, validFrom, validTo, priceLevelId))
                            return true;
                    }
                }
            }

            return false;
        }

        private int InsertNewRecord(int supplementId, decimal priceArticle, int supplement_Id, string sql, int menuId, int articleId, int? priceLevelId = null)
        {
            supplement_Id = Globals.Server.SelectNextval(Globals.DbAlias, "supplements");

            string menuIdNullable = menuId == 0 ? "" : ", menu_id";
            string menuIdRecord = menuId == 0 ? "" : $", {SqlHelper.TO_NUMBER(menuId)}";
            var validToData = GetDateParameterForSql(dedValidTo.DateTime, ", valid_to");
            string dateValidToColumn = validToData.Item1;
            string validToField = validToData.Item2;
            var validFromData = GetDateParameterForSql(dedValidFrom.DateTime, ", valid_from");
            string dateValidFromColumn = validFromData.Item1;
            string datevalidFromField = validFromData.Item2;
            string columnsSql = $@"id{menuIdNullable}, article_id, pricelevel_id, supplement_id, price {dateValidFromColumn} {dateValidToColumn}";
            string valuesSql = $@"{supplement_Id}{menuIdRecord}, {SqlHelper.TO_NUMBER(articleId)}, {(priceLevelId == null ? "null" : SqlHelper.TO_NUMBER(priceLevelId.Value) ?? "")}, 
                                      {SqlHelper.TO_NUMBER(supplementId)}, {SqlHelper.TO_NUMBER(priceArticle)} {datevalidFromField} {validToField}";

            sql = $@"INSERT INTO supplements ({columnsSql}) 
                          VALUES ({valuesSql})";
            int cntRowsAFFECTED = Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            return cntRowsAFFECTED;
        }

        private bool CheckExistingConfiguration(int articleId, int menuId, string validFrom, string validTo, int? priceLevelId = null)
        {
            string menuSql = menuId == 0 ? "menu_id is null" : $"menu_id = {SqlHelper.TO_NUMBER(menuId)}";
            string articleSql = $"AND article_id = {SqlHelper.TO_NUMBER(articleId)}";
            string priceLevelSql = $"AND pricelevel_id {(priceLevelId == null ? $" is null" : $"= {SqlHelper.TO_NUMBER(priceLevelId.Value)}")}";
            string validFromSql = $"AND valid_from {(validFrom == "null" ? "is null" : $" = {validFrom}")}";
            string validToSql = $"AND valid_to {(validTo == "null" ? "is null" : $" = {validTo}")}";

            var row = Globals.SelectRecord($@"SELECT id 
                            FROM supplements 
                            WHERE {menuSql} 
                              {articleSql}
                              {priceLevelSql}
                              {validFromSql}
                              {validToSql}");

            return row != null;
        }

        private static (string, string) GetDateParameterForSql(DateTime date, string dateColumnDefinition)
        {
            if (date != DateTime.MinValue)
                return (dateColumnDefinition, $", {SqlHelper.TO_DATE(date)}");
            else
                return (string.Empty, string.Empty);
        }

        void CLB_PriceLevelItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (_anyMenuSelected) return;

            ToggleReadOnlyItems(ckListMenu, _menus, ckListPriceLevels, ref _anyPricelevelSelected);
        }

        void CLB_MenuItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (_anyPricelevelSelected) return;

            ToggleReadOnlyItems(ckListPriceLevels, _pricelevels, ckListMenu, ref _anyMenuSelected);
        }

        private void ToggleReadOnlyItems(
            DbBoundCheckedListBox target,
            DbDataTable data,
            DbBoundCheckedListBox source,
            ref bool previousState)
        {
            bool currentState = source.GetSelectedItemsIDs().Length > 0;
            if (previousState == currentState)
                return;

            previousState = currentState;
            if (previousState)
            {
                target.CLB.Items.ForEach(x => x.Enabled = true);
                return;
            }


            DisableReadOnlyRows(target, data);
            target.CLB.Items.ForEach(x =>
            {
                if (x.Enabled)
                    return;

                x.CheckState = CheckState.Unchecked;
            });
        }
    }
}
