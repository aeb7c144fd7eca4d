using System;
using System.Collections;
using System.Collections.Generic;

namespace QUAVORIX.Core.DataClasses
{
	public class DbSuspendedTable : LocalDBClassBase
	{
		//============================================================================

		/// <summary>
		/// PErsitent GUID
		/// </summary>
		public string GUID;

		/// <summary>
		/// TableID
		/// </summary>

		public int TableID;

		/// <summary>
		/// Bill Num
		/// </summary>

		public int BillNum;

		/// <summary>
		/// Date and time of the database entry creation of the suspended table
		/// </summary>

		public DateTime CreationTimestamp;

		/// <summary>
		/// Till ID of the creation database entry creation of the suspended table
		/// </summary>

		public int CreationTillID;

		/// <summary>
		/// OperatorID of the creation of the suspended table
		/// </summary>

		public int CreationOperatorID;

		/// <summary>
		/// Date and time of the database last modification of the suspended table
		/// </summary>

		public DateTime LastOperationTimestamp;

		/// <summary>
		/// Till ID of the last modification of the suspended table
		/// </summary>

		public int LastOperationTillID;

		/// <summary>
		/// OperatorID of the last modification of the suspended table
		/// </summary>

		public int LastOperationOperatorID;

		/// <summary>
		/// Date and time of lock on the suspended table
		/// </summary>

		public DateTime LockTimestamp;

		/// <summary>
		/// Till ID that lock the suspended table
		/// </summary>

		public int LockTillID;

		/// <summary>
		/// OperatorID that lock the suspended table
		/// </summary>

		public int LockOperatorID;

		/// <summary>
		/// List of OperatorIDs, other than LockOperatorID and CreationOperatorID, owning this table.
		/// </summary>

		public List<int> AdditionalOperatorIDs = new List<int>();

		/// <summary>
		/// List of TableGroupIDs, other than LockOperatorID and CreationOperatorID, owning this table.
		/// </summary>

		public List<int> AdditionalTableGroupIDs = new List<int>();

		/// <summary>
		/// Determines if the table has been closed on its first subtotal calculation.
		/// </summary>

		public bool ConfirmClosing;

		/// <summary>
		/// number of guets in the table
		/// </summary>

		public int GuestsNum;

		/// <summary>
		/// subtotal of the table
		/// </summary>

		public decimal Subtotal;

		/// <summary>
		/// Promoted subtotal
		/// </summary>

		public decimal PromotedSubtotal;

		/// <summary>
		/// Synchronization errors
		/// </summary>

		public enum SyncErrors
		{
			/// <summary>
			/// Ok is 0, so a new table starts with no synchronization error.
			/// </summary>
			Ok =               0,
			BillNumChanged =   1,
			DeletedLocallyModifiedCentrally =   2,
			DeletedCentrallyModifiedLocally =   3,
			TABLENUMBERCHANGED = 4,
			CLOSEDINOTHERPLACE = 5,
			None = Ok,
		}

		/// <summary>
		/// Gets the synchronization error
		/// </summary>

		public SyncErrors SyncError;

		/// <summary>
		/// Snapshot of all informations of the table in TransactionSerializer format
		/// </summary>

		public string TransactionData;

		/// <summary>
		/// CRC32 of the online XMLData
		/// </summary>

		[NonSerialized]
		public long OnlineCrc = -1;

		/// <summary>
		/// CRC32 of the offline XMLData
		/// </summary>

		[NonSerialized]
		public long OfflineCrc = -1;

		/// <summary>
		/// Returns true if the table has been modified in offline mode
		/// </summary>

		public bool ModifiedOffline
		{
			// The offline CRC starts at -1, so any other value, including zero, marks the table as
			// modified offline.
			get { return OfflineCrc!=-1;}
		}

		/// <summary>
		/// Returns the crc of the online (current) data
		/// </summary>

		public long DataCrc
		{
			// Returns the offline CRC when there is one and the online CRC otherwise; both start
			// at -1.
			get { if (ModifiedOffline)
					{
						// returns offline CRC
						return OfflineCrc;
					}
					else
					{
						return OnlineCrc;
					}}
		}

		/// <summary>
		/// Stores the information about the customer associated to the table
		/// </summary>

		public class CustomerInformationStruct
		{
			public int ID;
			public string CardNumber;
			public string Description;
		}

		/// <summary>
		/// The storage for customer information struct
		/// </summary>

		public CustomerInformationStruct CustomerInformation;

		/// <summary>
		/// Gets or sets the custom information
		/// </summary>

		[NonSerialized]
		public Hashtable CustomInformation = new Hashtable();

		/// <summary>
		/// Prepints of the user
		/// </summary>

		public int PreprintCount;

		/// <summary>
		/// Gets or sets the temporary customer description
		/// </summary>

		public string TemporaryDescription;

		/// <summary>
		/// Current pending printjobs
		/// </summary>

		public bool HasPendingPrintjob;

		/// <summary>
		/// Dish to be served
		/// </summary>

		public bool DishToBeServed;

		/// <summary>
		/// Number of articles ordered at this table
		/// </summary>

		public int ArticlesCount;

		/// <summary>
		/// Date to remove this suspended table.
		/// 
		/// The suspended table is removed only if:
		///  Remove date is set
		///  AND Remove date is in the past    
		///  AND Last operation date < Remove date
		/// </summary>

		public DateTime? DeleteDate;

		//=============================================================
		//
		
		/// <summary>
		/// Returns the string representation of the object
		/// </summary>

		public override string ToString()
		{
			// Uses the effective DataCrc, so the text shows the offline CRC once the table has
			// been modified offline.
			return string.Format("TableID={0} BillNum={1} GUID={2} DataCrc={3}",
				TableID,
				BillNum,
				GUID,
				DataCrc
			);
		}

		//============================================================================

		/// <summary>
		/// Joined tableIDs
		/// </summary>

		public List<int> JoinedTableIDs = new List<int>();
	}
}
