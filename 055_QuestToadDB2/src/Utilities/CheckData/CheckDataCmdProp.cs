/*
 * Holds the option values of a CHECK DATA command and decides which of them are offered for the
 * current connection. The constructor seeds defaults, and PropertyFilter is consulted for each
 * property descriptor. It reads the server major version and also the current values of Retry and
 * Delete, so the set of kept options changes as those two values change. ScopeFilter narrows the
 * values accepted for Scope in the same way, through the EnumFilter attribute that names it.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.UtilityPrompter;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;
using POrder = Quest.Toad.GlobalizedProperties.PropertyOrderAttribute;

namespace Quest.Toad.DB2.Utilities.CheckData
{
	//--------------------------------------------------------------------------------------
	public sealed class CheckDataCmdProp : DB2BaseUtilObject
	{
		/// <summary>
		/// Defaults keep retry off with zero counts and set every error action to Report; Scope is
		/// left unset and so holds its enum's zero value.
		/// </summary>
		public CheckDataCmdProp()
		{
			Clone = YesNoEnum.No;
			ShrLevel = CheckDataShrLevelEnum.Reference;
			DrainWait = 0;
			Retry = YesNoEnum.No;
			Retries = 0;
			RetryDelay = 0;
			AuxError = CheckDataErrorActionEnum.Report;
            LobError = CheckDataErrorActionEnum.Report;
            XmlError = CheckDataErrorActionEnum.Report;

			Delete = YesNoEnum.No;
			Log = YesNoEnum.Yes;
			Exceptions = 0;
		}

		//--------------------------------------------------------------------------------------
		protected override bool PropertyFilter( PropertyDescriptor oProp )
		{
			// Returns true to keep a property and false to drop it; any name not listed below is
			// kept.
			switch( oProp.Name )
			{
			case "Clone":
			case "ShrLevel":
			case "DrainWait":
			case "Retry":
			case "LobError":
			case "XmlError":
				// Clone, share level, drain wait, retry and the LOB and XML error actions need
				// server major version 9 or later; below that, all six are dropped.
				if( Connection.Version.Major >= 9 )
					return true;
				else
					return false;
			case "Retries":
			case "RetryDelay":
				// The retry count and delay also depend on the Retry choice: on version 9 with
				// Retry set to No both are dropped, and setting Retry to Yes brings them back.
				if( Connection.Version.Major >= 9 )
				{
					if( Retry == YesNoEnum.Yes )
						return true;
					else
						return false;
				}
				else
					return false;
			case "Log":
				// Log is kept only while Delete is Yes, so with the default Delete of No it is
				// dropped.
				if( Delete == YesNoEnum.Yes )
					return true;
				else
					return false;
			}
			
			return true;
		}
		//--------------------------------------------------------------------------------------

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Include clones")]
        [GlobalizedDescription("Keyword: CLONE")]
        [POrder(0)]
		[PropertyChange(false)]
		public YesNoEnum Clone{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Share level")]
		[GlobalizedDescription("Keyword: SHRLEVEL")]
        [POrder(1)]
		[PropertyChange(true)]
		public CheckDataShrLevelEnum ShrLevel{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Drain wait seconds")]
        [GlobalizedDescription("Keyword: DRAIN_WAIT 0 to 1800")]
        [POrder(2)]
		[PropertyChange(true)]
		public int DrainWait{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Retry")]
        [GlobalizedDescription("Keyword: RETRY and RETRY_DELAY")]
        [POrder(3)]
		[PropertyChange(true)]
		public YesNoEnum Retry{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("\t Retries")]
        [GlobalizedDescription("Keyword: RETRY 0 to 255")]
        [POrder(4)]
		[PropertyChange(true)]
		public int Retries{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("\t Retry wait seconds")]
        [GlobalizedDescription("Keyword: RETRY_DELAY 1 to 1800")]
        [POrder(5)]
		[PropertyChange(true)]
		public int RetryDelay{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Scope")]
        [GlobalizedDescription("Keyword: SCOPE")]
        [POrder(6)]
		[PropertyChange(true)]
		[System.ComponentModel.TypeConverter(typeof(Quest.Toad.DB2.GlobalizedProperties.EnumFilteredConverter))]
		[Quest.Toad.DB2.GlobalizedProperties.EnumFilter("ScopeFilter")]
		public CheckDataScopeEnum Scope{ get; set;}
		/// <summary>
		/// Called for each enum value. XmlSchemaOnly is refused only when a connection is present
		/// and its major version is below 10. With no connection, every value passes, XmlSchemaOnly
		/// included. Example: on version 9 the offered scopes are all except XmlSchemaOnly.
		/// </summary>
		public bool ScopeFilter( CheckDataScopeEnum value ) 
		{
			if( value == CheckDataScopeEnum.XmlSchemaOnly )
			{
				if( Connection != null )
				{
					if( Connection.Version.Major < 10 )
						return false;
				}
			}
			
			return true;
		}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Lob or XML column check error action")]
		[GlobalizedDescription("Keyword: AUXERROR")]
        [POrder(7)]
		[PropertyChange(true)]
		public CheckDataErrorActionEnum AuxError{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Lob column check error action")]
		[GlobalizedDescription("Keyword: LOBERROR")]
        [POrder(8)]
		[PropertyChange(true)]
		public CheckDataErrorActionEnum LobError{ get; set;}

		[GlobalizedCategory("\t General")]
		[GlobalizedName("XML column check error action")]
		[GlobalizedDescription("Keyword: XMLERROR")]
        [POrder(9)]
		[PropertyChange(true)]
		public CheckDataErrorActionEnum XmlError{ get; set;}

		[GlobalizedCategory("\t\t Exception table options")]
		[GlobalizedName("Delete rows")]
		[GlobalizedDescription("Keyword: DELETE")]
        [POrder(10)]
		[PropertyChange(true)]
		public YesNoEnum Delete{ get; set;}

		[GlobalizedCategory("\t\t Exception table options")]
		[GlobalizedName("Log")]
		[GlobalizedDescription("Keyword: LOG")]
		[POrder(11)]
		[PropertyChange(true)]
		public YesNoEnum Log{ get; set;}

		[GlobalizedCategory("\t\t Exception table options")]
		[GlobalizedName("Maximum exceptions")]
		[GlobalizedDescription("Keyword: EXCEPTIONS")]
		[POrder(12)]
		[PropertyChange(true)]
		public int Exceptions{ get; set;}

	}
}
