/*
 * Adds RT tab pages and RT data handling to the admin forms for VATs, shops, tills, payments,
 * system parameters and transactions, and keeps the rt_vats, rt_payments_config and rt_setup
 * tables in line with what is saved. Register subscribes to plugin-manager events; when a form
 * initialises, PM_OnFormBaseInitialized keeps it in a field, injects tab pages and, for VATs,
 * payments and system parameters, attaches load, selection and save handlers. Each handler finds
 * the injected controls by name through LookForControl, reads or checks their values, and runs SQL
 * built with string.Format through Globals.Server. VAT saves link each vats row to an rt_vats row,
 * reusing one that matches on percent, sale type and ATECO code or taking the first free
 * department number. The stored form fields are the shared state, so a handler works on the most
 * recently initialised form of its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;

using QUAVORIX.Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using Translation = QUAVORIX.Translation;
using DbDataRecord = QUAVORIX.SharedData.DbData.DbDataRecord;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    /// <summary>
    /// Holds one field per handled form type. PM_OnFormBaseInitialized fills a field each time a
    /// form of that type initialises, so a later form of the same type replaces the earlier
    /// reference, and every handler, including those attached to the earlier form, then reads the
    /// newer one.
    /// </summary>
    public class FiscalPrinterEpsonFP90IIIAdmin:IPlugin
    {
        /// <summary>
        /// Read by the VAT load, selection and save handlers, both for the selected record and for
        /// the RT controls found by name inside the form.
        /// </summary>
        VatsForm vf;
        /// <summary>
        /// Read only by spf_DbController_CheckUserInput, which looks up edCustVat in it.
        /// </summary>
        ShopsForm sf;
        /// <summary>
        /// The system-parameters form that spf_Load fills and spf_DbController_CheckUserInput1
        /// reads back when saving.
        /// </summary>
        SystemParametersForm spf;
        TransactionsForm tf;
        TillsForm tillsf;
        /// <summary>
        /// Read by the payment selection, save and validation handlers to reach the cbRTPaymentType
        /// control and the selected payment.
        /// </summary>
        PaymentsForm paymentsf;


        /// <summary>
        /// Marks the plugin as deactivable under the key FP90RT and subscribes to three
        /// plugin-manager events; all further work is done in those handlers. It returns false on
        /// its only path.
        /// </summary>
        public bool Register(PluginManager PM, MainForm mainForm)
        {

            QUAVORIX.Admin.Admin.AddDeactivablePlugin("FP90RT", "Plugin Epson FP90RT", null);
            // Forms are reached only through this event, which hands over each FormBase as it is
            // initialised.
            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            PM.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);
            PM.OnEnhancedInfoDefined += new EnhancedInfoDefinedEvent(PM_OnEnhancedInfoDefined);

            return false;
        }

        /// <summary>
        /// Appends one choice to the enhanced-info combo: the translated "URL QRcode" caption with
        /// the UrlMarca image code, cast to int, as its value.
        /// </summary>
        void PM_OnEnhancedInfoDefined(List<DevExpress.XtraEditors.Controls.ImageComboBoxItem> items)
        {
            items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Translation.Trl.T("URL QRcode"), (int)ImageCodes.EnhancedInfoImageCodes.UrlMarca));
        }

        /// <summary>
        /// Appends the RT key types to the keyboard parameter list in the order written. Each entry
        /// pairs a KeyCodes value, cast to int, with a translated caption, so the int code is what
        /// a key definition stores.
        /// </summary>
        void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            keyParameters.Add(new KeyType((int)KeyCodes.LotteryInsertCode, Translation.Trl.T("RT Insert Lottery Code")));
            keyParameters.Add(new KeyType((int)KeyCodes.LotteryCheckSingleReceipt, Translation.Trl.T("RT Check Single Lottery Receipt")));
            keyParameters.Add(new KeyType((int)KeyCodes.EReceiptInsertCustomer, Translation.Trl.T("RT Insert Customer E-Receipt")));

            keyParameters.Add(new KeyType((int)KeyCodes.EReceiptChoiceEmissionPaper, Translation.Trl.T("RT Emission Paper")));
            keyParameters.Add(new KeyType((int)KeyCodes.EReceiptChoiceEmissionDigital, Translation.Trl.T("RT Emission Digital")));
            keyParameters.Add(new KeyType((int)KeyCodes.EReceiptChoiceEmissionPaperDigital, Translation.Trl.T("RT Emission Paper and Digital")));
            keyParameters.Add(new KeyType((int)KeyCodes.EReceiptDisplayQRCode, Translation.Trl.T("RT Display EReceipt QRcode")));

            keyParameters.Add(new KeyType((int)KeyCodes.EReceiptCheckSingleReceipt, Translation.Trl.T("RT Check EReceipt Status")));
            keyParameters.Add(new KeyType((int)KeyCodes.RTArchivedRejected, Translation.Trl.T("RT Archive Rejected")));

            keyParameters.Add(new KeyType((int)KeyCodes.RTReprintFromDGFE, Translation.Trl.T("RT Reprint from DGFE")));
            keyParameters.Add(new KeyType((int)KeyCodes.RTReprintFromDGFELastDoc, Translation.Trl.T("RT Reprint from DGFE Last Document")));
        }

        /// <summary>
        /// Matches the initialised form against each handled type. Every branch keeps the form in
        /// its field and injects one or more named tab pages into the form's tabControl with
        /// InjectControl and an injecting control type; VAT, payment and system-parameter forms
        /// also get event handlers. The checks are separate ifs, so a form type deriving from more
        /// than one of these would run every matching branch.
        /// </summary>
        void PM_OnFormBaseInitialized(FormBase form)
        {

            if (form is VatsForm)
            {
                vf = form as VatsForm;
                // Handlers are attached with +=, so a form passed here twice would run each of
                // them twice.
                form.Load += VatsForm_Load;
                form.SelectionChanged += vf_SelectionChanged;
                // New VATs are linked after insert, once the record has an ID; edits are handled
                // before update; deletes first remove the linked rt_vats row.
                form.dbController.BeforeUpdate += new CheckUserInputEvent(vf_DbController_BeforeUpdate);
                form.dbController.AfterInsert += new RecordHandlingEvent(vf_DbController_AfterInsert);
                form.dbController.BeforeDelete += new CheckUserInputEvent(vf_DbController_BeforeDelete);
                // The tab page is injected after the handlers are attached; the handlers look up
                // its controls by name only when they run.
                FormBase.InjectControl<InjectingVatsForm>("tpRTVat", form, "tabControl");
            };

            if (form is ShopsForm)
            {
                // Shops and tills only get a tab page here; no save or selection handler is
                // attached to them.
                sf = form as ShopsForm;
                FormBase.InjectControl<InjectingShopsForm>("tpRTShop", form, "tabControl");
            };

            if (form is TillsForm)
            {
                tillsf = form as TillsForm;
                FormBase.InjectControl<InjectingTillsForm>("tpRTTill", form, "tabControl");
            }


            if (form is PaymentsForm)
            {
                paymentsf = form as PaymentsForm;
                form.SelectionChanged += paymentsf_SelectionChanged;
                // After update and after insert share the same rt_payments_config upsert, so both
                // new and edited payments store the chosen RT payment type.
                form.dbController.AfterUpdate += new RecordHandlingEvent(pfm_DbController_AfterUpdate);
                form.dbController.AfterInsert += new RecordHandlingEvent(pfm_DbController_AfterInsert);
                // Rejects RT payment type 3 unless the payment type or the use mode allows it.
                form.dbController.CheckUserInput += new CheckUserInputEvent(pfm_DbController_CheckUserInput);
                FormBase.InjectControl<InjectingPaymentsForm>("tpRTPayment", form, "tabControl");
            };

            if (form is SystemParametersForm)
            {
                spf = form as SystemParametersForm;
                // Load fills the RT controls from rt_setup; CheckUserInput1 checks them and writes
                // rt_setup back.
                form.Load += spf_Load;
                form.dbController.CheckUserInput += new CheckUserInputEvent(spf_DbController_CheckUserInput1);
                // Three tab pages come from the same injecting control type, picked by page name;
                // the system-parameter handlers search across all of them because LookForControl
                // walks the whole form.
                FormBase.InjectControl<InjectingSystemParametersForm>("tpRT", form, "tabControl");
                FormBase.InjectControl<InjectingSystemParametersForm>("tpFirmware", form, "tabControl");
                FormBase.InjectControl<InjectingSystemParametersForm>("tpRTRounding", form, "tabControl");
            };

            if (form is TransactionsForm)
            {
                tf = form as TransactionsForm;
                // The transactions form only gets its tab page.
                FormBase.InjectControl<InjectingTransactionsForm>("tpRTTransInfo", form, "tabControl");
            };




        }


        /// <summary>
        /// Runs before a VAT delete and returns true on every path. When the first selected VAT has
        /// a non-zero RT_VAT_ID, the rt_vats row with that id is deleted straight away by SQL.
        /// </summary>
        private bool vf_DbController_BeforeDelete()
        {

            if (vf.dbController.SelectedRecords.RecordCount <= 0)
            {
                return true;
            }

            //Trovo records vats
            DbDataRecord rVat = vf.dbController.SelectedRecords.GetRecord(0);
            // Only the first selected record is read, even when several are selected.
            decimal vatPercent = SafeConvert.ToDecimal(rVat["VAT_PERCENT"]);
            string vatDescri = SafeConvert.ToString(rVat["DESCRIPTION"]);
            int rtVatID = SafeConvert.ToInt32(rVat["RT_VAT_ID"]);

            if (rtVatID == 0)
                return true;

            // rtVatID is an int, so only digits go into the delete statement.
            string sql = string.Format("delete from rt_vats where id = {0}", rtVatID);
            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            return true;
        }

        /// <summary>
        /// Runs after a new VAT is saved. A positive percent gets an rt_vats department row, reused
        /// when one matches on percent, sale type and ATECO code, else created on the first free
        /// department; zero or a negative percent is linked to the rt_vats row whose description is
        /// the nature code chosen in the combo. The link is written to vats.rt_vat_id by SQL; each
        /// early return leaves it unset, and none of them undoes the VAT insert itself.
        /// </summary>
        private void vf_DbController_AfterInsert(DbDataRecord record)
        {
            // A non-positive ID means there is no row to link, so nothing is done.
            if (record.ID <= 0)
                return;

            decimal vatPercent;
            vatPercent = 0;

            int posRtVat = 0;

            //Check vatPercent
            if (record.FieldPresent("VAT_PERCENT"))
            {
                vatPercent = record["VAT_PERCENT"].ToDecimal();
            }

            //Se vatPercent == 0 salto Insert
            if (vatPercent > 0)
            {

                //Trovo la prima RT_VAt libera
                //50254|* The record cannot be associated to an existing article or group department.
                //50256|* The record cannot be associated because it is wrong or the existing departments are 9.
                string sql = string.Empty;
                bool loop = true;
                // Example: with departments 1, 2 and 4 taken, the probes read 1 (taken), 2 (taken)
                // and 3 (free), so cont ends at 3 and the new row gets department 3.
                int cont = 1;
                while (loop)
                {
                    // Probes departments from 1 upward and takes the first one with no rt_vats
                    // row. After 9 it jumps to 15, so only departments 1 to 9 and 15 can be handed
                    // out.
                    sql = string.Format("select count(*) from rt_vats where dep = {0}", cont);
                    // Each probe is its own count query, so up to ten queries run: nine for 1 to 9
                    // and one for 15.
                    if (Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32() > 0)
                    {
                        cont++;
                    }
                    else
                    {
                        loop = false;
                    }
                    // Department 10 is never tried. When 9 is taken the counter lands on 15, and
                    // if 15 is taken as well it reaches 16 and the loop stops.
                    if (cont == 10) { cont = 15; }
                    if (cont > 15) { loop = false; }
                }

                // The counter is 16 when every allowed department is taken, and then nothing is
                // inserted and vats.rt_vat_id is left alone. The check against 10 can never hold
                // at this point, because line 192 has already turned 10 into 15.
                if (cont == 10 || cont >= 16)
                {
                    return;
                }

                // The RT controls sit in the injected tab page, so they are searched by name over
                // the whole form; a name that is not found gives null here.
                ComboBox cbSndVat = LookForControl(vf, "cbRtVatDescr") as ComboBox;
                DbDateEdit rtDate = LookForControl(vf, "edRTdate") as DbDateEdit;
                DbComboBox saleType = LookForControl(vf, "cbSaleType") as DbComboBox;
                DbTextEdit atecoCode = LookForControl(vf, "teRTAtecoCode") as DbTextEdit;
                DbCheckEdit sndType = LookForControl(vf, "chkSndVat") as DbCheckEdit;

                //Gestisco caso sopra ma comboBox campo attivo
                if (!string.IsNullOrEmpty(cbSndVat.Text))
                {
                    // The text is turned into a number by removing the percent sign and trimming,
                    // so "22%" becomes 22.
                    decimal rtvatPercent = SafeConvert.ToDecimal(cbSndVat.Text.Replace('%', ' ').Trim());
                    // Example: a VAT saved at 10 while the combo shows "22%" gives 22, not equal
                    // to 10, so the RT controls are cleared and the new VAT is left with no link.
                    // An empty combo skips this comparison.
                    if (vatPercent != rtvatPercent)
                    {
                        cbSndVat.Items.Clear();
                        cbSndVat.Text = "";
                        saleType.Text = "";
                        atecoCode.Text = "";
                        sndType.Checked = false;
                        rtDate.DbValue = null;

                        return;
                    }
                }

                //controllo user input descrizione / descrizione doppia e codici;
                if (!string.IsNullOrEmpty(SafeConvert.ToString(atecoCode.Text)))
                {
                    long n = 0;
                    // TryParse with integer rules: "471100" passes, while "47.11" and "ABC" fail.
                    // A failure shows an error and leaves the VAT saved but unlinked.
                    if (!long.TryParse(SafeConvert.ToString(atecoCode.Text), out n))
                    {
                        QUAVORIXMessageBox.Show(Translation.Trl.T("ATECO code non puo' essere alfanumerico"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // saleTypes starts from the combo's DbValue; only an empty DbValue text swaps in
                // the rt_setup default.
                int saleTypes = saleType.DbValue.ToInt32();
                // If no sale type is picked in the combo, the global rt_sale_types from rt_setup
                // is used.
                if (string.IsNullOrEmpty(saleType.DbValue.ToString()))
                {
                    sql = string.Format("select rt_sale_types from rt_setup ");
                    saleTypes = Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32();
                }

                // rt_vats rows are shared. An existing row with the same percent, sale type and
                // ATECO code (including a NULL code) is reused instead of a new one being created.
                if (!this.checkDuplicatedRow(saleTypes, string.IsNullOrEmpty(atecoCode.Text)?" rt_ateco_code is NULL ":" rt_ateco_code = " + SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), vatPercent))
                {
                    //Insert in RT_VAT
                    posRtVat = Globals.Server.SelectNextval(Globals.DbAlias, "RT_VATS");

                    // The id has just been taken from the RT_VATS sequence. The two statements
                    // differ only in rt_date, which is a TO_DATE literal when the date control has
                    // a value and null otherwise; the ATECO code is quoted or written as null, and
                    // rt_snd_vat is the checkbox through ToInt32.
                    if (!string.IsNullOrEmpty(rtDate.DbValue.ToString()))
                    {
                        // vat_description is built as the percent with "#.##" plus "%", so 22.00
                        // becomes "22%" and 5.5 becomes "5.5%". The percent literal has any comma
                        // swapped for a dot, so a comma-decimal culture still produces valid SQL.
                        sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                        posRtVat, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), SqlHelper.TO_DATE((DateTime)rtDate.DbValue, false), saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                    }
                    else
                    {
                        sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                        posRtVat, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), "null", saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                    }

                    //controllo else e aggiorno posRtVat
                    if (Globals.Server.ExecuteSql(Globals.DbAlias, sql) == 0)
                    {
                        //ripeto select next id per errore oracle che non salva campi

                        sql = string.Format("select MAX(id) from rt_vats");
                        // Zero affected rows from the first insert lead here. Example: with
                        // MAX(id) at 41 the retry inserts id 42 with the same values, and 42 is
                        // the id that gets linked.
                        posRtVat = Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32() + 1;

                        if (!string.IsNullOrEmpty(rtDate.DbValue.ToString()))
                        {
                            sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                            posRtVat, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), SqlHelper.TO_DATE((DateTime)rtDate.DbValue, false), saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                        }
                        else
                        {
                            sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                            posRtVat, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), "null", saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());
                            
                        }


                        // The retry's result is not looked at; posRtVat keeps the retry id in any
                        // case.
                        Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                    }             
                }
                else
                {
                    // When a matching row already exists, the lowest matching id is linked.
                    // getRTVatID returns 0 if the lookup gives null.
                    posRtVat = this.getRTVatID(saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? " rt_ateco_code is NULL " : " rt_ateco_code = " + SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), vatPercent);
                }


                //Aggiorno riga in vatPercent
                sql = string.Format("update vats set rt_vat_id={0} where id = {1}", posRtVat, record.ID);
                // The new-row and reused-row paths both end here, writing posRtVat into
                // vats.rt_vat_id; a reuse lookup that returned 0 writes 0.
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
            else
            {
                // A VAT of zero gets no new department. It has to point at an existing rt_vats row
                // whose description is the nature code chosen in the combo, and that row's fields
                // are then overwritten.
                ComboBox cbSndVat = LookForControl(vf, "cbRtVatDescr") as ComboBox;
                DbDateEdit rtDate = LookForControl(vf, "edRTdate") as DbDateEdit;
                DbComboBox saleType = LookForControl(vf, "cbSaleType") as DbComboBox;
                DbTextEdit atecoCode = LookForControl(vf, "teRTAtecoCode") as DbTextEdit;
                DbCheckEdit sndType = LookForControl(vf, "chkSndVat") as DbCheckEdit;

                // The combo text is matched exactly against vat_description after quoting with
                // SqlHelper.Quote.
                string sql = string.Format(@"SELECT id FROM rt_vats WHERE vat_description = " + SqlHelper.Quote(cbSndVat.Text));

                object res = Globals.Server.ExecuteScalar(Globals.DbAlias, sql);

                int rtVatId = 0;
                // If no rt_vats row has that description, only a message is shown, and
                // vats.rt_vat_id keeps its current value.
                if (res != null)
                {
                    rtVatId = SafeConvert.ToInt32(res);
                }
                else
                {
                    QUAVORIXMessageBox.Show(Translation.Trl.T(string.Format("Check in RT_VATS vat_description {0}", cbSndVat.Text)));
                    return;
                }

                // The link is written first, then rt_date in its own statement so it can be either
                // null or a TO_DATE literal, then the remaining fields.
                sql = string.Format("update vats set rt_vat_id={0} where id = {1}", rtVatId, record.ID);
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                if (string.IsNullOrEmpty(rtDate.DbValue.ToString()))
                {
                    sql = string.Format("update rt_vats set rt_date=null where id = {0}", rtVatId);
                }
                else
                {
                    sql = string.Format("update rt_vats set rt_date={0} where id = {1}", SqlHelper.TO_DATE((DateTime)rtDate.DbValue, false), rtVatId);
                }

                Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                // The sale type comes straight from the combo here, with no rt_setup fallback as
                // in the positive branch. vat_description is set to the same text the row was
                // found by, so it keeps its value.
                sql = string.Format("update rt_vats set rt_sale_types = {0}, rt_ateco_code = {1}, rt_snd_vat = {2}, vat_description = {3} where id = {4}",
                saleType.DbValue.ToInt32(), string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32(), SqlHelper.Quote(cbSndVat.Text), rtVatId);
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
        }

        /// <summary>
        /// The atecoCode argument is a complete SQL condition, either "rt_ateco_code is NULL" or
        /// "rt_ateco_code = '...'", and is pasted into the WHERE clause as it is.
        /// </summary>
        private bool checkDuplicatedRow(int saleTypes, string atecoCode, decimal vatPercent)
        {
            // The percent literal has any comma swapped for a dot, as in the inserts.
            string sql = string.Format("select count(*) from rt_vats where VAT_Percent = {0}  and rt_sale_types = {1} and {2}", vatPercent.ToString().Replace(",", "."), saleTypes , atecoCode);

            // Any count above zero means a match; two matching rows give 2 and still only true.
            int num = Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32();
            if (num == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the lowest matching rt_vats id, or 0 when the query gives null.
        /// </summary>
        private int getRTVatID(int saleTypes, string atecoCode, decimal vatPercent)
        {
            // Both callers reach this only after checkDuplicatedRow reported a match with the same
            // three arguments, so a row should be found.
            string sql = string.Format(@"SELECT min(id) FROM rt_vats WHERE VAT_Percent = {0} and rt_sale_types = {1} and {2}",
                vatPercent.ToString().Replace(",", "."), saleTypes, atecoCode);
            
            object res = Globals.Server.ExecuteScalar(Globals.DbAlias, sql);

            if (res != null)
            {
                return SafeConvert.ToInt32(res);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs before a vats update. Returning false cancels the save. It writes straight to
        /// rt_vats and to vats.rt_vat_id, so those rows are changed before the main record is
        /// saved.
        /// </summary>
        private bool vf_DbController_BeforeUpdate()
        {

            // With no selection there is nothing to check and the save goes on.
            if (vf.dbController.SelectedRecords.RecordCount <= 0)
            {
                return true;
            }


            //Trovo records vats
            DbDataRecord rVat = vf.dbController.SelectedRecords.GetRecord(0);
            // Only the first selected record is used; its ID is the vats row that the SQL below
            // relinks.
            int vatId = SafeConvert.ToInt32(rVat["ID"]);
            decimal vatPercent = SafeConvert.ToDecimal(rVat["VAT_PERCENT"]);

            ComboBox cbSndVat = LookForControl(vf, "cbRtVatDescr") as ComboBox;
            DbDateEdit rtDate = LookForControl(vf, "edRTdate") as DbDateEdit;
            DbComboBox saleType = LookForControl(vf, "cbSaleType") as DbComboBox;
            DbTextEdit atecoCode = LookForControl(vf, "teRTAtecoCode") as DbTextEdit;
            DbCheckEdit sndType = LookForControl(vf, "chkSndVat") as DbCheckEdit;


            //Controllo se Vat Percent == 0
            if (vatPercent == 0)
            {
                 // Zero percent: relink to the rt_vats row named by the combo's nature code and
                 // overwrite its sale type, ATECO code, flag and description. Unlike the insert
                 // handler, rt_date is not written on this path. A negative percent matches
                 // neither branch, so the save goes on with no RT writes.
                 string sql = string.Format(@"SELECT id FROM rt_vats WHERE vat_description = " + SqlHelper.Quote(cbSndVat.Text));

                 object res = Globals.Server.ExecuteScalar(Globals.DbAlias, sql);

                 int rtVatId = 0;
                 if (res != null)
                 {
                     rtVatId = SafeConvert.ToInt32(res);
                 }
                 else
                 {
                     QUAVORIXMessageBox.Show(Translation.Trl.T(string.Format("Check in RT_VATS vat_description {0}", cbSndVat.Text)));
                     // No rt_vats row with that description cancels the save after the message,
                     // with nothing written.
                     return false;
                 }

                 sql = string.Format("update vats set rt_vat_id={0} where id = {1}", rtVatId, vatId);
                 Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                 sql = string.Format("update rt_vats set rt_sale_types = {0}, rt_ateco_code = {1}, rt_snd_vat = {2}, vat_description = {3} where id = {4}",
                 saleType.DbValue.ToInt32(), string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32(), SqlHelper.Quote(cbSndVat.Text), rtVatId);
                 Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                return true;
            }

            //Gestisco caso sopra ma comboBox campo attivo
            if (vatPercent > 0)
            {
                // For a positive percent the target row is picked in this order: a matching
                // rt_vats row, then the row already linked, then a new department row.
                bool duplicBool = false;
                int rtVatId = 0;

                // A row with the same percent, sale type and ATECO code takes priority over the
                // row already linked.
                duplicBool = this.checkDuplicatedRow(saleType.DbValue.ToInt32(), string.IsNullOrEmpty(atecoCode.Text) ? " rt_ateco_code is NULL " : " rt_ateco_code = " + SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), vatPercent);

                    

                // The duplicate lookup uses the combo's sale type through ToInt32 with no rt_setup
                // fallback.
                if (duplicBool)
                {
                    rtVatId = this.getRTVatID(saleType.DbValue.ToInt32(), string.IsNullOrEmpty(atecoCode.Text) ? " rt_ateco_code is NULL " : " rt_ateco_code = " + SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), vatPercent);
                }
                else
                {
                    // With no matching row the current link is kept, which is 0 for a VAT that was
                    // never linked.
                    rtVatId = rVat["RT_VAT_ID"].ToInt32();
                }

                string sql = string.Empty;

                // A non-zero id means a row exists to update. Zero means the record was never
                // linked, so a department has to be allocated.
                if (rtVatId != 0)
                {
                    // The link is written before the ATECO check below. An ATECO value that fails
                    // the check cancels the save but leaves this update in place.
                    sql = string.Format("update vats set rt_vat_id = {0} where id = {1}", rtVatId, vatId);
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                    if (!string.IsNullOrEmpty(SafeConvert.ToString(atecoCode.Text)))
                    {
                        long n = 0;
                        if (!long.TryParse(SafeConvert.ToString(atecoCode.Text), out n))
                        {
                            QUAVORIXMessageBox.Show(Translation.Trl.T("ATECO code non puo' essere alfanumerico"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    // rt_date is written only to rtVatId, which is the lowest matching id when a
                    // duplicate was found.
                    if (string.IsNullOrEmpty(rtDate.DbValue.ToString()))
                    {
                        sql = string.Format("update rt_vats set rt_date=null where id = {0}", rtVatId);
                    }
                    else
                    {
                        sql = string.Format("update rt_vats set rt_date={0} where id = {1}", SqlHelper.TO_DATE((DateTime)rtDate.DbValue, false), rtVatId);
                    }

                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                    // Without a duplicate only the linked row is updated. With one, every row
                    // matching the same key is rewritten to the same values, so those rows stay
                    // consistent.
                    if (!duplicBool)
                    {
                        sql = string.Format("update rt_vats set rt_sale_types = {0}, rt_ateco_code = {1}, rt_snd_vat = {2} where id = {3}",
                        saleType.DbValue, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32(), rtVatId);
                    }
                    else
                    {
                        // Example: percent 22, sale type 1, ATECO 471100. Every row with those
                        // values is matched, and sale type and ATECO are set to the values they
                        // were matched on, so in effect only rt_snd_vat changes on those rows.
                        sql = string.Format("update rt_vats set rt_sale_types = {0}, rt_ateco_code = {1}, rt_snd_vat = {2} where VAT_Percent = {3} and rt_sale_types = {4} and {5}",
                        saleType.DbValue.ToInt32(), string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32(), vatPercent.ToString().Replace(",", "."), saleType.DbValue.ToInt32(), string.IsNullOrEmpty(atecoCode.Text) ? " rt_ateco_code is NULL " : " rt_ateco_code = " + SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)));
                    }

                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                }
                else
                {
                    //Trovo la prima RT_VAt libera
                    //50254|* The record cannot be associated to an existing article or group department.
                    //50256|* The record cannot be associated because it is wrong or the existing departments are 9.
                    sql = string.Empty;
                    // Same probing as in the insert handler: the first department from 1 to 9,
                    // then 15, that has no rt_vats row.
                    bool loop = true;
                    int cont = 1;
                    while (loop)
                    {
                        sql = string.Format("select count(*) from rt_vats where dep = {0}", cont);
                        if (Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32() > 0)
                        {
                            cont++;
                        }
                        else
                        {
                            loop = false;
                        }
                        if (cont == 10) { cont = 15; }
                        if (cont > 15) { loop = false; }
                    }

                    // With every department taken the save still goes on, returning true, and the
                    // VAT stays unlinked.
                    if (cont == 10 || cont >= 16)
                    {
                        return true;
                    }

                    // A new row is inserted here without a second duplicate check, since the check
                    // above found none.
                    rtVatId = Globals.Server.SelectNextval(Globals.DbAlias, "RT_VATS");

                    // Unlike the duplicate lookup above, the insert does fall back to the rt_setup
                    // sale type when the combo is empty.
                    int saleTypes = saleType.DbValue.ToInt32();
                    if (string.IsNullOrEmpty(saleType.DbValue.ToString()))
                    {
                        sql = string.Format("select rt_sale_types from rt_setup ");
                        saleTypes = Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32();
                    }

                    //due casi:
                    if (!string.IsNullOrEmpty(rtDate.DbValue.ToString()))
                    {
                        sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                        rtVatId, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), SqlHelper.TO_DATE((DateTime)rtDate.DbValue, false), saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                    }
                    else
                    {
                        sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                        rtVatId, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), "null", saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                    }

                    //controllo else e aggiorno posRtVat
                    if (Globals.Server.ExecuteSql(Globals.DbAlias, sql) == 0)
                    {
                        //ripeto select next id per errore oracle che non salva campi

                        sql = string.Format("select MAX(id) from rt_vats");
                        // Same retry as in the insert handler: MAX(id) plus one, so 41 gives 42.
                        rtVatId = Globals.Server.ExecuteScalar(Globals.DbAlias, sql).ToInt32() + 1;

                        if (!string.IsNullOrEmpty(rtDate.DbValue.ToString()))
                        {
                            sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                            rtVatId, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), SqlHelper.TO_DATE((DateTime)rtDate.DbValue, false), saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                        }
                        else
                        {
                            sql = string.Format("insert into rt_vats(id, vat_percent, dep, vat_description, rt_date, rt_sale_types, rt_ateco_code, rt_snd_vat) values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})",
                            rtVatId, vatPercent.ToString().Replace(",", "."), cont, SqlHelper.Quote(vatPercent.ToString("#.##") + "%"), "null", saleTypes, string.IsNullOrEmpty(atecoCode.Text) ? "null" : SqlHelper.Quote(SafeConvert.ToString(atecoCode.Text)), sndType.Checked.ToInt32());

                        }


                        Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                    }

                    //Aggiorno riga in vatPercent
                    sql = string.Format("update vats set rt_vat_id={0} where id = {1}", rtVatId, vatId);
                    // The vats link is written last, pointing at the new or retried id.
                    Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                }
                
            }

            return true;

        }


        /// <summary>
        /// Preselects the sale type for a new VAT from the global rt_setup default, but only when
        /// that value is positive.
        /// </summary>
        private void VatsForm_Load(object sender, EventArgs e)
        {
            DbComboBox saleType = LookForControl(vf, "cbSaleType") as DbComboBox;

            //rt_setup select saleType
            DbDataRecord rVatSetup = Globals.SelectRecord(string.Format(@"select * from rt_setup"));

            // A missing rt_setup row, or an ID of 0 or less, leaves the sale type combo as it is.
            if (rVatSetup == null || rVatSetup["ID"].ToInt32() <= 0)
                return;

            if (SafeConvert.ToInt32(rVatSetup["rt_sale_types"]) > 0)
            {
                saleType.DbValue = rVatSetup["rt_sale_types"].ToInt32();
            }
        }

        /// <summary>
        /// Clears every RT control first, so a record with no link shows empty fields rather than
        /// the previous record's values.
        /// </summary>
        private void vf_SelectionChanged()
        {

            ComboBox cbSndVat = LookForControl(vf, "cbRtVatDescr") as ComboBox;
            DbDateEdit rtDate = LookForControl(vf, "edRTdate") as DbDateEdit;
            DbComboBox saleType = LookForControl(vf, "cbSaleType") as DbComboBox;
            DbTextEdit atecoCode = LookForControl(vf, "teRTAtecoCode") as DbTextEdit;
            DbCheckEdit sndType = LookForControl(vf, "chkSndVat") as DbCheckEdit;

            sndType.Checked = false;

            string rtDescri = null;
            cbSndVat.Items.Clear();
            cbSndVat.Text = "";
            saleType.Text = "";
            atecoCode.Text = "";
            sndType.Checked = false;
            rtDate.DbValue = null;

            // With no selection the cleared controls stay as they are.
            if (vf.dbController.SelectedRecords.RecordCount <= 0)
                return;

            //Trovo records vats
            DbDataRecord rVat = vf.dbController.SelectedRecords.GetRecord(0);
            decimal vatPercent = SafeConvert.ToDecimal(rVat["VAT_PERCENT"]);
            string vatDescri = SafeConvert.ToString(rVat["DESCRIPTION"]);
            // RT_VAT_ID is the link written by the save handlers; 0 means none.
            int rtVatId = SafeConvert.ToInt32(rVat["RT_VAT_ID"]);


            string sql = string.Empty;

            // Both branches build the same query.
            if (vatPercent == 0)
            {
                sql = string.Format(@"SELECT rtv.id, rtv.vat_percent, rtv.VAT_Description  as description, rtv.rt_date, rtv.rt_sale_types, rt_ateco_code, rt_snd_vat FROM rt_vats rtv WHERE rtv.vat_percent={0} and id = {1}", vatPercent.ToString().Replace(",", "."), rtVatId);
            }
            else
            {
                sql = string.Format(@"SELECT rtv.id, rtv.vat_percent, rtv.VAT_Description  as description, rtv.rt_date, rtv.rt_sale_types, rt_ateco_code, rt_snd_vat FROM rt_vats rtv WHERE rtv.vat_percent={0} and id = {1}", vatPercent.ToString().Replace(",", "."), rtVatId);
            }

            // An unlinked record keeps the cleared controls and is not offered the nature-code
            // list.
            if (rtVatId == 0)
                return;

            // The query needs both the linked id and the VAT's own percent, so a link to an
            // rt_vats row stored with another percent returns no rows and the controls stay empty.
            // Example: a 10% VAT linked to a row stored at 22% loads nothing.
            DataTable tRtVats = Globals.SelectDataTable(sql);

            string rtVatDescri = string.Empty;

            // Each returned row adds its description to the combo and overwrites the other
            // controls, so the last row's values are the ones shown.
            foreach (DataRow rRtVat in tRtVats.Rows)
            {
                cbSndVat.Items.Add(rRtVat["description"].ToString());
                rtVatDescri = rRtVat["description"].ToString();
                rtDescri = rRtVat["rt_date"].ToString();

                saleType.DbValue = SafeConvert.ToInt32(rRtVat["rt_sale_types"]);

                atecoCode.Text = SafeConvert.ToString(rRtVat["rt_ateco_code"]);

                // The box is ticked only when rt_snd_vat is exactly 1.
                if (SafeConvert.ToInt32(rRtVat["rt_snd_vat"]) == 1)
                {
                    sndType.Checked = true;
                }
                else
                {
                    sndType.Checked = false;
                }
            }
            
            // A non-zero VAT shows only its own rt_vats description. A zero VAT gets the fixed
            // list of nature codes.
            if (vatPercent != 0)
            {   
                // FindStringExact returns -1 when the text is missing, and a SelectedIndex of -1
                // leaves no item selected.
                cbSndVat.SelectedIndex = cbSndVat.FindStringExact(rtVatDescri);

                if (!string.IsNullOrEmpty(rtDescri))
                {
                    // The date text is parsed back with Convert.ToDateTime in the current culture.
                    rtDate.DbValue = Convert.ToDateTime(rtDescri);
                }
                else
                {
                    rtDate.DbValue = null;
                }
            }
            else
            {
                // FillComboVats clears the items added above and puts in the fixed nature codes.
                // On this path the date control is not filled, so it stays empty even when the
                // linked row has rt_date.
                FillComboVats(cbSndVat);

                if (rtVatId != 0)
                {
                    // The description is read again by id alone, without the percent condition
                    // used above.
                    sql = string.Format("SELECT VAT_Description FROM rt_vats WHERE id = {0}", rtVatId);

                    object res =  Globals.Server.ExecuteScalar(Globals.DbAlias, sql);

                    string rtDesc = string.Empty;

                    if (res != null)
                    {
                        rtDesc = SafeConvert.ToString(res);
                    }
                    // If the linked row has no description, the selection falls back to the VAT's
                    // own description.
                    if (!string.IsNullOrEmpty(rtDesc))
                    {
                        cbSndVat.SelectedIndex = cbSndVat.FindStringExact(rtDesc);
                    }
                    else
                    {
                        //Caso Errato
                        cbSndVat.SelectedIndex = cbSndVat.FindStringExact(vatDescri);
                    }
                }
                else
                {
                    //Caso corretto
                    cbSndVat.SelectedIndex = cbSndVat.FindStringExact(vatDescri);
                }
            }   
        }

        /// <summary>
        /// Loads the RT payment type mapped to the selected payment. Payment types 1, 3 and 5 lock
        /// the combo.
        /// </summary>
        private void paymentsf_SelectionChanged()
        {
            if (paymentsf.dbController.SelectedRecords.RecordCount <= 0)
                return;

            DbDataRecord rPayment = paymentsf.dbController.SelectedRecords.GetRecord(0);

            // PAYMENT_TYPE decides below whether the RT type can be edited.
            int pType = SafeConvert.ToInt32(rPayment["PAYMENT_TYPE"]);

            int posPayment = SafeConvert.ToInt32(rPayment["ID"]);

            DbComboBox cbRTPaymentType = LookForControl(paymentsf, "cbRTPaymentType") as DbComboBox;
            // No rt_payments_config row yields a null scalar, which leaves the combo empty.
            string sqlRtPayType = string.Format(@"SELECT rt_payment_type FROM rt_payments_config  WHERE payment_id = {0}", posPayment);
            object rtPayRes = Globals.Server.ExecuteScalar(Globals.DbAlias, sqlRtPayType);

            if(rtPayRes == null)
            {
                cbRTPaymentType.DbValue = null;
            }
            else
            {
                cbRTPaymentType.DbValue = SafeConvert.ToInt32(rtPayRes);
            }


            // Disabling only stops editing: the value loaded above stays in the combo and the
            // after-save handlers still write it.
            switch (pType)
            {
                case 1: // 1 cash
                case 3: // 3 Ticket_Rest
                case 5: // 5 Credit
                    cbRTPaymentType.Enabled = false;
                    return;
                default:
                    cbRTPaymentType.Enabled = true;
                    return;
            }
        }

        /// <summary>
        /// Inserts or updates the single rt_payments_config row for this payment. Nothing is
        /// written while no RT type is chosen.
        /// </summary>
        private void pfm_DbController_AfterInsert(DbDataRecord record)
        {
            // A non-positive ID means there is no payment row to attach the config to.
            if (record.ID <= 0)
                return;

            DbComboBox cbRTPaymentType = LookForControl(paymentsf, "cbRTPaymentType") as DbComboBox;

            // Only DBNull counts as no choice; any other value, including one shown in a disabled
            // combo, is written.
            if(cbRTPaymentType.DbValue == System.DBNull.Value )
                return;

            int posPayment = 0;
            // This lookup decides between insert and update; the update then targets payment_id
            // rather than the id found here.
            string sql = string.Format("select id from rt_payments_config where payment_id = {0}", record.ID);
            object res = Globals.Server.ExecuteScalar(Globals.DbAlias, sql);
            if (res != null)
            {
                posPayment = SafeConvert.ToInt32(res);
            }

            // A zero id means no config row exists yet, so one is inserted using the next sequence
            // value.
            if (posPayment == 0)
            {
                posPayment = Globals.Server.SelectNextval(Globals.DbAlias, "rt_payments_config");

                // DbValue is formatted straight into the SQL; payment_id comes from the saved
                // record.
                sql = string.Format("insert into rt_payments_config(id, payment_id, rt_payment_type) values ({0}, {1}, {2})",
                posPayment, record.ID, cbRTPaymentType.DbValue);

                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
            else
            {
                sql = string.Format("update rt_payments_config set rt_payment_type = {0} where payment_id = {1}", cbRTPaymentType.DbValue, record.ID);
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
        }

        /// <summary>
        /// Runs after an existing payment is saved and performs the same upsert as
        /// pfm_DbController_AfterInsert, so a payment that had no config row gets one on its first
        /// save with an RT type chosen.
        /// </summary>
        private void pfm_DbController_AfterUpdate(DbDataRecord record)
        {

            if (record.ID <= 0)
                return;

            DbComboBox cbRTPaymentType = LookForControl(paymentsf, "cbRTPaymentType") as DbComboBox;

            if (cbRTPaymentType.DbValue == System.DBNull.Value)
                return;

            int posPayment = 0;
            string sql = string.Format("select id from rt_payments_config where payment_id = {0}", record.ID);
            object res = Globals.Server.ExecuteScalar(Globals.DbAlias, sql);
            if (res != null)
            {
                posPayment = SafeConvert.ToInt32(res);
            }

            if (posPayment == 0)
            {
                posPayment = Globals.Server.SelectNextval(Globals.DbAlias, "rt_payments_config");

                sql = string.Format("insert into rt_payments_config(id, payment_id, rt_payment_type) values ({0}, {1}, {2})",
                posPayment, record.ID, cbRTPaymentType.DbValue);

                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
            else
            {
                sql = string.Format("update rt_payments_config set rt_payment_type = {0} where payment_id = {1}", cbRTPaymentType.DbValue, record.ID);
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
        }

        /// <summary>
        /// RT payment type 3 is only allowed when the payment type is 7 or the use mode is 2. For
        /// each field the pending new value counts if it differs from the original.
        /// </summary>
        private bool pfm_DbController_CheckUserInput()
        {
            // Only RT payment type 3 is checked; every other value returns true at once. The
            // combo's DbValue is read through ToInt32.
            if ((LookForControl(paymentsf, "cbRTPaymentType") as DbComboBox).DbValue.ToInt32() == 3)
            {
                // Only the first selected record is examined.
                DbDataRecord rec = paymentsf.dbController.SelectedRecords.GetRecord(0);

                int payT = 0;
                int rtPayUse = 0;
                // When the two ints differ the new one is taken, and when they are equal the
                // original is the same number, so payT always ends as NewValue.ToInt32(). The use
                // mode below works the same way.
                if (rec.GetField("payment_type").OriginalValue.ToInt32() != rec.GetField("payment_type").NewValue.ToInt32())
                {
                    payT = rec.GetField("payment_type").NewValue.ToInt32();
                }
                else
                {
                    payT = rec.GetField("payment_type").OriginalValue.ToInt32();
                }

                if (rec.GetField("payment_use_mode").OriginalValue.ToInt32() != rec.GetField("payment_use_mode").NewValue.ToInt32())
                {
                    rtPayUse = rec.GetField("payment_use_mode").NewValue.ToInt32();
                }
                else
                {
                    rtPayUse = rec.GetField("payment_use_mode").OriginalValue.ToInt32();
                }

                // The save is rejected only when both conditions fail.
                if (payT != 7 && rtPayUse != 2)
                {
                    // Example: payment type 7 with use mode 0 passes, use mode 2 with payment type
                    // 1 passes, and payment type 1 with use mode 1 is rejected.
                    QUAVORIXMessageBox.Show(Translation.Trl.T("È possibile selezionare ‘non riscosso segue fattura’ solo se il campo USO PAGAMENTO  è impostato a ‘solo questo pagamento in transazione’"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Depth-first search by control Name over the whole tree, so injected tab pages are
        /// reached as well. Returns the first match, or null.
        /// </summary>
        public static Control LookForControl(Control container, string controlName)
        {
            // Pre-order search: a control is tested before its children, and each child's subtree
            // is searched fully before the next sibling, so that order decides which control wins
            // when names repeat.
            foreach (Control ctrl in container.Controls)
            {
                if (ctrl.Name == controlName)
                    return ctrl;
                Control foundCtrl = LookForControl(ctrl, controlName);
                if (foundCtrl != null)
                    return foundCtrl;
            }
            return null;
        }

        /// <summary>
        /// A direct cast, so a control with that name but of a different type throws
        /// InvalidCastException.
        /// </summary>
        public static T LookForControl<T>(Control container, string controlName) where T : Control
        {
            return (T)LookForControl(container, controlName);
        }

        /// <summary>
        /// Not attached to any event in the code shown. It reads from the shops form.
        /// </summary>
        private bool spf_DbController_CheckUserInput()
        {
            // sf is the shops form field, null until a shops form has been initialised; edCustVat
            // is looked up there, not in the system-parameters form.
            DbTextEdit vatLab = LookForControl(sf, "edCustVat") as DbTextEdit;

            // The check runs only when the system country is IT.
            if (QUAVORIX.Admin.Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.IT)
            {
                // The first two characters are skipped, so a value like "IT01234567890" is checked
                // as "01234567890". A value shorter than two characters makes Substring throw.
                if (DbCustomer.CheckItalianVatNumber(vatLab.Text.Substring(2)) != null)
                {
                    QUAVORIXMessageBox.Show(Translation.Trl.T("La partita IVA\\codice fiscale non é valida\\o:\nil codice di controllo non corrisponde."));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validates the RT system parameters and then writes all of rt_setup directly. Returning
        /// false cancels the save, and every check here runs before any write.
        /// </summary>
        private bool spf_DbController_CheckUserInput1()
        {
            // Every RT control on the system-parameter tabs is fetched by name; spf_Load fetches
            // the same set to fill them, so a renamed control has to be renamed in both.
            DbTextEdit vatLab = LookForControl(spf, "edVatLab") as DbTextEdit;
            DbTextEdit fisCode = LookForControl(spf, "edFiscalCode") as DbTextEdit;
            DbComboBox paperSaving = LookForControl(spf, "cbPaperSaving") as DbComboBox;
            DbComboBox saleTypes = LookForControl(spf, "cbSaleTypes") as DbComboBox;
            DbCheckEdit printingPayment = LookForControl(spf, "chkPrintingPayment") as DbCheckEdit;
            DbCheckEdit rtFinRepClosing = LookForControl(spf, "chkFinancialReportClosing") as DbCheckEdit;
            DbCheckEdit rtDoubleInvoice = LookForControl(spf, "chkDoubleInvoice") as DbCheckEdit;
            DbCheckEdit rtFirmwareUpdateHd7 = LookForControl(spf, "chkUpdateFirmware") as DbCheckEdit;
            DbTextEdit MOTFP81II = LookForControl(spf, "tbMOTFP81II") as DbTextEdit;
            DbTextEdit SIGFP81II = LookForControl(spf, "tbSIGFP81II") as DbTextEdit;
            DbTextEdit MOTFP81IIn = LookForControl(spf, "tbMOTFP81IIn") as DbTextEdit;
            DbTextEdit SIGFP81IIn = LookForControl(spf, "tbSIGFP81IIn") as DbTextEdit;
            DbTextEdit MOTFP90III = LookForControl(spf, "tbMOTFP90III") as DbTextEdit;
            DbTextEdit SIGFP90III = LookForControl(spf, "tbSIGFP90III") as DbTextEdit;
            DbTextEdit MOTFP90IIIn = LookForControl(spf, "tbMOTFP90IIIn") as DbTextEdit;
            DbTextEdit SIGFP90IIIn = LookForControl(spf, "tbSIGFP90IIIn") as DbTextEdit;
            DbTimeEdit timeoutUpdate = LookForControl(spf, "RTTimeoutUpd") as DbTimeEdit;
            DbTextEdit printRetry = LookForControl(spf, "tbRetryNum") as DbTextEdit;
            DbCheckEdit fiscalRoundingCheck = LookForControl(spf, "chkEnableRTRounding") as DbCheckEdit;
            DbSearchComboBox rtRoundingPaymentType = LookForControl(spf, "cbRTRoundingPaymentType") as DbSearchComboBox;
            DbSearchComboBox rtPaymentDiffArticle = LookForControl(spf, "cbRTPaymentDifferenceArticle") as DbSearchComboBox;
            DbTextEdit otpFirmwareLenght = LookForControl(spf, "tbOTPFirmware") as DbTextEdit;
            DbTextEdit maxVouchers = LookForControl(spf, "edMaxVouchers") as DbTextEdit;
            DbCheckEdit rtAutomaticStorno = LookForControl(spf, "chkAutomaticStorno") as DbCheckEdit;
            DbCheckEdit rtVoidOuterTill = LookForControl(spf, "chkVoidOuterTill") as DbCheckEdit;
            DbCheckEdit rtILotEnabled = LookForControl(spf, "chkEnableRTCheckStartInstantLottery") as DbCheckEdit;
            DbCheckEdit rtEnILotEnabledMess = LookForControl(spf, "chkEnableRTWarningMessInstantLottery") as DbCheckEdit;
            DbTextEdit rtWizardPasswd = LookForControl(spf, "edWizardPasswd") as DbTextEdit;
            DbTextEdit rtWizardTimeout = LookForControl(spf, "edWizardTimeout") as DbTextEdit;
            DbTextEdit rtILotAlertKeyDays = LookForControl(spf, "edILotteryAlertDays") as DbTextEdit;
            DbDateEdit rtILotStartDate = LookForControl(spf, "edInstantLotteryStartDate") as DbDateEdit;

            //new FP90III Daylight
            DbTextEdit rtUrlDST = LookForControl(spf, "edUrlDST") as DbTextEdit;
            DbTextEdit rtUrlNTP = LookForControl(spf, "edUrlNTP") as DbTextEdit;
            DbCheckEdit rtEnableDayLight = LookForControl(spf, "chkAbilitaOraLegale") as DbCheckEdit;
            DbCheckEdit rtEnableNTPService = LookForControl(spf, "chkEnableNTPService") as DbCheckEdit;

            DbComboBox rtDefaultEreceiptType = LookForControl(spf, "cbereceiptdefault") as DbComboBox;
            DbTextEdit ereceiptClearMonitor = LookForControl(spf, "edEreceiptClearPanel") as DbTextEdit;


            //CUSTOM PRINTER
            DbTextEdit rtNearEndReceiptTouch = LookForControl(spf, "edRTNearEndReceiptTouch") as DbTextEdit;
            DbTextEdit rtNearEndReceiptSelf = LookForControl(spf, "edRTNearEndReceiptSelf") as DbTextEdit;
            DbTextEdit rtNearEndReceiptVirtual = LookForControl(spf, "edRTNearEndReceiptVirtual") as DbTextEdit;

            // Example: 7 characters is rejected, 8 and 256 pass, 257 is rejected.
            if (!string.IsNullOrEmpty(otpFirmwareLenght.Text))
            {
                // Whether empty or not, the OTP must be between 8 and 256 characters, both ends
                // included. An empty OTP is allowed.
                if (otpFirmwareLenght.Text.Length > 256 || otpFirmwareLenght.Text.Length < 8)
                {
                    QUAVORIXMessageBox.Show(Translation.Trl.T("OTP Fimware Lenght {0}, must be 8 < Length < 256", otpFirmwareLenght.Text.Length ), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(maxVouchers.Text))
            {
                // Only a negative number is rejected, so 0 passes.
                if (maxVouchers.Text.ToInt32() < 0)
                {
                    QUAVORIXMessageBox.Show(Translation.Trl.T("Error on setting Max number of vouchers, {0}", maxVouchers.Text), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(rtILotAlertKeyDays.Text))
            {
                // Same rule for the alert days: a negative value stops the save, 0 passes.
                if (rtILotAlertKeyDays.Text.ToInt32() < 0)
                {
                    QUAVORIXMessageBox.Show(Translation.Trl.T("Error on setting alerts for dead keys after days, {0}", rtILotAlertKeyDays.Text), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // Fiscal rounding can only be turned on when the configuration satisfies the rules
            // below.
            if (fiscalRoundingCheck.CheckState == CheckState.Checked)
            {
                //Controlla che rt_rounded_payments sia ancora vuoto con lo stesso rt_payment_id
                int numRTRoundedPayments = Globals.Server.ExecuteScalar(Globals.DbAlias, string.Format(@"select count(*) from rt_rounded_payments")).ToInt32();

                // The count just above covers every rt_rounded_payments row. The selected record's
                // pending sysparam_rounded_payments child table gives numRows, which chooses
                // between the first-setup checks and the later-edit checks.
                DbDataRecord rec = spf.dbController.SelectedRecords.GetRecord(0);
                DbDataTable sysRoundedPaysTable = rec.GetTable("sysparam_rounded_payments");
                int numRows = sysRoundedPaysTable.RecordCount;
                DbDataRecord sysRoundedPay = null;

                // sysRoundedPay stays null when the child table is empty.
                if (numRows > 0)
                {
                    sysRoundedPay = sysRoundedPaysTable.GetRecord(0); //Only first record for check at FS 
                }

                //Se YES Controlla nella griglia quanti pagamenti sono abilitati a rt_payments_config
                DevExpress.XtraGrid.Views.Grid.GridView mainViewPayApps = (LookForControl(spf, "grdApplyForPaymentsRT") as DbGrid)?.MainView;

                // Se La griglia è vuota
                if (numRTRoundedPayments == 0 && mainViewPayApps != null && mainViewPayApps.DataRowCount == 0)
                {
                    // Controlla che sia nSelezionato solo 1 pagamento a rt_payments_config, se no error
                    if (numRows > 1 || numRows <= 0)
                    {
                        // Example: zero rows or two rows show this message with that count;
                        // exactly one row goes on to the next checks.
                        QUAVORIXMessageBox.Show(Translation.Trl.T("Cannot enable fiscal rounding because there are {0} payment", numRows), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    int PaymentId = 0;

                    // As in the payment check, either branch gives NewValue.ToInt32().
                    if (sysRoundedPay.GetField("payment_id").OriginalValue.ToInt32() != sysRoundedPay.GetField("payment_id").NewValue.ToInt32())
                    {
                        PaymentId = sysRoundedPay.GetField("payment_id").NewValue.ToInt32();
                    }
                    else
                    {
                        PaymentId = sysRoundedPay.GetField("payment_id").OriginalValue.ToInt32();
                    }

                    //Controlla se payment_id a rt_payments_config è di tipo CASH,  se NO error
                    if (Globals.Server.ExecuteScalar(Globals.DbAlias, string.Format(@"select payment_type from payments where id = {0} ", PaymentId)).ToInt32() != 1)
                    {
                        // Any payment_type other than 1 fails; 1 is the value the payment
                        // selection handler labels as cash.
                        QUAVORIXMessageBox.Show(Translation.Trl.T("Cannot enable fiscal rounding because there is not payment cash"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    int articlePayDiffId = 0;
                    // The same pending-or-stored choice is made for the difference article; 0 or
                    // less fails just below.
                    if (rec.GetField("PAY_DIFFERENCE_ARTICLE_ID").OriginalValue.ToInt32() != rec.GetField("PAY_DIFFERENCE_ARTICLE_ID").NewValue.ToInt32())
                    {
                        articlePayDiffId = rec.GetField("PAY_DIFFERENCE_ARTICLE_ID").NewValue.ToInt32();
                    }
                    else
                    {
                        articlePayDiffId = rec.GetField("PAY_DIFFERENCE_ARTICLE_ID").OriginalValue.ToInt32();
                    }

                    //PAY_DIFFERENCE_ARTICLE_ID must be set
                    if (articlePayDiffId <= 0)
                    {
                        QUAVORIXMessageBox.Show(Translation.Trl.T("Cannot enable fiscal rounding because there is not PAY_DIFFERENCE_ARTICLE"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    
                    //PAY_ROUND_FACTOR must be 0.050
                    double roundPayFactor = 0;

                    // The two texts are compared as strings and the new text is used when they
                    // differ, while equal texts are the same string, so the new text is what gets
                    // parsed in either case.
                    string roundPayFactorOrg = SafeConvert.ToString(rec.GetField("PAY_ROUND_FACTOR").OriginalValue);
                    string roundPayFactorNew = SafeConvert.ToString(rec.GetField("PAY_ROUND_FACTOR").NewValue);

                    // Use the pending value if it was changed, otherwise the stored one. An empty
                    // value counts as 0 and fails the check.
                    if (roundPayFactorOrg != roundPayFactorNew)
                    {
                        if(!string.IsNullOrEmpty(roundPayFactorNew))
                            roundPayFactor = Convert.ToDouble(roundPayFactorNew);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(roundPayFactorOrg))
                            roundPayFactor = Convert.ToDouble(roundPayFactorOrg);
                    }
                    
                    // Exact double comparison. It passes when the text parses to 0.05, for example
                    // "0.050" in an invariant or dot-decimal culture.
                    if(roundPayFactor != 0.050)
                    {
                        // Example: in a dot-decimal culture "0.05" and "0.050" both parse to 0.05
                        // and pass, while "0.1" fails.
                        QUAVORIXMessageBox.Show(Translation.Trl.T("Cannot enable fiscal rounding because there is not PAY_ROUND_FACTOR !=0.050"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // The left join keeps the article even when its vat1_id matches no VAT.
                    string sqlVatArticle = string.Format("select v.vat_percent from articles a left join vats v on v.id = a.vat1_id where a.id= {0}", articlePayDiffId);
                    // The percent goes through ToInt32, so a fractional VAT below 1 can read as 0
                    // and pass the check.
                    if (Globals.Server.ExecuteScalar(Globals.DbAlias, sqlVatArticle).ToInt32() != 0)
                    {
                        // A non-zero VAT on the difference article stops the save.
                        QUAVORIXMessageBox.Show(Translation.Trl.T("Cannot enable fiscal rounding because vat of PAY_DIFFERENCE_ARTICLE is not 0"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }


                }
                else if(numRows > 0)
                {
                    // Later edits: only the last row is checked. A grid payment that is already a
                    // rounded payment, or that is the same as the one being added, is rejected.
                    sysRoundedPay = sysRoundedPaysTable.GetRecord(numRows-1); //Only Last record for check at FS 

                    // Here NewValue is used directly for the last row's payment id.
                    int paymentId = sysRoundedPay.GetField("payment_id").NewValue.ToInt32();
                    // mainViewPayApps is dereferenced in this loop, so this branch needs the grid
                    // to have been found.
                    for (int i = 0; i < mainViewPayApps.DataRowCount; i++)
                    {
                        // Rows for which GetDataRow returns null are skipped.
                        DataRow mainViewRow = mainViewPayApps.GetDataRow(i);
                        if (mainViewRow != null)
                        {
                            //se id dentro rt_rounded_payments error
                            int id_pay = (mainViewRow["PAYMENT_ID"].ToInt32());

                            // A grid payment already present in sysparam_rounded_payments stops
                            // the save; this is tested before the comparison with the row being
                            // added.
                            if (Globals.Server.ExecuteScalar(Globals.DbAlias, string.Format(@"select count(*) from sysparam_rounded_payments where payment_id = {0} ", id_pay)).ToInt32() > 0)
                            {
                                QUAVORIXMessageBox.Show(Translation.Trl.T("The payment is already used in sysparam_rounded_payments.\nRemove it from the payments list."), Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            else if(id_pay == paymentId)
                            {
                                QUAVORIXMessageBox.Show(Translation.Trl.T("The payment is the same as you are inserting in sysparam_rounded_payments.\nRemove it from the payments list."), Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }
                //Controlla user input ok

                //Chiama FillComboPayment
                FillComboPayment(rtRoundingPaymentType);
                // FillComboPayment has just reloaded the combo with the eligible payments; a
                // DBNull value afterwards means none is selected and the save stops.
                if (rtRoundingPaymentType.DbValue == System.DBNull.Value)
                {
                    QUAVORIXMessageBox.Show(Translation.Trl.T("Selezionare un pagamento che abbia come RT PAYMENT TYPE ‘sconto a pagare’, come USO PAGAMENTO  il parametro diverso da ‘solo questo pagamento in transazione’ e come TIPO PAGAMENTO un ‘debitore’"), Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (QUAVORIX.Admin.Admin.SystemParameters.Country == DbSystemParameters.CountryCodes.IT)
            {
                // The fiscal code is checked as typed, with no prefix removed, and either failure
                // below shows the same message.
                string valCF = DbCustomer.CheckItalianCF(fisCode.Text);

                string vatLabText = string.Empty;
                if (!string.IsNullOrEmpty(vatLab.Text))
                {
                    // Drops a two-character prefix from the VAT number. An empty field is checked
                    // as an empty string.
                    vatLabText = vatLab.Text.Substring(2);
                }

                string valVat = DbCustomer.CheckItalianVatNumber(vatLabText);

                string errorCodeMessage = string.Empty;

                // Both checkers return null when the value is valid.
                if (valCF != null || valVat != null)
                {
                    errorCodeMessage = "La partita IVA\\codice fiscale non é valida\\o:\nil codice di controllo non corrisponde.";

                    QUAVORIXMessageBox.Show(Translation.Trl.T(errorCodeMessage));
                    return false;
                }

            }

            // Every check has passed; from here the control values are turned into SQL values for
            // rt_setup.
            string sql = string.Empty;
            int papSav = 0;
            // Checkbox states go through ToInt32 and combos through DbValue.ToInt32.
            papSav = paperSaving.DbValue.ToInt32();

            int prPay = 0;
            prPay = printingPayment.Checked.ToInt32();

            int finClose = 0;
            finClose = rtFinRepClosing.Checked.ToInt32();

            int conDoublInv = 0;
            conDoublInv = rtDoubleInvoice.Checked.ToInt32();

            int fwdUpdate = 0;
            fwdUpdate = rtFirmwareUpdateHd7.Checked.ToInt32();

            int saleTyp = 0;
            saleTyp = saleTypes.DbValue.ToInt32();

            // rt_sale_types is required. It is also the fallback for VAT department rows.
            if (saleTyp == 0)
            {
                QUAVORIXMessageBox.Show(Translation.Trl.T("Please define rt_sale_types in RT Parameters"));
                return false;
            }

            int frcEnabled = 0;
            frcEnabled = fiscalRoundingCheck.Checked.ToInt32();

            int rtAutStorn = 0;
            rtAutStorn = rtAutomaticStorno.Checked.ToInt32();

            int rtVoiOuterTil = 0;
            rtVoiOuterTil = rtVoidOuterTill.Checked.ToInt32();

            int rtIlOpenEn = 0;
            rtIlOpenEn = rtILotEnabled.Checked.ToInt32();

            int rtILEnableMess = 0;
            rtILEnableMess = rtEnILotEnabledMess.Checked.ToInt32();

            // A rounding payment of 0 picks the statement that leaves rt_rounding_payment_id
            // unchanged.
            int rtRoundPayType = 0;
            rtRoundPayType = rtRoundingPaymentType.DbValue.ToInt32();

            // A value of 0 is written as NULL to rt_round_article_id in both statements.
            int rtRoundArtID = 0;
            rtRoundArtID = rtPaymentDiffArticle.DbValue.ToInt32();

            int rtVAlle = 0;
            rtVAlle = rtEnableDayLight.Checked.ToInt32();

            int rtNTPEnable = 0;
            rtNTPEnable = rtEnableNTPService.Checked.ToInt32();


            int defaultEreceipt = 0;
            defaultEreceipt = rtDefaultEreceiptType.DbValue.ToInt32();

            // With no rounding payment selected, rt_rounding_payment_id is left out of the update,
            // so the stored value stays as it is. Neither form has a WHERE clause, so every
            // rt_setup row is updated.
            if (rtRoundPayType == 0)
            {
                // Placeholders are positional: {6} is the firmware-update checkbox, stored in
                // rt_retry_upd, and {7} the retry count, stored in rt_num_retry_upd. Empty retry
                // and near-end texts become the literal NULL, texts are quoted with
                // SqlHelper.Quote, and the lottery start date is a TO_DATE literal only when the
                // control holds a DateTime.
                sql = string.Format(@"update rt_setup set rt_vat_lab={0}, rt_fiscal_code={1}, rt_paper_saving={2},rt_enable_printing_payment={3}," +
                                    "rt_financial_report_on_closing={4}, rt_enable_double_invoice={5}, rt_retry_upd={6}, rt_num_retry_upd={7}, rt_sale_types = {8}, rt_enable_fiscal_rounding={9}," +
                                    "rt_fp81II_mot_url={10}, rt_fp81II_sig_url={11}, rt_fp81IIn_mot_url={12}, rt_fp81IIn_sig_url={13}," +
                                    "rt_fp90III_mot_url={14}, rt_fp90III_sig_url={15}, rt_fp90IIIn_mot_url={16}, rt_fp90IIIn_sig_url={17}, rt_timeout_upd={18}, rt_otp_firmware={19}" +
                                    ",rt_max_vouchers={20}, rt_automatic_storno={21}, rt_void_outer_till_trans={22}, rt_wizard_passwd={23}, rt_wizard_timeout={24}" +
                                    ",rt_ilottery_enabled={25}, rt_ilottery_start_date={26}, rt_ilottery_alertkeydays={27}, rt_ilottery_enabled_mess={28}, rt_url_daylight_dst={29}, rt_url_server_ntp={30}, rt_enable_daylight={31}, rt_enable_ntp_service={32}" +
                                    ",rt_nearendreceipt_fe={33}, rt_nearendreceipt_sco={34}, rt_nearendreceipt_virtual={35}, rt_default_ereceipt_type={36}, rt_ereceipt_clear_monitor={37}, rt_round_article_id = {38}",
                                     SqlHelper.Quote(vatLab.Text), SqlHelper.Quote(fisCode.Text), papSav, prPay, finClose, conDoublInv, fwdUpdate, string.IsNullOrEmpty(printRetry.Text) ? "NULL" : printRetry.Text.ToInt32().ToString(), saleTyp, frcEnabled,
                                    SqlHelper.Quote(MOTFP81II.Text), SqlHelper.Quote(SIGFP81II.Text), SqlHelper.Quote(MOTFP81IIn.Text), SqlHelper.Quote(SIGFP81IIn.Text),
                                    SqlHelper.Quote(MOTFP90III.Text), SqlHelper.Quote(SIGFP90III.Text), SqlHelper.Quote(MOTFP90IIIn.Text), SqlHelper.Quote(SIGFP90IIIn.Text),
                                    timeoutUpdate.DbValue.ToInt32(), SqlHelper.Quote(otpFirmwareLenght.Text), maxVouchers.Text.ToInt32(), rtAutStorn, rtVoiOuterTil, SqlHelper.Quote(rtWizardPasswd.Text), SqlHelper.Quote(rtWizardTimeout.Text), rtIlOpenEn,
                                    rtILotStartDate.DbValue is DateTime ? SqlHelper.TO_DATE((DateTime)rtILotStartDate.DbValue, false) : "NULL", rtILotAlertKeyDays.Text.ToInt32(), rtILEnableMess, SqlHelper.Quote(rtUrlDST.Text), SqlHelper.Quote(rtUrlNTP.Text), rtVAlle, rtNTPEnable
                                    , string.IsNullOrEmpty(rtNearEndReceiptTouch.Text) ? "NULL" : rtNearEndReceiptTouch.Text.ToInt32().ToString(), string.IsNullOrEmpty(rtNearEndReceiptSelf.Text) ? "NULL" : rtNearEndReceiptSelf.Text.ToInt32().ToString(), string.IsNullOrEmpty(rtNearEndReceiptVirtual.Text) ? "NULL" : rtNearEndReceiptVirtual.Text.ToInt32().ToString(), defaultEreceipt.ToString(), SqlHelper.Quote(ereceiptClearMonitor.Text), rtRoundArtID.ToString() == "0" ? "NULL" : rtRoundArtID.ToString());
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
            else
            {
                // Same statement with rt_rounding_payment_id added at {19}, which shifts every
                // later placeholder up by one, so {20} is now the OTP.
                sql = string.Format(@"update rt_setup set rt_vat_lab={0}, rt_fiscal_code={1}, rt_paper_saving={2}, rt_enable_printing_payment={3}, " +
                                "rt_financial_report_on_closing={4}, rt_enable_double_invoice={5}, rt_retry_upd={6}, rt_num_retry_upd={7}, rt_sale_types = {8}, rt_enable_fiscal_rounding={9}, " +
                                "rt_fp81II_mot_url={10}, rt_fp81II_sig_url={11}, rt_fp81IIn_mot_url={12}, rt_fp81IIn_sig_url={13}, " +
                                "rt_fp90III_mot_url={14}, rt_fp90III_sig_url={15}, rt_fp90IIIn_mot_url={16}, rt_fp90IIIn_sig_url={17}, rt_timeout_upd = {18}, rt_rounding_payment_id = {19}, rt_otp_firmware = {20}," +
                                "rt_max_vouchers = {21}, rt_automatic_storno = {22}, rt_void_outer_till_trans = {23}, rt_wizard_passwd = {24}, rt_wizard_timeout = {25}," +
                                "rt_ilottery_enabled = {26}, rt_ilottery_start_date = {27}, rt_ilottery_alertkeydays = {28}, rt_ilottery_enabled_mess = {29}, rt_url_daylight_dst = {30}, rt_url_server_ntp = {31}, rt_enable_daylight = {32}, rt_enable_ntp_service = {33}" +
                                 ",rt_nearendreceipt_fe = {34}, rt_nearendreceipt_sco = {35}, rt_nearendreceipt_virtual = {36}, rt_default_ereceipt_type={37}, rt_ereceipt_clear_monitor={38}, rt_round_article_id = {39}",
                                 SqlHelper.Quote(vatLab.Text), SqlHelper.Quote(fisCode.Text), papSav, prPay, finClose, conDoublInv, fwdUpdate, string.IsNullOrEmpty(printRetry.Text) ? "NULL" : printRetry.Text.ToInt32().ToString(), saleTyp, frcEnabled,
                                 SqlHelper.Quote(MOTFP81II.Text), SqlHelper.Quote(SIGFP81II.Text), SqlHelper.Quote(MOTFP81IIn.Text), SqlHelper.Quote(SIGFP81IIn.Text),
                                 SqlHelper.Quote(MOTFP90III.Text), SqlHelper.Quote(SIGFP90III.Text), SqlHelper.Quote(MOTFP90IIIn.Text), SqlHelper.Quote(SIGFP90IIIn.Text),
                                 timeoutUpdate.DbValue.ToInt32(), rtRoundPayType, SqlHelper.Quote(otpFirmwareLenght.Text), maxVouchers.Text.ToInt32(), rtAutStorn, rtVoiOuterTil, SqlHelper.Quote(rtWizardPasswd.Text), SqlHelper.Quote(rtWizardTimeout.Text), rtIlOpenEn,
                                 rtILotStartDate.DbValue is DateTime ? SqlHelper.TO_DATE((DateTime)rtILotStartDate.DbValue, false) : "NULL", rtILotAlertKeyDays.Text.ToInt32(), rtILEnableMess, SqlHelper.Quote(rtUrlDST.Text), SqlHelper.Quote(rtUrlNTP.Text), rtVAlle, rtNTPEnable
                                 , string.IsNullOrEmpty(rtNearEndReceiptTouch.Text) ? "NULL" : rtNearEndReceiptTouch.Text.ToInt32().ToString(), string.IsNullOrEmpty(rtNearEndReceiptSelf.Text) ? "NULL" : rtNearEndReceiptSelf.Text.ToInt32().ToString(), string.IsNullOrEmpty(rtNearEndReceiptVirtual.Text) ? "NULL" : rtNearEndReceiptVirtual.Text.ToInt32().ToString(), defaultEreceipt.ToString(), SqlHelper.Quote(ereceiptClearMonitor.Text), rtRoundArtID.ToString() == "0" ? "NULL" : rtRoundArtID.ToString());

                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }

            // Existing non-zero department rows with no sale type inherit the global one.
            if (saleTyp != 0)
            {
                // Example: with rt_sale_types 1, every rt_vats row with a NULL sale type and a
                // percent other than 0 gets 1; zero-percent rows are left out.
                sql = string.Format("update rt_vats set rt_sale_types = {0} where rt_sale_types is null and vat_percent != 0 ", saleTyp);
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }

            // Returning true lets the save go on; rt_setup and rt_vats have already been written
            // by this point.
            return true;
        }

        /// <summary>
        /// Replaces the combo's fill SQL with the eligibility query and refills it. Filtering on
        /// rtp.rt_payment_type in the WHERE clause drops payments with no config row, so the left
        /// join behaves like an inner join. Called from the save check; spf_Load fills the same
        /// combo with whatever fill SQL it already has.
        /// </summary>
        private void FillComboPayment(Control control)
        {
            DbSearchComboBox combobox = control as DbSearchComboBox;
            combobox.Clear();

            // Eligible rounding payments have RT type 4, payment type 6, no comment, signature or
            // causal requirement, and use mode 0.
            string sql = string.Format(@"select p.id,p.code,p.description from payments p left join rt_payments_config rtp on rtp.payment_id=p.id where rtp.rt_payment_type=4 and p.payment_type=6 and p.comment_required =0 and p.ask_signature = 0 and p.causal_required = 0 and p.payment_use_mode = 0 order by p.code");

            // ComboFillSql takes an array; a single query is given.
            combobox.ComboFillSql = new string[] { sql };

            combobox.FillComboBox();
        }

        /// <summary>
        /// Replaces the combo's items with six fixed nature codes; the control passed in has to be
        /// a ComboBox for the as-cast to give a value.
        /// </summary>
        private void FillComboVats(Control control)
        {
            ComboBox cbSndVat = control as ComboBox;
            cbSndVat.Items.Clear();

            // Fixed nature codes for zero-percent VATs. They have to match rt_vats.vat_description
            // exactly for the zero-VAT relinking to work.
            string[] arVats = { "ES", "EE", "NS", "NI", "RM", "AL" };

            cbSndVat.Items.AddRange(arVats);
        }

        /// <summary>
        /// Resets every control to its default first, so a missing rt_setup row or an ID of 0 or
        /// less leaves the form in that state.
        /// </summary>
        void spf_Load(object sender, EventArgs e)
        {
            DbTextEdit vatLab = LookForControl(spf, "edVatLab") as DbTextEdit;
            DbTextEdit fisCode = LookForControl(spf, "edFiscalCode") as DbTextEdit;
            DbComboBox paperSaving = LookForControl(spf, "cbPaperSaving") as DbComboBox;
            DbComboBox saleTypes = LookForControl(spf, "cbSaleTypes") as DbComboBox;
            DbCheckEdit printingPayment = LookForControl(spf, "chkPrintingPayment") as DbCheckEdit;
            DbCheckEdit rtFinRepClosing = LookForControl(spf, "chkFinancialReportClosing") as DbCheckEdit;
            DbCheckEdit rtDoubleInvoice = LookForControl(spf, "chkDoubleInvoice") as DbCheckEdit;
            DbCheckEdit rtFirmwareUpdateHd7 = LookForControl(spf, "chkUpdateFirmware") as DbCheckEdit;
            DbTextEdit MOTFP81II = LookForControl(spf, "tbMOTFP81II") as DbTextEdit;
            DbTextEdit SIGFP81II = LookForControl(spf, "tbSIGFP81II") as DbTextEdit;
            DbTextEdit MOTFP81IIn = LookForControl(spf, "tbMOTFP81IIn") as DbTextEdit;
            DbTextEdit SIGFP81IIn = LookForControl(spf, "tbSIGFP81IIn") as DbTextEdit;
            DbTextEdit MOTFP90III = LookForControl(spf, "tbMOTFP90III") as DbTextEdit;
            DbTextEdit SIGFP90III = LookForControl(spf, "tbSIGFP90III") as DbTextEdit;
            DbTextEdit MOTFP90IIIn = LookForControl(spf, "tbMOTFP90IIIn") as DbTextEdit;
            DbTextEdit SIGFP90IIIn = LookForControl(spf, "tbSIGFP90IIIn") as DbTextEdit;
            DbTimeEdit timeoutUpdate = LookForControl(spf, "RTTimeoutUpd") as DbTimeEdit;
            DbTextEdit printRetry = LookForControl(spf, "tbRetryNum") as DbTextEdit;
            DbCheckEdit fiscalRoundingCheck = LookForControl(spf, "chkEnableRTRounding") as DbCheckEdit;
            DbSearchComboBox rtRoundingPaymentType = LookForControl(spf, "cbRTRoundingPaymentType") as DbSearchComboBox;
            DbSearchComboBox rtPaymentDiffArticle = LookForControl(spf, "cbRTPaymentDifferenceArticle") as DbSearchComboBox;
            DbTextEdit otpFirmwareLenght = LookForControl(spf, "tbOTPFirmware") as DbTextEdit;
            DbTextEdit maxVouchers = LookForControl(spf, "edMaxVouchers") as DbTextEdit;
            DbCheckEdit rtAutomaticStorno = LookForControl(spf, "chkAutomaticStorno") as DbCheckEdit;
            DbCheckEdit rtVoidOuterTill = LookForControl(spf, "chkVoidOuterTill") as DbCheckEdit;
            DbCheckEdit rtILotEnabled = LookForControl(spf, "chkEnableRTCheckStartInstantLottery") as DbCheckEdit;
            DbCheckEdit rtEnILotEnabledMess = LookForControl(spf, "chkEnableRTWarningMessInstantLottery") as DbCheckEdit;
            DbTextEdit rtWizardPasswd = LookForControl(spf, "edWizardPasswd") as DbTextEdit;
            DbTextEdit rtWizardTimeout = LookForControl(spf, "edWizardTimeout") as DbTextEdit;
            DbTextEdit rtILotAlertKeyDays = LookForControl(spf, "edILotteryAlertDays") as DbTextEdit;
            DbDateEdit rtILotStartDate = LookForControl(spf, "edInstantLotteryStartDate") as DbDateEdit;

            //new FP90III change with Daylight management.
            DbTextEdit rtUrlDST = LookForControl(spf, "edUrlDST") as DbTextEdit;
            DbTextEdit rtUrlNTP = LookForControl(spf, "edUrlNTP") as DbTextEdit;
            DbCheckEdit rtEnableLegalHour = LookForControl(spf, "chkAbilitaOraLegale") as DbCheckEdit;
            DbCheckEdit rtEnableNTPService = LookForControl(spf, "chkEnableNTPService") as DbCheckEdit;

            DbComboBox rtDefaultEreceiptType = LookForControl(spf, "cbereceiptdefault") as DbComboBox;
            DbTextEdit ereceiptClearMonitor = LookForControl(spf, "edEreceiptClearPanel") as DbTextEdit;


            //CUSTOM PRINTER
            DbTextEdit rtNearEndReceiptTouch = LookForControl(spf, "edRTNearEndReceiptTouch") as DbTextEdit;
            DbTextEdit rtNearEndReceiptSelf = LookForControl(spf, "edRTNearEndReceiptSelf") as DbTextEdit;
            DbTextEdit rtNearEndReceiptVirtual = LookForControl(spf, "edRTNearEndReceiptVirtual") as DbTextEdit;

           

            //FILL ROUNDING PAYMENTS
            rtRoundingPaymentType.FillComboBox();

            //FILL PAYMENT DIFFERENCE ARTICLES
            rtPaymentDiffArticle.FillComboBox();


            //INIT VALUE TO NOTHING
            vatLab.Text = "";
            // The two search combos have already been filled at this point, and values are
            // assigned to them only after rt_setup is read.
            fisCode.Text = "";
            paperSaving.Text = "";
            saleTypes.Text = "";
            printingPayment.Checked = false;
            fiscalRoundingCheck.Checked = false;
            // These two default to checked, unlike the other flags.
            rtFinRepClosing.Checked = true;
            rtDoubleInvoice.Checked = true;
            rtFirmwareUpdateHd7.Checked = false;
            MOTFP81II.Text = string.Empty;
            SIGFP81II.Text = string.Empty;
            MOTFP81IIn.Text = string.Empty;
            SIGFP81IIn.Text = string.Empty;
            MOTFP90III.Text = string.Empty;
            SIGFP90III.Text = string.Empty;
            MOTFP90IIIn.Text = string.Empty;
            SIGFP90IIIn.Text = string.Empty;
            printRetry.Text = string.Empty;
            // The timeout is reset through DbValue, not Text.
            timeoutUpdate.DbValue = 0;
            rtRoundingPaymentType.Text = "";
            rtPaymentDiffArticle.Text = "";
            otpFirmwareLenght.Text = string.Empty;
            maxVouchers.Text = "";
            rtILotAlertKeyDays.Text = "";
            rtUrlDST.Text = "";
            rtUrlNTP.Text = "";
            rtAutomaticStorno.Checked = false;
            rtVoidOuterTill.Checked = false;
            rtILotEnabled.Checked = false;
            rtEnILotEnabledMess.Checked = false;
            rtWizardPasswd.Text = "";
            rtWizardTimeout.Text = "";
            rtEnableLegalHour.Checked = false;
            rtEnableNTPService.Checked = false;
            rtDefaultEreceiptType.Text = "";
            rtWizardTimeout.Text = "";
            rtNearEndReceiptTouch.Text = "";
            rtNearEndReceiptSelf.Text = "";
            rtNearEndReceiptVirtual.Text = "";

            // Same rt_setup read as in VatsForm_Load.
            DbDataRecord rVatSetup = Globals.SelectRecord(string.Format(@"select * from rt_setup"));

            if (rVatSetup == null || rVatSetup["ID"].ToInt32() <= 0)
                return;

            // Text fields are filled through SafeConvert.ToString and numeric combos through
            // SafeConvert.ToInt32.
            vatLab.Text = SafeConvert.ToString(rVatSetup["rt_vat_lab"]);
            fisCode.Text = SafeConvert.ToString(rVatSetup["rt_fiscal_code"]);
            paperSaving.DbValue = SafeConvert.ToInt32(rVatSetup["rt_paper_saving"]);
            saleTypes.DbValue = SafeConvert.ToInt32(rVatSetup["rt_sale_types"]);
            // Flags are filled through SafeConvert.ToBoolean.
            printingPayment.Checked = SafeConvert.ToBoolean(rVatSetup["rt_enable_printing_payment"]);
            fiscalRoundingCheck.Checked = SafeConvert.ToBoolean(rVatSetup["rt_enable_fiscal_rounding"]);
            rtFinRepClosing.Checked = SafeConvert.ToBoolean(rVatSetup["rt_financial_report_on_closing"]);
            rtDoubleInvoice.Checked = SafeConvert.ToBoolean(rVatSetup["rt_enable_double_invoice"]);
            // The update checkbox is loaded from rt_retry_upd, the same column it is saved to.
            rtFirmwareUpdateHd7.Checked = SafeConvert.ToBoolean(rVatSetup["rt_retry_upd"]);
            MOTFP81II.Text = SafeConvert.ToString(rVatSetup["rt_fp81II_mot_url"]);
            SIGFP81II.Text = SafeConvert.ToString(rVatSetup["rt_fp81II_sig_url"]);
            MOTFP81IIn.Text = SafeConvert.ToString(rVatSetup["rt_fp81IIn_mot_url"]);
            SIGFP81IIn.Text = SafeConvert.ToString(rVatSetup["rt_fp81IIn_sig_url"]);
            MOTFP90III.Text = SafeConvert.ToString(rVatSetup["rt_fp90III_mot_url"]);
            SIGFP90III.Text = SafeConvert.ToString(rVatSetup["rt_fp90III_sig_url"]);
            MOTFP90IIIn.Text = SafeConvert.ToString(rVatSetup["rt_fp90IIIn_mot_url"]);
            SIGFP90IIIn.Text = SafeConvert.ToString(rVatSetup["rt_fp90IIIn_sig_url"]);
            timeoutUpdate.DbValue = SafeConvert.ToInt32(rVatSetup["rt_timeout_upd"]);

           
            // The retry count is shown as stored text; the save turns empty text back into NULL.
            printRetry.Text = SafeConvert.ToString(rVatSetup["rt_num_retry_upd"]);
            // Only positive ids are assigned, so 0 or NULL leaves the combo empty.
            if (SafeConvert.ToInt32(rVatSetup["rt_rounding_payment_id"]) > 0)
            {
                rtRoundingPaymentType.DbValue = SafeConvert.ToInt32(rVatSetup["rt_rounding_payment_id"]);
            }
            
            // Same positive-only rule for the difference article.
            if (SafeConvert.ToInt32(rVatSetup["rt_round_article_id"]) > 0)
            {
                rtPaymentDiffArticle.DbValue = SafeConvert.ToInt32(rVatSetup["rt_round_article_id"]);
            }
            // OTP and max vouchers are shown as stored text; the save checks the OTP length again
            // and rejects negative vouchers.
            otpFirmwareLenght.Text = SafeConvert.ToString(rVatSetup["rt_otp_firmware"]);
            maxVouchers.Text = SafeConvert.ToString(rVatSetup["rt_max_vouchers"]);

            rtAutomaticStorno.Checked = SafeConvert.ToBoolean(rVatSetup["rt_automatic_storno"]);

            rtVoidOuterTill.Checked = SafeConvert.ToBoolean(rVatSetup["rt_void_outer_till_trans"]);

            string rtILotDate = null;
            // The date column is read as text and parsed with Convert.ToDateTime in the current
            // culture; empty text clears the control.
            rtILotDate = rVatSetup["rt_ilottery_start_date"].ToString();

            if (!string.IsNullOrEmpty(rtILotDate))
            {
                rtILotStartDate.DbValue = Convert.ToDateTime(rtILotDate);
            }
            else
            {
                rtILotStartDate.DbValue = null;
            }

            rtILotEnabled.Checked = SafeConvert.ToBoolean(rVatSetup["rt_ilottery_enabled"]);

            rtEnILotEnabledMess.Checked = SafeConvert.ToBoolean(rVatSetup["rt_ilottery_enabled_mess"]);

            rtWizardPasswd.Text = SafeConvert.ToString(rVatSetup["rt_wizard_passwd"]);
            rtWizardTimeout.Text = SafeConvert.ToString(rVatSetup["rt_wizard_timeout"]);
            rtILotAlertKeyDays.Text = SafeConvert.ToString(rVatSetup["rt_ilottery_alertkeydays"]);

            //new FP90III change with Daylight management.
            rtUrlDST.Text = SafeConvert.ToString(rVatSetup["rt_url_daylight_dst"]);
            rtUrlNTP.Text = SafeConvert.ToString(rVatSetup["rt_url_server_ntp"]);
            rtEnableLegalHour.Checked = SafeConvert.ToBoolean(rVatSetup["rt_enable_daylight"]);
            rtEnableNTPService.Checked = SafeConvert.ToBoolean(rVatSetup["rt_enable_ntp_service"]);


            //IN CASO DEFAULT EREceipt
            rtDefaultEreceiptType.DbValue = SafeConvert.ToInt32(rVatSetup["rt_default_ereceipt_type"]);
            // The default e-receipt type just above is assigned even when it is 0, unlike the two
            // search combos.
            ereceiptClearMonitor.Text = SafeConvert.ToString(rVatSetup["rt_ereceipt_clear_monitor"]);

            //CUSTOM PRINTER
            rtNearEndReceiptTouch.Text = SafeConvert.ToString(rVatSetup["rt_nearendreceipt_fe"]);
            // Near-end receipt values are shown as stored text; the save writes empty text back as
            // NULL.
            rtNearEndReceiptSelf.Text = SafeConvert.ToString(rVatSetup["rt_nearendreceipt_sco"]);
            rtNearEndReceiptVirtual.Text = SafeConvert.ToString(rVatSetup["rt_nearendreceipt_virtual"]);

        }

    }
}
