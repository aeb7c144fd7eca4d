namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies
{
    using System;
    using QUAVORIX.Core.DataClasses;

    /// <summary>Exception class that is thrown when improper subsidy passes are given.</summary>
    public class SubsidyException : ApplicationException
    {
        /// <summary>The subsidy discount transaction that raised the exception.</summary>
        public DbSubsidy Subsidy;

        /// <summary>Initializes a new instance of the SubsidyException class.</summary>
        /// <param name="mySubsidy">Subsidy passes that caused the exception.</param>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Reference to the inner exception.</param>
        public SubsidyException(DbSubsidy mySubsidy, string message, Exception innerException): base(message, innerException)
        {
            // Stored as given; a null subsidy is kept as null.
            Subsidy = mySubsidy;
        }

        /// <summary>Initializes a new instance of the SubsidyException class.</summary>
        /// <param name="mySubsidy">Subsidy passes that caused the exception.</param>
        /// <param name="message">Error message.</param>
        public SubsidyException(DbSubsidy mySubsidy, string message): base(message)
        {
            Subsidy = mySubsidy;
        }
    }
}
