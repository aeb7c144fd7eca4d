/*
 * Shows a modal fiscal-info dialog chosen by the helper's country code. A caller must first
 * register a map from country code to Form type through InitFiscalInfoForms. GetFiscalInfo then
 * builds the mapped form by reflection, passing the BLogic and parameters, and shows it modally
 * over the owner.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class FiscalHelper
    {
        private readonly DbSystemParameters.CountryCodes _code;
        private Dictionary<DbSystemParameters.CountryCodes, Type> FiscalInfoForms;

        public FiscalHelper(DbSystemParameters.CountryCodes code)
        {
            _code = code;
        }

        public void InitFiscalInfoForms(Dictionary<DbSystemParameters.CountryCodes, Type> fiscalInfoForms)
        {
            // Only the first non-null map is kept; later calls leave the registered map unchanged.
            if (fiscalInfoForms != null && FiscalInfoForms == null)
                FiscalInfoForms = fiscalInfoForms;
        }

        public bool GetFiscalInfo(BLogic bl, CustomerFiscalInfoParameters cfip, Form owner)
        {
            bool result = true;
            Type type = null;

            if (FiscalInfoForms != null && FiscalInfoForms.ContainsKey(_code))
                type = FiscalInfoForms[_code];

            // With no map, or no form for this country, nothing is shown and the method reports
            // success.
            if (type != null)
            {
                // The form type needs a constructor that takes (BLogic,
                // CustomerFiscalInfoParameters) in that order, or creation fails.
                Form cfir = Activator.CreateInstance(type, new object[] { bl, cfip }) as Form;
                result = cfir.ShowDialog(owner) == DialogResult.OK;
                cfir.Dispose();
            }

            return result;
        }
    }
}
