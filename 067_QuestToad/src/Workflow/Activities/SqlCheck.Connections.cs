using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The connections a script's activities use, gathered when the script is published.
	/// </summary>
	public partial class SqlCheck
	{
		private static readonly Regex CrossConnectionReference = new Regex("\\{conn:([^}]+)\\}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>Adds the connection to the list unless it is null or already there.</summary>
		public static List<ConnectMediator> FindMediatorAndAdd(ConnectMediator mediator, List<ConnectMediator> mediators)
		{
			if (mediators == null)
			{
				mediators = new List<ConnectMediator>();
			}
			if (mediator != null && !mediators.Exists(m => m == mediator || string.Equals(m.Name, mediator.Name, StringComparison.OrdinalIgnoreCase)))
			{
				mediators.Add(mediator);
			}
			return mediators;
		}

		/// <summary>Adds the connection of each TRL; a TRL no connection answers to goes to notFound.</summary>
		public static List<ConnectMediator> FindMediatorAndAdd(List<string> connectionTrls, List<ConnectMediator> mediators, ref List<string> notFoundConnections)
		{
			foreach (string trl in connectionTrls)
			{
				ConnectMediator mediator = Provider.GetConnectMediator(trl);
				if (mediator == null)
				{
					if (notFoundConnections == null)
					{
						notFoundConnections = new List<string>();
					}
					notFoundConnections.Add(trl);
				}
				else
				{
					mediators = FindMediatorAndAdd(mediator, mediators);
				}
			}
			return mediators;
		}

		/// <summary>Adds a compare's connection; a compare without one is noted in notFound.</summary>
		public static List<ConnectMediator> FindMediatorAndAddDataCompare(ConnectMediator mediator, List<ConnectMediator> mediators, ref List<string> notFoundConnections)
		{
			if (mediator == null)
			{
				if (notFoundConnections == null)
				{
					notFoundConnections = new List<string>();
				}
				notFoundConnections.Add(Global.GetString("compare connection"));
				return mediators;
			}
			return FindMediatorAndAdd(mediator, mediators);
		}

		/// <summary>The connections a cross-connection query names ({conn:TRL}), from the script or its embedded text.</summary>
		public static List<string> CheckforXQueryAndExtractConnections(string sql, string embeddedSql)
		{
			List<string> result = new List<string>();
			foreach (string text in new[] { sql, embeddedSql })
			{
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				foreach (Match match in CrossConnectionReference.Matches(text))
				{
					if (!result.Contains(match.Groups[1].Value))
					{
						result.Add(match.Groups[1].Value);
					}
				}
			}
			return result;
		}

		/// <summary>The connection TRLs kept in an embedded template.</summary>
		public static List<string> ExtractTrlConnectionEmbedded(string templateXml)
		{
			return ReadNodes(templateXml, "//ConnectTrl|//ConnectionTrl|//Connection/Trl");
		}

		/// <summary>The queries of an embedded export template.</summary>
		public static List<string> ExtractEmbeddedSqlExport(string templateXml)
		{
			return ReadNodes(templateXml, "//Sql|//SQL|//Query");
		}

		/// <summary>The queries of an embedded import template.</summary>
		public static List<string> ExtractEmbeddedSqlImport(string templateXml)
		{
			return ReadNodes(templateXml, "//Sql|//SQL|//Query");
		}

		/// <summary>The connection TRL of an embedded query file.</summary>
		public static List<string> ExtractQueryConnectionEmbedded(string queryXml)
		{
			return ReadNodes(queryXml, "//ConnectTrl|//ConnectionTrl|//Connection");
		}

		private static List<string> ReadNodes(string xml, string xpath)
		{
			List<string> result = new List<string>();
			if (string.IsNullOrEmpty(xml))
			{
				return result;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			foreach (XmlNode node in doc.SelectNodes(xpath))
			{
				if (!string.IsNullOrEmpty(node.InnerText) && !result.Contains(node.InnerText))
				{
					result.Add(node.InnerText);
				}
			}
			return result;
		}

		/// <summary>The data set kept embedded in a pivot grid file.</summary>
		public static DataSet LoadDataSetEmbed(string xml)
		{
			DataSet dataSet = new DataSet();
			if (!string.IsNullOrEmpty(xml))
			{
				using (StringReader reader = new StringReader(xml))
				{
					dataSet.ReadXml(reader);
				}
			}
			return dataSet;
		}

		/// <summary>Whether the SQL uses Toad views (ToadView.name); their names are added to views.</summary>
		public static bool ContainsToadView(string sql, ref ArrayList views)
		{
			if (string.IsNullOrEmpty(sql))
			{
				return false;
			}
			foreach (Match match in Regex.Matches(sql, "\\bToadView\\.([A-Za-z0-9_]+)", RegexOptions.IgnoreCase))
			{
				if (!views.Contains(match.Groups[1].Value))
				{
					views.Add(match.Groups[1].Value);
				}
			}
			return views.Count > 0;
		}

		/// <summary>
		/// The connections that can be published with a script; the others are returned by
		/// provider in ineligible.
		/// </summary>
		public static List<ConnectMediator> CheckForIneligibleConnections(List<ConnectMediator> connections, out Dictionary<string, List<string>> ineligible)
		{
			ineligible = new Dictionary<string, List<string>>();
			List<ConnectMediator> eligible = new List<ConnectMediator>();
			foreach (ConnectMediator mediator in connections)
			{
				if (mediator.Provider == null)
				{
					string key = Global.GetString("Unknown provider");
					if (!ineligible.ContainsKey(key))
					{
						ineligible[key] = new List<string>();
					}
					ineligible[key].Add(mediator.Name);
				}
				else
				{
					eligible.Add(mediator);
				}
			}
			return eligible;
		}

		public static void GenerateNotEligibleConnectionsMessage(string objectKind, Dictionary<string, List<string>> ineligible)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(Global.GetString("The {0} uses connections that cannot be published:", objectKind));
			foreach (KeyValuePair<string, List<string>> pair in ineligible)
			{
				sb.AppendLine(pair.Key + ": " + string.Join(", ", pair.Value.ToArray()));
			}
			if (!Global.BatchMode)
			{
				ConfirmationForm.Show(ConfirmationButtons.OK, System.Drawing.SystemIcons.Warning, Global.ApplicationTitle, sb.ToString());
			}
		}

		/// <summary>True when the text is SQL rather than the name of a script file.</summary>
		public static bool IsSql(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			string trimmed = text.Trim();
			if (trimmed.IndexOfAny(new char[] { '\r', '\n' }) < 0 && trimmed.IndexOfAny(Path.GetInvalidPathChars()) < 0)
			{
				string extension = Path.GetExtension(trimmed);
				if (string.Equals(extension, ".sql", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".txt", StringComparison.OrdinalIgnoreCase) || File.Exists(trimmed))
				{
					return false;
				}
			}
			return true;
		}
	}
}
