namespace Plugin.BrareVik.Frontend
{
    using System.Data;
    using QUAVORIX.FrontEnd.BusinessLogic;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.Serialization;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Utilities;

    /// <summary>
    /// A section of the shift report: adds its data to the report's data set and writes it.
    /// </summary>
    public interface IReportSectionBuilder
    {
        void AddDataSource(DataSet dataset, ReportInputParameters reportParameters, GenericDbCommand cmd);
        void Serialize(DataSet dataset, XmlStringWriter writer);
    }
}
