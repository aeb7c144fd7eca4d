/*
 * Polish country rules: the code, the translated name, and a menu check.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Poland : AMultiCountry
    {
        internal Poland(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.PL; } }
        public override string Name { get { return Trl.T("Poland"); } }

        public override bool IsMenuAllowed(BLogic bl, DbMenu menu)
        {
            bool bRes = true;

            // A menu is refused only when it may apply its price to articles and its VatID is 0.
            // The warning is shown before returning false, and every other menu is allowed.
            if (menu.MayApplyMenuPriceToArticles && menu.VatID == 0)
            {
                bl.MsgWarning(Trl.T("Menus without VAT are not allowed in Poland:\n please use QUAVORIX Admin module to insert a VAT value for the current menu"), int.MaxValue);
                bRes = false;
            }

            return bRes;
        }

        #endregion Override Members
    }
}
