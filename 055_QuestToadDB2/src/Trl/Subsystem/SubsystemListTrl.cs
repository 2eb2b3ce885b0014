/*
 * Folder node for the connection's subsystem that supplies a fixed icon, help topic and exactly
 * one child node. GetTrls builds that child, a SubsystemTrl at this node's location plus "/INFO",
 * on the same connection. The type properties report that the folder is not schema-bound and has
 * no parent description or subfolder. It is also excluded from object lists.
 */
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Subsystem
{
	/// <summary>
	/// Tree node that lists the subsystem of the connection.
	/// </summary>
	public sealed class SubsystemListTrl :  Quest.Toad.Trl.BaseTrl, ITrlList, ITrlType, ITrlImages, Quest.Toad.Trl.ITrlHelpTopic, Quest.Toad.Trl.ITrlObjectList
	{
		#region Members

		/// <summary>
		/// Starts at -1 but both constructors end in the one that assigns 888, so a constructed
		/// node always reports 888.
		/// </summary>
		private readonly int imageIndex = -1;

		#endregion

		#region Constructors

        public SubsystemListTrl ( string trl, TrlParser parser, IConnection conn ) : base (trl, conn)
		{ 
			Name = DB2.DB.DB2Captions.Subsystem;
			
			imageIndex = 888;
		}

        /// <summary>
        /// Chains to the parser overload with a freshly parsed path, so the name and image are set
        /// in one place.
        /// </summary>
        public SubsystemListTrl ( string trl, IConnection conn ) : this (trl, new TrlParser(trl), conn)
		{
        }
    
		#endregion

        #region ITrlImages Members

		public int ImageIndex
		{
			get { return imageIndex; }
		}

		public int SelectedImageIndex
		{
			get { return imageIndex; }
		}

		/// <summary>
		/// -1 means no state image for this node.
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}

        #endregion

        #region ITrlType Members

		public bool InSchema
		{
			get { return false; }
		}

        public string ParentDescription
		{
			get { return null; }
		}

        public string SubFolder
        {
            get { return null; }
        }

		#endregion

		#region Methods

		/// <summary>
		/// Creates a new collection on each call, so callers always receive new child node
		/// instances.
		/// </summary>
		public TrlCollection GetTrls()
		{
			TrlCollection trls = new TrlCollection();
			trls.Add(new SubsystemTrl(Location + "/INFO", Connection));
			return trls;
		}
		#endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "94"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

		#endregion

        #region ITrlObjectList Members

        /// <summary>
        /// False keeps this folder out of object lists, while the description is still offered
        /// through ObjectListDescription.
        /// </summary>
        public bool ObjectListInclude
        {
            get { return false; }
        }

        public string ObjectListDescription
        {
            get { return this.Description; }
        }

        #endregion
    }
}
