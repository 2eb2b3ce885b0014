/*
 * Loads DB2 LUW row types and their fields into a CNS2Database. Each query key is paired with
 * catalog SQL and a record extractor. GetQuery builds the SQL from a shared SELECT plus a
 * key-specific WHERE tail, or returns null when IsBetween rejects the server version against
 * Version97. GetExtractor returns the method that turns each result row into a node. Row types are
 * identified by schema, optional module and type name, and fields add their field name under that
 * same path, so both extractors must build the parent part the same way.
 */
using System;
using System.Data;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    class RowTypeLoaderLuw : AbstractLoaderLuw
    {
        #region Queries

        /// <summary>
        /// Shared SELECT for row types; GetQuery appends the WHERE and read-only clauses. DISTINCT
        /// collapses duplicate rows produced by the four outer joins. A type counts as anchored
        /// when its '*' dependency row has a non-empty BNAME, or when its other dependency is a
        /// global variable ('v') whose type is CURSOR or ROW. Only then are BASESCHEMA, BASENAME
        /// and BASETYPE taken from D; otherwise they are ''. COALESCE with '`' lets two NULL module
        /// names match, since NULL = NULL is not true in SQL. Example: C.METATYPE 'F' yields
        /// GLOBAL_VAR_TYPE 'Row'.
        /// </summary>
        internal const string RowTypesLoaderQuery = @"
SELECT DISTINCT SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.TYPENAME,
    T.TYPEMODULENAME, T.PUBLISHED, T.ATTRCOUNT,
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN 'Yes'
     ELSE 'No' END AS ANCHORED,      
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN SYSIBM.RTRIM(D.BSCHEMA)
     ELSE '' END AS BASESCHEMA,
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN D.BNAME
     ELSE '' END AS BASENAME,
CASE WHEN C.METATYPE = 'C' THEN 'Cursor'
     WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'CURSOR') THEN 'Cursor'
     WHEN C.METATYPE = 'F' THEN 'Row'
     WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'ROW') THEN 'Row'
     ELSE '' END AS GLOBAL_VAR_TYPE,
CASE WHEN ((A.BNAME <> '') OR (D.BTYPE = 'v' AND (C.TYPENAME = 'CURSOR' OR C.TYPENAME = 'ROW'))) THEN
CASE D.BTYPE WHEN 'A' THEN 'Alias'
             WHEN 'R' THEN 'Row type'  
             WHEN 'T' THEN 'Table'
             WHEN 'U' THEN 'Typed table'
             WHEN 'V' THEN 'View'
             WHEN 'W' THEN 'Typed view'
             WHEN 'v' THEN 'Global variable'
                  ELSE D.BTYPE END
     ELSE '' END AS BASETYPE,
T.REMARKS

FROM SYSCAT.DATATYPES T
--#>v97part
  LEFT JOIN SYSCAT.MODULES M ON T.TYPEMODULEID=M.MODULEID
--#<v97part
LEFT OUTER JOIN SYSCAT.DATATYPEDEP D
  ON T.TYPESCHEMA = D.TYPESCHEMA
  AND COALESCE(T.TYPEMODULENAME, '`') = COALESCE(D.TYPEMODULENAME, '`')
  AND T.TYPENAME = D.TYPENAME
  AND D.BTYPE <> '*'
LEFT OUTER JOIN SYSCAT.DATATYPEDEP A
  ON T.TYPESCHEMA = A.TYPESCHEMA
  AND COALESCE(T.TYPEMODULENAME, '`') = COALESCE(A.TYPEMODULENAME, '`')
  AND T.TYPENAME = A.TYPENAME
  AND A.BTYPE = '*'
LEFT OUTER JOIN SYSCAT.VARIABLES V
  ON D.BSCHEMA = V.VARSCHEMA
  AND COALESCE(D.BMODULENAME, '`') = COALESCE(V.VARMODULENAME, '`')
  AND D.BNAME = V.VARNAME
LEFT OUTER JOIN SYSCAT.DATATYPES C
  ON V.TYPESCHEMA = C.TYPESCHEMA
  AND COALESCE(V.TYPEMODULENAME, '`') = COALESCE(C.TYPEMODULENAME, '`')
  AND V.TYPENAME = C.TYPENAME    
