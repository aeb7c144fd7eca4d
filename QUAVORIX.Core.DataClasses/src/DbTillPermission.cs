/*
 * Maps one till_permissions row, which allows or denies a till function for a permission profile,
 * and declares the function names as string constants. A row is identified by its profile id and
 * function name rather than by ID, and Allowed carries the answer for that pair. The constants are
 * C# const strings, so their values are copied into each assembly that uses them at compile time.
 * Changing a value therefore needs a rebuild of those assemblies, and the new value no longer
 * matches rows already stored under the old one.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Five fields carry DbField and are columns of a row; the constants below carry none and
	/// belong to the type, not to any row.
	/// </summary>
	[DbTableAttribute("till_permissions")]
	[SerializationMap("DbTillPermission-1ab7e288-c3c4-4fc9-8343-af5af5e6b1c3")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillPermission")]
	public class DbTillPermission : LocalDBClassBase
	{
		/// <summary>
		/// Row id. It is not part of the unique key.
		/// </summary>
		[DbField("id")]
		public int ID;
		/// <summary>
		/// Stored in permission_profile_id. It forms the unique key together with FunctionName.
		/// </summary>
		[DbField("permission_profile_id", IsUniqueKeyMember = true)]
		public int PermissionGroupID;
		/// <summary>
		/// Holds one of the string values declared below and is the second half of the unique key.
		/// </summary>
		[DbField("function_name", IsUniqueKeyMember = true)]
		public string FunctionName;
		/// <summary>
		/// true allows the function for the profile and false denies it.
		/// </summary>
		[DbField("permission")]
		public Boolean Allowed;
		/// <summary>
		/// Marked Nullable but held in a plain int with no NullValue given, so no sentinel for a
		/// null column is declared on this field.
		/// </summary>
		[DbField("max_occurrences", Nullable = true)]
		public int MaxOccurrences;

		/// <summary>
		/// The string values, not the member names, are the function names. Several differ from
		/// their member, for example PermCloseShift is "CloseTill" and PermDrawerCountOtherOperator
		/// is "OtherOperatorCount". Search by value when tracing a permission.
		/// </summary>
		public const string PermLogonAllowed = "Login";
		public const string PermCancel = "Cancel";
		/// <summary>
		/// The value reverses the member's word order, so search for CancelSuspended rather than
		/// SuspendedCancel.
		/// </summary>
		public const string PermSuspendedCancel = "CancelSuspended";
		/// <summary>
		/// DeleteItem, DeleteSuspendedItem and DeleteLastItem are three distinct values, so each
		/// needs its own row for a profile.
		/// </summary>
		public const string PermDeleteItem = "DeleteItem";
		public const string PermDeleteSuspendedItem = "DeleteSuspendedItem";
		/// <summary>
		/// The member says OnlyLast but the value is DeleteLastItem; the void variant below follows
		/// the same pattern and is stored as VoidLastItem.
		/// </summary>
		public const string PermDeleteOnlyLastItem = "DeleteLastItem";
		public const string PermVoidArticle = "VoidArticle";
		public const string PermVoidOnlyLastItem = "VoidLastItem";
		public const string PermVoidSuspendedItem = "VoidSuspendedItem";
		public const string PermChangeCourseSuspendedItem = "ChangeCourseSuspendedItem";
		public const string PermOfferArticle = "OfferArticle";
		public const string PermOfferTransaction = "OfferTransaction";
		public const string PermDiscardArticle = "DiscardArticle";
		public const string PermDiscardTransaction = "DiscardTransaction";
		public const string PermNegativeArticle = "NegativeArticle";
		/// <summary>
		/// Has the same value as PermChangePrice, so both constants name one function.
		/// </summary>
		public const string PermPrice = "ChangePrice";
		/// <summary>
		/// PermService and PermQuantity drop the Change prefix that their values ChangeService and
		/// ChangeQuantity carry.
		/// </summary>
		public const string PermService = "ChangeService";
		public const string PermQuantity = "ChangeQuantity";
		public const string PermCloneMenu = "CloneMenu";
		public const string PermChangeVatRate = "ChangeVatRate";
		public const string PermTaxExemption = "TaxExemption";
		public const string PermDiscount = "Discount";
		/// <summary>
		/// Stored as CardNumberManualInput, which does not read in the same order as the member
		/// name.
		/// </summary>
		public const string PermManualCardInput = "CardNumberManualInput";
		/// <summary>
		/// ChangePricelevel and ChangeCustomerPricelevel are distinct values, and both spell
		/// Pricelevel with a lower-case l.
		/// </summary>
		public const string PermChangePricelevel = "ChangePricelevel";
		public const string PermChangeCustomerPricelevel = "ChangeCustomerPricelevel";
		public const string PermInsertCustomer = "InsertCustomer";
		public const string PermUpdateCustomer = "UpdateCustomer";
		/// <summary>
		/// Unlike the other function names, this value itself begins with "Perm".
		/// </summary>
		public const string PermPreventChangesOnCustomerDietaryFilters = "PermPreventCustomerDietaryFilters";
		/// <summary>
		/// The value GenericFunction shares no word with the member name except Function.
		/// </summary>
		public const string PermFunction = "GenericFunction";
		public const string PermOpenDrawer = "OpenDrawer";
		public const string PermOpenDrawerInTransaction = "OpenDrawerInTransaction";
		public const string PermUseAllDrawers = "UseAllDrawers";
		public const string PermPauseOverride = "PauseOverride";
		public const string PermChangeOperator = "ChangeOperator";
		/// <summary>
		/// Stored as Training.
		/// </summary>
		public const string PermTrainigMode = "Training";
		public const string PermReprintTransaction = "ReprintTransaction";
		/// <summary>
		/// The four preprint values each need their own row; ModifyPreprintTransaction uses
		/// Preprint, while AddArticlePreprintedTransaction and LockPreprintedTransactions use
		/// Preprinted.
		/// </summary>
		public const string PermPreprintTransaction = "PreprintTransaction";
		public const string PermModifyPreprintTransaction = "ModifyPreprintTransaction";
		public const string PermAddArticlePreprintedTransaction = "AddArticlePreprintedTransaction";
		public const string PermLockPreprintedTransactions = "LockPreprintedTransactions";
		/// <summary>
		/// Obsolete with error set to true, so any reference is a compile error rather than a
		/// warning.
		/// </summary>
		[Obsolete("This permission is no longer present in the till-permission list of the admin.", true)]
		public const string PermDeleteTransaction = "DeleteTransaction";
		/// <summary>
		/// Stays usable, while PermDeleteTransaction and PermDeletePrevTransaction around it are
		/// compile errors on any reference.
		/// </summary>
		public const string PermDeleteOtherTransaction = "DeleteOtherTransaction";
		public const string PermChangePayments = "ChangePayments";
		public const string PermResumeTransaction = "ResumeTransaction";
		/// <summary>
		/// The four Storno values combine full or Partial with current or Prev, giving four
		/// separate function names.
		/// </summary>
		public const string PermStornoTransaction = "StornoTransaction";
		public const string PermStornoPartialTransaction = "StornoPartialTransaction";
		public const string PermStornoPrevTransaction = "StornoPrevTransaction";
		public const string PermStornoPartialPrevTransaction = "StornoPartialPrevTransaction";
		public const string PermDeleteResumeMultishop = "DeleteResumeMultishop";
		/// <summary>
		/// The only constant in this list without the Perm prefix, and its value drops the In that
		/// the member name has.
		/// </summary>
		public const string AskShopCodeInDeleteResumeMultishop = "AskShopCodeDeleteResumeMultishop";
		/// <summary>
		/// Obsolete with error set to true, so any reference fails to compile.
		/// </summary>
		[Obsolete("This permission is no longer present in the till-permission list of the admin.", true)]
		public const string PermDeletePrevTransaction = "DeletePrevTransaction";
		public const string PermStornoOtherTillTransaction = "StornoOtherTillTransaction";
		public const string PermBreakTableLock = "BreakTableLock";
		public const string PermUseOtherTable = "UseOtherTable";
		/// <summary>
		/// TransferOwnTablesOwnershipToOp, TransferTableOwnership, AutomaticAcceptTableTransfer
		/// and, further down, BlockTransferTableOwnershipOfOthers are four distinct values, each
		/// with its own row.
		/// </summary>
		public const string PermTransferOwnTablesOwnershipToOp = "TransferOwnTablesOwnershipToOp";
		public const string PermGetTableOwnership = "GetTableOwnership";
		public const string PermMoveTableBill = "MoveTableBill";
		public const string PermAddTableBill = "AddTableBill";
		public const string PermJoinTables = "JoinTables";
		public const string PermAssignOperator = "AssignOperator";
		public const string PermAssignGroup = "AssignGroup";
		public const string PermTransferTableOwnership = "TransferTableOwnership";
		public const string PermAutomaticAcceptTableTransfer = "AutomaticAcceptTableTransfer";
		public const string PermLockTable = "LockTable";
		public const string PermLockTableWithText = "LockTableWithText";
		public const string PermResumeDeletedTable = "ResumeDeletedTable";
		public const string PermTillReport = "TillReport";
		/// <summary>
		/// Shares "ChangePrice" with PermPrice, so a row for one also answers for the other.
		/// </summary>
		public const string PermChangePrice = "ChangePrice";
		public const string PermTransferBalance = "TransferBalance";
		/// <summary>
		/// The value is spelled FiscalManagement, which differs from the member's spelling, so a
		/// search for the value does not find the member name.
		/// </summary>
		public const string PermFiscalMenagement = "FiscalManagement";
		public const string PermCloseShift = "CloseTill";
		public const string PermEndProgram = "EndProgram";
		public const string PermMinimizeProgram = "MinimizeProgram";
		/// <summary>
		/// The drawer-count functions are split between this block and the SaveDrawerCount and
		/// CancelDrawerCount values further down.
		/// </summary>
		public const string PermInitialDrawerCount = "InitialDrawerCount";
		public const string PermFinalDrawerCount = "FinalDrawerCount";
		public const string PermOnlyPrintDrawerCount = "OnlyPrintDrawerCount";
		public const string PermFinalDrawerCountForAnotherShift = "FinalDrawerCountForAnotherShift";
		public const string PermDrawerCountOtherOperator = "OtherOperatorCount";
		public const string PermSetPrintoutType = "SetPrintoutType";
		public const string PermAssignTemporaryTableGroups = "AssignTemporaryTableGroups";
		public const string PermPayTransaction = "PayTransaction";
		public const string PermApproveNewPrice = "ApproveNewPrice";
		/// <summary>
		/// The value begins with Delete where the member begins with Del.
		/// </summary>
		public const string PermDelChangeItemsOfOtherOp = "DeleteChangeItemsOfOtherOp";
		public const string PermGetCustomerLockOnCustomerSuspension = "GetCustomerLockOnCustomerSuspension";
		public const string PermResetVatRate = "ResetVatRate";
		public const string PermRemoveDiscount = "RemoveDiscount";
		public const string PermRemoveManualPromotion = "RemoveManualPromotion";
		public const string PermRemoveTransactionCausal = "RemoveTransactionCausal";
		public const string PermBlockTransferTableOwnershipOfOthers = "BlockTransferTableOwnershipOfOthers";
		public const string PermSaveDrawerCount = "SaveDrawerCount";
		public const string PermCancelDrawerCount = "CancelDrawerCount";
		public const string PermEnableDisableKeys = "EnableDisableKeys";
		public const string PermChangePasswordForAnotherOperator = "ChangePasswordForAnotherOperator";
		public const string PermUnlockLoginForAnotherOperator = "UnlockLoginForAnotherOperator";
		public const string PermMultipleLoginAllowed = "MultipleLoginAllowed";
		/// <summary>
		/// The four Multisplit values and the three PrintMeal values below are separate functions;
		/// PrintMeal alone does not stand for its Fractionate or MoveAmount variants.
		/// </summary>
		public const string PermMultisplitFractionate = "MultisplitFractionate";
		public const string PermMultisplitDivide = "MultisplitDivide";
		public const string PermMultisplitBreakupMenu = "MultisplitBreakupMenu";
		public const string PermMultisplitMoveAmount = "MultisplitMoveAmount";
		public const string PermPrintMeal = "PrintMeal";
		public const string PermPrintMealFractionate = "PrintMealFractionate";
		public const string PermPrintMealMoveAmount = "PrintMealMoveAmount";
		public const string PermQRCodeSetup = "QRCodeSetup";
		public const string PermResumeAllBackgroundAuthorization = "ResumeAllBackgroundAuthorization";
		public const string PermSwapArticleMenu = "SwapArticleMenu";
		/// <summary>
		/// AutoupdateForceVersion, GenerateTillKeys and RemoveTillKeys end the list. A new function
		/// name is added as another const here, with a value that no other constant uses, unless it
		/// is meant to alias one the way PermPrice and PermChangePrice do.
		/// </summary>
		public const string PermAutoupdateForceVersion = "AutoupdateForceVersion";
		public const string PermGenerateTillKeys = "GenerateTillKeys";
		public const string PermRemoveTillKeys = "RemoveTillKeys";
	}
}
