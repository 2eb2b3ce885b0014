/*
 * Provides the shared base for the SAP HANA object editor forms. OnShown and
 * BackgroundExecutionFinished read an optional SAPHanaDoeCustomTagArgs from CustomModeTag: it
 * supplies a callback and a start page when the form opens, and a node to alert once the script
 * has run. ActionType maps the inherited IsCreate, IsCreateLike and IsAlter flags to a single enum
 * value. GetErrorScriptInfo turns entries in ErrorMessageList into ScriptError objects.
 * GetDataFromString decodes and deserializes JSON settings.
 */
using Quest.Toad.VersionControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Components;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.Doe.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe
{
    public class SAPHanaBaseDoeForm : BaseDoeForm
    {
        private System.ComponentModel.IContainer components = null;

        public SAPHanaBaseDoeForm()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Builds the fallback notification shown when script generation fails: two localized
        /// lines, joined by a newline.
        /// </summary>
        protected virtual NotificationInfo GetDefualtError(ObjectActivity activity, ITrl trl)
        {
            var n = new NotificationInfo(activity, trl);

            n.Append(Global.GetString("-- Errors encountered generating script"));
            n.Append("\n");
            n.Append(Global.GetString("-- Select items in the error list to the left"));

            return n;
        }

        /// <summary>
        /// Looked up by PropertyName in GetErrorScriptInfo, so it must be assigned before that
        /// method runs, because FirstOrDefault throws on a null source.
        /// </summary>
        protected IEnumerable<Quest.Toad.SAPHana.Doe.Base.ErrorInfo> ErrorMessageList { get; set; }

        /// <summary>
        /// Uses only the first entry whose PropertyName matches. It returns null when nothing
        /// matches, so callers can treat null as "no error for this property". The errorScripType
        /// argument is not read.
        /// </summary>
        protected virtual ScriptError GetErrorScriptInfo(string propertyName, Type errorScripType, Quest.Toad.Doe.Base.DoePageControl page, Control errorControl)
        {
            Quest.Toad.SAPHana.Doe.Base.ErrorInfo message = this.ErrorMessageList.FirstOrDefault(w => w.PropertyName == propertyName);

            if (message != null)
            {
                ScriptError s = new ScriptError(message.Title, message.Message, page, errorControl, null);
                return s;
            }

            return null;
        }

        /// <summary>
        /// A null or empty string gives a fresh default T instead of an exception. Otherwise the
        /// text is first passed through TrlParser.Decode and the result is deserialized as JSON.
        /// </summary>
        public static T GetDataFromString<T>(string str) where T : new()
        {
            if (!string.IsNullOrEmpty(str))
            {
                var serializer = new JavaScriptSerializer();
                return serializer.Deserialize<T>(TrlParser.Decode(str));
            }
            return new T();
        }
        public override ITrl Trl
        {
            get
            {
                return base.Trl;
            }
            set
            {
                base.Trl = value;
            }
        }
        /// <summary>
        /// The custom callback runs after the base form is shown but before PageIndex is applied.
        /// This means the callback cannot decide the starting page: PageIndexInitial always
        /// replaces any page it selects.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SAPHanaDoeCustomTagArgs custom = this.CustomModeTag as SAPHanaDoeCustomTagArgs;
            if (custom != null)
            {
                if (custom.OnShownAction != null)
                {
                    custom.OnShownAction(this);
                }
                this.PageIndex = custom.PageIndexInitial;
            }
        }

        public void SetTrl(ITrl trl)
        {
            this.Trl = trl;
        }

        public void SetCreateAction(bool b)
        {
            this.IsCreate = b;
        }

        /// <summary>
        /// Chooses CREATE, ALTER or REFRESH from the form flags, checked in that order, for the
        /// alert on TrlToRefresh. In alter mode a second ALTER alert is also sent for the form's
        /// own Trl with a null sender. So an alter with a refresh target raises two alerts.
        /// </summary>
        protected override void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
        {
            base.BackgroundExecutionFinished(sender, e);
            var custom = this.CustomModeTag as SAPHanaDoeCustomTagArgs;
            if (custom != null && custom.TrlToRefresh != null)
            {
                ObjectActivity activity;
                if (this.IsCreate)
                    activity = ObjectActivity.CREATE;
                else if (this.IsAlter)
                    activity = ObjectActivity.ALTER;
                else
                    activity = ObjectActivity.REFRESH;
                NotificationManager.DBObjectAlert(this, custom.TrlToRefresh, activity);
            }
            if (this.IsAlter)
                NotificationManager.DBObjectAlert(null, this.Trl, ObjectActivity.ALTER);
        }

        /// <summary>
        /// Passes its arguments straight through to GetConnection.
        /// </summary>
        private static void GetConnectionAndCheckManager(object sender, ITrl[] trls, out IConnection connection, out RepositoryManager repositoryManager)
        {
            GetConnection(sender, trls, out connection, out repositoryManager);
        }

        /// <summary>
        /// With at least one trl, only the first is used, and a null first trl leaves both outputs
        /// null. With an empty array, the sender must be an ObjectPaletteControl with a connection.
        /// The path is then built from TypeTrlPath plus "TABLE/" plus the current schema; for
        /// example, schema S1 gives TypeTrlPath followed by "TABLE/S1".
        /// </summary>
        private static void GetConnection(object sender, ITrl[] trls, out IConnection connection, out RepositoryManager repositoryManager)
        {
            connection = null;
            repositoryManager = null;
            if (trls.Length > 0)
            {
                if (trls[0] != null)
                {
                    repositoryManager = RepositoryManager.GetManager(trls[0], true);
                    connection = trls[0].Connection;
                }
            }
            else
            {
                ObjectPaletteControl opc = sender as ObjectPaletteControl;
                if (opc != null && opc.Connection != null)
                {
                    string path = opc.Connection.TypeTrlPath + "TABLE/" + opc.CurrentSchema;
                    BaseTrl trl = new BaseTrl(path, opc.Connection);
                    repositoryManager = RepositoryManager.GetManager(trl, true);
                    connection = ((ObjectPaletteControl)sender).Connection;
                }
            }
        }

        /// <summary>
        /// The getter checks CreateLike before Alter and Alter before Create, and returns Create
        /// when no flag is set. For example, if both IsCreateLike and IsAlter are true, it returns
        /// CreateLike. The setter never writes IsAlter; Alter only clears the two create flags.
        /// </summary>
        public EnumActionType ActionType
        {
            get
            {
                if (this.IsCreateLike)
                    return EnumActionType.CreateLike;
                else if (this.IsAlter)
                    return EnumActionType.Alter;
                else if (this.IsCreate)
                    return EnumActionType.Create;
                return EnumActionType.Create;
            }
            set
            {
                switch (value)
                {
                    case EnumActionType.Alter:
                        this.IsCreate = false;
                        this.IsCreateLike = false;
                        break;
                    case EnumActionType.Create:
                        this.IsCreateLike = false;
                        this.IsCreate = true;
                        break;
                    case EnumActionType.CreateLike:
                        this.IsCreateLike = true;
                        this.IsCreate = false;
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Sets the default client size of 624x429 with a 300x200 minimum and links the form to its
        /// help topic.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // SAPHanaBaseDoeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "SAPHanaBaseDoeForm";
            this.Text = "SAPHanaBaseDoeForm";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
