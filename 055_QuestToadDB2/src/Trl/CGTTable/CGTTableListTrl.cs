/*
 * Lists created global temporary tables (catalog Type 'G') in one schema. GenerateSql builds one
 * query set with three variants: DB2 9.7 reads Syscat.Tables, while DB2ZOS 8.1 and 9.1 read
 * Sysibm.Systables, and 9.1 adds an Owner column. The {{...}} markers bracket the select list, the
 * schema test, the filter and the ordering. ExtraColumnsAvailable points at result columns by
 * their zero-based position in these select lists, so the two must change together. For full
 * (non-count) fetches, CreateAdapter hooks ProcessNewRow, which on DB2 swaps the Type and Status
 * codes for display text. Init registers the "CGTTABLE" object type together with factories for
 * this list and for CGTTableTrl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.CGTTable
{
    [DB2InitStepAttribute(Loading.InitPriority.Lower)]
    public sealed class CGTTableListTrl : DB2BaseSubSchemaObjectListTrl, ITrlHasColumnList, ITrlExtraColumnsAvailable
    {
        private static string[] YesNoValues = {"Y", "N"};
        private static string[] YesNoSubst = {GlobalString.Yes, GlobalString.No};

        /// <summary>
        /// TypeValues/TypeSubst and LUW_StatusValues/LUW_StatusSubst are parallel arrays: the code
        /// at index i is shown as the text at the same index. For example, status "C" becomes the
        /// translated "Check Pending".
        /// </summary>
        private static readonly string[] TypeValues = {"G"};
        private static readonly string[] TypeSubst = {GlobalString.TemporaryTable};
        private static readonly string[] LUW_StatusValues = {"C", "N", "X"};
        private static readonly string[] LUW_StatusSubst = {Global.GetString("Check Pending"), Global.GetString("Normal"), Global.GetString("Inoperative")};
        /// <summary>
        /// Column positions of TYPE and STATUS. Built lazily from the first processed row's table
        /// and then reused for every later row of this instance.
        /// </summary>
        private Dictionary<string, int> rowReplace;

        /// <summary>
        /// Builds the location from the connection's type path, "CGTTABLE" and the schema. The
        /// schema check runs only after the chained constructors have already run.
        /// </summary>
        public CGTTableListTrl(IConnection conn, string schemaName)
            : this(CombineLocation(conn.TypeTrlPath, "CGTTABLE", schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }

        public CGTTableListTrl(string trl, TrlParser parser, IConnection conn)
            : base(GlobalString.CGTTables, 887, "173",
                trl, conn)
        {
        }

        public CGTTableListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            Sql result = new Sql(this.GetType(), this.GetType().FullName, "Create Global Temporary Tables list",
                @"select {{Count(Start)}} TabName, TabSchema, Remarks, Definer, TBSpace,
                                        Index_TBSpace, Long_TBSpace, Create_Time, Stats_Time, Type,
                                        Refresh, Const_Checked, Locksize, DataCapture, Volatile, Append_Mode,
                                        Compression, DropRule, Log_Attribute, Pctfree, AvgRowSize, Status,
                                        Colcount, Card, NPages {{Count(End)}}
                                        from Syscat.Tables
                                        where {{Schema(Start)}} TabSchema = ? and {{Schema(End)}}
                                        Type = 'G' {{Filter}}
                                        {{Count(Start)}} order by TabSchema, TabName  {{Count(End)}}
                                        for fetch only with UR",
                "DB2", "9.7");
            // z/OS 8.1 variant. Most text columns are right-trimmed in SQL. Its column order (name
            // 0, creator 1, remarks 2, createdby 3, ... CreatedTS 21, AlteredTS 22) is what the
            // z/OS branch of ExtraColumnsAvailable indexes.
            result.Add(@"select {{Count(Start)}}
  sysibm.rtrim(Name) as name, sysibm.rtrim(Creator) as creator,
  sysibm.rtrim(Remarks) as remarks,
  sysibm.rtrim(CreatedBy) as createdby, obid, sysibm.rtrim(DBName) as dbname, sysibm.rtrim(TSName) as tsname,
  Type, Status, Cardf, ColCount, KeyColumns,
  RecLength, NPagesF, Auditing, DataCapture, Encoding_Scheme, Num_Dep_MQts,
  Version, Label, Security_Label, CreatedTS, AlteredTS, StatsTime {{Count(End)}}
  from Sysibm.Systables
  where {{Schema(Start)}} Creator = ? and {{Schema(End)}}
  Type = 'G' {{Filter}}
  {{Count(Start)}}order by creator, name{{Count(End)}}
  for fetch only with UR",
                "DB2ZOS", "8.1");
            // z/OS 9.1 variant. Identical to 8.1 except that owner is inserted before CreatedTS,
            // which shifts CreatedTS to 22 and AlteredTS to 23.
            result.Add(@"select {{Count(Start)}}
  sysibm.rtrim(Name) as name, sysibm.rtrim(Creator) as creator,  
  sysibm.rtrim(Remarks) as remarks,
  sysibm.rtrim(CreatedBy) as createdby, obid, sysibm.rtrim(DBName) as dbname, sysibm.rtrim(TSName) as tsname,  
  Type, Status, Cardf, ColCount, KeyColumns,	 
  RecLength, NPagesF, Auditing, DataCapture, Encoding_Scheme, Num_Dep_MQts,  
  Version, Label, Security_Label, sysibm.rtrim(Owner) as owner, CreatedTS, AlteredTS, StatsTime {{Count(End)}}  
  from Sysibm.Systables  
  where {{Schema(Start)}} Creator = ? and {{Schema(End)}}
  Type = 'G' {{Filter}}  
  {{Count(Start)}}order by creator, name{{Count(End)}}  
  for fetch only with UR",
                "DB2ZOS", "9.1");
            return result;
        }

        public static void Init()
        {
            // The first delegate builds the schema-level list and the second builds a single table
            // node from its location.
            DB2ObjectTypeInfo.Register("CGTTABLE", GlobalString.CGTTable, GlobalString.CGTTables,
                delegate(IConnection conn, string schema) { return new CGTTableListTrl(conn, schema); },
                delegate(string trl, IConnection conn) { return new CGTTableTrl(trl, conn); });
        }

        public override string ParentDescription
        {
            get
            {
                // On DB2 connections the list is grouped under Additional Objects; other
                // connection types keep the inherited parent description.
                return this.Connection.IsLuw() ? GlobalString.AdditionalObjects : base.ParentDescription;
            }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return CreateTrl(row, null);
        }

        public override string Name
        {
            get { return GlobalString.TemporaryTable; }
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        public override Type FilterInfoType
        {
            // Only connection type "DB2" gets the LUW table filter; all other types fall back to
            // the base filter type.
            get { return Connection.Type == "DB2" ? typeof (TableFilterInfoLUW) : base.FilterInfoType; }
        }

        public bool HasColumnList
        {
            get { return true; }
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            // Each string is the zero-based column position in the matching query above. In the
            // DB2 query, 1 is TabSchema, 9 is Type, 21 is Status and 22 is Colcount. Connection
            // types other than DB2 and DB2ZOS get an empty list.
            get
            {
                List<TrlExtraColumn> extras = new List<TrlExtraColumn>();
                if (Connection.Type == "DB2")
                {
                    extras.Add(new SimpleExtraColumn(DB2Captions.Schema, "1"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Definer, "3"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Tablespace, "4"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Type, "9"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Created, "7"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Status, "21"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Columns, "22"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Remarks, "2"));
                }
                else if (Connection.Type == "DB2ZOS")
                {
                    extras.Add(new SimpleExtraColumn(DB2Captions.Creator, "1"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.CreatedBy, "3"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Database, "5"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Tablespace, "6"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Type, "7"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Status, "8"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Rows, "9"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Columns, "10"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.RecordLength, "12"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Pages, "13"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.EncodingScheme, "16"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Version, "18"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.Label, "19"));
                    extras.Add(new SimpleExtraColumn(DB2Captions.SecurityLabel, "20"));
                    // Positions from 21 on depend on the server version. Before V91: Created is 21
                    // and Altered is 22. From V91: Owner is 21, Created is 22 and Altered is 23,
                    // matching the extra owner column in the 9.1 query.
                    int col = 21;
                    if (Connection.Version >= Constants.Versions.V91)
                    {
                        extras.Add(new SimpleExtraColumn(DB2Captions.Owner, col.ToString().Trim()));
                        col++;
                    }
                    extras.Add(new SimpleExtraColumn(DB2Captions.Created, col.ToString().Trim()));
                    col++;
                    extras.Add(new SimpleExtraColumn(DB2Captions.Altered, col.ToString().Trim()));
                    col++;
                    // Remarks sits at position 2 in both z/OS variants, so its position does not
                    // move with the version.
                    extras.Add(new SimpleExtraColumn(DB2Captions.Remarks, "2"));
                }
                return extras;
            }
        }

        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            ToadDataAdapter result = base.CreateAdapter(connection, filterInfo, countOnly);
            // Count-only queries return no table rows, so the code replacement is attached only
            // for full fetches.
            if (!countOnly)
                result.PrePostProcess += ProcessNewRow;
            return result;
        }

        private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            // args.Data is the row's value array and is changed in place; the replaced strings are
            // what the list displays.
            object[] data = args.Data;
            int index;
            if (rowReplace == null)
            {
                rowReplace = new Dictionary<string, int>();
                FastTable fd = args.Table;
                // A column is recorded only if it exists. The z/OS queries return
                // lowercase-aliased names, so which entries are found depends on how IndexOf
                // compares names.
                if ((index = fd.Columns.IndexOf("TYPE")) >= 0)
                    rowReplace.Add("TYPE", index);
                if ((index = fd.Columns.IndexOf("STATUS")) >= 0)
                    rowReplace.Add("STATUS", index);
            }
            // Only DB2 (LUW) rows have their codes replaced; z/OS values pass through unchanged
            // even though the column positions were recorded.
            if (Connection.Type == "DB2")
            {
                if (rowReplace.TryGetValue("TYPE", out index))
                    data[index] = DBUtil.ReplaceColumnValue(data[index].ToString().TrimEnd(), TypeValues, TypeSubst);
                if (rowReplace.TryGetValue("STATUS", out index))
                    data[index] = DBUtil.ReplaceColumnValue(data[index].ToString().TrimEnd(), LUW_StatusValues,
                        LUW_StatusSubst);
            }
        }
    }
}
