/*
 * Loads DB2 LUW cursor types from the catalog into the model database. Keys names the one query
 * this loader answers, GetQuery builds its SQL from the shared SELECT plus a WHERE clause for
 * metatype 'C', and GetExtractor returns the delegate that the loader calls for each result row.
 * That delegate builds a node id of schema, optional module and type name, gets the node through
 * CreateAddNode, and copies publication, base object, base type, anchoring, global-variable kind
 * and remarks onto it.
 */
using System;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    class CursorTypeLoaderLuw : AbstractLoaderLuw
   {
        #region CursorTypesLoaderQuery
        /// <summary>
        /// DATATYPEDEP is joined twice: D takes the dependency rows whose BTYPE is not '*', and A
        /// takes the '*' row. A non-empty A.BNAME, or a base of type 'v' or 'V', marks the type as
        /// anchored. When the base is a global variable, V and C look up that variable's own type,
        /// so GLOBAL_VAR_TYPE becomes 'Cursor' or 'Row'; otherwise it is ''. Unknown BTYPE codes
        /// pass through unchanged.
        /// </summary>
        internal const string CursorTypesLoaderQuery =
@"
SELECT SYSIBM.RTRIM(T.TYPESCHEMA) AS TYPESCHEMA, T.TYPENAME,
      T.TYPEMODULENAME, T.PUBLISHED,
      SYSIBM.RTRIM(D.BSCHEMA) AS BASESCHEMA, D.BNAME AS BASENAME,
      CASE D.BTYPE WHEN 'A' THEN 'Alias'
                   WHEN 'R' THEN 'Row type'  
                   WHEN 'T' THEN 'Table'
                   WHEN 'U' THEN 'Typed table'
                   WHEN 'V' THEN 'View'
                   WHEN 'W' THEN 'Typed view'
                   WHEN 'v' THEN 'Global variable'
              ELSE D.BTYPE END AS BASETYPE,
      CASE WHEN A.BNAME <> '' THEN 'Yes'
           WHEN (D.BTYPE = 'v') THEN 'Yes'
           WHEN (D.BTYPE = 'V') THEN 'Yes'
           ELSE 'No' END AS ANCHORED,
      CASE WHEN C.METATYPE = 'C' THEN 'Cursor'
           WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'CURSOR') THEN 'Cursor'
           WHEN C.METATYPE = 'F' THEN 'Row'
           WHEN (C.METATYPE = 'S' AND C.TYPENAME = 'ROW') THEN 'Row'
           ELSE '' END AS GLOBAL_VAR_TYPE,
      T.REMARKS

FROM SYSCAT.DATATYPES T
--#>v97part
  LEFT JOIN SYSCAT.MODULES M ON T.TYPEMODULEID=M.MODULEID
