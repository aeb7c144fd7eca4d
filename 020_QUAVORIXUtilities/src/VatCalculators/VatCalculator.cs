namespace QUAVORIX.Utilities.VatCalculators
{
    /// <summary>
    /// Takes the VAT out of a VAT-inclusive amount: gross * percent / (100 + percent), rounded to
    /// the cent factor. For example 12.20 at 22 % gives 2.20 with a cent factor of 0.01.
    /// </summary>
    public class VatCalculator
    {
        /// <summary>
        /// The VAT part of grossAmount. The country is the system parameters' one; every country
        /// takes the VAT out of the gross the same way.
        /// </summary>
        public decimal Calculate(int country, decimal grossAmount, decimal vatPercent, decimal centFactor)
        {
            if (vatPercent == 0m)
            {
                return 0m;
            }
            return Util.Round(grossAmount * vatPercent / (100m + vatPercent), centFactor);
        }
    }
}
