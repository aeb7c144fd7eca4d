/*
 * Plain data holder pairing a language ID with its description and a flag marking the main
 * language.
 */
namespace QUAVORIX.Admin.Components
{
    public class SupportedLanguage
    {
        public int LanguageID;
        public string LanguageDescription;
        public bool MainLanguage;
        public SupportedLanguage(int languageID, string languageDescription, bool mainLanguage)
        {
            LanguageID = languageID;
            LanguageDescription = languageDescription;
            MainLanguage = mainLanguage;
        }
    }
}
