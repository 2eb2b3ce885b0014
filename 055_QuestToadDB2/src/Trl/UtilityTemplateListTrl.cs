using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Exceptions;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl {
	//<trlname name="UtilitiesTemplateList" type="List" version="8.1">
	//<comment>
	//Represents the list of templates used in LOAD, REORG and RUNSTATS.
	//</comment>
	//<syntax>/UTILITIES</syntax>
	//<trlparm accepts="child" displayname="UtilitiesTemplateList" name="utilities template list">
	//<doc text=""/>
	//<examples>
	//<example>List of utility templates</example>
	//</examples>
	//</trlparm>
	//</trlname>

	//==============================================
	//class UtilityTemplateListTrl
	//==============================================
	internal sealed class UtilityTemplateListTrl : SqlTrl {
		#region Constructors
		/// <summary>
		/// The parser argument is not read; the query is fixed and takes nothing from the location.
		/// </summary>
		public UtilityTemplateListTrl(string trl, TrlParser parser, Connection conn) : base(trl, conn) {
			// Init must run before construction, otherwise the static query is still null when it
			// is assigned here.
			Sql = sqlTemplateList;
		}

		public UtilityTemplateListTrl(string trl, Connection conn) : this(trl, new TrlParser(trl), conn) { }
		#endregion Constructors

		#region Static Class Methods and Properties
		//--------------------------------------------------------
		// Init
		//--------------------------------------------------------
		public static void Init() {
			// Registered for DB2ZOS at version 8.1. Reads the QUEST.QCTEMPLATE_REPO200 table;
			// Media is null for any UnitType other than 'D' or 'T'. Uncommitted read, so rows may
			// reflect uncommitted changes.
			sqlTemplateList = new Sql(typeof(UtilityTemplateListTrl), "UtilitiesTemplateList",
					  // Friendly name, and version information

					  "Utilities Template List",
					  "Select sysibm.rtrim(Name) as name, sysibm.rtrim(CreatedBy) as createdby, sysibm.rtrim(Remarks) as remarks,\r\n" +
					  "  sysibm.rtrim(DSNMask) as DSNMask,\r\n" +
					  "  case\r\n" +
					  "\t   when UnitType = 'D' then 'Disk'\r\n" +
					  "\t\t when UnitType = 'T' then 'Tape'\r\n" +
					  "\tend as Media\r\n" +
					  "  from QUEST.QCTEMPLATE_REPO200\r\n" +
					  "  order by name\r\n" +
					  "  for fetch only with UR", "DB2ZOS", "8.1");

		}
		#endregion Static
		private static Sql sqlTemplateList;

	}
}
