/*
 * Holds a panel's function code and parameter, a title that defaults to empty, its text lines and
 * the object that sent it.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.SharedData
{
    [SerializationMap("PanelData-f289d8dc-b4fb-4323-ae37-8cbd5cada775")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.PanelData")]
    public class PanelData
    {
        public int FunctionCode;
        public int FunctionParameter;
        public string TitleText = "";
        public string[] PanelText;
        public object Sender;
    }
}
