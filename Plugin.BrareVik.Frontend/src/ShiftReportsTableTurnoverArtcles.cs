/*
 * Builds a report section of turnover from the tables that are currently suspended. AddDataSource
 * creates two empty tables through DataSourceBuilder, deserializes the transaction of every
 * suspended table and lets TransactionMerge add each live article to both a VAT table and an
 * article table. When the database is online it also adds a table of the shop's other tills that
 * have no active queue. Serialize later finds these tables in the same DataSet only by the name
 * constants, splits the rows by group id and writes them as XML, so AddDataSource must have filled
 * the dataset first.
 */
namespace Plugin.BrareVik.Frontend
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using QUAVORIX.FrontEnd.BusinessLogic;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.Serialization;
    using QUAVORIX.FrontEnd.UserInterface.Interfaces;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Utilities;
    using QUAVORIX.Debug;
    using QUAVORIX.Messaging;
    using System.Collections.Specialized;

    /// <summary>
    /// Builder della sezione BrareVikStatTableTurnover (Articles)
    /// </summary>
    public class ShiftReportsTableTurnoverArtcles : IReportSectionBuilder
    {
        //BusinessLogic per logica di business
        private BLogic BL;

        //Traccia il nome della tabella sul datatset
        private const string tblBrareVikStatTableTurnoverArtsVat = "BrareVikStatTableTurnoverArtsVat";
        /// <summary>
        /// The value ends in "Art" although the name ends in "Itm"; AddDataSource names the table
        /// with this constant and Serialize looks it up with it, so both sides stay in step only
        /// while they share the constant.
        /// </summary>
        private const string tblBrareVikStatTableTurnoverArtsItm = "BrareVikStatTableTurnoverArtsArt";
        /// <summary>
        /// Present in the dataset only when AddDataSource ran while the database was online.
        /// </summary>
        private const string tblBrareVikStatTableTurnoverOffTill = "BrareVikStatTableTurnoverOffTill";

        //COSTRUTTORE
        public ShiftReportsTableTurnoverArtcles(BLogic bl)
        {
            BL = bl;
        }

        #region Interfaccia IReportSectionBuilder

        #region AddDataSource
        /// <summary>
        /// Interfaccia che restituisce il dataset che corrisponde all'input parameters "bind" del file .repl
        /// </summary>
        /// <param name="dataset">rappresenta il risultato del report xml da stampare</param>
        /// <param name="reportParameters">contiene i parametri di input (ID,Dates,etc) </param>
        public void AddDataSource(DataSet dataset, ReportInputParameters reportParameters, GenericDbCommand cmd)
        {
            // Any exception below is logged and swallowed. Tables already added to the dataset
            // stay there. If the failure comes before the adds, the dataset gets no article table,
            // and Serialize then writes nothing for this section.
            Trace.TrcFull("BrareVik: TableTurnoverArticles-AddDataSource");
            DataTable tbTransactionVat = null;
            DataTable tbTransactionArt = null;
            try
            {
                tbTransactionVat = null;
                tbTransactionArt = null;

                // The builder's tables start empty; every row comes from the suspended
                // transactions merged below.
                DataSourceBuilder dataSourceBuilder = new DataSourceBuilder(this.BL, cmd);

                tbTransactionVat = dataSourceBuilder.GetTransactionVatDataTable( reportParameters);
                tbTransactionVat.TableName = tblBrareVikStatTableTurnoverArtsVat;

                tbTransactionArt = dataSourceBuilder.GetTransactionArtDataTable( reportParameters);
                tbTransactionArt.TableName = tblBrareVikStatTableTurnoverArtsItm;

                // Lists the suspended tables, then re-reads each one by TableID and BillNum to get
                // its stored transaction data.
                BL.DB.Suspensions.GetSuspendedTables(false, out DbSuspendedTable[] tables);
                ITransactionMerge transactionMerge = new TransactionMerge(BL);
                // Init runs once before the loop, so the same merge object gathers the articles of
                // every table.
                transactionMerge.Init();
                foreach (var table in tables)
                {
                    BL.DB.Suspensions.GetSuspendedTable(table.TableID, table.BillNum, true,
                        out DbSuspendedTable persData);
                    // The transaction is stored as a serialized string. AfterDeserialization links
                    // it back to the business logic before its items are read.
                    var transaction = (Transaction)new Serializator().DeserializeFromString(persData.TransactionData, out var deserializationResult);
                    transaction.AfterDeserialization(BL);
                    foreach (TransArticle it in transaction.GetItems<TransArticle>())
                    {
                        // Deleted and discarded articles add nothing; every other article is added
                        // to both tables, so each kept article counts once in the VAT totals and
                        // once in the article list.
                        if (!it.Deleted && !it.Discarded)
                        {
                                transactionMerge.AppendTransArticleToVat(tbTransactionVat, transaction, it);
                                transactionMerge.AppendTransArticleToArt(tbTransactionArt, transaction, it);
                        }
                    }
                }

                // The till table is built only when online. Offline, GetTillDataSource finds no
                // such table and returns an empty list, so no excluded-till element is written.
                if (BL.DB.Online)
                {
                    var offLineTillCollection = GetOffLineTillCollection();

                    dataset.Tables.Add(offLineTillCollection.Copy());
                }

                // Copies are added, so the dataset holds its own tables, separate from the local
                // ones.
                dataset.Tables.Add(tbTransactionVat.Copy());
                dataset.Tables.Add(tbTransactionArt.Copy());
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Interfaccia che costruisce il file xml di stampa - Funzione molto paramentrica dove vengono settati solo pochi campi da inserire nel file xml di stampa e in piu si nota che in alcuni casi di selezionano specifiche colonne del datatable (tutte nel caso di datatable)
        /// </summary>
        /// <param name="dataset">contiene il dataset</param>
        /// <param name="writer">xml writer per la stampa</param>
        public void Serialize(DataSet dataset, XmlStringWriter writer)
        {
            Trace.TrcFull("BrareVik: TableTurnoverArticles-Serialize");
            // Without the article table there is nothing to print, and no XML at all is written
            // for the section.
            if (dataset.Tables[tblBrareVikStatTableTurnoverArtsItm] != null)
            {
                var tillDataSource = GetTillDataSource(dataset);
                var dataSource = GroupDataSource(dataset);

                // GroupDataSource returns null after any error, and then the section is skipped
                // completely.
                if (dataSource != null)
                {
                    //Valorizzo gli input e creo il file .xml
                    this.SerializeDataSource(dataSource, tillDataSource, writer);
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the enabled tills of the current shop other than this till, then removes those
        /// whose ID appears among the active queues. The remaining IDs become an ID filter for a
        /// second query that returns full till rows.
        /// </summary>
        private DataTable GetOffLineTillCollection()
        {
            var tills = BL.DB.SelectObjectArray<DbTill>(
                $"SELECT * FROM tills where shop_Id = {BL.DB.Shop.ID} AND id != {BL.DB.Till.ID} AND enabled = 1 ORDER BY code", Int32.MaxValue, false);
            // Only the till IDs of the active queues are kept, for the membership check below.
            var tillIds = BL.MSP.ActiveQueues.Select(x => x.TillID).ToList();
            var tillsIdsFilter= new StringCollection();
            tillsIdsFilter.AddRange( tills
                .Where(x=> !tillIds.Contains(x.ID) && x.ID != BL.DB.Till.ID)
                .Select(x=>x.ID.ToString()).ToArray());
            // SqlHelper builds the extra condition for the ID column. It is appended after "1 =
            // 1", so the query stays valid SQL whatever the helper returns.
            var sqlExtraFilter = SqlHelper.GetFilterList(tillsIdsFilter, "ID");
            var dtOffLineTillCollection = BL.DB.ExecuteDataTable($@"SELECT * FROM tills WHERE 1 = 1 {sqlExtraFilter}");
            dtOffLineTillCollection.TableName = tblBrareVikStatTableTurnoverOffTill;
            return dtOffLineTillCollection;
        }

        /// <summary>
        /// Metodo di comodo per trasformare il dataTable contenente le informzioni del till in un'altra lista
        /// </summary>
        /// <param name="dataset">dataset</param>
        /// <returns>un'altra lista</returns>
        private List<TillData> GetTillDataSource(DataSet dataset)
        {
            // Turns the till table into TillData objects for XML serialization. A missing table
            // gives an empty list; an exception gives null.
            Trace.TrcFull("BrareVik: TableTurnoverArticles-GetTillDataSource");
            var output = new List<TillData>();

            try
            {
                DataTable tbDataSource = dataset.Tables[tblBrareVikStatTableTurnoverOffTill];
                if (tbDataSource != null)
                {
                    foreach (DataRow row in tbDataSource.Rows)
                    {
                        // Code is converted to an int, which matches the int type of
                        // TillData.Code.
                        output.Add(new TillData
                        {
                            ID = SafeConvert.ToInt32(row["ID"]),
                            Code = SafeConvert.ToInt32(row["Code"]),
                            Description = SafeConvert.ToString(row["Description"]),
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                output = null;
                Trace.LogException(ex);
            }

            return output;
        }

        #region GroupDataSource
        /// <summary>
        /// Raggruppo il datatable su un altra tipologia di dato con "group by Group_ID"
        /// </summary>
        /// <param name="dataset">contiene il dataset</param>
        /// <returns>output della lista di transazioni raggruppate per group_id</returns>
        private List<ReportData> GroupDataSource(DataSet dataset)
        {
            // Gets every group from the database, collects each group id found in either the VAT
            // or the article table, and builds one ReportData per id with only that group's rows.
            Trace.TrcFull("BrareVik: TableTurnoverArticles-CreateDataSource");
            List<ReportData> output = null;

            try
            {
                DbGroup[] groups = this.BL.DB.SelectObjectArray<DbGroup>("SELECT * FROM groups", int.MaxValue, false);

                DataTable tbDataSourceVat = dataset.Tables[tblBrareVikStatTableTurnoverArtsVat];
                DataTable tbDataSourceArt = dataset.Tables[tblBrareVikStatTableTurnoverArtsItm];
                // Throwing here reaches the catch below, so a missing table makes the method
                // return null and nothing is written.
                if (tbDataSourceVat == null || tbDataSourceArt == null)
                {
                    throw new Exception(QUAVORIX.Translation.Trl.T("Table_Turnover-Articles: DataTables not found"));
                }

                output = new List<ReportData>();

                //Aggiunge le nuove chiavi degli ID (group_id unite) tra le due tabelle correnti.
                var vatGroupIDs = tbDataSourceVat.AsDataRowList().Select(row => SafeConvert.ToInt32(row["GROUP_ID"])).Distinct();
                // The rows are read through "GROUP_ID" while the builder names the column
                // "group_id". This works because DataTable column lookup falls back to a
                // case-insensitive match.
                var articleGroupIDs = tbDataSourceArt.AsDataRowList().Select(row => SafeConvert.ToInt32(row["GROUP_ID"])).Distinct();
                // Concat then Distinct gives each id once. For example, VAT rows with groups 3, 3,
                // 5 and article rows with 5, 7 yield one entry each for 3, 5 and 7. A group that
                // has only VAT rows or only article rows still gets an entry, with an empty table
                // on the other side.
                foreach (var groupID in vatGroupIDs.Concat(articleGroupIDs).Distinct())
                {
                    // An id that matches no database group gets a new DbGroup (see the ReportData
                    // constructor), so r.Group is never null later.
                    ReportData reportdata = new ReportData(
                        groups.Where(g => g.ID == groupID).FirstOrDefault());

                    // Clone copies only the columns. ImportRow then copies the matching rows into
                    // it, leaving the source table unchanged.
                    reportdata.RowVat = tbDataSourceVat.Clone();
                    foreach (DataRow dataRow in tbDataSourceVat.AsDataRowList().Where(dataRow => groupID == SafeConvert.ToInt32(dataRow["GROUP_ID"])))
                    {
                        reportdata.RowVat.ImportRow(dataRow);
                    }
                    reportdata.RowArt = tbDataSourceArt.Clone();
                    foreach (DataRow dataRow in tbDataSourceArt.AsDataRowList().Where(dataRow => groupID == SafeConvert.ToInt32(dataRow["GROUP_ID"])))
                    {
                        reportdata.RowArt.ImportRow(dataRow);
                    }
                    output.Add(reportdata);
                }
            }
            catch (Exception ex)
            {
                output = null;
                Trace.LogException(ex);
            }

            return output;
        }
        #endregion

        #region SerializeDataSource
        /// <summary>
        /// Costruisco il file .xml di stampa da inserite sula stampa
        /// </summary>
        /// <param name="dataSource">contiene i dati raggruppati per gruppo</param>
        /// <param name="writer">xml writer di stampa</param>
        private void SerializeDataSource(List<ReportData> dataSource, List<TillData> offlineTills, XmlStringWriter writer)
        {
            // Writes one Table-Turnover-articles element holding the excluded tills, followed by
            // one group element per ReportData. The outer finally closes the main element even
            // when something inside fails.
            Trace.TrcFull("BrareVik: TableTurnoverArticles-Write on xml");

            try
            {
                // The key is the XML element name and the value is the source column. Several keys
                // use hyphens, such as "taxes-included", while the columns use underscores.
                Dictionary<string, string> vatFields = new Dictionary<string, string>
                {
                    {"vat_percent", "vat_percent"},
                    {"taxes-included", "taxes_included"},
                    {"net_amount", "net_amount"},
                    {"gross_amount", "gross_amount"},
                    {"vat_amount", "vat_amount"},

                    {"net_amount-negative", "net_amount_negative"},
                    {"gross_amount-negative", "gross_amount_negative"},
                    {"vat_amount-negative", "vat_amount_negative"}
                };

                // Gives the article elements the same VAT percent, taxes-included and net amount
                // fields as the VAT elements, alongside the article's own fields.
                Dictionary<string, string> artFields = new Dictionary<string, string>
                {
                    {"code", "article_code"},
                    {"description", "article_description"},
                    {"type", "article_type"},
                    {"not_printed", "not_printed"},
                    {"qty_weight", "qty_weight"},
                    {"qty_weight_negative", "qty_weight_negative"},
                    {"measure_unit_description", "measure_unit_description"},
                    {"qty", "qty"},
                    {"amount", "amount"},
                    {"amount_negative", "amount_negative"},
                    {"discount", "discount"},
                    {"promotion_discount", "promotion_discount"},
                    {"vat_id", "vat_id"},
                    {"menu_code", "menu_code"},
                    {"menu_description", "menu_description"},
                    {"taxable_amount", "taxable_amount"},
                    {"service_amount", "service_amount"},
                    {"vat_percent", "vat_percent"},
                    {"taxes-included", "taxes_included"},
                    {"net-amount", "net_amount"}
                };

                //Start contenitore xml principale
                writer.WriteStartElement("Table-Turnover-articles");

                var offLineTillCount = offlineTills.Count();
                if (offLineTillCount > 0)
                {
                    // The till list is serialized as a whole with XmlSerializer, not field by
                    // field like the group rows.
                    this.WriteXmlElement<TillData>("excluded-till", offlineTills, writer);
                }

                foreach (var r in dataSource)
                {
                    // Each group has its own try/finally. A failure in one group is logged, its
                    // group element is still closed, and the next group is written.
                    try
                    {
                        //Start contenitore Group
                        writer.WriteStartElement("group");

                        // Code and description come from the database group. For an id with no
                        // database group they are the values of a default DbGroup.
                        writer.WriteElement("code", r.Group.Code);

                        writer.WriteElement("description", r.Group.Description);

                        // Writes one vat element per VAT row of the group, then one article
                        // element per article row.
                        WriteXmlElement("vat", vatFields, r.RowVat, writer);
                        WriteXmlElement("article", artFields, r.RowArt, writer);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                    finally
                    {
                        writer.WriteEndElement();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one element per row, with one child per dictionary entry holding the value of the
        /// mapped column.
        /// </summary>
        private void WriteXmlElement(String elementName, Dictionary<string, string> fieldDictionary, DataTable dataTable, XmlStringWriter writer)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                try
                {
                    //Start contenitore articolo
                    writer.WriteStartElement(elementName);

                    foreach (KeyValuePair<string, string> item in fieldDictionary)
                        writer.WriteElement(item.Key, row[item.Value]);
                }
                catch (Exception)
                {
                    // When a field fails, the rest of that row is skipped. The finally block still
                    // closes the row's element, so the next row starts at the right level.
                    continue;
                }
                finally
                {
                    //End contenitore articolo
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Serializes the whole collection through a separate string buffer, then copies the
        /// resulting nodes into the main writer, so the list sits inside the current element. Any
        /// exception is swallowed.
        /// </summary>
        private void WriteXmlElement<T>(String elementName, IEnumerable<T> collection, XmlStringWriter writer) where T : new()
        {
            try
            {
                // The serializer is built for the collection's runtime type, with elementName as
                // the root. For a List<TillData>, each till becomes a TillData element holding
                // till-code and till-description.
                var serializer = new XmlSerializer(collection.GetType(), new XmlRootAttribute(elementName));
                var ns = new XmlSerializerNamespaces();
                // An empty prefix mapped to an empty namespace keeps XmlSerializer from adding its
                // default xsi and xsd namespace declarations to the root.
                ns.Add(string.Empty, string.Empty);
                using (var stringWriter = new StringWriter())
                {
                    // Leaving out the XML declaration lets the fragment be embedded inside the
                    // main document.
                    XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, OmitXmlDeclaration = true };
                    using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        serializer.Serialize(xmlWriter, collection, ns);
                    }
                    // Reads the serialized text back, so its nodes can be written into the main
                    // writer.
                    var xmlReader = XmlReader.Create(new StringReader(stringWriter.ToString()));
                    writer.WriteNode(xmlReader, true);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #endregion

        #region MODEL
        /// <summary>
        /// Contenitore dei dati col dataTable rieghe articoli e rieghe vat
        /// </summary>
        private class ReportData
        {
            /// <summary>
            /// Never null after construction; an unknown group id gets a default DbGroup.
            /// </summary>
            public DbGroup Group { get; set; }
            /// <summary>
            /// Same columns as the source VAT table, holding only this group's rows;
            /// GroupDataSource fills it after construction.
            /// </summary>
            public DataTable RowVat { get; set; }
            public DataTable RowArt { get; set; }

            public ReportData(DbGroup group)
            {
                this.Group = group == null ? new DbGroup() : group;
                this.RowVat = null;
                this.RowArt = null;
            }
        }

        /// <summary>
        /// ID is left out of the XML, so each till appears only as till-code and till-description.
        /// </summary>
        public class TillData
        {
            [XmlIgnore]
            public int ID { get; set; }

            [XmlElement(ElementName = "till-code")]
            public int Code { get; set; }

            [XmlElement(ElementName = "till-description")]
            public string Description { get; set; }
        }
        #endregion
    }





}
