/*
 * Runs commands that a license server sends as XML strings against the local database. The
 * constructor loads an enabled flag for each command code from ad_ls_commands once.
 * ExecuteCommands deserializes each string and acts only on names that have a handler: if the code
 * is flagged enabled, it runs the handler; if it has no row at all, it inserts one with
 * command_enabled 0, so it runs only after being enabled there. The single handler counts active
 * tills and reports the count back through LicenseServerCommunication.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml.Serialization;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.Server.Licensing;

namespace QUAVORIX.FrontEnd.Server.Licensing.LicenseServer
{
  public class LicenseServerCommands
  {
    private readonly LicenseCompanyData _companyData;
    private readonly DbAccess _frontEndServer;

    /// <summary>
    /// Maps a command name to its handler, and only names listed here are ever acted on.
    /// </summary>
    private readonly Dictionary<string, Action<List<string>>> _commandManagementMethods;


    private readonly LicenseServerCommunication _quavorixLicenseServer;

    /// <summary>
    /// Holds the flags read in the constructor; later changes to the table are not seen by this
    /// instance.
    /// </summary>
    private readonly SortedList<string, bool> _licenseServerCommandFlags;

    public LicenseServerCommands(LicenseServerCommunication quavorixLicenseServer, LicenseCompanyData alr,
      DbAccess frontEndServer)
    {
      _companyData = alr;
      _quavorixLicenseServer = quavorixLicenseServer;
      _frontEndServer = frontEndServer;

      _commandManagementMethods = new Dictionary<string, Action<List<string>>>
      {
        {
          "GetActiveTills", ManageGetActiveTills
        }
      };

      // Initialize _licenseServerCommandFlags
      _licenseServerCommandFlags = new SortedList<string, bool>();
      foreach (DataRow dr in frontEndServer.SelectDataTable(_companyData.DbAlias,
        "SELECT command_code, command_enabled FROM ad_ls_commands").Rows)
      {
        string command_code = SafeConvert.ToString(dr["command_code"]);
        // When the table has duplicate codes, the first row read decides the flag.
        if (!_licenseServerCommandFlags.ContainsKey(command_code))
        {
          _licenseServerCommandFlags.Add(command_code, SafeConvert.ToBoolean(dr["command_enabled"]));
        }
      }
    }

    /// <summary>
    /// A null list does nothing, and commands whose names have no handler are skipped without any
    /// trace.
    /// </summary>
    public void ExecuteCommands(List<string> xmlCommands)
    {
      if (xmlCommands != null)
      {
        foreach (string xmlCommand in xmlCommands)
        {
          ServerServiceLicenseCommand ssCommand = xmlCommand.FromStringXMLToObject<ServerServiceLicenseCommand>();
          if (_commandManagementMethods.ContainsKey(ssCommand.Name))
          {
            if (_licenseServerCommandFlags.ContainsKey(ssCommand.Name))
            {
              if (_licenseServerCommandFlags[ssCommand.Name])
              {
                _commandManagementMethods[ssCommand.Name].Invoke(ssCommand.Parameters);
              }
            }
            else
            {
              int newCommandId = _frontEndServer.GetNextVal(_companyData.DbAlias, "ad_ls_commands");
              _frontEndServer.ExecuteNonQuery(_companyData.DbAlias,
                String.Format("INSERT INTO ad_ls_commands(id, command_code, command_description, command_enabled) VALUES ({0}, {1}, {2} ,0)",
                newCommandId, SqlHelper.Quote(ssCommand.Name), SqlHelper.ToCharNull(ssCommand.Description)));

            }
          }
        }
      }
    }

    /// <summary>
    /// Expects the start and end dates as yyyyMMdd in the first two parameters. If parsing fails,
    /// TryParseExact leaves the date at DateTime.MinValue and the query still runs. The query
    /// counts the distinct till_id values that have transactions in the inclusive date range, and
    /// the count is sent to the server.
    /// </summary>
    private void ManageGetActiveTills(List<string> parameters)
    {
      // parameters contains FromDate e ToDate
      if (parameters != null && parameters.Count >= 2)
      {
        DateTime fromDate;
        DateTime.TryParseExact(parameters[0], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal,
          out fromDate);
        DateTime toDate;
        DateTime.TryParseExact(parameters[1], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal,
          out toDate);
        string cmdText = @"
          SELECT COUNT(till) FROM
          (SELECT t.till_id AS till FROM transactions t
          WHERE t.trans_date >= " + SqlHelper.TO_DATE(fromDate) + " AND t.trans_date <= " + SqlHelper.TO_DATE(toDate) + @"
          GROUP BY till_id) tillids";
        int countTills = SafeConvert.ToInt32(_frontEndServer.ExecuteScalar(_companyData.DbAlias, cmdText));
        _quavorixLicenseServer.SetCountTills(_companyData, countTills, fromDate, toDate);
      }
      else
        Trace.Trc("Wrong parameters in execution of ManageGetActiveTills command");
    }

    /// <summary>
    /// This object is deserialized from and serialized to XML. ToString joins the parameters, so
    /// the name "GetActiveTills" with parameters "a" and "b" gives "GetActiveTills(a, b)".
    /// </summary>
    public class ServerServiceLicenseCommand
    {
      public string Name;
      public string Description;

      public List<String> Parameters = new List<string>();

      public override string ToString()
      {
        return Name + "(" + string.Join(", ", Parameters) + ")";
      }

      public string Xml
      {
        get
        {
          return this.ToStringXML();
        }
      }
    }

  }

}
