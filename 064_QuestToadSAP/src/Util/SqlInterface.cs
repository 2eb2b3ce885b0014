/*
 * Finds the Sybase sql.ini file under the directory named by TOADSYBASE, turns its server sections
 * into QueryEntry objects, and can append a new server section. GetInterfaceServerList first
 * parses the Windows layout, which uses [NAME] headers and query=driver,host,port lines. If the
 * file has content but yields no entries, it parses again in the Unix layout, where a name line is
 * followed by a query line with space-separated fields. Lines starting with "$" define aliases
 * that a later query line may expand. AddEntryToInterfaceFile runs the same parse to skip existing
 * names before it appends.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Quest.Common.Util.Extensions;

// ReSharper disable DelegateSubtraction

namespace Quest.Toad.SAP.Util
{
	public sealed class QueryEntry
	{
		/// <summary>
		/// These member names are the driver tokens accepted in query lines, parsed ignoring case;
		/// AddEntryToInterfaceFile writes TCP.
		/// </summary>
		public enum NetworkDriverEnum
		{
			NLMSNMP = 0,
			NLWNSCK,
			NLNWLINK,
			TCP,
			SPX
		}

		public enum Service
		{
			Master = 0,
			Query
		}

		public string ServerName { get; set; }

		public NetworkDriverEnum NetworkDriver { get; set; }

		public Service ServiceType { get; set; }

		public string Host { get; set; }

		public string Port { get; set; }

		public override string ToString()
		{
			return ServerName;
		}
	}


	public static class SqlInterface
	{
		/// <summary>
		/// Read once when the class is first used, so later changes to TOADSYBASE are not seen.
		/// </summary>
		private static readonly string _sybaseEnv = Environment.GetEnvironmentVariable( "TOADSYBASE" );

		/// <summary>
		/// Full path to the file. e.g. E:\Sybase\ini\sql.ini
		/// </summary>
		public static string FilePath
		{
			get
			{
				// Empty when the variable is unset; every method here checks for that before
				// touching the file.
				if (string.IsNullOrEmpty(_sybaseEnv))
				{
					return String.Empty;
				}

				return _sybaseEnv + "\\ini\\sql.ini";
			}
		}

        /// <summary>
        /// Returns a list of TDS entries in the buffer.
		/// Assumes the line is of format 
		/// query=tcp,<hostname>,<portnumber>
        /// </summary>
        public static List<QueryEntry> GetInterfaceServerList()
        {
            List<QueryEntry> listQueryEntries = new List<QueryEntry>();
			Dictionary<string, string> dictNetworkDriver =new Dictionary<string, string>();

			bool isWindowsFile = false;

			// Any exception stops reading, and the entries gathered up to that point are kept.
			try
			{
				// For windows
				if (!string.IsNullOrEmpty(_sybaseEnv) && File.Exists(FilePath))
				{
					// Any non-empty content allows a Unix-layout retry if this pass finds no
					// entries.
					isWindowsFile = !string.IsNullOrEmpty(File.ReadAllText(FilePath));

					using (StreamReader reader = File.OpenText(FilePath))
					{
						string currentLine;
						string serverName = string.Empty;
						while ((currentLine = reader.ReadLine()) != null)
						{
							// server name
							if (currentLine.StartsWith("["))
							{
								// The [NAME] header names every following query line until the
								// next header.
								serverName = currentLine.TrimStart('[').TrimEnd(']');
								continue;
							}

							// Ex.
							// $TLI_TCP = TCP,<host>,5000;
							if (currentLine.StartsWith("$"))
							{
								try
								{
									var dictParts = currentLine.Split('=');
									if (dictParts.Length >= 2)
									{
										// Aliases are keyed by the exact text before "=", and the
										// first definition of a key wins.
										if (!dictNetworkDriver.ContainsKey(dictParts[0])) dictNetworkDriver.Add(dictParts[0], dictParts[1]);
									}
								}
								catch { }
							}

							// query=tcp,<host>,5000
							// query=$TLI_TCP,<host>,5000;
							if (currentLine.StartsWith("query", StringComparison.InvariantCultureIgnoreCase))
							{
								var newEntry = new QueryEntry();
								var parts = currentLine.Substring(currentLine.IndexOf("=") + 1);

								// An alias applies only when the whole text after "=", minus
								// trailing semicolons, equals a key; its value then replaces that
								// text.
								if (dictNetworkDriver.ContainsKey(parts.TrimEnd(';')))
								{
									parts = dictNetworkDriver[parts.TrimEnd(';')];
								}

								var server = parts.Split(',');
								if (server.Length > 0)
								{
									newEntry.ServerName = serverName;

									var networkDriver = server[0];
									if (networkDriver.In(Enum.GetNames(typeof(QueryEntry.NetworkDriverEnum)),
										StringComparison.InvariantCultureIgnoreCase))
									{
										// E.g. query=tcp,db1,4100 gives driver TCP, host db1 and
										// port "4100".
										newEntry.NetworkDriver = (QueryEntry.NetworkDriverEnum)Enum.Parse(typeof(QueryEntry.NetworkDriverEnum), 
											networkDriver, ignoreCase:true);
										newEntry.Host = server[1];
										// 5000 is used when the port field is absent or empty; a
										// non-numeric port field gives 0.
										var port = 5000;
										if (server.Length >= 3 && !string.IsNullOrEmpty(server[2]))
										{
											int.TryParse(server[2], out port);
										}
										newEntry.Port = port.ToString();
									}
									else
									{
										// A line whose driver is not a listed name adds no entry.
										continue;
									}
								}

								listQueryEntries.Add(newEntry);
							}
						}
					}
				}
			}
			catch
			{
			}

			// Since '$' symbols are not taken into account for unix, will need to re-parse file
			if (isWindowsFile && listQueryEntries.Count == 0)
			{
				// The Unix parser rereads the whole file from the start.
				listQueryEntries = GetInterfaceServerListForUnix();
			}

			return listQueryEntries;
        }

		/// <summary>
		/// Returns a list of TDS entries in the buffer.
		/// Query entries begin with the word query.
		/// Assumes the line is of format
		/// query tcp ether <hostname> <portnumber>
		/// </summary>
		public static List<QueryEntry> GetInterfaceServerListForUnix()
		{
			List<QueryEntry> listQueryEntries = new List<QueryEntry>();
			Dictionary<string, string> dictNetworkDriver = new Dictionary<string, string>();
			try
			{
				if (!string.IsNullOrEmpty(_sybaseEnv) && File.Exists(FilePath))
				{
					using (StreamReader reader = File.OpenText(FilePath))
					{
						string currentLine;
						string serverName = string.Empty;
						while ((currentLine = reader.ReadLine()) != null)
						{
							// Trimming lets indented query lines match the "query" and "$" checks.
							currentLine = currentLine.Trim();

							// Ex.
							// $TLI_TCP = TCP,<host>,5000;
							if (currentLine.StartsWith("$"))
							{
								try
								{
									var dictParts = currentLine.Split('=');
									if (dictParts.Length >= 2)
									{
										if (!dictNetworkDriver.ContainsKey(dictParts[0])) dictNetworkDriver.Add(dictParts[0], dictParts[1]);
									}
								}
								catch { }
							}

							if (currentLine.StartsWith("query", StringComparison.InvariantCultureIgnoreCase))
							{
								var newEntry = new QueryEntry();
								var parts = currentLine;

								if (dictNetworkDriver.ContainsKey(parts.TrimEnd(';')))
								{
									parts = dictNetworkDriver[parts.TrimEnd(';')];
								}

								// Fields must be separated by single spaces, e.g. query tcp ether
								// myhost 5000 gives driver tcp at index 1, host myhost at 3 and
								// port 5000 at 4; index 2 is not read.
								var server = parts.Split(' ');
								if (server.Length > 0)
								{
									newEntry.ServerName = serverName;

									var networkDriver = server[1];
									if (networkDriver.In(Enum.GetNames(typeof(QueryEntry.NetworkDriverEnum)),
										StringComparison.InvariantCultureIgnoreCase))
									{
										newEntry.NetworkDriver = (QueryEntry.NetworkDriverEnum)Enum.Parse(typeof(QueryEntry.NetworkDriverEnum),
											networkDriver, ignoreCase: true);
										newEntry.Host = server[3];
										var port = 5000;
										if (server.Length >= 5 && !string.IsNullOrEmpty(server[4]))
										{
											int.TryParse(server[4], out port);
										}
										newEntry.Port = port.ToString();
									}
									else
									{
										continue;
									}
								}

								listQueryEntries.Add(newEntry);
							}
							else if (!currentLine.StartsWith("master", StringComparison.InvariantCultureIgnoreCase))
							{
								serverName = currentLine;
							}
						}
					}
				}
			}
			catch
			{
			}
			return listQueryEntries;
		}

		/// <summary>
		/// Adds a new server TDS entry in the file.
		/// </summary>
		public static void AddEntryToInterfaceFile( string serverName, string hostName, string port )
		{
			if (string.IsNullOrEmpty(_sybaseEnv))
			{
				return;
			}

			if (!File.Exists(FilePath))
			{
				return;
			}

			// The existence check uses the same parse, Unix fallback included, and compares server
			// names ignoring case.
			List<QueryEntry> listQueryEntries = GetInterfaceServerList();
			// Check to see whether the server exists
			if (listQueryEntries.Any(entry => entry.ServerName.Equals(serverName, StringComparison.InvariantCultureIgnoreCase)))
			{
				return;
			}

			// write the new entry
			using (StreamWriter writer = File.AppendText(FilePath))
			{
				// separate from last previous entries
				writer.WriteLine("");
				// Appended in the Windows layout, e.g. DEV, h1 and 5000 give [DEV],
				// master=TCP,h1,5000 and query=TCP,h1,5000.
				writer.WriteLine(string.Format("[{0}]", serverName));
				writer.WriteLine(string.Format("master=TCP,{0},{1}", hostName, port));
				writer.WriteLine(string.Format("query=TCP,{0},{1}", hostName, port));
				writer.Flush();
				writer.Close();
			}
		}
	}
}
