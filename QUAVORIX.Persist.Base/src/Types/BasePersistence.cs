using System;
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.Persist.Base.Types
{

    /// <summary>
    /// This class represents the common properties for all documents towards any Persistence Layer.
    /// This class should be inherited by all Document Types used in Each DB Layer.
    /// Note that the Properties are virtual so that the Persistence Layer can override them when needed.
    /// </summary>
    public class BasePersistence : IDocument
    {
        /// <summary>
        /// Virtual so a concrete storage layer can override mapping or attributes for these fields.
        /// </summary>
        public virtual string Id { get; set; }
        public virtual string Rev { get; set; }
        public virtual bool CouchDeleted { get; set; }
        public virtual int? ShopId { get; set; }
        public virtual int? TillId { get; set; }
        public virtual int? OperatorId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public virtual DateTime OperationDate { get; set; }
    }
}
