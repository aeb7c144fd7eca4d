namespace QUAVORIX.Utilities.VatCalculators
{
    /// <summary>
    /// Works out the VAT contained in an amount that includes it.
    /// </summary>
    public class VatCalculator
    {
        /// <summary>
        /// VAT part of a gross amount at the given percent, rounded to a multiple of centFactor
        /// (0.01 for cents). The country is the system parameters' country code.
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
