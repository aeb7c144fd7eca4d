// Stand-in for DevExpress.XtraReports.Localization: the report designer's texts, translatable through a ReportLocalizer subclass.
namespace DevExpress.XtraReports.Localization
{
    public enum ReportStringId
    {
        Msg_FileNotFound, Msg_WrongReportClassName, Msg_InvalidReportSource, Msg_CantLoadReport,
        UD_Title, UD_ReportDesigner, UD_Capt_SaveReport, UD_Capt_OpenReport, UD_Capt_SaveReportAs,
        UD_Msg_ReportChanged, UD_Group_Bands, UD_Group_Properties, UD_Capt_ApplyText
    }

    public class ReportLocalizer
    {
        static ReportLocalizer active;
        public static ReportLocalizer Active { get { return active ?? (active = new ReportLocalizer()); } set { active = value; } }

        public virtual string GetLocalizedString(ReportStringId id)
        {
            switch (id)
            {
                case ReportStringId.Msg_FileNotFound: return "File not found.";
                case ReportStringId.Msg_CantLoadReport: return "Can't load the report.";
                case ReportStringId.UD_Title: return "Report Designer";
                case ReportStringId.UD_ReportDesigner: return "Report Designer";
                case ReportStringId.UD_Capt_SaveReport: return "Save";
                case ReportStringId.UD_Capt_SaveReportAs: return "Save As...";
                case ReportStringId.UD_Capt_OpenReport: return "Open...";
                case ReportStringId.UD_Msg_ReportChanged: return "The report has been changed. Do you want to save the changes?";
                case ReportStringId.UD_Group_Bands: return "Bands and controls";
                case ReportStringId.UD_Group_Properties: return "Text";
                case ReportStringId.UD_Capt_ApplyText: return "Apply";
            }
            return id.ToString();
        }
    }
}
