/*
 * Tree node for the database list, with exactly one child: an LUWDatabaseTrl at Location +
 * "/INFO". It is kept out of schemas and object lists, and its image index, help file and help
 * topic are fixed values.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Parameters;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    /// <summary>
    /// Summary description for DatabaseTrl.
    /// </summary>
    public sealed class LUWDatabaseListTrl : BaseTrl, ITrlList, ITrlType, ITrlImages, ITrlHelpTopic, ITrlObjectList
    {
        /// <summary>
        /// The -1 initializer is replaced with 206 by the constructor that every instance runs.
        /// </summary>
        private readonly int imageIndex = -1;

        public LUWDatabaseListTrl(string trl, TrlParser parser, IConnection conn)
          : base(trl, conn)
        {
            Name = DB2Captions.Database;
            imageIndex = 206;
        }

        /// <summary>
        /// Builds a parser from the path and delegates; the parser argument is not read by the
        /// other constructor.
        /// </summary>
        public LUWDatabaseListTrl(string trl, IConnection conn)
          : this(trl, new TrlParser(trl), conn)
        { }

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlList Members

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

        /// <summary>
        /// The only child is the database node itself.
        /// </summary>
        public TrlCollection GetTrls()
        {
            return new TrlCollection(new LUWDatabaseTrl(Location + "/INFO", Connection));
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "Databases\\Database.htm"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion

        #region ITrlObjectList Members

        public bool ObjectListInclude
        {
            get { return false; }
        }

        public string ObjectListDescription
        {
            get { return Description; }
        }

        #endregion
    }
}
