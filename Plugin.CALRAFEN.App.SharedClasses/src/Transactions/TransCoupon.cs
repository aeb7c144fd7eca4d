/*
 * Transaction item for a coupon. It wraps a CouponInfo and writes it into the item XML, once for
 * storage and once for printing, then appends the base item's output. When no CouponInfo is
 * attached, both outputs carry only the redeemed flag besides the base data. In that case the
 * description falls back to a fixed placeholder.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Translation;
using Valnotia.Diagnostic;

namespace Plugin.CALRAFEN.App.SharedClasses.Transactions
{
    public class TransCoupon : TransItem
    {
        /// <summary>
        /// Null when the parameterless constructor is used; every serializer and GetDescription
        /// check for this.
        /// </summary>
        public CouponInfo couponInfo;
        public bool PromotionAssigned = false;
        public bool DontBurnCouponIfOffline = false;
        public string PromotionCode;
        //KReds coupon management
        public bool Redeemed;

        public TransCoupon()
            : base()
        {
        }
        public TransCoupon(CouponInfo couponInfo)
            : base()
        {
            this.couponInfo = couponInfo;
        }

        public override string GetDescription(BLogic bLogic)
        {
            if (couponInfo != null)
            {
                // Uses the translated template with the coupon code filled in.
                return Trl.T("Coupon {0}", couponInfo.Code);
            }
            return "** No info **";
        }

        public override void SerializeToDB(BLogic bLogic, XmlStringWriter writer)
        {
            Trace.TrcStartMethod("SerializeToDB");
            writer.WriteStartElement("trans_coupons");
            writer.WriteField("hash_code", this.GetHashCode());

            if (couponInfo != null)
            {
                writer.WriteField("coupon_status", couponInfo.Status);
                writer.WriteField("coupon_id", couponInfo.ID);
                writer.WriteField("coupon_code", couponInfo.Code);
                writer.WriteField("coupon_email", couponInfo.Email);
                writer.WriteField("coupon_campaign_code", couponInfo.CampaignCode);
                writer.WriteField("coupon_fullname", couponInfo.FullName);

                // Stored text is cut to its first 100 characters, so a 130-character text keeps
                // 100; null becomes empty.
                if (!string.IsNullOrEmpty(couponInfo.Text) && couponInfo.Text.Length > 100)
                {
                    writer.WriteField("coupon_text", couponInfo.Text.Substring(0, 100));
                }
                else
                {
                    writer.WriteField("coupon_text", string.IsNullOrEmpty(couponInfo.Text) ? string.Empty : couponInfo.Text);
                }

                // Dates are stored as yyyyMMdd, so the unset defaults appear as 00010101 and
                // 99991231.
                writer.WriteField("coupon_date_start", couponInfo.DateStart.ToString("yyyyMMdd"));
                writer.WriteField("coupon_date_end", couponInfo.DateEnd.ToString("yyyyMMdd"));
                writer.WriteField("cell_package", couponInfo.CellPackage);
            }
            // KReds
            writer.WriteField("redeemed", Redeemed);
            // The redeemed flag is written even when no coupon data exists, before the element
            // closes.
            writer.WriteEndElement();
            base.SerializeToDB(bLogic, writer);
            Trace.TrcEndMethod("SerializeToDB");
        }

        public override void SerializeToPrinter(BLogic bLogic, XmlStringWriter writer)
        {
            // Printer output keeps the full text and passes the DateTime values unformatted,
            // unlike the database output.
            writer.WriteStartElement("trans_coupon");
            if (couponInfo != null)
            {
                writer.WriteElement("coupon_campaign_code", couponInfo.CampaignCode);
                writer.WriteElement("coupon_code", couponInfo.Code);
                writer.WriteElement("coupon_date_end", couponInfo.DateEnd);
                writer.WriteElement("coupon_date_start", couponInfo.DateStart);
                writer.WriteElement("coupon_email", couponInfo.Email);
                writer.WriteElement("coupon_fullname", couponInfo.FullName);
                writer.WriteElement("coupon_id", couponInfo.ID);
                writer.WriteElement("coupon_status", couponInfo.Status);
                writer.WriteElement("coupon_text", couponInfo.Text);
            }

            // KReds
            writer.WriteElement("redeemed", Redeemed);
            writer.WriteEndElement();
            base.SerializeToPrinter(bLogic, writer);
        }

    }
}
