/*
 * A plain key/value pair, the element type of AdditionaParamsCollection.
 */
namespace Plugin.ZWebServiceSettingsProfiles.Admin.Forms
{
    public class AdditionalParams
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