";

        /// <summary>
        /// Shared SELECT for row-type fields. The INNER JOIN to DATATYPES drops any field whose
        /// type has no row there. METATYPE is reduced to 'Built-In', 'Structured' or 'Distinct' so
        /// the extractor can branch on it.
        /// </summary>
        internal const string RowTypeFieldsLoaderQuery = @"
SELECT SYSIBM.RTRIM(F.TYPESCHEMA) AS TYPESCHEMA, F.TYPENAME, 
      F.FIELDNAME, F.FIELDTYPESCHEMA, F.TYPEMODULENAME, F.FIELDTYPENAME, 
      F.ORDINAL, F.LENGTH, F.SCALE,
      T.SOURCESCHEMA, T.SOURCENAME, T.SOURCETYPEID,
      T.TYPEID AS BUILT_IN_TYPE_ID,
      CASE WHEN T.METATYPE = 'S' THEN 'Built-In'
           WHEN T.METATYPE = 'R' THEN 'Structured'
           ELSE 'Distinct' END METATYPE,
      F.CODEPAGE, F.COLLATIONSCHEMA, F.COLLATIONNAME

FROM SYSCAT.ROWFIELDS F
--#>v97part
LEFT JOIN SYSCAT.MODULES M ON F.TYPESCHEMA=M.MODULESCHEMA AND F.TYPEMODULENAME = M.MODULENAME
--#<v97part
INNER JOIN SYSCAT.DATATYPES T
    ON F.FIELDTYPESCHEMA = T.TYPESCHEMA
    AND COALESCE(F.FIELDTYPEMODULENAME,'`') = COALESCE(T.TYPEMODULENAME,'`')
    AND F.FIELDTYPENAME = T.TYPENAME
