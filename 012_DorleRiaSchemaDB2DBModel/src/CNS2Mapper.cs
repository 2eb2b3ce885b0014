/*
 * Compares and rewrites SQL text according to table-to-table schema mappings held in
 * m_dictMappngsByTypeDistinct. MaskSchemas uses s_regexSchemaNames to find each name that precedes
 * a dot. Depending on its mode, it requotes the name, replaces it with the mapped schema or writes
 * a #SCHEMA# marker. AreTextsEqual and MapSchemasInText are the public entry points built on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{

	[Serializable]
	public class CNS2Mapper : CNSMapper
	{
		/// <summary>
		/// Comments matched by RegexPatterns.SQLComments and single-quoted literals match without a
		/// named group, so MaskSchemas skips them and leaves their content alone. ExplicitCapture
		/// keeps only the named non_quoted and quoted groups.
		/// </summary>
		private static readonly Regex s_regexSchemaNames = new Regex(
			string.Format(@"{0}
        |('.*?')
        |((?<=\A\s*|[^\.]\s*)(?<non_quoted>\s[\d#@$]+)(?=\s*\.\D))|((?<=\A\s*|[^\.']\s[\w_#@$]*)((?<non_quoted>[a-zA-Z_#@$]+\d*)|(?<quoted>""[^""]*?"")+)(?=\s*\.))", RegexPatterns.SQLComments),
			RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

		#region DBMapper members

		public override bool AreTextsEqual(string sTextSource, string sTextTarget, bool bIgnoreTexstsCASE,
			bool bIgnoreWhiteSpaces, DBInd indDB)
		{
			if ((sTextSource == null) ^ (sTextTarget == null))
				return false;

			if (sTextSource == null)
				return true;

			// True when at least one mapping goes from a table to a table. Only then is a plain
			// text match not accepted on its own.
			bool check = m_dictMappngsByTypeDistinct.SelectMany(a => a.Value.MapList())
			                                        .Where(b => b.Key.Type == SQLObject.Table &&
			                                                    b.Value.Item.Type == SQLObject.Table).Count() > 0;

			// Without such mappings, a direct match returns early. A failed direct match still
			// gets the masked comparison, which also requotes names on both sides.
			if (!check && CNSTextHelper.AreTexstsEquals(sTextSource, sTextTarget, bIgnoreTexstsCASE, bIgnoreWhiteSpaces, indDB))
				return true;
			// Source gets mapped schema names and both sides are re-quoted (null mode), so
			// mapped source text can match target text.
			return CNSTextHelper.AreTexstsEquals(MaskSchemas(MaskSchemas(sTextSource, false), null), MaskSchemas(sTextTarget, null), bIgnoreTexstsCASE, bIgnoreWhiteSpaces, indDB);
		}

		public override string MapSchemasInText(string sText)
		{
			return MaskSchemas(sText, false);
		}

		/// <summary>
		/// Masks schema names according to mappings in text by the following way:
		/// #SCHEMA#oldname#newname for table schema A.B where A = oldname and T(A) = newname 
		/// </summary>
		/// <param name="sText"></param>
		/// <param name="bMask">If true object names in form '#SCHEMA#oldname#newname' are produced otherwise actual mapped new names are generated.</param>
		/// <returns></returns>
		string MaskSchemas(string sText, bool bMask)
		{
			return MaskSchemas(sText, (bool?)bMask);
		}

		/// <summary>
		/// A null mode ignores the mappings and requotes every matched name. True and false rewrite
		/// only names that have a mapping in dictSm.
		/// </summary>
		string MaskSchemas(string sText, bool? bMask)
		{
			if (sText == null)
				return null;

			StringBuilder builder = new StringBuilder(sText);

			//matching old and replaced schema names, only one-to-one mappings may be considered
			var dictSm = new Dictionary<NodeId, NodeId>();

			foreach (var schMap in m_dictMappngsByTypeDistinct.SelectMany(a => a.Value.MapList()))
			{
				// Dictionary.Add throws if the same source key appears twice.
				if (schMap.Key.Type == SQLObject.Table && schMap.Value.Item.Type == SQLObject.Table)
					dictSm.Add(schMap.Key, schMap.Value.Item);
			}

			var mc = s_regexSchemaNames.Matches(sText);
			// Matches are replaced from last to first, so length changes later in the string never
			// shift the Index of matches still to be handled. In a.t join b.u, b is rewritten
			// before a, and a's index stays valid.
			for (int i = mc.Count - 1; i >= 0; i--)
			{
				var m = mc[i];

				string strObjName;
				int indexOf;
				int length;
				bool startLowercase = false;

				if (m.Groups["non_quoted"].Success)
				{
					// Unquoted names are upper-cased before lookup. A lowercase first letter is
					// remembered so an unquoted replacement can be lowered back.
					strObjName = m.Groups["non_quoted"].Value.TrimEnd().ToUpperInvariant();
					indexOf = m.Groups["non_quoted"].Index;
					length = m.Groups["non_quoted"].Length;
					startLowercase = char.IsLower(m.Groups["non_quoted"].Value[0]);
				}
				else if (m.Groups["quoted"].Success)
				{
					strObjName = CNSTextHelper.UnQuoteDouble(m.Groups["quoted"].Value, true).TrimEnd();
					indexOf = m.Groups["quoted"].Index;
					length = m.Groups["quoted"].Length;
				}
				else
				{
					continue;
				}

				var objOwner = NodeId.Create(strObjName, SQLObject.Table);
				string sNewObjName;

				if (bMask == null)
				{
					sNewObjName = CNS2Node.QuoteName(objOwner.Name, QuotingTypeInd.Actual);
					if (startLowercase && sNewObjName[0] != '\"')
						sNewObjName = sNewObjName.ToLower();
				}
				else
				{
					if (!dictSm.ContainsKey(objOwner))
						continue;
					var objNewColumnOwnerSchema = dictSm[objOwner];
					if (bMask == true)
						sNewObjName = string.Format("#SCHEMA#{0}#{1}", objOwner.Name, objNewColumnOwnerSchema.Name);
					else
					{
						sNewObjName = CNS2Node.QuoteName(objNewColumnOwnerSchema.Name, QuotingTypeInd.Actual);
						if (startLowercase && sNewObjName[0] != '\"')
							sNewObjName = sNewObjName.ToLower();
					}
				}

				builder.Remove(indexOf, length);
				builder.Insert(indexOf, sNewObjName);
			}
			return builder.ToString();
		}

		#endregion
	}
}
