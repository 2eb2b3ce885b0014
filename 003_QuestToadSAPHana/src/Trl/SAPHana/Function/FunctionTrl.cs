/*
 * Represents one SAP HANA function and derives its parameters, body, security mode and returned
 * table columns. Init registers three queries over FUNCTIONS and FUNCTION_PARAMETERS that differ
 * only in their filter: all parameters, IN only, or RETURN only. Each is ordered by position and
 * filled with the schema and then the function name. The Parameters property builds its list once
 * through FunctionTab and caches it, and both IsReturningTableType and ObtainFunctionParameters
 * read that cache. GetFunctionBody, GetFunctionSecurity and GetReturnTableColumns instead parse
 * the function's source text with string searches and regular expressions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Doe.Common.Column;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Sap.Data.Hana;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Function
{
    public sealed class FunctionTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlDependencies
    {
        private FunctionData extraData;

        public FunctionData ExtraData => extraData;

        /// <summary>
        /// Trl handler for functions
        /// </summary>
        /// <param name="schema">function's schema</param>
        /// <param name="name">function's name</param>
        /// <param name="owner">function's owner</param>
        /// <param name="extraData">extra data of a function: FunctionData</param>
        /// <param name="conn">toad's Db connection</param>
        public FunctionTrl(string schema, string name, string owner, object extraData, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FunctionTrl), schema, name, owner, extraData, conn), conn)
        {
            // Only a FunctionData is kept; any other object, or null, leaves ExtraData null.
            if (extraData != null && (extraData is FunctionData))
            {
                this.extraData = (FunctionData)extraData;
            }
        }

        public override string SubFolder => null;

        /// <summary>
        /// Initializes sql scripts used in getting function details
        /// </summary>
        public static void Init()
        {
            // The literal ends right after the function-name placeholder, so each of the three
            // queries can append its own filter and ORDER BY. The appended text starts with a
            // space to keep it apart from the placeholder.
            StringBuilder query = new StringBuilder(@"SELECT 
                  FUN.SCHEMA_NAME,
                  FUN.FUNCTION_NAME,
                  FUNPARAMS.POSITION,
                  FUNPARAMS.PARAMETER_NAME,
                  FUNPARAMS.PARAMETER_TYPE,
                  FUNPARAMS.DATA_TYPE_NAME,
                  FUNPARAMS.LENGTH,
                  FUNPARAMS.SCALE,
                  FUNPARAMS.TABLE_TYPE_SCHEMA,
                  FUNPARAMS.TABLE_TYPE_NAME,
                  FUNPARAMS.HAS_DEFAULT_VALUE,
                  FUNPARAMS.IS_NULLABLE
                  FROM FUNCTIONS FUN
                  JOIN FUNCTION_PARAMETERS FUNPARAMS 
                  ON FUN.FUNCTION_OID=FUNPARAMS.FUNCTION_OID
                  WHERE FUN.SCHEMA_NAME={{StringQuote(?)}} 
                  AND FUN.FUNCTION_NAME={{StringQuote(?)}}");
            query.AppendLine(" ORDER BY FUNPARAMS.POSITION ASC");
            ListFunctionParameters.Add(query.ToString(), "SAP Hana", "1.0.0");

            StringBuilder queryInput = new StringBuilder(@"SELECT 
                  FUN.SCHEMA_NAME,
                  FUN.FUNCTION_NAME,
                  FUNPARAMS.POSITION,
                  FUNPARAMS.PARAMETER_NAME,
                  FUNPARAMS.PARAMETER_TYPE,
                  FUNPARAMS.DATA_TYPE_NAME,
                  FUNPARAMS.LENGTH,
                  FUNPARAMS.SCALE,
                  FUNPARAMS.TABLE_TYPE_SCHEMA,
                  FUNPARAMS.TABLE_TYPE_NAME,
                  FUNPARAMS.HAS_DEFAULT_VALUE,
                  FUNPARAMS.IS_NULLABLE
                  FROM FUNCTIONS FUN
                  JOIN FUNCTION_PARAMETERS FUNPARAMS 
                  ON FUN.FUNCTION_OID=FUNPARAMS.FUNCTION_OID
                  WHERE FUN.SCHEMA_NAME={{StringQuote(?)}} 
                  AND FUN.FUNCTION_NAME={{StringQuote(?)}}");
            // PARAMETER_TYPE 'IN' keeps only input parameters.
            queryInput.AppendLine(" AND FUNPARAMS.PARAMETER_TYPE='IN' ORDER BY FUNPARAMS.POSITION ASC");
            ListFunctionInputParameters.Add(queryInput.ToString(), "SAP Hana", "1.0.0");

            StringBuilder queryOutput = new StringBuilder(@"SELECT 
                  FUN.SCHEMA_NAME,
                  FUN.FUNCTION_NAME,
                  FUNPARAMS.POSITION,
                  FUNPARAMS.PARAMETER_NAME,
                  FUNPARAMS.PARAMETER_TYPE,
                  FUNPARAMS.DATA_TYPE_NAME,
                  FUNPARAMS.LENGTH,
                  FUNPARAMS.SCALE,
                  FUNPARAMS.TABLE_TYPE_SCHEMA,
                  FUNPARAMS.TABLE_TYPE_NAME,
                  FUNPARAMS.HAS_DEFAULT_VALUE,
                  FUNPARAMS.IS_NULLABLE
                  FROM FUNCTIONS FUN
                  JOIN FUNCTION_PARAMETERS FUNPARAMS 
                  ON FUN.FUNCTION_OID=FUNPARAMS.FUNCTION_OID
                  WHERE FUN.SCHEMA_NAME={{StringQuote(?)}} 
                  AND FUN.FUNCTION_NAME={{StringQuote(?)}}");
            // PARAMETER_TYPE 'RETURN' keeps only the function's return entries.
            queryOutput.AppendLine(" AND FUNPARAMS.PARAMETER_TYPE='RETURN' ORDER BY FUNPARAMS.POSITION ASC");
            ListFunctionReturnParameters.Add(queryOutput.ToString(), "SAP Hana", "1.0.0");
        }
        /// <summary>
        /// These three Sql objects stay empty until Init runs.
        /// </summary>
        public static readonly Sql ListFunctionInputParameters = new Sql(typeof(FunctionTrl), "ListFunctionInParameters", "List function's input parameters");
        public static readonly Sql ListFunctionReturnParameters = new Sql(typeof(FunctionTrl), "ListFunctionReturnParameters", "List function's return parameters");
        public static readonly Sql ListFunctionParameters = new Sql(typeof(FunctionTrl), "ListFunctionParameters", "List function's parameters");

        public override int ImageIndex
        {
            get
            {
                return 87;
            }
        }

        public override string Description
        {
            get { return Global.GetString("Function - ") + Parser.DatabaseObject; }
        }

        /// <summary>
        /// Cache for Parameters. Nothing in this class resets it, so later changes to the function
        /// are not seen by the same instance.
        /// </summary>
        private TrlCollection parameters;
        public TrlCollection Parameters
        {
            get
            {
                if (parameters == null)
                {
                    // Create the right structure showing function's name,
                    // parameters and returns
                    parameters = FunctionTab.CreateParametersTrl(this).GetTrls();
                }
                return parameters;
            }
        }

        /// <summary>
        /// True when any cached parameter has a non-empty TableType. Every entry must be a
        /// ParameterTrl, or the cast throws.
        /// </summary>
        public bool IsReturningTableType
        {
            get
            {
                return Parameters.Where(x => !String.IsNullOrEmpty(((ParameterTrl)x).TableType)).FirstOrDefault() != null;
            }
        }

        public string GetDropSql(object options)
        {
            SAPHanaSqlBuilder sb = new SAPHanaSqlBuilder(Connection) { Batch = false };
            // The name and schema are passed separately here, unlike the fulltext index drop,
            // which passes the whole Trl.
            sb.DropFunction(Name, Parser.Schema);
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // none for functions
            return null;
        }

        public object Clone()
        {
            // Parser.Extra[0] is passed as the owner argument, and the clone shares the same
            // FunctionData object.
            return new FunctionTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), ExtraData, Connection);
        }

        /// <summary>
        /// Get Trl's
        /// </summary>
        /// <returns></returns>
        public override TrlCollection GetTrls()
        {
            // The function node and the parameters node are placed ahead of whatever the base
            // collection holds. CreateParametersTrl is called again here instead of reusing the
            // Parameters cache.
            TrlCollection trls = base.GetTrls();
            trls.Insert(0, FunctionTab.CreateTrl(this, Connection));
            trls.Insert(1, FunctionTab.CreateParametersTrl(this));
            return trls;
        }

        /// <summary>
        /// A new dependency Trl is created on every read, so GetDependUses and GetDependUsedBy each
        /// work on a fresh instance.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                return new ObjectDependencyTrl(
                    this,
                    Connection,
                    ObjDependency.FUNCTION,
                    DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(
                    this,
                    Connection,
                    ObjDependency.FUNCTION,
                    DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses() => DependUsesTrl.GetDependences();
        public TrlCollection GetDependUsedBy() => DependUsedByTrl.GetDependences();

        /// <summary>
        /// The input and return parameter nodes come from separate FunctionTab calls, not from the
        /// Parameters cache.
        /// </summary>
        public ITrl GetInputParametersTrl()
        {
            return FunctionTab.CreateInputParametersTrl(this);
        }

        public ITrl GetReturnParametersTrl()
        {
            return FunctionTab.CreateReturnParametersTrl(this);
        }

        /// <summary>
        /// Getting the body of a function (the code between BEGIN and END)
        /// </summary>
        /// <returns>The body of function</returns>
        public string GetFunctionBody()
        {
            // Uses the first BEGIN and the last END in GetTrlSource(), and always drops the one
            // character just before END. For "AS BEGIN RETURN 1; END", the text after BEGIN is "
            // RETURN 1; END" with END at index 11. Substring(0, 10) removes the space before END,
            // and Trim gives "RETURN 1;".
            string sourceCode = GetTrlSource();
            int pos1 = sourceCode.IndexOf("BEGIN", StringComparison.InvariantCultureIgnoreCase);
            sourceCode = sourceCode.Substring(pos1 + "BEGIN".Length);
            int pos2 = sourceCode.LastIndexOf("END", StringComparison.InvariantCultureIgnoreCase);
            sourceCode = sourceCode.Substring(0, pos2 - 1);
            return sourceCode.Trim();
        }

        /// <summary>
        /// Getting the security option for function
        /// </summary>
        /// <returns></returns>
        public string GetFunctionSecurity()
        {
            // Reads this.Source rather than GetTrlSource(). The pattern needs exactly one
            // whitespace character after SQL and after SECURITY. "SQL SECURITY INVOKER" yields
            // "INVOKER", and no match returns an empty string.
            String security = String.Empty;
            Match s = Regex.Match(            this.Source,
                @"(SQL\sSECURITY\s)(\w{1,})",
                RegexOptions.IgnoreCase);
            if (s.Success)
            {
                security = s.Groups[2].Value;
            }
            return security;
        }

        public ColumnCollection GetReturnTableColumns()
        {
            // Each match is one column definition. Group 2 is the name (quoted or bare), group 4
            // is the type word, and group 6 holds "n" or "n,m" with one or more digits each. For
            // example, "PRICE DECIMAL(10,2)" gives name PRICE, type DECIMAL, precision 10 and
            // scale 2.
            string patternColumn = @"(\s*(\""[^\""]*\""|\w*)(\s+)(\w+)){1,}(\(((\d+)|(\d+,\d+))\)){0,1}";
            // Everything from the AS ... BEGIN match onward is removed, so the table search and
            // the last-parenthesis lookup see only the header.
            var functionHeader = Regex.Match(this.Source, @"AS\W+BEGIN", RegexOptions.IgnoreCase);
            int pos = functionHeader.Index;
            string sourceCode = this.Source.Remove(pos);
            // The search ignores case and allows spaces between TABLE and "(". The slice runs from
            // just past that opening parenthesis to the last closing parenthesis in the header.
            Match tableStart = Regex.Match(sourceCode, @"\bTABLE\s*\(", RegexOptions.IgnoreCase);
            int startIndex = tableStart.Index;
            startIndex += tableStart.Length;
            // For "RETURNS TABLE (ID INT, PRICE DECIMAL(10,2)) AS BEGIN", the last ')' closes the
            // table list, so the slice is "ID INT, PRICE DECIMAL(10,2)".
            int endIndex = sourceCode.LastIndexOf(')');
            string tableColumns = sourceCode.Substring(startIndex, (endIndex - startIndex));
            MatchCollection matches = Regex.Matches(tableColumns, patternColumn);
            // Returns null rather than an empty collection when no column definition matches.
            if (matches.Count <= 0) return null;
            var columns = new ColumnCollection();
            foreach (Match match in matches)
            {
                ColumnProperties column = new ColumnProperties(this);
                column.ColumnName = match.Groups[2].Value;
                // Type names are compared exactly against the data type list, except that INT in
                // any case is accepted as INTEGER. No match leaves DataType unset, and more than
                // one match makes SingleOrDefault throw.
                var datatype = ((DataTypeListTrl)column.DataTypeList)
                    .GetTrls()
                    .SingleOrDefault(s => s.Name == match.Groups[4].Value
                        || (match.Groups[4].Value.ToUpper() == "INT" && s.Name == "INTEGER"));
                if (datatype != null) column.DataType = datatype;
                // One number sets Length, as in NVARCHAR(50), and two set Precision and Scale, as
                // in DECIMAL(10,2). A type without parentheses sets neither.
                if (!string.IsNullOrEmpty(match.Groups[6].Value)) 
                {
                    string[] dig_digdig = match.Groups[6].Value.Split(',');
                    if (dig_digdig.Length == 1)
                    {
                        int length;
                        int.TryParse(dig_digdig[0], out length);
                        column.Length = length;
                    }
                    else if (dig_digdig.Length == 2)
                    {
                        int precision;
                        int scale;
                        int.TryParse(dig_digdig[0], out precision);
                        int.TryParse(dig_digdig[1], out scale);
                        column.Precision = precision;
                        column.Scale = scale;
                    }
                }
                columns.Add(column);
            }

            return columns;
        }

        /// <summary>
        /// Get function's parameters
        /// </summary>
        /// <returns></returns>
        public List<IDataParameter> ObtainFunctionParameters()
        {
            // Creates one HanaParameter per cached parameter, in the same order, copying the name
            // and direction and letting the connection set the type. Connection must be a
            // SAPHanaConnection, since it is cast through object for that step.
            List<IDataParameter> param = new List<IDataParameter>();
            foreach (ParameterTrl item in Parameters)
            {
                IDataParameter par = new HanaParameter();
                par.ParameterName = item.Name;
                par.Direction = item.Direction;
                ((SAPHanaConnection)(object)Connection).SetParametersType(par, item.Datatype);
                param.Add(par);
            }
            return param;
        }
    }
}
