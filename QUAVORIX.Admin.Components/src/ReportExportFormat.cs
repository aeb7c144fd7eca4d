namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Starts at 1, so an unset value of 0 matches no member.
    /// </summary>
    public enum ReportExportFormat
    {
        //
        // Summary:
        //     The PDF file.
        PDF = 1,
        //
        // Summary:
        //     The Microsoft Excel workbook.
        Excel = 2,
        //
        // Summary:
        //     The CSV format.
        CSV = 3
    }
}
