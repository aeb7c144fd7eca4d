/*
 * Bundles the message, colour, modality and size options for a warning form, plus an info-types
 * handler tied to its close event.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    public class WarningFormParameters
    {
        /// <summary>
        /// Green, Orange, Red, Attention and Default alias the three base values, so they compare
        /// equal to them.
        /// </summary>
        public enum Color
        {
            Information = 0,
            Warning = 1,
            Error = 2,
            Green = Information,
            Orange = Warning,
            Red = Error,
            Attention = Warning,
            Default = Information
        }
        public string Message;
        public Color BackColor;
        public bool ModalForm;

        public InfoTypesHandler CloseEventObjectTypes = new InfoTypesHandler();

        public WarningFormParameters(string message)
        {
            this.Message = message;
            this.BackColor = Color.Error;
        }

        public bool DoubleSize { get; set; }
    }
}