";

        #endregion

        public override CNS2Loader.QueryInd[] Keys => new CNS2Loader.QueryInd[] {
            CNS2Loader.QueryInd.RowTypes,
            CNS2Loader.QueryInd.RowTypeFields,
        };

        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, PlInterfaces.ICNSVersion version)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.RowTypes:
                    // Keeps only DATATYPES rows with METATYPE 'F', the rows the extractor casts to
                    // CNS2RowType. The {0} placeholder is paired with the SchemaName argument.
                    return IsBetween(version, Version97, null) ? new CNS2Loader.QueryParms(key,
                        RowTypesLoaderQuery +
@"
WHERE T.METATYPE = 'F'
--#>v97part
  AND COALESCE(M.MODULETYPE, 'M')='M'
--#<v97part
--#>ClauseExtension
--#>v97part
  AND T.TYPEMODULENAME IS NULL
--#<v97part
  AND T.TYPESCHEMA = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR"
                    , SchemaName, Version97, null, 1) : null;
                case CNS2Loader.QueryInd.RowTypeFields:
                    // ORDER BY F.ORDINAL makes the field rows, and so the field nodes, arrive in
                    // ordinal order.
                    return IsBetween(version, Version97, null) ? new CNS2Loader.QueryParms(key,
                        RowTypeFieldsLoaderQuery +
@"
WHERE 1=1
--#>v97part
  AND COALESCE(M.MODULETYPE, 'M')='M'
--#<v97part
--#>ClauseExtension
--#>v97part
  AND F.TYPEMODULENAME IS NULL
--#<v97part
  AND F.TYPESCHEMA = {0}
--#<ClauseExtension
ORDER BY F.ORDINAL
FOR READ ONLY WITH UR"
                    , SchemaName, Version97, null, 1) : null;

                // Any key not listed in Keys is rejected with the exception from
                // QueryNotSupported.
                default:
                    throw QueryNotSupported();
            }
        }

        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            switch (key)
            {
                case CNS2Loader.QueryInd.RowTypes:
                    return new ExtractRecord(RowTypesExtractor);
                case CNS2Loader.QueryInd.RowTypeFields:
                    return new ExtractRecord(RowTypeFieldsExtractor);
                default:
                    throw QueryNotSupported();
            }
        }

        private void RowTypesExtractor(IDataRecord row)
        {
            RowTypesExtractor(row, DB);
        }

        /// <summary>
        /// The node id is schema + module + row-type name, with null as the module part when
        /// TYPEMODULENAME is NULL. The base columns can still be NULL when only the '*' dependency
        /// matched, because the CASE then reads D's columns from a join with no row. Each is
        /// therefore checked, and a NULL leaves the property unchanged.
        /// </summary>
        internal static void RowTypesExtractor(IDataRecord row, CNS2Database db)
        {
            PlInterfaces.NodeId rtId = PlInterfaces.NodeId.Create(
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPESCHEMA"]), PlInterfaces.SQLObject.Schema) +
                (row["TYPEMODULENAME"] == DBNull.Value ? null :
                PlInterfaces.NodeId.Create(Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPEMODULENAME"]), PlInterfaces.SQLObject.Module)) +
                PlInterfaces.NodeId.Create(Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPENAME"]), PlInterfaces.SQLObject.RowType);

            CNS2RowType rt = (CNS2RowType)db.CreateAddNode(rtId);
            // The as-cast turns NULL or a non-string into null, so anything other than "Y" gives
            // false.
            rt.Published = (row["PUBLISHED"] as string) == "Y";
            if (row["BASESCHEMA"] != DBNull.Value)
            {
                rt.BaseObject.Schema = (string)row["BASESCHEMA"];
            }
            if (row["BASENAME"] != DBNull.Value)
            {
                rt.BaseObject.Name = (string)row["BASENAME"];
            }
            if (row["BASETYPE"] != DBNull.Value)
            {
                rt.BaseType = (string)row["BASETYPE"];
            }
            // The query's CASE only ever yields 'Yes' or 'No', so the direct cast does not meet
            // NULL.
            string sAnchored = (string)row["ANCHORED"];
            if (sAnchored == "Yes")
            {
                rt.Anchored = true;
            }
            else
            {
                rt.Anchored = false;
            }
            // ATTRCOUNT is unboxed straight to short, so the provider must return it as a 16-bit
            // value.
            rt.FieldsCount = (short)row["ATTRCOUNT"];
            if (row["GLOBAL_VAR_TYPE"] != DBNull.Value)
            {
                rt.GlobalVarType = (string)row["GLOBAL_VAR_TYPE"];
            }
            rt.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
        }

        private void RowTypeFieldsExtractor(IDataRecord row)
        {
            RowTypeFieldsExtractor(row, DB);
        }

        /// <summary>
        /// The field id extends the row-type path with the field name. It therefore lands under the
        /// node RowTypesExtractor creates from the same schema, module and type name.
        /// </summary>
        internal static void RowTypeFieldsExtractor(IDataRecord row, CNS2Database db)
        {
            PlInterfaces.NodeId fldId = PlInterfaces.NodeId.Create(
                Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPESCHEMA"]), PlInterfaces.SQLObject.Schema) +
                (row["TYPEMODULENAME"] == DBNull.Value ? null :
                PlInterfaces.NodeId.Create(Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPEMODULENAME"]), PlInterfaces.SQLObject.Module)) +
                PlInterfaces.NodeId.Create(Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["TYPENAME"]), PlInterfaces.SQLObject.RowType) +
                PlInterfaces.NodeId.Create(Common.Pl.CNSTextHelper.TrimEndDB2Name((string)row["FIELDNAME"]), PlInterfaces.SQLObject.RowTypeField);

            CNS2Field fld = (CNS2Field)db.CreateAddNode(fldId);
            fld.SeqNo = Convert.ToInt32(row["ORDINAL"]);

            // Trailing blanks are trimmed before comparing with the literals produced by the
            // query's CASE.
            string metaType = row["METATYPE"].ToString().TrimEnd();
            if (metaType == "Built-In")
            {
                // Built-in field types are described by the catalog type id plus length, scale and
                // code page.
                CNS2Loader.FillSysType_UDB(fld.Datatype, row["BUILT_IN_TYPE_ID"], row["LENGTH"], row["SCALE"], row["CODEPAGE"]);
            }
            else
            {
                // Every metatype other than Built-In, Structured included, is recorded as a
                // distinct type. Its base comes from SOURCETYPEID and its custom name from
                // FIELDTYPESCHEMA and FIELDTYPENAME.
                fld.Datatype.TypeInd = PlInterfaces.DataTypeInd.DistinctType;
                // Throws KeyNotFoundException if SOURCETYPEID is missing from the type map; a NULL
                // source id gives UnknownType.
                fld.Datatype.BaseTypeInd = row["SOURCETYPEID"] == DBNull.Value ? PlInterfaces.DataTypeInd.UnknownType : CNS2Loader.s_dictTypesUDB[Convert.ToInt32(row["SOURCETYPEID"])];
                fld.Datatype.SetCustom((string)row["FIELDTYPESCHEMA"], (string)row["FIELDTYPENAME"]);
            }
        }
    }
}
