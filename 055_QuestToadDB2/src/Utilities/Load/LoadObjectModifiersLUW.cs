/*
 * Holds the option settings for loading a file into a table over a given connection. They are
 * properties grouped into categories for a property grid, and the class decides which of them are
 * shown. PropertyFilter picks the visible set from LoadFileType: delimited and non-delimited files
 * keep their own options plus a shared group checked by EnableCommonASCIIModifiers, while IXF
 * files keep only two. Some options also depend on the connection's server version, and each
 * free-text custom field appears only while its matching drop-down is set to Custom. The nested
 * enums supply the drop-down choices, and ModifierValue turns a chosen member into the text held
 * in its Description attribute.
 */
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.Common;
using Quest.Toad.DB2.Utilities.Base;
using System.Reflection;
using Quest.Toad.GlobalizedControls;
using Quest.Toad.ExportData;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load
{
	/// <summary>
	/// Every enum property starts at its first member, value zero: LoadFileType at Delimited and
	/// each format or delimiter selector at None. So a new instance shows the delimited options
	/// with every custom text field hidden.
	/// </summary>
	public class LoadObjectModifiersLUW : DB2BaseUtilObject
	{ 
		/// <summary>
		/// Both filter methods read Connection.Version, so the connection given here must carry a
		/// version before any version-dependent property is filtered.
		/// </summary>
		public LoadObjectModifiersLUW(IConnection conn)
		{
			this.Connection = conn;
		}

		/// <summary>
		/// Returns true to keep a property for the current file type. Every name other than
		/// LoadFileType is routed through the branch for that type. A LoadFileType value outside
		/// the three named members matches no branch and keeps every property.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// Checked first so the type selector stays available whatever type is chosen, letting
			// the user switch between branches.
			if (property.Name == "LoadFileType")
				return true;

			if (LoadFileType == LoadFileTypeEnum.Delimited)
				switch (property.Name)
				{
					case "CharDelX":
					case "ColDelX":
					case "DecPlusBlank":
					case "DecPtX":
					case "DelPriorityChar":
					case "KeepBlanks":
					case "NoCharDelimiters":
					case "NoDoubleDel":
						return true;
					// Kept only for servers below major version 9: major 8 gives true, while major
					// 9 or 10 gives false.
					case "LoadDateInISO":			//Load date values in ISO format
						return Connection.Version.Major >= 9 ? false : true;
					// Each custom text field is kept only while its selector holds Custom.
					// Choosing a listed delimiter, say a comma for ColDelX, hides ColDelXCustom
					// again.
					case "CharDelXCustom":
						return CharDelX == DelimiterEnum.Custom ? true : false;
					case "ColDelXCustom":
						return ColDelX == DelimiterEnum.Custom ? true : false;
					case "DecPtXCustom":
						return DecPtX == DelimiterEnum.Custom ? true : false;
					// Names not listed for delimited files fall to the shared ASCII checks, which
					// return false for anything belonging to the non-delimited or IXF groups.
					default:
						return EnableCommonASCIIModifiers(property);
				}
			else if (LoadFileType == LoadFileTypeEnum.NonDelimited)
				switch (property.Name)
				{
					case "BinaryNumerics":
					case "NoCheckLengths":
					case "NullIndChar":
					case "PackedDecimal":
					case "ZonedDecimal":
					case "Reclen":
					case "StripBlanks":
					case "StripNulls":
						return true;
					// The shared checks drop delimited-only names too, so CharDelX or KeepBlanks
					// come back false for non-delimited files.
					default:
						return EnableCommonASCIIModifiers(property);
				}
			else if (LoadFileType == LoadFileTypeEnum.IXF)
				switch (property.Name)
				{
					case "NoCheckLengthsIXF":
					case "ForceIn":
						return true;
					default:
						return false;
				}
			// Reached only when LoadFileType matches none of the three branches.
			return true;
		}

		/// <summary>
		/// Decides the options shared by delimited and non-delimited ASCII files. It is reached
		/// only from those two branches of PropertyFilter, and any name it does not list is hidden.
		/// </summary>
		protected bool EnableCommonASCIIModifiers(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "DateFormat":
				case "TimeFormat":
				case "TimeStampFormat":
				case "CodePage":
				case "DumpFile":
				case "DumpFileAccessAll":
				case "EnableFastParse":
				case "ImpliedDecimal":
				case "UseGraphicCodePage":
					return true;
				case "XMLEncoding":
					// Needs version 9.5 or later, because any major above 9 passes regardless of
					// minor. So 9.5 and 10.0 give true, and 9.1 gives false.
					return Connection.Version.Major > 9 || (Connection.Version.Major == 9 && Connection.Version.Minor >= 5) ? true : false;
				case "IgnoreEof":
					// The reverse of the XMLEncoding rule: kept only below major version 9, so 8.2
					// gives true and 9.0 gives false.
					return Connection.Version.Major >= 9 ? false : true;
				case "DateFormatCustom":
					// The custom format text fields follow their selectors the same way the
					// delimiter text fields do in PropertyFilter.
					return DateFormat == DateModifierEnum.Custom ? true : false;
				case "TimeFormatCustom":
					return TimeFormat == TimeModifierEnum.Custom ? true : false;
				case "TimeStampFormatCustom":
					return TimeStampFormat == TimeStampModifierEnum.Custom ? true : false;
				default:
					return false;
			}
		}

		#region Load file type

		/// <summary>
		/// Its value chooses the branch in PropertyFilter. Like every other selector whose value
		/// the filter reads, it carries PropertyChangeAttribute(true).
		/// </summary>
		[GlobalizedCategory("\tFile Type")]
		[GlobalizedName("Load file type")]
		[PropertyChangeAttribute(true)]
		public LoadFileTypeEnum LoadFileType { get; set; }
		#endregion

		#region ASCII Date/Time Formats (ASC/DEL)

		/// <summary>
		/// Selecting Custom here makes DateFormatCustom visible; any other choice hides it.
		/// </summary>
		[GlobalizedCategory("ASCII Date/Time Formats (ASC/DEL)")]
		[GlobalizedName("Date")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(1)]
		public DateModifierEnum DateFormat { get; set; }

		
		/// <summary>
		/// Shown only while DateFormat is Custom. Nothing in this class clears the text when the
		/// selector moves away from Custom.
		/// </summary>
		[GlobalizedCategory("ASCII Date/Time Formats (ASC/DEL)")]
		[GlobalizedName(" Enter date modifier")]
		[PropertyOrder(2)]
		public string DateFormatCustom { get; set; }

		/// <summary>
		/// Selecting Custom here makes TimeFormatCustom visible.
		/// </summary>
		[GlobalizedCategory("ASCII Date/Time Formats (ASC/DEL)")]
		[GlobalizedName("Time")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(3)]
		public TimeModifierEnum TimeFormat { get; set; }

		/// <summary>
		/// Shown only while TimeFormat is Custom.
		/// </summary>
		[GlobalizedCategory("ASCII Date/Time Formats (ASC/DEL)")]
		[GlobalizedName(" Enter time modifier")]
		[PropertyOrder(4)]
		public string TimeFormatCustom { get; set; }

		/// <summary>
		/// Selecting Custom here makes TimeStampFormatCustom visible.
		/// </summary>
		[PropertyOrder(5)]
		[GlobalizedCategory("ASCII Date/Time Formats (ASC/DEL)")]
		[GlobalizedName("Timestamp")]
		[PropertyChangeAttribute(true)]
		public TimeStampModifierEnum TimeStampFormat { get; set; }

		/// <summary>
		/// Shown only while TimeStampFormat is Custom.
		/// </summary>
		[GlobalizedCategory("ASCII Date/Time Formats (ASC/DEL)")]
		[GlobalizedName(" Enter timestamp modifier")]
		[PropertyOrder(6)]
		public string TimeStampFormatCustom { get; set; }

		#endregion

		#region ASCII (ASC/DEL) Options
		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Code page")]
		[PropertyOrder(1)]
		public string CodePage { get; set; }

		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Dump file")]
		[PropertyOrder(2)]
		public string DumpFile { get; set; }

		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Grant dump file read access to others")]
		[PropertyOrder(3)]
		public bool DumpFileAccessAll { get; set; }

		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Enable fastparse")]
		[PropertyOrder(4)]
		public bool EnableFastParse { get; set; }

		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Set decimal point position from column definition")]
		[PropertyOrder(5)]
		public bool ImpliedDecimal { get; set; }

		/// <summary>
		/// Listed with the shared ASCII options, but the filter drops it from major version 9
		/// onward.
		/// </summary>
		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Ignore end of file character")]
		[PropertyOrder(6)]
		public bool IgnoreEof { get; set; }

		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("Use graphic code page")]
		[PropertyOrder(7)]
		public bool UseGraphicCodePage { get; set; }

		/// <summary>
		/// Filtered out for servers below version 9.5.
		/// </summary>
		[GlobalizedCategory("ASCII (ASC/DEL) Options")]
		[GlobalizedName("XML encoding")]
		[PropertyOrder(8)]
		public XMLEncodingEnum XMLEncoding { get; set; }

		#endregion

		#region Delimited ASCII (DEL) Options
		/// <summary>
		/// Takes a DelimiterEnum choice; ModifierValue turns it into the delimiter character, so
		/// Delimiter1 becomes a double quote.
		/// </summary>
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("String delimiter")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(1)]
		public DelimiterEnum CharDelX { get; set; }
		
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName(" Enter string delimiter")]
		[PropertyOrder(2)]
		public string CharDelXCustom { get; set; }
		
		/// <summary>
		/// Shares the DelimiterEnum list with the string delimiter, so both can be given the same
		/// character.
		/// </summary>
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("Column delimiter")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(3)]
		public DelimiterEnum ColDelX { get; set; }
		
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName(" Enter column delimiter")]
		[PropertyOrder(4)]
		public string ColDelXCustom { get; set; }
		
		/// <summary>
		/// Delimited files only, and the filter drops it from major version 9 onward.
		/// </summary>
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("Load date values in ISO format")]
		[PropertyOrder(5)]
		public bool LoadDateInISO { get; set; }
		
		/// <summary>
		/// Also uses DelimiterEnum, so the decimal point can be any of the same punctuation
		/// characters or custom text.
		/// </summary>
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("Decimal point character")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(6)]
		public DelimiterEnum DecPtX { get; set; }
		
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName(" Enter decimal point character")]
		[PropertyOrder(7)]
		public string DecPtXCustom { get; set; }
		
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("Plus sign blank")]
		[PropertyOrder(8)]
		public bool DecPlusBlank { get; set; }

		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("Default priority character")]
		[PropertyOrder(9)]
		public bool DelPriorityChar { get; set; }

		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("Keep blanks")]
		[PropertyOrder(12)]
		public bool KeepBlanks { get; set; }

		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("No character delimiters")]
		[PropertyOrder(13)]
		public bool NoCharDelimiters { get; set; }
		
		[GlobalizedCategory("Delimited ASCII (DEL) Options")]
		[GlobalizedName("No double delimiters")]
		[PropertyOrder(14)]
		public bool NoDoubleDel { get; set; }
		#endregion

		#region Non Delimited ASCII (ASC) Options
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Binary numerics")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(1)]
		public bool BinaryNumerics { get; set; }

		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("No check lengths")]
		[PropertyOrder(2)]
		public bool NoCheckLengths { get; set; }
		
		/// <summary>
		/// Free text rather than an enum, so ModifierValue does not apply to it.
		/// </summary>
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Null ind character")]
		[PropertyOrder(3)]
		public string NullIndChar { get; set; }
		
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Packed decimal")]
		[PropertyOrder(4)]
		public bool PackedDecimal { get; set; }

		/// <summary>
		/// A plain int that starts at 0; no range is checked in this class.
		/// </summary>
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Record length")]
		[PropertyOrder(5)]
		public int Reclen { get; set; }
		
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Strip blanks")]
		[PropertyOrder(6)]
		public bool StripBlanks { get; set; }
		
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Strip nulls")]
		[PropertyOrder(7)]
		public bool StripNulls { get; set; }
		
		[GlobalizedCategory("Non Delimited ASCII (ASC) Options")]
		[GlobalizedName("Zoned decimal")]
		[PropertyOrder(8)]
		public bool ZonedDecimal { get; set; }
		#endregion

		#region IXF File Format  
		
		/// <summary>
		/// Only this property and NoCheckLengthsIXF survive the filter for IXF files.
		/// </summary>
		[GlobalizedCategory("IXF File Format")]
		[GlobalizedName("Force in")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(7)]
		public bool ForceIn { get; set; }
		
		/// <summary>
		/// Kept apart from NoCheckLengths so each file type holds its own value. The filter shows
		/// this one only for IXF files and the other only for non-delimited files.
		/// </summary>
		[GlobalizedCategory("IXF File Format")]
		[GlobalizedName("No check lengths")]
		[PropertyChangeAttribute(true)]
		[PropertyOrder(7)]
		public bool NoCheckLengthsIXF { get; set; }
		
		#endregion
		#region DateModifierEnum Code Enumerations section generated by XMLEnums.xslt from iSeriesUtilities.Modifiers.xml
		/// <summary>
		/// Choices for DateFormat. None is member zero and so the default, and Custom reveals
		/// DateFormatCustom. The rest carry their format text in Description, which ModifierValue
		/// returns, so yyyyddd yields "yyyyddd".
		/// </summary>
		public enum DateModifierEnum
		{
			///<summary>
			///<para>No modifier</para>
			///</summary>
			[GlobalizedName("")]
			[Description("")]
			None,

			///<summary>
			///<para>Specifies a custom date format</para>
			///</summary>
			[GlobalizedName("Custom...")]
			[Description("")]
			Custom,

			///<summary>
			///<para>dd/mm/yy</para>
			///</summary>
			[GlobalizedName("dd/mm/yy")]
			[Description("dd/mm/yy")]
			dd_slash_mm_slash_yy,

			///<summary>
			///<para>d-m-yy</para>
			///</summary>
			[GlobalizedName("d-m-yy")]
			[Description("d-m-yy")]
			dd_dash_mm_dash_yy,

			///<summary>
			///<para>dddyyyy</para>
			///</summary>
			[GlobalizedName("dddyyyy")]
			[Description("dddyyyy")]
			dddyyyy,

			///<summary>
			///<para>mm/dd/yyyy</para>
			///</summary>
			[GlobalizedName("mm/dd/yyyy")]
			[Description("mm/dd/yyyy")]
			mm_slash_dd_slash_yy,

			///<summary>
			///<para>mm/yyyy</para>
			///</summary>
			[GlobalizedName("mm/yyyy")]
			[Description("mm/yyyy")]
			mm_slash_yyyy,

			///<summary>
			///<para>mm.dd.yyyy</para>
			///</summary>
			[GlobalizedName("mm.dd.yyyy")]
			[Description("mm.dd.yyyy")]
			mm_dot_dd_dot_yyyy,

			///<summary>
			///<para>mm-dd</para>
			///</summary>
			[GlobalizedName("mm-dd")]
			[Description("mm-dd")]
			mm_dash_dd,

			///<summary>
			///<para>yyyy.mm.dd</para>
			///</summary>
			[GlobalizedName("yyyy.mm.dd")]
			[Description("yyyy.mm.dd")]
			yyyy_dot_mm_dot_dd,

			///<summary>
			///<para>yyyyddd</para>
			///</summary>
			[GlobalizedName("yyyyddd")]
			[Description("yyyyddd")]
			yyyyddd,

		}

		#endregion

		#region DelimiterEnum Code Enumerations section generated by XMLEnums.xslt from iSeriesUtilities.Modifiers.xml
		/// <summary>
		/// Shared by the string, column and decimal point selectors. None and Custom come first.
		/// Delimiter1 to Delimiter18 each map to one punctuation character through Description, so
		/// Delimiter8 yields a comma.
		/// </summary>
		public enum DelimiterEnum
		{
			///<summary>
			///<para>None</para>
			///</summary>
			[GlobalizedName("")]
			[Description("")]
			None,

			///<summary>
			///<para>Custom delimiter</para>
			///</summary>
			[GlobalizedName("Custom...")]
			[Description("")]
			Custom,

			///<summary>
			///<para>"(double quote)</para>
			///</summary>
			[GlobalizedName("\"")]
			[Description("\"")]
			Delimiter1,

			///<summary>
			///<para>%(percent sign)</para>
			///</summary>
			[GlobalizedName("%")]
			[Description("%")]
			Delimiter2,

			///<summary>
			///<para>&(ampersand)</para>
			///</summary>
			[GlobalizedName("&")]
			[Description("&")]
			Delimiter3,

			///<summary>
			///<para>'(single quote)</para>
			///</summary>
			[GlobalizedName("'")]
			[Description("'")]
			Delimiter4,

			///<summary>
			///<para>((opening parenthesis)</para>
			///</summary>
			[GlobalizedName("(")]
			[Description("(")]
			Delimiter5,

			///<summary>
			///<para>)(closing parenthesis)</para>
			///</summary>
			[GlobalizedName(")")]
			[Description(")")]
			Delimiter6,

			///<summary>
			///<para>*(asterisk)</para>
			///</summary>
			[GlobalizedName("*")]
			[Description("*")]
			Delimiter7,

			///<summary>
			///<para>,(comma)</para>
			///</summary>
			[GlobalizedName(",")]
			[Description(",")]
			Delimiter8,

			///<summary>
			///<para>.(period)</para>
			///</summary>
			[GlobalizedName(".")]
			[Description(".")]
			Delimiter9,

			///<summary>
			///<para>/(forward slash)</para>
			///</summary>
			[GlobalizedName("/")]
			[Description("/")]
			Delimiter10,

			///<summary>
			///<para>:(colon)</para>
			///</summary>
			[GlobalizedName(":")]
			[Description(":")]
			Delimiter11,

			///<summary>
			///<para>;(semi-colon)</para>
			///</summary>
			[GlobalizedName(";")]
			[Description(";")]
			Delimiter12,

			///<summary>
			///<para><(less than)</para>
			///</summary>
			[GlobalizedName("<")]
			[Description("<")]
			Delimiter13,

			///<summary>
			///<para>=(equal sign)</para>
			///</summary>
			[GlobalizedName("=")]
			[Description("=")]
			Delimiter14,

			///<summary>
			///<para>>(greater than)</para>
			///</summary>
			[GlobalizedName(">")]
			[Description(">")]
			Delimiter15,

			///<summary>
			///<para>?(question mark)</para>
			///</summary>
			[GlobalizedName("?")]
			[Description("?")]
			Delimiter16,

			///<summary>
			///<para>|(vertical bar)</para>
			///</summary>
			[GlobalizedName("|")]
			[Description("|")]
			Delimiter17,

			///<summary>
			///<para>_(underscore)</para>
			///</summary>
			[GlobalizedName("_")]
			[Description("_")]
			Delimiter18,

		}

		#endregion

		#region LoadFileTypeEnum Code Enumerations section generated by XMLEnums.xslt from iSeriesUtilities.Modifiers.xml
		/// <summary>
		/// Has no Description attributes, so ModifierValue returns the member name, for example
		/// "IXF". Delimited is member zero and the starting type.
		/// </summary>
		public enum LoadFileTypeEnum
		{
			///<summary>
			///<para>Delimited ASCII</para>
			///</summary>
			[GlobalizedName("Delimited ASCII")]
			Delimited,

			///<summary>
			///<para>Non-delimited ASCII</para>
			///</summary>
			[GlobalizedName("Non-delimited ASCII")]
			NonDelimited,

			///<summary>
			///<para>IXF</para>
			///</summary>
			[GlobalizedName("IXF")]
			IXF,

		}

		#endregion

		#region TimeModifierEnum Code Enumerations section generated by XMLEnums.xslt from iSeriesUtilities.Modifiers.xml
		/// <summary>
		/// Choices for TimeFormat, laid out like the date choices: None, then Custom, then formats
		/// whose text sits in Description, so ssss yields "ssss".
		/// </summary>
		public enum TimeModifierEnum
		{
			///<summary>
			///<para>No modifier</para>
			///</summary>
			[GlobalizedName("")]
			[Description("")]
			None,

			///<summary>
			///<para>Specifies a custom time format</para>
			///</summary>
			[GlobalizedName("Custom...")]
			[Description("")]
			Custom,

			///<summary>
			///<para>h:m:s</para>
			///</summary>
			[GlobalizedName("h:m:s")]
			[Description("h:m:s")]
			h_col_m_col_s,

			///<summary>
			///<para>hh:mm:ss</para>
			///</summary>
			[GlobalizedName("hh:mm:ss")]
			[Description("hh:mm:ss")]
			hh_col_mm_col_ss,

			///<summary>
			///<para>hh:mm:ss tt</para>
			///</summary>
			[GlobalizedName("hh:mm:ss tt")]
			[Description("hh:mm:ss tt")]
			hh_col_mm_col_ss_blank_tt,

			///<summary>
			///<para>hh:mm tt</para>
			///</summary>
			[GlobalizedName("hh:mm tt")]
			[Description("hh:mm tt")]
			hh_col_mm_blank_tt,

			///<summary>
			///<para>ssss</para>
			///</summary>
			[GlobalizedName("ssss")]
			[Description("ssss")]
			ssss,

		}

		#endregion

		#region TimeStampModifierEnum Code Enumerations section generated by XMLEnums.xslt from iSeriesUtilities.Modifiers.xml
		/// <summary>
		/// Choices for TimeStampFormat, with None and Custom in the same leading positions as the
		/// date and time lists.
		/// </summary>
		public enum TimeStampModifierEnum
		{
			///<summary>
			///<para>No modifier</para>
			///</summary>
			[GlobalizedName("")]
			[Description("")]
			None,

			///<summary>
			///<para>Specifies a custom timestamp format</para>
			///</summary>
			[GlobalizedName("Custom...")]
			[Description("")]
			Custom,

			///<summary>
			///<para>yyyy/mm/dd hh:mm:ss.uuuuuu</para>
			///</summary>
			[GlobalizedName("yyyy/mm/dd hh:mm:ss.uuuuuu")]
			[Description("yyyy/mm/dd hh:mm:ss.uuuuuu")]
			yyyy_dash_mm_dash_dd_blank_hh_col_mm_col_ss_dot_uuuuuu,

			///<summary>
			///<para>yyyy-mm-dd hh:mm:ss tt</para>
			///</summary>
			[GlobalizedName("yyyy-mm-dd hh:mm:ss tt")]
			[Description("yyyy-mm-dd hh:mm:ss tt")]
			yyyy_dash_mm_dash_dd_blank_hh_col_mm_col_ss_blank_tt,

			///<summary>
			///<para>yyyy.mm.dd hh:mm tt</para>
			///</summary>
			[GlobalizedName("yyyy.mm.dd hh:mm tt")]
			[Description("yyyy.mm.dd hh:mm tt")]
			yyyy_dot_mm_dot_dd_blank_hh_col_mm_blank_tt,

			///<summary>
			///<para>yyyy/mm/dd hh</para>
			///</summary>
			[GlobalizedName("yyyy/mm/dd hh")]
			[Description("yyyy/mm/dd hh")]
			yyyy_dash_mm_dash_dd_blank_hh,

		}

		#endregion

		#region XMLEncodingEnum Code Enumerations section generated by XMLEnums.xslt from iSeriesUtilities.Modifiers.xml
		/// <summary>
		/// No Description attributes here either, so ModifierValue returns the member name, such as
		/// "Character".
		/// </summary>
		public enum XMLEncodingEnum
		{
			///<summary>
			///<para>None</para>
			///</summary>
			[GlobalizedName("None")]
			None,

			///<summary>
			///<para>Character</para>
			///</summary>
			[GlobalizedName("Character")]
			Character,

			///<summary>
			///<para>Graphic</para>
			///</summary>
			[GlobalizedName("Graphic")]
			Graphic,

		}

		#endregion

		/// <summary>
		/// Looks up the enum field whose name matches the value and returns its first Description
		/// text, or the member name when there is none. It takes any enum, not only those nested
		/// here.
		/// </summary>
		public static string ModifierValue(System.Enum value)
		{
			// A value with no named member, such as an integer cast outside the defined range, has
			// no matching field. GetField then returns null, and the next step throws.
			FieldInfo fieldInfo = value.GetType().GetField(value.ToString());

			// Passing false looks only at attributes declared on the field itself, not inherited
			// ones.
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(
				typeof(DescriptionAttribute), false);

			// For DelimiterEnum.Delimiter12 this gives ";"; for XMLEncodingEnum.Graphic, which has
			// no Description, it gives "Graphic".
			return attributes.Length == 0 ? value.ToString() : attributes[0].Description;
		}
	}
}
