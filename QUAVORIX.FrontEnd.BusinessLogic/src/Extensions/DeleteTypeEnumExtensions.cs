/*
 * Answers questions about a delete type, such as whether it is a storno or a resume and which
 * edits it allows, by reading the PropertiesAttribute on the matching enum member. GetFields finds
 * the attribute by reflection and caches it per value in a concurrent dictionary shared by all
 * callers. A member without the attribute gets an all-None attribute, so every predicate then sees
 * None. The old-transaction permission and the fiscal conversion read the enum directly, without
 * the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
    public static class DeleteTypeEnumExtensions
    {
        /// <summary>
        /// Filled lazily by GetFields and never cleared, so reflection runs about once per value;
        /// two callers missing at the same moment may both compute it.
        /// </summary>
        private static ConcurrentDictionary<TransactionResumeData.DeleteTypes, DeleteResumeTransaction.PropertiesAttribute> Mapping { get; }

        static DeleteTypeEnumExtensions()
        {
            Mapping = new ConcurrentDictionary<TransactionResumeData.DeleteTypes, DeleteResumeTransaction.PropertiesAttribute>();
        }

        private static void GetFields(this TransactionResumeData.DeleteTypes value, out DeleteResumeTransaction.PropertiesAttribute.ResumeTrsType resumeTrsType, out DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType modifyTrsType, out DeleteResumeTransaction.PropertiesAttribute.StornoTrsType stornoTrsType)
        {
            if (!DeleteTypeEnumExtensions.Mapping.TryGetValue(value, out var properties))
            {
                // Default used when the member has no attribute, or when the value has no named
                // member (GetField then returns null): all three kinds are None.
                properties = new DeleteResumeTransaction.PropertiesAttribute(DeleteResumeTransaction.PropertiesAttribute.ResumeTrsType.None, DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType.None, DeleteResumeTransaction.PropertiesAttribute.StornoTrsType.None);
                FieldInfo field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    DeleteResumeTransaction.PropertiesAttribute propertiesAttribute = Attribute.GetCustomAttribute(field, typeof(DeleteResumeTransaction.PropertiesAttribute)) as DeleteResumeTransaction.PropertiesAttribute;
                    if (propertiesAttribute != null)
                    {
                        properties = propertiesAttribute;
                    }
                }
                // If another caller stored the entry first, TryAdd keeps that entry and this call
                // still uses its own equivalent copy.
                DeleteTypeEnumExtensions.Mapping.TryAdd(value, properties);
            }
            resumeTrsType = properties.ResumeType;
            modifyTrsType = properties.ModifyType;
            stornoTrsType = properties.StornoType;
        }

        public static bool IsStorno(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var _, out var _, out var stornoTrsType);
            // Any storno kind counts here, Partial included; IsPartialStorno narrows the test to
            // Partial alone.
            return stornoTrsType != DeleteResumeTransaction.PropertiesAttribute.StornoTrsType.None;
        }

        public static bool IsPartialStorno(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var _, out var _, out var stornoTrsType);
            return stornoTrsType == DeleteResumeTransaction.PropertiesAttribute.StornoTrsType.Partial;
        }

        /// <summary>
        /// The fiscal devices' member of the same name (their enum has no None and fewer
        /// members); a type they do not know throws.
        /// </summary>
        public static QUAVORIX.FrontEnd.Devices.SharedInterfaces.DeleteOperationsFiscalManagement.DeleteTypes ToFiscalDeleteType(this TransactionResumeData.DeleteTypes value)
        {
            // An unnamed numeric value becomes its digits, which Enum.Parse accepts as the same
            // number even if the target enum defines no such member.
            return (QUAVORIX.FrontEnd.Devices.SharedInterfaces.DeleteOperationsFiscalManagement.DeleteTypes)Enum.Parse(typeof(QUAVORIX.FrontEnd.Devices.SharedInterfaces.DeleteOperationsFiscalManagement.DeleteTypes), value.ToString());
        }

        public static bool IsResume(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var resumeTrsType, out var _, out var _);
            return resumeTrsType != DeleteResumeTransaction.PropertiesAttribute.ResumeTrsType.None;
        }

        public static bool IsResumeAsStorno(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var resumeTrsType, out var _, out var _);
            return resumeTrsType == DeleteResumeTransaction.PropertiesAttribute.ResumeTrsType.AsStorno;
        }

        public static bool IsStornoNotToBeResumed(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var resumeTrsType, out var _, out var stornoTrsType);
            // True for a storno that is not followed by a resume: some storno kind is set and the
            // resume kind is None.
            return stornoTrsType != DeleteResumeTransaction.PropertiesAttribute.StornoTrsType.None && resumeTrsType == DeleteResumeTransaction.PropertiesAttribute.ResumeTrsType.None;
        }

        public static bool IsResumeAsOriginal(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var resumeTrsType, out var _, out var _);
            return resumeTrsType == DeleteResumeTransaction.PropertiesAttribute.ResumeTrsType.AsOriginal;
        }

        public static bool IsAllowModifyOnlyPayments(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var _, out var modifyTrsType, out var _);
            return modifyTrsType == DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType.OnlyPayments;
        }

        public static bool IsAllowModifyOnlyQuantitiesAndPayments(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var _, out var modifyTrsType, out var _);
            return modifyTrsType == DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType.OnlyQuantitiesAndPayments;
        }

        public static bool IsAllowAddItems(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var _, out var modifyTrsType, out var _);
            // The None delete type may always add items whatever its attribute says; any other
            // value needs ModifyType AddItems.
            return value == TransactionResumeData.DeleteTypes.None || modifyTrsType == DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType.AddItems;
        }

        public static bool IsDenyAddItems(this TransactionResumeData.DeleteTypes value)
        {
            value.GetFields(out var _, out var modifyTrsType, out var _);
            // This is not the inverse of IsAllowAddItems. OnlyPayments gives false from both, and
            // the value None gives true from both whenever its ModifyType is None.
            return modifyTrsType == DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType.None || modifyTrsType == DeleteResumeTransaction.PropertiesAttribute.ModifyTrsType.OnlyQuantitiesAndPayments;
        }

        public static string GetOldTransactionsPermission(this TransactionResumeData.DeleteTypes value)
        {
            // Reads PermissionOldTrsAttribute without caching. It falls back to
            // StornoPrevTransaction when the value has no named member or the member has no such
            // attribute.
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return "StornoPrevTransaction";
            }

            DeleteResumeTransaction.PermissionOldTrsAttribute permissionStringAttribute = Attribute.GetCustomAttribute(field, typeof(DeleteResumeTransaction.PermissionOldTrsAttribute)) as DeleteResumeTransaction.PermissionOldTrsAttribute;
            if (permissionStringAttribute != null)
            {
                return permissionStringAttribute.PermissionOldTrs;
            }

            return "StornoPrevTransaction";
        }
    }
}
