using System;


namespace QUAVORIX.FrontEnd.BusinessLogic.DeleteResumeTransaction
{
    /// <summary>
    /// Placed on a field to state how a stored sale may be resumed, modified and cancelled.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class PropertiesAttribute : Attribute
    {
        /// <summary>
        /// after change status reload the transaction 
        /// as it is or change all item refund quantity to 0
        /// </summary>
        public enum ResumeTrsType
        {
            AsOriginal,
            AsStorno,
            None
        }

        public enum ModifyTrsType
        {
            /// <summary>
            /// Resuming allows changing only the payments.
            /// </summary>
            OnlyPayments,
            /// <summary>
            /// Only the items already in the transaction
            /// you cannot add or remove any item
            /// but you can change payments
            /// </summary>
            OnlyQuantitiesAndPayments,
            /// <summary>
            /// You can also add new items to the transaction
            /// </summary>
            AddItems,
            /// <summary>
            /// You cannot resume the transaction
            /// </summary>
            None
        }

        public enum StornoTrsType
        {
            /// <summary>
            /// Cancels the whole sale.
            /// </summary>
            Full,
            /// <summary>
            /// The stored procedure will not update the transaction
            /// quantities and will store an additional RefundTransaction
            /// with only a subset of TransItems
            /// </summary>
            Partial, 
            //For trainingmode and less than the storno threshold 
            None,
        }


        public ModifyTrsType ModifyType{ get; }

        public ResumeTrsType ResumeType{ get; }

        public StornoTrsType StornoType { get; }

        public PropertiesAttribute(ResumeTrsType resumeType, ModifyTrsType modifyType, StornoTrsType stornoType)
        {
            ModifyType = modifyType;
            ResumeType = resumeType;
            StornoType = stornoType;
        }

        /// <summary>
        /// Without a storno type, the sale cannot be cancelled (None).
        /// </summary>
        public PropertiesAttribute(ResumeTrsType resumeType, ModifyTrsType modifyType)
        {
            ModifyType = modifyType;
            ResumeType = resumeType;
            StornoType = StornoTrsType.None;
        }

        /// <summary>
        /// With only a storno type, the sale cannot be resumed or modified (both None).
        /// </summary>
        public PropertiesAttribute(StornoTrsType stornoType)
        {
            ModifyType = ModifyTrsType.None;
            ResumeType = ResumeTrsType.None;
            StornoType = stornoType;
        }

    }
}
