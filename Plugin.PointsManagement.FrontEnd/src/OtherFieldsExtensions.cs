/*
 * Merges per-campaign values from a customer's custom fields into a campaign dictionary. A field
 * belongs to a campaign when its name starts with the wanted prefix, ignoring case, and the rest
 * of the name is the campaign id. With prefix P, a field named P12 holding "30" updates key "12".
 * The dictionary passed in is changed in place and then returned.
 */
using Plugin.PointsManagement.SharedClasses;
using QUAVORIX.Core.DataClasses;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;

namespace Plugin.PointsManagement.FrontEnd
{
	public static class OtherFieldsExtensions
	{
		public static Dictionary<string, CampaignData> GetCampaignValueInCustomField<T>(this List<NonStandardField> fields, Dictionary<string, CampaignData> campaignsData, string wantedField,
		                                                                                Func<CampaignData, T, CampaignData> UpdateWithValue)
		{
			fields
				.Where(field => field.Name.StartsWith(wantedField, StringComparison.InvariantCultureIgnoreCase))
				.Select(field => new {CampaignId = field.Name.Substring(wantedField.Length), Value = (T)Convert.ChangeType(field.Value, typeof(T))})
				.ToList()
				.ForEach(data => {
				         	if (!campaignsData.ContainsKey(data.CampaignId))
				         	{
				         		campaignsData.Add(data.CampaignId, UpdateWithValue(new CampaignData(), data.Value));
				         		return;
				         	}
				         	// The delegate's return value replaces the entry, so the delegate must
				         	// return the updated data.
				         	campaignsData[data.CampaignId] = UpdateWithValue(campaignsData[data.CampaignId], data.Value);
				         });
			return campaignsData;
		}
	}
}
