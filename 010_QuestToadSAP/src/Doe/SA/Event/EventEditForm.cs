/*
 * Edits a single database event: it loads the name, enabled flag, remarks, handler body and, on
 * alter, the existing schedules into its pages, and GetScript turns them back into event DDL.
 * Initialize reads Trl and Trl.Connection, wires them into the schedule control and the editor,
 * and then branches on mode: a plain create seeds a BEGIN/END template, while create-like and
 * alter load from the existing event. GetScript checks the name first and returns only error
 * notices if that fails. Otherwise alter emits a drop followed by a create, and create emits only
 * the create. In the "DOESchedule" custom mode, Initialize stops after the wiring, Execute
 * validates and closes with OK, and ReceiveSql wraps a supplied script into an execute-immediate
 * handler body.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAP.Doe.SA.Event;

/// <summary>
///     Summary description for EventEditForm.
/// </summary>
public class EventEditForm : SybaseBaseDoeForm
{
    private DoePageControl doeComments;
    private DoePageControl doeGeneral;
    private DoePageControl doeScript;
    private TextEdit teEventName;
    private LabelControl labelControl1;

    private CheckEdit ceEnabled;
    private EditorControl eventEditControl;
    private MemoEdit mComments;
    private IContainer components;
    /// <summary>
    /// Remarks as loaded in Initialize, kept so GetScript can compare them with the edited text; it
    /// stays empty unless non-empty remarks were read.
    /// </summary>
    private string _originalComments = string.Empty;
    private DoePageControl doePageControlSchedules;
    private EventSpecificSchedulesControl eventSpecificScheduleControl;

    public EventEditForm()
    {
        InitializeComponent();
        DatabaseType = Global.GetString("Event");
    }

    /// <summary>
    /// The only rule checked is a non-empty name. The error carries the general page and the name
    /// box so that selecting it in the error list can point back to the field.
    /// </summary>
    private void CheckForErrors(ScriptInfo script)
    {
        if (string.IsNullOrEmpty(teEventName.Text))
        {
            var scriptError = new ScriptError(Global.GetString("Missing Event Name"),
                Global.GetString("You need to enter a event name"), doeGeneral, teEventName, null);
            script.Errors.Add(scriptError);
        }
    }

    protected override void Initialize()
    {
        base.Initialize();

        eventSpecificScheduleControl.Trl = Trl;
        eventSpecificScheduleControl.Connetion = Trl.Connection;
        eventSpecificScheduleControl.IsAlter = IsAlter;
        eventEditControl.Connection = Trl.Connection;

        FormClosing += OnClosing;

        // In DOESchedule mode the method returns here, so the name, body, enabled flag and remarks
        // are not loaded from Trl.
        if (CustomModeTag != null && CustomModeTag.ToString().Equals("DOESchedule")) return;

        if (!IsAlter && !IsCreateLike)
        {
            eventEditControl.ReceiveSql("BEGIN\n" +
                                        "	/* Type the event statements here */\n" +
                                        "END");

            return;
        }

        // Create-like copies the name with a suffix, though this is cleared again at the end.
        // Alter locks the name because the same name is used for both the drop and the recreate.
        if (IsCreateLike)
        {
            teEventName.Text = Trl.Name + Global.GetString("_Copy");
        }
        else
        {
            teEventName.Text = Trl.Name;
            teEventName.Enabled = false;
        }

        if (IsAlter)
        {
            // The schedules page is hidden on alter, but the schedules are still loaded into the
            // control, and its Script is appended in GetScript.
            doePageControlSchedules.ShowPage = false;

            // add scheduler
            var scheduleTrl = (SybaseShowTrl)ScheduleTab.CreateTrl(Trl, Connection);
            var eventFastTable = scheduleTrl.FastTable;

            var trlCollection = new TrlCollection();
            // Each row of the schedule listing becomes one ScheduleTrl.
            foreach (FastRow fastRow in eventFastTable.Rows)
            {
                var trl = ScheduleTab.CreateScheduleTrl(Trl, fastRow);
                trlCollection.Add(trl);
            }

            // Add to control
            foreach (var trl in trlCollection)
                eventSpecificScheduleControl.AddSchedule((ScheduleTrl)trl);
        }

        eventEditControl.ReceiveSql(((EventTrl)Trl).GetRunningScript());

        var evinfoTrl = (ShowTrl)EventInfoTab.CreateTrl((EventTrl)Trl, Trl.Connection);

        var fastTable = (FastTable)evinfoTrl.Data;

        // Values are used only when exactly one info row comes back. An enabled value of "Y" in
        // any case checks the box, and any other non-null value clears it. DBNull leaves the box
        // as it was.
        if (fastTable != null && fastTable.Rows.Count == 1)
        {
            if (fastTable.Rows[0]["enabled"] != DBNull.Value)
            {
                var strEnabled = (string)fastTable.Rows[0]["enabled"];

                if (strEnabled != null && strEnabled.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
                    ceEnabled.Checked = true;
                else
                    ceEnabled.Checked = false;
            }

            if (fastTable.Rows[0]["remarks"] != DBNull.Value)
            {
                var strRemarks = (string)fastTable.Rows[0]["remarks"];
                if (!string.IsNullOrEmpty(strRemarks))
                    _originalComments = mComments.Text = strRemarks;
            }
        }

        // Create-like ends with an empty name, so CheckForErrors flags it until the user types a
        // new one.
        if (IsCreateLike) teEventName.Text = string.Empty;
    }

    protected override bool HandleType(ITrl trl)
    {
        return trl is EventTrl;
    }

    public override ScriptInfo GetScript()
    {
        var scriptInfo = new ScriptInfo();

        CheckForErrors(scriptInfo);

        var notificationInfo = new NotificationInfo(ObjectActivity.Create, Trl);

        // When there are errors, only the error notice is returned and no SQL is built.
        if (scriptInfo.Errors.Count > 0)
        {
            notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
            notificationInfo.Append("\n");
            notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
            scriptInfo.NotificationInfo.Add(notificationInfo);

            return scriptInfo;
        }

        var sqlBuilder = new AseSqlBuilder(Connection);
        sqlBuilder.Batch = false;

        if (IsAlter)
        {
            // Alter recreates the event: it drops it and then emits a full create with the
            // handler, comment and schedules.
            sqlBuilder.AppendLine(string.Format("Drop Event IF EXISTS \"{0}\" ; ", teEventName.Text));

            sqlBuilder.Append(string.Format("Create Event \"{0}\" ", teEventName.Text));


            var evinfoTrl = (ShowTrl)EventInfoTab.CreateTrl(Trl,
                Trl.Connection);

            var fastTable = (FastTable)evinfoTrl.Data;
            var strEnabled = "N";

            if (fastTable.Rows.Count > 0)
                strEnabled = fastTable.Rows[0]["enabled"].ToString();

            // Checked with a stored value of exactly "N" gives "enable". Checked with any other
            // stored value gives nothing. Unchecked gives "disable". For example, stored "Y" and
            // unchecked writes "disable". With no info rows the stored value defaults to "N".
            sqlBuilder.AppendLine(ceEnabled.Checked ? strEnabled == "N" ? "enable" : "" : "disable");

            // The handler body is always written on alter, since the event is recreated.
            if (IsAlter || IsCreate || IsCreateLike)
            {
                sqlBuilder.AppendLine("Handler");
                sqlBuilder.AppendLine(eventEditControl.SendSql());
            }


            // This terminates the create statement, so the comment and schedule statements follow
            // as separate statements.
            sqlBuilder.AppendLine(";");

            // On alter the event is recreated, so any non-empty comment is written again;
            // single quotes are doubled so the text stays inside the literal.
            if (IsCreate && !string.IsNullOrEmpty(mComments.Text) ||
                IsAlter && !string.IsNullOrEmpty(mComments.Text))
                sqlBuilder.AppendLine(string.Format("Comment on Event \"{0}\" is '{1}';", teEventName.Text,
                    (mComments.Text ?? string.Empty).Replace("'", "''")));

            // The schedule statements come after the create, since they refer to the event by
            // name.
            sqlBuilder.AppendLine(eventSpecificScheduleControl.Script);
        }
        else if (IsCreate || IsCreateLike)
        {
            // In this branch the schedule script sits between the create line and the enable
            // clause, ahead of the handler.
            sqlBuilder.Append(string.Format("Create Event \"{0}\" ", teEventName.Text));
            sqlBuilder.AppendLine("");

            sqlBuilder.AppendLine(eventSpecificScheduleControl.Script);
            var evinfoTrl = (ShowTrl)EventInfoTab.CreateTrl(Trl,
                Trl.Connection);

            var fastTable = (FastTable)evinfoTrl.Data;
            var s = "N";

            if (fastTable.Rows.Count > 0) s = fastTable.Rows[0]["enabled"].ToString();

            sqlBuilder.AppendLine(ceEnabled.Checked ? s == "N" ? "enable" : "" : "disable");

            if (IsAlter && eventEditControl.IsModified || IsCreate || IsCreateLike)
            {
                sqlBuilder.AppendLine("Handler");
                sqlBuilder.AppendLine(eventEditControl.SendSql());
            }


            sqlBuilder.AppendLine(";");

            if (IsCreate && !string.IsNullOrEmpty(mComments.Text) ||
                IsAlter && !_originalComments.Equals(mComments.Text))
                sqlBuilder.AppendLine(string.Format("Comment on Event \"{0}\" is '{1}';", teEventName.Text,
                    (mComments.Text ?? string.Empty).Replace("'", "''")));
        }

        notificationInfo.Append(sqlBuilder.ToString());
        scriptInfo.NotificationInfo.Add(notificationInfo);

        return scriptInfo;
    }

    /// <summary>
    /// Outside DOESchedule mode the base behaviour runs. In that mode the form closes with OK only
    /// when CheckErrors accepts the script. False is returned on both paths, so the base execution
    /// does not run.
    /// </summary>
    public override bool Execute()
    {
        if (CustomModeTag == null || !CustomModeTag.Equals("DOESchedule")) return base.Execute();

        if (CheckErrors(GetScript()))
        {
            DialogResult = DialogResult.OK; // for gateway control
            Close();
            return false;
        }

        return false;
    }

    /// <summary>
    /// Lets the schedule control release its state through ClearUp whenever the form closes.
    /// </summary>
    private void OnClosing(object sender, FormClosingEventArgs e)
    {
        eventSpecificScheduleControl.ClearUp();
    }

    /// <summary>
    /// Exposes the protected Initialize so that outside code can trigger loading after setting up
    /// the form.
    /// </summary>
    public void ExternalInitialize()
    {
        Initialize();
    }

    public void ReceiveSql(ScriptInfo si)
    {
        // for gateway control
        if (Trl.Connection.Provider is IQProvider || Trl.Connection.Provider is SQLAnywhereProvider)
            if (CustomModeTag != null && CustomModeTag.Equals("DOESchedule"))
            {
                var line1 = "declare @sqlString varchar(1000);";
                var line2 = "set @sqlString = '" + Convert.ToString(si).Replace("'", "''") + "';";

                var line3 = "execute immediate with result set on @sqlString;";

                var actionBuilder = new StringBuilder();
                actionBuilder.AppendLine(line1);
                actionBuilder.AppendLine(line2);
                actionBuilder.AppendLine(line3);

                eventEditControl.ReceiveSql(string.Format("BEGIN\n{0}\n" + "END", actionBuilder.ToString()));
            }
    }

    /// <summary>
    /// Sets the name box directly, even when Initialize has disabled it for alter.
    /// </summary>
    public void SetEventName(string eventName)
    {
        teEventName.Text = eventName;
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only components created by the designer container are disposed here; everything else is
        // handled by the base.
        if (disposing)
            if (components != null)
                components.Dispose();

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(EventEditForm));
        this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
        this.ceEnabled = new DevExpress.XtraEditors.CheckEdit();
        this.teEventName = new DevExpress.XtraEditors.TextEdit();
        this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
        this.doeScript = new Quest.Toad.Doe.Base.DoePageControl();
        this.eventEditControl = new Quest.Toad.Editor.EditorControl();
        this.doeComments = new Quest.Toad.Doe.Base.DoePageControl();
        this.mComments = new DevExpress.XtraEditors.MemoEdit();
        this.doePageControlSchedules = new Quest.Toad.Doe.Base.DoePageControl();
        this.eventSpecificScheduleControl = new Quest.Toad.SAP.Doe.SA.Event.EventSpecificSchedulesControl();
        this.doeGeneral.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ceEnabled.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.teEventName.Properties)).BeginInit();
        this.doeScript.SuspendLayout();
        this.doeComments.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mComments.Properties)).BeginInit();
        this.doePageControlSchedules.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // globalImageListManager
        // 
        this.globalImageListManager.SetGlobalImages(this.toolTip, null);
        // 
        // doeGeneral
        // 
        this.doeGeneral.Controls.Add(this.ceEnabled);
        this.doeGeneral.Controls.Add(this.teEventName);
        this.doeGeneral.Controls.Add(this.labelControl1);
        resources.ApplyResources(this.doeGeneral, "doeGeneral");
        this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
        this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
        this.doeGeneral.ImageIndex = 44;
        this.doeGeneral.Name = "doeGeneral";
        this.doeGeneral.ShowLabel = false;
        this.doeGeneral.ShowPage = true;
        // 
        // ceEnabled
        // 
        resources.ApplyResources(this.ceEnabled, "ceEnabled");
        this.helpTopicProvider.SetHelpFile(this.ceEnabled, "");
        this.helpTopicProvider.SetHelpTopic(this.ceEnabled, "");
        this.ceEnabled.Name = "ceEnabled";
        this.ceEnabled.Properties.Caption = resources.GetString("ceEnabled.Properties.Caption");
        // 
        // teEventName
        // 
        resources.ApplyResources(this.teEventName, "teEventName");
        this.helpTopicProvider.SetHelpFile(this.teEventName, "");
        this.helpTopicProvider.SetHelpTopic(this.teEventName, "");
        this.teEventName.Name = "teEventName";
        // 
        // labelControl1
        // 
        this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
        this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
        resources.ApplyResources(this.labelControl1, "labelControl1");
        this.labelControl1.Name = "labelControl1";
        // 
        // doeScript
        // 
        this.doeScript.Controls.Add(this.eventEditControl);
        resources.ApplyResources(this.doeScript, "doeScript");
        this.helpTopicProvider.SetHelpFile(this.doeScript, "");
        this.helpTopicProvider.SetHelpTopic(this.doeScript, "");
        this.doeScript.ImageIndex = 44;
        this.doeScript.Name = "doeScript";
        this.doeScript.ShowLabel = false;
        this.doeScript.ShowPage = true;
        // 
        // eventEditControl
        // 
        this.eventEditControl.AllowDrop = true;
        this.eventEditControl.AutoList = true;
        resources.ApplyResources(this.eventEditControl, "eventEditControl");
        this.eventEditControl.EditorForm = null;
        this.eventEditControl.Encoding = null;
        this.helpTopicProvider.SetHelpFile(this.eventEditControl, "");
        this.helpTopicProvider.SetHelpTopic(this.eventEditControl, "");
        this.eventEditControl.HighlightDateRangeLabels = false;
        this.eventEditControl.HighPerformanceMode = false;
        this.eventEditControl.Name = "eventEditControl";
        this.eventEditControl.ReadOnly = false;
        // 
        // doeComments
        // 
        this.doeComments.Controls.Add(this.mComments);
        resources.ApplyResources(this.doeComments, "doeComments");
        this.helpTopicProvider.SetHelpFile(this.doeComments, "");
        this.helpTopicProvider.SetHelpTopic(this.doeComments, "");
        this.doeComments.ImageIndex = 44;
        this.doeComments.Name = "doeComments";
        this.doeComments.ShowLabel = false;
        this.doeComments.ShowPage = true;
        // 
        // mComments
        // 
        resources.ApplyResources(this.mComments, "mComments");
        this.helpTopicProvider.SetHelpFile(this.mComments, "");
        this.helpTopicProvider.SetHelpTopic(this.mComments, "");
        this.mComments.Name = "mComments";
        // 
        // doePageControlSchedules
        // 
        this.doePageControlSchedules.Controls.Add(this.eventSpecificScheduleControl);
        resources.ApplyResources(this.doePageControlSchedules, "doePageControlSchedules");
        this.helpTopicProvider.SetHelpFile(this.doePageControlSchedules, "");
        this.helpTopicProvider.SetHelpTopic(this.doePageControlSchedules, "");
        this.doePageControlSchedules.ImageIndex = 44;
        this.doePageControlSchedules.Name = "doePageControlSchedules";
        this.doePageControlSchedules.ShowLabel = false;
        this.doePageControlSchedules.ShowPage = true;
        // 
        // eventSpecificScheduleControl
        // 
        this.eventSpecificScheduleControl.Connetion = null;
        resources.ApplyResources(this.eventSpecificScheduleControl, "eventSpecificScheduleControl");
        this.eventSpecificScheduleControl.EventName = null;
        this.helpTopicProvider.SetHelpFile(this.eventSpecificScheduleControl, "");
        this.helpTopicProvider.SetHelpTopic(this.eventSpecificScheduleControl, "");
        this.eventSpecificScheduleControl.Name = "eventSpecificScheduleControl";
        this.eventSpecificScheduleControl.Trl = null;
        // 
        // EventEditForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.doePageControlSchedules);
        this.Controls.Add(this.doeGeneral);
        this.Controls.Add(this.doeScript);
        this.Controls.Add(this.doeComments);
        this.helpTopicProvider.SetHelpFile(this, "toad.chm");
        this.helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Navigate_Object_Editors.htm");
        this.Name = "EventEditForm";
        this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doePageControlSchedules,
            this.doeScript,
            this.doeComments});
        this.ShowSqlPage = true;
        this.Controls.SetChildIndex(this.doeComments, 0);
        this.Controls.SetChildIndex(this.doeScript, 0);
        this.Controls.SetChildIndex(this.doeGeneral, 0);
        this.Controls.SetChildIndex(this.doePageControlSchedules, 0);
        this.doeGeneral.ResumeLayout(false);
        this.doeGeneral.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ceEnabled.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.teEventName.Properties)).EndInit();
        this.doeScript.ResumeLayout(false);
        this.doeComments.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mComments.Properties)).EndInit();
        this.doePageControlSchedules.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion
}
