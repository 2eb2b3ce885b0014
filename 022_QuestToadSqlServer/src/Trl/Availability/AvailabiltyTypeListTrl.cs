/*
 * Top-level availability folder node that shows a monitor control and has a single child, the list
 * of availability groups. The base class receives CreateControl as its control factory, and the
 * constructor fixes the help file, help topic and display name. Its location carries only a type,
 * so every instance for the same connection type gets the same location.
 */
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Exceptions;
using Quest.Toad.SqlServer.Doe.OpExec;
using Quest.Toad.SqlServer.Dov.Availability;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Lst;
using Quest.Toad.SqlServer.Trl;
using Quest.Toad.SqlServer.Trl.Availability;
using Quest.Toad.SqlServer.Trl.Db;
using Quest.Toad.SqlServer.Trl.Security;
using Quest.Toad.SqlServer.Trl.Server;
using Quest.Toad.Trl;
using System;
using System.Windows.Forms;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    public sealed class AvailabiltyTypeListTrl : ShowTrl, ITrlList, ITrlDetail, ITrlObject
    {
        #region Constructor(s)
        public AvailabiltyTypeListTrl(string trl, IConnection conn)
            : base(trl, conn, CreateControl)
        {
            this.HelpFile = "Toad.chm";
            this.HelpTopic = "Database_Browser\\Object_Explorer.htm";
            this.Name = Strings.displayAvailability;
        }
        #endregion Constructor(s)
        #region Static Method(s)
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var ctrl = new AvailabilityMonitor();
            ctrl.Trl = trl;
            return ctrl;
        }

        public static string GetTrlLocation(IConnection connection)
        {
            var location = new TrlParser(connection.TypeTrl) { Type = "AVAILABILITYTYPE" };
            return location.Trl;
        }

        #endregion Static Method(s)
        #region ITrlList member(s)
        #region ITrlDetail Member(s)
        public ITrl DetailTrl(FastRow row)
        {
            // No detail node exists for a row, so callers always get null.
            ITrl dbTrl = null;

            return dbTrl;
        }

        #endregion
        #endregion ITrlList member(s)
        #region ShowTrl member(s)
        public TrlCollection GetTrls()
        {
            // The only child is the group list for this connection.
            var alTrl = new TrlCollection(new ITrl[] { AvailabilityGroupListTrl.GetTrl(Connection) });
            return alTrl;
        }

        public bool SystemObject
        {
            get { return false; }
        }

        /// <summary>
        /// Filtering and display both use the name set in the constructor.
        /// </summary>
        public string FilterName
        {
            get { return Name; }
        }

        public string DisplayName
        {
            get { return Name; }
        }

        #endregion ShowTrl member(s)
    }
}
