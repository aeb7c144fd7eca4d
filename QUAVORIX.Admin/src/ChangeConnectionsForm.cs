/*
 * Lets an administrator view and edit the server connection settings (protocol, host, port, url)
 * of tills and admin clients, and stores the edits as pending rows in ad_connections_changes.
 * ChargeGrids reads till and admin configuration XML, merges in saved pending changes, and binds a
 * fresh _clientsTable to the grid, whose columns and editors SetupGrid builds once. Because
 * SetupTable ends with AcceptChanges, only rows the user edits afterwards are Modified, and
 * DbController_BeforeUpdate saves exactly those, replacing any earlier change for the same client.
 * Saving and searching both reload through ChargeGrids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class ChangeConnectionsForm : FormBase
    {
        /// <summary>
        /// One enabled till from the tills, shops, locations and regions join, plus the
        /// configuration XML of its matching ad_till_configurations row; SetupTable keeps only
        /// tills that have such a row.
        /// </summary>
        private struct TillStruct
        {
            // Till data model
            public string TillId;
            public string TillCode;
            public string TillDescription;
            public string ShopCode;
            public string ShopDescription;
            public string LocationCode;
            public string LocationDescription;
            public string RegionCode;
            public string region_description;
            public string till_configuration;
        }

        /// <summary>
        /// Rows of ad_till_configurations ordered by till_id; SetupTable matches them to tills by
        /// till_id and reads their configuration_data XML.
        /// </summary>
        private DbDataTable _tillConfigurations;
        /// <summary>
        /// Rows of admin_configuration_log; each one with a terminal name and configuration XML
        /// becomes one admin row per SERVER entry.
        /// </summary>
        private DbDataTable _adminConfigurations;
        /// <summary>
        /// Grid data, rebuilt on each ChargeGrids call; the row states left after AcceptChanges
        /// decide which rows DbController_BeforeUpdate saves.
        /// </summary>
        private DataTable _clientsTable;


        public ChangeConnectionsForm()
        {
            InitializeComponent();
            // The grid reads through bsClientProtocols, so ChargeGrids only has to swap the
            // binding source's DataSource when it builds a new table.
            this.grdControlClients.DataSource = bsClientProtocols;

            ChargeGrids();
        }

        /// <summary>
        /// Anything short of FullAccess on this form, or an operator access level of 9000 or lower,
        /// disables the update action and the whole grid after a warning. For example, level 9000
        /// with FullAccess is blocked, while 9001 with FullAccess is allowed.
        /// </summary>
        private void ChangeConnectionsProtocolsForm_Load(object sender, System.EventArgs e)
        {
            // Permission check
            if (Admin.GetPermission("admin_permissions", "ChangeConnectionsProtocolsForm") != Permissions.FullAccess || Admin.OperatorProfile.AccessLevel <= 9000)
            {
                this.EnableToolbarUpdate = false;

                QUAVORIXMessageBox.Show(Trl.T("WARNING!\nYou do not have the permission to use this feature."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.grdControlClients.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the whole view from the database: both configuration tables are read first
        /// because SetupTable depends on them, then a new table with the fixed schema is filled and
        /// bound. The bound table is replaced rather than cleared, so any unsaved edits are dropped
        /// on every call.
        /// </summary>
        private void ChargeGrids()
        {
            // Get Cndigurations Tills data
            string sqlTillConfigurations = "SELECT * FROM ad_till_configurations ORDER BY till_id ASC";
            this._tillConfigurations = Globals.SelectTable(sqlTillConfigurations);

            // Admin configurations
            string sqlAdConfigurations = "SELECT * FROM admin_configuration_log";
            this._adminConfigurations = Globals.SelectTable(sqlAdConfigurations);

            this._clientsTable = new DataTable("clients_table");
            CreateSchemaOfDataTable(_clientsTable);
            this.SetupTable();
            // Columns are created only on the first call; later calls find them present and keep
            // the existing columns and editors, which still bind by field name.
            this.SetupGrid(vwClientsProtocols);
            this.bsClientProtocols.DataSource = _clientsTable;
            // till_id is needed to save till rows but stays hidden; the image column only carries
            // the pending-change marker, so filtering on it is turned off.
            this.vwClientsProtocols.Columns["till_id"].Visible = false;
            this.vwClientsProtocols.Columns["image"].OptionsFilter.AllowFilter = false;
            this.vwClientsProtocols.BestFitColumns();
        }

        /// <summary>
        /// Creates one grid column per table column, in table order, then attaches the protocol
        /// combo box and the port mask editor. The parameter hides the field of the same name,
        /// while the editor assignments at the end go through this.vwClientsProtocols; the form
        /// passes that same view, so both refer to one object.
        /// </summary>
        private void SetupGrid(DevExpress.XtraGrid.Views.Grid.GridView vwClientsProtocols)
        {
            if (this._clientsTable != null && vwClientsProtocols.Columns.Count == 0)
            {
                foreach (DataColumn Column in this._clientsTable.Columns)
                {
                    var Col = new DevExpress.XtraGrid.Columns.GridColumn();
                    Col.Name = Column.ColumnName;
                    Col.FieldName = Column.ColumnName;
                    Col.Caption = Column.Caption;
                    Col.Visible = true;
                    // Every column starts read-only; only protocol, host, port and url are opened
                    // for editing below, so only those cells can make a row Modified.
                    Col.OptionsColumn.AllowEdit = false;

                    if (Col.Name == "protocol" || Col.Name == "host" || Col.Name == "port" || Col.Name == "url")
                    {
                        Col.OptionsColumn.AllowEdit = true;
                        Col.OptionsColumn.ReadOnly = false;
                    }

                    // The image column only shows a small marker icon, so its width is capped at 5
                    // pixels.
                    if (Col.Name == "image")
                        Col.MaxWidth = 5;

                    if(Col.Name == "host" || Col.Name == "url")
                        Col.MinWidth = 70;

                    if (Col.Name == "port" || Col.Name == "protocol")
                        Col.MinWidth = 40;


                    vwClientsProtocols.Columns.Add(Col);
                }

                // ComboEdit Protocol
                var protocolItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                // Add all protocols except the None
                foreach (var protocol in Enum.GetNames(typeof(UriHelper.ProtocolTypesEnum)))
                {
                    if(protocol != UriHelper.ProtocolTypesEnum.NONE.ToString())
                        protocolItem.Items.Add(protocol);
                }
                this.grdControlClients.RepositoryItems.Add(protocolItem);
                this.vwClientsProtocols.Columns["protocol"].ColumnEdit = protocolItem;

                // TextEdit Port
                var portItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                // The regex needs a nonzero first digit and at least one more digit: 8080 and 10
                // are accepted, while 0, 8 and 0443 are not. IgnoreMaskBlank lets the cell stay
                // empty.
                portItem.Mask.EditMask = "[1-9][0-9]+";
                portItem.Mask.IgnoreMaskBlank = true;
                portItem.Mask.MaskType = MaskType.RegEx;
                this.grdControlClients.RepositoryItems.Add(portItem);
                this.vwClientsProtocols.Columns["port"].ColumnEdit = portItem;
            }
        }
        
        /// <summary>
        /// Defines the twelve grid columns; the order of the Add calls below is the order the grid
        /// shows, because SetupGrid walks the table's columns. till_id has no caption, so
        /// DataColumn falls back to its column name.
        /// </summary>
        private void CreateSchemaOfDataTable(DataTable table)
        {
            // Holds an Image object: either the change marker from imageCollection or a blank 1x1
            // bitmap.
            var imageColumn = new DataColumn
            {
                ColumnName = "image",
                Caption = Trl.T("Image"),
                DataType = typeof(System.Drawing.Image)
            };

            var clientColumn = new DataColumn
            {
                ColumnName = "client_type",
                Caption = Trl.T("Client type"),
                DataType = typeof(string)
            };

            var regionColumn = new DataColumn
            {
                ColumnName = "region",
                Caption = Trl.T("Region"),
                DataType = typeof(string)
            };

            var locationColumn = new DataColumn
            {
                ColumnName = "location",
                Caption = Trl.T("Location"),
                DataType = typeof(string)
            };

            var shopColumn = new DataColumn
            {
                ColumnName = "shop",
                Caption = Trl.T("Shop"),
                DataType = typeof(string)
            };

            var tillIdColumn = new DataColumn
            {
                ColumnName = "till_id",
                DataType = typeof(string)
            };

            var tillColumn = new DataColumn
            {
                ColumnName = "terminal_name",
                Caption = Trl.T("Terminal name"),
                DataType = typeof(string)
            };

            var connectionStringColumn = new DataColumn
            {
                ColumnName = "connection_string",
                Caption = Trl.T("Current connection string"),
                DataType = typeof(string)
            };

            var protocolColumn = new DataColumn
            {
                ColumnName = "protocol",
                Caption = Trl.T("Protocol"),
                DataType = typeof(string)
            };

            var hostColumn = new DataColumn
            {
                ColumnName = "host",
                Caption = Trl.T("Host"),
                DataType = typeof(string)
            };


            var portColumn = new DataColumn
            {
                ColumnName = "port",
                Caption = Trl.T("Port"),
                DataType = typeof(string)
            };

            var urlColumn = new DataColumn
            {
                ColumnName = "url",
                Caption = Trl.T("Url"),
                DataType = typeof(string)
            };

            // Add columns
            table.Columns.Add(imageColumn);
            table.Columns.Add(clientColumn);
            table.Columns.Add(regionColumn);
            table.Columns.Add(locationColumn);
            table.Columns.Add(shopColumn);
            table.Columns.Add(tillIdColumn);
            table.Columns.Add(tillColumn);
            table.Columns.Add(connectionStringColumn);
            table.Columns.Add(protocolColumn);
            table.Columns.Add(hostColumn);
            table.Columns.Add(portColumn);
            table.Columns.Add(urlColumn);
        }

        /// <summary>
        /// Builds the rows in two passes, tills first and then admin clients, applying any saved
        /// pending change to each row.
        /// </summary>
        private void SetupTable()
        {
            // Only enabled tills with a complete shop, location and region chain are returned,
            // because every join is INNER.
            string sqlSelectTillsData = "SELECT t.id till_id, t.code till_code, t.description till_description, "
                                        + "s.code shop_code, s.description shop_description, "
                                        + "l.code location_code, l.description location_description, "
                                        + "r.code region_code, r.description region_description "
                                        + "FROM tills t INNER JOIN shops s ON s.id = t.shop_id "
                                        + "INNER JOIN locations l ON l.id = s.location_id "
                                        + "INNER JOIN regions r ON r.id = l.region_id "
                                        + "WHERE t.enabled = 1 ORDER BY s.code, t.code ASC";

            // Get tills
            DbDataTable tillsData = Globals.SelectTable(sqlSelectTillsData);
            List<TillStruct> tillsDataList = new List<TillStruct>();

            foreach (QUAVORIX.SharedData.DbData.DbDataRecord tillDrRow in tillsData)
            {
                TillStruct tillDataStruct = new TillStruct();
                bool isTill = false;
                // Linear search for this till's configuration row; the first row with the same
                // till_id wins and later ones are ignored. Tills with no configuration row are
                // dropped.
                foreach (QUAVORIX.SharedData.DbData.DbDataRecord tillConfig in this._tillConfigurations)
                {
                    // Select only if table is reffer to tills (if we have matched till_id)
                    if ((Convert.ToInt32(tillDrRow["till_id"]) == Convert.ToInt32(tillConfig["till_id"])))
                    {
                        tillDataStruct.till_configuration = tillConfig["configuration_data"].ToString();
                        isTill = true;
                        break;
                    }
                }

                if (isTill)
                {
                    tillDataStruct.TillId = (tillDrRow["till_id"]).ToString();
                    tillDataStruct.TillCode = tillDrRow["till_code"].ToString();
                    tillDataStruct.TillDescription = tillDrRow["till_description"].ToString();
                    tillDataStruct.ShopCode = tillDrRow["shop_code"].ToString();
                    tillDataStruct.ShopDescription = tillDrRow["shop_description"].ToString();
                    tillDataStruct.LocationCode = tillDrRow["location_code"].ToString();
                    tillDataStruct.LocationDescription = tillDrRow["location_description"].ToString();
                    tillDataStruct.RegionCode = tillDrRow["region_code"].ToString();
                    tillDataStruct.region_description = tillDrRow["region_description"].ToString();

                    tillsDataList.Add(tillDataStruct);
                }
            }

            // Saved pending changes, split by key: rows with a till_id belong to tills, and other
            // rows are keyed by client_identifier. Dictionary.Add throws on a repeated key, so
            // each till_id and each identifier is expected to appear once, which
            // DbController_BeforeUpdate keeps by deleting the old row before adding a new one.
            DataTable adminConfigData = Globals.SelectDataTable("SELECT till_id, client_identifier, protocol, host, port, url FROM ad_connections_changes");
            var protocolsChangesForTills = new Dictionary<int, Tuple<string, string, string, string>>();
            var protocolsChangesForAdmin = new Dictionary<string, Tuple<string, string, string, string>>();
            foreach (DataRow row in adminConfigData.Rows)
            {
                if (row["till_id"] != DBNull.Value)
                {
                    protocolsChangesForTills.Add(Convert.ToInt32(row["till_id"]), new Tuple<string, string, string, string>(
                        row["protocol"].ToString(),
                        row["host"].ToString(),
                        row["port"].ToString(),
                        row["url"].ToString()
                        ) );
                }
                else if (row["client_identifier"] != null)
                {
                    protocolsChangesForAdmin.Add(row["client_identifier"].ToString(), new Tuple<string, string, string, string>(
                        row["protocol"].ToString(),
                        row["host"].ToString(),
                        row["port"].ToString(),
                        row["url"].ToString()
                        ));
                }
            }

            // Fill clients table with till data
            foreach (var tillData in tillsDataList)
            {
                int id = Convert.ToInt32(tillData.TillId);
                string xmlStr = tillData.till_configuration;
                // A till id of 0 or less, or an empty configuration, adds no row.
                if (!string.IsNullOrWhiteSpace(xmlStr) && id > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xmlStr);
                    // Each direct child of the root is a connection entry; every one whose Type
                    // element is SERVER produces its own grid row, so a till with two SERVER
                    // entries shows twice.
                    XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("*");

                    foreach (XmlNode node in nodes)
                    {
                        if (node["Type"].InnerText == "SERVER")
                        {
                            // Current protocol and values
                            string currentProtocol = UriHelper.GetProtocol(node["Information1"].InnerText);
                            // Login info to server
                            DataRow newRow = _clientsTable.NewRow();
                            newRow["region"] = tillData.RegionCode + " - " + tillData.region_description;
                            newRow["location"] = tillData.LocationCode + " - " + tillData.LocationDescription;
                            newRow["shop"] = tillData.ShopCode + " - " + tillData.ShopDescription;
                            newRow["client_type"] = Trl.T("Till");
                            newRow["till_id"] = id;
                            newRow["terminal_name"] = tillData.TillCode + " - " + tillData.TillDescription;
                            newRow["connection_string"] = node["Information1"].InnerText;
                            // A saved change overrides the protocol parsed from the current
                            // connection string; host, port and url are filled only from a saved
                            // change, and blank saved values become empty cells. Without a saved
                            // change the row shows the current protocol with empty host, port and
                            // url.
                            newRow["protocol"] = protocolsChangesForTills.ContainsKey(id) ? protocolsChangesForTills[id].Item1 : currentProtocol;
                            if (protocolsChangesForTills.ContainsKey(id))
                            {
                                newRow["host"] = string.IsNullOrWhiteSpace(protocolsChangesForTills[id].Item2 )? null : protocolsChangesForTills[id].Item2;
                                newRow["port"] = string.IsNullOrWhiteSpace(protocolsChangesForTills[id].Item3) ? null : protocolsChangesForTills[id].Item3;
                                newRow["url"] = string.IsNullOrWhiteSpace(protocolsChangesForTills[id].Item4) ? null : protocolsChangesForTills[id].Item4;
                            }

                            // Rows with a saved change get the first icon of imageCollection; the
                            // others get a blank 1x1 bitmap, so every row has an image value.
                            newRow["image"] = protocolsChangesForTills.ContainsKey(id) ? imageCollection.Images[0] : new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                            _clientsTable.Rows.Add(newRow);
                        }
                    }
                }
            }

            // Fill clients table with admin data
            foreach (DbDataRecord item in this._adminConfigurations)
            {
                string sTerminalName = item["terminal_name"].ToString();
                string sLocalAdminXml = item["configuration_data"].ToString();

                if (!string.IsNullOrWhiteSpace(sLocalAdminXml) && !string.IsNullOrWhiteSpace(sTerminalName))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(sLocalAdminXml);
                    XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("*");

                    foreach (XmlNode node in nodes)
                    {
                        if (node["Type"].InnerText == "SERVER")
                        {
                            // Login info to server
                            string connectionString = node["Information1"].InnerText;
                            // Cuts a trailing description attribute from the admin connection
                            // string. Tabs count as spaces, and the cut starts one character
                            // before the last description= so the separating space or quote goes
                            // too; for example, host=a;port=1 description=x becomes host=a;port=1.
                            if (connectionString.ToLower().Replace("\t", " ").Contains(" description=") || 
                                connectionString.ToLower().Contains("\"description="))
                            {
                                connectionString = connectionString.Remove(connectionString.ToLower().LastIndexOf("description=") - 1).Replace("\t", " ");
                            }
                                    

                            // The identifier comes from the terminal name and this trimmed string,
                            // and the trimmed string is also what goes into connection_string, so
                            // DbController_BeforeUpdate derives the same identifier when saving
                            // the row.
                            string adminClientIdentifier = Globals.GetClientIdentifier(sTerminalName, connectionString);
                            
                            DataRow newRow = _clientsTable.NewRow();
                            // Admin clients have no region, location or shop, so dashes fill those
                            // cells; till_id stays empty, which is how saving tells admin rows
                            // from till rows.
                            newRow["region"] = "-";
                            newRow["location"] = "-";
                            newRow["shop"] = "-";
                            newRow["client_type"] = Trl.T("Admin");
                            newRow["terminal_name"] = sTerminalName;
                            newRow["connection_string"] = connectionString;
                            newRow["protocol"] = protocolsChangesForAdmin.ContainsKey(adminClientIdentifier)? protocolsChangesForAdmin[adminClientIdentifier].Item1 :UriHelper.GetProtocol(node["Information1"].InnerText);
                            if (protocolsChangesForAdmin.ContainsKey(adminClientIdentifier))
                            {
                                newRow["host"] = string.IsNullOrWhiteSpace(protocolsChangesForAdmin[adminClientIdentifier].Item2)? null : protocolsChangesForAdmin[adminClientIdentifier].Item2;
                                newRow["port"] = string.IsNullOrWhiteSpace(protocolsChangesForAdmin[adminClientIdentifier].Item3)? null : protocolsChangesForAdmin[adminClientIdentifier].Item3;
                                newRow["url"] = string.IsNullOrWhiteSpace(protocolsChangesForAdmin[adminClientIdentifier].Item4)? null : protocolsChangesForAdmin[adminClientIdentifier].Item4;
                            }

                            newRow["image"] = protocolsChangesForAdmin.ContainsKey(adminClientIdentifier) ? imageCollection.Images[0] : new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                            _clientsTable.Rows.Add(newRow);
                        }
                    }
                }
            }

            // Marks every loaded row Unchanged, so only edits made in the grid afterwards show up
            // as Modified when saving.
            _clientsTable.AcceptChanges();
        }

        /// <summary>
        /// Saves the edited rows itself and returns false on every path. After confirmation, each
        /// Modified row replaces any existing ad_connections_changes record for the same till_id or
        /// client identifier. The new records go out in one UpdateTable call, and the grid is
        /// reloaded from the database even if saving threw.
        /// </summary>
        private bool DbController_BeforeUpdate()
        {
            DialogResult Update = QUAVORIXMessageBox.Show(Trl.T("WARNING!\nAre you sure you want to change the clients communication protocols?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Answering No saves nothing and leaves the edits in the grid.
            if (Update == DialogResult.No)
                return false;

            var table = new DbDataTable("ad_connections_changes");
            try
            {
                // Each new record gets a distinct negative ID within this batch: -1, -2, -3 and so
                // on.
                int rowId = -1;
                foreach (DataRow row in _clientsTable.Rows)
                {
                    if (row.RowState == DataRowState.Modified)
                    {
                        var record = new DbDataRecord("ad_connections_changes");

                        // A positive till_id marks a till row; admin rows have no till_id and are
                        // keyed by the client identifier instead.
                        if (row["till_id"] != DBNull.Value && Convert.ToInt32(row["till_id"]) > 0)
                        {
                            int tillId = Convert.ToInt32(row["till_id"]);
                            // The old pending record is deleted at once, before the batch below is
                            // written.
                            var recordToDelete = Globals.SelectRecord(string.Format("SELECT id FROM ad_connections_changes WHERE till_id = {0}", tillId));
                            if (recordToDelete != null)
                                Globals.DeleteRecord(recordToDelete);
                            record["till_id"] = tillId;
                        }
                        else 
                        {
                            //added to avoid adding any random empty records
                            if (String.IsNullOrWhiteSpace(row["terminal_name"].ToString()))
                                continue;
                            // Uses the same terminal name and connection string that SetupTable
                            // used, so the identifier matches the key of the change loaded there.
                            var clientIdentifier = Globals.GetClientIdentifier(row["terminal_name"].ToString(), row["connection_string"].ToString());
                            var recordToDelete = Globals.SelectRecord("SELECT id FROM ad_connections_changes WHERE client_identifier = " + SqlHelper.Quote(clientIdentifier));
                            // if already exists a record for this client identifier delete it
                            if(recordToDelete != null)
                                Globals.DeleteRecord(recordToDelete);
                            record["client_identifier"] = clientIdentifier;
                        }

                        record["ID"] =  rowId--;
                        // Protocol is written for every saved row; host, port and url are written
                        // only when the cell has a value, with each / and : removed and whitespace
                        // trimmed, so myhost: becomes myhost.
                        record["protocol"] = row["protocol"].ToString();
                        if (row["host"] != DBNull.Value)
                            record["host"] = row["host"].ToString().Replace("/", "").Replace(":", "").Trim();
                        // A port that converts to 0 or less is left out of the record.
                        if (row["port"] != DBNull.Value && SafeConvert.ToInt32(row["port"], 0) > 0)
                            record["port"] = row["port"].ToString().Replace("/", "").Replace(":", "").Trim();
                        if (row["url"] != DBNull.Value)
                            record["url"] = row["url"].ToString().Replace("/", "").Replace(":", "").Trim();

                        table.AddRecord(record);
                    }
                }

                // No modified rows means no database write, but the grid is still reloaded below.
                if (table.RecordCount > 0)
                    Globals.UpdateTable(table);
            }
            catch (Exception exception)
            {
                // Errors are only logged; the user gets no message, and the reload below still
                // runs.
                QUAVORIX.Core.Debug.Trace.LogException(exception);
            }

            // Reloading replaces the table, so the marker icons and values now reflect what the
            // database holds.
            this.ChargeGrids();
            return false;
        }

        /// <summary>
        /// Search reloads all rows from the database and clears any filter typed into the
        /// auto-filter row, then returns true.
        /// </summary>
        private bool ChangeConnectionsProtocolsForm_BeforeActionSearch()
        {
            ChargeGrids();
            vwClientsProtocols.ClearColumnsFilter();
            return true;
        }
    }
}
