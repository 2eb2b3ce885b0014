/*
 * Lists the server's configuration parameters and turns each row into a ServerConfigurationTrl.
 * Each row joins the current setting with its configured value and the name of its parent group.
 * Init adds the query to the static _listServerConfigurations object that the constructor assigns.
 * CreateTrl reads fourteen columns by position, copies all but the name into a
 * ServerConfigurationData and passes the name separately. EncapsulateData wraps results in an
 * UncachedCache instead of the DBObjectLiveCache used by the other lists.
 */
using System.Text;
namespace Quest.Toad.SAP.Trl.ASE.ServerConfiguration
{
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.Cache;
	using Quest.Toad.Util;

	#region SAP ASE object information
	/// <summary>
	/// Value and the char fields are text, while the numeric settings are ints that CreateTrl
	/// leaves at 0 when a cell is null or not an integer.
	/// </summary>
	public sealed class ServerConfigurationData
	{
		public string Category { get; set; }
		public string Value { get; set; }
		public int Pending { get; set; }
		public int DefaultValue { get; set; }
		public int MinValue { get; set; }
		public int MaxValue { get; set; }
		public int RestartRequired { get; set; }
		public int DisplayLevel { get; set; }
		public int Datatype { get; set; }
		public string CharValue { get; set; }
		public string CharPending { get; set; }
		public bool ReadOnly { get; set; }
		public string Message { get; set; }

		
	}
	#endregion

	/// <summary>
	/// Trl returns list of server configuration items
	/// </summary>
	/// <remarks>Creates a collection of trls for the configuration items of the server</remarks>
	public sealed class ServerConfigurationListTrl : BaseSybaseSqlTrl
	{

		/// <summary>
		/// Constructs a new instance of ServerConfigurationListTrl
		/// </summary>
		/// <param name="conn">database connection</param>
		/// <remarks>Note that the Sql object has already been initialized</remarks>
		public ServerConfigurationListTrl(IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerConfigurationListTrl), null, null, null, null, conn), conn)
		{
			// The static field below is initialized before any instance exists, so its place after
			// the constructor does not matter.
			Sql = _listServerConfigurations;
		}

		private static readonly Sql _listServerConfigurations = new Sql(
				typeof(ServerConfigurationListTrl),
				"Server Configurations",
				"List of server configuration items");

		public static void Init()
		{
			StringBuilder sb = new StringBuilder();
				// restart_req is 1 minus status bit 8, so status 8 gives 0 and status 0 gives 1;
				// readonly is 1 when either the 0x10 or 0x20 bit is set. The configuration file
				// entry shows its character value2 instead of the numeric value. Parents 0 and 1
				// are left out, as are rows whose name equals their group name.
				sb.Append(@"SELECT category = sc2.name,
       name = convert (char (35), sc.name),
       value=case when sc.name = 'configuration file' then 
        scc.value2
       else 
        convert(varchar,scc.value)
       end,
       pending = sc.value,
       default_value = scc.defvalue,
       min_value = scc.minimum_value,
       max_value = scc.maximum_value,
       restart_req = 1 - convert (bit, sc.status & 8),
       disp_level = scc.display_level,
       data_type = scc.datatype,
       char_value = scc.value2,
       char_pending = sc.value2,
       readonly = convert (bit, (scc.status & 0x10) | (scc.status & 0x20)),
       msg =
          (SELECT sm.description
            FROM master.dbo.sysmessages sm
            WHERE sm.error = scc.message_num AND sm.langid = NULL)
            FROM master.dbo.sysconfigures sc, master.dbo.syscurconfigs scc,master.dbo.sysconfigures sc2
            WHERE sc.config = scc.config AND scc.display_level <> NULL and  sc.parent = sc2.config and sc2.name <> convert(char (35), sc.name)
            AND sc.parent not in (1, 0)
            AND sc2.status = 2
        ORDER BY category asc, name asc");
			_listServerConfigurations.Add(
				sb.ToString(),
				"ASE", "11.0.0");
			
		}
        #region BaseTrl overrides

        /// <summary>
        /// Columns are read by index, so this order must follow the SELECT list; inserting a column
        /// in Init shifts every later field.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            #region get object data from sql result

            string _category = string.Empty;
            string name = string.Empty;
            string value = string.Empty;
            int _pending = 0;
            int defaultValue = 0;
            int minValue = 0;
            int maxValue = 0;
            int restartRequired = 0;
            int displayLevel = 0;
            int datatype = 0;
            string charValue = string.Empty;
            string charPending = string.Empty;
            bool readOnly = false;
            string message = string.Empty;

            if (row[0] != null)
                _category = row[0].ToString();

            // The name comes from convert(char(35)), so it may carry trailing blanks, which are
            // passed on untrimmed.
            if (row[1] != null)
                name = row[1].ToString();

            if (row[2] != null)
            {
                value = row[2].ToString();
            }

            if (row[3] != null)
                int.TryParse(row[3].ToString(), out _pending);

            if (row[4] != null)
                int.TryParse(row[4].ToString(), out defaultValue);

            if (row[5] != null)
                int.TryParse(row[5].ToString(), out minValue);

            if (row[6] != null)
                int.TryParse(row[6].ToString(), out maxValue);

            if (row[7] != null)
                int.TryParse(row[7].ToString(), out restartRequired);

            if (row[8] != null)
                int.TryParse(row[8].ToString(), out displayLevel);

            if (row[9] != null)
                int.TryParse(row[9].ToString(), out datatype);

            if (row[10] != null)
                charValue = row[10].ToString();

            if (row[11] != null)
                charPending = row[11].ToString();

            // Unlike the TryParse calls, bool.Parse throws FormatException for any text other than
            // True or False, ignoring case and surrounding whitespace.
            if (row[12] != null)
                readOnly = bool.Parse(row[12].ToString());

            if (row[13] != null)
                message = row[13].ToString();

            #endregion

            #region Initialize the resource object
            ServerConfigurationData configurationData = new ServerConfigurationData
				{
					
					Category = _category,
					Value = value,
					Pending = _pending,
					DefaultValue = defaultValue,
					MinValue = minValue,
					MaxValue = maxValue,
					RestartRequired = restartRequired,
					DisplayLevel = displayLevel,
					Datatype = datatype,
					CharValue = charValue,
					CharPending = charPending,
					ReadOnly = readOnly,
					Message = message
				};
			#endregion
			
			// The name goes to the node separately; every other field travels inside configurationData.
			return new ServerConfigurationTrl( Connection, name, configurationData );
		}

		public override string Description
		{
			get { return Global.GetString("List of server configuration items"); }
		}

		public override string Name
		{
			get { return @Global.GetString("Server Configurations"); }
		}

		/// <summary>
		/// Overridden. We want an uncached list
		/// </summary>
		/// <param name="data">encapsulated object for custom update</param>
		/// <returns>An encapsulation of a DataSource</returns>
		protected override object EncapsulateData(object data)
		{
			return new UncachedCache(this, data);
		}

		#endregion
	}
}
