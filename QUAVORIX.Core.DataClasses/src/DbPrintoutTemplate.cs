/*
 * Maps one row of the printout_templates table to fields, with an integer code as the unique key
 * and a TemplateType enum whose aliases share values with its main members.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Printout template with its text, kind and visibility criteria; the code is the unique key.
    /// </summary>
    [DbTable("printout_templates")]
    [SerializationMap("DbPrintoutTemplate-97dd430c-cfe7-43cb-9754-e07c2dafc280")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPrintoutTemplate")]
    public class DbPrintoutTemplate : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Unlike the string code of the price level, this code is an integer, and it is the only
        /// unique key member in this class.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;

        [DbField("description")]
        public string Description;

        [DbField("template")]
        public string Template;

        /// <summary>
        /// A new instance holds 0 here, and no TemplateType member has the value 0.
        /// </summary>
        [DbField("template_type")]
        public TemplateType Type;

        [DbField("increment_printcount")]
        public bool IncrementPrintcount;

        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaID;
        /// <summary>
        /// Stored as integers, so renumbering a member changes the meaning of templates already
        /// saved.
        /// </summary>
        [SerializationMap("DbPrintoutTemplate+TemplateType-9f697263-9af1-4c3e-a9e2-5003e0c02923")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPrintoutTemplate+TemplateType")]
        public enum TemplateType : int
        {
            Bill = 0x1,
            FiscalBill = 0x2,
            Journal = 0x3,
            ReceiptOrIvoice = 0x4,
            ProductionCenter = 0x5,
            PrintJob = 0x6,
            Withrawal = 0x7,
            PresenceControl = 0x8,
            /// <summary>
            /// No member takes the value 9, so 0xa comes straight after PresenceControl's 8.
            /// </summary>
            DrawerCount = 0xa,
            PageprintPrinter = 11,
            /// <summary>
            /// These three aliases all equal 4, so a stored 4 reads back as one value and cannot
            /// tell invoice from receipt.
            /// </summary>
            Invoice = ReceiptOrIvoice,
            Receipt = ReceiptOrIvoice,
            Receipt_invoice = ReceiptOrIvoice,
            /// <summary>
            /// Ticket equals Bill, so both store and compare as 1.
            /// </summary>
            Ticket = Bill
        }
    }
}
