/*
 * Drives a printer through the Vco library's LPT1 functions: the constructor opens a handle,
 * PortSend and SendAndWait write through it, IsReady reads its state, and the finalizer closes it.
 * Font and size changes are sent as commands, with the four state flags combined into one font
 * command each time one of them changes. StartDocument initialises the device, and Print always
 * goes through the base synchronous path.
 */
using System;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.DeviceManager.MettlerVCO;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class PrinterMettlerVCO : LinePrinterBase
    {
        private nint handle;
        private bool fontBActive;
        private bool doubleHeightActive;
        private bool doubleWidthActive;

        public PrinterMettlerVCO(DevManager owner, IniValue param) : base(owner, param)
        {
            Trace.Log("Printer {0} added", Name);

            // These fields come from LinePrinterBase and are filled here.
            pagesBuffer = [];

            if (param.ValueOf("CanDisable", "no").ToUpper() == "YES")
            {
                canDisable = true;
            }

            Enabled = true;

            lineFeed = [0x0d, 0x0a];
            FontAWidth = 20F;
            FontBWidth = 28F;
            CharsPerLine = 36;
            reverseOn = [0x1b, (byte)'F', (byte)'1', 0x0d];
            reverseOff = [0x1b, (byte)'F', (byte)'0', 0x0d];
            // Black and red reuse the reverse-off and reverse-on sequences.
            printBlack = reverseOff;
            printRed = reverseOn;
            endPageSkipLines = 15;

            // A zero handle means the device could not be opened, and construction fails.
            handle = Vco.UC_Lpt1Open();

            if (handle == IntPtr.Zero)
            {
                throw new Exception("Cannot open Mettler VCO printer");
            }
        }

        ~PrinterMettlerVCO()
        {
            // Closes once and clears the handle, so a repeated call does nothing.
            if (handle != IntPtr.Zero)
            {
                Vco.UC_Lpt1Close(handle);
                handle = IntPtr.Zero;
            }
        }

        public override bool IsReady
        {
            //Bit0:Communication Error , Bit1:Out of Paper,  Bit2:Fault,  Bit3:Busy
            get { return Vco.UC_Lpt1GetState(handle) == 0; }
        }

        protected override void StartDocument()
        {
            base.StartDocument();

            // The two setup commands wait for a reply; the printer selection is written without
            // one.
            SendAndWait(new byte[] { 0x1b, (byte)'I' }); //Init equipment
            SendAndWait(new byte[] { 0x1b, (byte)'V', (byte)'1' }); //Check state
            PortSend([0x1b, (byte)'M', (byte)'1'], 3); //Selection Installed Printer, 1:Impact Printer, 2:Thermal Printer
            // The flags return to font A at normal size, the state the next font command starts
            // from.
            fontBActive = false;
            doubleHeightActive = false;
            doubleWidthActive = false;
        }

        private void WriteFontCommand()
        {
            // Template whose bytes 3, 5 and 6 carry width, height and font: quadruple size with
            // font B gives '2', '2' and '5'.
            byte[] command = [0x1b, (byte)'F', (byte)'0', 0, (byte)'0', 0, 0];
            command[3] = (byte)(doubleWidthActive ? '2' : '1');
            command[5] = (byte)(doubleHeightActive ? '2' : '1');
            command[6] = (byte)(fontBActive ? '5' : '4');

            WriteCommand(command);
        }

        protected override void FontB()
        {
            fontBActive = true;
            // FontWidth switches to the wider 28-unit font B for layout.
            FontWidth = FontBWidth;
            WriteFontCommand();
        }

        protected override void FontA()
        {
            fontBActive = false;
            FontWidth = FontAWidth;
            WriteFontCommand();
        }

        /// <summary>
        /// Double height clears double width, and DoubleWidth does the reverse; only QuadrupleSize
        /// sets both.
        /// </summary>
        protected override void DoubleHeight()
        {
            doubleWidthActive = false;
            doubleHeightActive = true;
            WriteFontCommand();
        }

        protected override void DoubleWidth()
        {
            doubleWidthActive = true;
            doubleHeightActive = false;
            WriteFontCommand();
        }

        protected override void QuadrupleSize()
        {
            doubleWidthActive = true;
            doubleHeightActive = true;
            WriteFontCommand();
        }

        protected override void NormalSize()
        {
            doubleWidthActive = false;
            doubleHeightActive = false;
            WriteFontCommand();
        }

        /// <summary>
        /// Always uses the base class's synchronous print path.
        /// </summary>
        public override void Print(string data)
        {
            base.PrintSyncronous(data);
        }

        protected override bool PortSend(byte[] data, int dataLen)
        {
            return Vco.UC_Lpt1Write(handle, data, dataLen);
        }

        /// <summary>
        /// Writes, then reads into a 10-byte array with readBytes starting at 1; the reply is not
        /// examined.
        /// </summary>
        private void SendAndWait(byte[] data)
        {
            Vco.UC_Lpt1Write(handle, data, data.Length);
            byte[] resp = new byte[10];
            int readBytes = 1;
            Vco.UC_Lpt1Read(handle, resp, ref readBytes);
        }
    }
}
