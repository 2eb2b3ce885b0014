/*
 * Lists DB2 for z/OS databases from SYSIBM.SYSDATABASE and turns each row into a database item
 * keyed by name. Init registers the z/OS query text with the shared database-list SQL, which the
 * constructor assigns. Results are wrapped in a filter cache, and on z/OS connections a
 * database-specific filter type is used.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Common;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// Lists the databases.
	/// </summary>
	public sealed class DBListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlHelpTopic {
		/// <summary>
		/// The query decodes the TYPE and ENCODING_SCHEME codes into words, turning unknown codes
		/// into empty strings, and passes the double-brace markers through unchanged. The filter
		/// marker comes straight after FROM, which is why FilterString is always WHERE.
		/// </summary>
		const string strDatabaseSQL = "select {{Count(Start)}} SYSIBM.RTRIM(NAME) as NAME, SYSIBM.RTRIM(CREATOR) as CREATOR, SYSIBM.RTRIM(STGROUP) as STGROUP, BPOOL, DBID, " +
				"SYSIBM.RTRIM(CREATEDBY) as CREATEDBY, " +
		" case TYPE " +
		"  when 'T' then 'Temporary' " +
		"  when 'W' then 'Work' " +
		" else '' end as TYPE, " +
		"SYSIBM.RTRIM(GROUP_MEMBER) as GROUP_MEMBER, CREATEDTS, ALTEREDTS, " +
		" case ENCODING_SCHEME " +
		"  when 'E' then 'EBCDIC' " +
		"  when 'A' then 'ASCII' " +
		"  when 'U' then 'UNICODE' " +
		" else '' end as ENCODING_SCHEME, SBCS_CCSID, DBCS_CCSID, MIXED_CCSID, INDEXBP " +
					"{{Count(End)}} from SYSIBM.SYSDATABASE {{Filter}} {{Count(Start)}} ORDER BY NAME {{Count(End)}} FOR FETCH ONLY WITH UR";

		/// <summary>
		/// Initializes a new instance of the DBListTrl class.
		/// </summary>
		public DBListTrl(string trl, IConnection conn)
			: base(trl, conn) {
			Description = GlobalString.Databases;

			Sql = CommonSql.ListDatabases;
		}

		public override string Name {
			get { return GlobalString.Databases; }
		}

		protected override object EncapsulateData(object data) {
			return new FilterLiveCache(this, data);
		}

		public static void Init() {
			// Adds this text to the shared SQL for the DB2ZOS platform from version 8.1.
			CommonSql.ListDatabases.Add(strDatabaseSQL, "DB2ZOS", "8.1");
		}

		/// <summary>
		/// Create a new TRL from a table row. We're assuming that
		/// the first column is always the name
		/// </summary>
		protected override ITrl CreateTrl(FastRow row) {

			// Trailing spaces are trimmed only if something remains, so "DB1  " becomes "DB1"
			// while an all-blank name is kept as it is.
			string name = row[0].ToString();
			if (name.TrimEnd().Length != 0) {
                name = name.TrimEnd();
            }
			return new DatabaseTrl(Location + "/" + TrlParser.Encode(name), Connection);
		}
		public int ImageIndex { get { return 0x00ce; } }
		public int SelectedImageIndex { get { return ImageIndex; } }
		public int StateImageIndex { get { return -1; } }
		public bool InSchema { get { return false; } }
		public string ParentDescription { get { return null; } }
		public string SubFolder { get { return null; } }

		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Each key is a column position in the select list: "1" is CREATOR, "10" is
		/// ENCODING_SCHEME and "14" is INDEXBP. Positions 11 to 13, the CCSID columns, are not
		/// offered.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable {
			get {
				List<TrlExtraColumn> ret = new List<TrlExtraColumn>();

				ret.Add(new SimpleExtraColumn(GlobalString.Creator, "1", false));
				ret.Add(new SimpleExtraColumn(GlobalString.StorageGroup, "2", false));
				ret.Add(new SimpleExtraColumn(GlobalString.BufferPool, "3", false));
				ret.Add(new SimpleExtraColumn(GlobalString.DatabaseID, "4", false));
				ret.Add(new SimpleExtraColumn(GlobalString.Createdby, "5", false));
				ret.Add(new SimpleExtraColumn(GlobalString.Type, "6", false));
				ret.Add(new SimpleExtraColumn(GlobalString.GroupMember, "7", false));
				ret.Add(new SimpleExtraColumn(GlobalString.CreatedTime, "8", false));
				ret.Add(new SimpleExtraColumn(GlobalString.AlteredTime, "9", false));
				ret.Add(new SimpleExtraColumn(GlobalString.Encoding, "10", false));
				ret.Add(new SimpleExtraColumn(GlobalString.IndexBufferPool, "14", false));
				
				return ret;
			}
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic { get { return @"Databases_zOS\zOS_Databases.htm"; } }

		public string HelpFile { get { return "TS90.chm"; } }

		#endregion

		#region ITrlType Members


		public override Type FilterInfoType {
			get {
				// Only DB2ZOS connections get the database filter; all others keep the base filter
				// type.
				if (Connection.Type == "DB2ZOS") {
					return typeof(DatabaseFilterInfo);
				} else {
					return base.FilterInfoType;
				}
			}
		}

		#endregion

		protected override string FilterString {
			get { return "WHERE"; }
		}
	}
}
