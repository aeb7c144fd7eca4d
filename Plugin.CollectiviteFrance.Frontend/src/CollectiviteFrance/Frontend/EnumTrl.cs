/*
 * Maps each DistributionMethod value to a translated label through Trl.T, and falls back to the
 * enum name for any value without a case.
 */
namespace Plugin.CollectiviteFrance.Frontend
{
	using QUAVORIX.Core.DataClasses;
	using QUAVORIX.FrontEnd.SharedClasses;
	using QUAVORIX.FrontEnd.BusinessLogic;
	using QUAVORIX.Translation;
	using QUAVORIX.Debug;

	/// <summary>
	/// EnumTrl holds description SpecialTrl-Wrapper for all enums
	/// </summary>
	public static class EnumTrl
	{
		public static string T( DistributionMethod dm)
		{
			switch(dm)
			{
				case DistributionMethod.DistributeAll: return Trl.T("All articles");
				case DistributionMethod.DistributeSelectedGroup: return Trl.T("Selected group");
				case DistributionMethod.DontDistribute: return Trl.T("No");
				case DistributionMethod.Legacy: return Trl.T("Auto");
			}

			// Reached only for values outside the four cases, such as an integer cast to
			// DistributionMethod, and the result is not translated.
			return dm.ToString();
		}
	}

}
