/*
 * Supplies the editor for the ISO_CODE column of the language-mapping grid. The editor is a
 * drop-down whose entries each pair a readable language or language-region label with the short
 * code string that is actually stored in the cell. SetupIsoCodeComboBox builds the whole list in
 * code, registers the editor with grdLanguageMapping and binds it to the ISO_CODE column of
 * vwLanguageMapping. The view and that column must therefore already exist when the method runs.
 * Each label goes through Trl.T, while each stored value stays the literal code, so the text a
 * user reads and the value that gets saved are kept apart.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using System.Net.Http;
using QUAVORIX.SharedData;
using QUAVORIX.Update.Components;
using DevExpress.XtraGrid.Columns;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace Plugin.WebOrderAndDelivery.Admin
{
	public partial class WebOrderAndDeliveryParametersForm : FormBase
	{
		#region LayoutMethods
		/// <summary>
		/// Builds a new editor object on every call and adds it to the grid, so calling it twice
		/// leaves two editors in the grid's repository, with the column pointing at the newer one.
		/// The last line looks the column up by field name, and DevExpress returns null for an
		/// unknown name. So this must run after vwLanguageMapping has an ISO_CODE column, or the
		/// final assignment throws.
		/// </summary>
		void SetupIsoCodeComboBox()
		{
			// An image combo box keeps a separate description and value for each item. The bound
			// cell holds the value, and the description is what the drop-down lists, so labels can
			// change without touching the data that is saved.
			RepositoryItemImageComboBox isoCodeComboBox = new RepositoryItemImageComboBox();
			// The arguments are description, value and image index, and -1 means no image, so
			// every row here is text-only even though an image combo is used. Example: picking
			// this row writes the plain string "af" into ISO_CODE, whatever text Trl.T returned
			// for the label. In this list a language's neutral code is always added before its
			// regional variants.
			isoCodeComboBox.Items.Add(Trl.T("af - Afrikaans"), "af", -1);
			// Each label literal begins with the same code that is passed as the value, followed
			// by the language name and, for regional codes, the region in parentheses. Example:
			// this row shows "af-ZA - Afrikaans (South Africa)" before Trl.T and stores "af-ZA".
			isoCodeComboBox.Items.Add(Trl.T("af-ZA - Afrikaans (South Africa)"), "af-ZA", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar - Arabic"), "ar", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-AE - Arabic (U.A.E.)"), "ar-AE", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-BH - Arabic (Bahrain)"), "ar-BH", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-DZ - Arabic (Algeria)"), "ar-DZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-EG - Arabic (Egypt)"), "ar-EG", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-IQ - Arabic (Iraq)"), "ar-IQ", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-JO - Arabic (Jordan)"), "ar-JO", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-KW - Arabic (Kuwait)"), "ar-KW", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-LB - Arabic (Lebanon)"), "ar-LB", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-LY - Arabic (Libya)"), "ar-LY", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-MA - Arabic (Morocco)"), "ar-MA", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-OM - Arabic (Oman)"), "ar-OM", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-QA - Arabic (Qatar)"), "ar-QA", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-SA - Arabic (Saudi Arabia)"), "ar-SA", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-SY - Arabic (Syria)"), "ar-SY", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-TN - Arabic (Tunisia)"), "ar-TN", -1);
			isoCodeComboBox.Items.Add(Trl.T("ar-YE - Arabic (Yemen)"), "ar-YE", -1);
			isoCodeComboBox.Items.Add(Trl.T("az - Azeri (Latin)"), "az", -1);
			isoCodeComboBox.Items.Add(Trl.T("az-AZ - Azeri (Latin) (Azerbaijan)"), "az-AZ", -1);
			// This row and the one above share the value "az-AZ" and differ only in the script
			// named in the label. A saved "az-AZ" therefore keeps no record of which of the two
			// was chosen.
			isoCodeComboBox.Items.Add(Trl.T("az-AZ - Azeri (Cyrillic) (Azerbaijan)"), "az-AZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("be - Belarusian"), "be", -1);
			isoCodeComboBox.Items.Add(Trl.T("be-BY - Belarusian (Belarus)"), "be-BY", -1);
			isoCodeComboBox.Items.Add(Trl.T("bg - Bulgarian"), "bg", -1);
			isoCodeComboBox.Items.Add(Trl.T("bg-BG - Bulgarian (Bulgaria)"), "bg-BG", -1);
			// "bs-BA" is added with no neutral "bs" entry, so Bosnian can only be saved together
			// with its region.
			isoCodeComboBox.Items.Add(Trl.T("bs-BA - Bosnian (Bosnia and Herzegovina)"), "bs-BA", -1);
			isoCodeComboBox.Items.Add(Trl.T("ca - Catalan"), "ca", -1);
			isoCodeComboBox.Items.Add(Trl.T("ca-ES - Catalan (Spain)"), "ca-ES", -1);
			isoCodeComboBox.Items.Add(Trl.T("cs - Czech"), "cs", -1);
			isoCodeComboBox.Items.Add(Trl.T("cs-CZ - Czech (Czech Republic)"), "cs-CZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("cy - Welsh"), "cy", -1);
			isoCodeComboBox.Items.Add(Trl.T("cy-GB - Welsh (United Kingdom)"), "cy-GB", -1);
			isoCodeComboBox.Items.Add(Trl.T("da - Danish"), "da", -1);
			isoCodeComboBox.Items.Add(Trl.T("da-DK - Danish (Denmark)"), "da-DK", -1);
			isoCodeComboBox.Items.Add(Trl.T("de - German"), "de", -1);
			isoCodeComboBox.Items.Add(Trl.T("de-AT - German (Austria)"), "de-AT", -1);
			isoCodeComboBox.Items.Add(Trl.T("de-CH - German (Switzerland)"), "de-CH", -1);
			isoCodeComboBox.Items.Add(Trl.T("de-DE - German (Germany)"), "de-DE", -1);
			isoCodeComboBox.Items.Add(Trl.T("de-LI - German (Liechtenstein)"), "de-LI", -1);
			isoCodeComboBox.Items.Add(Trl.T("de-LU - German (Luxembourg)"), "de-LU", -1);
			isoCodeComboBox.Items.Add(Trl.T("dv - Divehi"), "dv", -1);
			isoCodeComboBox.Items.Add(Trl.T("dv-MV - Divehi (Maldives)"), "dv-MV", -1);
			isoCodeComboBox.Items.Add(Trl.T("el - Greek"), "el", -1);
			isoCodeComboBox.Items.Add(Trl.T("el-GR - Greek (Greece)"), "el-GR", -1);
			isoCodeComboBox.Items.Add(Trl.T("en - English"), "en", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-AU - English (Australia)"), "en-AU", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-BZ - English (Belize)"), "en-BZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-CA - English (Canada)"), "en-CA", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-CB - English (Caribbean)"), "en-CB", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-GB - English (United Kingdom)"), "en-GB", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-IE - English (Ireland)"), "en-IE", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-JM - English (Jamaica)"), "en-JM", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-NZ - English (New Zealand)"), "en-NZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-PH - English (Republic of the Philippines)"), "en-PH", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-TT - English (Trinidad and Tobago)"), "en-TT", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-US - English (United States)"), "en-US", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-ZA - English (South Africa)"), "en-ZA", -1);
			isoCodeComboBox.Items.Add(Trl.T("en-ZW - English (Zimbabwe)"), "en-ZW", -1);
			// "eo" is offered only as a neutral code, with no regional entry after it.
			isoCodeComboBox.Items.Add(Trl.T("eo - Esperanto"), "eo", -1);
			isoCodeComboBox.Items.Add(Trl.T("es - Spanish"), "es", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-AR - Spanish (Argentina)"), "es-AR", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-BO - Spanish (Bolivia)"), "es-BO", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-CL - Spanish (Chile)"), "es-CL", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-CO - Spanish (Colombia)"), "es-CO", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-CR - Spanish (Costa Rica)"), "es-CR", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-DO - Spanish (Dominican Republic)"), "es-DO", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-EC - Spanish (Ecuador)"), "es-EC", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-ES - Spanish (Castilian)"), "es-ES", -1);
			// "es-ES" is added twice, once labelled Castilian and once Spain. Both store the same
			// code, so either choice saves an identical cell value.
			isoCodeComboBox.Items.Add(Trl.T("es-ES - Spanish (Spain)"), "es-ES", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-GT - Spanish (Guatemala)"), "es-GT", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-HN - Spanish (Honduras)"), "es-HN", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-MX - Spanish (Mexico)"), "es-MX", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-NI - Spanish (Nicaragua)"), "es-NI", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-PA - Spanish (Panama)"), "es-PA", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-PE - Spanish (Peru)"), "es-PE", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-PR - Spanish (Puerto Rico)"), "es-PR", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-PY - Spanish (Paraguay)"), "es-PY", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-SV - Spanish (El Salvador)"), "es-SV", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-UY - Spanish (Uruguay)"), "es-UY", -1);
			isoCodeComboBox.Items.Add(Trl.T("es-VE - Spanish (Venezuela)"), "es-VE", -1);
			isoCodeComboBox.Items.Add(Trl.T("et - Estonian"), "et", -1);
			isoCodeComboBox.Items.Add(Trl.T("et-EE - Estonian (Estonia)"), "et-EE", -1);
			isoCodeComboBox.Items.Add(Trl.T("eu - Basque"), "eu", -1);
			isoCodeComboBox.Items.Add(Trl.T("eu-ES - Basque (Spain)"), "eu-ES", -1);
			isoCodeComboBox.Items.Add(Trl.T("fa - Farsi"), "fa", -1);
			isoCodeComboBox.Items.Add(Trl.T("fa-IR - Farsi (Iran)"), "fa-IR", -1);
			isoCodeComboBox.Items.Add(Trl.T("fi - Finnish"), "fi", -1);
			isoCodeComboBox.Items.Add(Trl.T("fi-FI - Finnish (Finland)"), "fi-FI", -1);
			isoCodeComboBox.Items.Add(Trl.T("fo - Faroese"), "fo", -1);
			isoCodeComboBox.Items.Add(Trl.T("fo-FO - Faroese (Faroe Islands)"), "fo-FO", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr - French"), "fr", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr-BE - French (Belgium)"), "fr-BE", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr-CA - French (Canada)"), "fr-CA", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr-CH - French (Switzerland)"), "fr-CH", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr-FR - French (France)"), "fr-FR", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr-LU - French (Luxembourg)"), "fr-LU", -1);
			isoCodeComboBox.Items.Add(Trl.T("fr-MC - French (Principality of Monaco)"), "fr-MC", -1);
			isoCodeComboBox.Items.Add(Trl.T("gl - Galician"), "gl", -1);
			isoCodeComboBox.Items.Add(Trl.T("gl-ES - Galician (Spain)"), "gl-ES", -1);
			isoCodeComboBox.Items.Add(Trl.T("gu - Gujarati"), "gu", -1);
			isoCodeComboBox.Items.Add(Trl.T("gu-IN - Gujarati (India)"), "gu-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("he - Hebrew"), "he", -1);
			isoCodeComboBox.Items.Add(Trl.T("he-IL - Hebrew (Israel)"), "he-IL", -1);
			isoCodeComboBox.Items.Add(Trl.T("hi - Hindi"), "hi", -1);
			isoCodeComboBox.Items.Add(Trl.T("hi-IN - Hindi (India)"), "hi-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("hr - Croatian"), "hr", -1);
			isoCodeComboBox.Items.Add(Trl.T("hr-BA - Croatian (Bosnia and Herzegovina)"), "hr-BA", -1);
			isoCodeComboBox.Items.Add(Trl.T("hr-HR - Croatian (Croatia)"), "hr-HR", -1);
			isoCodeComboBox.Items.Add(Trl.T("hu - Hungarian"), "hu", -1);
			isoCodeComboBox.Items.Add(Trl.T("hu-HU - Hungarian (Hungary)"), "hu-HU", -1);
			isoCodeComboBox.Items.Add(Trl.T("hy - Armenian"), "hy", -1);
			isoCodeComboBox.Items.Add(Trl.T("hy-AM - Armenian (Armenia)"), "hy-AM", -1);
			isoCodeComboBox.Items.Add(Trl.T("id - Indonesian"), "id", -1);
			isoCodeComboBox.Items.Add(Trl.T("id-ID - Indonesian (Indonesia)"), "id-ID", -1);
			isoCodeComboBox.Items.Add(Trl.T("is - Icelandic"), "is", -1);
			isoCodeComboBox.Items.Add(Trl.T("is-IS - Icelandic (Iceland)"), "is-IS", -1);
			isoCodeComboBox.Items.Add(Trl.T("it - Italian"), "it", -1);
			isoCodeComboBox.Items.Add(Trl.T("it-CH - Italian (Switzerland)"), "it-CH", -1);
			isoCodeComboBox.Items.Add(Trl.T("it-IT - Italian (Italy)"), "it-IT", -1);
			isoCodeComboBox.Items.Add(Trl.T("ja - Japanese"), "ja", -1);
			isoCodeComboBox.Items.Add(Trl.T("ja-JP - Japanese (Japan)"), "ja-JP", -1);
			isoCodeComboBox.Items.Add(Trl.T("ka - Georgian"), "ka", -1);
			isoCodeComboBox.Items.Add(Trl.T("ka-GE - Georgian (Georgia)"), "ka-GE", -1);
			isoCodeComboBox.Items.Add(Trl.T("kk - Kazakh"), "kk", -1);
			isoCodeComboBox.Items.Add(Trl.T("kk-KZ - Kazakh (Kazakhstan)"), "kk-KZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("kn - Kannada"), "kn", -1);
			isoCodeComboBox.Items.Add(Trl.T("kn-IN - Kannada (India)"), "kn-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("ko - Korean"), "ko", -1);
			isoCodeComboBox.Items.Add(Trl.T("ko-KR - Korean (Korea)"), "ko-KR", -1);
			isoCodeComboBox.Items.Add(Trl.T("kok - Konkani"), "kok", -1);
			isoCodeComboBox.Items.Add(Trl.T("kok-IN - Konkani (India)"), "kok-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("ky - Kyrgyz"), "ky", -1);
			isoCodeComboBox.Items.Add(Trl.T("ky-KG - Kyrgyz (Kyrgyzstan)"), "ky-KG", -1);
			isoCodeComboBox.Items.Add(Trl.T("lt - Lithuanian"), "lt", -1);
			isoCodeComboBox.Items.Add(Trl.T("lt-LT - Lithuanian (Lithuania)"), "lt-LT", -1);
			isoCodeComboBox.Items.Add(Trl.T("lv - Latvian"), "lv", -1);
			isoCodeComboBox.Items.Add(Trl.T("lv-LV - Latvian (Latvia)"), "lv-LV", -1);
			isoCodeComboBox.Items.Add(Trl.T("mi - Maori"), "mi", -1);
			isoCodeComboBox.Items.Add(Trl.T("mi-NZ - Maori (New Zealand)"), "mi-NZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("mk - FYRO Macedonian"), "mk", -1);
			isoCodeComboBox.Items.Add(Trl.T("mk-MK - FYRO Macedonian (Former Yugoslav Republic of Macedonia)"), "mk-MK", -1);
			isoCodeComboBox.Items.Add(Trl.T("mn - Mongolian"), "mn", -1);
			isoCodeComboBox.Items.Add(Trl.T("mn-MN - Mongolian (Mongolia)"), "mn-MN", -1);
			isoCodeComboBox.Items.Add(Trl.T("mr - Marathi"), "mr", -1);
			isoCodeComboBox.Items.Add(Trl.T("mr-IN - Marathi (India)"), "mr-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("ms - Malay"), "ms", -1);
			isoCodeComboBox.Items.Add(Trl.T("ms-BN - Malay (Brunei Darussalam)"), "ms-BN", -1);
			isoCodeComboBox.Items.Add(Trl.T("ms-MY - Malay (Malaysia)"), "ms-MY", -1);
			isoCodeComboBox.Items.Add(Trl.T("mt - Maltese"), "mt", -1);
			isoCodeComboBox.Items.Add(Trl.T("mt-MT - Maltese (Malta)"), "mt-MT", -1);
			// Bokmål is offered both as "nb" and as "nb-NO", while Nynorsk further down appears
			// only as "nn-NO".
			isoCodeComboBox.Items.Add(Trl.T("nb - Norwegian (Bokmål)"), "nb", -1);
			isoCodeComboBox.Items.Add(Trl.T("nb-NO - Norwegian (Bokmål) (Norway)"), "nb-NO", -1);
			isoCodeComboBox.Items.Add(Trl.T("nl - Dutch"), "nl", -1);
			isoCodeComboBox.Items.Add(Trl.T("nl-BE - Dutch (Belgium)"), "nl-BE", -1);
			isoCodeComboBox.Items.Add(Trl.T("nl-NL - Dutch (Netherlands)"), "nl-NL", -1);
			// Unlike most languages here, "nn-NO" has no neutral "nn" entry, so it is the only
			// Nynorsk value a cell can receive.
			isoCodeComboBox.Items.Add(Trl.T("nn-NO - Norwegian (Nynorsk) (Norway)"), "nn-NO", -1);
			isoCodeComboBox.Items.Add(Trl.T("ns - Northern Sotho"), "ns", -1);
			isoCodeComboBox.Items.Add(Trl.T("ns-ZA - Northern Sotho (South Africa)"), "ns-ZA", -1);
			isoCodeComboBox.Items.Add(Trl.T("pa - Punjabi"), "pa", -1);
			isoCodeComboBox.Items.Add(Trl.T("pa-IN - Punjabi (India)"), "pa-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("pl - Polish"), "pl", -1);
			isoCodeComboBox.Items.Add(Trl.T("pl-PL - Polish (Poland)"), "pl-PL", -1);
			isoCodeComboBox.Items.Add(Trl.T("ps - Pashto"), "ps", -1);
			isoCodeComboBox.Items.Add(Trl.T("ps-AR - Pashto (Afghanistan)"), "ps-AR", -1);
			isoCodeComboBox.Items.Add(Trl.T("pt - Portuguese"), "pt", -1);
			isoCodeComboBox.Items.Add(Trl.T("pt-BR - Portuguese (Brazil)"), "pt-BR", -1);
			isoCodeComboBox.Items.Add(Trl.T("pt-PT - Portuguese (Portugal)"), "pt-PT", -1);
			isoCodeComboBox.Items.Add(Trl.T("qu - Quechua"), "qu", -1);
			isoCodeComboBox.Items.Add(Trl.T("qu-BO - Quechua (Bolivia)"), "qu-BO", -1);
			isoCodeComboBox.Items.Add(Trl.T("qu-EC - Quechua (Ecuador)"), "qu-EC", -1);
			isoCodeComboBox.Items.Add(Trl.T("qu-PE - Quechua (Peru)"), "qu-PE", -1);
			isoCodeComboBox.Items.Add(Trl.T("ro - Romanian"), "ro", -1);
			isoCodeComboBox.Items.Add(Trl.T("ro-RO - Romanian (Romania)"), "ro-RO", -1);
			isoCodeComboBox.Items.Add(Trl.T("ru - Russian"), "ru", -1);
			isoCodeComboBox.Items.Add(Trl.T("ru-RU - Russian (Russia)"), "ru-RU", -1);
			isoCodeComboBox.Items.Add(Trl.T("sa - Sanskrit"), "sa", -1);
			isoCodeComboBox.Items.Add(Trl.T("sa-IN - Sanskrit (India)"), "sa-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("se - Sami (Northern)"), "se", -1);
			// The Sami rows for Finland, Norway and Sweden each repeat one value across three
			// labels: se-FI three times, se-NO three times and se-SE three times. Together with
			// "se", these ten labels yield only four distinct stored codes.
			isoCodeComboBox.Items.Add(Trl.T("se-FI - Sami (Northern) (Finland)"), "se-FI", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-FI - Sami (Skolt) (Finland)"), "se-FI", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-FI - Sami (Inari) (Finland)"), "se-FI", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-NO - Sami (Northern) (Norway)"), "se-NO", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-NO - Sami (Lule) (Norway)"), "se-NO", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-NO - Sami (Southern) (Norway)"), "se-NO", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-SE - Sami (Northern) (Sweden)"), "se-SE", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-SE - Sami (Lule) (Sweden)"), "se-SE", -1);
			isoCodeComboBox.Items.Add(Trl.T("se-SE - Sami (Southern) (Sweden)"), "se-SE", -1);
			isoCodeComboBox.Items.Add(Trl.T("sk - Slovak"), "sk", -1);
			isoCodeComboBox.Items.Add(Trl.T("sk-SK - Slovak (Slovakia)"), "sk-SK", -1);
			isoCodeComboBox.Items.Add(Trl.T("sl - Slovenian"), "sl", -1);
			isoCodeComboBox.Items.Add(Trl.T("sl-SI - Slovenian (Slovenia)"), "sl-SI", -1);
			isoCodeComboBox.Items.Add(Trl.T("sq - Albanian"), "sq", -1);
			isoCodeComboBox.Items.Add(Trl.T("sq-AL - Albanian (Albania)"), "sq-AL", -1);
			// The Latin and Cyrillic labels pair up on "sr-BA" and on "sr-SP", and no neutral "sr"
			// entry is added. The four Serbian labels give two stored codes, each with a region.
			isoCodeComboBox.Items.Add(Trl.T("sr-BA - Serbian (Latin) (Bosnia and Herzegovina)"), "sr-BA", -1);
			isoCodeComboBox.Items.Add(Trl.T("sr-BA - Serbian (Cyrillic) (Bosnia and Herzegovina)"), "sr-BA", -1);
			isoCodeComboBox.Items.Add(Trl.T("sr-SP - Serbian (Latin) (Serbia and Montenegro)"), "sr-SP", -1);
			isoCodeComboBox.Items.Add(Trl.T("sr-SP - Serbian (Cyrillic) (Serbia and Montenegro)"), "sr-SP", -1);
			isoCodeComboBox.Items.Add(Trl.T("sv - Swedish"), "sv", -1);
			isoCodeComboBox.Items.Add(Trl.T("sv-FI - Swedish (Finland)"), "sv-FI", -1);
			isoCodeComboBox.Items.Add(Trl.T("sv-SE - Swedish (Sweden)"), "sv-SE", -1);
			isoCodeComboBox.Items.Add(Trl.T("sw - Swahili"), "sw", -1);
			isoCodeComboBox.Items.Add(Trl.T("sw-KE - Swahili (Kenya)"), "sw-KE", -1);
			isoCodeComboBox.Items.Add(Trl.T("syr - Syriac"), "syr", -1);
			isoCodeComboBox.Items.Add(Trl.T("syr-SY - Syriac (Syria)"), "syr-SY", -1);
			isoCodeComboBox.Items.Add(Trl.T("ta - Tamil"), "ta", -1);
			isoCodeComboBox.Items.Add(Trl.T("ta-IN - Tamil (India)"), "ta-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("te - Telugu"), "te", -1);
			isoCodeComboBox.Items.Add(Trl.T("te-IN - Telugu (India)"), "te-IN", -1);
			isoCodeComboBox.Items.Add(Trl.T("th - Thai"), "th", -1);
			isoCodeComboBox.Items.Add(Trl.T("th-TH - Thai (Thailand)"), "th-TH", -1);
			isoCodeComboBox.Items.Add(Trl.T("tl - Tagalog"), "tl", -1);
			isoCodeComboBox.Items.Add(Trl.T("tl-PH - Tagalog (Philippines)"), "tl-PH", -1);
			isoCodeComboBox.Items.Add(Trl.T("tn - Tswana"), "tn", -1);
			isoCodeComboBox.Items.Add(Trl.T("tn-ZA - Tswana (South Africa)"), "tn-ZA", -1);
			isoCodeComboBox.Items.Add(Trl.T("tr - Turkish"), "tr", -1);
			isoCodeComboBox.Items.Add(Trl.T("tr-TR - Turkish (Turkey)"), "tr-TR", -1);
			isoCodeComboBox.Items.Add(Trl.T("tt - Tatar"), "tt", -1);
			isoCodeComboBox.Items.Add(Trl.T("tt-RU - Tatar (Russia)"), "tt-RU", -1);
			// Like "eo", "ts" is offered only in neutral form. The list shows items in the order
			// they are added, so "ts" appears after the "tt" rows.
			isoCodeComboBox.Items.Add(Trl.T("ts - Tsonga"), "ts", -1);
			isoCodeComboBox.Items.Add(Trl.T("uk - Ukrainian"), "uk", -1);
			isoCodeComboBox.Items.Add(Trl.T("uk-UA - Ukrainian (Ukraine)"), "uk-UA", -1);
			isoCodeComboBox.Items.Add(Trl.T("ur - Urdu"), "ur", -1);
			isoCodeComboBox.Items.Add(Trl.T("ur-PK - Urdu (Islamic Republic of Pakistan)"), "ur-PK", -1);
			isoCodeComboBox.Items.Add(Trl.T("uz - Uzbek (Latin)"), "uz", -1);
			isoCodeComboBox.Items.Add(Trl.T("uz-UZ - Uzbek (Latin) (Uzbekistan)"), "uz-UZ", -1);
			// This row repeats the value "uz-UZ" from the row above, and only the script in the
			// label differs. A saved value cannot tell the Latin choice from the Cyrillic one.
			isoCodeComboBox.Items.Add(Trl.T("uz-UZ - Uzbek (Cyrillic) (Uzbekistan)"), "uz-UZ", -1);
			isoCodeComboBox.Items.Add(Trl.T("vi - Vietnamese"), "vi", -1);
			isoCodeComboBox.Items.Add(Trl.T("vi-VN - Vietnamese (Viet Nam)"), "vi-VN", -1);
			isoCodeComboBox.Items.Add(Trl.T("xh - Xhosa"), "xh", -1);
			isoCodeComboBox.Items.Add(Trl.T("xh-ZA - Xhosa (South Africa)"), "xh-ZA", -1);
			isoCodeComboBox.Items.Add(Trl.T("zh - Chinese"), "zh", -1);
			// The region parts of the labels are free text, so changing wording such as "(S)" here
			// or "(T)" below alters only what is passed to Trl.T and shown. The stored code stays
			// "zh-CN" or "zh-TW".
			isoCodeComboBox.Items.Add(Trl.T("zh-CN - Chinese (S)"), "zh-CN", -1);
			isoCodeComboBox.Items.Add(Trl.T("zh-HK - Chinese (Hong Kong)"), "zh-HK", -1);
			isoCodeComboBox.Items.Add(Trl.T("zh-MO - Chinese (Macau)"), "zh-MO", -1);
			isoCodeComboBox.Items.Add(Trl.T("zh-SG - Chinese (Singapore)"), "zh-SG", -1);
			isoCodeComboBox.Items.Add(Trl.T("zh-TW - Chinese (T)"), "zh-TW", -1);
			isoCodeComboBox.Items.Add(Trl.T("zu - Zulu"), "zu", -1);
			isoCodeComboBox.Items.Add(Trl.T("zu-ZA - Zulu (South Africa)"), "zu-ZA", -1);
			// Registering the editor in the grid control's own repository puts it among the
			// editors that grid holds, before the next line hands the same object to the column.
			grdLanguageMapping.RepositoryItems.Add(isoCodeComboBox);
			// The string must match the column's field name exactly for the lookup to find it.
			// After this assignment, every ISO_CODE cell in vwLanguageMapping is edited through
			// this list and stores the value of the chosen item.
			vwLanguageMapping.Columns["ISO_CODE"].ColumnEdit = isoCodeComboBox;
		}
        #endregion
    }
}
