/*
 * Helpers for allocating barcodes and for checking assembly signatures. GetNewBarcode draws
 * barcodes from BarcodeUtils and uses BarcodeAlreadyExists to find a clash and the owning
 * article's code and description. When there is a clash, either the BarcodeIsSubstitute setting or
 * the user decides whether to take the barcode over, draw another one or give up.
 * ValidateReferencesAssembliesSignatures wraps the signature verifier and shows its message when
 * verification fails.
 */
using QUAVORIX.Translation;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Core.Debug;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using System.Reflection;
using System;
using System.Windows.Forms;

namespace QUAVORIX.Admin
{
    public class AdminUtils
    {
        private static object locker = new object();

        /// <summary>
        /// Returns the accepted barcode, or null when the user cancels or declines a retry after a
        /// failed replacement; the loop repeats only when another barcode has to be drawn.
        /// </summary>
        public static string GetNewBarcode()
        {
            BarcodeUtils bu = new BarcodeUtils(new RemoteDataAccess(Globals.ConnectionParameter));

            bool repeat;

            string newBarcode = "";

            string description = "";

            do
            {
                repeat = false;           

                // Each pass requests a new barcode from BarcodeUtils rather than reusing the one
                // that clashed.
                newBarcode = bu.GenerateNewBarcodeAndIncrementBarcodeCounterInSystemParameters();

                // When BarcodeIsSubstitute is set the dialog is skipped and the clash is treated
                // as Yes, so the existing barcode is always replaced.
                if (BarcodeAlreadyExists(newBarcode, out description))
                {
                    DialogResult r = Admin.SystemParameters.BarcodeIsSubstitute ? DialogResult.Yes : 
                        QUAVORIXMessageBox.Show(Trl.T("Barcode {0} already exist into element {1}.\nDo you want to replace it?\n (If No, a new barcode will be generated)", newBarcode, description),
                        Trl.T("Error"),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    
                    // Yes removes the barcode from its current owner so the caller can reuse the
                    // value; if removal throws, the user chooses between drawing another barcode
                    // and giving up with null.
                    if (r == DialogResult.Yes)
                    {
                        try
                        {
                            bu.RemoveExistingBarcode(newBarcode);
                        }
                        catch (Exception e)
                        {
                            Trace.LogException(e, "Error while deleting old duplicate barcodes", false);
                            // Accepting draws a new barcode and leaves the clashing one where it
                            // was; declining ends the loop and returns null.
                            if (QUAVORIXMessageBox.Show(Trl.T("Error while replacing barcode in database; do you want to try another barcode ?"), Trl.T("Error"),
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                repeat = true;
                            }
                            else
                            {
                                newBarcode = null;
                            }
                        }
                    }
                    else if (r == DialogResult.No)
                    {
                        // No keeps the clashing barcode on its article and loops to draw the next
                        // one.
                        repeat = true;
                    }
                    else
                    {
                        // Cancel, or any other result, abandons allocation and returns null.
                        newBarcode = null;
                    }
                }
            } while (repeat);

            return newBarcode;
        }

        /// <summary>
        /// Any exception is logged; one raised before the barcode is found returns false, which GetNewBarcode reads as "no clash".
        /// </summary>
        public static bool BarcodeAlreadyExists(string barcode, out string articleDuplicatedCodeDescription)
        {
            bool barcodeIsDefined = false;
            articleDuplicatedCodeDescription = "";
            BarcodeUtils bu = new BarcodeUtils(new RemoteDataAccess(Globals.ConnectionParameter));
            try
            {
                if (bu.BarcodeAlreadyExists(barcode))
                {
                    barcodeIsDefined = true;
                    // Looks up the owning article ID, embedding the barcode in the SQL with single
                    // quotes doubled and null treated as empty. If no row comes back, Rows[0]
                    // throws and the catch returns true with an empty description, because the
                    // flag is already set.
                    int article_id = SafeConvert.ToInt32(Globals.SelectDataTable(string.Format("SELECT article_id FROM barcodes WHERE barcode = '{0}'", (barcode ?? "").Replace("'", "''"))).Rows[0]["article_id"]);
                    // The description falls back in this order: short then long translation in the
                    // current language, short then long in the main language, then the article's
                    // own short and long text. Only valid articles match.
                    DbDataTable articlesDt = Globals.SelectTable(new SqlParser(string.Format("SELECT articles.code, COALESCE(los.description, lol.description, lss.description, lsl.description, articles.short_description, articles.description) description"
                    + " FROM articles"
                    + " LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = {0} AND lol.parent_id = articles.id)"
                    + " LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = {0} AND los.parent_id = articles.id)"
                    + " LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = {1} AND lsl.parent_id = articles.id)"
                    + " LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = {1} AND lss.parent_id = articles.id)"
                    + " WHERE articles.is_valid=1 AND articles.ID = {2}"
                    + " ORDER BY articles.code", Globals.CurrentMultilanguageLanguageID, Globals.MainMultilanguageLanguageID, article_id)).ToString());
                    // Produces "code-description"; a null column gives an empty part, so code A12
                    // with no description yields "A12-".
                    articleDuplicatedCodeDescription = articlesDt["code"]?.ToString() + "-" + articlesDt["description"]?.ToString();
                    barcodeIsDefined = true;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return barcodeIsDefined;
        }

        /// <summary>
        /// Checks the signature of all QUAVORIX Assemblies referenced by 
        /// QUAVORIX Admin. If one or more of these Assemblies has an invalid signature
        /// a detailed message will be shown, and the result of the check will be false.
        /// </summary>
        /// <returns>True if all signatures are verified, false otherwise.</returns>
        public static bool ValidateReferencesAssembliesSignatures(out string errorMessage)
        {
            // Only referenced assemblies whose names start with "QUAVORIX." are verified. A failure
            // with an empty message returns false without showing anything.
            if (!Globals.AV.VerifyReferencedAssembliesSignatures(Assembly.GetExecutingAssembly(), out errorMessage, "QUAVORIX."))
            {
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    QUAVORIXMessageBox.Show(errorMessage, Trl.T("Error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
