/*
 * Holds the versions of a browser definition item, read from and saved to XML. It picks the
 * version to use for a connection by comparing each version's minimum against the server version.
 */
using System.Collections.Generic;
using System.Xml;
using Quest.Toad.Db;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// The data of a browser definition item: its versions, one of which is picked for a connection
	/// (the one with the highest minimum version the server meets).
	/// </summary>
	public sealed class DataDefinition
	{
		private readonly List<DataVersion> versions = new List<DataVersion>();

		public DataDefinition()
		{
		}

		public DataDefinition(DataDefinition copy)
		{
			if (copy != null)
				foreach (DataVersion version in copy.versions)
					versions.Add(new DataVersion(version));
		}

		/// <summary>
		/// Only direct child elements named exactly "Version" are read; all other nodes are
		/// ignored.
		/// </summary>
		public DataDefinition(XmlElement root)
		{
			if (root == null)
				return;
			foreach (XmlNode node in root.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null && element.Name == "Version")
					versions.Add(new DataVersion(element));
			}
		}

		public List<DataVersion> Versions
		{
			get { return versions; }
		}

		public DataVersion GetVersion(IConnection connection)
		{
			DatabaseVersion serverVersion = null;
			Connection conn = connection as Connection;
			if (conn != null)
			{
				try
				{
					// If the connection is of another type or its version lookup throws, the
					// server version stays null, and then no version is skipped.
					serverVersion = conn.Version;
				}
				catch (System.Exception)
				{
				}
			}

			DataVersion best = null;
			foreach (DataVersion version in versions)
			{
				if (version.MinimumVersion != null && serverVersion != null && version.MinimumVersion > serverVersion)
					continue;
				// Among the versions the server meets, the highest minimum wins and ties keep the
				// first. A version without a minimum is kept only if nothing with a minimum
				// follows. For minimums none, 9.0 and 10.0 against server 9.5, this returns 9.0;
				// with no versions it returns null.
				if (best == null || (version.MinimumVersion != null && (best.MinimumVersion == null || version.MinimumVersion > best.MinimumVersion)))
					best = version;
			}
			return best;
		}

		public void Save(XmlElement rootElement)
		{
			foreach (DataVersion version in versions)
				version.Save(rootElement);
		}
	}
}
