/*
 * Represents the restaurant table a transaction is attached to: the suspended-table record plus
 * the table and hall looked up from it. It exposes these through ITable and builds a description
 * from the hall, table, bill and guest count. It serializes to the transaction XML and to the
 * printer XML, each time writing its own element before handing over to the base TransItem
 * serializer. The printer output also carries the owning transaction's origin and destination
 * tables when they are set.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransTable : TransItem, ITable
    {
        public DbSuspendedTable Data;
        public DbTable Table;
        public DbHall Hall;

        /// <summary>
        /// ITable reads the public fields directly, so reassigning them changes what ITable callers
        /// see.
        /// </summary>
        DbSuspendedTable ITable.Data => Data;

        DbTable ITable.Table => Table;

        public override string GetDescription(BLogic bl)
        {
            // A negative guest count leaves out the guests part, for example "Hall 1/ Table 5/
            // Bill 2".
            if (OwnerTransaction.GuestsNum >= 0)
                return Translation.Trl.T("Hall {0}/ Table {1}/ Bill {2}/ Guests {3}", Hall.Code, Table.Code, Data.BillNum, OwnerTransaction.GuestsNum);
            else
                return Translation.Trl.T("Hall {0}/ Table {1}/ Bill {2}", Hall.Code, Table.Code, Data.BillNum);
        }

        public TransTable()
        {
            // Every construction path sets the item type, because the other constructor chains to
            // this one.
            ItemType = ItemTypes.TransTable;
        }

        /// <summary>
        /// Table and hall are looked up from the suspended table; Table stays null when the table
        /// is unknown.
        /// </summary>
        public TransTable(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl, Transaction owner, DbSuspendedTable data)
            : this()
        {
            // The lookups below read data.TableID, so data must not be null.
            Init(itemID, tillID, dbOperator, creationTillID);
            Owner = owner;
            Data = data;
            Table = bl.DB.GetTableByID(data.TableID);
            Hall = Table == null ? null : bl.DB.GetHallByID(Table.HallID);
        }

        /// <summary>
        /// Freezing has no effect on a table item.
        /// </summary>
        public override void SetFrozen(bool value)
        {

        }

		/// <summary>
		/// Writes trans_tables with the hall and table codes, the bill number, the opening time,
		/// the creating operator and PM's additions, and closes it before the base item writes its
		/// own output.
		/// </summary>
		public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
		{
			writer.WriteStartElement("trans_tables");
			writer.WriteField("hall_num", Hall.Code);
			writer.WriteField("table_num", Table.Code);
			writer.WriteField("bill_num", Data.BillNum);
			writer.WriteField("opening_time", Data.CreationTimestamp);
			writer.WriteField("operator_id", Data.CreationOperatorID);
            bl.PM.SerializeToDbTransItemInElement(writer, this);
            writer.WriteEndElement(); // "trans_tables"

			base.SerializeToDB(bl, writer);
		}

		public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            writer.WriteStartElement("table");
            writer.WriteElement("code", Table.Code);
            writer.WriteElement("description", Table.Description);

            writer.WriteElement("hall-code", Hall.Code);
            writer.WriteElement("hall-description", Hall.Description);

            writer.WriteElement("bill-num", Data.BillNum);

            // A storno with a negative guest count writes the raw value; otherwise the overload
            // taking -1 is used.
            if (base.OwnerTransaction.DeleteType.IsStorno() && base.OwnerTransaction.GuestsNum < 0)
            {
                writer.WriteElement("guests", base.OwnerTransaction.GuestsNum);
            }
            else
            {
                writer.WriteElement("guests", base.OwnerTransaction.GuestsNum, -1);
            }

            writer.WriteElement("opening_time", Data.CreationTimestamp);

            // Writes both the operator who opened the table and the last one who worked on it,
            // under owner and last-operation-operator.
            writer.AddOperatorInfo(bl.DB, Data.CreationOperatorID, "owner");
            writer.AddOperatorInfo(bl.DB, Data.LastOperationOperatorID, "last-operation-operator");

            // The origin and destination blocks share one layout: table, hall, bill, opening time
            // and both operators.
            if (base.OwnerTransaction.OriginTable != null)
            {
                writer.WriteStartElement("origin-table");
                writer.WriteElement("code", base.OwnerTransaction.OriginTable.Table.Code);
                writer.WriteElement("description", base.OwnerTransaction.OriginTable.Table.Description);

                writer.WriteElement("hall-code", base.OwnerTransaction.OriginTable.Hall.Code);
                writer.WriteElement("hall-description", base.OwnerTransaction.OriginTable.Hall.Description);

                writer.WriteElement("bill-num", base.OwnerTransaction.OriginTable.Data.BillNum);
                writer.WriteElement("opening_time", base.OwnerTransaction.OriginTable.Data.CreationTimestamp);

                writer.AddOperatorInfo(bl.DB, base.OwnerTransaction.OriginTable.Data.CreationOperatorID, "owner");
                writer.AddOperatorInfo(bl.DB, base.OwnerTransaction.OriginTable.Data.LastOperationOperatorID, "last-operation-operator");

                writer.WriteEndElement();
            };

            Transaction ownerTransaction = base.OwnerTransaction;

            if (ownerTransaction.DestinationTable != null)
            {
                writer.WriteStartElement("destination-table");
                writer.WriteElement("code", ownerTransaction.DestinationTable.Table.Code);
                writer.WriteElement("description", ownerTransaction.DestinationTable.Table.Description);

                writer.WriteElement("hall-code", ownerTransaction.DestinationTable.Hall.Code);
                writer.WriteElement("hall-description", ownerTransaction.DestinationTable.Hall.Description);

                writer.WriteElement("bill-num", ownerTransaction.DestinationTable.Data.BillNum);
                writer.WriteElement("opening_time", ownerTransaction.DestinationTable.Data.CreationTimestamp);

                writer.AddOperatorInfo(bl.DB, ownerTransaction.DestinationTable.Data.CreationOperatorID, "owner");
                writer.AddOperatorInfo(bl.DB, ownerTransaction.DestinationTable.Data.LastOperationOperatorID, "last-operation-operator");

                writer.WriteEndElement();
            }

            // PM's additions go inside the table element, before it is closed.
            bl.PM.SerializeToPrinterTransItemInElement(writer, this);

            writer.WriteEndElement();

			base.SerializeToPrinter(bl, writer);
		}
    }
}
