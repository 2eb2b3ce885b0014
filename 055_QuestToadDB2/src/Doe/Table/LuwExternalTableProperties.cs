/*
 * Holds the editable settings of an LUW external table as properties, with display names, one
 * General category and a fixed order, plus its column list. These settings cover file layout,
 * delimiters, date and time formats and error limits. Overrides of PropertyFilter and
 * ForceReadOnly narrow and lock parts of the inherited table property set. Helper methods build
 * type, schema and type-object locators for a column data type, falling back to the connection's
 * parameter-type list when no schema is given. Two string converters supply exclusive drop-down
 * lists for clustering and generated-column choices, trimmed by the server's major version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Table
{
	/// <summary>
	/// Serialized under the element name Table; the members marked XmlIgnore are left out of that
	/// output.
	/// </summary>
	[System.Xml.Serialization.XmlRoot(ElementName = "Table")]
	public class LuwExternalTableProperties : BaseTableProperties_LUW, ICloneable
	{
		#region Constructors

		public LuwExternalTableProperties(IConnection connection) : base(connection)
		{
			// TableColumns starts as an empty list, never null, and its setter is private, so
			// callers fill it through the list itself.
			TableColumns = new List<LuwExternalTableColumnProperties>();
		}

		/// <summary>
		/// Chaining to the one-argument constructor means the column list exists before m_isAlter
		/// is set.
		/// </summary>
		public LuwExternalTableProperties(IConnection connection, bool isAlter) : this(connection)
		{
			m_isAlter = isAlter;
		}

		#endregion Constructors

		#region Members

		private bool m_isAlter;
		private long m_maxRows;
		private long m_skipRows;

		/// <summary>
		/// Every General property below uses this exact text, leading space and tabs included, so
		/// they all land in one category.
		/// </summary>
		private const string GeneralCategory = " \t\t\t\tGeneral";

		#endregion Members

		#region misc properties

		[Browsable(false)]
		public string Name { get; set; }

		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public string OriginalName { get; set; }

		/// <summary>
		/// Not serialized, so columns have to be added to the list again after the object is read
		/// back from XML.
		/// </summary>
		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public List<LuwExternalTableColumnProperties> TableColumns { get; private set; }

		/// <summary>
		/// Only adds Browsable(false) and XmlIgnore to the inherited property; the value is still
		/// read and stored by the base class.
		/// </summary>
		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public override bool IsHashDistributed
		{
			get { return base.IsHashDistributed; }
			set { base.IsHashDistributed = value; }
		}

		#endregion misc properties

		#region ExternalTable properties

		#region General

		/// <summary>
		/// PropertyOrder values run from 1 to 30 across the General properties, with no gaps or
		/// repeats; a new property needs its own number.
		/// </summary>
		[GlobalizedName("Field delimiter")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(1)]
		public char FieldDelim
		{
			// Backed by m_fieldDelim, so a new instance starts with '|' rather than '\0'.
			get { return m_fieldDelim; }
			set { m_fieldDelim = value; }
		}
		/// <summary>
		/// Auto-properties here start at their type defaults: DataFile is null, EscapeChar is '\0',
		/// and each enum starts at its 0 member, such as CompressEnum.Default or RecDelimEnum.NL.
		/// </summary>
		[GlobalizedName("File name")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(2)]
		public string DataFile { get; set; }
		[GlobalizedName("Boolean style")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(3)]
		public CNS2Table_UDB.ExtTableBoolStyleInd BoolStyle { get; set; }
		[GlobalizedName("Compressed")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(4)]
		public CompressEnum IsCompressed { get; set; }
		[GlobalizedName("CR interpreted as data")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(5)]
		public DefaultYesNoEnum IsCrInString { get; set; }
		[GlobalizedName("ASCII value 1-31 allowed")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(6)]
		public DefaultYesNoEnum IsCtrlChars { get; set; }
		[GlobalizedName("Date delimiter")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(7)]
		public char DateDelim
		{
			get { return m_dateDelim; }
			set { m_dateDelim = value; }
		}
		[GlobalizedName("Date style")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(8)]
		public CNS2Table_UDB.ExtTableDateStyleInd DateStyle { get; set; }
		[GlobalizedName("Decimal delimiter")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(9)]
		public DecimalDelimiterEnum DecimalDelim { get; set; }
		[GlobalizedName("Data file encoding")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(10)]
		public CNS2Table_UDB.ExtTableEncodingInd Encoding { get; set; }
		[GlobalizedName("Escape character")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(11)]
		public char EscapeChar { get; set; }
		[GlobalizedName("Input line can contain fewer fields")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(12)]
		public DefaultYesNoEnum IsFillRecord { get; set; }
		[GlobalizedName("Byte value zero is ignored")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(13)]
		public IgnoreZeroEnum IgnoreZero { get; set; }
		[GlobalizedName("Column names included as headers")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(14)]
		public DefaultYesNoEnum IsIncludeHeader { get; set; }
		[GlobalizedName("Specify 00 as value for seconds")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(15)]
		public DefaultYesNoEnum IsIncludeZeroSeconds { get; set; }
		[GlobalizedName("Rejected records threshold")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(16)]
		public long MaxError
		{
			// Starts at 1 through m_maxError.
			get { return m_maxError; }
			set { m_maxError = value; }
		}
		[GlobalizedName("Maximum number of rows")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(17)]
		public long MaxRows
		{
			// MaxRows and SkipRows have no initializer, so both start at 0.
			get { return m_maxRows; }
			set { m_maxRows = value; }
		}
		[GlobalizedName("Null value")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(18)]
		public string NullValue
		{
			// Starts as the four-letter text NULL, not as a null reference.
			get { return m_nullValue; }
			set { m_nullValue = value; }
		}
		[GlobalizedName("Quoted values")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(19)]
		public QuotedValueEnum QuotedValue { get; set; }
		[GlobalizedName("Record delimiter")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(20)]
		public RecDelimEnum RecDelim { get; set; }
		[GlobalizedName("Remote source")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(21)]
		public CNS2Table_UDB.ExtTableRemoteSourceInd RemoteSource { get; set; }
		[GlobalizedName("Quotation marks mandatory")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(22)]
		public DefaultYesNoEnum RequireQuotes { get; set; }
		[GlobalizedName("Number of rows to skip")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(23)]
		public long SkipRows
		{
			get { return m_skipRows; }
			set { m_skipRows = value; }
		}
		[GlobalizedName("Size of read data chunks")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(24)]
		public long SocketBufSize
		{
			// Starts at 8388608 through m_socketBufSize.
			get { return m_socketBufSize; }
			set { m_socketBufSize = value; }
		}
		[GlobalizedName("Time delimiter")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(25)]
		public char TimeDelim
		{
			get { return m_timeDelim; }
			set { m_timeDelim = value; }
		}
		[GlobalizedName("Time values rounded")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(26)]
		public DefaultYesNoEnum IsTimeRoundNanos { get; set; }
		[GlobalizedName("Hour format (TIMESTYLE)")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(27)]
		public CNS2Table_UDB.ExtTableTimeStyleInd TimeStyle { get; set; }
		[GlobalizedName("Truncate exceeded string value")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(28)]
		public DefaultYesNoEnum IsTruncString { get; set; }
		[GlobalizedName("Log directory")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(29)]
		public string LogPath { get; set; }
		[GlobalizedName("100-year range base")]
		[GlobalizedCategory(GeneralCategory)]
		[PropertyOrder(30)]
		public short Y2Base
		{
			get { return m_y2Base; }
			set { m_y2Base = value; }
		}
		#endregion General

		#region default values for members

		/// <summary>
		/// These initializers run before any constructor body, so both constructors see the same
		/// starting values.
		/// </summary>
		private long m_maxError = 1;
		private string m_nullValue = "NULL";
		private long m_socketBufSize = 8388608;

		private char m_timeDelim = ':';
		private char m_fieldDelim = '|';
		/// <summary>
		/// The date delimiter starts as a space, unlike the time delimiter, which starts as ':'.
		/// </summary>
		private char m_dateDelim = ' ';
		/// <summary>
		/// Y2Base starts at 2000.
		/// </summary>
		private short m_y2Base = 2000;

		#endregion default values for members

		public enum CompressEnum
		{
			[GlobalizedName("Default")]
			Default = 0,
			[GlobalizedName("No")]
			No = 1,
			[GlobalizedName("GZIP")]
			Gzip = 2
		}
		/// <summary>
		/// Period has no explicit value and follows Comma = 1, so it gets 2; it also has no
		/// GlobalizedName, unlike Dot and Comma.
		/// </summary>
		public enum DecimalDelimiterEnum
		{
			[GlobalizedName("Dot")]
			Dot = 0,
			[GlobalizedName("Comma")]
			Comma = 1,
			// names the DB2 plug-in uses
			Period,
		}
		public enum IgnoreZeroEnum
		{
			[GlobalizedName("Default")]
			Default = 0,
			[GlobalizedName("No")]
			No = 1,
			[GlobalizedName("Yes")]
			Yes = 2,
			[GlobalizedName("Keep")]
			Keep = 3
		}
		public enum QuotedValueEnum
		{
			[GlobalizedName("Default")]
			Default = 0,
			[GlobalizedName("No")]
			No = 1,
			[GlobalizedName("Single")]
			Single = 2,
			[GlobalizedName("Double")]
			Double = 3
		}
		/// <summary>
		/// The display names are the two-character texts backslash-n and backslash-r; LF follows CR
		/// = 1 implicitly, so it gets 2.
		/// </summary>
		public enum RecDelimEnum
		{
			[GlobalizedName("\\n")]
			NL = 0,
			[GlobalizedName("\\r")]
			CR = 1,
			// names the DB2 plug-in uses
			LF,
		}
		#endregion ExternalTable properties

		#region Method Implementation

		/// <summary>
		/// Each column's Name is passed through ExternalTableEditorLUW.UnquoteName and compared
		/// with columnName using ordinal, case-sensitive string equality. With duplicates the first
		/// match in list order wins, and with no match the result is null.
		/// </summary>
		public LuwExternalTableColumnProperties GetColumnByName(string columnName)
		{
			return TableColumns.FirstOrDefault(col => ExternalTableEditorLUW.UnquoteName(col.Name) == columnName);
		}

		#endregion Method Implementation

		/// <summary>
		/// Only TablespaceForIndexes and TablespaceForLongData can be forced read-only, and only
		/// while TablespaceIsSMS is true; every other property returns false without calling the
		/// base method.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "TablespaceForIndexes": case "TablespaceForLongData":
					return TablespaceIsSMS;
			}
			return false;
		}
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				// CCSID, Tablespace and Comment are answered false outright; all other names go to
				// BaseTableProperties_LUW.
				case "CCSID": case "Tablespace": case "Comment":
					return false;
			}
			return base.PropertyFilter(property);
		}

		/// <summary>
		/// A null or empty dtSchema means a built-in type. Its locator comes from GetTypeTrl, and
		/// both the schema and distinct-type outputs are null. Otherwise three locators are built
		/// from string paths. The data type goes under PARAMETERTYPES and the user-defined entry,
		/// the schema goes under the connection's schema location, and the distinct type goes under
		/// DISTINCTTYPE, schema and name.
		/// </summary>
		public static void FindDistinctTypeTrls(IConnection connection, string dtSchema, string dtName,
			out TabColumnTypeTrl dataTypeTrl, out SchemaTrl distinctSchemaTrl, out DistinctTypeTrl distinctTypeTrl)
		{
			TrlParser tp = new TrlParser(connection.TypeTrl.Location);
			if (String.IsNullOrEmpty(dtSchema))
			{
				dataTypeTrl = GetTypeTrl(connection, dtName);
				distinctSchemaTrl = null;
				distinctTypeTrl = null;
				return;
			}
			// PARAMETERTYPES is appended straight to the type location with no slash between, the
			// same way GetTypeTrl builds its fallback path.
			dataTypeTrl = new TabColumnTypeTrl(new TrlCollection(),
				connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("<User defined>"), connection);
			// TrimEnd drops trailing whitespace from schema and type names before encoding. With
			// padding, "MYSCHEMA  " becomes the path segment for "MYSCHEMA".
			distinctSchemaTrl = new SchemaTrl(
				connection.SchemaTrl.Location + "/" + TrlParser.Encode(dtSchema.TrimEnd()), connection);
			distinctTypeTrl = new DistinctTypeTrl(tp.BaseTrl + "/" + TrlParser.Encode("DISTINCTTYPE") + "/" +
				TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()), connection);
		}
		/// <summary>
		/// Same path shape as FindDistinctTypeTrls but uses the structured-type entry and the
		/// STRUCTUREDTYPE segment. The fallback is taken when typeSchema is null or typeName is
		/// empty. An empty, non-null typeSchema with a non-empty typeName still goes down the
		/// path-building branch.
		/// </summary>
		internal void FindStructuredTypeTrls(IConnection connection, string typeSchema, string typeName,
			out TabColumnTypeTrl typeTrl, out SchemaTrl schemaTrl, out StructuredTypeTrl structTrl)
		{
			TrlParser tp = new TrlParser(connection.TypeTrl.Location);
			if (typeSchema == null || typeName == string.Empty)
			{
				typeTrl = GetTypeTrl(connection, typeName);
				schemaTrl = null;
				structTrl = null;
				return;
			}
			typeTrl = new TabColumnTypeTrl(new TrlCollection(),
				connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("<Structured type>"), connection);
			schemaTrl = new SchemaTrl(
				connection.SchemaTrl.Location + "/" + TrlParser.Encode(typeSchema.TrimEnd()), connection);
			structTrl = new StructuredTypeTrl(tp.BaseTrl + "/" + TrlParser.Encode("STRUCTUREDTYPE") + "/" +
				TrlParser.Encode(typeSchema.TrimEnd()) + "/" + TrlParser.Encode(typeName.TrimEnd()), connection);
		}

		/// <summary>
		/// Mirrors FindDistinctTypeTrls with the referenced-type entry and the REFERENCEDTYPE
		/// segment. When the schema is present, a null dtName leaves refTypeTrl null instead of
		/// reaching TrimEnd, while the data type and schema locators are still built.
		/// </summary>
		public void FindReferencedTypeTrls(IConnection connection, string dtSchema, string dtName,
			out TabColumnTypeTrl dataTypeTrl, out SchemaTrl refSchemaTrl, out ReferencedTypeTrl refTypeTrl)
		{
			TrlParser tp = new TrlParser(connection.TypeTrl.Location);
			if (string.IsNullOrEmpty(dtSchema))
			{
				dataTypeTrl = GetTypeTrl(connection, dtName);
				refSchemaTrl = null;
				refTypeTrl = null;
				return;
			}
			dataTypeTrl = new TabColumnTypeTrl(new TrlCollection(),
				connection.TypeTrl.Location + TrlParser.Encode("PARAMETERTYPES") + "/" + TrlParser.Encode("<Referenced>"), connection);
			refSchemaTrl = new SchemaTrl(
				connection.SchemaTrl.Location + "/" + TrlParser.Encode(dtSchema.TrimEnd()), connection);
			if (dtName != null)
			{
				refTypeTrl = new ReferencedTypeTrl(tp.BaseTrl + "/" + TrlParser.Encode("REFERENCEDTYPE") + "/" +
					TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()), connection);
			}
			else
				refTypeTrl = null;
		}
		/// <summary>
		/// Looks up typeName among the connection's parameter types by exact, case-sensitive DTName
		/// match and returns the first hit. With no hit, it builds a new locator whose path ends in
		/// PARAMETERTYPES/ and the encoded name, so the result is never null. The cast inside Where
		/// expects every item in the collection to be a TabColumnTypeTrl.
		/// </summary>
		private static Quest.Toad.DB2.Trl.TableColumns.TabColumnTypeTrl GetTypeTrl(Quest.Toad.Db.IConnection connection, string typeName)
		{
			TabColumnTypeListTrl parameterTypes = TabColumnTypeListTrl.GetParameterTypesCollection(connection);
			return parameterTypes.GetTrls().Where(trl => ((TabColumnTypeTrl)trl).DTName == typeName).Cast<TabColumnTypeTrl>().FirstOrDefault() ?? new TabColumnTypeTrl(new TrlCollection(), connection.TypeTrl.Location + "PARAMETERTYPES/" + TrlParser.Encode(typeName), connection);
		}

		#region ICloneable Members

		public object Clone()
		{
			return null;
		}

		#endregion ICloneable Members
	}


	/// <summary>
	/// Both overrides return true, which marks the list as the only values the property accepts.
	/// </summary>
	internal class ClusterStringListConverter : StringConverter
	{
		public static string ClusteringNone = "None";
		public static string ClusteringMDC = "Multi-dimensional";
		public static string ClusteringRange = "Range";
		public static string ClusteringInsertTime = "Organize by Insert Time";

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Only an LuwTableProperties instance on a server with major version below 10 gets the
			// short list. With major 9 there are three choices, and with major 10 the insert-time
			// option is added for four. Any other instance type always gets all four.
			LuwTableProperties properties = context.Instance as LuwTableProperties;
			if (properties != null)
			{
				IConnection connection = properties.Connection;
				if (connection.Version.Major < 10)
				{
					return new StandardValuesCollection(
						new string[] { 
							ClusteringNone,
							ClusteringMDC,
							ClusteringRange
						});
				}
			}

			return new StandardValuesCollection(
				new string[] { 
							ClusteringNone,
							ClusteringMDC,
							ClusteringRange,
							ClusteringInsertTime
						});
		}
	}

	internal class GenerateTypeStringListConverter : StringConverter
	{
		public const string TypeNone = "None";
		public const string TypeChange = "AS ROW CHANGE";
		public const string TypeBegin = "AS ROW BEGIN";
		public const string TypeEnd = "AS ROW END";
		public const string TypeTransaction = "AS TRANSACTION START ID";

		/// <summary>
		/// Maps a display string back to the model enum by exact text. TypeNone, null, other text
		/// and case variants such as "as row end" all return GenerateTypeInd.None.
		/// </summary>
		public static CNS2Column.GenerateTypeInd GetModelValue(string value)
		{
			switch (value)
			{
				case TypeChange: return CNS2Column.GenerateTypeInd.RowChangeTimestamp;
				case TypeBegin: return CNS2Column.GenerateTypeInd.AsRowBegin;
				case TypeEnd: return CNS2Column.GenerateTypeInd.AsRowEnd;
				case TypeTransaction: return CNS2Column.GenerateTypeInd.TransactionStartId;
			}
			return CNS2Column.GenerateTypeInd.None;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Returns null when the edited object is not a BaseColumnProperties.
			BaseColumnProperties properties = context.Instance as BaseColumnProperties;
			if (properties == null)
			{
				return null;
			}
			// A column generated by default is offered only AS ROW CHANGE, whatever the server
			// version. Without None in that list, it cannot be switched back to no generate type.
			if (properties.ColumnGeneratedType == ColumnGeneratedTypeEnum.GeneratedByDefault)
				return new StandardValuesCollection(
				new string[] { 
						TypeChange
					});
			// Major version 10 or later offers all five values; earlier versions offer only None
			// and AS ROW CHANGE.
			if (properties.Connection.Version.Major >= 10)
				return new StandardValuesCollection(
				new string[] { 
						TypeNone,
						TypeChange,
						TypeBegin,
						TypeEnd,
						TypeTransaction
					});
			else
				return new StandardValuesCollection(
					new string[] { 
						TypeNone,
						TypeChange
					});
		}
	}
}
