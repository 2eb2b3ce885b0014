/*
 * Holds a function's return type, size, dialect, parameters and body for a property grid, filling
 * them by parsing the function's source. The constructor stores the Trl and its connection,
 * defaults both dialects to WATCOM and then calls ParseCode. ParseCode reads only alter-function
 * chunks from the connection's parser and takes return type, size, scale, parameters and body from
 * the parse-info XML. The Original* properties keep the parsed values beside the editable ones so
 * callers can compare them later. PropertyFilter works out again, on every query from the grid,
 * whether Length, Precision and Scale are shown for the current ReturnType. ForceReadOnly locks
 * Dialect once an alter chunk has been parsed.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.SA.Function;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.QP5;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Quest.Toad.SAP.Doe.SA.Procedure;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.SA.Function
{
    public sealed class FunctionProperties : GlobalizedObject
    {
        private ITrl dataType;
        private ITrl trl;
        private IConnection connection;
        private int length;
        private int precision;
        private int scale;
        private bool lengthVisible;
        private bool precisionVisible;
        private bool scaleVisible;
        /// <summary>
        /// Set when no body start could be located; Body then holds the whole source text.
        /// </summary>
        private bool _paringError;
        /// <summary>
        /// Set when an alter-function chunk was parsed; ForceReadOnly uses it to make Dialect
        /// read-only.
        /// </summary>
        private bool _isAlter;
        private DialectEnum _dialect;
        private string _returnVarName = Global.GetString("@result");

        public FunctionProperties(ITrl trl)
        {
            this.trl = trl;
            connection = trl.Connection;
            Parameters = new List<FunctionParameterProperties>();
            OriginalDialect = Dialect = DialectEnum.WATCOM;
            _paringError = false;
            ParseCode();
        }

        [Browsable(false)]
        public string Name { get; set; }

        [Browsable(false)]
        public string Owner { get; set; }

        [Browsable(false)]
        public string Schema { get; set; }

        [Browsable(false)]
        public bool ParsingError
        {
            get { return _paringError; }
        }

        [TrlEditor("DataTypeList", TrlDisplayType.Default)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Return Data Type")]
        [GlobalizedCategory(" General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Return data type.")]
        public ITrl ReturnType
        {
            get
            {
                // With nothing set yet, the return type defaults to the first entry of a newly
                // built data type list.
                if (dataType == null)
                {
                    DataTypeListTrl trl = (DataTypeListTrl)DataTypeList;
                    dataType = trl.GetTrls()[0];
                }
                return dataType;
            }
            set 
            {
                // Assigning the same instance does nothing. A change only switches visibility
                // flags on and never back off; PropertyFilter later recomputes them from the type.
                if (dataType != value)
                {
                    dataType = value;
                    if (((DataTypeTrl)dataType).VariableLength)
                    {
                        lengthVisible = true;
                    }
                    if (((DataTypeTrl)dataType).Precision != null)
                    {
                        precisionVisible = true;
                    }
                    if (((DataTypeTrl)dataType).Scale != null)
                    {
                        scaleVisible = true;
                    }
                    OnPropertiesUpdated(this, new EventArgs());
                }
            }
        }
        [Browsable(false)]
        public ITrl DataTypeList
        {
            get
            {
                // Each read builds a new list from the parser's schema and the ListDatatypes
                // query, so callers should keep the result rather than read this property
                // repeatedly.
                return new DataTypeListTrl(trl.Parser.Schema, connection, InitSql.ListDatatypes);
            }
        }

        [GlobalizedName("Length")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The length of the column.")]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }
        [Browsable(false)]
        public bool LengthVisible
        {
            get { return lengthVisible; }
        }

        [GlobalizedName("Precision")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The precision of the column.")]
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }
        [Browsable(false)]
        public bool PrecisionVisible
        {
            get { return precisionVisible; }
        }

        [GlobalizedName("Scale")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(4)]
        [GlobalizedDescription("The scale of the column.")]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        [Browsable(false)]
        public bool ScaleVisible
        {
            get { return scaleVisible; }
        }

        [GlobalizedName("Dialect")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Dialect of the code.")]
        public DialectEnum Dialect
        {
            get { return _dialect; }
            set { _dialect = value; }
        }

        [Browsable(false)]
        public string Body { get; set; }

        [Browsable(false)]
        public List<FunctionParameterProperties> Parameters { get; set; }

        [Browsable(false)]
        public DialectEnum OriginalDialect { get; set; }

        [Browsable(false)]
        public ITrl OriginalReturnType { get; set; }

        [Browsable(false)]
        public int OriginalLength { get; set; }

        [Browsable(false)]
        public int OriginalPrecision { get; set; }

        [Browsable(false)]
        public int OriginalScale { get; set; }

        /// <summary>
        /// Length, Precision and Scale are shown only when the current return type calls for them,
        /// and each answer is also stored in the matching visible flag; every other property is
        /// always shown.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Length":
                    lengthVisible = LengthRequiredDataType();
                    return lengthVisible;
                case "Precision":
                    precisionVisible = PrecisionRequiredDataType();
                    return precisionVisible;
                case "Scale":
                    scaleVisible = ScaleRequiredDataType();
                    return scaleVisible;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Dialect cannot be edited when the function was loaded from an alter chunk; other
        /// properties follow the base rule.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            if (oProp.Name == "Dialect")
            {
                return _isAlter;
            }

            return base.ForceReadOnly(oProp);
        }

        /// <summary>
        /// User-defined types never show length, precision or scale; a built-in type shows length
        /// only when it is variable length.
        /// </summary>
        private bool LengthRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)ReturnType;
            return !trl.IsUserType && trl.VariableLength;
        }

        private bool PrecisionRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)ReturnType;
            if (trl.IsUserType)
            {
                return false;
            }
            return trl.Precision != null;
        }

        private bool ScaleRequiredDataType()
        {
            DataTypeTrl trl = (DataTypeTrl)ReturnType;
            if (trl.IsUserType)
            {
                return false;
            }
            return trl.Scale != null;
        }

        private void ParseCode()
        {
            // Only a FunctionTrl that also implements ITrlSource is parsed; anything else leaves
            // the defaults and an empty parameter list.
            if (!(trl is FunctionTrl))
            {
                return;
            }
            if (trl is ITrlSource)
            {
                Name = trl.Name;
                Schema = trl.Parser.Schema;
                // Owner comes from the first entry of the parser's extra data.
                Owner = trl.Parser.Extra[0];

                String source = ((ITrlSource)trl).Source;

                foreach (Quest.Toad.Parser.IParserChunk chunk in ((SybaseConnection)trl.Connection).Parser.Chunks(source))
                {
                    // Only alter-function chunks are read, and the parameters of each such chunk
                    // are added to the same list.
                    if (chunk.ChunkType == ChunkTypes.AlterFunction)
                    {
                        _isAlter = true;
                        ParseInfoFlag flags = ParseInfoFlag.CHUNK_INFO | ParseInfoFlag.CREATE_INFO | ParseInfoFlag.FUNC_INFO;
                        XmlDocument info = chunk.ParseInfo(flags);
                        XmlNode node;

                        node = info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/RETURNS/TYPE");

                        if (node != null)
                        {
                            // The return type is found by matching the QNAME value against the
                            // names in the data type list, and the same instance is kept as
                            // OriginalReturnType.
                            OriginalReturnType = ReturnType =
                                DataTypeList.GetTrls().Where(
                                    x =>
                                    x.Name ==
                                    node["QNAME"].Attributes["value"].Value).FirstOrDefault();

                            // A SCALE element decides how SIZE is read: with a scale, SIZE becomes
                            // the precision; without one, Scale is -1 and SIZE becomes the length,
                            // or 0 when there is no SIZE. For example, SIZE 10 with SCALE 2 gives
                            // Precision 10 and Scale 2, while SIZE 30 alone gives Length 30 and
                            // Scale -1.
                            OriginalScale = Scale = node["SCALE"] != null ? Convert.ToInt32(node["SCALE"].Attributes["value"].Value) : -1;

                            if (Scale == -1)
                            {
                                OriginalLength = Length = node["SIZE"] != null ? Convert.ToInt32(node["SIZE"].Attributes["value"].Value) : 0;
                            }
                            else
                            {
                                OriginalPrecision = Precision = node["SIZE"] != null ? Convert.ToInt32(node["SIZE"].Attributes["value"].Value) : 0;
                            }
                        }

                        // GetElementsByTagName searches the whole parse document. Each PARAM_SPEC
                        // follows the same SCALE and SIZE rule as the return type, and a default
                        // value is taken only from a LITERAL node.
                        foreach (XmlNode paramSpecNode in info.GetElementsByTagName("PARAM_SPEC"))
                        {
                            FunctionParameterProperties param = new FunctionParameterProperties(trl);
                            param.ParameterName = paramSpecNode["QNAME"].Attributes["value"].Value;

                            XmlNode typeNode = paramSpecNode["TYPE"];

                            param.DataType = param.DataTypeList.GetTrls().Where(
                                    x =>
                                    x.Name ==
                                    typeNode["QNAME"].Attributes["value"].Value).FirstOrDefault();

                            param.Scale = typeNode["SCALE"] != null ? Convert.ToInt32(typeNode["SCALE"].Attributes["value"].Value) : -1;

                            if (param.Scale == -1)
                            {
                                param.Length = typeNode["SIZE"] != null ? Convert.ToInt32(typeNode["SIZE"].Attributes["value"].Value) : 0;
                            }
                            else
                            {
                                param.Precision = typeNode["SIZE"] != null ? Convert.ToInt32(typeNode["SIZE"].Attributes["value"].Value) : 0;
                            }

                            if (paramSpecNode.SelectSingleNode("DEFAULT/LITERAL") != null)
                            {
                                param.DefaultValue = paramSpecNode.SelectSingleNode("DEFAULT/LITERAL").Attributes["value"].Value;
                            }

                            Parameters.Add(param);
                        }

                        // -1 marks that no body start was found; it stays -1 when no AS, BEGIN or
                        // internal token exists. If an offset attribute is not numeric, TryParse
                        // leaves 0 instead.
                        int offset = -1;
                        try
                        {
                            foreach (XmlNode asNode in info.SelectNodes("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/TOKEN"))
                            {
                                // An AS token means Transact-SQL: the body starts just past the
                                // two letters of AS. For example, offset 40 gives Substring(42).
                                if (asNode.Attributes["value"] != null && asNode.Attributes["value"].Value.ToUpper() == "AS")
                                {
                                    int.TryParse(asNode.Attributes["offset"].Value, out offset);
                                    Body = source.Substring(Convert.ToInt32(offset) + 2).Trim();
                                    Dialect = OriginalDialect = DialectEnum.TSQL;
                                    break;
                                }
                            }

                            // If AS gave no body, a BEGIN token in the block, matched
                            // case-insensitively through translate, starts the body and the BEGIN
                            // keyword is kept. Otherwise an 'internal' token starts it. In both
                            // cases the dialect stays WATCOM.
                            if (String.IsNullOrEmpty(Body) && info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/BLOCK/TOKEN[translate(@value,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='begin']") != null)
                            {
                                int.TryParse(info.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/BLOCK/TOKEN[translate(@value,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='begin']").Attributes["offset"].Value, out offset);
                                Body = source.Substring(Convert.ToInt32(offset)).Trim();
                            }
                            else if (info.SelectSingleNode("PARSEINFO/CHUNK/TOKEN[@value='internal']") != null)
                            {
                                int.TryParse(info.SelectSingleNode("PARSEINFO/CHUNK/TOKEN[@value='internal']").Attributes["offset"].Value, out offset);
                                Body = source.Substring(Convert.ToInt32(offset)).Trim();
                            }

                            // For WATCOM, a leading "begin" (5 characters) and a trailing "end" (3
                            // characters) are removed case-insensitively so only the inner
                            // statements remain; "BEGIN return 1; END" becomes "return 1;".
                            if (Dialect == DialectEnum.WATCOM)
                            {
                                if (Body.StartsWith("begin", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Body = Body.Remove(0, 5);
                                }
                                if (Body.EndsWith("end", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Body = Body.Remove(Body.Length - 3, 3);
                                }

                                Body = Body.Trim();
                            }
                        }
                        catch
                        {
                            // Any exception during body extraction resets the marker, including
                            // the one thrown when Body is still null at the WATCOM trimming
                            // because no start token was found.
                            offset = -1;
                        }

                        // When no body start was found, the function is flagged as a parsing error
                        // and the whole source is used as the body.
                        if (offset == -1)
                        {
                            _paringError = true;
                            Body = source;
                        }
                    }
                }
            }
        }
    }
}
