/*
 * Represents one tablespace whose name is taken from the Schema part of its location. It has no
 * child nodes, belongs to no schema and uses the tablespace image.
 */
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Tablespace
{
    public class TablespaceTrl : ShowTrl, ITrlList, ITrlType, ITrlImages
    {

        public TablespaceTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser p = new TrlParser(trl);
            // Example: a location whose Schema part is USERS gives the description "Tablespace
            // USERS".
            Description = Global.GetString("Tablespace {0}", p.Schema);
        }

        #region ITrlList Members

        /// <summary>
        /// A new empty collection is returned on each call, so callers always get a list with no
        /// children instead of null.
        /// </summary>
        public TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
           
            return trls;
        }

        #endregion
        #region ITrlType Members

        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Virtual so that derived tablespace nodes can supply a parent description; here it is
        /// none.
        /// </summary>
        public virtual string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        #endregion
        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)TrlImages.Tablespace;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return (int)StateImages.None;
            }
        }


        #endregion
    }
}
