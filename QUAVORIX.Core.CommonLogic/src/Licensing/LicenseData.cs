/*
 * Holds a license, either parsed from a server's JSON answer or loaded from database data through
 * the helper, together with the company identity used to request it. LicenseCompanyData carries
 * the request fields and environment details and turns them into request parameters or JSON.
 * LicenseData keeps a clone of that identity, reads the answer's result object or error message,
 * and stores the license XML, expiry date, signature and extra values. The two signature checks
 * pass locally held strings to the signature class with a key from the resources, and they do so
 * only when Status is "OK". License type and the disabled flag are read lazily from the license
 * XML and cached once parsed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Xml;
using QUAVORIX.Core.CommonLogic.Logging;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;


namespace QUAVORIX.Core.CommonLogic.Licensing
{
    /// <summary>
    /// Company identity plus free-form string details; the parameterless constructor leaves every
    /// property null.
    /// </summary>
    [Serializable]
    public class LicenseCompanyData : ICloneable
    {
        public LicenseCompanyData()
        {
        }

        #region optional info
        /// <summary>
        /// Set only by constructors; it is absent from RequestParameters and appears only in
        /// ToString and Clone.
        /// </summary>
        public string DbAlias { get; private set; }
        #endregion

        /// <summary>
        /// Fills AdditionalInformations with the current process's environment (machine, user, the
        /// LOGONSERVER and USERDNSDOMAIN variables, the executing assembly's version) and the given
        /// database values; an environment variable that is not set yields a null value.
        /// </summary>
        public LicenseCompanyData(string DbAlias, string LicenseId, string LicenseName, string CodeB = null, string dbServerName = "", string dbUserName = "", string dbType = "Oracle")
        {
            this.DbAlias = DbAlias;
            this.LicenseId = LicenseId;
            this.LicenseName = LicenseName;
            this.CodeB = CodeB;
            this.AdditionalInformations = new Dictionary<string, string>
            {
                { "MachineName",           System.Environment.MachineName      },
                { "Username",              System.Environment.UserName         },
                { "LogonServer",           System.Environment.GetEnvironmentVariable("LOGONSERVER")    },
                { "UserDnsDomain",         System.Environment.GetEnvironmentVariable("USERDNSDOMAIN")  },
                { "QuavorixVersion",          Assembly.GetExecutingAssembly().GetVersion(false).ToString() },
                { "DbServerName",          dbServerName                        },
                { "DbUserBName",           dbUserName                          },
                { "DbType",                dbType                              },

            };
        }

        /// <summary>
        /// Known keys fill the identity and every other top-level property is copied into
        /// AdditionalInformations as a string; null or empty input leaves all properties except
        /// DbAlias null, and malformed JSON makes JObject.Parse throw out of the constructor.
        /// </summary>
        public LicenseCompanyData(string jsonData, string DbAlias = null)
        {
            if (!string.IsNullOrEmpty(jsonData))
            {
                // These keys are kept out of AdditionalInformations, and bCodes is left out even
                // when codeB was present and bCodes was ignored.
                string[] keysUsed = new string[] { "licenseId", "licenseName", "codeB", "bCodes" };

                JObject json = JObject.Parse(jsonData);
                if (json.ContainsKey("licenseId")) { LicenseId = (string)json["licenseId"]; }
                if (json.ContainsKey("licenseName")) { LicenseName = (string)json["licenseName"]; }
                // codeB takes precedence, and the bCode entries are joined only when codeB is
                // absent.
                if (json.ContainsKey("codeB")) { CodeB = (string)json["codeB"]; }
                else if (json.ContainsKey("bCodes"))
                {
                    var barray = (JArray)json["bCodes"];
                    var sb = new StringBuilder();
                    foreach (var s in barray)
                    {
                        // Example: bCodes [{bCode:"A"},{bCode:"B"}] builds "A|B|", and the
                        // trailing separator is then cut to give "A|B"; an empty array gives an
                        // empty string, not null.
                        sb.Append((string)s["bCode"] + "|");
                    }
                    if (sb.Length > 0) { sb.Length--; }
                    CodeB = sb.ToString();
                }
                AdditionalInformations = new Dictionary<string, string>();
                foreach (JProperty prop in json.Properties())
                {
                    if (!keysUsed.Contains(prop.Name)) { AdditionalInformations.Add(prop.Name, (string)prop.Value); }
                }
            }
            // The alias always comes from the argument, never from the JSON, and it is assigned
            // even for empty input.
            this.DbAlias = DbAlias;
        }

        public string LicenseId { get; set; }
        public string LicenseName { get; set; }
        public string CodeB { get; set; }
        public Dictionary<string, string> AdditionalInformations { get; set; }
        /// <summary>
        /// Returns null, not an empty string, when there are no details; otherwise it writes "key:
        /// value; " for each entry, so {X:1, Y:2} gives "X: 1; Y: 2; " with a trailing separator.
        /// </summary>
        public string AdditionalInformationString
        {
            get
            {
                string ret = null;
                if (AdditionalInformations != null && AdditionalInformations.Count > 0)
                {
                    var sb = new StringBuilder();
                    foreach (var key in AdditionalInformations.Keys)
                    {
                        sb.Append(key + ": " + AdditionalInformations[key] + "; ");
                    }
                    ret = sb.ToString();
                }
                return ret;
            }
        }
        /// <summary>
        /// Only the three request fields are checked, and AdditionalInformations may be empty.
        /// </summary>
        public bool IsValidForLicenseRequest => !string.IsNullOrEmpty(LicenseId) && !string.IsNullOrEmpty(LicenseName) && !string.IsNullOrEmpty(CodeB);

        /// <summary>
        /// Builds a new dictionary on each call with the three fixed fields first, then only those
        /// additional keys not already present, so an extra entry named licenseId cannot override
        /// the identity (keys are compared case-sensitively).
        /// </summary>
        public Dictionary<string, string> RequestParameters
        {
            get
            {
                var result = new Dictionary<string, string>
                {
                    { "licenseId", LicenseId},
                    { "licenseName", LicenseName},
                    { "codeB", CodeB }
                };
                if (AdditionalInformations != null && AdditionalInformations.Count > 0)
                {
                    foreach (var key in AdditionalInformations.Keys)
                    {
                        if (!result.ContainsKey(key)) { result.Add(key, AdditionalInformations[key]); }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Serializes RequestParameters as one flat JSON object with string values.
        /// </summary>
        public string RequestJsonString => JsonConvert.SerializeObject(RequestParameters);

        /// <summary>
        /// A null AdditionalInformationString adds nothing to the concatenation.
        /// </summary>
        public override string ToString() => "  id: " + LicenseId
                                             + ",\n  name: " + LicenseName
                                             + ",\n  alias: " + DbAlias
                                             + ",\n  CodeB: " + CodeB + ",\n "
                                             + AdditionalInformationString;
        /// <summary>
        /// The four-argument constructor fills AdditionalInformations with the current environment,
        /// and the initializer then replaces it with a copy of this instance's dictionary (or
        /// null), so the clone keeps the original details rather than fresh ones.
        /// </summary>
        public object Clone() => new LicenseCompanyData(DbAlias, LicenseId, LicenseName, CodeB)
        {
            AdditionalInformations = AdditionalInformations != null ? new Dictionary<string, string>(AdditionalInformations) : null
        };

    }

    /// <summary>
    /// Result of a license lookup or database load; the parameterless constructor leaves everything
    /// unset, including CompanyData.
    /// </summary>
    [Serializable]
    public class LicenseData
    {
        public LicenseData()
        {
        }

        /// <summary>
        /// CodeB and ToString read through this field, so CodeB requires it to be non-null.
        /// </summary>
        public LicenseCompanyData CompanyData;

        /// <summary>
        /// Logger and helper are excluded from serialization, so a deserialized instance has
        /// neither; CheckCompanyDataFromXml then falls back to CompanyData's own alias.
        /// </summary>
        [NonSerialized]
        private ILoggingHelper _logger;

        [NonSerialized]
        private ILicenseManagerHelper _helper;

      

        /// <summary>
        /// Stores a clone, so later changes to the caller's object and changes made through this
        /// instance's CodeB do not affect each other; companyData must be non-null.
        /// </summary>
        public LicenseData(LicenseCompanyData companyData, ILoggingHelper logger, ILicenseManagerHelper helper, bool canConnectToServer = true, bool isAnswerEmpty = false)
        {
            _logger = logger;
            _helper = helper;
            CompanyData = companyData.Clone() as LicenseCompanyData;
            CanConnectToServer = canConnectToServer;
            IsAnswerEmpty = isAnswerEmpty;
        }

        /// <summary>
        /// A result object fills the license fields through Parse, and an errormessage field sets
        /// ErrorMessage and IsErrorOnServer; when neither is present, nothing is set. An empty
        /// answer sets only IsAnswerEmpty.
        /// </summary>
        public LicenseData(LicenseCompanyData companyData, ILoggingHelper logger, ILicenseManagerHelper helper, string jsonDataStr) : this(companyData, logger, helper, true, false)
        {
            if (!string.IsNullOrEmpty(jsonDataStr))
            {
                try
                {
                    QUAVORIX.Serialization.JSONs.JsonObject resultJson = QUAVORIX.Serialization.JSONs.JsonParser.Parse(jsonDataStr);
                    // When both fields are present, result wins and errormessage is ignored.
                    if (resultJson.ContainsField("result"))
                    {
                        var jsonData = resultJson.GetObject("result");
                        Parse(jsonData);
                    }
                    else if (resultJson.ContainsField("errormessage"))
                    {
                        ErrorMessage = resultJson.GetString("errormessage");
                        IsErrorOnServer = true;
                    }
                }
                catch (Exception exc)
                {
                    // IsErrorOnServer stays false here, which separates a local parsing failure
                    // from an error that the server reported.
                    ErrorMessage = exc.Message;
                    _logger.LogException(exc);
                }
            }
            else
            {
                _logger.Trc("Server answer received, but no license data");
                IsAnswerEmpty = true;
            }
        }

        /// <summary>
        /// Loads from the helper's stored database data without contacting a server: Status is set
        /// to "OK", and the signed string is rebuilt from the stored XML and expiry date so
        /// CheckValidSignature can test the stored signature. helper must be non-null. Without
        /// stored data, the identity has an empty id and name and Status stays null.
        /// </summary>
        public LicenseData(ILoggingHelper logger, ILicenseManagerHelper helper, string dbServerName = "", string dbUserName = "", string dbType = "Oracle")
        {
            _logger = logger;
            _helper = helper;
            var licenseInfoDbData = helper.LicenseInfoDbData;
            if (licenseInfoDbData != null)
            {
                Status = "OK";
                LicenseDataXml = licenseInfoDbData.LicenseDataXml;
                AvailableLicenseModulesXml = licenseInfoDbData.LicenseModulesXml;
                LicenseExpiryDate = licenseInfoDbData.ExpiryDate;
                SignedString = RSADigitalSignatureAlgorithmLicenses.GetDataToBeSigned(LicenseDataXml, LicenseExpiryDate);
                Signature = licenseInfoDbData.Signature;
                CompanyData = new LicenseCompanyData(helper.DbAlias, licenseInfoDbData.LicenseId, licenseInfoDbData.LicenseOwner, 
                                                     dbServerName: dbServerName, dbUserName: dbUserName, dbType: dbType);
                // When the XML root is Licence, this replaces the database id and owner with the
                // XML's Code and CompanyName.
                CheckCompanyDataFromXml();
            }
            else
            {
                // The database arguments are not used on this path; fixed defaults are passed
                // instead.
                CompanyData = new LicenseCompanyData(helper.DbAlias, "", "", dbServerName: "", dbUserName: "", dbType: "Oracle");
            }
        }

        /// <summary>
        /// Does nothing when the XML is blank, CompanyData is null or the root is not Licence. A
        /// missing Code or CompanyName child or malformed XML throws inside the try, is only
        /// logged, and leaves CompanyData unchanged.
        /// </summary>
        public void CheckCompanyDataFromXml()
        {
            if (!string.IsNullOrWhiteSpace(LicenseDataXml))
            {
                if (CompanyData != null)
                {
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.LoadXml(LicenseDataXml);
                        // The helper's alias is preferred, and the existing alias is used when the
                        // helper is absent.
                        var alias = _helper?.DbAlias ?? CompanyData?.DbAlias ?? "";
                        if (doc.DocumentElement.Name == "Licence")
                        {
                            // The constructor fills AdditionalInformations with fresh environment
                            // values, and the initializer immediately overwrites them with the
                            // previous dictionary, so the earlier details and CodeB survive the
                            // rebuild.
                            CompanyData = new LicenseCompanyData(alias,
                                                                    doc.DocumentElement["Code"].InnerText,
                                                                    doc.DocumentElement["CompanyName"].InnerText)
                            {
                                AdditionalInformations = CompanyData.AdditionalInformations,
                                CodeB = CompanyData.CodeB
                            };
                        }
                    }
                    catch (Exception exc)
                    {
                        _logger.LogException(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Each known field falls back to null when absent, and the expiry date falls back to
        /// DateTime's default. A null result object sets ErrorMessage to "No data" and Status to an
        /// empty string, which is not OK.
        /// </summary>
        private void Parse(JsonObject jsonData)
        {
            if (jsonData != null)
            {
                Status = jsonData.ContainsField("status") ? jsonData.GetString("status") : null;
                LicenseDataXml = jsonData.ContainsField("licensedata") ? jsonData.GetString("licensedata") : null;
                LicenseExpiryDate = jsonData.ContainsField("licenseexpirydate") ? jsonData.GetDateTime("licenseexpirydate") : default(DateTime);
                AvailableLicenseModulesXml = jsonData.ContainsField("availablelicensemodules") ? jsonData.GetString("availablelicensemodules") : null;
                // Must follow the assignments of LicenseDataXml and LicenseExpiryDate because the
                // signed string is built from them; the answer does not supply it.
                SignedString = RSADigitalSignatureAlgorithmLicenses.GetDataToBeSigned(LicenseDataXml, LicenseExpiryDate);
                Signature = jsonData.ContainsField("signature") ? jsonData.GetString("signature") : null;
                CodeC = jsonData.ContainsField("codec") ? jsonData.GetString("codec") : null;
                // Each element of commands is cast to string; an absent field gives null, which
                // LicenseDictionaryData treats the same as an empty list.
                CommandsXml = jsonData.ContainsField("commands") ? jsonData.GetArray("commands").Select(c => (string)c).ToList() : null;
            }
            else
            {
                ErrorMessage = "No data";
                Status = "";
            }
        }

        public Boolean CanConnectToServer { get; set; }
        public Boolean IsAnswerEmpty { get; set; }
        public bool IsErrorOnServer { get; set; }
        public string ErrorMessage { get; set; }

        public string Status { get; set; }
        /// <summary>
        /// Exact, case-sensitive comparison; both signature checks return false unless it holds.
        /// </summary>
        public bool IsLicenseStatusOk => Status == "OK";

        public string LicenseDataXml { get; set; }
        public string AvailableLicenseModulesXml { get; set; }
        public DateTime LicenseExpiryDate { get; set; }

        /// <summary>
        /// Set only by the constructors that load license data and never included in
        /// LicenseDictionaryData.
        /// </summary>
        private string SignedString { get; set; }
        public string Signature { get; set; }
        /// <summary>
        /// Because CodeA is the signature itself, CheckValidCodeC verifies CodeC over the signature
        /// followed by CodeB.
        /// </summary>
        public string CodeA => Signature;
        /// <summary>
        /// Reads and writes CompanyData.CodeB directly, so it throws when CompanyData is null.
        /// </summary>
        public string CodeB { get => CompanyData.CodeB; set => CompanyData.CodeB = value; }
        public string CodeC { get; set; }
        public List<string> CommandsXml { get; set; }

        /// <summary>
        /// Rebuilds the shape that Parse reads, using the same field names; commands is omitted
        /// when null or empty, and the company data is not included.
        /// </summary>
        public Dictionary<string, object> LicenseDictionaryData
        {
            get
            {
                var jsonData = new Dictionary<string, object>();
                jsonData.Add("status", Status);
                jsonData.Add("licensedata", LicenseDataXml);
                jsonData.Add("availablelicensemodules", AvailableLicenseModulesXml);
                jsonData.Add("licenseexpirydate", LicenseExpiryDate);
                jsonData.Add("signature", Signature);
                jsonData.Add("codec", CodeC);
                if (CommandsXml != null && CommandsXml.Count > 0)
                {
                    jsonData.Add("commands", CommandsXml);
                }
                return jsonData;
            }
        }

        /// <summary>
        /// The inner dictionary is serialized to an indented JSON string and stored as a string
        /// value under result, so the outer JSON holds a quoted string, not a nested object.
        /// </summary>
        public string LicenseJsonStringData
        {
            get
            {
                JObject jsonResult = new JObject();
                jsonResult["result"] = JsonConvert.SerializeObject(LicenseDictionaryData, Newtonsoft.Json.Formatting.Indented);
                return JsonConvert.SerializeObject(jsonResult);
            }
        }

        /// <summary>
        /// Read from the assembly resources on each access.
        /// </summary>
        private string publicKey { get => Properties.Resources.LicensePublicKey; }

        /// <summary>
        /// Returns false without verifying anything when Status is not OK; otherwise it returns the
        /// result of verifying SignedString against Signature.
        /// </summary>
        public bool CheckValidSignature()
        {
            bool ret = false;
            if (IsLicenseStatusOk)
            {
                var digitalAlgorithmVerification = new RSADigitalSignatureAlgorithmLicenses(publicKey);
                ret = digitalAlgorithmVerification.VerifyDigitalSignature(SignedString, Signature);
            }
            return ret;
        }

        public bool CheckValidCodeC()
        {
            bool ret = false;
            if (IsLicenseStatusOk)
            {
                var digitalAlgorithmVerification = new RSADigitalSignatureAlgorithmLicenses(publicKey);
                // Example: with Signature "S" and CodeB "B", the data checked against CodeC is
                // "SB", and a null CodeB adds nothing.
                ret = digitalAlgorithmVerification.VerifyDigitalSignature(CodeA + CodeB, CodeC);
            }
            return ret;
        }


        /// <summary>
        /// Once set, the cached type is never recomputed, even if LicenseDataXml changes later.
        /// </summary>
        LicenseTypes? licenseType = null;
        public LicenseTypes LicenseType
        {
            get
            {
                if (licenseType != null)
                {
                    return licenseType.Value;
                }

                // Blank XML returns None without caching, so XML assigned later is still parsed.
                if (string.IsNullOrWhiteSpace(LicenseDataXml))
                {
                    return LicenseTypes.None;
                }

                try
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(LicenseDataXml);
                    // Only the exact text "true" in a Demo child makes a license Demo, while
                    // "True" or a missing element gives Productive; InternalLicense is checked
                    // only for productive licenses, so a Demo license stays Demo.
                    licenseType = (doc.DocumentElement["Demo"] != null && doc.DocumentElement["Demo"].InnerText == "true") ? LicenseTypes.Demo : LicenseTypes.Productive;
                    if (licenseType.Value == LicenseTypes.Productive)
                    {
                        if (doc.DocumentElement["InternalLicense"] != null && doc.DocumentElement["InternalLicense"].InnerText == "true")
                        {
                            licenseType = LicenseTypes.Internal;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                    // Malformed XML is cached as None, so the parse is never retried.
                    licenseType = LicenseTypes.None;
                }
                return licenseType.Value;
            }
        }

        /// <summary>
        /// Uses the same caching as licenseType: blank XML returns false uncached, while a parse
        /// result or a failure is cached for the life of the instance.
        /// </summary>
        bool? _licenseDisabled = null;
        public bool LicenseDisabled
        {
            get
            {
                if (_licenseDisabled != null)
                {
                    return _licenseDisabled.Value;
                }

                if (string.IsNullOrWhiteSpace(LicenseDataXml))
                {
                    return false;
                }

                try
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(LicenseDataXml);
                    if (doc.DocumentElement["Disabled"] != null)
                    {
                        // Only the exact lowercase text "true" disables the license; any other
                        // text counts as enabled.
                        _licenseDisabled = doc.DocumentElement["Disabled"].InnerText == "true";
                    }
                    else
                    {
                        _licenseDisabled = false;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);
                    _licenseDisabled = false;
                }
                return _licenseDisabled.Value;
            }
        }

        /// <summary>
        /// Shows the company data's ToString, and a null CompanyData gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return $"{CompanyData}";
        }
    }
}
