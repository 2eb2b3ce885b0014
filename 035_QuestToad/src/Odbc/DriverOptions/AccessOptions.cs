/*
 * Holds driver-specific settings for a file-database ODBC connection and shows them in a property
 * grid under one category. It turns these settings into connection-string fragments and XML
 * elements. GetConnectionString adds its own key=value; pairs after whatever the base options
 * produce, and it always sends ExtendedAnsiSQL=1 and Exclusive=0. SaveToXML writes the three
 * editable fields into the document root before handing the document to the base class.
 * InitFromXml reads them back after the base has loaded its own values, so a saved profile
 * round-trips these settings.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Quest.Toad.Util;
using System.Drawing.Design;

namespace Quest.Toad.Odbc.DriverOptions
{
	internal sealed class AccessOptions : BaseOptions
	{
		const string CATEGORY = "Microsoft Access";

		/// <summary>
		/// Integer sent as ReadOnly=n in the connection string; defaults to 0.
		/// </summary>
		private int _readOnly;
		/// <summary>
		/// The literal "&lt;default&gt;" is a sentinel: while the field holds it, or is null or
		/// empty, GetConnectionString sends no SystemDB key.
		/// </summary>
		private string _systemdb = "<default>";
		/// <summary>
		/// In kilobytes, as the property description says; sent as-is, so the default yields
		/// MaxBufferSize=2048;.
		/// </summary>
		private int _maxBufferSize = 2048;

		public AccessOptions(OdbcConnectMediator mediator)
			: base(mediator)
		{
		}

		[System.ComponentModel.Category(CATEGORY), System.ComponentModel.Description("The full path of the Microsoft Access system database to be used with the Microsoft Access database you want to access.")]
		[System.ComponentModel.Editor(typeof(PropertyEditors.FileEditor), typeof(UITypeEditor))]
		public string SystemDB
		{
			get
			{
				return _systemdb;
			}
			set
			{
				_systemdb = value;
			}
		}

		[System.ComponentModel.Category(CATEGORY), System.ComponentModel.Description("The size of the internal buffer, in kilobytes, that is used by Microsoft Access to transfer data to and from the disk. The default buffer size is 2048 KB (displayed as 2048). Any integer value divisible by 256 can be entered.")]
		public int MaxBufferSize
		{
			get
			{
				return _maxBufferSize;
			}
			set
			{
				_maxBufferSize = value;
			}
		}

		[System.ComponentModel.Category(CATEGORY), System.ComponentModel.Description("Designates the database as read-only.")]
		public int ReadOnly
		{
			get
			{
				return _readOnly;
			}
			set
			{
				_readOnly = value;
			}
		}

		/// <summary>
		/// Read-only and fixed at "1"; GetConnectionString writes the same literal and does not
		/// read this property.
		/// </summary>
		[System.ComponentModel.Category(CATEGORY), System.ComponentModel.Description("Allow toad to create views and procedures")]
		public string ExtendedAnsiSQL
		{
			get
			{
				return "1";
			}
		}

		/// <summary>
		/// Fixed at "0" with no setter, so it only informs the grid; the connection string always
		/// carries Exclusive=0.
		/// </summary>
		[System.ComponentModel.Category(CATEGORY), System.ComponentModel.Description("If the Exclusive box is selected, the database will be opened in Exclusive mode and can be accessed by only one user at a time. Performance is enhanced when running in Exclusive mode." +
			"  Note: Toad will not work in exclusive mode.")]
		public string Exclusive
		{
			get
			{
				return "0";
			}
		}

		/// <summary>
		/// Example: with empty base output, SystemDB "&lt;default&gt;", buffer 2048 and ReadOnly 0,
		/// the result is "MaxBufferSize=2048;ReadOnly=0;ExtendedAnsiSQL=1;Exclusive=0;". Every
		/// fragment ends in ';' so they can be joined directly.
		/// </summary>
		override public string GetConnectionString()
		{
			string csOptions = base.GetConnectionString();

			if (!string.IsNullOrEmpty(_systemdb) && !_systemdb.Equals("<default>"))
			{
				csOptions += "SystemDB=" + _systemdb + ";";
			}

			csOptions += "MaxBufferSize=" + _maxBufferSize.ToString() + ";";
			csOptions += "ReadOnly=" + _readOnly.ToString() + ";";

			// Set extra options that can be handled by the settings page and the connection string. Exclude them from settings page.
			csOptions += "ExtendedAnsiSQL=1;";
			csOptions += "Exclusive=0;";

			return csOptions;

		}

		override public XmlDocument SaveToXML(XmlDocument doc)
		{
			// Unlike GetConnectionString, this also saves the "<default>" sentinel; only a null or
			// empty path is skipped.
			if (!String.IsNullOrEmpty(_systemdb))
			{
				XmlUtil.SetElement(doc.DocumentElement, "SystemDB", _systemdb);
			}
			XmlUtil.SetElement(doc.DocumentElement, "MaxBufferSize", _maxBufferSize.ToString());
			XmlUtil.SetElement(doc.DocumentElement, "ReadOnly", _readOnly.ToString());

			return base.SaveToXML(doc);
		}
		override public void InitFromXml(XmlDocument doc)
		{
			// Base values load first. Each element is then found by a "//" XPath anywhere in the
			// document, and int.Parse throws on non-numeric stored text.
			base.InitFromXml(doc);

			string s = null;
			if (XmlUtil.TryGetElement(doc, "//SystemDB", ref s))
				_systemdb = s;

			if (XmlUtil.TryGetElement(doc, "//MaxBufferSize", ref s))
				_maxBufferSize = int.Parse(s);

			if (XmlUtil.TryGetElement(doc, "//ReadOnly", ref s))
				_readOnly = int.Parse(s);
		}

	}
}
