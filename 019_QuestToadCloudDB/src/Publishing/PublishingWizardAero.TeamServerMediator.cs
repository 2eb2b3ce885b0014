/*
 * Gives the publishing wizard partial class one TeamServerConnectMediator, held in a static field
 * and created when the class is first used.
 */
using System;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Path = System.IO.Path;
using Thread = System.Threading.Thread;

using Quest.Toad;
using Quest.Toad.Publishing;
using Quest.Toad.Parsing;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Controls;
using Quest.Toad.Processing;
using Quest.Toad.Preferences;
using Quest.Toad.Docking;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Profiler;
using Quest.Toad.Files;
using Quest.Toad.ObjectDetails;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Trl;
using Quest.Toad.Compatibility;
using Quest.Toad.SupportBundle;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.CloudDB.Model;
using Quest.Toad.CloudDB.IO;
using Quest.Toad.CloudDB.WCFClient;
using Quest.Toad.Map;
using Quest.Toad.Compatibility.Configuration;
using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.TeamServer;

using Quest.Toad.CloudDB.Query;
using Quest.Toad.Idea;

namespace Quest.Toad.CloudDB.Publishing {
    public partial class PublishingWizardAero : Quest.Toad.Gui.BaseDialogForm, IPublishingWizard, IDisposable {

        /// <summary>
        /// Because the field is static, every PublishingWizardAero instance shares this one
        /// mediator object for the whole process.
        /// </summary>
        private static TeamServerConnectMediator mediatorTS = new TeamServerConnectMediator();
    }
}
