/*
 * Holds the data set names for a CHECK DATA run. The sort input, sort output and error names, the
 * sort work count and the device are all copied from the z/OS check data settings when the object
 * is built. The constructor also stores the connection, which PropertyFilter and TemplateList read
 * later. TemplateList builds a template list at a location under the connection's type TRL.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Settings;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using POrder = Quest.Toad.GlobalizedProperties.PropertyOrderAttribute;

namespace Quest.Toad.DB2.Utilities.CheckData
{

	//--------------------------------------------------------------------------------------
	public sealed  class CheckDataDatasets : DB2BaseUtilObject
	{

		/// <summary>
		/// Backing fields for the three name properties; they stay null until LoadSettings finds a
		/// settings object.
		/// </summary>
		private string m_sortInputDDN = null;
		private string m_sortOutputDDN = null;
		private string m_errorDDN = null;

		//--------------------------------------------------------------------------------------
        private Quest.Toad.DB2.Settings.CheckDataSettingsZOS m_settings;
		private void LoadSettings()
		{
			// When the settings object is null, the three names stay null and SortNum and
			// SortDevice keep their type defaults of 0 and null, whatever the DefaultValue
			// attributes on the properties say.
			m_settings = DB2Settings.Instance.ZOSSettings.CheckDataSettings;
			if(m_settings != null)
			{
				m_errorDDN = m_settings.ErrorOutputTemplate;
				m_sortInputDDN = m_settings.SortInputTemplate;
				m_sortOutputDDN = m_settings.SortOutputTemplate;
				SortNum = m_settings.NumberOfSortDatasets;
				SortDevice = m_settings.DeviceForWorkDatasets;
			}

		}


		//--------------------------------------------------------------------------------------
		[Browsable(false)]
		public CheckDataDatasets( IConnection connection )
		{
			Connection = connection;

			LoadSettings();
		}

		//--------------------------------------------------------------------------------------
		protected override bool PropertyFilter( PropertyDescriptor oProp )
		{
			switch( oProp.Name )
			{
			case "PunchDDN":
				// PunchDDN is kept only for server major version 8 or later; every other property
				// is always kept.
				if( Connection.Version.Major >= 8 )
					return true;
				else
					return false;
			}
			
			return true;
		}

		
		[GlobalizedCategory("\t Check Data Datasets")]
		[GlobalizedName( "Sort input" )]
		[GlobalizedDescription( "Keyword: WORKDDN" )]
		[PropertyEditorType(typeof(TemplateSelectionControl))]
		[Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
		[DefaultValue("SYSUT1")]
		[POrder(1)]
		public string SortInputDDN
		{
			get { return m_sortInputDDN; }
			set { m_sortInputDDN = value; }
		}

		[GlobalizedCategory("\t Check Data Datasets")]
		[GlobalizedName( "Sort output" )]
		[GlobalizedDescription( "Keyword: WORKDDN" )]
		[PropertyEditorType(typeof(TemplateSelectionControl))]
		[Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
		[DefaultValue("SYSUT2")]
		[POrder(2)]
		public string SortOutputDDN
		{
			get { return m_sortOutputDDN; }
			set { m_sortOutputDDN = value; }
		}

		[GlobalizedCategory("\t Check Data Datasets")]
		[GlobalizedName( "Error" )]
		[GlobalizedDescription( "Keyword: ERRDDN" )]
		[PropertyEditorType(typeof(TemplateSelectionControl))]
		[Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
		[DefaultValue("SYSERROR")]
		[POrder(3)]
		public string ErrorDDN
		{
			get { return m_errorDDN; }
			set { m_errorDDN = value; }
		}

		[GlobalizedCategory("\t Check Data Datasets")]
		[GlobalizedName( "SHRLEVEL CHANGE output" )]
		[GlobalizedDescription( "Keyword: PUNCHDDN" )]
		[PropertyEditorType(typeof(TemplateSelectionControl))]
		[Editor( typeof( ModalPropertyEditor ), typeof( UITypeEditor ) )]
		[DefaultValue("SYSPUNCH")]
		[POrder(4)]
		public string PunchDDN{ get; set;}

		/// <summary>
		/// SortNum and SortDevice carry no DefaultValue attribute and get their starting values
		/// only from the settings.
		/// </summary>
		[GlobalizedCategory("\t\t Temporary Sort Datasets")]
		[GlobalizedName( "Number of sort work datasets" )]
		[GlobalizedDescription( "Keyword: SORTNUM" )]
		[POrder(5)]
		public int SortNum{ get; set;}

		[GlobalizedCategory("\t\t Temporary Sort Datasets")]
		[GlobalizedName( "Device for work datasets" )]
		[GlobalizedDescription( "Keyword: SORTDEVT" )]
		[POrder(6)]
		public string SortDevice{ get; set;}



		/// <summary>
		/// XmlIgnore keeps this computed list out of XML serialization.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		
		public ITrl TemplateList
		{
			get
			{
				// A new DatasetTemplateListTrl is built on each read, with CHECKDATATEMPLATES
				// appended directly to the type TRL location and no separator added. Example: a
				// location ending in "/TYPES/" yields "/TYPES/CHECKDATATEMPLATES".
				ITrl tlTrl = Connection.TypeTrl;
				string sTemplateTrlLocation = tlTrl.Location + "CHECKDATATEMPLATES";
				DatasetTemplateListTrl templateList = new DatasetTemplateListTrl( sTemplateTrlLocation, Connection );
				return templateList;
			}
		}

	}
}
