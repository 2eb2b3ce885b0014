/*
 * Lists the defaults of a database. Init registers two ASE queries. ListDefaults is a union:
 * standalone "create default" rows flagged 'n', plus rows flagged 'y' for defaults whose text is a
 * plain declaration or whose status has bit 8 set, outer-joined to the column and table that use
 * them. DefaultsWithoutTable is only the first half. CreateTrl reads each row by column name into
 * a DefaultData, derives the default value from the stored text, and wraps the result in a
 * DefaultTrl. The class also supplies image indexes, two extra columns and list-source flags.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Quest.Toad.Cache;
using Quest.Toad.CodeAnalysis.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Text;
using Quest.FastData;
using System.Collections.Generic;

namespace Quest.Toad.SAP.Trl.ASE.Default
{
    #region DefaultListTrl
    /// <summary>
	/// Default list trl
	/// </summary>
    public sealed class DefaultListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
	{
        /// <summary>
        /// The private query is used by the first constructor; the public DefaultsWithoutTable can
        /// be passed through the second constructor.
        /// </summary>
        private static readonly Sql ListDefaults = new Sql(typeof(DefaultListTrl), "Defaults", "List Defaults for a table");
        public static readonly Sql DefaultsWithoutTable = new Sql(typeof(DefaultListTrl), "DefaultsWithoutTable", "List Defaults whithout table create");
		#region Instance Fields
        /// <summary>
        /// Becomes the first location part of each DefaultTrl this list creates.
        /// </summary>
        private readonly string _database;
		#endregion Instance Fields

		#region Constructors
        public DefaultListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DefaultListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = ListDefaults;
        }

        public DefaultListTrl(string database, IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(DefaultListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            // The query is stored as given, with no fallback when it is null.
            Sql = sql;
        }

		#endregion Constructors

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string owner = string.Empty;
            bool tableConstraintDefault = false;
            string tableName = string.Empty;
            string tableOwner = string.Empty;
            string columnName = string.Empty;
            string defaultValue = string.Empty;
            Double id = 0;

            // The id is read as a Double; text that does not parse leaves 0.
            if (row["id"] != null) Double.TryParse(row["id"].ToString(), out id);
            if (row["name"] != null) name = row["name"].ToString();
            if (row["owner"] != null) owner = row["owner"].ToString();
            // Only rows from the second half of ListDefaults carry 'y'.
            if (row["table_constraint_default"].Equals("y")) tableConstraintDefault = true;
            if (row["tableName"] != null) tableName = row["tableName"].ToString();
            if (row["tableOwner"] != null) tableOwner = row["tableOwner"].ToString();
            if (row["column"] != null) columnName = row["column"].ToString();

            // Text without "create default" or "create or replace default" is a declaration such
            // as "default 0". Everything after the first "default" becomes the value, so
            // "  DEFAULT  getdate() " yields "getdate()".
            if (row["text"] != null && row["text"].ToString().IndexOf("create default", StringComparison.InvariantCultureIgnoreCase) == -1
                && row["text"].ToString().IndexOf("create or replace default", StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                string theRestOfDefaultValue = row["text"].ToString();
                theRestOfDefaultValue = theRestOfDefaultValue.Substring(theRestOfDefaultValue.IndexOf("default", StringComparison.InvariantCultureIgnoreCase) + "default".Length);
                defaultValue = theRestOfDefaultValue.Trim();
            }
            else if (row["text"] != null && (row["text"].ToString().IndexOf("create default", StringComparison.InvariantCultureIgnoreCase) == 0
                || row["text"].ToString().IndexOf("create or replace default", StringComparison.InvariantCultureIgnoreCase) == 0) && tableConstraintDefault)
            {
                string src = row["text"].ToString();
                Regex regexp = new Regex("create( or replace)? default [\\W]?" + Regex.Escape(name) + "[\\W]? as\\s", RegexOptions.IgnoreCase);
                defaultValue = regexp.Replace(src, "").Trim();
                tableConstraintDefault = true;
            }
            // A 'n' row whose text starts with "create default" matches neither branch, so its
            // DefaultValue stays empty and it is treated as a standalone default.
            DefaultData data = new DefaultData();
            data.ID = id;
            data.Owner = owner;
            data.TableConstraint = tableConstraintDefault;
            data.TableName = tableName;
            data.TableOwner = tableOwner;
            data.TableColumn = columnName;
            data.DefaultValue = defaultValue;
            DefaultTrl trl = new DefaultTrl(_database, name, owner, data, Connection);
            return trl;
            

        }

		public static void Init()
		{
            StringBuilder sb = new StringBuilder();
		    // The second half uses *= outer joins to syscolumns by cdefault and then to the owning
		    // table, so its table and column fields can be null when nothing uses the default.
		    // Columns 2 (owner) and 3 (crdate) are the positions that ExtraColumnsAvailable refers
		    // to.
		    sb.AppendLine(
                @"select 
                      so.id,so.name, su.name 'owner',so.crdate ,
                      'n' as table_constraint_default,
                      sts.text,'' as tableName , '' as tableOwner,
                      '' as 'column', sts.status as SystemDefault
                      FROM sysobjects so, sysusers su, --sysobjects st,
                      syscomments sts
                      WHERE so.uid = su.uid and so.type = 'D' 
                      and so.id = sts.id
                      AND (upper (sts.text) LIKE '%CREATE DEFAULT%'
                       OR upper (sts.text) LIKE '%CREATE OR REPLACE DEFAULT%') AND ((sts.status & 8) = 0)
                      union 
                      select 
                      so.id,so.name, su.name 'owner',so.crdate ,
                      'y' as table_constraint_default,
                      sts.text,st.name as tableName ,user_name(st.uid) as tableOwner,
                      sc.name as 'column', sts.status as SystemDefault
                      FROM sysobjects so, sysusers su ,syscolumns sc,sysobjects st,
                      syscomments sts
                      WHERE so.uid = su.uid and so.type = 'D' 
                      and so.id *= sc.cdefault and sc.id *= st.id
                      and so.id = sts.id
                      AND ((upper (sts.text) NOT LIKE '%CREATE DEFAULT%'
                          AND upper (sts.text) NOT LIKE '%CREATE OR REPLACE DEFAULT%' ) OR
                          ((upper (sts.text) LIKE '%CREATE DEFAULT%'
                          OR upper (sts.text) LIKE '%CREATE OR REPLACE DEFAULT%' ) AND ((sts.status & 8) != 0)))
                      order by so.name asc");
        
            // Registered for the ASE provider under version string "11.0.0".
            ListDefaults.Add(sb.ToString(), "ASE", "11.0.0");
        
            sb = new StringBuilder();
            // The same text as the first half of ListDefaults: standalone defaults whose status
            // bit 8 is clear, with empty table fields.
            sb.AppendLine(@"select 
                      so.id,so.name, su.name 'owner',so.crdate ,
                      'n' as table_constraint_default,
                      sts.text,'' as tableName , '' as tableOwner,
                      '' as 'column', sts.status as SystemDefault
                      FROM sysobjects so, sysusers su ,--sysobjects st,
                      syscomments sts
                      WHERE so.uid = su.uid and so.type = 'D' 
                      and so.id = sts.id 
                      AND (upper (sts.text) LIKE '%CREATE DEFAULT%'
                        OR upper (sts.text) LIKE '%CREATE OR REPLACE DEFAULT%') AND ((sts.status & 8) = 0)
                      ");
            DefaultsWithoutTable.Add(sb.ToString(), "ASE", "11.0.0");
		}

		#region ITrlImages Members

		/// <summary>
		/// Every default in the list shows the same default icon, with no state image.
		/// </summary>
		public int ImageIndex
		{
			get { return (int) TrlIds.Default; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		#endregion ITrlImages Members

		public override string Description
		{
			get { return Global.GetString("List of Defaults"); }
		}

		public override string Name
		{
			get { return Global.GetString("Defaults"); }
		}

        /// <summary>
        /// The list belongs to a schema and has no parent description or subfolder.
        /// </summary>
        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }





        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// The string arguments "2" and "3" match the owner and crdate positions in the list
        /// queries.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var returnValue = new List<TrlExtraColumn>
                                      {
                                          new SimpleExtraColumn(Global.GetString("Owner"), "2", true),
                                          new SimpleExtraColumn(Global.GetString("CreationDate"), "3")
                                      };
            	return returnValue;
            }
        }

        #endregion

        #region ITrlListSource Members

        public bool Sources
        {
            get { return true; }
        }

        #endregion

        #region ITrlListSource Members


        public string Caption
        {
            get { return Name; }
        }

        #endregion

        public string DeeperTrlLocation
        {
            get { return null; }
        }

    }

    #endregion
}
