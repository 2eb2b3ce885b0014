/*
 * Reads a procedure's definition from a ProcedureTrl into editable properties. The constructor
 * parses once: the connection's parser splits the source into chunks, and each create-procedure
 * chunk's parse XML supplies the recompile flag, comment, parameters, WITH / EXECUTE AS options
 * and the body after the AS keyword. The public properties hold current values, while the
 * lowercase internal members keep the values read from the source. GetComment wraps the comment
 * text as a block comment. PropertyFilter chooses which options are shown from the server's major
 * version and the current With value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.GlobalizedProperties;
using Quest.QP5;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Datatype;


namespace Quest.Toad.SAP.Doe.ASE.Procedure
{
    /// <summary>
    /// Class holding procedure properties
    /// </summary>
    public sealed class ProcedureProperties : GlobalizedObject
    {
        #region Propeties

        /// <summary>
        /// Gets the procedure parameters.
        /// </summary>
        [Browsable(false)]
        public List<ProcedureParameterProperties> Parameters;

        /// <summary>
        /// Gets the procedure comment.
        /// </summary>
        [System.ComponentModel.Editor(
             "System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
             typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("ProcedureComment")]
        [GlobalizedCategory("General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The procedure comment.")]
        [DisplayName("Procedure Comment")]
        public string ProcedureComments { get; set; }

        /// <summary>
        /// Gets the flag: Procedure With Recompile.
        /// </summary>
        [GlobalizedName("Recompile")]
        [GlobalizedCategory("General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("The procedure with recompile.")]
        public bool Recompile { get; set; }

        /// <summary>
        /// Gets the flag: Procedure With Encryption.
        /// </summary>
        [GlobalizedName("With")]
        [GlobalizedCategory("General")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        [GlobalizedDescription("The procedure with")]
        public WithActionEnum With { get; set; }

        /// <summary>
        /// Gets the flag: Procedure Execute As Action.
        /// </summary>
        [GlobalizedName("Execute As")]
        [GlobalizedCategory("General")]
        [PropertyOrder(4)]
        [PropertyChange(true)]
        [GlobalizedDescription("Execute as")]
        public ExecuteAsActionEnum ExecuteAs { get; set; }

        /// <summary>
        /// Gets the body (definition without declaration).
        /// </summary>
        [Browsable(false)]
        public string Body { get; set; }

        /// <summary>
        /// Gets the Procedure name.
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets the Procedure schema.
        /// </summary>
        [Browsable(false)]
        public string Schema { get; set; }

        /// <summary>
        /// Gets the Procedure owner.
        /// </summary>
        [Browsable(false)]
        public string Owner { get; set; }

        /// <summary>
        /// Gets or sets the Trl
        /// </summary>
        private ITrl Trl { get; set; }
        #endregion

        #region Local fields

        /// <summary>
        /// Stores the original procedure comment.
        /// </summary>
        internal string comment { get; set; }

        /// <summary>
        /// Stores the original recompile flag.
        /// </summary>
        internal bool recompile { get; set; }

        /// <summary>
        /// Stores the original with action.
        /// </summary>
        internal WithActionEnum with { get; set; }

        /// <summary>
        /// Stores the original execute as action.
        /// </summary>
        internal ExecuteAsActionEnum executeAsAction { get; set; }

        /// <summary>
        /// Stores the group number of the object.
        /// </summary>
        internal int groupNumber { get { return (Trl is ProcedureTrl && ((ProcedureTrl)Trl).ProcedureData != null) ? ((ProcedureTrl)Trl).ProcedureData.GroupNumber : 1; } }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ProcedureProperties(ITrl trl)
        {
            // Trl must be assigned and Parameters created before parsing, because ParseProcedure
            // reads the one and appends to the other.
            this.Trl = trl;
            this.Parameters = new List<ProcedureParameterProperties>();
            this.ParseProcedure();
        }


        /// <summary>
        /// Parse trl object and  fill properties.
        /// </summary>
        private void ParseProcedure()
        {
            // For any other kind of trl, every property keeps its default, including a null
            // ProcedureComments and Body.
            if (this.Trl is ProcedureTrl)
            {
                this.Name = this.Trl.Name;
                this.Schema = this.Trl.Parser.Schema;
                // The owner is taken from the first entry of the parser's Extra list.
                this.Owner = this.Trl.Parser.Extra[0];

                if (this.Trl is ITrlSource)
                {
                    string script = ((ITrlSource)this.Trl).Source;

                    // The connection must be a SybaseConnection or the cast throws. If the script
                    // has several create-procedure chunks, each one overwrites the scalar values
                    // and adds its parameters to the same list.
                    foreach (Toad.Parser.IParserChunk chunk in ((SybaseConnection)this.Trl.Connection).Parser.Chunks(script))
                    {
                        if (chunk.ChunkType == ChunkTypes.Create_Procedure)
                        {
                            // The parse XML is requested without attributes on the soup and chunk.
                            // Token and parameter nodes are still read below through their value
                            // and offset attributes.
                            XmlDocument doc = chunk.ParseInfo(ParseInfoFlag.SoupWithoutAttributes | ParseInfoFlag.NoChunkAttributes);

                            // The flag is true if a RECOMPILE element appears anywhere in the
                            // parse XML.
                            this.recompile = this.Recompile = doc.GetElementsByTagName("RECOMPILE").Count > 0;
                            // Without recompile, With keeps its default unless an EXECUTE token is
                            // found later.
                            if (this.recompile)
                                this.With = this.with = WithActionEnum.Recompile;


                            // find comment
                            if (doc.SelectSingleNode("PARSEINFO/CHUNK/COMMENT") != null)
                            {
                                // Only the first COMMENT directly under the chunk is used. With no
                                // comment, the value is an empty string, not null.
                                this.comment = this.ProcedureComments = doc.SelectSingleNode("PARSEINFO/CHUNK/COMMENT").InnerText;
                            }
                            else
                            {
                                this.comment = this.ProcedureComments = string.Empty;
                            }

                            // find parameters
                            foreach (XmlNode paramNode in doc.GetElementsByTagName("PARAM_SPEC"))
                            {
                                ProcedureParameterProperties pp = new ProcedureParameterProperties(this.Trl);
                                // A missing "in" attribute counts as output. "false" counts as
                                // output, and any other value counts as input.
                                if (paramNode.Attributes["in"] != null)
                                {
                                    pp.IsOutput = paramNode.Attributes["in"].Value == "false";
                                }
                                else
                                {
                                    pp.IsOutput = true;
                                }

                                // A PARAM_SPEC without a QNAME child, or without its value
                                // attribute, throws here.
                                pp.ParameterName = paramNode["QNAME"].Attributes["value"].Value;
                                XmlNode typeNode = paramNode["TYPE"];
                                // The type name must exactly match a name in a freshly loaded
                                // datatype list. With no match, DataType stays null.
                                pp.DataType = pp.DataTypeList.GetTrls().Where(x => x.Name == typeNode["QNAME"].Attributes["value"].Value).FirstOrDefault();
                                // Scale -1 means no SCALE node, and then SIZE becomes the length.
                                // A SCALE of 2 with a SIZE of 10 gives Scale 2 and Precision 10,
                                // with Length left unset.
                                pp.Scale = typeNode["SCALE"] != null ? Convert.ToInt32(typeNode["SCALE"].Attributes["value"].Value) : -1;
                                if (pp.Scale == -1)
                                {
                                    pp.Length = typeNode["SIZE"] != null ? Convert.ToInt32(typeNode["SIZE"].Attributes["value"].Value) : 0;
                                }
                                else
                                {
                                    pp.Precision = typeNode["SIZE"] != null ? Convert.ToInt32(typeNode["SIZE"].Attributes["value"].Value) : 0;
                                }

                                // Only literal defaults are read. Other default forms leave
                                // DefaultValue null.
                                if (paramNode.SelectSingleNode("DEFAULT/LITERAL") != null)
                                {
                                    pp.DefaultValue = paramNode.SelectSingleNode("DEFAULT/LITERAL").Attributes["value"].Value;
                                }

                                this.Parameters.Add(pp);
                            }

                            // find procedure body
                            int offset = -1;
                            // isCodeBlock is true only for the token right after EXECUTE, so that
                            // token's AS is not taken as the body keyword. For "with execute as
                            // owner as", the tokens run EXECUTE (sets With), AS (skipped), OWNER
                            // (sets ExecuteAs), then AS, whose offset is kept.
                            bool isCodeBlock = false;
                            foreach (XmlNode node in doc.GetElementsByTagName("TOKEN"))
                            {
                                if (node.Attributes["value"] != null)
                                {
                                    if (!isCodeBlock && node.Attributes["value"].Value.ToUpper() == "AS")
                                    {
                                        // If the offset does not parse, TryParse leaves offset at
                                        // 0.
                                        Int32.TryParse(node.Attributes["offset"].Value, out offset);
                                        break;
                                    }
                                    else
                                    {
                                        // CALLER or OWNER is recognised only after an EXECUTE
                                        // token has already set With to ExecuteAs.
                                        if (this.With == WithActionEnum.ExecuteAs)
                                        {
                                            if (node.Attributes["value"].Value.ToUpper() == "CALLER")
                                            {
                                                this.ExecuteAs = this.executeAsAction = ExecuteAsActionEnum.caller;
                                            }
                                            else if (node.Attributes["value"].Value.ToUpper() == "OWNER")
                                            {
                                                this.ExecuteAs = this.executeAsAction = ExecuteAsActionEnum.owner;
                                            }
                                        }

                                        if (node.Attributes["value"].Value.ToUpper() == "EXECUTE")
                                        {
                                            isCodeBlock = true;
                                            this.With = this.with = WithActionEnum.ExecuteAs;
                                        }
                                        else
                                        {
                                            // Any token other than EXECUTE clears the flag, so
                                            // only the next token is protected.
                                            isCodeBlock = false;
                                        }
                                    }

                                }
                            }

                            // The offset is used as a character index into the script. Adding 2
                            // skips the letters of AS, and everything from there on, trimmed,
                            // becomes the body.
                            if (offset > -1)
                            {
                                // Found "As" keyword, remove header and return only body.
                                this.Body = script.Substring((Convert.ToInt32(offset) + 2)).Trim();
                                // Need corrections in trailing "GO" statement, if present.
                                if (this.Body.ToUpper().EndsWith("\nGO"))
                                {
                                    // The check ignores case. Dropping three characters removes
                                    // the line break before GO together with GO itself.
                                    this.Body = this.Body.Substring(0, (this.Body.Length - 3));
                                }
                            }
                            else
                            {
                                // "As" keyword not found, return entire script.
                                this.Body = script;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        public string GetComment()
        {
            if (this.ProcedureComments.StartsWith("/"))
                return this.ProcedureComments;

            if (this.ProcedureComments.Split('\n').Length == 1)
            {
                return "/*" + this.ProcedureComments + "*/";
            }
            var sb = new StringBuilder();
            sb.Append("/*\r\n");
            foreach (string s in this.ProcedureComments.Split('\n'))
            {
                sb.Append("**" + s + '\n');
            }
            sb.Append("*/\r\n");
            return sb.ToString();
        }


        /// <summary>
        /// Returning true shows the property in the property grid; returning false hides it.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            DatabaseVersion version = this.Trl.Connection.Version;
            // Consider the minimum compatible versions when entering/omiting properties in this function:
            switch (oProp.Name)
            {
                // Major version 15 shows Recompile and hides With. Version 16 and above does the
                // reverse.
                case "Recompile": return version.Major < 16; // Not compatible with Adaptive Serber Enterprise 16 and beyond...
                case "With": return version.Major >= 16; // Properties "With" and "ExecuteAs" only work with Adaptive Serber Enterprise 16 and beyond...
                // ExecuteAs depends only on With, not on the version, so it appears whenever With
                // is ExecuteAs.
                case "ExecuteAs": return (this.With == WithActionEnum.ExecuteAs);
                default: return true;
            }
            // ...Otherwise, display all properties, when versioning won't enforce an exclusion.
        }
    }
}
