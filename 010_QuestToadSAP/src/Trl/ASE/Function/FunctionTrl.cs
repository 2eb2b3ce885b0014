/*
 * Represents one ASE scalar function and gives its source, parameters, return type, body, drop
 * script and dependencies. Source is read in two ways: from sp_helptext when shown as object
 * source, and straight from syscomments for the parsed views. The text from syscomments is cached
 * in ClearSource. GetReturnType and GetFunctionBody run the connection's parser over ClearSource,
 * read XML parse info and cache what they find. Most queries build the owner-qualified name from
 * Parser.Extra[0], so that value is expected to hold the owner.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.FastData;
using System.Data;
using Quest.Toad.Parser;
using System.Xml.Linq;
using System.Xml.XPath;
using Quest.QP5;

#endregion

//Sybase: Stored procedures, functions

namespace Quest.Toad.SAP.Trl.ASE.Function
{
    /// <summary>
    /// One row from the parameters tab, with its numeric fields left at 0 when they are missing or
    /// cannot be parsed.
    /// </summary>
    public class FunctionParameter
    {
        public string ParameterName { get; set; }

        public string DataType { get; set; }

        public int Length { get; set; }

        public int Scale { get; set; }

        public int Precision { get; set; }
    }

    public sealed class FunctionTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ITrlCode, ITrlDependencies
    {
        private FunctionData m_FunctionData;
        private DataTypeTrl _returnDataType;
        private string _source;
        private string _functionBody;

        public FunctionTrl(string database, string function, string owner, object functionData, IConnection conn)
          : base(TrlStrings.CreateNewStringTrl(typeof(FunctionTrl), database, function, owner, functionData, conn), conn)
        {
            // The object passed in must be a FunctionData or null; any other type makes this cast
            // throw.
            m_FunctionData = (FunctionData)functionData;            
        }

        public override int ImageIndex
        {
            get { return 87; }
        }

        public FunctionData FunctionData
        {
            get { return m_FunctionData; }
        }

        public ITrl FunctionPermissions
        {
            get { return ObjectPermissionsTabTrl.CreateTrl(this, Connection); }
        }

        public ITrl Parameters {
          get { return FunctionParametersTab.CreateTrl(this, Connection); }
        }

        /// <summary>
        /// Loads the syscomments text on first use and keeps it. An empty result is never cached,
        /// so the server is asked again on each read until it returns text.
        /// </summary>
        public string ClearSource
        {
            get
            {
                if (!string.IsNullOrEmpty(_source)) return _source;
                _source = TextFromServer;
                return _source;
            }
        }

        /// <summary>
        /// Doubles each single quote so that a name can sit inside a quoted T-SQL literal, for
        /// example O'Brien becomes O''Brien. It returns null for null.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Gets the source through sp_helptext, adds the owner to the create statement, and trims
        /// the result.
        /// </summary>
        protected override string GetTrlSource()
        {
            var sb = new StringBuilder();
            CheckForegroundConnection();

            string sql;
            if (Parser.Extra != null && Parser.Extra.Length > 0) {
              sql = string.Format("exec sp_helptext '{0}.{1}'", QuoteLiteral(Parser.Extra[0]), QuoteLiteral(Name));
            }
            else {
              sql = string.Format("exec sp_helptext '{0}'", QuoteLiteral(Name));
            }

            using (IDataReader reader = Connection.Query(sql)) {
              // Skips the first result set of sp_helptext and reads the text rows from the next
              // one, appending column 0 of each row.
              reader.NextResult();
              while (reader.Read()) {
                sb.Append(reader.GetString(0));
              }
            }
            
            string functionsql = "create function " + Name;
            // Parser.Extra[0] is read here only when an owner is present, as checked above; with no
            // owner the text is left as it is.
            string replacesql = (Parser.Extra != null && Parser.Extra.Length > 0) ? string.Format("create function {0}.{1}", Parser.Extra[0], Name) : null;
            // Only the first case-insensitive match is replaced, and the new text is always
            // lowercase. For example, with owner dbo and name f1, "CREATE FUNCTION f1 (" becomes
            // "create function dbo.f1 (".
            if (replacesql != null && sb.ToString().IndexOf(functionsql, StringComparison.CurrentCultureIgnoreCase) >= 0) {
              int startindex = sb.ToString().IndexOf(functionsql, StringComparison.CurrentCultureIgnoreCase);
              int endingIndex = startindex + functionsql.Length;

              sb = new StringBuilder(sb.ToString().Substring(0, startindex) + replacesql + sb.ToString().Substring(endingIndex));
            }

            return sb.ToString().Trim();
        }

        public override string Description
        {
            get { return Global.GetString("Function - ") + Parser.DatabaseObject; }
        }

        /// <summary>
        /// Returns 0 when there is no FunctionData. Setting the value creates a FunctionData if
        /// needed, so the id is never lost.
        /// </summary>
        public int FunctionID
        {
            get
            {
                if (m_FunctionData != null)
                {
                    return m_FunctionData.ID;
                }
                return 0;
            }
            set
            {
                if (m_FunctionData == null)
                {
                    m_FunctionData = new FunctionData();
                }
                m_FunctionData.ID = value;
            }
        }
        public string GetDropSql(Object options)
        {
            var sb = new AseSqlBuilder(Connection) { Batch = false };
            // Takes the owner from Parser.Extra[0]. Batch is false, so the builder is told not to
            // produce batched output.
            sb.DropFunction(Name, Parser.Extra[0]);            
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// Builds the parameter list from the FastTable of the parameters tab. Each column is read
        /// only when it exists and is not null, so a missing Length, Scale or Prec stays 0.
        /// </summary>
        public List<FunctionParameter> GetParameters() {
          var result = new List<FunctionParameter>();

          FastTable table = ((SybaseShowTrl)Parameters).FastTable;
          foreach (FastRow row in table.Rows) {

            string paramName = string.Empty;
            string paramDataType = string.Empty;
            int paramLength = 0;
            int scale = 0;
            int prec = 0;

            if (table.Columns.Contains("Parameter_name") && row["Parameter_name"] != null) {
              paramName = row["Parameter_name"].ToString();

              // The "Return Type" row is left out, because GetReturnType gets the return type from
              // the parsed source instead.
              if (paramName == "Return Type") {
                //get out return type since with have that in string form
                continue;
              }
            }

            if (table.Columns.Contains("Type") && row["Type"] != null) {
              paramDataType = row["Type"].ToString();
            }

            if (table.Columns.Contains("Length") && row["Length"] != null) {
              int.TryParse(row["Length"].ToString(), out paramLength);
            }

            if (table.Columns.Contains("Scale") && row["Scale"] != null) {
              int.TryParse(row["Scale"].ToString(), out scale);
            }

            if (table.Columns.Contains("Prec") && row["Prec"] != null) {
              int.TryParse(row["Prec"].ToString(), out prec);
            }

            var fParam = new FunctionParameter() {
              ParameterName = paramName,
              DataType = paramDataType,
              Scale = scale,
              Length = paramLength,
              Precision = prec
            };

            result.Add(fParam);
          }

          return result;
        }

        /// <summary>
        /// Works out the return type from the parsed RETURNS clause and matches its name against
        /// the data type list; the result is cached after the first call.
        /// </summary>
        public DataTypeTrl GetReturnType() {

          if (_returnDataType != null) return _returnDataType;

          DataTypeListTrl datatypeListTrl = new DataTypeListTrl(Parser.Schema, Connection, InitSql.ListDatatypes);
          TrlCollection dataTypes = datatypeListTrl.GetTrls();

          string typeName = string.Empty;
          string scale = string.Empty;
          string length = string.Empty;

          IParser trlParser = ((SybaseConnection)Connection).Parser;
          // If the text splits into several chunks, the values from the last chunk win. The XPath
          // result is used without a null check, so a chunk with no RETURNS/TYPE element throws.
          foreach (IParserChunk parserChunk in trlParser.Chunks(ClearSource)) {
            var root = ((IParsable)parserChunk).XParseInfo(ParseInfoFlag.ParseFunction);

            //TYPE              
            var type = root.XPathSelectElement("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/RETURNS/TYPE");
            foreach (var element in type.Descendants()) {
              var name = element.Name.LocalName;
              switch (name.ToLower()) {
                case "qname":
                  typeName = element.Attribute("value").Value;
                  break;
                case "scale":
                  scale = element.Attribute("value").Value;
                  break;
                case "size":
                  length = element.Attribute("value").Value;
                  break;
                default:
                  break;
              }
            }

          }

          // Single throws unless exactly one data type has this name.
          _returnDataType = (DataTypeTrl)dataTypes.Single(s => s.Name == typeName);
          int size = 0;
          int.TryParse(length, out size);
          // With no scale, size is the length; for example size 30 gives Length 30. With a scale,
          // size is the precision; for example size 10 and scale 2 give Precision 10 and Scale 2.
          if (string.IsNullOrEmpty(scale)) {
            _returnDataType.Length = size;
          }
          else {
            int scl = 0;
            int.TryParse(scale, out scl);

            _returnDataType.Precision = size;
            _returnDataType.Scale = scl;
          }
            
          return _returnDataType;
        }

        /// <summary>
        /// Returns the text between the BEGIN and END tokens of the parsed function block, trimmed.
        /// An empty body is not cached, so the source is parsed again on the next call.
        /// </summary>
        public string GetFunctionBody() {
          if (!String.IsNullOrEmpty(_functionBody)) return _functionBody;

          _functionBody = string.Empty;
          IParser trlParser = ((SybaseConnection)Connection).Parser;

          int start = 0;
          int end = 0;
          foreach (IParserChunk parserChunk in trlParser.Chunks(ClearSource)) {
            var root = ((IParsable)parserChunk).XParseInfo(ParseInfoFlag.ParseFunction);
            var block = root.XPathSelectElement("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/BLOCK");

            var tokens = block.Elements("TOKEN");

            // Single needs exactly one "begin" token and one "end" token among the direct TOKEN
            // children of the block; otherwise it throws. The offsets are positions in
            // ClearSource.
            int.TryParse(tokens.Single(w => w.Attribute("value").Value.ToLower()=="begin").Attribute("offset").Value, out start);
            int.TryParse(tokens.Single(w => w.Attribute("value").Value.ToLower() == "end").Attribute("offset").Value, out end);
          }

          //5 is to get length of word BEGIN
          start = start + 5;

          // If END does not come after BEGIN, the body stays empty. For example, begin at 40 and
          // end at 120 give a start of 45 and a substring of 75 characters.
          if (end > start) {
            _functionBody = ClearSource.Substring(start, (end - start)).Trim();
          }

          return _functionBody;
        }



        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two nodes are equal when re-parsing their parser strings gives the same base, schema,
        /// type, object name and owner. Any ITrl can match, not only a FunctionTrl.
        /// </summary>
        public override bool Equals(Object obj)
        {
            ITrl trl = obj as ITrl;
            if (trl == null)
                return false;

            var p1Parser = new SybaseTrlParser(Parser.ToString());
            var p2Parser = new SybaseTrlParser(trl.Parser.ToString());

            return p1Parser.BaseTrl.Equals(p2Parser.BaseTrl)
              && p1Parser.Schema.Equals(p2Parser.Schema)
              && p1Parser.Type.Equals(p2Parser.Type)
              && p1Parser.DatabaseObject.Equals(p2Parser.DatabaseObject)
              && p1Parser.Owner.Equals(p2Parser.Owner);
        }

        public string Language { get { return "TSQL"; } }
        public bool CanDebugInformation() { return true; }

        public string TextFromServer
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Concatenates every syscomments text row of owner.name in the order the reader
                // returns them. Parser.Extra must hold the owner here, with no check.
                var sql = string.Format("select text from syscomments where id = object_id('{0}.{1}')", QuoteLiteral(Parser.Extra[0]), QuoteLiteral(Name));
                using (IDataReader reader = Connection.Query(sql))
                {
                    while (reader.Read())
                    {
                        string text = reader.GetString(0);
                        sb.Append(text);
                    }
                }
                return sb.ToString().Trim();
            }
        }

        /// <summary>
        /// A new dependency node is built on each access; GetDependUses and GetDependUsedBy go
        /// through these.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Function, DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.Function, DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }
    }
}
