/*
 * Maps a barcode to the code of a menu.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{    
    public class DbMenuBarcode : LocalDBClassBase 
    {        
        [DbField("barcode")]
        public String Barcode;
        [DbField("menu_code")]
        public String MenuCode;        
    }
}
