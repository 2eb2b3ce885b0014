/*
 * Parses DB2 script text with the QP5 Shell and applies COMMENT ON and CREATE ALIAS statements to
 * a CNS2Database. Parse splits the script into chunks, turns each chunk's parse info into XML and
 * passes it to ParseLuw, which finds or adds nodes. GetId builds node ids from one to three name
 * parts, and UnQuote strips SQL string quotes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel
{

	public static class ScriptParser
	{
		static private readonly HashSet<ChunkTypes> SupportedChunks = new HashSet<ChunkTypes>
		{ 
			ChunkTypes.AliasClause,
			ChunkTypes.CommentOn,
		};


		public static bool Parse(string script, CNS2Database db)
		{
			Shell shell = new Shell(db.DBType == DBInd.DB2OS390 ? Language.Db2zOs : Language.Db2LuW);
			shell.SetParseInfoVersion(ParseInfoVersion.VersionMin20);
			ChunkList chunks = shell.Chunks(script);

			

			foreach (var chunk in chunks)
			{
				// Any other statement kind makes Parse return false, even though earlier chunks
				// have already been applied to db.
				if (!SupportedChunks.Contains(chunk.ChunkType)) return false;

				var xmlChunk = XElement.Parse(chunk.ParseInfoAsString(ParseInfoFlag.AllPins));
				// z/OS scripts are not applied: the first supported chunk returns false.
				if (db.DBType == DBInd.DB2OS390)
				{
					return false;
				}
				else
				{
					ParseLuw(chunk.ChunkType, xmlChunk, db);
				}
				chunk.Dispose();
			}
			chunks.Dispose();
			return true;
		}

		
		private static void ParseLuw(ChunkTypes chunkType, XElement chunk, CNS2Database db)
		{
			switch (chunkType)
			{
				case ChunkTypes.CommentOn:
					XElement commentType = chunk.XPathSelectElement("CHUNK/COMMENT_ON");
					string strCommentType = commentType.Attribute("type").Value;
					// An empty type attribute means a table comment.
					SQLObject elType = strCommentType.Length == 0 ? SQLObject.Table : strCommentType.ToEnum<SQLObject>(true);
					
					NodeId id = null;
					// Type letter used when the target is an alias; an ALIAS_TYPE element replaces
					// it with the upper-cased first letter of its value.
					string tableTp = "T";
					foreach (XElement child in chunk.XPathSelectElement("CHUNK/COMMENT_ON").Elements())
					{
						switch (child.Name.LocalName)
						{
							case "QNAME":
								string[] ids = child.GetValues("IDENTIFIER", true).ToArray();
								id = GetId(ids, elType);
								break;
							
							case "ALIAS_TYPE":
								tableTp = child.GetValue().Substring(0,1).ToUpperInvariant();
								break;
							
							case "OBJECT_COMMENT":
								// Relies on QNAME appearing before OBJECT_COMMENT, because id is
								// set there.
								if (id.Type == SQLObject.Alias)
								{
									// Alias ids carry the table type letter, so the id is rebuilt
									// with that letter before the lookup.
									id = id.Parent + NodeId.Create(id.Name, id.Type, tableTp);
								}
								CNSNode node = (CNSNode)db.FindNode(id);
								node.Comments = UnQuote(child.Element("LITERAL").GetValue());
								break;

							case "COLUMN_LIST":
								var tbl = (CNS2Table) db.FindNode(id);
								foreach (XElement columnCmt in child.Elements("COLUMN"))
								{
									// Columns are looked up by the QNAME value as written, without
									// NameToModel.
									var column = (CNSNode) tbl.Columns[columnCmt.Element("QNAME").GetValue()];
									column.Comments = UnQuote(columnCmt.XPathSelectElement("OBJECT_COMMENT/LITERAL").GetValue());
								}
								break;

							default:
								break;
						}

					}
					break;

				case ChunkTypes.AliasClause:
					CNS2Alias_UDB alias = new CNS2Alias_UDB();
					XElement xmlChunk = chunk.XPathSelectElement("CHUNK/CREATE/ALIAS");
					foreach (XElement prop in xmlChunk.Elements())
					{
						switch (prop.Name.LocalName)
						{
							case "QNAME":
								string[] ids = prop.GetValues("IDENTIFIER", true).ToArray();
								alias.SetFullID(GetId(ids, SQLObject.Alias));
								break;

							case "FOR_OBJECT":
								string tableTypeCode = prop.GetValue();

								NodeId realId = alias.RealFullID;
								// Relies on QNAME coming first: the alias id is rebuilt with the
								// upper-cased first letter of the target kind.
								alias.SetFullID(NodeId.Create(realId.Parent, realId.Name, realId.Type, 
									tableTypeCode.Substring(0,1).ToUpperInvariant()));

								ids = prop.GetValues("QNAME/IDENTIFIER", true).ToArray();
								alias.Target = GetId(ids, tableTypeCode.ToEnum<SQLObject>(true));
								break;

							default:
								throw new Exception("Unknown element");
						}
					}
					
					db.Add(alias);
					
					break;
			}
		}

		/// <summary>
		/// One part is the object alone, two parts are schema then object, and three parts put the
		/// middle one under VariableAssociated. For example, {"S","T"} with Table gives T inside
		/// schema S.
		/// </summary>
		public static NodeId GetId(string[] idParts, SQLObject sqlObject)
		{
			switch (idParts.Length)
			{
				case 1:
					return NodeId.Create(idParts[0], sqlObject);

				case 2:
					return NodeId.Create(idParts[0], SQLObject.Schema, idParts[1],
						sqlObject);

				case 3:
					return NodeId.Create(idParts[0], SQLObject.Schema, idParts[1],
						SQLObject.VariableAssociated, idParts[2], 
						sqlObject);

				default:
					throw new ArgumentOutOfRangeException("idParts");
			}
		}

		private static string UnQuote(string value)
		{
			// Strips the outer quote pair and halves doubled inner quotes, so 'it''s' becomes
			// it's; an unquoted value throws.
			switch (value[0])
			{
				case '\'':
					return value.Substring(1, value.Length - 2).Replace("''", "'");
				case '"':
					return value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
				default:
					throw new Exception("Value is not quoted");
			}
		}
	}
}
