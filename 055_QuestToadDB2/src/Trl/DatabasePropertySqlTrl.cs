/*
 * Shows the catalog properties of one DB2 for z/OS database, read from SYSIBM.SYSDATABASE, in a
 * property view. Init builds the shared Sql object with two statements, one tagged 8.1 and one
 * tagged 9.1. The constructor then only has to attach that object and bind values taken from the
 * TRL. SetColumnCaptions labels the returned columns, and GetControl hosts the result. Connection
 * types other than DB2ZOS are rejected in both the constructor and SetColumnCaptions.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Exceptions;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Util.VDT;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// DatabasePropertySql Trl Class
	/// </summary>
	public sealed class DatabasePropertySqlTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		/// <summary>
		/// Static and shared by all instances; null until Init runs.
		/// </summary>
		private static Sql sqlDatabaseProperty;
			
		public static void Init()
		{
			sqlDatabaseProperty = new Sql(typeof(DatabasePropertySqlTrl),
				"DatabaseProperty",
				"Database Property",
				strDatabaseProperty_ZOS,
				"DB2ZOS", "8.1");
			// The 9.1 statement reads the real IMPLICIT flag. The 8.1 statement returns a constant
			// in its place, so both return the same set of columns.
			sqlDatabaseProperty.Add(strDatabaseProperty_ZOS_V9, "DB2ZOS", "9.1"); 
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="trl">The TRL string</param>
		/// <param name="conn">The connection object attached to this node</param>
		public DatabasePropertySqlTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Sql = sqlDatabaseProperty;
			TrlParser parser = new TrlParser(trl);
            
			Name = DB2Captions.Properties;

			string strType = conn.Type;
			switch (strType)
			{
				case "DB2ZOS":
					Parameters = new object[2] {parser.DatabaseObject, parser.Schema};
					break;

				default:
					// Any connection that is not z/OS fails construction with a BaseException.
					throw new BaseException("Wrong DB2 provider type");
			}
		}

		protected override Control GetControl(Control previous)
		{
			// Whatever control CheckControl returns is bound to this node before it is handed
			// back.
			Quest.Toad.Dov.BasePropertyViewControl control = Quest.Toad.Dov.BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
		}

		protected override void SetColumnCaptions(Quest.FastData.FastTable table)
		{
			string strType = Connection.Type;
			switch (strType)
			{
				// Only the columns below get captions; SBCS_CCSID, DBCS_CCSID and MIXED_CCSID get
				// none here.
				case "DB2ZOS":
					TrlUtil.SetColumnCaption(table, "CREATOR", GlobalString.Creator);
					TrlUtil.SetColumnCaption(table, "STGROUP", GlobalString.StorageGroup);
					TrlUtil.SetColumnCaption(table, "BPOOL", GlobalString.BufferPool);
					TrlUtil.SetColumnCaption(table, "DBID", GlobalString.DatabaseID);
					TrlUtil.SetColumnCaption(table, "CREATEDBY", GlobalString.Createdby);
					TrlUtil.SetColumnCaption(table, "TYPE", GlobalString.Type);
					TrlUtil.SetColumnCaption(table, "GROUP_MEMBER", GlobalString.GroupMember);
					TrlUtil.SetColumnCaption(table, "CREATEDTS", GlobalString.CreatedTime);
					TrlUtil.SetColumnCaption(table, "ALTEREDTS", GlobalString.AlteredTime);
					TrlUtil.SetColumnCaption(table, "ENCODING_SCHEME", GlobalString.Encoding);
					TrlUtil.SetColumnCaption(table, "INDEXBP", GlobalString.IndexBufferPool);
                    // IMPLICIT is captioned with a literal string rather than a GlobalString
                    // entry.
                    TrlUtil.SetColumnCaption(table, "IMPLICIT", "Implicit");
					break;

				default:
					throw new BaseException("Wrong DB2 provider type");
			}
		}

		#region ITrlHelpTopic Implementations
		public string HelpTopic
		{
			get { return "24"; }
		}

		public string HelpFile
		{
            get { return "TS90.chm"; }
		}
		#endregion

        #region SQL
        /// <summary>
        /// TYPE and ENCODING_SCHEME codes are spelled out in the query, with an empty string for
        /// any code not listed; for example, T becomes Temporary and U becomes UNICODE.
        /// </summary>
        private static string strDatabaseProperty_ZOS = @"SELECT 
        SYSIBM.RTRIM(CREATOR) as CREATOR, 
        SYSIBM.RTRIM(STGROUP) as STGROUP, 
        BPOOL, 
        DBID, 
        SYSIBM.RTRIM(CREATEDBY) as CREATEDBY,
        case TYPE
          when 'T' then 'Temporary'
          when 'W' then 'Work'
          else ''
        end as TYPE,
        SYSIBM.RTRIM(GROUP_MEMBER) as GROUP_MEMBER,
        CREATEDTS,
        ALTEREDTS,
        case ENCODING_SCHEME
          when 'E' then 'EBCDIC'
          when 'A' then 'ASCII'
          when 'U' then 'UNICODE'
          else ''
        end as ENCODING_SCHEME,
        SBCS_CCSID,
        DBCS_CCSID,
        MIXED_CCSID,
        INDEXBP,
        CHAR('No') as IMPLICIT
        FROM SYSIBM.SYSDATABASE
        WHERE NAME = ?
        FOR FETCH ONLY WITH UR;";  // for z/OS V8, whose catalog has no IMPLICIT column


        /// <summary>
        /// Same columns in the same order as the 8.1 query. IMPLICIT maps Y to Yes and anything
        /// else, null included, to No.
        /// </summary>
        private static string strDatabaseProperty_ZOS_V9 = @"SELECT 
        SYSIBM.RTRIM(CREATOR) as CREATOR, 
        SYSIBM.RTRIM(STGROUP) as STGROUP, 
        BPOOL, 
        DBID, 
        SYSIBM.RTRIM(CREATEDBY) as CREATEDBY,
        case TYPE
          when 'T' then 'Temporary'
          when 'W' then 'Work'
          else ''
        end as TYPE,
        SYSIBM.RTRIM(GROUP_MEMBER) as GROUP_MEMBER,
        CREATEDTS,
        ALTEREDTS,
        case ENCODING_SCHEME
          when 'E' then 'EBCDIC'
          when 'A' then 'ASCII'
          when 'U' then 'UNICODE'
          else ''
        end as ENCODING_SCHEME,
        SBCS_CCSID,
        DBCS_CCSID,
        MIXED_CCSID,
        INDEXBP,
        case IMPLICIT
             when 'Y' then 'Yes'
             else 'No'
        end as IMPLICIT
        FROM SYSIBM.SYSDATABASE
        WHERE NAME = ?
        FOR FETCH ONLY WITH UR;";
        #endregion
    }
}
