/*
 * Shows the information page of a cloud artifact as a vertical property grid. The constructor
 * picks one of two queries set up by Init, based on the artifact type, and binds the schema and
 * object name as parameters. When the query finishes, the QueryDone handler reshapes the first
 * result row: it renames captions, hides raw columns and fills in computed ones such as tags,
 * sharing and lock status. CreateControl builds the grid, and its field names must match the
 * column names that handler creates. It adds a connection category for DBCONNECTION and FTP
 * artifacts. Init must run before any instance is built, because the constructor copies the static
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl {

	/// <summary>
	/// To use instead of the CloudArtifactTrl when a PropertyViewControl is needed
	/// View properties for CloudDB artifacts.
	/// </summary>
	internal class CloudArtifactInfoTrl : ShowTrl {

		/// <summary>
		/// Query that also returns the artifact's stored content as a 'data' column, with its blob
		/// chunks joined into one value; it is used for DBCONNECTION and FTP artifacts, whose
		/// content the QueryDone handler parses.
		/// </summary>
		private static Sql infoSql;
		/// <summary>
		/// Same query without the 'data' column, used for every other artifact type.
		/// </summary>
		private static Sql infoSqlForFile;

		/// <summary>
		/// CreateControl is handed to the base class as the factory for the property grid.
		/// </summary>
		public CloudArtifactInfoTrl(string trl, IConnection conn) : base(trl,conn, CreateControl) {
			Name = Global.GetString("Info");
			// Only DBCONNECTION and FTP get the query with content, because only those two
			// branches of the QueryDone handler parse it. Reading ArtifactType here performs its
			// lookup during construction, and the handler reuses the cached result.
			switch (ArtifactType) {
				case "DBCONNECTION":
				case "FTP":
					Sql = infoSql;
					break;
				default:
					Sql = infoSqlForFile;
					break;
			}

			// The order matters: in both queries the two '?' placeholders are database_name and
			// then blob_name.
			Parameters = new object[] {this.Parser.Schema, this.Parser.DatabaseObject };
			QueryDone += new System.EventHandler(this.CloudArtifactScriptInfoTrl_QueryDone);

		}

		/// <summary>
		/// Runs after the info query completes and turns the raw row into what the property grid
		/// shows; only the first row is used. It leaves the table untouched when there is no table,
		/// no columns or no rows.
		/// </summary>
		protected void CloudArtifactScriptInfoTrl_QueryDone(object sender, System.EventArgs e) {

			var fastTable = FastTable;
			if (fastTable == null || fastTable.Columns.Count == 0 || fastTable.Rows.Count == 0) {
				return;
			}

			// All column changes and row writes below happen between this call and the EndLoadData
			// at the end of the method.
			fastTable.BeginLoadData();
			
			//Transform the basic column names:
			fastTable.RenameCaption("owner", Global.GetString("Owner"));
			fastTable.RenameCaption("description", Global.GetString("Description"));
			fastTable.RenameCaption("visibility", Global.GetString("Visibility"));
			// The three computed sharing columns go right after visibility. idx is pre-incremented
			// each time, so they keep the order tags, sharedwith, managers. For example, if
			// visibility sits at index 4, they land at 5, 6 and 7.
			int idx = fastTable.Columns.IndexOf("visibility");
			fastTable.Columns.Insert(idx += 1, new FastColumn("tags", typeof(string)));
			fastTable.RenameCaption("tags", Global.GetString("Tags"));
			fastTable.Columns.Insert(idx += 1, new FastColumn("sharedwith", typeof(string)));
			fastTable.RenameCaption("sharedwith", Global.GetString("Shared with"));
			fastTable.Columns.Insert(idx += 1, new FastColumn("managers", typeof(string)));
			fastTable.RenameCaption("managers", Global.GetString("Managers"));
			fastTable.RenameCaption("created_at", Global.GetString("Created at"));
			fastTable.RenameCaption("modified_at", Global.GetString("Modified at"));
			// The raw lock columns stay in the row so they can be combined into locked_by_str
			// below, but they are hidden from view.
			fastTable.HideColumn("locked_by"); 
			fastTable.HideColumn("locked_at");
			idx = fastTable.Columns.IndexOf("locked_at");
			fastTable.Columns.Insert(idx += 1, new FastColumn("locked_by_str", typeof(string)));
			fastTable.RenameCaption("locked_by_str", Global.GetString("Locked by"));
			// public_can_manage is hidden but is still read later to fill managers; the raw
			// content column is hidden as well.
			fastTable.HideColumn("public_can_manage");
			idx = fastTable.Columns.IndexOf("public_can_manage");
			fastTable.HideColumn("data");

			//File names, etc, are different depending on the artifact type:
			string artifact_type = ArtifactType;
			// Extra columns are appended at the end only for the two connection types. Their names
			// must match the fields CreateControl adds to the connection categories.
			if (!string.IsNullOrEmpty(artifact_type) && artifact_type.Equals("DBCONNECTION")) {
				fastTable.Columns.Add(new FastColumn("mediator_description", typeof(string)));
				fastTable.RenameCaption("mediator_description", Global.GetString("Description"));
				fastTable.Columns.Add(new FastColumn("mediator_group_path", typeof(string)));
				fastTable.RenameCaption("mediator_group_path", Global.GetString("Type"));
				fastTable.Columns.Add(new FastColumn("mediator_database", typeof(string)));
				fastTable.RenameCaption("mediator_database", Global.GetString("Database"));
				fastTable.Columns.Add(new FastColumn("mediator_host_name", typeof(string)));
				fastTable.RenameCaption("mediator_host_name", Global.GetString("Host name"));
				fastTable.Columns.Add(new FastColumn("mediator_last_connected_on", typeof(string)));
				fastTable.RenameCaption("mediator_last_connected_on", Global.GetString("Last connected on"));
				fastTable.Columns.Add(new FastColumn("mediator_user_name", typeof(string)));
				fastTable.RenameCaption("mediator_user_name", Global.GetString("User name"));
			} else if (!string.IsNullOrEmpty(artifact_type) && artifact_type.Equals("FTP")) {
				fastTable.Columns.Add(new FastColumn("ftp_server_address", typeof(string)));
				fastTable.RenameCaption("ftp_server_address", Global.GetString("Server address"));
				fastTable.Columns.Add(new FastColumn("ftp_server_directory", typeof(string)));
				fastTable.RenameCaption("ftp_server_directory", Global.GetString("Server directory"));
				fastTable.Columns.Add(new FastColumn("ftp_server_port", typeof(string)));
				fastTable.RenameCaption("ftp_server_port", Global.GetString("Server port"));
				fastTable.Columns.Add(new FastColumn("ftp_show_hidden_files", typeof(string)));
				fastTable.RenameCaption("ftp_show_hidden_files", Global.GetString("Show hidden files"));
				fastTable.Columns.Add(new FastColumn("ftp_timeout", typeof(string)));
				fastTable.RenameCaption("ftp_timeout", Global.GetString("Timeout"));
				fastTable.Columns.Add(new FastColumn("ftp_transfer_buffer_size", typeof(string)));
				fastTable.RenameCaption("ftp_transfer_buffer_size", Global.GetString("Transfer buffer size"));
				fastTable.Columns.Add(new FastColumn("ftp_transfer_type", typeof(string)));
				fastTable.RenameCaption("ftp_transfer_type", Global.GetString("Transfer type"));
				fastTable.Columns.Add(new FastColumn("ftp_user_name", typeof(string)));
				fastTable.RenameCaption("ftp_user_name", Global.GetString("User name"));
				fastTable.Columns.Add(new FastColumn("ftp_authentication_method", typeof(string)));
				fastTable.RenameCaption("ftp_authentication_method", Global.GetString("Authentication method"));
				fastTable.Columns.Add(new FastColumn("ftp_local_directory", typeof(string)));
				fastTable.RenameCaption("ftp_local_directory", Global.GetString("Local directory"));
			}
			//Get the artifact information
			FastRow row = fastTable.Rows[0];
			// object_type comes from the row, not from ArtifactType. The flag is true for
			// DBCONNECTION, URL, FTP, DBOBJECT and NAMEDSQL, and it picks the file_name and
			// object_type captions below.
			string object_type = row["object_type"].ToString();
			bool URL_DBCONNECTION_FTP = (!string.IsNullOrEmpty(object_type) && 
				(object_type.Equals("DBCONNECTION") || object_type.Equals("URL") 
					|| object_type.Equals("FTP") || object_type.Equals("DBOBJECT") || (object_type.Equals("NAMEDSQL"))));

			string file_name = row["file_name"].ToString();
			// A name ending in .tmp hides the column outright, which takes precedence over the
			// type-based caption choice.
			if (!string.IsNullOrEmpty(file_name) && file_name.EndsWith(".tmp")) {
				//for artifacts generates from saved automation, we don't want to show the file name
				fastTable.HideColumn("file_name");
			} else if (URL_DBCONNECTION_FTP) {
				fastTable.RenameCaption("file_name", Global.GetString("Full name"));
			} else {
				//a normal file name, let's rename the column
				fastTable.RenameCaption("file_name", Global.GetString("File name"));
			}

			if (URL_DBCONNECTION_FTP) {
				fastTable.RenameCaption("object_type", Global.GetString("Object type"));
			}  else {
				fastTable.RenameCaption("object_type", Global.GetString("File type"));
			}			

			//Sharing info:
			List<string> userList = new List<string>();
			List<string> managerList = new List<string>();
			List<string> tagList = new List<string>();
			// Each user the object is shared with goes into userList. Those whose can_manage flag
			// is set also go into managerList, so every manager listed here is also a listed user.
			using (IDataReader reader = this.Connection.Query(ConnectionType.ThreadSingle, "select X.username, Y.can_manage from hub_information_schema.hub_get_all_users X inner join hub_information_schema.hub_get_object_shares Y where Y.database_name = ? && Y.object_name = ? && X.username = Y.shared_with", new object[] { this.Parser.Schema, this.Parser.DatabaseObject })) {
				while (reader.Read()) {
					userList.Add(reader.GetString(0));
					if (reader.GetBoolean(1)) { //Can manage?
						managerList.Add(reader.GetString(0));
					}
				}
			}

			// A parser of this node's TRL with Extra cleared is handed to TrlScheme to obtain a
			// CloudArtifactTrl, whose Tags fill the tags column. If the result is not a
			// CloudArtifactTrl, tagList stays empty.
			TrlParser parser = new TrlParser(this);
			parser.Extra = null;
			CloudArtifactTrl cloudArtifactScript = TrlScheme.CreateTrl(parser.Trl, this.Connection) as CloudArtifactTrl;
			if (cloudArtifactScript != null) {
				tagList = new List<string>(cloudArtifactScript.Tags);
			}
			
			//Final Transformations:
			row["tags"] = (tagList.Count > 0 ? String.Join(", ", tagList.ToArray()) : string.Empty);
			// Users are joined with ", ", so two users A and B give "A, B". With no shares, the
			// column falls back to "Anyone" when visibility is PUBLIC in any letter case, and to
			// "None" otherwise.
			row["sharedwith"] = (userList.Count > 0 ? String.Join(", ", userList.ToArray()) : ((Convert.ToString(row["visibility"])).Equals("PUBLIC", StringComparison.CurrentCultureIgnoreCase)) ? "Anyone" : "None");
			// Same fallback as sharedwith, decided by public_can_manage instead of visibility.
			row["managers"] = (managerList.Count > 0 ? String.Join(", ", managerList.ToArray()) : (Convert.ToBoolean(row["public_can_manage"]) != false ? "Anyone" : "None"));
			// Default lock text. It is replaced only when both locked_by and locked_at are
			// non-empty, formatted as the user followed by "at" and the time.
			row["locked_by_str"] = Global.GetString("no one");
			if (!string.IsNullOrEmpty(row["locked_by"].ToString()) && !string.IsNullOrEmpty(row["locked_at"].ToString())) {
				row["locked_by_str"] = Global.GetString("{0} at {1}", (row["locked_by"]), (row["locked_at"]));
			}

			//More info if data is an db connection xml content
			if (!string.IsNullOrEmpty(artifact_type) && artifact_type.Equals("DBCONNECTION")) {
				// *** Cast System.Byte[] to a System.String
				XmlDocument doc = new XmlDocument();
				// The joined content can arrive either as a string or as a byte array; bytes are
				// decoded as UTF-8 before parsing. LoadXml throws if the text is not well-formed
				// XML.
				if (typeof(string) == fastTable.Rows[0]["data"].GetType()) {
					doc.LoadXml(fastTable.Rows[0]["data"].ToString());
				} else {
					doc.LoadXml(System.Text.Encoding.UTF8.GetString((byte[])fastTable.Rows[0]["data"]));
				}
				// The outer XML of the document's first child builds the connection mediator. A
				// null result blanks all six mediator columns.
				ConnectionManager.ConnectMediator connectMediator = ConnectionManager.ConnectMediator.CreateInstance(doc.FirstChild.OuterXml);
				if (connectMediator != null) {
					row["mediator_description"] = connectMediator.DescriptionShort;
					row["mediator_group_path"] = connectMediator.GroupPath;
					// The database is shown only when it is set and the host is not literally
					// "localhost"; otherwise the cell is blank.
					if (!string.IsNullOrEmpty(connectMediator.Database) && !connectMediator.HostName.Equals("localhost")) {
						row["mediator_database"] = connectMediator.Database;
					} else {
						row["mediator_database"] = string.Empty;
					}
					row["mediator_host_name"] = connectMediator.HostName;
					row["mediator_last_connected_on"] = connectMediator.LastConnectionDate;
					row["mediator_user_name"] = connectMediator.UserName;
				} else {
					row["mediator_description"] = string.Empty;
					row["mediator_group_path"] = string.Empty;
					row["mediator_database"] = string.Empty;
					row["mediator_host_name"] = string.Empty;
					row["mediator_last_connected_on"] = string.Empty;
					row["mediator_user_name"] = string.Empty;
				}
				//More info if data is an FTP connection xml content
			} else if (!string.IsNullOrEmpty(artifact_type) && artifact_type.Equals("FTP")) {
				// *** Cast System.Byte[] to a System.String
				XmlDocument doc = new XmlDocument();
				if (typeof(string) == fastTable.Rows[0]["data"].GetType()) {
					doc.LoadXml(fastTable.Rows[0]["data"].ToString());
				} else {
					doc.LoadXml(System.Text.Encoding.UTF8.GetString((byte[])fastTable.Rows[0]["data"]));
				}
				// Settings are read from child elements of a root FTPConnection element. Each
				// missing element gives an empty cell, and a missing root blanks all ten FTP
				// columns.
				var ftpNode = doc.SelectSingleNode("FTPConnection");
				if (ftpNode != null) {
					XmlNode opt = ftpNode.SelectSingleNode("ServerAddress");
					row["ftp_server_address"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("ServerDirectory");
					row["ftp_server_directory"] = opt != null ? opt.InnerText : string.Empty;
					// A server directory of exactly "/" is shown as blank.
					row["ftp_server_directory"] = !((string)row["ftp_server_directory"]).Equals("/") ? row["ftp_server_directory"] : string.Empty;
					opt = ftpNode.SelectSingleNode("ServerPort");
					row["ftp_server_port"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("ShowHiddenFiles");
					row["ftp_show_hidden_files"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("Timeout");
					row["ftp_timeout"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("TransferBufferSize");
					row["ftp_transfer_buffer_size"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("TransferType");
					row["ftp_transfer_type"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("UserName");
					row["ftp_user_name"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("AuthenticationMethod");
					row["ftp_authentication_method"] = opt != null ? opt.InnerText : string.Empty;
					opt = ftpNode.SelectSingleNode("LocalDirectory");
					row["ftp_local_directory"] = opt != null ? opt.InnerText : string.Empty;
				} else {
					row["ftp_server_address"] = string.Empty;
					row["ftp_server_directory"] = string.Empty;
					row["ftp_server_port"] = string.Empty;
					row["ftp_show_hidden_files"] = string.Empty;
					row["ftp_timeout"] = string.Empty;
					row["ftp_transfer_buffer_size"] = string.Empty;
					row["ftp_transfer_type"] = string.Empty;
					row["ftp_user_name"] = string.Empty;
					row["ftp_authentication_method"] = string.Empty;
					row["ftp_local_directory"] = string.Empty;
				}
			}

			// Closes the load begun before the column changes.
			fastTable.EndLoadData();
		}

		private string artifactType;
		/// <summary>
		/// Looked up from the connection by schema and object name and cached in artifactType. A
		/// null result is looked up again on the next read.
		/// </summary>
		public string ArtifactType {
			get {
				if (artifactType == null) {
					artifactType = CloudDBScheme.GetRALLEREXObjectType(this.Connection, this.Parser.Schema, this.Parser.DatabaseObject);
				}
				return artifactType;
			}
		}

		/// <summary>
		/// Gets or reuses the grid through CheckControl and clears its old categories and fields,
		/// so it can be called again on the same control. The eleven generic fields name columns
		/// that the QueryDone handler produces or renames, so a column renamed there must be
		/// renamed here too.
		/// </summary>
		public static Control CreateControl(ShowTrl trl, Control oldControl) {
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(trl, oldControl);
			basePropertyViewControl.Categories.Clear();
			basePropertyViewControl.Fields.Clear();

			VerticalGridCategory category = basePropertyViewControl.Categories.Add(Global.GetString("Generic Properties"));
			basePropertyViewControl.DefaultCategory = category;

			basePropertyViewControl.Fields.Add("owner", category);
			basePropertyViewControl.Fields.Add("file_name", category);
			basePropertyViewControl.Fields.Add("description", category);
			basePropertyViewControl.Fields.Add("object_type", category);
			basePropertyViewControl.Fields.Add("visibility", category);
			basePropertyViewControl.Fields.Add("tags", category);
			basePropertyViewControl.Fields.Add("sharedwith", category);
			basePropertyViewControl.Fields.Add("managers", category);
			basePropertyViewControl.Fields.Add("created_at", category);
			basePropertyViewControl.Fields.Add("modified_at", category);
			basePropertyViewControl.Fields.Add("locked_by_str", category);

			// This static method has no ArtifactType of its own, so the type is read from a
			// CloudArtifactTrl built on this TRL with Extra cleared. Any other type gets only the
			// generic category.
			TrlParser parser = new TrlParser(trl);
			parser.Extra = null;
			CloudArtifactTrl scriptTrl = new CloudArtifactTrl(parser.Trl, trl.Connection);
			if (scriptTrl.ArtifactType.Equals("DBCONNECTION")) {
				VerticalGridCategory connectionCategory = basePropertyViewControl.Categories.Add(Global.GetString("DB Connection Properties"));
				basePropertyViewControl.Fields.Add("mediator_description", connectionCategory);
				basePropertyViewControl.Fields.Add("mediator_group_path", connectionCategory);
				basePropertyViewControl.Fields.Add("mediator_host_name", connectionCategory);
				basePropertyViewControl.Fields.Add("mediator_database", connectionCategory);
				basePropertyViewControl.Fields.Add("mediator_user_name", connectionCategory);
				basePropertyViewControl.Fields.Add("mediator_last_connected_on", connectionCategory);
			} else if (scriptTrl.ArtifactType.Equals("FTP")) {
				VerticalGridCategory connectionCategory = basePropertyViewControl.Categories.Add(Global.GetString("Ftp Connection Properties"));
				basePropertyViewControl.Fields.Add("ftp_server_address", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_server_directory", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_server_port", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_show_hidden_files", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_timeout", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_transfer_buffer_size", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_transfer_type", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_user_name", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_authentication_method", connectionCategory);
				basePropertyViewControl.Fields.Add("ftp_local_directory", connectionCategory);
			}
                        // The TRL is bound last, after all categories and fields exist.
                        basePropertyViewControl.Trl = trl;
			return basePropertyViewControl;
		}

		/// <summary>
		/// Query results are wrapped in a DBObjectLiveCache tied to this node.
		/// </summary>
		protected override object EncapsulateData(object data) {
			return new DBObjectLiveCache(this, data);
		}

		/// <summary>
		/// Creates the two static queries. It hides the base Init, so it must be called on this
		/// class before any instance exists; otherwise the constructor assigns a null query.
		/// </summary>
		new public static void Init() {
			// The correlated subquery joins all stored chunks of the blob, with an empty
			// separator, into one 'data' value per database and blob name.
			infoSql = new Sql(typeof(CloudAutomationScriptInfoTrl), "ArtifactInfo", "Show Information of Artifact", "SELECT b.owner, a.file_name, b.description, b.object_type, b.visibility, b.created_at, b.modified_at, b.locked_by, b.locked_at, b.public_can_manage, (select GROUP_CONCAT(d.data SEPARATOR '') from hub_information_schema.hub_get_blob_data d where a.database_name=d.database_name and a.blob_name = d.blob_name group by d.database_name, d.blob_name) as 'data' " + "FROM hub_information_schema.hub_get_blobs a INNER JOIN hub_information_schema.hub_get_objects b ON a.database_name = b.database_name and a.blob_name = b.object_name WHERE a.database_name = ? and a.blob_name = ?", "MySQL", "5.0.0");
			infoSqlForFile = new Sql(typeof(CloudAutomationScriptInfoTrl), "ArtifactInfoForFile", "Show Information of Artifact No Data", "SELECT b.owner, a.file_name, b.description, b.object_type, b.visibility, b.created_at, b.modified_at, b.locked_by, b.locked_at, b.public_can_manage " + "FROM hub_information_schema.hub_get_blobs a INNER JOIN hub_information_schema.hub_get_objects b ON a.database_name = b.database_name and a.blob_name = b.object_name WHERE a.database_name = ? and a.blob_name = ?", "MySQL", "5.0.0");
		}


        /// <summary>
        /// Passes straight to the base Show.
        /// </summary>
        public override Control Show(Control previous) {
            return base.Show(previous);
        }
    }
}
