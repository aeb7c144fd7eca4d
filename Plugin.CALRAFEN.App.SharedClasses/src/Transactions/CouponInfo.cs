/*
 * Parses a semicolon-separated coupon record into public string fields plus start and end dates
 * and a list of sell channels. Part positions come from the CouponInfoFields index constants. The
 * constructor fills fields only when the record has at least 18 parts; otherwise it keeps the
 * defaults and traces the shortfall. The last three parts are optional, so shorter records from an
 * online query still parse.
 */
using System;
using Valnotia.Diagnostic;
using Plugin.CALRAFEN.App.SharedClasses.Enums;
using System.Globalization;

namespace Plugin.CALRAFEN.App.SharedClasses.Transactions
{
    [Serializable]
    public class CouponInfo
    {
        // ** DB Data
        public string ID;                              // ID
        public string Code;                            // CODE
        public string Email;                           // EMAIL   
        public string CampaignCode;                    // CAMPAIGN_CODE
        public string Payload;                         // PAYLOAD
        public string FullName;                        // FULLNAME
        public string Text;                            // TEXT

        /// <summary>
        /// Stays empty rather than null when the record is too short to parse.
        /// </summary>
        public string Status = string.Empty;
        public string RedeemDateTransaction;
        public string RedeemIP;
        public string RedeemShopID;
        public string RedeemTillID;
        public string RedeemTransactionID;
        public string RedeemCustomerID;
        public string RedeemCardNum;
        public string CellPackage = string.Empty;
        public string RedeemDate;
        public string Redeem_IsOnline;
        /// <summary>
        /// Kept when the matching date part is shorter than 8 characters or the record is too
        /// short.
        /// </summary>
        public DateTime DateStart = DateTime.MinValue;
        public DateTime DateEnd = DateTime.MaxValue;
        public string[] SellChannels;
        /// <summary>
        /// SellChannels starts as an empty array, so it is not null after construction even when no
        /// channels are given.
        /// </summary>
        public CouponInfo()
        {
            SellChannels = new string[0];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">
        /// Data in the format :  
        /// coupon_status;id;code;email;campaign_code;payload;date_start;date_end;fullname;text;
        /// redeem_date;redeem_datetransaction;redeem_ip;redeem_idshop;redeem_idll;
        /// redeem_idtransaction;redeem_cardid;redeem_cardnum;cell_package;Redeem_IsOnline;SellChannels
        /// </param>
        public CouponInfo(string data)
            : this()
        {
            // Trace to a log file.
            Trace.TrcStartMethod("CouponInfo");

            // Split the data string in sigle data
            string[] strData = data.Split(';');
            
            // Logs the raw character count, not the number of parts.
            Trace.Trc("CouponInfo", "Data length = {0}", data.Length);
            
            // Records with 17 or fewer parts are skipped; for example "A;1;X" splits into 3 parts
            // and leaves every field at its default. A trailing semicolon adds one empty part to
            // the count.
            if (strData.Length > 17)
            {
                // Status is upper-cased; every other part is stored exactly as given.
                this.Status = strData[CouponInfoFields.Status].ToUpper();

                this.ID = strData[CouponInfoFields.Id];
                this.Code = strData[CouponInfoFields.Code];
                this.Email = strData[CouponInfoFields.EMail];
                this.CampaignCode = strData[CouponInfoFields.Campaign];
                this.Payload = strData[CouponInfoFields.Payload];
                // Only parts of at least 8 characters are parsed, and they must match yyyyMMdd
                // exactly or ParseExact throws FormatException.
                if (strData[CouponInfoFields.DateStart].Length >= 8)
                {
                    this.DateStart = DateTime.ParseExact(strData[CouponInfoFields.DateStart], 
                                                    "yyyyMMdd", CultureInfo.InvariantCulture);
                }
                if (strData[CouponInfoFields.DateEnd].Length >= 8)
                {
                    this.DateEnd = DateTime.ParseExact(strData[CouponInfoFields.DateEnd],
                                                    "yyyyMMdd", CultureInfo.InvariantCulture);
                }
                this.FullName = strData[CouponInfoFields.FullName];
                this.Text = strData[CouponInfoFields.Text];
                this.RedeemDate = strData[CouponInfoFields.Redeem_Date];
                this.RedeemDateTransaction = strData[CouponInfoFields.Redeem_DateTransaction];
                this.RedeemIP = strData[CouponInfoFields.Redeem_IP];
                this.RedeemShopID = strData[CouponInfoFields.Redeem_IdShop];
                this.RedeemTillID = strData[CouponInfoFields.Redeem_IdLL];
                this.RedeemTransactionID = strData[CouponInfoFields.Redeem_IdTransaction];
                this.RedeemCustomerID = strData[CouponInfoFields.Redeem_CardId];
                this.RedeemCardNum = strData[CouponInfoFields.Redeem_CardNum];
                
                // The Data telecom returns the data to less fields. At the moment
                // we check the count of the field for set a empty value in case of
                // data query online on datatelecom server.
                this.CellPackage = strData.Length > CouponInfoFields.CellPackage ?
                                strData[CouponInfoFields.CellPackage] :
                                string.Empty;

                // Read only when the split produced enough parts; otherwise the value is empty.
                this.Redeem_IsOnline = strData.Length > CouponInfoFields.Redeem_IsOnline ? 
                                strData[CouponInfoFields.Redeem_IsOnline] : 
                                string.Empty;

                string sConchannels = strData.Length > CouponInfoFields.SellChannels ? 
                                    strData[CouponInfoFields.SellChannels] :
                                    string.Empty;
                // Channels are pipe-separated, so "WEB|APP" gives two entries; an empty part keeps
                // the empty array.
                if (!string.IsNullOrEmpty(sConchannels))
                {
                    this.SellChannels = sConchannels.Split('|');
                }
            }
            else
            {
                Trace.Trc("CouponInfo", "the length of data is less than 18");
            }

            Trace.TrcEndMethod("CouponInfo");
        }
    }
}
