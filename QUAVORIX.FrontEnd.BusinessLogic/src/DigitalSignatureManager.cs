/*
 * Picks one country-specific signature implementation and forwards every signing request to it.
 * Init() reads the country from the system parameters and falls back to FR when it is missing. FR
 * gets the built-in DigitalSignatureFr; any other country is looked up among the active plugins
 * that implement IFiscalSignatureFrontEndPlugin. Until Init finds an implementation, each
 * Calculate call does nothing and the string-returning calls give back an empty string, so callers
 * never need their own null checks.
 */
using System;
using System.Linq;
using QUAVORIX.SharedData;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using System.Data;
using QUAVORIX.Utilities;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class DigitalSignatureManager
    {
        /// <summary>
        /// Shared business-logic context: Init reads the country and the plugin manager from it,
        /// and it is passed on to the chosen implementation.
        /// </summary>
        private BLogic BL;
        /// <summary>
        /// Stays null until Init finds an implementation, or after Init finds none; the
        /// null-conditional calls below turn every request into a no-op in that case.
        /// </summary>
        internal BaseDigitalSignature digitalSignature;

        public DigitalSignatureManager(BLogic bl)
        {
            BL = bl;
        }

        public void Init()
        {
            // A null anywhere along BL, DB or SystemParameters selects FR, so the built-in French
            // signature is used even without loaded parameters.
            Init(BL?.DB?.SystemParameters?.Country ?? DbSystemParameters.CountryCodes.FR);
        }

        public void Init(DbSystemParameters.CountryCodes countryCode)
        {
            // FR returns early, so the built-in implementation wins even if an active plugin also
            // declares FR.
            if (countryCode == DbSystemParameters.CountryCodes.FR)
            {
                digitalSignature = new DigitalSignatureFr(BL);
                return;
            }

            // Cleared before the plugin search so that an earlier implementation does not survive
            // a re-init for a country no plugin covers.
            digitalSignature = null;

            // try to search in other candidates
            var fiscalPlugin = BL.PM.ActivePlugins.Select(p => p.Interface).OfType<IFiscalSignatureFrontEndPlugin>().FirstOrDefault(c => c.Country.Equals(countryCode));

            // When several active plugins declare the same country, the first one in ActivePlugins
            // order is used.
            if (fiscalPlugin != null)
                digitalSignature = fiscalPlugin.GetDigitalSignature(BL);
        }

        public bool IsDigitalSignatureInitialized()
        {
            return this.digitalSignature != null;
        }

        public void CalculateTransSignature(Transaction transaction)
        {
            digitalSignature?.CalculateTransSignature(transaction);
        }

        public void CalculateTotalSignature(Transaction transaction)
        {
            digitalSignature?.CalculateTotalSignature(transaction);
        }

        public void CalculatePrePrintSignature(Transaction transaction)
        {
            digitalSignature?.CalculatePrePrintSignature(transaction);
        }

        [Obsolete("Please use overloaded versions of this method")]
        public void CalculateRePrintSignature(Transaction transaction, BLogic.ReprintTransDocType docType)
        {
            digitalSignature?.CalculateRePrintSignature(transaction, docType);
        }

        public void CalculateRePrintSignature(Transaction transaction, BLogic.ReprintTransDocType docType, int? signingOperatorID, 
            out SignatureOperationType newOpType, out int newPrintNum)
        {
            // default: no new operation
            newOpType = SignatureOperationType.Reprint;
            newPrintNum = 0;

            // if applicable: store result in newOpType & newPrintNum
            digitalSignature?.CalculateRePrintSignature(transaction, docType, signingOperatorID, out newOpType, out newPrintNum);
        }

        public void CalculateInvoiceSignature(Transaction transaction)
        {
            digitalSignature?.CalculateInvoiceSignature(transaction);
        }

        public void CalculateExpenseNoteSignature(Transaction transaction, decimal amount)
        {
            digitalSignature?.CalculateExpenseNoteSignature(transaction, amount);
        }

        public string CalculateLogSignature(string activityCode, string activityDescription, string activityTimeStamp, string operatorId, string tillId,
            string logId, string lastLogSignature, out string stringToSign)
        {
            // With no implementation, both the returned signature and stringToSign are empty
            // strings.
            stringToSign = "";
            return digitalSignature?.CalculateLogSignature(activityCode, activityDescription, activityTimeStamp, operatorId, tillId, 
                logId, lastLogSignature, out stringToSign) ?? "";
        }

        public string GetSignatureExtract(string signature)
        {
            return digitalSignature?.GetSignatureExtract(signature) ?? "";
        }
    }
}
