/*
 * Print jobs go to the same external terminal as XML strings through the owner's ActionEvent.
 * Print wraps the text in a print-job element and sends it with SendToTerminal, passing no timeout
 * and reading no reply. PrintSyncronous wraps it in print-job-sync and sends it with
 * SendToTerminalSync and the configured timeout, ignoring whatever comes back. The status members
 * return fixed values, Enable and Close do nothing, and StoreBitmaps reports success without
 * storing anything.
 */
using System;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;
using System.Drawing;
using System.Xml;
using System.IO;

namespace QUAVORIX.FrontEnd.Devices.Printers
  {
  public class PrinterTerminal : IPrinter
    {
    readonly DevManager Owner;
    readonly int timeout;

    #region IPrinter Members

    public PrinterTerminal(DevManager owner, IniValue param) 
      {
      Owner = owner;
      // Default of 30 when the setting is missing; a non-integer value makes Convert.ToInt32
      // throw.
      timeout = Convert.ToInt32(param.ValueOf("timeout", "30"));
      }


    public void Print(string data)
      {
      StringWriter w = new StringWriter();
      XmlTextWriter xmlWriter = new XmlTextWriter(w);
      xmlWriter.WriteStartElement("print-job");
      // CDATA keeps markup characters in the text unescaped; XmlTextWriter throws an
      // ArgumentException if the text contains "]]>".
      xmlWriter.WriteCData(data);
      xmlWriter.WriteEndElement();
      xmlWriter.Flush();
      // The string itself is the argument here, not the array of text, reply tag and timeout used
      // by the synchronous path.
      this.Owner.ActionEvent(DevManager.ActionRequests.SendToTerminal, w.ToString());
      }

    public event EventHandler PrinterUnavailable;

    protected virtual void OnPrinterUnavailable()
	    {
	      // Copying the handler to a local first keeps it from turning null between the check and
	      // the call.
	      EventHandler handler = PrinterUnavailable;
	      if (handler != null) handler(this, EventArgs.Empty);
	    }

    /// <summary>
    ///  Svuota il buffer della stampante e ritorna quado la stampante ha fatto l'ultima operazione
    /// </summary>
    public void PrintSyncronous(string data)
      {
      StringWriter Writer = new StringWriter();
			XmlTextWriter Data = new XmlTextWriter(Writer);
			Data.WriteStartElement("print-job-sync");
			Data.WriteCData(data);
			Data.WriteEndElement();
			Data.Flush();
      // The reply tag "print-job-sync" and the timeout let the synchronous send wait for the
      // terminal's answer.
      object[] args = { Writer.ToString(), "print-job-sync", timeout };
      this.Owner.ActionEvent(DevManager.ActionRequests.SendToTerminalSync, args);
      }

    public bool IsEnabled // la stampante di solito e' disabilitata quando e' in errore
      {
      get { return true; }
      }

    public void Enable()  // abilita la stampante 
	    {
	      
	    }

    public void Close()
	    {
	      
	    }

    public bool NearPaperEnd
	    {
	      get { return false; }
	    }

    public bool IsReady
	    {
	      get { return true; }
	    }

    public bool StoreBitmaps(Bitmap[] bitmaps)
	    {
	     return true;
	    }
    #endregion
    }
  }
