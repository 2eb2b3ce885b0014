/*
 * Lists DB2 federated function mappings read from SYSCAT.FUNCMAPPINGS as a node under the
 * federated folder. Init must run before any instance is built, because the constructor copies the
 * static query it creates into Sql. After each query the QueryDone handler rewrites function names
 * in the returned table. The remaining members give the tree a fixed image, a help topic and the
 * optional columns the user may add.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Wrapper;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    public sealed class FunctionMappingListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic, ITrlExtraColumnsAvailable
    {
        private readonly int imageIndex;

        public FunctionMappingListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // Reads the static field that Init sets; an instance built before Init has run gets a
            // null query.
            Sql = sqlFunctionMappings;
            imageIndex = 624;
            // Hooked in the constructor so every result of this node is patched before it is
            // shown.
            QueryDone += FunctionMappingListTrl_QueryDone;
        }

        public FunctionMappingListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        void FunctionMappingListTrl_QueryDone(object sender, EventArgs e)
        {
            // GetDataTable can hand back null, and then there is nothing to patch.
            FastTable functionMappings = TrlUtil.GetDataTable(sender);

            if (null == functionMappings)
                return;

            // BeginLoadData and EndLoadData bracket the in-place edits to the rows below.
            functionMappings.BeginLoadData();
            if (functionMappings.Rows.Count > 0)
            {
                foreach (FastRow row in functionMappings.Rows)
                {
                    string specificName = row["FUNCNAME"].ToString();
                    // Only values that contain the fragment change: SYSIBM.TIMESTMP becomes
                    // SYSIBM.TIMESTAMP, and the rest of the text stays as it is.
                    if (specificName.Contains("SYSIBM.TIMESTMP"))
                    {
                        row["FUNCNAME"] = specificName.Replace("SYSIBM.TIMESTMP", "SYSIBM.TIMESTAMP");
                    }
                }
            }
            functionMappings.EndLoadData();
        }

        public static void Init()
        {
            // Registered for DB2 version 8.1 under the key ShowFunctionMappings.
            sqlFunctionMappings = new Sql(typeof(FunctionMappingListTrl), "ShowFunctionMappings", "All function mappings in a database", strFunctionMappings, "DB2", "8.1");
        }

        /// <summary>
        /// FOR FETCH ONLY WITH UR opens a read-only cursor at uncommitted-read isolation, so the
        /// catalog read does not wait on locks that other transactions hold.
        /// </summary>
        private const string strFunctionMappings = "SELECT FUNCTION_MAPPING, FUNCID, FUNCSCHEMA, FUNCNAME, SPECIFICNAME, SERVERNAME, CREATE_TIME, REMARKS FROM SYSCAT.FUNCMAPPINGS FOR FETCH ONLY WITH UR";
        private static Sql sqlFunctionMappings;

        public override string Name
        {
            get { return DB2Captions.FunctionMappings; }
        }

        #region Dependency Members

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return WrapperListTrl.FederatedFolder; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion Dependency Members

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "38"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion ITrlHelpTopic Members

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Index strings follow SELECT list positions: "1" is FUNCID and "7" is REMARKS, and
        /// FUNCTION_MAPPING at "0" is not offered. A new list is built on each read.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                columns.Add(new SimpleExtraColumn(DB2Captions.FunctionID, "1", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.FunctionSchema, "2", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.FunctionName, "3", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.SpecificName, "4", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.Server, "5", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.Created, "6", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.Comment, "7", false));
                return columns;
            }
        }

        #endregion ITrlExtraColumnsAvailable Members
    }
}
