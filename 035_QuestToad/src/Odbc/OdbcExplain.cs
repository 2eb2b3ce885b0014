/*
 * Exposes explain-plan data for an ODBC connection, along with two XML resources read from the
 * application's plugin folder. The column-definition and metadata XML are loaded lazily on first
 * access and cached in fields, so later reads skip the disk. A missing file yields null. Disposal
 * releases the held DataSet and clears the reference.
 */
using System;
using System.Xml;
using System.Data;
using System.IO;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.Odbc
{
	/// <summary>
	/// Class to get the explain plan information.
	/// </summary>
	public class OdbcExplain : IDisposable
	{
		private DataSet dataSet = null;
		private string columnDefinitionsXml = null;
		private string columnDefinitionsFilename = null;
		private string metaDataXml = null;
		private string metaDataFilename = null;

		public void Explain(Connection conn, string text, string currentSchema, object[] parameters)
		{
		}

		/// <summary>
		/// The explain plan xml document.
		/// </summary>
		public string DataSetAsExplainXML
		{
			get
			{
				return PlanXml;
			}
		}

		/// <summary>
		/// Xml Plan Text
		/// </summary>
		public string PlanXml {
			get {
				return String.Empty;
			}
		}

		/// <summary>
		/// Translated Sql Text
		/// </summary>
		public string Sql {
			get {
				return String.Empty;
			}
		}

		#region Static Functions
		public static bool CanExplain(Connection conn)
		{
			return (conn != null && conn.Version >= new DatabaseVersion("8.1.0.0"));
		}
		#endregion
		#region DataSet Accessors

		/// <summary>
		/// Null when no DataSet is held or it has no tables; otherwise the first table.
		/// </summary>
		public DataTable RawDataTable
		{
			get
			{
				if (dataSet == null)
					return null;

				if (dataSet.Tables.Count > 0)
					return dataSet.Tables[0];
				else
					return null;
			}
		}
		#endregion

		public string ColumnDefinitionsXml
		{
			get
			{
				// An empty cache counts as not loaded, so an empty file is reread on every access.
				if (!String.IsNullOrEmpty(columnDefinitionsXml))
					return columnDefinitionsXml;

				columnDefinitionsFilename = Global.ResolveAppPath(@"Plugins\Odbc\OdbcColumnDefs.xml");
				if (!File.Exists(columnDefinitionsFilename))
					return null;

				using (StreamReader sr = new StreamReader(columnDefinitionsFilename))
				{
					string line;
					// Lines are joined with no separator, because ReadLine drops the line breaks.
					while ((line = sr.ReadLine()) != null)
					{
						columnDefinitionsXml += line;
					}
				}
				return columnDefinitionsXml;
			}
		}

		public string MetaDataXml
		{
			get
			{
				if (!String.IsNullOrEmpty(this.metaDataXml))
					return metaDataXml;

				metaDataFilename = Global.ResolveAppPath(@"Plugins\Odbc\OdbcExplainMetaData.xml");
				if (!File.Exists(metaDataFilename))
					return null;

				string iconPath = Global.ResolveAppPath("Plugins\\Odbc\\");
				using (StreamReader sr = new StreamReader(metaDataFilename))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
						metaDataXml += line.Replace("resfile=\"", "resfile=\"" + iconPath);
				}
				return metaDataXml;
			}
		}

		public double TotalCost { get { return 0; } }

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The finally block clears the reference even if disposing throws, so a second call has
		/// nothing left to dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (dataSet != null)
						dataSet.Dispose();
				}
			}
			finally
			{
				dataSet = null;
			}
		}

		#endregion
	}

	internal sealed class OdbcExplainSql
	{
	}
}
