/*
 * Declares the contract a front-end server uses to reach licensing and authentication services,
 * and the result codes those calls return. License refresh and license requests are scoped by a
 * database alias, while login and password change take a user and key. LicenseServerCallResult
 * gives some integers two names, so an alias compares equal to the member it points to.
 */
using System.Collections.Generic;
using System.Net.Configuration;
using QUAVORIX.SharedData.Licensing;

namespace QUAVORIX.FrontEnd.Server.Licensing
{
    public interface ILicenseServiceManager
    {
        LicenseServerCallResult RefreshLicenseData(string dbAlias);
        AuthenticationLoginData LoginOnAuthenticationServer(string user, string key);
        /// <summary>
        /// On failure the reason comes back through errorMessage, which is why it is passed by
        /// reference.
        /// </summary>
        bool ChangePassOnAuthenticationServer(string user, string oldKey, string newKey, ref string errorMessage);
        GetLicenseResult GetInternalLicense(string user, string key,
            IDictionary<string, int> requestedModules, string dbAlias);
    }

    /// <summary>
    /// Starts at 1, so the default value 0 matches no named result.
    /// </summary>
    public enum LicenseServerCallResult
    {
        Success = 1,
        UserNotFound = 2,
        UserNotAuthorized = 3,
        NoAccessToServerService = 4,
        NoAccessToLicenseServer = 5,
        DbAliasNotFound = 6,
        ExceptionOnServerService = 7,
        ExceptionOnAdmin = 8,
        LicenseInvalidCodeC = 9,
        LicenseInvalidSignature = 10,
        LicenseLicenseDataNotOk = 11,
        LicenseNoOperation = 12,
        NA = 13,
        GenericError = 14,
        ImportDataException = 15,
        LicenseNotFound = 16,
        /// <summary>
        /// From here on each member is an alias reusing an earlier value, so formatting such a
        /// value may print either name.
        /// </summary>
        InvalidCredentials = UserNotFound,
        NotAuthorized = UserNotAuthorized,
        AdminCannotContactServer = NoAccessToServerService,
        ServerCannotContactLicenseServer = NoAccessToLicenseServer,
        ServerDatabaseNotFound = DbAliasNotFound,
        ExceptionOnServer = ExceptionOnServerService,
        CodeCNotValid = LicenseInvalidCodeC,
        LicenseSignatureNotValid = LicenseInvalidSignature,
        LicenseNotUpdated = LicenseNoOperation,
    }

    /// <summary>
    /// Unlike LicenseServerCallResult, success is 0 here, so an unset value reads as success.
    /// </summary>
    public enum ChangePassOnAuthenticationServerOperationResult
    {
        success = 0,
        failed = 1,
        noAccessToServerService = 2,
        noAccessToLicenseServer = 3,
        exceptionOnServerService = 4,
        exceptionOnAdmin = 5,
    }
}
