/*
 * Loads a federated wrapper's definition from catalog data reached through TRL locations.
 * LoadWrapper takes the name from the TRL, then reads the first row under the wrapper's PROPERTIES
 * location to fill in the name, type, version, library and remarks. Finally it adds one
 * DBWrapperOption per row under the wrapper's OPTIONS location. DBWrapperOption is a plain
 * option/setting pair.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DB
{
	/// <summary>
	/// DBWrapper holds the properties and options of a federated wrapper.
	/// </summary>
	[XmlRootAttribute ("Wrapper")]
	public sealed class DBWrapper : DBObject
	{
        public DBWrapper()
        {}

        public DBWrapper(IConnection connection)
        {
            this.Connection = connection;
        }

        #region Property
		public string WrapperName { get; set; }
		public string WrapperType { get; set; }
		public int WrapperVersion { get; set; }
		public string WrapperLibrary { get; set; }
		public string WrapperRemarks { get; set; }
		private List<DBWrapperOption> m_wrapperOptions = new List<DBWrapperOption>();
		public List<DBWrapperOption> WrapperOptions
		{
			get {return m_wrapperOptions;}
			set {m_wrapperOptions = value;}
		}
        #endregion
       
        #region Method
        /// <summary>
        /// Loads the wrapper.
        /// </summary>
        /// <param name="wrapperTrl">The wrapper TRL.</param>
        /// <returns></returns>
		public bool LoadWrapper(WrapperTrl wrapperTrl)
		{
			// Returns true only when there is at least one property row and at least one option
			// row; either table being empty gives false, but properties read before an empty
			// options table stay set.
			bool result = true;
			TrlParser tp = new TrlParser(wrapperTrl);
            // This provisional name from the TRL is replaced by WRAPNAME when a property row
            // exists.
            WrapperName = tp.DatabaseObject;
            Connection = wrapperTrl.Connection;
		
			WrapperPropertyTrl wpTrl = new WrapperPropertyTrl(wrapperTrl.Location + "/PROPERTIES",wrapperTrl.Connection);
			wpTrl.InvalidateCache();		
			FastTable table = wpTrl.FastTable;
			if (table.Rows.Count > 0) 
			{
				FastRow row = table.Rows[0];

				// Only the first property row is used, and TrimEnd removes trailing blanks from
				// the string values. A non-numeric WRAPVERSION makes Convert.ToInt32 throw a
				// FormatException out of this method.
				WrapperName = row["WRAPNAME"].ToString().TrimEnd();
				WrapperType = row["WRAPTYPE"].ToString().TrimEnd();
				WrapperVersion = Convert.ToInt32(row["WRAPVERSION"].ToString());
				WrapperLibrary = row["LIBRARY"].ToString().TrimEnd();
				WrapperRemarks = row["REMARKS"].ToString ().TrimEnd ();

				WrapperOptionsTrl woTrl = new WrapperOptionsTrl(wrapperTrl.Location + "/OPTIONS",wrapperTrl.Connection);
				FastTable table2 = woTrl.FastTable;
				if (table2.Rows.Count > 0) 
				{
					// Options are appended to the existing list, so loading the same object twice
					// yields duplicate entries; option and setting values are not trimmed.
					foreach(FastRow row2 in table2.Rows)
					{
						DBWrapperOption wo = new DBWrapperOption(row2["OPTION"].ToString(),row2["SETTING"].ToString());
						WrapperOptions.Add(wo);
					}
				}
				else
				{
					result = false;
				}
			} 
			else 
			{
				result = false;
			}
			return result;
		}
        #endregion
    }

	/// <summary>
	/// DBWrapperOption is class declaration for a Wrapper Option
	/// </summary>
	public sealed class DBWrapperOption
	{
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild options from XML.
        /// </summary>
        public DBWrapperOption()
        {
            // required!
        }

        public DBWrapperOption(string Option, string Setting)
        {
            this.WrapperOption = Option;
            this.WrapperSetting = Setting;
        }

		public string WrapperOption {get; set;}
		public string WrapperSetting {get; set;}
	}
}
