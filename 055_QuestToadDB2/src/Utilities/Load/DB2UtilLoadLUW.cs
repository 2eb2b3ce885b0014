/*
 * Holds the options for a DB2 LUW load of one table. LoadObjectPropertiesLUW is built from a
 * TableTrl and creates its partition, additional and modifier option objects in its constructor,
 * handing the table's Connection to the latter two. The partition options carry globalized
 * category, name and order attributes so a property grid can show them grouped and sorted.
 * LoadPartitionsLUW describes a single partition entry with an include flag.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load
{
	#region LoadObjectPropertiesLUW
	/// <summary>
	/// Top-level load settings. Members marked Browsable(false) are hidden from property grids and
	/// are set from code.
	/// </summary>
	internal class LoadObjectPropertiesLUW : DB2BaseUtilObject
	{
        #region constructors
        /// <summary>
        /// The TableTrl must not be null, because its Connection is read here to build two of the
        /// child option objects. All three child objects are created fresh, so each instance owns
        /// its own option set.
        /// </summary>
        public LoadObjectPropertiesLUW(TableTrl trl)
        {
            TableTrl = trl;
            PartitionProperties = new LoadPartitionPropertiesLUW();
            AdditionalProperties = new LoadAdditionalProperties(trl.Connection);
            ObjectModifiers = new LoadObjectModifiersLUW(trl.Connection);
        }
        #endregion

        #region other props
        [Browsable(false)]
        public TableTrl TableTrl { get; set; }

		[Browsable(false)]
		public bool LoadFromThisClient { get; set; }
        
        [Browsable(false)]
		public System.Collections.ArrayList FileNames { get { return fileNames; } set { fileNames = value; } }
        
        [Browsable(false)]
        public System.Collections.ArrayList LOBPaths { get { return lobPaths; } set { lobPaths = value; } }

		[Browsable(false)]
		public System.Collections.ArrayList XMLPaths { get { return xmlPaths; } set { xmlPaths = value; } }

        /// <summary>
        /// The backing field has no initializer, so an unset instance reports MethodEnum.None
        /// (value 0).
        /// </summary>
        [Browsable(false)]
		public MethodEnum Method { get { return method; } set { method = value; } }
		#endregion

		#region Enums
        /// <summary>
        /// The explicit values 0 to 3 keep None as the enum default, with one member for each of
        /// the L, N and P column-selection methods.
        /// </summary>
        public enum MethodEnum
        {
            [GlobalizedName("None")]
            None = 0,

            [GlobalizedName("Column location (Method L)")]
            MethodL = 1,

            [GlobalizedName("Column names (Method N)")]
            MethodN = 2,

            [GlobalizedName("Field positions (Method P)")]
            MethodP = 3
        }

        #endregion

        #region privates
        private System.Collections.ArrayList fileNames = new System.Collections.ArrayList();
        private MethodEnum method;			
		#endregion

        #region Other fields
        public System.Collections.ArrayList lobPaths = new System.Collections.ArrayList();
        public System.Collections.ArrayList xmlPaths = new System.Collections.ArrayList();

        /// <summary>
        /// Nullable, so null means the partitioning state has not been determined yet, as distinct
        /// from an explicit true or false.
        /// </summary>
        public bool? IsPartitioned;
        /// <summary>
        /// Columns and Partitions are untyped ArrayLists that start empty rather than null, so
        /// callers can add to them without a null check.
        /// </summary>
        public  System.Collections.ArrayList Columns = new System.Collections.ArrayList();
        public  System.Collections.ArrayList Partitions = new System.Collections.ArrayList();
        #endregion
        public LoadPartitionPropertiesLUW PartitionProperties;
        public LoadAdditionalProperties AdditionalProperties ;
        public LoadObjectModifiersLUW ObjectModifiers; 
    }
    #endregion

    #region LoadPartitionPropertiesLUW
	/// <summary>
	/// Partition-related load options for the property grid. The categories " General" and "Files"
	/// group the properties, and PropertyOrder restarts at 1 in each category, so it orders entries
	/// only within their group.
	/// </summary>
	internal class LoadPartitionPropertiesLUW : GlobalizedObject
	{
        #region constructor
        public LoadPartitionPropertiesLUW()
        {
        }
        #endregion

        #region enums
        public enum LoadPartitionModeEnum
        {
            [GlobalizedName("Partition and load")]
	        PartitionAndLoad = 0,

            [GlobalizedName("Partition only")]
	        PartitionOnly = 1,

            [GlobalizedName("Load only")]
	        LoadOnly = 2, 
             
            [GlobalizedName("Load only verify part")]
	        LoadOnlyVerifyPart = 3, 
                
            [GlobalizedName("Analyze")]
	        Analyze = 4
        }

        /// <summary>
        /// Selects which kinds of partition errors are isolated. The field has no initializer, so
        /// it defaults to LoadErrsOnly (0).
        /// </summary>
        public enum IsolatePartsErrsEnum
        {
            [GlobalizedName("Load errors only")]
	        LoadErrsOnly = 0,

            [GlobalizedName("Setup errors only")]
	        SetupErrsOnly =1,

            [GlobalizedName("Setup and load errors")]
	        SetupAndLoadErrs=2,

            [GlobalizedName("No isolation")]
	        NoIsolation=3
        }
        #endregion
        
        #region props
        
        #region General
        /// <summary>
        /// The leading space in " General" makes that category sort ahead of "Files" when
        /// categories are ordered alphabetically.
        /// </summary>
        [GlobalizedCategory(" General")]
        [GlobalizedName("Mode")]
        [PropertyOrder(1)]
        public LoadPartitionModeEnum Mode { get { return mode; } set { mode = value; } }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Maximum number of partitioning agents")]
        [PropertyOrder(2)]
        public int MaxNumPartsAgents {get { return maxNumPartsAgents; } set { maxNumPartsAgents = value; } }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Isolate errors")]
        [PropertyOrder(3)]
        public IsolatePartsErrsEnum IsolatePartsErrs { get { return isolatePartsErrs; } set { isolatePartsErrs = value; } }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Status interval")]
        [PropertyOrder(4)]
        public int StatusInterval {get { return statusInterval; } set { statusInterval = value; } }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Port range from")]
        [PropertyOrder(5)]
        public int PortRangeFrom {get { return portRangeFrom; } set { portRangeFrom = value; } }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Port range to")]
        [PropertyOrder(6)]
        public int PortRangeTo {get { return portRangeTo; } set { portRangeTo = value; } }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Check for data truncation")]
        [PropertyOrder(7)]
        public bool CheckTruncation { get; set; }

        /// <summary>
        /// Auto-property with no initializer, so the trace record count starts at 0.
        /// </summary>
        [GlobalizedCategory(" General")]
        [GlobalizedName("Number of trace records")]
        [PropertyOrder(8)]
        public int Trace { get; set; }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Check for new line character")]
        [PropertyOrder(9)]
        public bool NewLine { get; set; }

        [GlobalizedCategory(" General")]
        [GlobalizedName("Omit distribution map header")]
        [PropertyOrder(10)]
        public bool OmitHeader { get; set; }
        #endregion

        #region Files
        /// <summary>
        /// The file-location strings have no initializers, so each starts as null until the user
        /// sets it.
        /// </summary>
        [GlobalizedCategory("Files")]
        [GlobalizedName("Part file location")]
        [PropertyOrder(1)]
        public string PartFileLocation { get; set; }

        [GlobalizedCategory("Files")]
        [GlobalizedName("Map input")]
        [PropertyOrder(2)]
        public string MapFileInput { get; set; }
        
        [GlobalizedCategory("Files")]
        [GlobalizedName("Map output")]
        [PropertyOrder(3)]
        public string MapFileOutput {get; set; }

        [GlobalizedCategory("Files")]
        [GlobalizedName("Distribution file")]
        [PropertyOrder(4)]
        public string DistFile {get; set; }
        #endregion

        #region privates
        private LoadPartitionModeEnum mode;
		/// <summary>
		/// Defaults apply until the user changes them: 25 partitioning agents, a status interval of
		/// 100, and ports 6000 through 6063. If both bounds are inclusive, that is 64 ports.
		/// </summary>
		private int maxNumPartsAgents = 25;
		private IsolatePartsErrsEnum isolatePartsErrs;
		private int statusInterval = 100;
		private int portRangeFrom = 6000;
		private int portRangeTo = 6063;
        #endregion
        #endregion
    }
    #endregion

    #region LoadPartitionsLUW
    /// <summary>
    /// One partition entry, identified by PartitionNo (0 unless set).
    /// </summary>
    internal class LoadPartitionsLUW
    {
        /// <summary>
        /// Starts as true, so a newly created partition entry is included until it is explicitly
        /// cleared.
        /// </summary>
        private bool include = true;

        public bool Include { get { return include; } set { include = value; } }
        public int PartitionNo { get; set; }

        public LoadPartitionsLUW()
        {
        }
    }
    #endregion
}
