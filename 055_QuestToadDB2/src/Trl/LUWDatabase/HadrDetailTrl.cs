/*
 * Shows DB2 HADR status read from SYSIBMADM.SNAPHADR in a HadrDetailViewControl. Init sets one
 * shared statement, used both by this translator and by the ShowListTrl that CreatePropertiesTrl
 * builds. Both of them subscribe PropertiesQueryDone to their QueryDone event. The constructor
 * enables BackgroundProcessing, and Show reuses the previous control when it has the right type.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public class HadrDetailTrl : BaseSqlTrl, ITrlShowCopy, ITrlShowExtended, ITrlHelpTopic
    {
        /// <summary>
        /// Sql msg for properties.
        /// </summary>
        private static Sql _sqlProperties;

        /// <summary>
        /// Initialize SQL statements.
        /// </summary>
        public static void Init()
        {
            // SELECT * makes the column set follow whatever the SNAPHADR view returns on the
            // connected server.
            _sqlProperties = new Sql(typeof(HadrDetailTrl),
                "ShowHADRProperties",
                "Show HADR Properties",
                "SELECT * FROM SYSIBMADM.SNAPHADR",
                "DB2",
                "9");
        }

        public HadrDetailTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sqlProperties;
            Name = DB2Captions.Utilities;
            Description = DB2Captions.Utilities;

            Name = "HADR";
            Description = "HADR";

            BackgroundProcessing = true;

            QueryDone += PropertiesQueryDone;
        }

        /// <summary>
        /// HADR Properties 
        /// </summary>
        /// <param name="uri">Uri</param>
        /// <param name="conn">IConnection</param>
        /// <param name="description">Description</param>
        /// <returns>An instance of ShowListTrl</returns>
        public ITrl CreatePropertiesTrl(string uri, IConnection conn, String description)
        {
            // Builds an independent list translator that shares this class's Sql object and
            // completion handler. It is given the ObjectInfoViewControl factory, the Properties
            // caption, the caller's description and a single empty-string parameter.
            ShowListTrl trl = new ShowListTrl(uri, conn, DB2.Dov.ObjectInfoViewControl.CreateControl, null);
            trl.Sql = _sqlProperties;
            trl.Name = GlobalString.Properties;
            trl.Description = description;
            trl.HelpFile = "TS90.chm";
            trl.Parameters = new object[] { string.Empty };

            trl.QueryDone += PropertiesQueryDone;

            return trl;
        }

        /// <summary>
        /// Callback for browse.
        /// </summary>
        /// <param name="args"></param>
        protected override void Done(object sender, EventArgs args)
        {
            base.Done(sender, args);
        }

        /// <summary>
        /// Handles completion of the properties query.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        public static void PropertiesQueryDone(object sender, EventArgs e)
        {
            // Because the handler is static, this translator and any ShowListTrl from
            // CreatePropertiesTrl can subscribe it without an instance; the table is fetched from
            // whichever sender finished.
            FastTable propertiesTable = TrlUtil.GetDataTable(sender);
        }

        public Control Show(Control previous)
        {
            return this.Show(previous, false);
        }

        public Control Show(Control previous, bool copy)
        {
            // A previous HadrDetailViewControl is reused as it is. Only a newly created control is
            // wrapped in a SimpleExtensible bound to this connection, so a reused control is not
            // wrapped a second time.
            HadrDetailViewControl ctrl = previous as HadrDetailViewControl;
            if (ctrl == null)
            {
                ctrl = new HadrDetailViewControl();
                ContainerControl ext = ctrl;
                if (ext != previous)
                {
                    new SimpleExtensible(ext, this.Connection);
                }
            }
            ctrl.Trl = this;
            return ctrl;
        }

        public string HelpTopic
        {
            // Returns topic "18" only for connections whose Type is "DB2", and null for any other
            // type.
            get { return Connection.Type == "DB2" ? "18" : null; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        Control ITrlShow.Show()
        {
            return this.Show(null);
        }
    }
}
