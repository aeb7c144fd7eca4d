/*
 * Maps each PrintDocType value to the column holding its print count and builds a SQL expression
 * that adds up those counts. GetSQLExprPrintCount walks ManagedPrintDocumentTypes, which lists
 * every value of the enum, and asks GetDbFieldName for each column. A value without a case there
 * therefore makes building the whole expression throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAVORIX.SharedData
{
    public class PrintDocTypeHelper
    {
        public string GetDbFieldName(PrintDocType myType)
        {
            string retValue = string.Empty;
            switch (myType)
            {
                case PrintDocType.TransactionBill:
                    {
                        retValue = "print_count_transaction";
                        break;
                    }
                case PrintDocType.Receipt:
                    {
                        retValue = "print_count_receipt";
                        break;
                    }
                case PrintDocType.ExpenseNote:
                    {
                        retValue = "print_count_expense";
                        break;
                    }
                case PrintDocType.Invoice:
                    {
                        retValue = "print_count_invoice";
                        break;
                    }
                case PrintDocType.Undefined:
                    {
                        retValue = "print_count";
                        break;
                    }
                default:
                    {
                        throw new ApplicationException("Not implemented");
                    }
            }
            return retValue;
        }

        public string GetSQLExprPrintCount(string transactionsTableAlias = null)
        {
            // Appends the dot, so "t" and "t." both give columns such as t.print_count; a null or
            // empty alias leaves them unqualified.
            if (!string.IsNullOrEmpty(transactionsTableAlias) && (transactionsTableAlias.Last() != '.'))
            {
                transactionsTableAlias = transactionsTableAlias + ".";
            }
            // COALESCE turns a NULL count into 0, so one unset column does not make the whole sum
            // NULL.
            return "(" + string.Join(" + ", this.ManagedPrintDocumentTypes.Select(docType => "COALESCE(" + transactionsTableAlias + GetDbFieldName(docType) + ", 0)").ToArray()) + ")";
        }

        public IEnumerable<PrintDocType> ManagedPrintDocumentTypes
        {
            get
            {
                List<PrintDocType> myTypes = new List<PrintDocType>();
                // Enum.GetValues yields the values in ascending order, which fixes the order of
                // terms in the SQL sum.
                myTypes.AddRange(Enum.GetValues(typeof(PrintDocType)).Cast<PrintDocType>());
                return myTypes;
            }
        }
    }
}
