/*
 * Maps each print document type to the database column that counts its prints, and builds a SQL
 * expression that sums those columns. GetSQLExprPrintCount walks ManagedPrintDocumentTypes, which
 * yields every PrintDocType value, and asks GetDbFieldName for each column name. Any enum value
 * without a case in the switch therefore makes the expression builder throw.
 */
namespace QUAVORIX.SharedData.DbData 
{
    using System.Collections.Generic;
    using System.Linq;
    using System;

    public class PrintDocTypeHelper
    {
        public string GetDbFieldName(PrintDocType myType)
        {
            string retval = string.Empty;
            switch (myType)
            {
                case PrintDocType.TransactionBill:
                    retval = "print_count_transaction";
                    break;
                case PrintDocType.Receipt:
                    retval = "print_count_receipt";
                    break;
                case PrintDocType.ExpenseNote:
                    retval = "print_count_expense";
                    break;
                case PrintDocType.Invoice:
                    retval = "print_count_invoice";
                    break;
                // Undefined is itself an enum value, so its generic print_count column is also one
                // term of the summed expression.
                case PrintDocType.Undefined:
                    retval = "print_count";
                    break;
                // Any PrintDocType value not listed above lands here.
                default:
                    throw new ApplicationException("Not implemented");
            }
            return retval;
        }
        public string GetSQLExprPrintCount(string transactionsTableAlias = null) 
        {
            // The dot is added only when missing, so "t" and "t." both give
            // "COALESCE(t.print_count_receipt, 0)", while a null or empty alias leaves the columns
            // unqualified.
            if ((!string.IsNullOrEmpty(transactionsTableAlias)) && (transactionsTableAlias[transactionsTableAlias.Length - 1] != '.')) 
            {
                transactionsTableAlias += ".";
            }
            // COALESCE turns NULL counters into 0 so one NULL column cannot make the whole sum
            // NULL, and the outer parentheses let the sum sit inside a larger expression.
            return "("
                 + string.Join(
                    " + ", 
                    ManagedPrintDocumentTypes
                        .Select(
                            (docType) => string.Format("COALESCE({0}{1}, 0)", transactionsTableAlias, GetDbFieldName(docType))
                        ).ToArray()
                 ) 
                 + ")";
        }

        public IEnumerable<PrintDocType> ManagedPrintDocumentTypes
        {
            get
            {
                var retval = new List<PrintDocType>();
                // Enum.GetValues returns values in order of their underlying numbers, which fixes
                // the order of terms in the sum; each get builds a new list.
                retval.AddRange(Enum.GetValues(typeof(PrintDocType)).Cast<PrintDocType>());      
                return retval;
            }
        }
    }
}
