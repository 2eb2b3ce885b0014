using System.Collections.Generic;

using Quest.FastData;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Java
{
    /// <summary>
    /// Tree node that lists the Java jar files of one database, making one JavaJarTrl per jar name.
    /// </summary>
    public sealed class JavaJarListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType
    {
        #region Instance Variables
        /// <summary>
        /// Filled only by Init; it holds one version entry that applies from 11.0.0 onward.
        /// </summary>
        private static readonly Sql _listJavaJarFiles = new Sql(typeof(JavaJarListTrl), "Java jar list", "A list of Java jar files for a given database");

        #endregion

        #region Constructor

        public JavaJarListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(JavaJarListTrl), database, null, null, null, conn), conn)
        {
            Sql = _listJavaJarFiles;
        }

        #endregion

        #region Base Class Override Methods

        /// <summary>
        /// The database is taken from the parsed trl string and the jar name from column 0. A null
        /// value gives an empty name.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string trl = string.Empty;
            if (row[0] != null)
            {
                trl = row[0].ToString();
            }

            return new JavaJarTrl(Parser.Schema, trl, Connection);
        }

        #endregion

        #region ITrlType Members

        public static void Init()
        {
            // sysjars is not qualified, so the query reads the database of the current connection
            // context.
            _listJavaJarFiles.Add("select jname from sysjars j order by jname asc", "ASE", "11.0.0");
        }

        #endregion

        #region ITrlImages Members
        /// <summary>Gets the image index.</summary>
        /// <value>The image index.</value>
        public int ImageIndex
        {
            get { return (int)MainIcons.Folder; }

        }
        /// <summary>Gets the index of the selected image.</summary>
        /// <value>The index of the selected image.</value>
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }
        /// <summary>Gets the index of the state image.</summary>
        /// <value>The index of the state image.</value>
        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region ITrlType Members

        /// <summary>Gets the description.</summary>
        /// <value>The description.</value>
        public override string Description
        {
            get { return Global.GetString("List of Java jar files"); }
        }

        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return Global.GetString("Jar Files"); }
        }

        /// <summary>Gets a value indicating whether [in schema].</summary>
        /// <value><c>true</c> if [in schema]; otherwise, <c>false</c>.</value>
        public bool InSchema
        {
            // Unlike the login list, jars belong to a database, so this reports true.
            get { return true; }
        }

        /// <summary>Gets the parent description.</summary>
        /// <value>The parent description.</value>
        public string ParentDescription
        {
            get { return null; }
        }

        /// <summary>Gets the sub folder.</summary>
        /// <value>The sub folder.</value>
        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
