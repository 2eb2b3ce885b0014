/*
 * Turns a stored procedure's source into editable properties for a property grid. The constructor
 * starts in the WATCOM dialect and then parses the procedure. For a ProcedureTrl with source text,
 * the connection's parser splits the text into chunks. Each CREATE PROCEDURE chunk yields the
 * recompile flag, the comment, the parameters and the body, all read from the parse XML. An AS
 * token switches the dialect to TSQL; otherwise a BEGIN token or an internal token marks where the
 * body starts. GetComment wraps the comment as an SQL block comment. The grid overrides hide
 * Recompile outside TSQL and lock Dialect once a procedure has been parsed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Quest.QP5;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Parser;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Defs;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Procedure
{
	/// <summary>
	/// Procedure properties editor.
	/// </summary>
	public sealed class ProcedureProperties : GlobalizedObject
	{
		/// <summary>
		/// Backing field for Dialect; the setter also pushes the value into Parameters.
		/// </summary>
		private DialectEnum _dialect;
		/// <summary>
		/// Set when a CREATE PROCEDURE chunk is parsed; it makes Dialect read-only in the grid.
		/// </summary>
		private bool _isAlter;

		/// <summary>
		/// Gets or sets the procedure comments.
		/// </summary>
		/// <value>
		/// The procedure comments.
		/// </value>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[GlobalizedName("ProcedureComment")]
		[GlobalizedCategory("General")]
		[PropertyOrder(1)]
		[GlobalizedDescription("The procedure comment.")]
		[DisplayName("Procedure Comment")]
		public string ProcedureComments { get; set; }

		/// <summary>
		/// The dialect enumeration.
		/// </summary>
		/// <value>
		/// The dialect.
		/// </value>
		[GlobalizedName("Dialect")]
		[GlobalizedCategory("General")]
		[PropertyOrder(2)]
		[GlobalizedDescription("The procedure dialect.")]
		[PropertyChange(true)]
		public DialectEnum Dialect
		{
			get { return _dialect; }
			set
			{
				_dialect = value;
				// Parameters must already exist, so the constructor creates the collection before
				// it assigns Dialect.
				Parameters.Dialect = value;
			}
		}

		/// <summary>
		/// Does the procedure use recompile?
		/// </summary>
		[GlobalizedName("Recompile")]
		[GlobalizedCategory("General")]
		[PropertyOrder(3)]
		[GlobalizedDescription("The procedure with recompile.")]
		public bool Recompile { get; set; }

		[Browsable(false)]
		public ProcedureParameterCollection Parameters;

		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		/// <value>
		/// The body.
		/// </value>
		[Browsable(false)]
		public string Body { get; set; }

		[Browsable(false)]
		public string Name { get; set; }

		[Browsable(false)]
		public string Schema { get; set; }

		[Browsable(false)]
		public string Owner { get; set; }

		private ITrl Trl { get; set; }

		/// <summary>
		/// Parsed comment and recompile flag, kept apart from the editable ProcedureComments and
		/// Recompile properties.
		/// </summary>
		internal string comment { get; set; }

		internal bool recompile { get; set; }

		/// <summary>
		/// Dialect as parsed, kept apart from the editable Dialect.
		/// </summary>
		internal DialectEnum OriginalDialect { get; set; }

		public ProcedureProperties(ITrl trl)
		{
			Trl = trl;
			Parameters = new ProcedureParameterCollection();
			// Both values start as WATCOM; parsing switches them to TSQL only when it finds an AS
			// token.
			OriginalDialect = Dialect = DialectEnum.WATCOM;
			ParseProcedure();
		}

		private void ParseProcedure()
		{
			if (Trl is ProcedureTrl)
			{
				Name = Trl.Name;
				Schema = Trl.Parser.Schema;
				Owner = Trl.Parser.Extra[0];
				if (Trl is ITrlSource)
				{
					string source = ((ITrlSource) Trl).Source;
					foreach (IParserChunk chunk in ((SybaseConnection) Trl.Connection).Parser.Chunks(source))
					{
						if (chunk.ChunkType != ChunkTypes.CreateProc)
						{
							continue;
						}
						_isAlter = true;
						System.Xml.XmlDocument xmlDocument = chunk.ParseInfo(ParseInfoFlag.DefParseInfo);
						// Recompile is true if a RECOMPILE element appears anywhere in the parse
						// tree.
						recompile = Recompile = (xmlDocument.GetElementsByTagName("RECOMPILE").Count > 0);
						if (xmlDocument.SelectSingleNode("PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/COMMENT") != null)
						{
							comment = (ProcedureComments = xmlDocument.SelectSingleNode("PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/COMMENT").InnerText);
						}
						else
						{
							comment = (ProcedureComments = string.Empty);
						}
						foreach (System.Xml.XmlNode paramSpec in xmlDocument.GetElementsByTagName("PARAM_SPEC"))
						{
							ProcedureParameterProperties parameterProperties = new ProcedureParameterProperties(Trl);
							// A missing in or out attribute means false; only the exact text
							// "true" sets the flag.
							if (paramSpec.Attributes["in"] != null)
							{
								parameterProperties.IsInput = paramSpec.Attributes["in"].Value == "true";
							}
							else
							{
								parameterProperties.IsInput = false;
							}
							if (paramSpec.Attributes["out"] != null)
							{
								parameterProperties.IsOutput = paramSpec.Attributes["out"].Value == "true";
							}
							else
							{
								parameterProperties.IsOutput = false;
							}
							parameterProperties.ParameterName = paramSpec["QNAME"].Attributes["value"].Value;
							System.Xml.XmlNode typeNode = paramSpec["TYPE"];
							// Matches the type by its plain or double-quoted name, so "int" or
							// "\"int\"" both find a type named int; with no match DataType stays
							// null.
							parameterProperties.DataType =  (from x in parameterProperties.DataTypeList.GetTrls()
								where x.Name == typeNode["QNAME"].Attributes["value"].Value || 
								"\"" + x.Name + "\"" ==  typeNode["QNAME"].Attributes["value"].Value
								select x).FirstOrDefault();
							// Scale is -1 when there is no SCALE node, and SIZE then becomes
							// Length, as in varchar(20) giving Length 20. With a scale, SIZE
							// becomes Precision, as in numeric(10,2) giving Precision 10 and Scale
							// 2.
							parameterProperties.Scale = ((typeNode["SCALE"] != null) ? Convert.ToInt32(typeNode["SCALE"].Attributes["value"].Value) : (-1));
							if (parameterProperties.Scale == -1)
							{
								parameterProperties.Length = ((typeNode["SIZE"] != null) ? Convert.ToInt32(typeNode["SIZE"].Attributes["value"].Value) : 0);
							}
							else
							{
								parameterProperties.Precision = ((typeNode["SIZE"] != null) ? Convert.ToInt32(typeNode["SIZE"].Attributes["value"].Value) : 0);
							}
							if (paramSpec.SelectSingleNode("DEFAULT/LITERAL") != null)
							{
								parameterProperties.DefaultValue = paramSpec.SelectSingleNode("DEFAULT/LITERAL").Attributes["value"].Value;
							}
							Parameters.Add(parameterProperties);
						}
						// -1 marks that no body offset was read; it leads to the fallback body
						// below.
						int bodyOffset = -1;
						try
						{
							foreach (System.Xml.XmlNode token in xmlDocument.SelectNodes("/PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/TOKEN"))
							{
								// Text starting 2 characters after the AS token is the body; for
								// example, AS at offset 40 gives source.Substring(42).
								if (token.Attributes["value"] != null && token.Attributes["value"].Value.ToUpper() == "AS")
								{
									int.TryParse(token.Attributes["offset"].Value, out bodyOffset);
									Body = source.Substring(Convert.ToInt32(bodyOffset) + 2).Trim();
									OriginalDialect = (Dialect = DialectEnum.TSQL);
									break;
								}
							}
							// Tried only when AS gave no body. translate lower-cases the token
							// value, so BEGIN in any case matches, and the body keeps the keyword.
							if (string.IsNullOrEmpty(Body) && xmlDocument.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/BLOCK/TOKEN[translate(@value,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='begin']") != null)
							{
								int.TryParse(xmlDocument.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY/BLOCK/TOKEN[translate(@value,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='begin']").Attributes["offset"].Value, out bodyOffset);
								Body = source.Substring(Convert.ToInt32(bodyOffset)).Trim();
							}
							else if (xmlDocument.SelectSingleNode("PARSEINFO/CHUNK/TOKEN[@value='internal']") != null)
							{
								int.TryParse(xmlDocument.SelectSingleNode("PARSEINFO/CHUNK/TOKEN[@value='internal']").Attributes["offset"].Value, out bodyOffset);
								Body = source.Substring(Convert.ToInt32(bodyOffset)).Trim();
							}
							// For WATCOM the outer begin and end are stripped without regard to
							// case, so "BEGIN select 1; END" becomes "select 1;".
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
							// Any exception while reading the body also leads to the fallback body
							// below.
							bodyOffset = -1;
						}
						if (bodyOffset == -1)
						{
							// The fallback body is a warning line followed by the whole source
							// text.
							Body = "--- !!!THERE WAS A PROBLEM WITH PARSING BODY!!! \r\n" + source;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the comment.
		/// </summary>
		/// <returns></returns>
		public string GetComment()
		{
			// Text already starting with "/" is taken as a finished comment and returned
			// unchanged.
			if (ProcedureComments.StartsWith("/"))
			{
				return ProcedureComments;
			}

			if (ProcedureComments.Split('\n').Length == 1)
			{
				return "/*" + ProcedureComments + "*/";
			}
			else
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("/*\r\n");
				foreach (string line in ProcedureComments.Split('\n'))
					builder.Append("**" + line + "\n");
				builder.Append("*/");
				return builder.ToString();
			}
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			string name = oProp.Name;
			if (name != null && name == "Recompile")
			{
				// Recompile is listed in the grid only under the TSQL dialect.
				return Dialect == DialectEnum.TSQL;
			}
			return true;
		}

		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			if (oProp.Name == "Dialect")
			{
				// Dialect can be edited only for a new procedure; once one has been parsed it is
				// fixed.
				return _isAlter;
			}

			return base.ForceReadOnly(oProp);
		}
	}
}
