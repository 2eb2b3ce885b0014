/*
 * Reads the DB2 query definitions from XML files in the plugin directory once, in the static
 * constructor, and exposes the LUW and z/OS lists. Parse streams each file and builds one query
 * per query element, with nested text builders and an optional where-builder. An exception while
 * loading surfaces as a TypeInitializationException on any later use of the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DorleRia.Schema.DB2.DBModel
{
	internal class Queries
	{
		private static readonly List<Query> SLuwQueries;
		private static readonly List<Query> SZosQueries;

		static Queries()
		{
			// When MapValidation.IsAnalystsApp() returns true the limited LUW file is read; the
			// z/OS file is the same either way.
			if (Quest.Toad.Map.MapValidation.IsAnalystsApp())
			{
				SLuwQueries = Queries.Parse(Path.Combine(Quest.Toad.Util.Global.LazyLoadedPluginDirectory, @"DB2\QueriesLuwLimited.xml"));
			}
			else
			{
				SLuwQueries = Queries.Parse(Path.Combine(Quest.Toad.Util.Global.LazyLoadedPluginDirectory, @"DB2\QueriesLuw.xml"));
			}
			SZosQueries = Queries.Parse(Path.Combine(Quest.Toad.Util.Global.LazyLoadedPluginDirectory, @"DB2\QueriesZos.xml"));
		}

		public static List<Query> LuwQueries { get { return Queries.SLuwQueries; } }
		public static List<Query> ZosQueries { get { return Queries.SZosQueries; } }

		public static List<Query> Parse(string path)
		{
			XmlReader reader = null;
			var result = new List<Query>();
			try
			{
				reader = XmlReader.Create(path);
				// Each text element pushes the current builder and makes a new child builder
				// current. Its end tag pops the parent back, so nested text elements build a tree
				// under the query's builder.
				var builderStack = new Stack<QueryBuilder>();
				QueryBuilder builder = null;
				Query query = null;

				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (reader.Name)
							{
								case "query":
									{

										// Throws if the attribute is missing or names no QueryInd
										// member.
										var queryInd = (CNS2Loader.QueryInd)Enum.Parse(typeof(CNS2Loader.QueryInd), reader.GetAttribute("QueryInd"));
										query = new Query(queryInd, reader.GetAttribute("qType"));

										string isMutual = reader.GetAttribute("Mutual");
										bool bMutual;
										// Mutual is set only when the attribute parses as a
										// boolean; otherwise the query keeps its own value.
										if (System.Boolean.TryParse(isMutual, out bMutual))
										{
											query.Mutual = bMutual;
										}

										// Both bounds are read from the query element before the
										// reader is handed to query.Parse, then applied to the
										// query's builder.
										var maxVersion = GetVersion(reader, "MaxVersion");
										var minVersion = GetVersion(reader, "MinVersion");

										query.Parse(reader);
										builder = query.QBuilder;

										result.Add(query);

										builder.MaxVersion = maxVersion;
										builder.MinVersion = minVersion;
									}
									break;
								case "text":
									builderStack.Push(builder);
									var text = new QueryBuilder();
									builder.Add(text);
									builder = text;

									builder.MaxVersion = GetVersion(reader, "MaxVersion");
									builder.MinVersion = GetVersion(reader, "MinVersion");

									break;
								case "condition":
									// One WhereBuilder per query, created at its first condition
									// and attached to whichever builder is current at that point.
									if (query.WBuilder == null)
									{
										query.WBuilder = new WhereBuilder();
										builder.Add(query.WBuilder);
									}
									// A condition with ExcludeSystemObjects="true" only records
									// its field as ExcludeSystem and adds no condition.
									if (reader.GetAttribute("ExcludeSystemObjects") == "true")
									{
										query.WBuilder.ExcludeSystem = reader.GetAttribute("field");
										break;
									}
									query.WBuilder.Add(reader.GetAttribute("SqlObject"), reader.GetAttribute("field"));
									break;
							}

							break;
						case XmlNodeType.Text:
							// Only leading and trailing spaces, CR and LF are trimmed; tabs stay.
							builder.Add(reader.Value.Trim(" \r\n".ToCharArray()));
							break;
						case XmlNodeType.EndElement:
							switch (reader.Name)
							{
								case "type": break;
								case "condition": break;
								case "text":
									builder = builderStack.Pop();
									break;
								case "query":
									builder = null;
									break;
							}
							break;
					}
				}
			}
			finally
			{
				// Closes the file even when parsing throws; the exception still propagates.
				if (reader != null)
					reader.Close();
			}

			return result;
		}

		/// <summary>
		/// Returns false with a null result for null, empty or malformed input. For example, "9.7"
		/// gives 9.7, while "abc" gives false.
		/// </summary>
		public static bool TryParseVersion(string input, out Version result)
		{
			result = null;

			try
			{
				if (string.IsNullOrEmpty(input)) return false;
				result = new Version(input);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Returns null when the attribute is absent or malformed, leaving that version bound
		/// unset.
		/// </summary>
		public static Version GetVersion(XmlReader reader, string name)
		{
			Version version;
			TryParseVersion(reader.GetAttribute(name), out version);
			return version;
		}
	}
}
