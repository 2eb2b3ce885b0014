/*
 * Extends the generic language dialect with DB2 code-insight rules. The two-document constructor
 * merges the DB2 additions, adds a UDF include and widens TABLE object starts to synonyms and
 * aliases. After the base parse, ParseExtraContext adds parameter names and cursor names to the
 * shared context table. Procedures and functions are found in the catalog list of routines,
 * ignoring parameter lists in their names, while other object types use the base lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Quest.FastData;
using Quest.QP5;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Exceptions;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// Delegate provides knowledge of language additions.
	/// </summary>
	internal class DB2LanguageDialect : LanguageDialect
	{
		public DB2LanguageDialect(XmlDocument doc)
			: base(true, doc)
		{ }

		public DB2LanguageDialect(XmlDocument doc, XmlDocument db2Doc)
			: base(true, doc)
		{
			MergeDialect(db2Doc);
			// add include for udf
			ChunkInsight refChunk = Chunks[ChunkTypes.Unknown];
			List<IncludeInsight> insList = refChunk.DefaultInclude;
			// Inserts the UDF include just before the last default include, e.g. a list of three
			// entries gets it at index 2, so the final entry stays last.
			insList.Insert(insList.Count - 1, new IncludeInsight("UDF", IncludeTypeEnum.SchemaThenMember, false, false, false, false, IncludeCombine.And, false, null));
			// Add synonyms and aliases to all TABLE includes.
			HashSet<ChunkInsight> set = new HashSet<ChunkInsight>();
			// Several chunk types can map to the same ChunkInsight; the set makes each one
			// processed once, so SYNONYM and ALIAS are not added to it twice.
			foreach (KeyValuePair<ChunkTypes, ChunkInsight> kvp in Chunks)
			{
				if (set.Contains(kvp.Value))
					continue;

				set.Add(kvp.Value);

				foreach (ObjectInsight inc in kvp.Value.StartObjectDefinition)
				{
					foreach (string t in inc.Types)
					{
						// The break ends the scan of this include's types right after adding, so
						// the new entries are not visited and each include gains them at most
						// once.
						if (t == "TABLE")
						{
							inc.Types.Add("SYNONYM");
							inc.Types.Add("ALIAS");
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Base context first, then parameter names under "Parameters", then cursor names under
		/// "Cursors".
		/// </summary>
		protected override void ParseExtraContext(IConnection connection, IParsable piece, int offset, String defaultSchema, Hashtable context)
		{
			base.ParseExtraContext(connection, piece, offset, defaultSchema, context);
			ParseParameterSpecifications(piece, context);
			ParseCursorDeclarations(piece, context);
		}

		/// <summary>
		/// Appends the value of every CURSOR name identifier to the "Cursors" list, creating that
		/// list on first use so repeated calls accumulate; nothing is stored when no cursor is
		/// declared.
		/// </summary>
		private void ParseCursorDeclarations(IParsable piece, Hashtable context)
		{
			XmlDocument doc = piece.ParseInfo(ParseInfoFlag.Declaration);
			XmlNodeList paramNodes = doc.SelectNodes("//CURSOR/QNAME/IDENTIFIER[@value]");

			if (paramNodes.Count > 0)
			{
				const string READERS = "Cursors";
				List<String> readers;
				if (!context.ContainsKey(READERS))
					context[READERS] = readers = new List<String>();
				else
					readers = (List<String>)context[READERS];

				foreach (XmlNode node in paramNodes)
				{
					if (node.Attributes["value"] != null)
						readers.Add(node.Attributes["value"].Value);
				}
			}
		}

		/// <summary>
		/// Adds one entry per PARAM_SPEC to the "Parameters" list, reading mode, name and type,
		/// though only the name is stored, or an empty string when the spec has no name identifier.
		/// </summary>
		private static void ParseParameterSpecifications(IParsable piece, Hashtable context)
		{
			XmlDocument doc = piece.ParseInfo(ParseInfoFlag.Declaration);
			XmlNodeList parameterNodes = doc.SelectNodes("//PARAM_SPEC_LIST/PARAM_SPEC");

			if (parameterNodes.Count > 0)
			{
				const string READERS = "Parameters";
				List<String> readers;
				if (!context.ContainsKey(READERS))
					context[READERS] = readers = new List<String>();
				else
					readers = (List<String>)context[READERS];

				foreach (XmlNode node in parameterNodes)
				{
					string variableType = String.Empty;
					string variableName = String.Empty;
					string variableDataType = String.Empty;

					XmlNode firstChild = node.FirstChild;
					if (firstChild.Name == "IN" || firstChild.Name == "OUT" || firstChild.Name == "INOUT")
					{
						variableType = firstChild.Name;
					}

					XmlNode varNameNode = node.SelectSingleNode("QNAME/IDENTIFIER[@value]");
					if (varNameNode != null)
					{
						variableName = varNameNode.Attributes["value"].Value;
					}

					XmlNode varDatatypeNode = node.SelectSingleNode("TYPE/QNAME/IDENTIFIER[@value]");
					if (varDatatypeNode != null)
					{
						variableDataType = varDatatypeNode.Attributes["value"].Value;
					}

					readers.Add(variableName);
				}
				//Insight sorting
				if (InsightSettings.Instance.Sorting != InsightSettings.SortEnum.None)
					readers.Sort();
			}
		}

		/// <summary>
		/// A database-object include for TABLE expands into three includes, the original plus
		/// copies for ALIAS and MQTABLE; all other includes go to the base.
		/// </summary>
		protected override List<IncludeInsight> ProcessInclude(IncludeInsight include)
		{
			if (include.Type == IncludeTypeEnum.DatabaseObject && include.Name == "TABLE")
			{
				List<IncludeInsight> list = new List<IncludeInsight>();

				list.Add(include);
				list.Add(new IncludeInsight(include, "ALIAS"));
				list.Add(new IncludeInsight(include, "MQTABLE"));

				return list;
			}
			else
			{
				return base.ProcessInclude(include);
			}
		}

		/// <summary>
		/// Returns the first catalog routine of the given type and schema whose name matches, as
		/// given or unquoted and ignoring case, or null when none matches or the list is null.
		/// </summary>
		protected override ITrl FindDatabaseObject(String type, IConnection connection, string schema, string owner, string name, Hashtable extraContext)
		{
			if (!(type.Equals("PROCEDURE") || type.Equals("FUNCTION")))
				return base.FindDatabaseObject(type, connection, schema, owner, name, extraContext);

			String unqSchema = UnquotedName(connection, schema);

			try
			{
				TrlCollection col = TrlScheme.ListTypes(false, connection, type, unqSchema);

				if (col == null)
					return null;

				String unqOwner = (owner != null) ? UnquotedName(connection, owner) : null;
				String unqThisName = UnquotedName(connection, name);

				List<string> ownerList = null;

				if (String.IsNullOrEmpty(owner))
					ownerList = DefaultOwner(connection, unqSchema);

				foreach (ITrl trl in col)
				{
					// Routine names may carry a parameter list, e.g. "MYPROC(INTEGER)" becomes
					// "MYPROC" before comparing.
					string thisName = trl.Name.Split(new char[] { '(' })[0];

					// Filtering applies only when the connection supports owners, owner is
					// non-null and the routine reports one; an empty owner accepts any owner in
					// the default list, otherwise the raw or unquoted owner must match ignoring
					// case.
					if (connection.Capabilities.HasOwner && owner != null)
					{
						String trlOwner = GetOwner(trl);

						if (trlOwner != null)
						{
							if (owner.Length == 0)
							{
								if (ownerList != null)
								{
									bool found = false;
									foreach (string owwn in ownerList)
									{
										if (String.Compare(trlOwner, owwn, true) == 0)
										{
											found = true;
											break;
										}
									}

									if (!found)
										continue;
								}
							}
							else if (String.Compare(trlOwner, owner, true) != 0 && String.Compare(trlOwner, unqOwner, true) != 0)
								continue;
						}
					}

					if (String.Compare(thisName, name, true) == 0 || String.Compare(thisName, unqThisName, true) == 0)
						return trl;
				}
			}
			catch (Exception ex)
			{
				// Exceptions that preprocess to a DatabaseException are swallowed and the lookup
				// yields null; any other exception is rethrown.
				if (!(Notification.NotificationManager.PreProcessException(ex) is DatabaseException))
					throw;
			}

			return null;
		}

		/// <summary>
		/// Cuts the display name at the first '(', so "F(INT)" gives "F"; names without one are
		/// returned whole.
		/// </summary>
		protected override string MethodName(IConnection connection, ITrl trl)
		{
			string methodName = trl.DisplayName();
			int maxPos = methodName.IndexOf('(');
			if (maxPos >= 0)
				methodName = methodName.Substring(0, maxPos);
			return methodName;
		}

		/// <summary>
		/// Returns the same three values whatever datatype is passed.
		/// </summary>
		protected override List<string> GetInsigtsForDatatype(string datatype)
		{
			return new List<string> { "10", "20", "100" };
		}

		protected override string[] GetAdditionalKeywordsForInsert()
		{
			List<string> kws = new List<string>();
			kws.AddRange(base.GetAdditionalKeywordsForInsert());
			kws.AddRange(new string[] { "SELECT", "WITH", "INCLUDE" });
			return kws.ToArray();
		}

		protected override FastTable FetchObjectData(ITrl objectTrl, ITrl columnTrl, int fetchRows)
		{
			return DataTabShowTrl.FetchObjectdata(objectTrl, fetchRows, columnTrl, true);
		}
	}
}
