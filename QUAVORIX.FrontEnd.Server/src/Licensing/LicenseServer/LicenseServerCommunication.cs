/*
 * An HTTP client for the license server. Each public method builds a JSON payload and hands it to
 * MakeRequestToServer, which base64-encodes it, POSTs it to the server URL plus a function name,
 * decodes the base64 reply and records whether an answer arrived and any "errormessage" field.
 * Calls that return a license pass the response to ManageLicenseDataResponse, which maps the
 * outcome to a LicenseData. Other calls reduce the response to a bool, a login object or nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.CommonLogic.Licensing.DbData;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Server.Licensing.LicenseServer
{
  public class LicenseServerCommunication
  {
    private readonly string serverUrl;
    /// <summary>
    /// In seconds; zero or less leaves the default HttpWebRequest timeout in place.
    /// </summary>
    private readonly int connectionTimeout;

    public LicenseServerCommunication(string serverUrl, int connectionTimeout = 0)
    {
      this.serverUrl = serverUrl;
      this.connectionTimeout = connectionTimeout;
    }

    /// <summary>
    /// Never throws: any failure, including an HTTP error status that GetResponse reports as an
    /// exception, yields AnswerReceived false with the exception message. The body sent is the
    /// UTF-8 bytes of the base64 text, not of the raw JSON.
    /// </summary>
    private JsonServerResponse MakeRequestToServer(string url, string functionName, string jsonRequest)
    {
      var retVal = new JsonServerResponse();
      try
      {
        Trace.TrcFull("REST request to license server: " + functionName);
        var reqbase64 = jsonRequest.ToBase64UTF8();

        byte[] reqbytes = Encoding.UTF8.GetBytes(reqbase64);

        // Trailing slashes are trimmed from the base, so "base/" and "base" both become
        // "base/get-license-data".
        var request = (HttpWebRequest)WebRequest.Create(url.TrimEnd("/".ToCharArray()) + "/" + functionName);

        request.Method = "POST";
        request.ContentType = "application/x-json";
        request.ContentLength = reqbytes.Length;
        if (connectionTimeout > 0)
        {
          // Converts seconds to the milliseconds that Timeout expects, so 30 becomes 30000.
          request.Timeout = connectionTimeout * 1000;
        }
        var reqStream = request.GetRequestStream();
        reqStream.Write(reqbytes, 0, reqbytes.Length);
        reqStream.Close();

        using (
          var webResponse = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream(),
            Encoding.UTF8))
        {
          var s = webResponse.ReadToEnd().FromBase64UTF8();
          retVal.Answer = s;
        }
        // Set only after the whole reply has been read and decoded. An exception in the lines
        // below still flips it back to false in the catch block.
        retVal.AnswerReceived = true;

        // check errormessage
        if (retVal.JsonAnswer.ContainsField("errormessage"))
        {
          retVal.ErrorMessage = retVal.JsonAnswer.GetString("errormessage");
        }

        Trace.TrcFull($"REST Response from license server: {retVal}");
      }
      catch (Exception ex)
      {
        Trace.LogException(ex);
        retVal.AnswerReceived = false;
        retVal.ErrorMessage = ex.Message;
      }

      return retVal;
    }

    public LicenseData GetLicenseDataFromServer(LicenseCompanyData companydata)
    {
      var licenseServerResponse = MakeRequestToServer(serverUrl, "get-license-data", companydata.RequestParameters.ToStringJson());

      return ManageLicenseDataResponse(companydata, licenseServerResponse);
    }

    public LicenseData GetInternalLicense(string user, string key, IDictionary<string, string> requestedModules,
      LicenseCompanyData lcd)
    {
      var logindata = new AuthenticationLoginData(user, key);
      logindata.CodeB = lcd.CodeB;
      logindata.InternalLicenseModules = requestedModules;

      var licenseServerResponse = MakeRequestToServer(serverUrl, "authentication-get-internal-license", logindata.JsonRequest);

      return ManageLicenseDataResponse(lcd, licenseServerResponse);
    }

    /// <summary>
    /// There are three outcomes. A normal answer builds the license from the answer text, a
    /// server-reported error gives a bare object flagged IsErrorOnServer, and both of these mark
    /// CanConnectToServer. No answer uses the constructor taking two false flags and also sets
    /// IsErrorOnServer.
    /// </summary>
    private LicenseData ManageLicenseDataResponse(LicenseCompanyData lcd, JsonServerResponse sr)
    {
      LicenseData ld;
      if (sr.AnswerReceived)
      {
        if (!sr.IsError)
        {
          // base64 Answer dal server
          ld = new LicenseData(lcd, new LicenseManagerLoggingHelper(),
            new LicenseManagerHelper(lcd.DbAlias), sr.Answer);
        }
        else
        {
          ld = new LicenseData
          {
            CompanyData = lcd,
            IsErrorOnServer = true,
            ErrorMessage = sr.ErrorMessage
          };
        }
        ld.CanConnectToServer = true;
      }
      else
      {
        // http connection error
        ld = new LicenseData(lcd, new LicenseManagerLoggingHelper(),
            new LicenseManagerHelper(lcd.DbAlias), false, false)
            {
              ErrorMessage = sr.ErrorMessage,
              IsErrorOnServer = true
            };
      }
      return ld;
    }

    /// <summary>
    /// The response is discarded, so a failed report is visible only in the trace written by
    /// MakeRequestToServer.
    /// </summary>
    public void SetCountTills(LicenseCompanyData companydata, int countTills, DateTime fromDate, DateTime toDate)
    {
      Dictionary<string, string> pars = new Dictionary<string, string>
      {
        {"licenseId", companydata.LicenseId},
        {"licenseName", companydata.LicenseName},
        {"codeB", companydata.CodeB},
        {"fromDate", fromDate.ToString("yyyyMMdd")},
        {"toDate", toDate.ToString("yyyyMMdd")},
        {"countTills", countTills.ToString()}
      };

      var licenseServerResponse = MakeRequestToServer(serverUrl, "set-count-tills", pars.ToStringJson());

    }

    #region Authentication

    /// <summary>
    /// Without an answer, the object built from the request is returned unchanged. With one, it is
    /// rebuilt from the JSON reply and the user name is copied back, because the rebuilt object
    /// does not get it from the input.
    /// </summary>
    public AuthenticationLoginData AuthenticationLogin(string user, string key)
    {
      var logindata = new AuthenticationLoginData(user, key);

      var ir = MakeRequestToServer(serverUrl, "authentication-login", logindata.JsonRequest);

      if (ir.AnswerReceived)
      {
        logindata = new AuthenticationLoginData(ir.JsonAnswer);
        logindata.User = user;
      }

      return logindata;
    }

    /// <summary>
    /// Returns true only when an answer arrived, no error was reported and its "success" field is
    /// true.
    /// </summary>
    public bool AuthenticationsChangePass(string user, string oldkey, string newkey, ref string errorMessage)
    {
      Dictionary<string, string> dExtraFields = new Dictionary<string, string>
      {
        {"user", user},
        {"oldkey", oldkey},
        {"newkey", newkey}
      };
      var ir = MakeRequestToServer(serverUrl, "authentication-change-password", dExtraFields.ToStringJson());

      var bsuccess = false;
      if (ir.AnswerReceived && !ir.IsError)
      {
        bsuccess = ir.JsonAnswer.GetBool("success");
      }

      return bsuccess;
    }
    #endregion

    #region Terms positions

    /// <summary>
    /// The error message is filled only for a server-reported error. A connection failure still
    /// returns false, because AnswerReceived is part of the result.
    /// </summary>
    public bool SendEulaData(string licenseId, string licenseName, string version, string operatorname, DateTime approvalDate, out string errorMessage)
    {
      Dictionary<string, string> dExtraFields = new Dictionary<string, string>
        {
            {"licenseId", licenseId},
            {"licenseName", licenseName},
            {"version", version},
            {"operator", operatorname},
            {"approvaldate", approvalDate.ToString("yyyyMMdd")}
        };

      var ir = MakeRequestToServer(serverUrl, "set-eula-data", dExtraFields.ToStringJson());

      errorMessage = null;
      if (ir.IsError)
      {
        errorMessage = ir.ErrorMessage;
      }

      return ir.AnswerReceived && !ir.IsError;
    }
    #endregion
  }
}
