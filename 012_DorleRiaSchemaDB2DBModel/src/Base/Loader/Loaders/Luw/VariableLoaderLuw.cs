/*
 * Builds the catalog queries for DB2 LUW global variables and their privileges, and turns each
 * returned row into model objects. Keys lists the two query kinds. For each kind, GetQuery returns
 * the SQL text, or null for servers below Version95, and GetExtractor returns the matching row
 * handler. The variable handler builds a node id from schema, optional module and name, adds the
 * node to the database model, and fills its flags, comments and data type. The privilege handler
 * records READ and WRITE grants against a schema-and-name id. Paired --#> and --#< marker lines in
 * the SQL delimit optional blocks named v97part, ClauseExtension and ExcludeSystemGrantors.
 */
using System.Data;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders;

namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders.Luw
{
    /// <summary>
    /// Variable Loader for LUW database.
    /// </summary>
    internal class VariableLoaderLuw : AbstractLoaderLuw
    {

        #region SQL queries

        //syscat_variables
        internal const string VariableLoaderQuery = @"
SELECT SYSIBM.RTRIM(V.VARSCHEMA) AS SCHEMA, SYSIBM.RTRIM(V.VARNAME) AS NAME,
--#>v97part  
    V.VALID,
--#<v97part 
  CASE WHEN V.TYPESCHEMA IS NULL AND V.TYPENAME IS NULL THEN SYSIBM.RTRIM(VDEP.BSCHEMA) ELSE SYSIBM.RTRIM(V.TYPESCHEMA) END AS TYPESCHEMA,
  CASE WHEN V.TYPESCHEMA IS NULL AND V.TYPENAME IS NULL THEN SYSIBM.RTRIM(VDEP.BNAME) ELSE SYSIBM.RTRIM(V.TYPENAME) END AS TYPENAME,
  V.LENGTH, V.SCALE, V.CODEPAGE, V.DEFAULT, V.REMARKS,
  CASE WHEN DT.METATYPE = 'S' THEN 1 ELSE 0 END AS TYPEISSYSTEM,
  DT.TYPEID
  ,CASE WHEN V.TYPESCHEMA IS NULL AND V.TYPENAME IS NULL THEN 'R' ELSE DT.METATYPE END AS METATYPE
  , DT.SOURCETYPEID, SYSIBM.RTRIM(V.QUALIFIER)QUALIFIER
--#>v97part
  , dt.typemodulename
  , V.READONLY, V.VARMODULENAME, V.PUBLISHED
  , M.MODULETYPE
--#<v97part  

FROM SYSCAT.VARIABLES V
--#>v97part
LEFT JOIN SYSCAT.MODULES M ON v.varmoduleid = m.moduleid
--#<v97part
LEFT JOIN SYSCAT.DATATYPES DT
    ON V.TYPESCHEMA = DT.TYPESCHEMA
    AND V.TYPENAME = DT.TYPENAME
--#>v97part
    AND COALESCE(V.TYPEMODULENAME, '`') = COALESCE(DT.TYPEMODULENAME, '`')
--#<v97part
LEFT JOIN SYSCAT.VARIABLEDEP VDEP
    ON V.VARSCHEMA = VDEP.VARSCHEMA
    AND V.VARNAME = VDEP.VARNAME
";


        #endregion

        /// <summary>
        /// Gets keys, that sorted in order like checking means key of more high lavel could have less lavel child
        /// </summary>
        public override CNS2Loader.QueryInd[] Keys
        {
            get
            {
                // A fresh array is built on each read, so a caller can change it without affecting
                // others. Variables is listed before VariableAuth.
                return new CNS2Loader.QueryInd[] { CNS2Loader.QueryInd.Variables, CNS2Loader.QueryInd.VariableAuth };
            }
        }

        /// <summary>
        /// Gets a query parameters.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="version">Server Version</param>
        /// <returns>Query parameters or null</returns>
        public override CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version)
        {
            // Each supported key yields a query only when IsBetween accepts the server version
            // against Version95 with no upper version given.
            switch (key)
            {
                // The WHERE starts with 1=1 so every optional block can begin with AND, whichever
                // blocks are kept. COALESCE(M.MODULETYPE,'M')='M' keeps variables that have no
                // module row as well as those in modules of type M. The schema placeholder {0}
                // sits inside the ClauseExtension block, and SchemaName is passed with the text.
                case CNS2Loader.QueryInd.Variables:
                    //syscat_variables
                    if (this.IsBetween(version, AbstractLoader.Version95, null))
                        return new CNS2Loader.QueryParms(key, VariableLoaderQuery + @"
WHERE 1=1
--#>v97part
    AND COALESCE(M.MODULETYPE,'M')='M'
--#<v97part
--#>ClauseExtension
--#>v97part
    AND v.varmodulename IS NULL
--#<v97part
    AND V.VARSCHEMA = {0}
--#<ClauseExtension
FOR READ ONLY WITH UR", this.SchemaName, AbstractLoader.Version95, null, 1);
                    // Older servers get null, not an exception, which the summary documents as the
                    // no-query result.
                    return null;
                // The ExcludeSystemGrantors block drops grants made by SYSIBM unless the
                // variable's schema starts with SYS. For example, a SYSIBM grant on APP.X is
                // dropped, but one on SYSTOOLS.X is kept.
                case CNS2Loader.QueryInd.VariableAuth:
                    //syscat_variableauth
                    if (this.IsBetween(version, AbstractLoader.Version95, null))
                        return new CNS2Loader.QueryParms(key, @"
SELECT sysibm.rtrim(va.grantor)grantor, sysibm.rtrim(va.grantee)grantee, va.granteetype, sysibm.rtrim(va.varschema)varschema, va.varname, va.readauth, va.writeauth
  FROM syscat.variableauth va
  WHERE 1=1
--#>ExcludeSystemGrantors
  AND (va.grantor <> 'SYSIBM' OR va.varschema LIKE 'SYS%')
--#<ExcludeSystemGrantors
--#>ClauseExtension
  AND va.varschema = {0}
--#<ClauseExtension
  FOR READ ONLY WITH UR", this.SchemaName, AbstractLoader.Version95, null, 1);
                    return null;
            }
            // Only keys other than the two cases reach this throw, because both cases always
            // return.
            throw this.QueryNotSupported();
        }

        /// <summary>
        /// Gets a data extractor.
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>Row Extractor</returns>
        public override ExtractRecord GetExtractor(CNS2Loader.QueryInd key)
        {
            // Maps each key to its row handler with the same key set as GetQuery, so a key
            // accepted by one is accepted by the other.
            switch (key)
            {
                case CNS2Loader.QueryInd.Variables:
                    return new ExtractRecord(VariablesExtractor);
                case CNS2Loader.QueryInd.VariableAuth:
                    return new ExtractRecord(VariableAuthExtractor);
            }
            throw this.QueryNotSupported();
        }

        #region For models Lazy initialization

        /// <summary>
        /// The delegate binds to this one-argument overload, which forwards to the static one with
        /// this loader's DB, so the static overload can also be used with any other database
        /// object.
        /// </summary>
        private void VariablesExtractor(IDataRecord row)
        {
            VariablesExtractor(row, this.DB);
        }

        #endregion

        #region Utilities

        /// <summary>Load Variable from row</summary>
        /// <param name="row">Data Row</param>
        /// <param name="db">Database object</param>
        internal static void VariablesExtractor(IDataRecord row, CNS2Database db)
        {
            // The id grows by appending parts: schema, then module if any, then variable. For
            // SCHEMA 'APP', VARMODULENAME 'M1' and NAME 'V', the id holds APP, M1 and V; with a
            // DBNull module it holds APP and V. The module column is read only at Version97 or
            // later, matching the v97part block that selects it.
            NodeId idVariable = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["SCHEMA"]), SQLObject.SCHEMA, null);

            //if parent is module
            if (db.Connection.ServerVersion.CompareTo(AbstractLoader.Version97) >= 0)
                if (row["VARMODULENAME"] != System.DBNull.Value)
                    idVariable += NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["VARMODULENAME"]), SQLObject.MODULE, null);

            idVariable += NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)row["NAME"]), SQLObject.VARIABLE, null);

            // The node returned by CreateAddNode is cast to CNS2Variable_LUW, so any other node
            // type raises InvalidCastException here.
            CNS2Variable_LUW mainNode = (CNS2Variable_LUW)db.CreateAddNode(idVariable);
            // PUBLISHED, READONLY and VALID are read under the same Version97 check. The 'as
            // string' casts give null for DBNull, so a null PUBLISHED yields false, and a null
            // VALID marks the variable Invalid. READONLY 'C' marks it constant.
            if (db.Connection.ServerVersion.CompareTo(AbstractLoader.Version97) >= 0)
            {
                mainNode.Published = row["PUBLISHED"] as string == "Y";
                mainNode.IsConstant = row["READONLY"] as string == "C";
                mainNode.Invalid = row["VALID"] as string != "Y";
            }
            mainNode.Comments = AbstractLoader.NotDBNullAndEmptyString(row["REMARKS"]);
            // QUALIFIER and DEFAULT become null when the column is DBNull.
            mainNode.Qualifier = row["QUALIFIER"] as string;
            mainNode.Default = row["DEFAULT"] as string;
            try
            {
                // The data type is filled from the row using the node's parent, cast to CNS2Node,
                // as context.
                CNS2Loader.FillDatatype_UDB(mainNode.SourceDataType, row, (CNS2Node)mainNode.Parent);
            }
            catch
            {
                // For a valid variable, any exception from filling the type is rethrown unchanged.
                // For an invalid one, it is swallowed and the type is forced to Scalar so the row
                // still loads.
                if (!mainNode.Invalid) throw;
                //ok it's wrong declared, but variable invalid.
                mainNode.SourceDataType.TypeInd = DataTypeInd.Scalar;//fake, to allow extract any variable
            }
        }

        private void VariableAuthExtractor(IDataRecord row)
        {
            // GRANTEE, GRANTEETYPE and the other columns here use direct (string) casts, so a
            // DBNull in any of them throws InvalidCastException.
            var permission = CNS2Loader.GetOrCreatePermission(DB, (string)row["GRANTEE"], (string)row["GRANTEETYPE"]);
            string schema = CNSTextHelper.TrimEndDB2Name((string)row["VARSCHEMA"]);
            string varName = CNSTextHelper.TrimEndDB2Name((string)row["VARNAME"]);
            // Unlike the variable handler, this id has no module part; it is built from schema and
            // variable name alone.
            NodeId idVariable = NodeId.Create(schema, SQLObject.SCHEMA, varName, SQLObject.VARIABLE);
            // The grant is tied to the trimmed grantor and the variable id. The READAUTH and
            // WRITEAUTH codes are passed through as read, under READ and WRITE.
            var grant = permission.AddGrant(CNSTextHelper.TrimEndDB2Name((string)row["GRANTOR"]), idVariable);
            grant.AddPermission(DB2PermissionType.READ, (string)row["READAUTH"]);
            grant.AddPermission(DB2PermissionType.WRITE, (string)row["WRITEAUTH"]);
        }
        #endregion
    }
}
