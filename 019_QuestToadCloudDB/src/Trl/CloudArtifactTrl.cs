/*
 * Represents one stored cloud artifact as a tree node. Its type and file name live in an
 * ArtifactObjectCache that is filled lazily from the connection and written back through
 * CacheData. The child nodes, display name and image depend on the type: URL, DBCONNECTION,
 * DBOBJECT, FTP and NAMEDSQL are treated as non-file artifacts, and every other type as a file.
 * The Comment text is built from a CloudArtifactInfoTrl child, and GetRenamedTrl works through
 * Clone.
 */
using System.IO;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using System.Text;
using Quest.Toad.ConnectionManager;
using System.Data;

namespace Quest.Toad.CloudDB.Trl
{
	public class CloudArtifactTrl : CloudAutomationScriptTrl {
		public CloudArtifactTrl(string uri, IConnection conn) : base(uri,conn) { }
		/// <summary>
		/// The given display name loses its project and folder parts and its extension. An empty
		/// one leaves displayName as the base constructor set it.
		/// </summary>
		public CloudArtifactTrl(string uri, IConnection conn, string displayName1) : base(uri,conn, displayName1, "DONE") {
			if (!string.IsNullOrEmpty(displayName1)) {
				string name = displayName1;
				name = CloudDBScheme.StripProjectAndFolderName(name);
				displayName = Path.GetFileNameWithoutExtension(name);
			}
		}

		protected override object EncapsulateData(object data) {
			return new ArtifactObjectCache(this, data);
		}

		/// <summary>
		/// The live cache cast to the type EncapsulateData creates; it is null if the cache holds
		/// anything else.
		/// </summary>
		private ArtifactObjectCache AtrifactCachedObject {
			get {
				return GetLiveCache() as ArtifactObjectCache;
			}
		}

		/// <summary>
		/// While the cached type is null or empty, every read repeats the lookup. The setter also
		/// stores the updated cache through CacheData.
		/// </summary>
		public string ArtifactType {
			get {
				if (string.IsNullOrEmpty(AtrifactCachedObject.ArtifactType)) {
					AtrifactCachedObject.ArtifactType = CloudDBScheme.GetRALLEREXObjectType(this.Connection, this.Parser.Schema, this.Parser.DatabaseObject);
				}
				return AtrifactCachedObject.ArtifactType;
			}
			set {
				AtrifactCachedObject.ArtifactType = value;
				CacheData(AtrifactCachedObject);
			}
		}

		/// <summary>
		/// When the connection returns no file name, the getter falls back to displayName, and that
		/// fallback is cached as well.
		/// </summary>
		public string FileName {
			get {
				if (string.IsNullOrEmpty(AtrifactCachedObject.FileName)) {
					string arti_file_name = CloudDBScheme.GetArtifactFileName(this.Connection, this.Parser.Schema, this.Parser.DatabaseObject);
					if (!string.IsNullOrEmpty(arti_file_name)) {
						AtrifactCachedObject.FileName = arti_file_name;
					} else if (!string.IsNullOrEmpty(displayName)) {
						AtrifactCachedObject.FileName = displayName; 
					}
				}
				return AtrifactCachedObject.FileName;
			}
			set {
				AtrifactCachedObject.FileName = value;
				CacheData(AtrifactCachedObject);
			}
		}

		/// <summary>
		/// Every artifact gets an INFORMATION child; only file-type artifacts also get a
		/// CONNECTIONS child.
		/// </summary>
		public override TrlCollection GetTrls() {
			TrlCollection trls = new TrlCollection();
			trls.Add(new CloudArtifactInfoTrl(this.Parser.Trl + "/INFORMATION", this.Connection));
			switch (ArtifactType) {
				case "URL":
				case "DBCONNECTION":
				case "DBOBJECT":
				case "FTP":
				case "NAMEDSQL":
					break;
				default:
					trls.Add(new CloudArtifactConnectionTrl(this.Parser.Trl + "/CONNECTIONS", this.Connection));
					break;
			}
			return trls;
		}

		/// <summary>
		/// Builds the text once from the info node's data and caches it. Any exception returns an
		/// empty string and leaves comment unset, so the next read tries again.
		/// </summary>
		public override string Comment {
			get {
				try {
					if (comment == null) {
						CloudArtifactInfoTrl infoScriptTrl = new CloudArtifactInfoTrl(this.Parser.ToString() + "/INFORMATION", this.Connection);
						var info = (FastTable)infoScriptTrl.Data;
						StringBuilder sb = new StringBuilder();
						sb.AppendLine(Global.GetString("Created at {0}", info.Rows[0]["Created at"]));
						sb.AppendLine(Global.GetString("Modified at {0}", info.Rows[0]["Modified at"]));
						if (info.Rows[0]["Visibility"].ToString() == "SHARED"){
							sb.AppendLine(Global.GetString("Users shared with: {0}", info.Rows[0]["Shared With"]));
						} else {
							sb.AppendLine(Global.GetString("Visibility: {0}", info.Rows[0]["Visibility"]));
						}
						sb.AppendLine(Global.GetString("File Type: {0}", info.Rows[0]["File Type"]));
						comment = sb.ToString();
					}
					return comment;
				} catch {
				}
				return string.Empty;
			}
		}

		public override object Clone() {
			// Type and file name are copied through their setters, which also write them into the
			// new node's cache.
			return new CloudArtifactTrl(this.Parser.Trl, this.Connection) { SubFolder = this.SubFolder, Tags = this.Tags, Enabled = Enabled, ArtifactType = this.ArtifactType, FileName = this.FileName, displayName = this.displayName };
		}

		public override int ImageIndex {
			get {
				return CloudDBScheme.GetArtifactImageIndex(ArtifactType);
			}
		}

		public override string GetDropSql(object options) {
			// The first argument is the schema when IsTeamServer25 reports true, otherwise the
			// owner. All three values are quoted by the connection's scheme.
			return string.Format("CALL _toad_automation.toad_auto_drop_artifact_and_connection ({0}, {1}, {2});",
				this.Connection.Scheme.Quote(this.Connection, CloudDBConnection.IsTeamServer25(this.Connection, true)? Parser.Schema : Owner, false),
				this.Connection.Scheme.Quote(this.Connection, Parser.DatabaseObject, false),
				this.Connection.Scheme.Quote(this.Connection, this.ArtifactType, false));
		}

		public override object DropOptions {
			get {
				return null;
			}
		}
		/// <summary>
		/// Non-file artifacts show the file name without project and folder parts; file artifacts
		/// show it without its extension.
		/// </summary>
		public override string Name {
			get {
				switch(ArtifactType){
					case "URL":
					case "DBOBJECT":
					case "FTP":
					case "DBCONNECTION":
					case "NAMEDSQL":
						string name = FileName;
						return CloudDBScheme.StripProjectAndFolderName(name);
					default:
						return (Path.GetFileNameWithoutExtension(FileName));
				}
			}
		}

		/// <summary>
		/// Renaming only sets displayName on a clone, leaving this node unchanged.
		/// </summary>
		public override ITrl GetRenamedTrl(string newName){
			CloudArtifactTrl newArtifact = (CloudArtifactTrl)this.Clone();
			newArtifact.displayName = newName;
			return newArtifact;
		}
	}
}
