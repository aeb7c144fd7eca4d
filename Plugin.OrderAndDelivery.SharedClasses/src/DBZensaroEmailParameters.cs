/*
 * Maps one row of zensaro_email_parameters: for a transaction type it holds a mail subject, a
 * message body and two template ids, one for a PDF and one for the mail. The nested enum lists the
 * three transaction types a row can carry.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("zensaro_email_parameters")]
    public class DBZensaroEmailParameters : LocalDBClassBase
    {
        [DbField("trans_type")]
        public ZensaroEmailTransType TransactionType;

        [DbField("mail_subject")]
        public String MailSubject;

        [DbField("message_body")]
        public String MailBody;

        [DbField("template_id")]
        public Int32 TemplatePdfId;

        [DbField("template_mail_id")]
        public Int32 TemplateMailId;

        public enum ZensaroEmailTransType
        {
            SaleTransaction,
            DepositTransaction,
            PrepaymentTransaction,
        }
    }
}
