/*
 * Lists the extended stored procedures of one ASE database. Init adds the catalog query to
 * CommonSql.ListESPs, and the database constructor assigns that query as its Sql. CreateTrl turns
 * one result row into an ExtendedStoredProcedureTrl that carries owner, mode, DLL name, creation
 * date and id. The class also supplies the list's icons, localized titles, two optional extra
 * columns, and the DBObjectLiveCache wrapper for loaded data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Procedure
{
    public class ExtendedStoredProcedureListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {

        /// <summary>
        /// Set only by the database constructor; with the Sql constructor it stays null, and that
        /// null is passed on to every child trl.
        /// </summary>
        private readonly string _database;

        public ExtendedStoredProcedureListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ExtendedStoredProcedureListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListESPs;

        }

        /// <summary>
        /// The caller provides the query, so the location string is built with no database.
        /// </summary>
        public ExtendedStoredProcedureListTrl(IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(ExtendedStoredProcedureListTrl), null, null, null, null, conn), conn)
        {
            Sql = sql;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Defaults used when a column is null or does not parse: empty strings, DateTime's
            // default value and an id of 0.
            string procedureName = string.Empty;
            string owner = string.Empty;
            int groupNumber = 0;
            DateTime creationDate = new DateTime();
            string mode = string.Empty;
            string dllName = string.Empty;

            // Despite its name, groupNumber receives the "id" column and ends up as ProcedureID; a
            // value that does not parse leaves 0.
            int.TryParse((row["id"]).ToString(), out groupNumber);
            if (row["name"] != null)
            {
                procedureName = (row["name"]).ToString();
            }
            if (row["owner"] != null)
            {
                owner = (row["owner"]).ToString();
            }
            // DBNull is skipped explicitly; a present but unparsable date also leaves creationDate
            // at its default.
            if (row["createdate"] != null && row["createdate"] != DBNull.Value)
            {
                DateTime.TryParse((row["createdate"]).ToString(), out creationDate);
            }
            if (row["mode"] != null)
            {
                mode = (row["mode"]).ToString();
                // The Init query already emits 'anymode', so this only matters for rows that use
                // the spaced form, for example from a query given to the Sql constructor.
                if (mode.Equals("any mode", StringComparison.InvariantCultureIgnoreCase))
                    mode = "anymode";
            }
            if (row["dll_name"] != null)
            {
                dllName = (row["dll_name"]).ToString();
            }
            // Creation date and id are not stored on the data object; they are set on the trl
            // itself below.
            ExtendedStoredProcedureData dataObj = new ExtendedStoredProcedureData() { ProcedureName = procedureName, Owner = owner, ProcedureMode = mode, DllName = dllName };
            ExtendedStoredProcedureTrl trl = new ExtendedStoredProcedureTrl(_database, procedureName, owner, dataObj, Connection);
            trl.CreationDate = creationDate;
            trl.ProcedureID = groupNumber;
            return trl;
        }

        /// <summary>
        /// Besides the CASE, the query joins sysobjects, sysprocedures and syscomments on id, keeps
        /// type 'XP', and takes max(C.text) as dll_name, so an object with several comment rows
        /// yields the largest text. The result is sorted by name and registered for ASE under
        /// "11.0.0".
        /// </summary>
        public static void Init()
        {
            // The CASE tests sysstat2 bits in order and the first match wins; a row with none of
            // the bits 16, 32 and 256 is unchained, otherwise chained, anymode or dynamic.
            CommonSql.ListESPs.Add("SELECT sp.id,so.name,user_name(so.uid) AS owner,max(so.crdate) as createdate,max(C.text) as dll_name,\r\n" +
"(case when convert(bit, so.sysstat2 & (16 | 32 | 256)) = 0 then 'unchained'\r\n" +
"  when convert(bit, so.sysstat2 & 16) = 1 then 'chained'\r\n" +
"  when convert(bit, so.sysstat2 & 32) = 1 then 'anymode'\r\n" +
"  when convert(bit, so.sysstat2 & 256) = 1 then 'dynamic'\r\n" +
"  else 'anymode'\r\n" +
"end) as 'mode'\r\n" +
"FROM sysobjects so , sysprocedures sp,syscomments C\r\n" +
"WHERE sp.id = so.id\r\n" +
"and C.id = so.id\r\n" +
"and so.type = 'XP'\r\n" +
"group by sp.id,so.name,user_name(so.uid),so.sysstat2\r\n" +
"ORDER BY so.name", "ASE", "11.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return 96;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return 96;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion

        #region BaseTrl implementation

        public override string Description
        {
            get
            {
                return Global.GetString("List of Extended Stored Procedures");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Extended Stored Procedures");
            }
        }

        #endregion

        #region ITrlType Members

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
        /// <summary>
        /// Loaded list data is wrapped in a DBObjectLiveCache tied to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        #endregion

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // The keys "2" and "3" line up with the owner and createdate positions in the Init
                // query (0 id, 1 name, 2 owner, 3 createdate).
                List<TrlExtraColumn> cols =
                    new List<TrlExtraColumn>() { 
                new SimpleExtraColumn(Global.GetString("owner"), "2", true),                 
                new SimpleExtraColumn(Global.GetString("createdate"), "3", true)
                };
                return cols;
            }
        }

        #region ITrlListSource Members

        public bool Sources
        {
            get { return true; }
        }

        #endregion

        #region ITrlListTitle Members

        /// <summary>
        /// Caption is the same localized text as Name.
        /// </summary>
        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }

        #endregion
    }
}
