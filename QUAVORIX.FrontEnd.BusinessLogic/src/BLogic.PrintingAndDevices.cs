using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.Remoting.Messaging;
using System.ServiceProcess;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic,
    IVersionRepository
  {

    private bool ProcessChangePassword(bool forced, bool forAnotherOperator, DbOperator dbOperator = null)
    {

      CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable, null);

      try
      {
        dbOperator = dbOperator ?? CurrentOperator;
        if ((!forAnotherOperator && dbOperator == null)
          || (forAnotherOperator && !CheckPermission("ChangePasswordForAnotherOperator")))
        {
          return false;
        }

        bool enterOldPassword;
        KeypadResult keypadPsw;

        var operatorToCheck = (DbOperator)dbOperator.GetACopy();

        bool localForced = forced;

        if (!forAnotherOperator)
        {

          do
          {
            forced &= DBM.Online;
            enterOldPassword = EnterPassword(
              operatorToCheck.Code,
              localForced ? Trl.T("Password expired.\nPlease enter old password") : Trl.T("Please enter old password"),
            null, out keypadPsw, DB.UsingAlphanumericPasswords(dbOperator.Code)); // get old psw

            DB.VerifyOperatorPasswordCompliant(ref operatorToCheck); // don't override old password with null);

            if (operatorToCheck == null)
            {
              return false;
            }

            if (enterOldPassword && !Encryption.VerifyHash(keypadPsw.StringValue, operatorToCheck.PasswordHash, operatorToCheck.ID, Algorithm.Sha256))
            {
              MsgError(Trl.T("The old password is not correct"), MSG_NO_TIMEOUT);
              enterOldPassword = false;
            }

          } while (!enterOldPassword && forced);

          if (!enterOldPassword)
          {
            return false;
          }
        }
        else
        {
          if (!ChooseOperatorFromList(
              Trl.T("Choose the operator whose password you want to change"),
              DB.GetOperatorsWithCompatibleAccessLevel(DB.GetPermissionProfileByID(CurrentOperator.PermissionProfileID).AccessLevel, true),
              out DbOperator chosenOperator))
          {
            return false;
          }

          operatorToCheck = chosenOperator;
        }

        DbPasswordPolicies passwordPolicies = DB.GetPasswordPolicyByOperator(operatorToCheck);

        do
        {

          string newPasswordString;

          bool psPolicyCheck = true;
          DateTime? forcedNewExpirationDate = null;

          do
          {

            forced &= DBM.Online;

            bool enterNewPassword = this.EnterPassword(operatorToCheck.Code, Trl.T("Enter new password"), null, out keypadPsw, DB.UsingAlphaKeypadByOperatorPasswordPolicy(operatorToCheck));

            if (!enterNewPassword)
            {
              if (forced)
              {
                continue;
              }
              return false;
            }

            newPasswordString = keypadPsw.StringValue;

            PM.ValidatePasswordChange(operatorToCheck.ID, newPasswordString, ref psPolicyCheck, ref forcedNewExpirationDate);

            if (psPolicyCheck)
            {
              string qPwHistory = string.Format("SELECT * FROM password_histories WHERE operator_id = {0} ORDER BY password_change_date desc", operatorToCheck.ID);
              List<DbPasswordHistories> historicalPasswords = new List<DbPasswordHistories>();
              if (this.DBM.Online)
              {
                try
                {
                  foreach (DataRow row in this.DB.CentralDbSelectDataTable(qPwHistory).Rows)
                  {
                    DbPasswordHistories historicalPassword = LocalDBClassBase.ConvertDataRow<DbPasswordHistories>(row);
                    historicalPasswords.Add(historicalPassword);
                  }
                }
                catch // fallback, should nver happen with new schema
                {
                  historicalPasswords.AddRange(DB.SelectObjectArray<DbPasswordHistories>(qPwHistory));
                }
              }
              else
              {
                historicalPasswords.AddRange(DB.SelectObjectArray<DbPasswordHistories>(qPwHistory));
              }
              string failedPasswordPolicyCheckMessage = null;
              if (passwordPolicies != null && !passwordPolicies.PasswordCheck(operatorToCheck, newPasswordString, historicalPasswords, false, out _, out failedPasswordPolicyCheckMessage))
              {
                MsgWarning(failedPasswordPolicyCheckMessage);
              }
              else
              {
                enterNewPassword = this.EnterPassword(operatorToCheck.Code, Trl.T("Enter again"), null, out keypadPsw, DB.UsingAlphaKeypadByOperatorPasswordPolicy(operatorToCheck));

                if (enterNewPassword && (keypadPsw == null || newPasswordString != keypadPsw.StringValue))
                {
                  this.MsgError(Trl.T("The two passwords do not match, try again!"), MSG_NO_TIMEOUT);
                  enterNewPassword = false;
                }

                if (!enterNewPassword)
                {
                  if (forced)
                  {
                    continue;
                  }
                  return false;
                }
                else
                {
                  break;
                }
              }
            }

          } while (true);

          if (psPolicyCheck)
          {
            if (passwordPolicies != null && !forcedNewExpirationDate.HasValue && passwordPolicies.PasswordExpirationDays > 0)
            {
              forcedNewExpirationDate = DateTime.Now.AddDays(passwordPolicies.PasswordExpirationDays);
            }

            var hashAlgorithmNew = Algorithm.Sha256;
            if (TillsPrevToSha256Present())
            {
              hashAlgorithmNew = Algorithm.Sha1;
              MsgWarning(Trl.T("There are still enabled tills with versions older than 4.5.19. Password will be hashed with old SHA1 algorithm"), MSG_NO_TIMEOUT);
            }

            string psw_encoded = Encryption.ComputeHash(newPasswordString, operatorToCheck.ID, hashAlgorithmNew);

            if (DB.ChangeOperatorAlphanumericPassword(
                operatorToCheck.ID,
                psw_encoded,
                forcedNewExpirationDate,
                true))
            {
              string eventToLog = string.Format("Operator {0} {1} changed his password",
                  operatorToCheck.Code, operatorToCheck.Description);

              string logMessageCulture = Trl.TS(eventToLog);

              if (forAnotherOperator)
              {
                eventToLog = string.Format("Operator {0} {1} changed the password of the operator {2} {3}",
                    CurrentOperator.Code,
                    CurrentOperator.Description,
                    operatorToCheck.Code,
                    operatorToCheck.Description);

                logMessageCulture = Trl.TS(eventToLog);
              }

              JM.JournalTime(this, logMessageCulture);
              Trace.Trc(eventToLog);
              if (!forAnotherOperator)
              {
                dbOperator.PasswordHash = psw_encoded;
                dbOperator.PasscodeExpiryDate = forcedNewExpirationDate;
              }
              operatorToCheck.PasswordHash = psw_encoded;
              operatorToCheck.PasscodeExpiryDate = forcedNewExpirationDate;
              this.MSP.SendPasswordModification(operatorToCheck.ID, psw_encoded, forcedNewExpirationDate);

              MsgInfo(Trl.T("The password was succesfully changed."), MSG_NO_TIMEOUT);

              return true;
            }
            this.MsgError(Trl.T("It was not possible to change the password."), MSG_NO_TIMEOUT);
            return false;
          }
        } while (forced);

        return false;
      }
      finally
      {
        CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable, null);
      }
    }

    /// <summary>
    /// Check if exist tills with version older than 4.5.19
    /// </summary>
    /// <returns></returns>
    private bool TillsPrevToSha256Present()
    {
      try
      {
        var query = "SELECT DISTINCT av.version FROM ad_versions av JOIN tills t ON av.till_id = t.id WHERE t.enabled = 1";

        foreach (DataRow row in DB.CentralDbSelectDataTable(query).Rows)
        {
          var version = SafeConvert.ToString(row["version"]).Split('.');
          if (version.Length >= 3)
          {
            int major = SafeConvert.ToInt32(version[0]);
            int minor = SafeConvert.ToInt32(version[1]);
            int build = SafeConvert.ToInt32(version[2]);
            if (major < 4 || (major == 4 && (minor < 5 || (minor == 5 && build < 19))))
            {
              return true;
            }
          }
        }
      }
      catch (Exception e)
      {
        Trace.LogException(e);
      }

      return false;
    }

    /// <summary>
    /// Generic request to the eft communication terminal.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns></returns>
    [Obsolete("Use DeviceExecuteCommand instead")]
    public object EFTExecuteCommand(object data)
    {
      return CoordinEvent(BLogicEvents.EFTExecuteCommand, data, null);
    }

    /// <summary>
    /// Executes the EFT command.
    /// </summary>
    /// <param name="data">Device command specific data</param>
    /// <param name="terminalindex">Device index  according to above order </param>
    /// <returns></returns>
    [Obsolete("Use DeviceExecuteCommand instead")]
    public object EFTExecuteCommand(object data, int terminalindex)
    {
      return CoordinEvent(BLogicEvents.EFTExecuteCommand, data, terminalindex);
    }

    /// <summary>
    /// Executes the EFT command.
    /// </summary>
    /// <param name="data">Device command specific data</param>
    /// <param name="terminalname">The code of the device configuration</param>
    /// <returns></returns>
    [Obsolete("Use DeviceExecuteCommand instead")]
    public object EFTExecuteCommand(object data, string terminalname)
    {
      return CoordinEvent(BLogicEvents.EFTExecuteCommand, data, terminalname);
    }

    /// <summary>
    /// Executes a command on a device.
    /// </summary>
    /// <param name="data">Device command specific data</param>
    /// <param name="deviceCode">The code of the device configuration</param>
    /// <returns>Method result</returns>
    public object DeviceExecuteCommand(object data, string deviceCode)
    {
      return CoordinEvent(BLogicEvents.DeviceExecuteCommand, data, deviceCode);
    }

    /// <summary>
    /// Answers if the eft terminal is configured as capable to execute cashbacks.
    /// </summary>
    /// <returns></returns>
    public bool IsEFTCashbackSupported()
    {
      return (bool)CoordinEvent(BLogicEvents.IsEFTCashbackSupported, null, null);
    }

    public bool IsFiscalPrinterPresent()
    {
      if (!(bool)CoordinEvent(BLogicEvents.IsFiscalPrinterPresent, null, null))
      {
        DbSharedPrinter[] fiscalPrinters = DB.ExtraFiscalPrinters;
        return fiscalPrinters == null ? false : fiscalPrinters.Length != 0;
      }
      return true;
    }

    public bool IsPrinterPresent()
    {
      if (!MC.SystemPrinterAvailabile(this))
      {
        DbSharedPrinter[] printers = DB.ExtraPrinters;
        if (printers == null || printers.Length == 0)
        {
          DbSharedPrinter[] fiscalPrinters = DB.ExtraFiscalPrinters;
          return fiscalPrinters == null ? false : fiscalPrinters.Length != 0;
        }
      }
      return true;
    }

    public bool IsSlipPrinterPresent()
    {
      return (bool)CoordinEvent(BLogicEvents.IsSlipPrinterPresent, null, null);
    }

    public bool IsTicketPrinterPresent()
    {
      return (bool)CoordinEvent(BLogicEvents.IsTicketPrinterPresent, null, null);
    }

    public bool IsPagerDevicePresent()
    {
      return (bool)CoordinEvent(BLogicEvents.IsPagerDevicePresent, null, null);
    }

    /// <summary>
    /// Log some of the available print functions (1-11, 20-22) in the activity log
    /// Functions are:
    /// -PrintReceipt = 1,
    /// -PrintInvoice = 2,
    /// -CopyReceipt = 3,
    /// -PrintOldReceipt = 4,
    /// -PrintOldInvoice = 5,
    /// -PrintTransactionSummary = 6,
    /// -CopyInvoice = 7,
    /// -PrintPickingList = 8,
    /// -CopyPickingList = 9,
    /// -Save = 10,
    /// -ChangeFormat = 11,
    /// -BillPrint = 20,
    /// -BillPrintAndCharge = 21
    /// -CreditInvoicePrint = 22
    /// </summary>
    /// <param name="receiptNum">receipt number of the transaction on which make printout</param>
    /// <param name="splitNum">split number of the transaction on which make printout</param>
    /// <param name="functionCode">code of the print function which resulted in a printout. Functions 1-11, 20-22 are logged, other functions are simply ignored without throwing an error</param>
    public void LogPrintFunctions(int receiptNum, int splitNum, int functionCode)
    {
      LogPrintFunctions(receiptNum, splitNum, functionCode, DateTime.MinValue);
    }

    /// <summary>
    /// Log some of the available print functions (1-5, 7-11, 20-22) in the activity log
    /// Functions are:
    /// -PrintReceipt = 1,
    /// -PrintInvoice = 2,
    /// -CopyReceipt = 3,
    /// -PrintOldReceipt = 4,
    /// -PrintOldInvoice = 5,
    /// -PrintTransactionSummary = 6,(NOTE: this function code is uded to indicate change from units -> customers grouping)
    /// -CopyInvoice = 7,
    /// -PrintPickingList = 8,
    /// -CopyPickingList = 9,
    /// -Save = 10,
    /// -ChangeFormat = 11,
    /// -BillPrint = 20,
    /// -BillPrintAndCharge = 21
    /// -CreditInvoicePrint = 22
    /// </summary>
    /// <param name="receiptNum">Receipt number of the transaction on which make printout</param>
    /// <param name="splitNum">Split number of the transaction on which make printout</param>
    /// <param name="functionCode">Code of the print function which resulted in a printout. Functions 1-5, 7-11, 20-22 are logged, other functions are simply ignored without throwing an error</param>
    /// <param name="bookkeepingDate">Bookkeeping date of the transaction on which make printout</param>
    public void LogPrintFunctions(int receiptNum, int splitNum, int functionCode, DateTime bookkeepingDate)
    {
      Transaction t = null;
      if (functionCode == KeyData.FuncPreprintBill || functionCode == KeyData.FuncPreprintSlip)
      {
        t = CurrentTransaction;
      }
      else
      {
        string fileName = DB.FindTransaction(receiptNum, Training, 30, splitNum, bookkeepingDate, true, DateTime.MinValue);
        if (fileName != null)
        {
          t = DBM.Suspensions.RetrieveTransaction(fileName, false);
        }
      }
      LogPrintFunctions(functionCode, t);
    }

    /// <summary>
    /// Log some of the available print functions (1-5, 7-11, 20-22) in the activity log
    /// Functions are:
    /// -PrintReceipt = 1,
    /// -PrintInvoice = 2,
    /// -CopyReceipt = 3,
    /// -PrintOldReceipt = 4,
    /// -PrintOldInvoice = 5,
    /// -PrintTransactionSummary = 6,(NOTE: this function code is uded to indicate change from units -> customers grouping)
    /// -CopyInvoice = 7,
    /// -PrintPickingList = 8,
    /// -CopyPickingList = 9,
    /// -Save = 10,
    /// -ChangeFormat = 11,
    /// -BillPrint = 20,
    /// -BillPrintAndCharge = 21
    /// -CreditInvoicePrint = 22
    /// </summary>
    /// <param name="functionCode">functionCode Code of the print function which resulted in a printout. Functions 1-5, 7-11, 20-22 are logged, other functions are simply ignored without throwing an error</param>
    /// <param name="transaction">The transaction on which make printout</param>
    public void LogPrintFunctions(int functionCode, Transaction transaction)
    {
      if (transaction != null)
      {
        DbActivityLog activityLog = new DbActivityLog(DB.Till.ID, CurrentOperator);
        activityLog.SetDataFunctionKey(functionCode, transaction.ReceiptNum, transaction.GetPrintCounter(this, this.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(PrintDocType.TransactionBill, transaction)));
        DB.InsertActivityLog(GetCurrentTransactionGUID(), activityLog);
      }
      else
      {
        Trace.TrcFull(Trl.T("Print function {0} not logged in ActivityLog, transaction not found", functionCode));
      }
    }

    /// <summary>
    /// Wrapper of PrintReceiptInvoice01.
    /// </summary>
    /// <param name="jobData"></param>
    /// <param name="printType"></param>
    public void PrintReceiptInvoice(string jobData, SlipPrinterPrinterData.PrintType printType)
    {
      this.PrintReceiptInvoice(jobData, printType, null);
    }

    /// <summary>
    /// Wrapper of PrintReceiptInvoice01().
    /// </summary>
    /// <param name="jobData"></param>
    /// <param name="printType"></param>
    /// <param name="transaction"></param>
    public void PrintReceiptInvoice(string jobData, SlipPrinterPrinterData.PrintType printType, Transaction transaction)
    {
      printType = this.MC.OverwritePrintTypeOnInvoicePrinting(printType, transaction);
      SlipPrinterPrinterData slipData = new SlipPrinterPrinterData { Data = jobData, Type = printType, Total = 0, TotalTaxableAmount = 0 };
      if (this.PrintReceiptInvoice(slipData))
      {
        if (printType == SlipPrinterPrinterData.PrintType.Receipt)
        {
          if (transaction != null)
          {
            transaction.SetInvoiceIsDirect((bool)this.CoordinEvent(BLogicEvents.FiscalPrinterManageFiscalInvoicesDirect, null, null));
          }
        }
      }
    }

    /// <summary>
    /// Print a receipt / invoice with a slip printer.
    /// </summary>
    /// <param name="slipData"></param>
    /// <param name="interactive"></param>
    private bool PrintReceiptInvoice(SlipPrinterPrinterData slipData, bool interactive = true)
    {
      DbSharedPrinter printer = null;
      bool doNotPrint = false;
      this.PM.BeforePrintOnPrinter(ref printer, ref slipData.Data, true, ref doNotPrint);
      if (doNotPrint)
      {
        return false;
      }
      if (interactive)
      {
        if (printer == null && !(bool)CoordinEvent(BLogicEvents.IsSlipPrinterPresent, null, null))
        {
          this.MsgError(Trl.T("It's not possible to print an invoice without a configured slip printer!"), MSG_NO_TIMEOUT);
          return false;
        }
      }
      if (DbSharedPrinter.IsSystemPrinter(printer))
      {
        return (bool)CoordinEvent(BLogicEvents.PrintInvoiceReceipt, slipData, null);
      }
      bool printed = false;
      do
      {
        try
        {
          this.WarningInformation(Trl.T("Printing on printer {0}", printer.Description));
          this.CoordinEvent(BLogicEvents.PrintJobOnSlipPrinter, printer.ToString(), slipData.Data);
          this.WarningClose(false);
          printed = true;
        }
        catch (Exception ex)
        {
          this.WarningClose(false);
          if (printer.SpoolingEnabled)
          {
            this.MsgError(ex.Message, MSG_NO_TIMEOUT);
            this.DB.StorePrintJob(printer, "", slipData.Data);
            break;
          }
          if (!this.MsgQuestion(Trl.T("{0}\nDo you want to retry?", ex.Message), MSG_NO_TIMEOUT))
          {
            break;
          }
        }
      } while (!printed);
      return printed;
    }

    /// <summary>
    /// Print bill with slip printer.
    /// </summary>
    /// <param name="jobData"></param>
    [Obsolete("Please use PrintBill01")]
    public void PrintBill(string jobData)
    {
      PrintBill01(jobData);
    }

    /// <summary>
    /// Print bill with slip printer.
    /// </summary>
    /// <param name="jobData">xml job data</param>
    /// <param name="printSinchronously">
    /// In case of print on lpt printer, if we use other printers m (such as pairioli, snbc, usbhid, usbcom, usbprinter) this parameter becomes useless and is not considered
    /// if true, print is always not Async, even if "end-print wait" attribute in printing is set to true
    /// if false, the "end-print wait" attribute in printing is considered and can be set to true or false            
    /// </param>
    [Obsolete("Please use PrintBill01")]
    public void PrintBill(string jobData, bool printSinchronously)
    {
      PrintBill01(jobData, printSinchronously);
    }

    /// <summary>
    /// Print bill with slip printer.
    /// </summary>
    /// <param name="jobData">xml job data</param>
    /// <param name="printSinchronously">
    /// In case of print on lpt printer, if we use other printers m (such as pairioli, snbc, usbhid, usbcom, usbprinter) this parameter becomes useless and is not considered
    /// if true, print is always not Async, even if "end-print wait" attribute in printing is set to true
    /// if false, the "end-print wait" attribute in printing is considered and can be set to true or false     
    /// </param>
    /// <param name="skipMessages">
    /// Set the parameter to skip all messages (for example: "Printing on printer {0}") during print
    /// </param>
    [Obsolete("Please use PrintBill01")]
    public void PrintBill(string jobData, bool printSinchronously, bool skipMessages)
    {
      PrintBill01(jobData, printSinchronously, skipMessages);
    }

    /// <summary>
    /// Print bill with slip printer.
    /// </summary>
    /// <param name="jobData">xml job data</param>
    /// <returns>it returns a flag whether the bill has been successfully printed</returns>
    public bool PrintBill01(string jobData)
    {
      return PrintBill01(jobData, false);
    }

    /// <summary>
    /// Print bill with slip printer.
    /// </summary>
    /// <param name="jobData"></param>
    /// <param name="printSinchronously"></param>
    /// <returns>a flag whether the bill has been successfully printed</returns>
    public bool PrintBill01(string jobData, bool printSinchronously)
    {
      return PrintBill01(jobData, printSinchronously, false);
    }

    /// <summary>
    /// Print bill with slip printer.
    /// </summary>
    /// <param name="jobData">xml job data</param>
    /// <param name="printSinchronously">
    /// In case of print on lpt printer, if we use other printers m (such as pairioli, snbc, usbhid, usbcom, usbprinter) this parameter becomes useless and is not considered
    /// if true, print is always not Async, even if "end-print wait" attribute in printing is set to true
    /// if false, the "end-print wait" attribute in printing is considered and can be set to true or false
    /// </param>
    /// <param name="skipMessages">Set the parameter to skip all messages (for example: "Printing on printer {0}") during print</param>
    /// <returns></returns>
    public bool PrintBill01(string jobData, bool printSinchronously, bool skipMessages)
    {
      DbSharedPrinter printer = null;
      bool doNotPrint = false;
      bool printed = false;
      this.PM.BeforePrintOnPrinter(ref printer, ref jobData, false, ref doNotPrint);
      if (doNotPrint)
      {
        return printed;
      }
      if (printer == null)
      {
        printer = this.ChooseSystemOrExtraPrinter(skipMessages);
      }
      if (DbSharedPrinter.IsSystemPrinter(printer))
      {
        if (PrinterManager.CheckPrinterEnabled(PrinterManager.CanPrintDocumentType(ReprintTransDocType.Bill)))
        {
          if (printSinchronously)
          {
            printed = SafeConvert.ToBoolean(this.CoordinEvent(BLogicEvents.PrintBillSyncronous, jobData, null));
          }
          else
          {
            printed = SafeConvert.ToBoolean(this.CoordinEvent(BLogicEvents.PrintBill, jobData, null));
          }
        }
        else
        {
          PrinterManager.PrinterDisabledHandler();
        }
      }
      else
      {
        do
        {
          try
          {
            if (!skipMessages)
              this.WarningInformation(Trl.T("Printing on printer {0}", printer.Description));
            this.CoordinEvent(BLogicEvents.PrintJobOnPrinter, printer.ToString(), jobData);
            if (!skipMessages)
              this.WarningClose(false);
            printed = true;
          }
          catch (Exception ex)
          {
            if (!skipMessages)
              this.WarningClose(false);
            if (printer.SpoolingEnabled)
            {
              if (!skipMessages)
                this.MsgError(ex.Message, MSG_NO_TIMEOUT);
              this.DB.StorePrintJob(printer, "", jobData);
              break;
            }
            if (skipMessages || !PrinterManager.CanContinueOnError(printer, ex.Message))
            {
              break;
            }
          }
        } while (!printed);
      }
      return printed;
    }

    /// <summary>
    /// Chooses the print function for normal printers (ignores slip printers and fiscal printer printers).
    /// </summary>
    /// <returns></returns>
    public DbSharedPrinter ChooseSystemOrExtraPrinter(bool skipMessages)
    {
      DbSharedPrinter printer = null;
      if (DB.ExtraPrinters.Length != 0 || DB.ExtraFiscalPrinters.Length != 0)
      {
        bool systemPrinterPresent = MC.SystemPrinterAvailabile(this);
        if (skipMessages || (!systemPrinterPresent && (DB.ExtraPrinters.Length + DB.ExtraFiscalPrinters.Length == 1)))
        {
          // Use the only available printer
          if (!systemPrinterPresent)
          {
            printer = DB.ExtraPrinters.Length != 0 ? DB.ExtraPrinters[0] : DB.ExtraFiscalPrinters[0];
          }
          else
          {
            printer = DbSharedPrinter.SystemPrinter;
          }
        }
        else
        {
          // Available multiple printers, choice grid is shown
          ChoiceGridParameters cgp = new ChoiceGridParameters(
            Trl.T("Choose printer"), false, false);

          if (systemPrinterPresent)
          {
            cgp.AddItem(DbSharedPrinter.SystemPrinter.Description, DbSharedPrinter.SystemPrinter);
          }
          foreach (DbSharedPrinter p in DB.ExtraPrinters)
          {
            cgp.AddItem(p.Description, p);
          }
          foreach (DbSharedPrinter p in DB.ExtraFiscalPrinters)
          {
            cgp.AddItem(p.Description, p);
          }
          printer = (DbSharedPrinter)ChoiceGrid(cgp);
        }
      }
      return printer;
    }

    /// <summary>
    /// Prints a ticket to a printer.
    /// </summary>
    /// <param name="jobData">XML 'Print Job'</param>
    public bool PrintTicket(string jobData)
    {
      return (bool)CoordinEvent(BLogicEvents.PrintTicket, jobData, null);
    }

    /// <summary>
    /// Sends a message to a pager device.
    /// </summary>
    /// <param name="pagerNumber">Number of the pager</param>
    /// <param name="messageCode">Code of the veg (idx_PGR_IDCODE)</param>
    /// <returns>Whether it was possible to comunicate with the device</returns>
    public bool SendPagerMessage(int pagerNumber, int messageCode)
    {
      return (bool)CoordinEvent(BLogicEvents.SendPagerMessage, pagerNumber, messageCode);
    }

    /// <summary>
    /// Aborts the transaction with an error message.
    /// </summary>
    /// <param name="errorMessage">The error message.</param>
    public void AbortTransaction(string errorMessage)
    {
      // Don't block chart
      CoordinEvent(BLogicEvents.InvokeMethod, (AbortTransactionDelegate)AbortTransactionSync, new object[] { errorMessage });
    }

    private void AbortTransactionSync(string errorMessage)
    {
      MsgError(errorMessage, 20);
      CoordinEvent(BLogicEvents.CloseAllForms, null, null);
      CurrentTransaction = null;
      MSM = null;
      ThreadPool.QueueUserWorkItem(
          new WaitCallback(
              (status) =>
                  {
                    InitTransaction(false, true, false, "AbortTransactionSync");
                  }));
    }

    public FiscalDocumentId PrintFiscalBill(string jobData, string voidCode)
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(jobData);
      XmlNode fiscalBill = doc.SelectSingleNode("/transaction/fiscal-bill");
      if (this.PPM.RemoveFakePrepaymentArticleAddedByPrintTemplate(fiscalBill))
      {
        jobData = doc.InnerXml;
      }
      DbSharedPrinter printer = null;
      if (DB.ExtraFiscalPrinters.Length != 0)
      {
        bool systemPrinterPresent = (bool)CoordinEvent(BLogicEvents.IsFiscalPrinterPresent, null, null);
        if (!systemPrinterPresent && DB.ExtraFiscalPrinters.Length == 1)
        {
          printer = DB.ExtraFiscalPrinters[0];
        }
        else
        {
          // Available multiple printers, choice grid is shown
          ChoiceGridParameters cgp = new ChoiceGridParameters(
            Trl.T("Choose printer"), false, false);
          if (systemPrinterPresent)
          {
            cgp.AddItem(Trl.T("System printer"), null);
          }
          foreach (var prn in DB.ExtraFiscalPrinters)
            {
              cgp.AddItem(prn.Description, prn);
            }
            printer = (DbSharedPrinter) ChoiceGrid(cgp);
        }
      }
      if (printer is null)
      {
        return CoordinEvent(BLogicEvents.PrintFiscalBill, jobData, voidCode) as FiscalDocumentId;
      }
      else
      {
        try
        {
          WarningInformation(Trl.T("Printing on printer {0}", printer.Description));
          object[] paramsToSend ={ jobData, voidCode };
          return CoordinEvent(BLogicEvents.PrintFiscalJobOnPrinter, printer.ToString(), paramsToSend) as FiscalDocumentId;
        }
        finally
        {
          WarningClose(false);
        }
      }
    }

    public string TransformXmlDataPageProcess(string xmlData, string xslTemplate)
    {
      var transformer = new QUAVORIX.FrontEnd.Templates.XMLTransformer(PM);
      if (QUAVORIX.FrontEnd.Templates.XMLTransformer.IsPageParagraphTemplate(xslTemplate))
      {
        return transformer.TransformXmlDataParagraphProcess(xmlData, xslTemplate, false, PageSizeOverride);
      }
      else
      {
        return transformer.TransformXmlDataPageProcess(xmlData, xslTemplate, PageSizeOverride);
      }
    }

    public string TransformXmlData(string xmlData, string xslTemplate)
    {
      var transformer = new QUAVORIX.FrontEnd.Templates.XMLTransformer(PM);
      return transformer.TransformXmlData(xmlData, xslTemplate);
    }

    private void SetCustomerLanguage(string custLang, Transaction transaction)
    {
      Trl.SetCustomerLanguage(custLang);

      if (transaction is not null)
      {
        transaction.RefreshItemsMultilanguage(this);
        RefreshTransactionItems(false);
      }
    }

    private Transaction JoinArticlesOnScreen(ref Transaction transaction)
    {
      if (transaction is not null && transaction.GetHasSaleItemsDefined(this))
      {
        transaction = JoinTransactionItems(transaction);

        PRM.CalculatePromotions(transaction, false);
        transaction.CalculateTransTotal(this);

        RefreshTransactionItems(false);
      }

      return transaction;
    }

    private void ProcessRemoveItemType(int itemType, Transaction transaction)
    {
      TransItem.ItemTypes removeTransItemType;

      var removeFirstItemOnly = false;
      switch (itemType)
      {
        case BLogicConst.BarcodeEvent.CmdDeleteCustomer: removeTransItemType = TransItem.ItemTypes.TransCustomer; removeFirstItemOnly = true; break;
        case BLogicConst.BarcodeEvent.CmdDeleteSubsidy: removeTransItemType = TransItem.ItemTypes.TransSubsidy; removeFirstItemOnly = true; break;
        case BLogicConst.BarcodeEvent.CmdDeleteTable: removeTransItemType = TransItem.ItemTypes.TransTable; removeFirstItemOnly = true; break;
        case BLogicConst.BarcodeEvent.CmdDeleteDiscount:
          if (!CheckPermission("RemoveDiscount")) return;
          removeTransItemType = TransItem.ItemTypes.TransDiscount;
          break;
        case BLogicConst.BarcodeEvent.CmdDeleteManualPromotion:
          if (!CheckPermission("RemoveManualPromotion")) return;
          removeTransItemType = TransItem.ItemTypes.TransManualPromotion;
          break;
        case BLogicConst.BarcodeEvent.CmdDeleteTransactionCausal:
          if (!CheckPermission("RemoveTransactionCausal")) return;
          removeTransItemType = TransItem.ItemTypes.TransTransCausal; removeFirstItemOnly = true; break;
        case BLogicConst.BarcodeEvent.CmdDeleteCourse: removeTransItemType = TransItem.ItemTypes.TransCourseCaller; break;
        case BLogicConst.BarcodeEvent.CmdDeletePayment: removeTransItemType = TransItem.ItemTypes.TransPayment; break;
        default: return;
      }

      // Entire transaction must be scanned and the first found item of the searched type must be removed
      if (removeFirstItemOnly)
      {
        var deleteItem = transaction.GetFirstItemOf(removeTransItemType);
        if (deleteItem is null)
        {
          if (!MacroRunning)
          {
            MsgInfo(Trl.T("Not found any item of the correct type"), MSG_NO_TIMEOUT);
          }
          return;
        }

        if (deleteItem.IsFrozen())
        {
          MsgError(Trl.T("Cannot remove a frozen item"), MSG_NO_TIMEOUT);
          return;
        }

        if (transaction.ResumeType.IsAllowModifyOnlyPayments() && deleteItem.ItemType != TransItem.ItemTypes.TransCustomer && deleteItem.ItemType != TransItem.ItemTypes.TransSubsidy && deleteItem.ItemType != TransItem.ItemTypes.TransTransCausal)
        {
          MsgInfo(Trl.T("You can not delete this item type during the change payment function"), MSG_NO_TIMEOUT);
          return;
        }

        DeleteTransactionItem(deleteItem, transaction);

        return;
      }

      TransItem selectedItem = transaction.GetSelected();
      if (selectedItem is null)
      {
        if (!MacroRunning)
        {
          MsgInfo(Trl.T("No item selected."), MSG_NO_TIMEOUT);
        }
        return;
      }

      if (selectedItem.IsFrozen())
      {
        MsgError(Trl.T("Cannot remove a frozen item"), MSG_NO_TIMEOUT);
        return;
      }

      if ((selectedItem.ItemType == TransItem.ItemTypes.TransCourseCaller)
        && (selectedItem.Suspended))
      {
        MsgInfo(Trl.T("Cannot delete a course caller that has already been suspended"), MSG_NO_TIMEOUT);
        return;
      }

      var deletedAtLeastOneItem = false;

      // Check if the selected item is of the correct type else check all the subitems.
      if (selectedItem.ItemType == removeTransItemType)
      {
        DeleteTransactionItem(selectedItem, transaction);

        deletedAtLeastOneItem = true;
      }
      else
      {
        foreach (var x in selectedItem.GetTransactionItems<TransItem>())
        {
          if (x != null && x.ItemType == removeTransItemType)
          {
            DeleteTransactionItem(x, transaction);
            deletedAtLeastOneItem = true;
          }
        }
      }

      if (!deletedAtLeastOneItem && !MacroRunning)
      {
        MsgInfo(Trl.T("Not selected any item of the correct type"), MSG_NO_TIMEOUT);
      }
    }

    public void CallAllCourses(Transaction transaction)
    {
      List<int> courseId = new List<int>();
      List<int> courseAlreadySuspended = new List<int>();
      List<DbCourse> courseForCallers = new List<DbCourse>();

      foreach (TransArticle t in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
      {
        if (t.Course != null)
        {
          if (!t.Course.ImmediatePrint && !courseId.Contains(t.Course.ID) && !courseAlreadySuspended.Contains(t.Course.ID))
          {
            // verify that there are no couser width same course order already in transaction
            bool notNeeded = false;
            foreach (TransCourseCaller tcc in transaction.GetItems(TransItem.ItemTypes.TransCourseCaller, false))
            {
              if (tcc.Data.CourseOrder == t.Course.CourseOrder)
              {
                notNeeded = true;
                break;
              }
            }
            if (notNeeded)
            {
              courseAlreadySuspended.Add(t.Course.ID);
              continue;
            }
            courseId.Add(t.Course.ID);

            if (t.Course.ID > 0)
            {
              courseForCallers.Add((DbCourse)t.Course.GetACopy());
            }
          }
        }
      }

      foreach (DbCourse dbCourse in courseForCallers)
      {
        transaction.AddItem(this, new TransCourseCaller(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID, transaction, dbCourse));
      }
    }

    /// <summary>
    /// Shows a choice grid for selecting transaction from given table
    /// </summary>
    /// <param name="tableId">LAN table id</param>
    /// <param name="onlyBookkeepingDate">if true shows transactions only from bookkeeping date otherwise shows from past five days</param>
    public void ShowTransactionsFromTable(int tableId, bool onlyBookkeepingDate)
    {
      int pastDays = onlyBookkeepingDate ? 0 : 5;

      List<LocalDB.TransactionListElement> transactions = new List<LocalDB.TransactionListElement>();

      DateTime currentDate = BookkeepingDate;
      var maxTimeSpanAllowed = new TimeSpan(pastDays, 0, 0, 0);
      var timeSpanPassed = BookkeepingDate - currentDate;
      while (transactions.Count < 20)
      {
        var elements = DB.GetTransactionsList(currentDate, Training, 0, true, tableId);

        var remainingCount = 20 - transactions.Count;
        transactions.AddRange(elements.GetRange(0, remainingCount > elements.Count ? elements.Count : remainingCount));

        currentDate = currentDate.AddDays(-1);
        timeSpanPassed = BookkeepingDate - currentDate;
        if (timeSpanPassed > maxTimeSpanAllowed)
        {
          break;
        }
      }

      LocalDB.TransactionListElement selectedTransaction = null;
      if (transactions.Count > 0)
      {
        selectedTransaction = SelectTransactionFromScreen(transactions, BookkeepingDate, false, false);
      }
      else
      {
        MsgInfo(Trl.T("No transactions found on selected table"), MSG_NO_TIMEOUT);
      }

      if (selectedTransaction is not null && selectedTransaction.TransXmlFileName is not null)
      {
        ShowTransaction(selectedTransaction.TransXmlFileName);
      }
    }
  }

}
