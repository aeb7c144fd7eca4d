using System.Runtime.Serialization.Formatters.Binary;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin
{
    public partial class EnhancedTouchKeyboardForm : XtraForm
    {
        private delegate void SimpleMethodDelegate();
        private static readonly byte[] FileButtonIdentifier = new byte[1]
        {
            1
        };

        private static readonly byte[] FileLayerParamsIdentifier = new byte[1]
        {
            2
        };

        private static readonly byte[] FileInfoPanelIdentifier = new byte[1]
        {
            3
        };

        private static readonly byte[] FileGraphicControlIdentifier = new byte[1]
        {
            4
        };

        private static readonly byte[] FileAbcAreaIdentifier = new byte[1]
        {
            5
        };

        private static readonly byte[] FileBitmapIdentifier = new byte[1]
        {
            6
        };

        private static readonly byte[] FileMultyLayerIdentifier = new byte[1]
        {
            7
        };

        private static readonly byte[] FileDeviceAreaIdentifier = new byte[1]
        {
            8
        };

        private static BinaryFormatter formatter = new BinaryFormatter();
    }
}
