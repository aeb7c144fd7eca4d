/*
 * Holds a 256-byte image of the card memory, of which the reader fills bytes 0..0x8E. The
 * properties decode fixed offsets: text as one character per byte, amounts as signed 32-bit
 * little-endian cents, and the operation counter as 16 bits. Setters change Data in place. Only
 * fields inside 0x4E..0x8E have setters, which is exactly the block CardReaderPP8 writes back.
 */
using System;
using System.Globalization;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class Chipcard
    {
        public byte[] Data;

        
        /// <summary>
        /// These bound the 65-byte writable block.
        /// </summary>
        public const int FirstBalanceOffset= 0x4E;
        public const int LastByteOffset = 0x8E;

        public Chipcard()
        {
            Data = new byte[256];
        }

        private string ExtractString(int start, int len)
        {
            string s = "";
            for (int i = 0; i < len; i++)
            {
                // Each byte maps straight to the character with the same code.
                s += ((char)(Data[start +i])).ToString();
            }
            return s;
        }

        private decimal GetAmount(int start)
        {
            int i =       (Data[0 + start]) ;
            i += (Data[1 + start] << 8);
            i += (Data[2 + start] << 16);
            i += (Data[3 + start] << 24);
            // Bytes 10 27 00 00 give 10000, so 100.00.
            return ((decimal) i)/100;
        }

        private void SetAmount(int start, decimal amount)
        {
            // Convert.ToInt32 rounds half to even: 12.345 becomes 1234, and -1 becomes -100,
            // stored as 9C FF FF FF, which GetAmount reads back as -1.00.
            int i = Convert.ToInt32(amount*100);
            Data[0 + start] = (byte) (i & 0xFF);
            Data[1 + start] = (byte) ((i >> 8) & 0xFF);
            Data[2 + start] = (byte) ((i >> 16) & 0xFF);
            Data[3 + start] = (byte) ((i >> 24) & 0xFF);
        }

        private void WriteTxt(int start, string txt)
        {
            // The text is truncated or space-padded to exactly 13 bytes; each character keeps only
            // its low byte.
            if (txt.Length > 13)
            {
                txt = txt.Substring(0, 13);
            }
            if (txt.Length < 13)
            {
                txt= txt.PadRight(13);
            }
            for (int i = 0; i < txt.Length; i++)
            {
                Data[start + i] = (byte)(txt[i]);
            }

        }

        // accesors
        public string Issuer
        {
            get
            {
                return ExtractString(0x08, 6);
            }
        }

        public string CardNumber
        {
            get
            {
                return ExtractString(0x3C, 10);
            }
        }

        public string CardID
        {
            get
            {
                return Issuer + CardNumber;
            }
        }

        public string CompanyCode
        {
            get
            {
                return ExtractString(0x28, 9);
            }
        }

        public string ApplicationName
        {
            get { return ExtractString(0x62, 13).Trim(); }
            set { WriteTxt(0x62, value); }
        }

        public decimal VatPercent
        {
            get { return GetAmount(0x6F); }
            set { SetAmount(0x6F, value); }
        }

        public Core.DataClasses.PrepayMode PrepayMode
        {
            // Only stored values 0 and 2 map directly; anything else reads as PreCollectedVAT.
            get { return Data[0x73] == 0 || Data[0x73] == 2 ? (Core.DataClasses.PrepayMode)Data[0x73] : Core.DataClasses.PrepayMode.PreCollectedVAT; }
            set { Data[0x73]=(byte)value;}
        }


        public string EmployeeNum
        {
            get
            {
                return ExtractString(0x31, 9);
            }
        }

        public DateTime Expiration
        {
            get
            {
                // Eight characters that do not parse as yyyyMMdd yield the fixed fallback date
                // from the catch.
                try
                { return DateTime.ParseExact(ExtractString(0x46, 8),@"yyyyMMdd",CultureInfo.InvariantCulture); }
                catch { return new DateTime(2099,12,31);}
            }
        }

        public decimal CashBalance
        {
            get
            {
                return GetAmount(0x52);
            }
            set { SetAmount(0x52, value); }
        }

        public decimal VoucherBalance
        {
            get
            {
                return GetAmount(0x4E);
            }
            set { SetAmount(0x4E, value); }
        }

        public decimal BonusBalance
        {
            get
            {
                return GetAmount(0x8B);
            }
            set { SetAmount(0x8B, value); }
        }

        public decimal Balance
        {
            get
            {
                return CashBalance+VoucherBalance+BonusBalance;
            }
        }
        public int OperationNumber
        {
            get { return (Data[0x8A] << 8) + Data[0x89]; }

            set
            {
                // Only the low 16 bits survive: 300 stores 2C 01, while 70000 reads back as 4464.
                Data[0x89] = (byte) (value & 0xFF);
                Data[0x8A] = (byte) (value >> 8);
            }
        }
    }
}