--#<v97part
LEFT OUTER JOIN SYSCAT.DATATYPEDEP D ON T.TYPESCHEMA = D.TYPESCHEMA AND T.TYPENAME = D.TYPENAME AND D.BTYPE <> '*'
LEFT OUTER JOIN SYSCAT.DATATYPEDEP A ON T.TYPESCHEMA = A.TYPESCHEMA AND T.TYPENAME = A.TYPENAME AND A.BTYPE = '*'
LEFT OUTER JOIN SYSCAT.VARIABLES V ON D.BSCHEMA = V.VARSCHEMA AND D.BNAME = V.VARNAME
LEFT OUTER JOIN SYSCAT.DATATYPES C ON V.TYPESCHEMA = C.TYPESCHEMA AND V.TYPENAME = C.TYPENAME
";
        #endregion CursorTypesLoaderQuery

        #region Interface methods
        /// <summary>
        /// Only CursorTypes is listed, so GetQuery and GetExtractor throw QueryNotSupported for any
        /// other key.
        /// </summary>
        public override CNS2Loader.QueryInd[] Keys
      {
         get
         {
            return new CNS2Loader.QueryInd[] { CNS2Loader.QueryInd.CursorTypes };
         }
      }

      public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version)
      {
         switch (key)
         {
            case CNS2Loader.QueryInd.CursorTypes:
               // For a version that IsBetween rejects, null is returned instead of a query.
               if (IsBetween(version, Version97, null))
               {
                  // The COALESCE keeps types that have no module as well as types in modules of
                  // type 'M'. The {0} placeholder in the ClauseExtension block compares
                  // T.TYPESCHEMA. WITH UR reads uncommitted catalog rows.
                  string sql1 = CursorTypesLoaderQuery + @"
WHERE T.METATYPE = 'C'
--#>v97part
  AND COALESCE(M.MODULETYPE, 'M')='M'
--#<v97part
--#>ClauseExtension
  AND T.TYPESCHEMA = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR";
                 return new CNS2Loader.QueryParms(key, sql1, SchemaName, Version97, null, 1);
               }
               else
                  return null;
            default:
               throw QueryNotSupported();
         }
      }

      public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
      {
         switch (key)
         {
            case CNS2Loader.QueryInd.CursorTypes:
               return new ExtractRecord(CursorTypesExtractor);
            default:
               throw QueryNotSupported();
         }
      }
      #endregion  Interface methods

      #region Extractors
      private void CursorTypesExtractor(System.Data.IDataRecord row)
      {
         CursorTypesExtractor(row, DB);
      }
      /// <summary>
      /// Static, so it can fill any CNS2Database; the instance overload above passes its own DB.
      /// </summary>
      internal static void CursorTypesExtractor(System.Data.IDataRecord row, CNS2Database db)
      {
         // A null TYPEMODULENAME adds null in place of a module step. For example, schema S, no
         // module and name C1 give the id S / C1 as a cursor type.
         NodeId datatypeId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TYPESCHEMA"]), SQLObject.Schema)
            + (row["TYPEMODULENAME"] == DBNull.Value ? null : NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TYPEMODULENAME"]), SQLObject.Module))
            + NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TYPENAME"]), SQLObject.CursorType);
         CNS2CursorType checkDatatype = (CNS2CursorType)db.CreateAddNode(datatypeId);
         // The `as string` cast yields null for DBNull, so a missing PUBLISHED value gives false.
         checkDatatype.Published = row["PUBLISHED"] as string == "Y";
         if (row["BASENAME"] != DBNull.Value)
         {
            // BaseObject starts as the bare name, and each later step prepends a part. With all
            // columns present, the final id is BASESCHEMA, then BASEMODULE, then BASENAME.
            checkDatatype.BaseObject = NodeId.Create(((String)row["BASENAME"]), SQLObject.Reference);
            // The query never selects BASEMODULE, so this lookup runs only when the row carries
            // that column.
            object baseModule;
            if (CNS2Loader.TryGetRowValue(row, "BASEMODULE", out baseModule) && baseModule != DBNull.Value)
            {
               checkDatatype.BaseObject = NodeId.Create((string)baseModule, SQLObject.Schema) + checkDatatype.BaseObject;
            }
            if (row["BASESCHEMA"] != DBNull.Value)
            {
               checkDatatype.BaseObject = NodeId.Create((string)row["BASESCHEMA"], SQLObject.Schema) + checkDatatype.BaseObject;
            }
         }
         if (row["BASETYPE"] != DBNull.Value)
         {
            checkDatatype.BaseType = (string)row["BASETYPE"];
         }
         // The ANCHORED CASE always yields 'Yes' or 'No', so this cast never meets DBNull.
         checkDatatype.Anchored = (string)row["ANCHORED"] == "Yes";
         if (row["GLOBAL_VAR_TYPE"] != DBNull.Value)
         {
            checkDatatype.GlobalVarType = (string)row["GLOBAL_VAR_TYPE"];
         }
         checkDatatype.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
      }

      #endregion Extractors
   }
}
