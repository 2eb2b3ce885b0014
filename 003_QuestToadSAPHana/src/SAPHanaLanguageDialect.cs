/*
 * Adapts the generic language dialect to SAP HANA: it merges an optional HANA dialect document,
 * takes owners from the first extra parser segment, builds owner paths under USER, and widens
 * TABLE parameter-list includes to synonyms.
 */
using System.Windows.Forms;

namespace Quest.Toad.SAPHana {
	using System;
	using System.Collections.Generic;
	using System.Drawing.Design;
	using System.Xml;
	
	using ActiproSoftware.SyntaxEditor;
	
	using Quest.Toad.CodeInsight;
	using Quest.Toad.Db;
	using Quest.Toad.Editor;
	using Quest.Toad.QueryBuilder;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	
	using Sap.Data.Hana;
	using Quest.Toad.SAPHana;
	public sealed class SAPHanaLanguageDialect : LanguageDialect {
		/// <summary>
		/// The base dialect is built from doc first, and hanaDoc is merged on top only when it is
		/// supplied.
		/// </summary>
		public SAPHanaLanguageDialect(XmlDocument doc, XmlDocument hanaDoc) : base(true, doc) {
			if (hanaDoc != null) {
				MergeDialect(hanaDoc);
			}
		}
		
		protected override string UnquotedName(IConnection connection, string s) {
			HanaConnection db = (HanaConnection)connection.Db();
			
			// The handle taken from Db() is released in finally, so it goes back even when Unquote
			// throws.
			try {
				return connection.Scheme.Unquote(connection, s);
			} finally {
				connection.Release(db);
			}
		}
		
		public override string GetOwner(ITrl trl) {
			// The owner is the first extra parser segment, or null when there is none.
			if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1) {
				return trl.Parser.Extra[0];
			} else {
				return null;
			}
		}
		
		public override ITrl OwnerTrl(IConnection connection, string schema) {
			
			// Connections without owner support get null; otherwise the path is TypeTrl, "USER/"
			// and the encoded, unquoted schema.
			if (!connection.Capabilities.HasOwner) {
				return null;
			} else {
				//  USER is bsSCHEMA
				return TrlScheme.CreateTrl(connection.TypeTrl + "USER/" + TrlParser.Encode(UnquotedName(connection, schema)), connection);
			}
		}
		
		protected override List<IncludeInsight> ProcessInclude(IncludeInsight include) {
			// A TABLE parameter list is kept and is also offered as a SYNONYM include.
			if (include.Type == IncludeTypeEnum.ParameterList && include.Name == "TABLE") {
				var includes = new List<IncludeInsight>();
				includes.Add(include);
				includes.Add(new IncludeInsight(include, "SYNONYM"));
				return includes;
			} else {
				return base.ProcessInclude(include);
			}
		}
	}
}
