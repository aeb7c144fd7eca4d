/*
 * Drives a receipt printer through an OPOS control object, using the base class's GetProperty,
 * SetProperty and InvokeMethod to read named properties and call named methods. The constructor
 * opens, claims and enables the device, so an instance is ready to print once it is built. Text is
 * converted to the printer's charset and sent with PrintImmediate. Once PrintImmediate returns
 * 106, this instance uses PrintNormal from then on, and any print error toggles the device off and
 * on. Bitmaps are saved as BMP files in the temp folder and passed to the driver by file name, and
 * barcodes take their settings from a name-value collection with defaults for missing keys.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Specialized;
using System.IO;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Devices
{
    public class OPOSPrinter : OPOSDevice
    {
        public const int PTR_BM_ASIS    = -11;
        public const int PTR_BM_LEFT    = -1;
        /// <summary>
        /// Set once PrintImmediate has returned 106 and never cleared, so every later Print call on
        /// this instance goes straight to PrintNormal.
        /// </summary>
        private bool printImmediateIllegal = false;
        public OPOSPrinter(string className, string deviceName)
          : this ( className, deviceName, null )
        {
        }
        public OPOSPrinter(string className, string deviceName, object oposDeviceInstance)
          : base ( className, "POSPrinter", deviceName, oposDeviceInstance )
        {
            // The order follows the OPOS sequence: a device is opened, then claimed, and only then
            // enabled; the charset trace afterwards reads properties from the enabled device.
            TryOpen();
            TryClaim();
  
            DeviceEnabled = true;
            Trace.Log( "Printer charset={0}, available charsets={1}", CharacterSet, CharacterSetList );
        }
        /// <summary>
        /// Each property getter reads the OPOS property of the same name through GetProperty on
        /// every access and converts the result; this class keeps no copy.
        /// </summary>
        public bool RecEmpty
        {
            get { return Convert.ToBoolean( GetProperty( "RecEmpty" ) ); }
        }
        public bool CoverOpen
        {
            get { return Convert.ToBoolean( GetProperty( "CoverOpen" ) ); }
        }
        public bool CapRecBold
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecBold" ) ); }
        }
        public bool CapRec2Color
        {
            get { return Convert.ToBoolean( GetProperty( "CapRec2Color" ) ); }
        }
        public bool CapRecDhigh
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecDhigh" ) ); }
        }
        public bool CapRecDwide
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecDwide" ) ); }
        }
        public bool CapRecDwideDhigh
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecDwideDhigh" ) ); }
        }
        public bool CapRecItalic
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecItalic" ) ); }
        }
        public bool CapRecUnderline
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecUnderline" ) ); }
        }
        public bool CapRecPaperCut
        {
            get { return Convert.ToBoolean( GetProperty( "CapRecPaperCut" ) ); }
        }
        public bool RecNearEnd
        {
            get { return Convert.ToBoolean( GetProperty( "RecNearEnd" ) ); }
        }
        public int RecLineChars
        {
            get { return Convert.ToInt32( GetProperty( "RecLineChars" ) ); }
            // Values are written straight to the driver property with no range check here.
            set { SetProperty( "RecLineChars", value ); }
        }
        public int RecLinesToPaperCut
        {
            get { return Convert.ToInt32( GetProperty( "RecLinesToPaperCut" ) ); }
            set { SetProperty( "RecLinesToPaperCut", value ); }
        }

        // Methods
        public bool Print( string data )
        {
            // Conversion happens before either print path, so PrintImmediate and PrintNormal both
            // receive the converted text.
            data = ConvertStringCharset( data );
            if ( !printImmediateIllegal )                        
            {                
                int opos_rc = Convert.ToInt32( InvokeMethod( "PrintImmediate", 2, data ) );              
                // Example: if the first call returns 106, the flag is set and control falls
                // through to PrintNormal below with the same data, so the text is still printed in
                // this call; any other code returns from inside this branch.
                if ( opos_rc == 106 )
                    printImmediateIllegal = true;
                else
                {
                    if ( opos_rc != 0 )
                    {
                        Trace.Trc( "OPOS Print error {0} - {1}", new object[]{ opos_rc, ErrorString } );
                        // After an error, DeviceEnabled is switched off and back on before false
                        // is returned.
                        DeviceEnabled = false;
                        DeviceEnabled = true;
                    }
                    return ( opos_rc == 0 );
                }
            }
            int rc = Convert.ToInt32( InvokeMethod( "PrintNormal", 2, data ) );
            if ( rc != 0 )
            {
                Trace.Trc( "OPOS Print error {0} - {1}", new object[]{ rc, ErrorString } );
                DeviceEnabled = false;
                DeviceEnabled = true;
            }
            return ( rc == 0 );
        }
        public int PrintBitmap( string fileName, int width, int alignment )
        {
            return Convert.ToInt32( InvokeMethod( "PrintBitmap", 2, fileName, width, alignment ) );
        }
        public bool PrintBitmap( Bitmap bmp )
        {           
            // Every call reuses one temp file name, so each call overwrites the previous image
            // before sending it, with PTR_BM_ASIS as the width and 0 as the alignment.
            string tmpFileName = Path.GetTempPath() +"\\tmpbmp.bmp";
            bmp.Save( tmpFileName, ImageFormat.Bmp );
            return ( Convert.ToInt32( InvokeMethod( "PrintBitmap", 2, tmpFileName, PTR_BM_ASIS, 0 ) ) == 0 );
        }
        public bool SetBitmap( int number, Bitmap bmp )
        {
            // The slot number is part of the file name, so bitmaps stored under different numbers
            // are written to separate files.
            string tmpFileName = Path.GetTempPath() +"\\tmpbmp" + number.ToString() +".bmp";
            bmp.Save( tmpFileName, ImageFormat.Bmp );
            int iRc = Convert.ToInt32( InvokeMethod( "SetBitmap", number, 2, tmpFileName, PTR_BM_ASIS, PTR_BM_LEFT ) );
            if ( iRc != 0 )
            {
                Trace.Log( "SetBitmap invoke rc={0} for filename = {1}", iRc, tmpFileName );
            }
            return ( iRc == 0 );
        }
        public bool PrintBarcode( NameValueCollection attributes, string barcode )
        {
            string bc_type ;
            // The numeric symbology is passed to the driver unchanged, and the mapped name appears
            // only in the trace line. A missing key converts to 0, which, like any unlisted
            // number, is labelled code-39.
            int opos_symb = Convert.ToInt32( attributes["symbology"] );
            switch( opos_symb )
            {
            case 101:
                bc_type = "upc";
                break;
            case 103:
                bc_type = "ean8";
                break;
            case 104:
                bc_type = "ean13";
                break;
            case 106:
                bc_type = "itf";
                break;
            case 204:
                bc_type = "qr";
                break;
            default:
                bc_type = "code-39";
                break;
            }
            string hs = attributes["height"];
            // Missing keys fall back to defaults: height 100, width 1, alignment -2 and text
            // position -13. A key that is present but not numeric makes Convert.ToInt32 throw.
            int height = ( hs == null ? 100 : Convert.ToInt32( hs ) );
            hs = attributes["width"];
            int width = ( hs == null ? 1 : Convert.ToInt32( hs ) );
            hs = attributes["alignment"];
            int alignment = ( hs == null ? -2 : Convert.ToInt32( hs ) );
            hs = attributes["textposition"];
            int position = ( hs == null ? -13 : Convert.ToInt32( hs ) );

            Trace.TrcFull( string.Format( "PRINTBARCODE OPOS DRIVER: Barcodetype {0} simbology {1} height {2} width {3}, alignment {4}, textposition {5} ", bc_type, opos_symb, height, width, alignment, position ) );

            return ( Convert.ToInt32( InvokeMethod( "PrintBarCode", 2, barcode, opos_symb, height, width, alignment, position ) ) == 0 );
        }
        public bool DebugProperty( string property )
        {
            // Any exception while reading the property is logged and reported as false, so a false
            // result can mean either the actual value or a failed read.
            bool val = false;
            try
            {
                return Convert.ToBoolean( GetProperty(property) );
            }
            catch (Exception e)
            {
                Trace.Log( "OPOSPrinter exception " + e.Message );                
            }
            return val;
        }
        public int ValidateData( string data )
        {
            // Returns the driver's raw result code rather than a bool, unlike Print and the bool
            // overload of PrintBitmap.
            return Convert.ToInt32( InvokeMethod( "ValidateData", 2, data ) );
        }
        public void CutPaper()
        {
            // When the printer does not report the cut capability, the call does nothing and gives
            // the caller no signal.
            if ( CapRecPaperCut )
            {
                // Partial cut
                InvokeMethod( "CutPaper", 90 ); 
            }
        }
    }
}
