/*
 * Applies a base info-panel translation to a RemoteInfoPanel: SetTranslation maps the field name
 * to the panel's InfoText or Title, and RemoteInfoPanel.Translate calls it for each entry whose
 * language matches or is zero.
 */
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
                // Field names other than TEXT and TITLE_TEXT are ignored.
                switch (FldName.ToUpper())
                {
                    case "TEXT":
                        // The shared PosInfoPanel helper turns the text into the string array that
                        // InfoText takes.
                        panel.InfoText = QUAVORIX.FrontEnd.UserInterface.Controls.PosInfoPanel.SplitInfoText(Text);
                        break;
                    case "TITLE_TEXT":
                        panel.Title = Text;
                        break;
                } // end switch
            }
        }
    }
}
