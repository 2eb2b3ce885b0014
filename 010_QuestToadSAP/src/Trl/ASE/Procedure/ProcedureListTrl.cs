/*
 * Lists the ordinary stored procedures of one ASE database. Init adds the catalog query to
 * CommonSql.ListProcedures, and that query returns one row per procedure id and group number.
 * CreateTrl reads each row mostly by column position and builds a ProcedureTrl whose ProcedureData
 * holds name, owner, mode, group number and id. The class also supplies icons, localized titles,
 * three optional extra columns and the DBObjectLiveCache wrapper.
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
    public sealed class ProcedureListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType,
        ITrlExtraColumnsAvailable, ITrlListSource
    {
        /// <summary>
        /// Null when the Sql constructor is used; child ProcedureTrls then get a null database.
        /// </summary>
        private readonly string _database;

        public ProcedureListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProcedureListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = CommonSql.ListProcedures;

        }

        public ProcedureListTrl(IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProcedureListTrl), null, null, null, null, conn), conn)
        {
            Sql = sql;
        }

        /// <summary>
        /// Columns are read by position (0 name, 1 groupnumber, 2 owner, 3 crdate, 5 mode), so they
        /// must stay in the SELECT order of the Init query; id at position 4 is read by name.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string procedureName = string.Empty;
            string owner = string.Empty;
            int groupNumber = 1;//Default group number when none is specified.
            DateTime creationDate = new DateTime();
            string mode = string.Empty;
            if (row[0] != null)
            {
                procedureName = (row[0]).ToString();
            }
            if (row[1] != null)
            {
                // A null cell keeps the default 1. A value that fails to parse, including DBNull,
                // which has empty text, sets groupNumber to 0 because TryParse always writes its
                // out parameter.
                int.TryParse((row[1]).ToString(), out groupNumber);
            }
            if (row[2] != null)
            {
                owner = (row[2]).ToString();
            }
            // DBNull is skipped; an unparsable date leaves the DateTime default.
            if (row[3] != null && row[3] != DBNull.Value)
            {
                DateTime.TryParse((row[3]).ToString(), out creationDate);
            }
            if (row[5] != null)
            {
                mode = (row[5]).ToString();
                // Init's query already returns 'anymode'; this only matters for rows that spell
                // the mode with a space.
                if (mode.Equals("any mode", StringComparison.InvariantCultureIgnoreCase))
                    mode = "anymode";
            }
            int groupID = 0;
            // groupID receives sp.id, the object id, not a group number; a value that does not
            // parse gives 0.
            int.TryParse((row["id"]).ToString(), out groupID);
            ProcedureData dataObj = new ProcedureData() { ProcedureName = procedureName, Owner = owner, ProcedureMode = mode, GroupNumber = groupNumber, ID = groupID };
            ProcedureTrl trl = new ProcedureTrl(_database, procedureName, owner, dataObj, Connection);
            trl.CreationDate = creationDate;
            // The ProcedureID setter writes into the same ProcedureData.ID, so this repeats the
            // value already stored in dataObj.
            trl.ProcedureID = groupID;
            return trl;
        }

        /// <summary>
        /// Grouping by sp.id and sp.number yields one row per member of a procedure group. Rows
        /// whose sysstat2 has the 33554432 bit set are excluded. The sort key is name + ";" +
        /// number as text, so "p;10" sorts before "p;2".
        /// </summary>
        public static void Init()
        {
            CommonSql.ListProcedures.Add("SELECT max (so.name) AS name,\r\n" +
               "       sp.number AS groupnumber,\r\n" +
               "       user_name(max(so.uid)) AS owner,       \r\n" +
               "       max (so.crdate) AS crdate,\r\n" +
               "       sp.id,\r\n" +
               "       (case\r\n" +
               "         when so.sysstat2 & (16 | 32 | 256) = 0 then 'unchained'\r\n" +
               "         when convert(bit, so.sysstat2 & 16) = 1 then 'chained'\r\n" +
               "         when convert(bit, so.sysstat2 & 32) = 1 then 'anymode'\r\n" +
               "         when convert(bit, so.sysstat2 & 256) = 1 then 'dynamic'\r\n" +
               "         else 'anymode'\r\n" +
               "       end) as 'mode'\r\n" +
               "  FROM sysobjects so, sysprocedures sp\r\n" +
               " WHERE     sp.id = so.id\r\n" +
               "       AND so.type = 'P'\r\n" +
                "       AND so.sysstat2 & 33554432 != 33554432\r\n" +
               "GROUP BY sp.id, sp.number, so.sysstat2\r\n" +
               "ORDER BY (max(so.name)+\";\"+convert(varchar,sp.number)) asc", "ASE", "11.0.0");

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
                return Global.GetString("List of Procedures");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Procedures");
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
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        #endregion

        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Keys "2", "3" and "5" match the owner, crdate and mode positions of the Init
                // query; only Owner is passed true.
                List<TrlExtraColumn> cols =
                    new List<TrlExtraColumn>() { 
                new SimpleExtraColumn(Global.GetString("Owner"), "2", true),                 
                new SimpleExtraColumn(Global.GetString("CreationDate"), "3", false),
                new SimpleExtraColumn(Global.GetString("Mode"), "5", false)};
                return cols;
            }
        }
        #endregion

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
