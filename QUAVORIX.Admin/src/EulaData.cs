/*
 * Holds the licence agreement texts, version and link settings as fixed properties, and decides at
 * run time which variant to present and whether the current version has been approved.
 * IsCurrentEulaAlreadyApproved reads the version in the newest eula_data row and compares it with
 * EulaVersion. GetEulaText and GetEulaUrl each call IsUseShortTextEula, which fetches licence data
 * from Admin.FrontEndServer and picks the short variant when the licence expires within two years.
 */
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class EulaData
    {
        // Properties
        public static string CopyRightInfo { get { return "COPYRIGHT © 2022 VALNOTIA SWITZERLAND SA AND ITS LICENSORS. ALL RIGHTS RESERVED"; } }
        /// <summary>
        /// Rebuilt on each get by joining the lines with Environment.NewLine, with a trailing
        /// newline at the end.
        /// </summary>
        public static string EulaFullText
        {
            get
            {
                return @"Important. Read before installing, using." + Environment.NewLine +
                       @"DO NOT DOWNLOAD, INSTALL OR USE THIS SOFTWARE AND ANY ASSOCIATED MATERIALS (THE “QUAVORIX SOLUTION”) UNTIL YOU HAVE CAREFULLY READ THE VALNOTIA SWITZERLAND SA’S END USERS LICENCE AGREEMENT (THE “EULA”)." + Environment.NewLine + 
                       @"BY DOWNLOADING, INSTALLING AND/OR USING THE QUAVORIX SOLUTION, YOU ARE INDICATING THAT YOU UNDERSTAND THE VALNOTIA SWITZERLAND SA’S EULA AND ACCEPT ALL OF ITS TERMS. IF YOU ARE ACCEPTING THE TERMS OF THIS EULA ON BEHALF OF A COMPANY OR OTHER LEGAL ENTITY, YOU REPRESENT AND WARRANT THAT YOU HAVE THE AUTHORITY TO BIND THAT COMPANY OR OTHER LEGAL ENTITY TO THE TERMS OF THIS EULA. IF YOU DO NOT HAVE SUCH AUTHORITY OR IF YOU DO NOT AGREE TO THE TERMS OF THIS EULA, DO NOT INSTALL AND/OR USE THE QUAVORIX SOLUTION." + Environment.NewLine + 
                       @"IF YOU AND VALNOTIA SWITZERLAND SA HAVE SIGNED A SEPARATE WRITTEN AGREEMENT COVERING YOUR RIGHTS AND DUTIES WITH RESPECT TO THE QUAVORIX SOLUTION, THEN THAT WRITTEN AGREEMENT TAKES PRECEDENT OVER ANY CONFLICTING TERMS OF THIS EULA." + Environment.NewLine;
            }
        }
        public static string EulaShortText
        {
            get
            {
                return @"Important. Read before installing, using." + Environment.NewLine +
                       @"DO NOT DOWNLOAD, INSTALL OR USE THIS SOFTWARE AND ANY ASSOCIATED MATERIALS (THE “QUAVORIX SOLUTION”) UNTIL YOU HAVE CAREFULLY READ THE VALNOTIA SWITZERLAND SA’S END USERS LICENCE AGREEMENT (THE “EULA”)." + Environment.NewLine +
                       @"BY DOWNLOADING, INSTALLING AND/OR USING THE QUAVORIX SOLUTION, YOU ARE INDICATING THAT YOU UNDERSTAND THE VALNOTIA SWITZERLAND SA’S EULA AND ACCEPT ALL OF ITS TERMS. IF YOU ARE ACCEPTING THE TERMS OF THIS EULA ON BEHALF OF A COMPANY OR OTHER LEGAL ENTITY, YOU REPRESENT AND WARRANT THAT YOU HAVE THE AUTHORITY TO BIND THAT COMPANY OR OTHER LEGAL ENTITY TO THE TERMS OF THIS EULA. IF YOU DO NOT HAVE SUCH AUTHORITY OR IF YOU DO NOT AGREE TO THE TERMS OF THIS EULA, DO NOT INSTALL AND/OR USE THE QUAVORIX SOLUTION." + Environment.NewLine +
                       @"IF YOU AND VALNOTIA SWITZERLAND SA HAVE SIGNED A SEPARATE WRITTEN AGREEMENT COVERING YOUR RIGHTS AND DUTIES WITH RESPECT TO THE QUAVORIX SOLUTION, THEN THAT WRITTEN AGREEMENT TAKES PRECEDENT OVER ANY CONFLICTING TERMS OF THIS EULA." + Environment.NewLine;
            }
        }
        /// <summary>
        /// Compared by exact, case-sensitive string equality with the stored version. Changing it,
        /// say to 1.1, makes IsCurrentEulaAlreadyApproved return false until a row with 1.1 is the
        /// newest, and a stored 1.00 would not match 1.0.
        /// </summary>
        public static string EulaVersion { get { return "1.0"; } }
        public static string EulaUrlFull { get { return "https://www.quavorix.example/en/"; } }
        public static string EulaUrlShort { get { return "https://www.quavorix.example/en/"; } }
        public static string ThirdPartyUrl { get { return "https://www.quavorix.example/en/"; } }
        public static bool ShowEulaUrl { get { return false; } }
        /// <summary>
        /// Goes through Trl.T again on each access; the result is not cached.
        /// </summary>
        public static string EulaApprovalWarningMessage { get { return Trl.T("EULA has not been approved\nApproval will be requested again on next login"); } }


        // Methods
        public static bool IsCurrentEulaAlreadyApproved()
        {
            try
            {
                // ExecuteScalar returns the first column of the first row, so only the row with
                // the highest id counts. For example, rows 1.0 (id 1) and 0.9 (id 2) give 0.9 and
                // so return false. A null Server skips the query through the null-conditional
                // operator.
                string result = SafeConvert.ToString(Globals.Server?.ExecuteScalar(Globals.DbAlias, "SELECT version FROM eula_data ORDER BY id DESC"));
                return result == EulaData.EulaVersion;
            }
            catch (Exception)
            {
                // Any failure, such as a missing table or a lost connection, is reported as not
                // approved rather than raised.
                return false;
            }
        }

        private static bool IsUseShortTextEula()
        {
            // True only when licence data was obtained and the licence expires earlier than two
            // years from today.
            bool isLicenceValidUntil2Years = false;

            QUAVORIX.Core.CommonLogic.Licensing.LicenseData licenseData;
            try
            {
                // A null FrontEndServer or any exception leaves licenseData null, which selects
                // the full variant.
                licenseData = Admin.FrontEndServer?.GetLicenseData(Globals.DbAlias);
            }
            catch (Exception)
            {
                licenseData = null;
            }

            if (licenseData != null)
                isLicenceValidUntil2Years = licenseData.LicenseExpiryDate < DateTime.Now.Date.AddYears(2);

            return isLicenceValidUntil2Years;
        }
        /// <summary>
        /// Each call fetches licence data again, so GetEulaText and GetEulaUrl make separate server
        /// calls and may choose differently if the licence data changes in between.
        /// </summary>
        public static string GetEulaText()
        {
            if (IsUseShortTextEula())
                return EulaShortText;
            else
                return EulaFullText;
        }
        /// <summary>
        /// Uses the same choice rule as GetEulaText, applied to the URL properties.
        /// </summary>
        public static string GetEulaUrl()
        {
            if (IsUseShortTextEula())
                return EulaUrlShort;
            else
                return EulaUrlFull;
        }
    }
}
