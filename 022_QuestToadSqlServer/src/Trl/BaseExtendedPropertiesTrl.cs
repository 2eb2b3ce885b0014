/*
 * Shows the extended properties of a database object or of a schema-level object in a grid and
 * exposes them as a name-to-value dictionary. The constructor picks two or three SqlParameters
 * depending on whether the parser carries an owner. It also subscribes to QueryDone, after which
 * the grid captions are localized and the dictionary is rebuilt. ExtendedProperties loads the
 * dictionary lazily if no query has finished yet.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;

using Quest.FastData;
using Quest.Toad.Db;

using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.SqlServer.Common;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Summary description for BaseExtendedProperties.
    /// </summary>
    public class BaseExtendedPropertiesTrl : ShowTrl, ITrlWithDatabaseAsSchema
    {
        private Dictionary<string, object> extendedProperties;

        public BaseExtendedPropertiesTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base( trl, conn, new ShowTrlCallback( CreateControl ) )
        {
            Name = Strings.displayExtProperties;

            // different for db objects and schema objects (user, roll, etc..)
            if ((Parser.Extra != null) && (Parser.Extra.Length > 1) && (Parser.Extra[1] != string.Empty))
            {
                Parameters = new object[] {
				new SqlParameter("@DatabaseName", Parser.Schema ),
				new SqlParameter("@Name", Parser.DatabaseObject ),
				new SqlParameter("@Owner", Parser.Extra[1] ) };
            }
            else
            {
                Parameters = new object[] {
				new SqlParameter("@DatabaseName", Parser.Schema ),
				new SqlParameter("@Name", Parser.DatabaseObject ) };
            }

            this.QueryDone += new EventHandler(QueryDone_EventHandler);
        }

        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            FastTable dt = FastTable;
            if (dt != null)
            {
                FastUtil.RenameCaption(dt, "Name", Quest.Toad.Util.Global.GetString("Name"));
                FastUtil.RenameCaption(dt, "Value", Quest.Toad.Util.Global.GetString("Value"));
                getExtendedProperties();
            }
        }

        private void getExtendedProperties()
        {
            ReadData();

            // The dictionary is replaced, not merged, on every call.
            extendedProperties = new Dictionary<string, object>();
            foreach (FastRow row in FastTable.Rows)
            {
                // Column 0 is cast to the property name and column 1 is the value; a repeated name
                // makes Dictionary.Add throw.
                extendedProperties.Add((string)row[0], row[1]);
            }
        }

        public Dictionary<string, object> ExtendedProperties
        {
            get
            {
                if (extendedProperties == null)
                {
                    getExtendedProperties();
                }
                return extendedProperties;
            }
        }
        // ITrlShow Members
        //========================
        #region ITrlShow Members

        public static Control CreateControl( ShowTrl trl, Control oldControl )
        {
            // CheckControl decides whether oldControl can be reused; the Trl is assigned
            // afterwards in either case.
            BaseGridViewControl uc = BaseGridViewControl.CheckControl(trl, oldControl, null);

            uc.Trl = trl;
            return uc;
        }

        #endregion

    }
}
