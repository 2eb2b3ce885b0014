/*
 * Holds the settings for an Access connection on top of the ODBC mediator, adding the workgroup
 * (MDW) file path. It builds a display description from the data source file name, compares two
 * sets of settings without regard to case, and copies them. It also writes the MDW path to the XML
 * form and reads it back, alongside the base settings.
 */
using Quest.Toad.ConnectionManager;
using Quest.Toad.Odbc;
using Quest.Toad.Util;
using System;
using System.IO;
using System.Xml;

namespace Quest.Toad.Access
{
	public sealed class AccessConnectMediator : OdbcConnectMediator
	{
		/// <summary>
		/// Workgroup file path, empty when none is given; it is copied in CopyInternal and stored
		/// as the MDWFileName element.
		/// </summary>
		private string mdwFile = string.Empty;

		/// <summary>
		/// Cache for DescriptionLong; once non-empty it is returned as is, even if DataSourceName
		/// later changes.
		/// </summary>
		private string descriptionLong = string.Empty;

		public override string ProviderType
		{
			get
			{
				return "Access";
			}
		}

		public string MDWFile
		{
			get
			{
				return mdwFile;
			}
			set
			{
				if (mdwFile != value)
				{
					mdwFile = value;
				}
			}
		}

		public override string DescriptionLong
		{
			get
			{
				if (string.IsNullOrEmpty(descriptionLong))
				{
					// For example, a DataSourceName of "C:\data\Sales.mdb" gives "Sales"; an empty
					// name leaves the cache empty, so it is worked out again on the next read.
					descriptionLong = DataSourceName;
					if (!string.IsNullOrEmpty(descriptionLong))
					{
						descriptionLong = Path.GetFileNameWithoutExtension(descriptionLong);
					}
				}
				return descriptionLong;
			}
		}

		public override bool UsesPassword => false;

		protected override bool CanConnectInternal => !string.IsNullOrEmpty(DataSourceName);

		public override Type GetInternalType()
		{
			// Reports the base ODBC type rather than this subclass.
			return typeof(OdbcConnectMediator);
		}

		protected override bool IsEqualInternal(ConnectMediator mediator)
		{
			// The cast throws InvalidCastException when the mediator is not an
			// AccessConnectMediator.
			AccessConnectMediator accessConnectMediator = (AccessConnectMediator)mediator;
			// Two mediators that are both named the sample database count as equal whatever their
			// other settings.
			if (string.Compare(accessConnectMediator.Name, "Toad Sample Database", ignoreCase: true) == 0 && string.Compare(base.Name, "Toad Sample Database", ignoreCase: true) == 0)
			{
				return true;
			}
			// Paths and user names match case-insensitively; the password is not part of the
			// comparison.
			return string.Compare(accessConnectMediator.DataSourceName, DataSourceName, ignoreCase: true) == 0 && string.Compare(accessConnectMediator.Database, base.Database, ignoreCase: true) == 0 && string.Compare(accessConnectMediator.UserName, UserName, ignoreCase: true) == 0 && accessConnectMediator.SqlDatabase == SqlDatabase && accessConnectMediator.IncludeSystemTables == IncludeSystemTables && string.Compare(accessConnectMediator.MDWFile, MDWFile, ignoreCase: true) == 0;
		}

		protected override void CopyInternal(ConnectMediator source)
		{
			base.CopyInternal(source);
			AccessConnectMediator accessConnectMediator = (AccessConnectMediator)source;
			mdwFile = accessConnectMediator.MDWFile;
			IncludeSystemTables = accessConnectMediator.IncludeSystemTables;
		}

		protected override XmlDocument GenerateXmlDocument()
		{
			XmlDocument xmlDocument = base.GenerateXmlDocument();
			XmlUtil.SetElement(xmlDocument.DocumentElement, "MDWFileName", mdwFile);
			return xmlDocument;
		}

		protected override void InitFromXmlDocument(XmlDocument doc)
		{
			base.InitFromXmlDocument(doc);
			string mdwFileName = string.Empty;
			// When the element is absent, the current mdwFile value is kept.
			if (XmlUtil.TryGetElement(doc, "//MDWFileName", ref mdwFileName))
			{
				mdwFile = mdwFileName;
			}
		}
	}
}
