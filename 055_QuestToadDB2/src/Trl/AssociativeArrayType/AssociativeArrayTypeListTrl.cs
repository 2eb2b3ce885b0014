/*
 * Lists associative array types, building one AssociativeArrayTypeTrl per row of a catalog query.
 * Init registers the ASSOCIATIVEARRAYTYPE key with two factories, one for this list and one for
 * single items, and the same key is a segment of the list's location. The query reads
 * SYSCAT.DATATYPES on DB2 and SYSIBM.SYSDATATYPES on DB2ZOS. ExtraColumnsAvailable names column
 * positions that must match whichever row shape the connection returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.AssociativeArrayType {
    [DB2InitStep(InitPriority.First)]
    public sealed class AssociativeArrayTypeListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable {
        public AssociativeArrayTypeListTrl(IConnection conn, string schemaName = null)
            : this(CombineLocation(conn.TypeTrlPath, "ASSOCIATIVEARRAYTYPE", schemaName), conn) {
            // Runs after the chained constructor has already built the location from schemaName,
            // which defaults to null.
            CheckStringIsNotTrl(schemaName);
        }

        /// <summary>
        /// 734 is also the ImageIndex that AssociativeArrayTypeTrl sets.
        /// </summary>
        private AssociativeArrayTypeListTrl(string trl, IConnection conn)
            : base(Quest.Toad.DB2.Common.GlobalString.AssociativeArrayTypes, 734, "31", trl, conn) {
        }

        protected internal override Sql GenerateSql() {
            // The DB2 row shape is TYPENAME 0, TYPESCHEMA 1, METATYPE 2, SOURCESCHEMA 3,
            // SOURCENAME 4, LENGTH 5, REMARKS 6. SOURCENAME is rebuilt for two source types. For
            // type 16, LENGTH 10 with SCALE 2 gives 'DECIMAL(10, 2)' and SCALE 0 gives
            // 'DECIMAL(10)'. For type 108, SCALE 3 gives 'TIMESTAMP(3)', but SCALE 6 keeps the
            // plain source name. The Schema section holds the only ? marker.
            Sql result = new Sql(GetType(), GetType().FullName, "Associative Array Type List", @"SELECT {{Count(Start)}} TYPENAME, TYPESCHEMA,  METATYPE,
            SOURCESCHEMA,
            CASE (SOURCETYPEID) 
            WHEN 16 THEN 
            CASE WHEN SCALE > 0 THEN 'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')' ELSE 'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ')' END
            WHEN 108 THEN CASE WHEN SCALE <> 6 THEN 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')' ELSE SOURCENAME END
            ELSE SOURCENAME END AS SOURCENAME,
            LENGTH, 
            REMARKS {{Count(End)}}
          FROM SYSCAT.DATATYPES D
          WHERE METATYPE = 'L' 
            AND TYPEMODULENAME IS NULL 
            {{Schema(Start)}} 
            AND TYPESCHEMA = ? 
            {{Schema(End)}} {{Filter}}
          {{Count(Start)}} 
          ORDER BY TYPESCHEMA, TYPENAME 
          {{Count(End)}}
          FOR FETCH ONLY WITH UR", "DB2", "9.7");

            // Second dialect on the same Sql object, for DB2ZOS 11.0. NAME is selected twice, so
            // every position is one higher than on DB2: NAME 0, TYPENAME 1, SCHEMA 2, and so on up
            // to REMARKS 7.
            result.Add(@"SELECT {{Count(Start)}} T.* {{Count(End)}} FROM (
                   SELECT NAME, NAME AS TYPENAME, SCHEMA,  METATYPE,
                       SOURCESCHEMA,
                       CASE (SOURCETYPEID) 
                       WHEN 16 THEN 
                       CASE WHEN SCALE > 0 THEN 'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')' ELSE 'DECIMAL(' || SYSIBM.RTRIM(CHAR(D.LENGTH)) || ')' END
                       WHEN 108 THEN CASE WHEN SCALE <> 6 THEN 'TIMESTAMP(' || SYSIBM.RTRIM(CHAR(D.SCALE)) || ')' ELSE SOURCETYPE END
                       ELSE SOURCETYPE END AS SOURCENAME,
                       LENGTH, 
                       REMARKS 
                   FROM SYSIBM.SYSDATATYPES D) AS T 
                  WHERE METATYPE = 'L' 
                    {{Schema(Start)}} 
                    AND SCHEMA = ? 
                    {{Schema(End)}} {{Filter}}
                {{Count(Start)}}
                ORDER BY SCHEMA, TYPENAME 
                {{Count(End)}}
                FOR FETCH ONLY WITH UR", "DB2ZOS", "11.0");

            return result;
        }


        protected override ITrl CreateTrl(FastRow row) {
            // Delegates to the base overload, passing '/' as its second argument.
            return CreateTrl(row, "/");
        }

        public static void Init() {
            // The list factory receives the schema, which may be null, and the item factory
            // receives a full location string.
            DB2ObjectTypeInfo.Register("ASSOCIATIVEARRAYTYPE", Quest.Toad.DB2.Common.GlobalString.AssociativeArrayType,
                Quest.Toad.DB2.Common.GlobalString.AssociativeArrayTypes,
                delegate(IConnection conn, string schema) {
                    return new AssociativeArrayTypeListTrl(conn, schema);
                }, delegate(string trl, IConnection conn) {
                    return new AssociativeArrayTypeTrl(trl, conn);
                });
        }

        /// <summary>
        /// Indexes are positions in the result row; METATYPE ("2" on DB2, "3" on z/OS) is never
        /// offered. Any other connection type gets an empty list.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable {
            get {
                List<TrlExtraColumn> result = new List<TrlExtraColumn>();
                // For example, Source Name is column 4 of the DB2 row but column 5 of the z/OS
                // row. Changing either SELECT list in GenerateSql means changing these indexes.
                if (Connection.Type == "DB2") {
                    result.Add(new SimpleExtraColumn(Quest.Toad.DB2.Common.GlobalString.Schema, "1", false));
                    result.Add(new SimpleExtraColumn(Global.GetString("Source Schema"), "3", false));
                    result.Add(new SimpleExtraColumn(Global.GetString("Source Name"), "4", false));
                    result.Add(new SimpleExtraColumn(Global.GetString("Length"), "5", false));
                    result.Add(new SimpleExtraColumn(Quest.Toad.DB2.Common.GlobalString.Remarks, "6", false));
                } else {
                    if (Connection.Type == "DB2ZOS") {
                        result.Add(new SimpleExtraColumn(Quest.Toad.DB2.Common.GlobalString.Schema, "2", false));
                        result.Add(new SimpleExtraColumn(Global.GetString("Source Schema"), "4", false));
                        result.Add(new SimpleExtraColumn(Global.GetString("Source Name"), "5", false));
                        result.Add(new SimpleExtraColumn(Global.GetString("Length"), "6", false));
                        result.Add(new SimpleExtraColumn(Quest.Toad.DB2.Common.GlobalString.Remarks, "7", false));
                    }
                }
                return result;
            }
        }

        public override Type FilterInfoType {
            get {
                // Both dialects share RowTypeFilterInfo; any other connection type gets null.
                if (Connection.Type == "DB2" || Connection.Type == "DB2ZOS")
                    return typeof(Quest.Toad.DB2.Filter.RowTypeFilterInfo);
                return null;
            }
        }

        protected override string FilterString {
            get {
                // Both queries already have WHERE conditions ahead of {{Filter}}.
                return "AND";
            }
        }

        public override string ParentDescription {
            get {
                // Reuses the distinct type list's folder text, so both kinds report the same
                // parent.
                return Quest.Toad.DB2.Trl.DistinctType.DistinctTypeListTrl.DatatypeFolder;
            }
        }
    }
}
