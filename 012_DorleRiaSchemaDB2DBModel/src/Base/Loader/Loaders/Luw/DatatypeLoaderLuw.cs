/*
 * Loads DB2 LUW distinct, structured, array and associative array types, plus the attributes of
 * structured types, into the model database. Each of the two keys has its own SQL in GetQuery and
 * its own extractor in GetExtractor. The type extractor maps METATYPE to a node kind, builds a
 * schema, optional module and name id, creates the node, and then ExtractDatatype fills properties
 * for that metatype. For arrays whose element type is user-defined, this runs a second catalog
 * query through FillBaseDatatype. The attribute extractor creates column nodes under structured
 * types, reading rows ordered by type name and ordinal.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
   class DatatypeLoaderLuw : AbstractLoaderLuw
   {
      #region DatatypeLoaderQuery
      /// <summary>
      /// sdt is the datatype row of the source type, found through sourcetypeid, and sourceissystem
      /// is 1 when that row has metatype 'S'. sourceschema and sourcename are only reported for a
      /// negative sourcetypeid, which marks a user-defined source; otherwise they are null. The Y/N
      /// flags become smallint 1 or 0, and the extractor reads them as short. hi supplies the
      /// supertype of a structured subtype. The v95part and v97part blocks add the array length,
      /// the index type, the module name, PUBLISHED and the module type.
      /// </summary>
      internal const string DatatypeLoaderQuery =
@"
SELECT
  CASE WHEN sdt.metatype = 'S' THEN 1 ELSE 0 END AS sourceissystem,
  sdt.metatype AS sourcemetatype, SYSIBM.RTRIM(hi.super_schema) AS super_schema, hi.super_name, dt.typeid,
  SYSIBM.RTRIM(dt.typeschema) AS typeschema, dt.typename, dt.metatype, dt.definer,
  CASE WHEN dt.sourcetypeid < 0 THEN SYSIBM.RTRIM(dt.sourceschema) ELSE null END AS sourceschema,
  CASE WHEN dt.sourcetypeid < 0 THEN dt.sourcename ELSE null END AS sourcename,
  dt.sourcetypeid, dt.length, dt.scale, dt.codepage,
  sysibm.smallint(CASE WHEN dt.instantiable = 'Y' THEN 1 ELSE 0 END) AS instantiable,
  sysibm.smallint(CASE WHEN dt.with_func_access = 'Y' THEN 1 ELSE 0 END) AS with_func_access,
  sysibm.smallint(CASE WHEN dt.final = 'Y' THEN 1 ELSE 0 END) AS final,
  dt.inline_length, dt.natural_inline_length, dt.remarks
--#>v95part
  ,dt.ARRAY_LENGTH
--#<v95part
--#>v97part
  , dt.ARRAYINDEXTYPEID, dt.ARRAYINDEXTYPELENGTH
  , dt.typemodulename, dt.published
  , m.moduletype
--#<v97part
FROM syscat.datatypes dt
--#>v97part
  LEFT JOIN SYSCAT.MODULES M ON DT.TYPEMODULEID=M.MODULEID
--#<v97part
LEFT OUTER JOIN syscat.datatypes sdt ON sdt.typeid = dt.sourcetypeid 
LEFT OUTER JOIN syscat.hierarchies hi
  ON  hi.sub_schema = dt.typeschema
  AND hi.sub_name = dt.typename 
  AND hi.metatype = dt.metatype
";
      #endregion DatatypeLoaderQuery

      #region Interface methods

      public override CNS2Loader.QueryInd[] Keys
      {
         get
         {
            return new CNS2Loader.QueryInd[] { CNS2Loader.QueryInd.Datatypes,
               CNS2Loader.QueryInd.DatatypesAttrs };
         }
      }

      public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version)
      {
         switch (key)
         {
            case CNS2Loader.QueryInd.Datatypes:
               {
                  // Metatypes 'T', 'R', 'A' and 'L' match the cases in DatatypesExtractor; any
                  // other metatype throws there. With a schema filter applied, only types outside
                  // modules are returned. From 10.5 on the distinct type columns the extractor
                  // reads are added after REMARKS.
                  String sql1 = 
DatatypeLoaderLuw.DatatypeLoaderQuery.Replace("dt.remarks", "dt.remarks" + (version.CompareTo("10.5") >= 0 ? ", dt.typerules, dt.nulls, dt.constraint_text" : "")) + @"
WHERE dt.metatype IN ('T', 'R', 'A', 'L')
--#>v97part
  AND COALESCE(M.MODULETYPE, 'M')='M'
--#<v97part

--#>ClauseExtension
--#>v97part
  AND COALESCE(dt.typemodulename, '`') = '`'
--#<v97part
  AND dt.typeschema = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR";

                  return new CNS2Loader.QueryParms(key, sql1, SchemaName);
               }
            case CNS2Loader.QueryInd.DatatypesAttrs:
               {
                  // Each attribute is joined to the datatype row of its own type. When that type
                  // is a system type (metatype 'S'), the attribute type schema and name are nulled
                  // and typeissystem is 1. nullif drops a schema equal to the owning type's
                  // schema, so the extractor falls back to the owner's schema. isinherited is 1
                  // when an attribute's source type differs from its owner; for example, an
                  // attribute declared on supertype P and listed for subtype S gives 1. Attributes
                  // of module types are excluded.
                  String sql1 = 
@"SELECT SYSIBM.RTRIM(atr.typeschema) AS typeschema, atr.typename, atr.attr_name,
  CASE WHEN dt.metatype = 'S' THEN null ELSE sysibm.nullif(SYSIBM.RTRIM(atr.attr_typeschema),atr.typeschema) END AS attr_typeschema,
  CASE WHEN dt.metatype = 'S' THEN null ELSE atr.attr_typename END AS attr_typename,
  sysibm.nullif(SYSIBM.RTRIM(atr.target_typeschema),atr.typeschema) AS target_typeschema,
  atr.target_typename,
  sysibm.nullif(SYSIBM.RTRIM(atr.source_typeschema),atr.typeschema) AS source_typeschema,
  sysibm.nullif(atr.source_typename,atr.typename) AS source_typename,
  atr.ordinal, atr.length, atr.scale, atr.codepage, atr.logged, atr.compact, atr.dl_features,
  CASE WHEN dt.metatype = 'S' THEN 1 ELSE 0 END AS typeissystem,
  dt.typeid, dt.metatype,  
  CASE WHEN atr.typename <> atr.source_typename OR atr.typeschema <> atr.source_typeschema THEN 1 ELSE 0 END AS isinherited

--#>v97part  
  ,
  atr.attr_typemodulename,
  atr.source_typemodulename,
  atr.target_typemodulename
--#<v97part

FROM syscat.attributes atr
INNER JOIN syscat.datatypes dt
  ON  atr.attr_typeschema = dt.typeschema
  AND atr.attr_typename = dt.typename
--#>v97part
    AND COALESCE(atr.typemodulename, '`') = COALESCE(dt.typemodulename, '`')
--#<v97part

WHERE 1=1
--#>ClauseExtension
  AND atr.typeschema = {0}
--#<ClauseExtension
--#>v97part
  AND COALESCE(dt.typemodulename, '`') = '`'
--#<v97part
  ORDER BY atr.typename, atr.ordinal
  FOR READ ONLY WITH UR";

                  return new CNS2Loader.QueryParms(key, sql1, SchemaName);
               }
            default:
               throw QueryNotSupported();
         }
      }

      /// <summary>
      /// Each key maps to its own extractor; unknown keys throw QueryNotSupported.
      /// </summary>
      public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
      {
         switch (key)
         {
            case CNS2Loader.QueryInd.Datatypes:
               return new ExtractRecord(DatatypesExtractor);
            case CNS2Loader.QueryInd.DatatypesAttrs:
               return new ExtractRecord(DatatypesAttrsExtractor);
            default:
               throw QueryNotSupported();
         }
      }
      #endregion  Interface methods

      #region Extractors
      private void DatatypesExtractor(System.Data.IDataRecord row)
      {
         DatatypesExtractor(row, DB);
      }

      internal static void DatatypesExtractor(System.Data.IDataRecord row, CNS2Database db)
      {
         SQLObject sqlo;
         // 'A' and 'L' both become Alias nodes; ExtractDatatype later tells them apart as an array
         // and an associative array.
         switch((string)row["METATYPE"])
         {
            case "A":
            case "L":
               sqlo = SQLObject.Alias;
               break;
            case "T":
               sqlo = SQLObject.DistinctType;
               break;
            case "R":
               sqlo = SQLObject.StructuredType;
               break;
            default:
               throw new NotSupportedException("Metatype " + row["METATYPE"] + " is not supported by datatype extractor.");
         }

         // The version test comes first, so TYPEMODULENAME is not read from rows of a server below
         // Version97. A null module name adds null in place of a module step.
         NodeId dtid = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["TYPESCHEMA"]), SQLObject.Schema)
            + ((db.Connection.ServerVersion.CompareTo(Version97) >= 0) && (row["TYPEMODULENAME"] != DBNull.Value) ? NodeId.Create(CNSTextHelper.TrimEndDB2Name((String)row["TYPEMODULENAME"]), SQLObject.Module) : null)
            + NodeId.Create(CNSTextHelper.TrimEndDB2Name((String)row["TYPENAME"]), sqlo);

         CNS2Node datatype = (CNS2Node)db.CreateAddNode(dtid);

         // ExtractDatatype converts the node with `as` to the class for its metatype, so the node
         // CreateAddNode returns must be of that class.
         ExtractDatatype(row, datatype);
      }

      /// <summary>
      /// A negative SOURCETYPEID means a user-defined source type. Its catalog row is fetched by
      /// typeid through the parent node's connection and filled by FillDatatype_UDB. A non-negative
      /// id is filled as a system type using LENGTH, SCALE and CODEPAGE.
      /// </summary>
      private static void FillBaseDatatype(CNS2Datatype basetypeToFill, System.Data.IDataRecord row, CNS2Node parentNode)
      {
         //if SOURCETYPEID is not null, db.CreateAddNode(baseId) is failing. We have to add it in a diferent way.
         if ((short)row["SOURCETYPEID"] < 0)
         {
            string sql2 = @"
select METATYPE, TYPENAME, TYPESCHEMA, SOURCETYPEID, TYPEMODULENAME, 0 as TYPEISSYSTEM 
from syscat.datatypes where typeid = @BaseTypeId";
            System.Collections.SortedList parameters2 = new System.Collections.SortedList(1);
            parameters2.Add("@BaseTypeId", row["SOURCETYPEID"]);
            System.Data.IDataReader rdr2 = parentNode.Connection.ExecuteReader(ref sql2, parameters2);
            // Only the first row is used; if the id matches no row, basetypeToFill is left as it
            // was.
            if (rdr2.Read())
            {
               CNS2Loader.FillDatatype_UDB(basetypeToFill, rdr2, parentNode);
            }
         }
         else
         {
            CNS2Loader.FillSysType_UDB(basetypeToFill , row["SOURCETYPEID"], row["LENGTH"], row["SCALE"], row["CODEPAGE"]);
         }

      }
      private static void ExtractDatatype(IDataRecord row, CNS2Node datatype)
      {
         switch((string)row["METATYPE"])
         {
            case "R"://SQLObject.StructuredType:
               {
                  CNS2StructuredType_UDB st_datatype = datatype as CNS2StructuredType_UDB;
                  #region Extract structured datatypes from system table
                  st_datatype.Comments = NotDBNullAndEmptyString(row["REMARKS"]);

                  // The inline length is stored only when it differs from the natural one. For
                  // example, 500 against a natural 200 stores 500, while equal values leave
                  // InlineLength untouched.
                  if (!(row["INLINE_LENGTH"].Equals(row["NATURAL_INLINE_LENGTH"])))
                     //Be aware: Even if NATURAL_INLINE_LENGTH is -1, smartly DBA can in fact leave INLINE_LENGTH on -1.
                     st_datatype.InlineLength = Convert.ToInt32(row["INLINE_LENGTH"]);

                  st_datatype.Final = (short)row["FINAL"] == 1;
                  st_datatype.HasFunctionAccess = (short)row["WITH_FUNC_ACCESS"] == 1;
                  st_datatype.Instantiable = (short)row["INSTANTIABLE"] == 1;

                  // The source type is filled only for a row that has no supertype but does have a
                  // source id. A system source is filled from its id, length, scale and codepage;
                  // any other case sets the source to CNSUnknown.
                  if (row["SUPER_SCHEMA"] == DBNull.Value && row["SOURCETYPEID"] != DBNull.Value)
                  {
                     //Advanced datatypes: distinct type, reference type
                     if((int)row["SOURCEISSYSTEM"] == 1)
                        CNS2Loader.FillSysType_UDB(st_datatype.SourceType, row["SOURCETYPEID"], row["LENGTH"], row["SCALE"], row["CODEPAGE"]);
                     else
                     {
                        // A source of metatype 'R' becomes a reference-count type, and anything
                        // else becomes a distinct type. A null SOURCESCHEMA falls back to the name
                        // of the datatype's parent.
                        st_datatype.SourceType.TypeInd = ((String)row["SOURCEMETATYPE"])[0] == 'R'
                           ? DataTypeInd.CNSRefcnt : DataTypeInd.CNSDistinct;
                        st_datatype.SourceType.SetCustom(
                           (row["SOURCESCHEMA"] as string) ?? datatype.RealFullID.Parent.Name,
                           (string)row["SOURCENAME"]);
                     }
                  }
                  else
                     st_datatype.SourceType.TypeInd = DataTypeInd.CNSUnknown;

                  // The supertype id is schema plus name, with the name kind set to Reference.
                  // When SUPER_SCHEMA is null, the schema falls back to the datatype's parent
                  // name.
                  if (row["SUPER_NAME"] != DBNull.Value)
                     //Super type is structured type
                     st_datatype.Super = NodeId.Create(
                           CNSTextHelper.TrimEndDB2Name(row["SUPER_SCHEMA"] as string) ?? datatype.RealFullID.Parent.Name
                           , SQLObject.Schema
                           , CNSTextHelper.TrimEndDB2Name((string)row["SUPER_NAME"])
                           , SQLObject.Reference);

                  #endregion Extract structured datatypes from system table

                  // type Attributes is extracted in the Attribute extractor
                  break;
               }
            case "T"://SQLObject.DistinctType:
               {
                  CNS2DistinctType_UDB dt_datatype = datatype as CNS2DistinctType_UDB;

                  #region Distinct datatype specific properties
                  // The distinct type's base is a system type built from the source id, length,
                  // scale and codepage.
                  CNS2Loader.FillSysType_UDB(dt_datatype.BaseType, row["SOURCETYPEID"], row["LENGTH"], row["SCALE"], row["CODEPAGE"]);
                  #endregion Distinct datatype specific properties

                  #region Extract distinct datatypes from syscat.datatypes
                  #region comments - remarks
                  dt_datatype.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                  #endregion comments - remarks

                  // PUBLISHED comes from the v97part columns. The 10.5 threshold must stay in step
                  // with the one GetQuery uses to add TYPERULES, NULLS and CONSTRAINT_TEXT, or
                  // these reads would ask for columns the query did not select.
                  if (datatype.Connection.ServerVersion.CompareTo(Version97) >= 0)
                  {
                     #region published
                     dt_datatype.Published = row["PUBLISHED"] as string == "Y";
                     #endregion published

                     if (datatype.Connection.ServerVersion.CompareTo("10.5") >= 0)
                     {
                        #region TypeRules
                        // Any code other than " ", "S" or "W" leaves TypeRules unchanged.
                        switch ((string)row["TYPERULES"])
                        {
                           case " ":
                              dt_datatype.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.NotApplicable;
                              break;
                           case "S":
                              dt_datatype.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.StrongTyping;
                              break;
                           case "W":
                              dt_datatype.TypeRules = CNS2DistinctType_UDB.TypeRulesInd.WeakTyping;
                              break;
                           default:
                              break;
                        }
                        #endregion TypeRules

                        #region Nulls
                        //When null, value = N (default D2 is not null)
                        dt_datatype.Nulls = Equals("Y", row["NULLS"]);
                        #endregion Nulls

                        #region ConstraintText
                        // The `as string` cast turns DBNull into null, so a type with no
                        // constraint gets null.
                        dt_datatype.ConstrainText = row["CONSTRAINT_TEXT"] as string;
                        #endregion ConstraintText
                     }
                  }

                  #endregion Extract distinct datatypes from syscat.datatypes
                  break;
               }
            case "A"://ArraySubTypeInd.Array:
               {
                  CNS2ArrayType_UDB a_datatype = datatype as CNS2ArrayType_UDB;
                  #region Extract cnsa datatypes from syscat.datatypes
                  #region Array specific properties
                  // The parent node is passed because FillBaseDatatype runs its second query on
                  // that node's connection.
                  FillBaseDatatype(a_datatype.BaseType, row, (CNS2Node)datatype.Parent);
                  a_datatype.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                  // ARRAY_LENGTH comes from the v95part column and is cast straight to int.
                  a_datatype.ARRAY_LENGTH = (int)row["ARRAY_LENGTH"];
                  a_datatype.ArraySubType = ArraySubTypeInd.Array;
                  #endregion Array specific properties

                  #region published
                  if (datatype.Connection.ServerVersion.CompareTo(Version97) >= 0)
                     a_datatype.Published = row["PUBLISHED"] as string == "Y";
                  #endregion published

                  #endregion Extract cnsa datatypes from syscat.datatypes
                  break;
               }
            case "L"://ArraySubTypeInd.AssociativeArray:
               {
                  CNS2ArrayType_UDB aa_datatype = datatype as CNS2ArrayType_UDB;
                  #region Extract cnsa datatypes from syscat.datatypes
                  #region Associative Array specific properties
                  FillBaseDatatype(aa_datatype.BaseType, row, (CNS2Node)datatype.Parent);
                  // The index type is filled as a system type from its id and length, with scale 0
                  // and codepage -1.
                  CNS2Loader.FillSysType_UDB(aa_datatype.ArrayIndexType, row["ARRAYINDEXTYPEID"], row["ARRAYINDEXTYPELENGTH"], 0, -1);
                  aa_datatype.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                  aa_datatype.ArraySubType = ArraySubTypeInd.AssociativeArray;

                  #endregion Associative Array specific properties

                  #region published
                  if (datatype.Connection.ServerVersion.CompareTo(Version97) >= 0)
                     aa_datatype.Published = row["PUBLISHED"] as string == "Y";
                  #endregion published
                  #endregion Extract cnsa datatypes from syscat.datatypes
                  break;
               }
            default:
               throw new NotSupportedException("Metatype " + row["METATYPE"] + " is not supported by datatype extractor.");
         }
      }

      /// <summary>
      /// The column id has no module step: schema, then structured type, then attribute. This
      /// matches the attribute query, which excludes module types.
      /// </summary>
      private void DatatypesAttrsExtractor(System.Data.IDataRecord row)
      {
         NodeId columnId = NodeId.Create(
            // schema
            CNSTextHelper.TrimEndDB2Name((string)row["TYPESCHEMA"]), SQLObject.Schema
            // + module
            // I am not shure if this query can return a datatype return from module. Therefore I am not using nodeid.
            , CNSTextHelper.TrimEndDB2Name((string)row["TYPENAME"]), SQLObject.StructuredType
            , CNSTextHelper.TrimEndDB2Name((string)row["ATTR_NAME"]), SQLObject.Column);

         CNS2Column_UDB column = (CNS2Column_UDB)DB.CreateAddNode(columnId);
         column.SeqNo = Convert.ToInt32(row["ORDINAL"]);
         column.Inherited = Convert.ToInt32(row["ISINHERITED"]) == 1;

         // TYPEISSYSTEM is 1 when the attribute's type is a system type, and TYPEID is then that
         // type's id. Otherwise both TypeInd and BaseTypeInd are set to reference-count for
         // metatype 'R' and to distinct for any other metatype. A null ATTR_TYPESCHEMA means the
         // attribute type lives in the owner's schema. For example, attribute type S1.ADDR inside
         // S1.PERSON arrives with a null schema and resolves to S1.
         if ((int)row["TYPEISSYSTEM"] == 1)
            CNS2Loader.FillSysType_UDB(column.Datatype, row["TYPEID"], row["LENGTH"], row["SCALE"], row["CODEPAGE"]);
         else
         {
            if (((string)row["METATYPE"])[0] == 'R')
               column.Datatype.TypeInd = column.Datatype.BaseTypeInd = DataTypeInd.CNSRefcnt;
            else
               column.Datatype.TypeInd = column.Datatype.BaseTypeInd = DataTypeInd.CNSDistinct;
            column.Datatype.SetCustom(
               (row["ATTR_TYPESCHEMA"] as string) ?? columnId.GetParent(SQLObject.Schema).Name,
               (string)row["ATTR_TYPENAME"]);
         }

         // This switches on the TypeInd set just above. LOB attributes take LOGGED and COMPACT
         // from the first character, datalinks take their features, and references take their
         // target type in place of the attribute type. The target schema falls back to the owner's
         // schema. Any other type gets no extra properties.
         switch (column.Datatype.TypeInd)
         {
            case DataTypeInd.CNSBlob:
            case DataTypeInd.CNSClob:
            case DataTypeInd.CNSDbclob:
               column.Logged = ((string)row["LOGGED"])[0] == 'Y';
               column.Compact = ((string)row["COMPACT"])[0] == 'Y';
               break;
            case DataTypeInd.CNSDatalink:
               column.DatalinkFeatures = (string)row["DL_FEATURES"];
               break;
            case DataTypeInd.CNSReference:
               if (row["TARGET_TYPENAME"] != DBNull.Value)
                  column.Datatype.SetCustom(
                     (row["TARGET_TYPESCHEMA"] as string) ?? columnId.GetParent(SQLObject.Schema).Name,
                     (string)row["TARGET_TYPENAME"]);
               break;
         }
      }
      #endregion  Extractors
   }
}
