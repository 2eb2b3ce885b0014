/*
 * Supplies the Sybase-specific rules that code insight uses for ASE, IQ and SQL Anywhere
 * connections. These rules include which owners to search, which users and roles to list, and
 * which chunks to drop. ParseExtraContext scans the tokens before the caret and records local
 * @variables and #temp tables in a shared context hashtable under "Variables" and "Temptables".
 * ReadVirtualList later reads those lists back and combines them with global temp tables from
 * tempdb and with version-dependent @@ global variable arrays. Which of these apply depends on the
 * prefix being typed.
 */
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Editor;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.ServerRole;
using Quest.QP5;
using SAUserListTrl = Quest.Toad.SAP.Trl.SA.User.UserListTrl;

using Sybase.Data.AseClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Quest.Toad.SAP
{
	/// <summary>
	/// Summary description for SybaseLanguageDialect.
	/// </summary>
	public sealed class SybaseLanguageDialect : LanguageDialect
	{
		public SybaseLanguageDialect(XmlDocument doc, XmlDocument sybaseDoc) : base(true, doc)
		{
            // The Sybase document is optional; when it is null, only the base document passed to
            // the base constructor is used.
            if (sybaseDoc != null)
            {
                MergeDialect(sybaseDoc);
            }
        }

        protected override string UnquotedName(IConnection connection, string s)
        {
            // OwnerTrl uses this to strip quoting from a database name before it encodes that name
            // into a trl path.
            return connection.Scheme.Unquote(connection, s, true);
        }

        /// <summary>
        /// Get owner database
        /// </summary>
        /// <param name="trl">Trl</param>
        /// <returns>Owner database</returns>
        public override string GetOwner(ITrl trl)
        {
            // The first Extra element of the parsed trl is taken as the owner database; when Extra
            // is missing or empty, the result is null.
            if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
            {
                return trl.Parser.Extra[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get default ownername to search with
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="database">database</param>
        /// <returns>Default owners</returns>
        protected override List<string> GetDefaultOwner(IConnection connection, string database)
        {
            // The search order is: the active editor's selected user if it is not dbo, otherwise
            // the login user from user_name() if it is not dbo; then dbo; then SYS for IQ and SQL
            // Anywhere. For example, editor user "bob" on SQL Anywhere gives [bob, dbo, SYS], and
            // an ASE login of dbo with no editor user gives [dbo].
            List<string> ret = new List<string>();
            Global.Invoke(new Action(() =>
            {
                if (Global.MainForm.ActiveDocument is EditorForm ef)
                {
                    if (!String.IsNullOrEmpty(ef.SelectedUser) && ef.SelectedUser != "dbo")
                    {
                        ret.Add(ef.SelectedUser);
                    }
                }
            }));

            // This if statement has no braces, so it governs the entire using block below. The
            // user_name() query therefore runs only when the editor supplied no user.
            if (ret.Count == 0)

            using (var rs = connection.Query("select user_name()"))
            {
                if (rs.Read())
                {
                    String user = rs.GetString(0);
                    if (user != "dbo")
                    {
                        ret.Add(rs.GetString(0));
                    }
                }
            }
            ret.Add("dbo");

            if (connection != null)
            {
                // The type names are compared case-insensitively; for these two types, SYS is
                // appended after dbo as the last owner searched.
                if (connection.Type.Equals("IQ", StringComparison.InvariantCultureIgnoreCase) ||
                    connection.Type.Equals("SQLAnywhere", StringComparison.InvariantCultureIgnoreCase))
                {
                    ret.Add("SYS");
                }
            }

            return ret;
        }

        public override ITrl OwnerTrl(IConnection connection, string database)
        {
            // The trl path is the connection's type prefix followed by "USER/" and the encoded,
            // unquoted database name.
            return TrlScheme.CreateTrl(connection.TypeTrl + @"USER/" + TrlParser.Encode(UnquotedName(connection, database)), connection);
        }

        protected override void ParseExtraContext(IConnection connection, IParsable piece, int offset, string defaultSchema, Hashtable context)
		{
			XmlDocument doc = piece.ParseInfo(ParseInfoFlag.TOKEN);

			// Only tokens categorised as identifiers are examined; variables and temp table names
			// are recognised by their leading characters.
			XmlNodeList nodes = doc.SelectNodes("//TOKEN[@cat='identifier']");
			if (nodes.Count > 0)
			{
				List<string> variableList = null;
				List<string> temptableList = null;

                foreach (XmlElement node in nodes) 
				{
					string value = node.Attributes["value"].Value;
					// A single @ marks a local variable, and @@ marks a global one, which is
					// excluded here.
					if (value.StartsWith("@") && !value.StartsWith("@@")) 
					{
						int noffset = System.Convert.ToInt32(node.Attributes["offset"].Value);
					    // Only identifiers that end strictly before the caret offset are
					    // collected. With the caret at 20, "@id" at offset 10 ends at 13 and is
					    // kept, while at offset 18 it ends at 21 and is skipped.
					    if (noffset + value.Length < offset)
					    {
					        // The list is created in the context hashtable on first use, or taken
					        // from it if present, so repeated calls add to one shared list.
					        // AddUnlessCaseInsensitiveContains keeps that list free of entries
					        // that differ only by case.
					        if (variableList == null)
					        {
					            if (context.ContainsKey("Variables") == false)
					            {
					                context["Variables"] = variableList = new List<string>();
					            }
					            else
					            {
					                variableList = (List<string>) context["Variables"];
					            }
					        }
                            BaseDialect.AddUnlessCaseInsensitiveContains(variableList, value);
                        }

                        if (piece.ChunkType == ChunkTypes.DECLAREBLOCK)
                        {
                            // Handle locals.
                            XmlElement use = node.NextSibling as XmlElement;
                            List<BaseDialect.Token> tokens = new List<BaseDialect.Token>();
                            while (use != null && use.GetAttribute("value") != ",")
                            {
                                if (use.Name == "TOKEN")
                                {
                                    string token = use.GetAttribute("value");
                                    if (string.Compare(token, "as", true) != 0)
                                    {
                                        tokens.Add(new BaseDialect.Token(token, "unknown", int.Parse(use.GetAttribute("offset"))));
                                    }
                                }                                
                                use = use.NextSibling as XmlElement;
                            }
                        }

					} 
					else if (value.StartsWith("#"))
					{
						// Every name beginning with # is recorded as a temp table, including names
						// beginning with ##, under the same before-the-caret rule as variables.
						int noffset = System.Convert.ToInt32(node.Attributes["offset"].Value);
					    if (noffset + value.Length < offset)
					    {
					        if (temptableList == null)
					        {
					            if (context.ContainsKey("Temptables") == false)
					            {
					                context["Temptables"] = temptableList = new List<string>();
					            }
					            else
					            {
					                temptableList = (List<string>) context["Temptables"];
					            }
					        }
                            BaseDialect.AddUnlessCaseInsensitiveContains(temptableList, value);
                        }
                    }
				}

                // Sort variables and temptables
                if (InsightSettings.Instance.Sorting != InsightSettings.SortEnum.None)
                {
                    // Only lists touched in this call are sorted, and only when the insight
                    // sorting setting is not None.
                    if (variableList != null)
                        variableList.Sort();
                    if (temptableList != null)
                        temptableList.Sort();
                }
			}
		}

		protected override List<IInsightItem> ReadVirtualList(IConnection connection, Insight insight, IncludeInsight include, bool filtering, string defaultSchema, bool refresh)
		{
			// When matching is not exact, the first element of the partial list is the text being
			// typed. Any remaining elements are qualifiers, and their presence suppresses the temp
			// table and variable suggestions below.
			string partialMatch = string.Empty;
            List<string> partialList = new List<string>(insight.PartialList);
			if ((insight.Exactly == false) && (partialList.Count > 0)) 
			{
				partialMatch = partialList[0];
                partialList.RemoveAt(0);
			}
			switch (include.Name) 
			{
			    case "TEMPTABLE":
			        List<IInsightItem> templist = new List<IInsightItem>();
			        if (partialList.Count == 0)
			        {
			            // # or ##
			            if (partialMatch.Length == 0 || (partialMatch.StartsWith("#") && !partialMatch.StartsWith("##")))
			            {
			                // Local temp tables come from the "Temptables" list that
			                // ParseExtraContext built, filtered by a case-insensitive prefix
			                // match. A prefix of "#a" yields only local temp tables, "##x" only
			                // global ones, and an empty prefix both.
			                if (insight.ExtraContext.ContainsKey("Temptables"))
			                {
			                    List<string> vars = (List<string>) insight.ExtraContext["Temptables"];
			                    templist.AddRange(vars.Where(s => partialMatch.Length == 0 || s.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))
			                                          .Select(s => new
			                                              InsightItem(CompositeImageManager.CompositeImageIndex(IMG.Table, IMG.Global), null,
			                                                          InsightItemTypeEnum.ExtraInformation, ToadObjectType.Unknown, s, include)));
			                }
			            }

			            //
			            // Code Insight - support for select of global tables coming from tempdb.
			            // 
			            // and ##
			            if (partialMatch.Length == 0 || partialMatch.StartsWith("##"))
			            {
			                // Global temp tables are read from tempdb rather than from the parsed
			                // text.
			                AddGlobalTemp(include, connection, partialMatch, templist);
			            }
			        }
			        return templist;

			    case "VARIABLE":
			        List<IInsightItem> varlist = new List<IInsightItem>();
			        if (partialList.Count == 0)
			        {
                        if (partialMatch.Length == 0 || (partialMatch.StartsWith("@") && !partialMatch.StartsWith("@@")))
                        {
                            // Local variables come from the base implementation, and its result
                            // replaces the empty list.
                            varlist = base.ReadVirtualList(connection, insight, include, filtering, defaultSchema, refresh);
			            }

                        // For example, "@" yields local variables and then global ones, "@x" only
                        // locals, and "@@r" only globals beginning with @@r, such as @@rowcount.
                        if (partialMatch.Length == 0 || partialMatch == "@" || partialMatch.StartsWith("@@"))
			            {
			                AddGlobalVariables(connection, include, partialMatch, varlist);
			            }
			        }
		            return varlist;

			    case "VARTABLE":
			        return new List<IInsightItem>();

                case "KEYWORD":
                    // This finds the first token at or after the caret.
                    int toki = insight.Tokens.FindIndex(x => x.Offset >= insight.Offset);
                    if (toki > 0)
                    {
                        int oldi = insight.Offset;
                        // The offset is temporarily set to the distance between that token and the
                        // token before it. With tokens at 0, 7 and 12 and the caret at 9, toki is
                        // 2 and the offset becomes 5. When toki is 0 or -1, the switch breaks and
                        // the final base call runs with the original offset.
                        insight.Offset = insight.Tokens[toki].Offset - insight.Tokens[toki - 1].Offset;
                        var ret = base.ReadVirtualList(connection, insight, include, filtering, defaultSchema, refresh);
                        // The original offset is restored because the insight object belongs to
                        // the caller.
                        insight.Offset = oldi;
                        return ret;
                    }
                    break;
			}

            return base.ReadVirtualList(connection, insight, include, filtering, defaultSchema, refresh);
		}

        /// <summary>
        /// These global variables are offered for IQ and SQL Anywhere providers.
        /// </summary>
        private static readonly string[] _SAglobalVariables = new
            [] {
                "@@char_convert", "@@client_csid", "@@client_csname", "@@connections", "@@cpu_busy", "@@dbts",
                "@@error", "@@fetch_status", "@@identity", "@@idle", "@@io_busy", "@@isolation", "@@langid",
                "@@max_connections", "@@maxcharlen", "@@ncharsize", "@@nestlevel", "@@pack_received",
                "@@pack_sent", "@@packet_errors", "@@procid", "@@rowcount", "@@servername", "@@spid",
                "@@sqlstatus", "@@textsize", "@@thresh_hysteresis", "@@timeticks", "@@total_errors",
                "@@total_read", "@@total_write", "@@tranchained", "@@trancount", "@@transtate", "@@version"
            };

        /// <summary>
        /// This is the base set of global variables for ASE (SybaseProvider); the smaller arrays
        /// below are appended to it by version in AddGlobalVariables.
        /// </summary>
        private static readonly string[] _globalVariables1250 =
			{
			                            "@@boottime",
			                            "@@char_convert",
			                            "@@cis_rpc_handling",
			                            "@@cis_version",
			                            "@@client_csexpansion",
			                            "@@client_csid",
			                            "@@client_csname",
			                            "@@cmpstate",
			                            "@@connections",
			                            "@@cpu_busy",
			                            "@@curloid",
			                            "@@dbts",
			                            "@@error",
			                            "@@errorlog",
			                            "@@failedoverconn",
			                            "@@guestuserid",
			                            "@@hacmpservername",
			                            "@@haconnection",
			                            "@@heapmemsize",
			                            "@@identity",
			                            "@@idle",
			                            "@@invaliduserid",
			                            "@@io_busy",
			                            "@@isolation",
			                            "@@kernel_addr",
			                            "@@kernel_size",
			                            "@@langid",
			                            "@@language",
			                            "@@maxcharlen",
			                            "@@max_connections",
			                            "@@maxgroupid",
			                            "@@maxpagesize",
			                            "@@maxspid",
			                            "@@maxsuid",
			                            "@@maxuserid",
			                            "@@mempool_addr",
			                            "@@mingroupid",
			                            "@@min_poolsize",
			                            "@@minspid",
			                            "@@minsuid",
			                            "@@minuserid",
			                            "@@ncharsize",
			                            "@@nestlevel",
			                            "@@nodeid",
			                            "@@options",
			                            "@@packet_errors",
			                            "@@pack_received",
			                            "@@pack_sent",
			                            "@@pagesize",
			                            "@@parallel_degree",
			                            "@@probesuid",
			                            "@@procid",
			                            "@@rowcount",
			                            "@@scan_parallel_degree",
			                            "@@servername",
			                            "@@shmem_flags",
			                            "@@spid",
			                            "@@sqlstatus",
			                            "@@stringsize",
			                            "@@textcolid",
			                            "@@textdbid",
			                            "@@textobjid",
			                            "@@textptr",
			                            "@@textptr_parameters",
			                            "@@textsize",
			                            "@@textts",
			                            "@@thresh_hysteresis",
			                            "@@timeticks",
			                            "@@total_errors",
			                            "@@total_read",
			                            "@@total_write",
			                            "@@tranchained",
			                            "@@trancount",
			                            "@@transactional_rpc",
			                            "@@transtate",
			                            "@@unicharsize",
			                            "@@version",
			                            "@@version_as_integer"
			};

        /// <summary>
        /// These are added when connection.Version is at least 12.5.2.
        /// </summary>
        private static readonly string[] _globalVariables1252 =
			{
				"@@monitors_active",
				"@@authmech"
			};

        /// <summary>
        /// These are added when connection.Version is at least 15.0.0.
        /// </summary>
        private static readonly string[] _globalVariables1500 =
			{
				"@@fetch_status",
                "@@cursor_rows"
		};

        /// <summary>
        /// These are added when connection.Version is at least 15.0.2.
        /// </summary>
        private static readonly string[] _globalVariables1502 =
            {
                "@@lastlogindate"
            };

        private static void AddGlobalTemp(IncludeInsight include, IConnection connection, string partialMatch, List<IInsightItem> result)
        {
            // This builds a trl for the TABLE list in the tempdb schema of the connection's type
            // path.
            var parser = new TrlParser(connection.TypeTrlPath) { Type = "TABLE", Schema = @"tempdb" };
            var tempTables = TrlScheme.CreateTrl(parser.Trl, connection) as ITrlList;
            if (tempTables != null)
            {
                // An empty prefix keeps names starting with ##, and a prefix longer than two
                // characters keeps case-insensitive prefix matches. A prefix of exactly "#" or
                // "##" therefore adds nothing, while "##a" matches "##abc".
                result.AddRange(tempTables.GetTrls()
                                    .Where(trl => ((partialMatch.Length == 0 && trl.Name.StartsWith("##")) || (partialMatch.Length > 2 && trl.Name.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))))
                                    .Select(trl => new InsightItem(CompositeImageManager.CompositeImageIndex(IMG.Table, IMG.Global), trl, InsightItemTypeEnum.ExtraInformation, ToadObjectType.Unknown, trl.Name, include)));
            }
        }

        private static void AddGlobalVariables(IConnection connection, IncludeInsight include, string partialMatch, List<IInsightItem> result)
		{
			if (connection.Provider is SybaseProvider)
			{
				// The version arrays accumulate, so a 15.0.0 server gets the base array plus the
				// 12.5.2 and 15.0.0 additions but not the 15.0.2 one. Every array is filtered by
				// the same case-insensitive prefix test, where an empty prefix keeps all entries.
				result.AddRange(_globalVariables1250
					.Where(s => partialMatch.Length == 0 || s.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))
                    .Select(s => new InsightItem(IMG.Local, null, InsightItemTypeEnum.Variable, ToadObjectType.IdentifierBuiltin, s, include)));

				if (connection.Version >= new DatabaseVersion("12.5.2"))
				{
					result.AddRange(_globalVariables1252
						.Where(s => partialMatch.Length == 0 || s.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))
                        .Select(s => new InsightItem(IMG.Local, null, InsightItemTypeEnum.Variable, ToadObjectType.IdentifierBuiltin, s, include)));
				}

				if (connection.Version >= new DatabaseVersion("15.0.0"))
				{
					result.AddRange(_globalVariables1500
						.Where(s => partialMatch.Length == 0 || s.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))
                        .Select(s => new InsightItem(IMG.Local, null, InsightItemTypeEnum.Variable, ToadObjectType.IdentifierBuiltin, s, include)));
                }

                if (connection.Version >= new DatabaseVersion("15.0.2"))
                {
                    result.AddRange(_globalVariables1502
                        .Where(s => partialMatch.Length == 0 || s.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))
                        .Select(s => new InsightItem(IMG.Local, null, InsightItemTypeEnum.Variable, ToadObjectType.IdentifierBuiltin, s, include)));
                }
			}
			// IQ
			else if (connection.Provider is IQProvider || connection.Provider is SQLAnywhereProvider)
			{
			    // A provider that is not ASE, IQ or SQL Anywhere adds no global variables.
			    result.AddRange(_SAglobalVariables
			                        .Where(s => partialMatch.Length == 0 || s.StartsWith(partialMatch, StringComparison.CurrentCultureIgnoreCase))
			                        .Select(s => new InsightItem(IMG.Local, null, InsightItemTypeEnum.Variable, ToadObjectType.IdentifierBuiltin, s, include)));
			}
        }

        protected override TrlCollection GetUserTrlCollection(IConnection connection, string schema)
        {
            if (connection.Provider is SybaseProvider)
            { // ASE
                // ASE connections list users through the ASE user trl; all other providers use the
                // SQL Anywhere user list.
                return new UserListTrl(schema, connection).GetTrls();
            }

            // IQ/SA
            return new SAUserListTrl(schema, connection).GetTrls();
        }

        protected override TrlCollection GetRoleTrlCollection(IConnection connection, string schema)
        {
            if (connection.Provider is SybaseProvider)
            { // ASE
                // Only ASE supplies server roles; other providers get an empty collection.
                return new ServerRoleListTrl(connection).GetTrls();
            }

            // IQ/SA
            return new TrlCollection();
        }

        /// <summary>
        /// In the dialect override this so that we exclude users not to be shown
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        protected override bool IsHiddenOwner(string owner)
        {
            // Only dbo is hidden, and the comparison ignores case.
            return String.Compare(owner, "dbo", true) == 0;
        }

        protected override void ProcessChunk(ChunkInsight chunkInsight)
        {
            //
            // Toad will not recognize temp tables created in stored procedures.
            // Somehow, if I store temp tables in stored procedures - when next Chunk() is fetched then
            // Toad destroys temp tables in SP. 
            //  
            // Remove temp table chunks.
            //
            foreach (ChunkTypes cType in chunkInsight.ChunkTypes)
            {
                // Each chunk type that the chunk reports is removed from Chunks if it is present;
                // this override adds nothing.
                if (Chunks.ContainsKey(cType))
                    Chunks.Remove(cType);
            }
        }
    }//class
}
