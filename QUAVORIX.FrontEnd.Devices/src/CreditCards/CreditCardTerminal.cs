/*
 * Card payments run through an external terminal: each request is built as an XML string and
 * handed to the owner's ActionEvent with SendToTerminalSync, together with a reply tag name and a
 * timeout. Authorization writes an eft-authorization request, reads the reply's result code, and
 * on "ok" copies the receipt lines and card details back into the caller's
 * CreditCardAuthorization. CommitAuthorization sends a fixed eft-commit request that carries no
 * authorization data, and only marks the authorization committed when the reply says "ok". Abort
 * and rollback always report failure, and Login, Logout and Close do nothing.
 */
using System;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using System.Xml;
using System.IO;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Devices.CreditCards
  {
  public class CreditCardTerminal : ICreditCard
    {
    readonly DevManager Owner;
    /// <summary>
    /// Read from the "timeout" setting (default 120) and passed as the third argument of every
    /// terminal request; EndOfDay and InitTerminal send multiples of it.
    /// </summary>
    readonly int timeout;
    int index;
    string terminalName;
    public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;

		public CreditCardTerminal(DevManager owner, IniValue param)
			{
      Owner = owner;
			// Convert.ToInt32 throws a FormatException if the configured timeout is not an
			// integer.
			timeout = Convert.ToInt32(param.ValueOf("timeout", "120"));
      terminalName = param.ValueOf("TerminalName", "Terminal EFT");
      if(BackgroundAuthorizationTerminatedEvent!=null)
        BackgroundAuthorizationTerminatedEvent.ToString();
			}

    public void Login(string operatorCode) // Operation before start of transaction
      {
      }

    public void Logout(bool force) // Operation after transaction completed
      {
      }

    public void Close() // Terminate device use
      {
      }

    public int Index
      {
      get { return index; }
      set { index = value; }
      }

    public string TerminalName
      {
      get { return terminalName; }
      }

    /// <summary>
    /// Returns TerminalNotActive when there is no reply or the terminal reports "comm-error", NotOk
    /// for any other non-"ok" code, and Ok after filling authData from the reply.
    /// </summary>
    public CreditCardAuthorization.AuthorizationResult Authorization(CreditCardAuthorization authData, bool voidTransaction)
      {
      StringWriter Writer = new StringWriter();
			XmlTextWriter Data = new XmlTextWriter(Writer);
			Data.WriteStartElement("eft-authorization");
      Data.WriteStartElement("auth-type");
      Data.WriteString(authData.Type.ToString().ToLower());
      Data.WriteEndElement();
      Data.WriteStartElement("is-void");
      // bool.ToString gives "True" or "False", so lowering gives the XML boolean form "true" or
      // "false".
      Data.WriteString(voidTransaction.ToString().ToLower());
      Data.WriteEndElement();
      Data.WriteStartElement("amount");
      // XmlConvert writes the amount in invariant form, so 12.5 becomes "12.5" even where the
      // local culture uses a decimal comma.
      Data.WriteString(XmlConvert.ToString(authData.Amount));
      Data.WriteEndElement();
      // The reference-number element is left out when the reference is null or empty.
      if (!String.IsNullOrEmpty(authData.ReferenceNumber))
        {
        Data.WriteStartElement("reference-number");
        Data.WriteString(authData.ReferenceNumber);
        Data.WriteEndElement();
        }
      Data.WriteEndElement();
      // Flush so the StringWriter holds the whole document before ToString reads it.
      Data.Flush();
      object[] args = { Writer.ToString(), "eft-authorization", timeout };
      // A null reply means the terminal did not answer; any other object that is not an
      // XmlDocument makes this cast throw.
      XmlDocument terminalResult = (XmlDocument)Owner.ActionEvent(DevManager.ActionRequests.SendToTerminalSync, args);

      if (terminalResult == null)
        return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
      
      XmlNode result = terminalResult.DocumentElement;
      // The reply must have a "result" child under its root element; its text alone picks the
      // outcome.
      string resultCode = result.SelectSingleNode("result").InnerText;
      XmlNode copyBlock;
      switch (resultCode)
        {
        case "ok":
          copyBlock = result.SelectSingleNode("merchant-copy");
          // Cleared first so lines from an earlier authorization never remain; if the reply has no
          // merchant-copy block, the list stays empty.
          authData.MerchantCopy.Clear();
          if (copyBlock != null)
            {
            foreach (XmlNode line in copyBlock.SelectNodes("line"))
              authData.MerchantCopy.Add(line.InnerText.TrimEnd());
            }
          break;
        case "comm-error":
          return CreditCardAuthorization.AuthorizationResult.TerminalNotActive;
        default:
          return CreditCardAuthorization.AuthorizationResult.NotOk;
        }
      // Reached only on "ok", because every other result code has already returned.
      copyBlock = result.SelectSingleNode("receipt-copy");
      authData.ReceiptCopy.Clear();
      if (copyBlock != null)
        {
        foreach (XmlNode line in copyBlock.SelectNodes("line"))
          authData.ReceiptCopy.Add(line.InnerText.TrimEnd());
        }

      copyBlock = result.SelectSingleNode("card-num");
      // A missing element sets the field to null, so values from an earlier call are overwritten,
      // not kept.
      authData.CardNumber = copyBlock == null ? null : copyBlock.InnerText.Trim();

      copyBlock = result.SelectSingleNode("card-issuer");
      // The issuer is trimmed and upper-cased, e.g. " visa " becomes "VISA".
      authData.CardIdentifier = copyBlock == null ? null : copyBlock.InnerText.Trim().ToUpper();

      copyBlock = result.SelectSingleNode("auth-number");
      authData.AuthorizationNumber = copyBlock == null ? null : copyBlock.InnerText.Trim();

      copyBlock = result.SelectSingleNode("reference-number");
      authData.ReferenceNumber = copyBlock == null ? null : copyBlock.InnerText.Trim();

      authData.CardType = "CC";
      return CreditCardAuthorization.AuthorizationResult.Ok;
      }

    public bool AbortAuthorization()
      {
      return false;
      }

    public bool CommitAuthorization(CreditCardAuthorization authData)
      {
      object[] args = { "<eft-commit />", "eft-commit", timeout };
      XmlDocument terminalResult = (XmlDocument)Owner.ActionEvent(DevManager.ActionRequests.SendToTerminalSync, args);
      if (terminalResult == null)
        return false;
      // The reply must have a "result" child; only the exact text "ok" counts as success.
      if (terminalResult.DocumentElement.SelectSingleNode("result").InnerText == "ok")
        {
        // The signature prompt is shown before Committed is set and true returned.
        if (authData.AskSignature)
          Owner.MsgInfo(Trl.T("Please ask customer to sign the receipt"));
        authData.Committed = true;
        return true;
        }
      return false;
      }

    public bool RollbackAuthorization(CreditCardAuthorization authData)
      {
      return false;
      }

    public void EndOfDay() // chiusura cassa
      {
      // End of day gets three times the timeout, e.g. 360 with the default of 120.
      object[] args = { "<eft-end-of-day />", "eft-end-of-day", timeout * 3 };
      Owner.ActionEvent(DevManager.ActionRequests.SendToTerminalSync, args);
      }

    public void InitTerminal() // Inizializzazione terminale
      {
      // Initialization gets ten times the timeout, e.g. 1200 with the default of 120.
      object[] args = { "<eft-init/>", "eft-init", timeout * 10 };
      Owner.ActionEvent(DevManager.ActionRequests.SendToTerminalSync, args);
      }

    public bool CashbackSupported
      {
      get { return false; }
      }
    }
  }
