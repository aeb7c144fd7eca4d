using System;


namespace QUAVORIX.FrontEnd.Terminal
{
    public class Translation : QUAVORIX.FrontEnd.UserInterface.Controls.PosInfoPanel.Translation
    {
        public Translation(int languageId, String fldName, String txtValue)
            : base(languageId, fldName, txtValue)
        {
        }
		/// <summary>
		/// Only non-empty texts are applied; field names are matched without regard to case.
		/// </summary>
		public void SetTranslation(RemoteInfoPanel panel)
        {
            if (!String.IsNullOrEmpty(Text))
            {
                switch (FldName.ToUpper())
                {
                    case "TEXT":
                        // Splitting on both CR and LF turns a CRLF pair into an extra empty line
                        // between the lines.
                        panel.InfoText = Text.Split(new char[] { '\r', '\n' });
                        break;
                    case "TITLE_TEXT":
                        panel.Title = Text;
                        break;
                } // end switch
            }
        }
    }
}
