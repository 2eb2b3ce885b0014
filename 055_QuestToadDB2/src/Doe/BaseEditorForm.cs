/*
 * Provides a base Windows Forms editor dialog for DB2 objects. It tracks one connection, puts that
 * connection's user and database in its caption, and runs DDL scripts as a single
 * commit-or-rollback unit. Outside design mode the constructor subscribes the form to
 * NotificationManager and Dispose unsubscribes it, so connection notifications reach the handlers
 * here. When the form's own connection closes, the form disposes itself. Static helpers resolve
 * the connection, schema and object name for an action sender, and double-quote names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.DB2.Doe
{
  public class BaseEditorForm : BaseDialogForm, IConnectionEventSink
  {
    /// <summary>Name as shown in the editor (see DB2BaseDoeForm.NameToUI).</summary>
    public static string NameToUI(string name) { return DB2BaseDoeForm.NameToUI(name); }

    /// <summary>Name as the model holds it (see DB2BaseDoeForm.NameToModel).</summary>
    public static string NameToModel(string text) { return DB2BaseDoeForm.NameToModel(text); }

    /// <summary>
    /// Current connection; change it only through Connection so that ConnectionChanged fires.
    /// </summary>
    private IConnection m_connection;
    private bool m_commitInDDL = true;
    /// <summary>
    /// Key under which ConnectionChanged handlers are stored in the component's Events list; it is
    /// static, so all instances share one key.
    /// </summary>
    private static readonly object connectionChangedEvent = new object();

    public BaseEditorForm()
    {
      this.InitializeComponent();
      this.UseDefaultIcon = false;
      // Skipped in the designer so that design-time instances never join the notification list.
      if (!Global.InDesignMode)
        NotificationManager.AddSubscriber(this);
      this.Enabled = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (!Global.InDesignMode)
          NotificationManager.RemoveSubscriber(this);
        this.Load -= new EventHandler(this.BaseEditorForm_Load);
      }
      base.Dispose(disposing);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual IConnection Connection
    {
      get
      {
        return this.m_connection;
      }
      set
      {
        // Assigning the same instance does nothing, so no event fires.
        if (this.m_connection == value)
          return;
        this.m_connection = value;
        // Handlers are looked up in Events by key; if none are attached, the setter ends after
        // storing the value.
        ConnectionChangedEventHandler connectionChangedEventHandler = (ConnectionChangedEventHandler) this.Events[BaseEditorForm.connectionChangedEvent];
        if (connectionChangedEventHandler == null)
          return;
        connectionChangedEventHandler((object) this, new ConnectionEventArgs(this.m_connection));
      }
    }

    [Browsable(true)]
    public virtual bool CommitInDDL
    {
      get
      {
        return this.m_commitInDDL;
      }
      set
      {
        this.m_commitInDDL = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    protected virtual string FormHelpTopic
    {
      get
      {
        // Help topic and help file are kept on helpTopicProvider, with this form as the key
        // control.
        return helpTopicProvider.GetHelpTopic((Control) this);
      }
      set
      {
        helpTopicProvider.SetHelpTopic((Control) this, value);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    protected virtual string FormHelpFile
    {
      get
      {
        return helpTopicProvider.GetHelpFile((Control) this);
      }
      set
      {
        helpTopicProvider.SetHelpFile((Control) this, value);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ObjectName { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ObjectSchema { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public BaseEditorForm.EditorModes EditorMode { get; set; }

    /// <summary>
    /// The connection comes from the sender when it is an IConnectionControl, otherwise from the
    /// global current connection. Schema and object name come from the sender's context TRL when it
    /// offers one. Otherwise the schema comes from its local schema context, and failing that from
    /// the connection's default schema. objectName stays empty unless the TRL path is taken.
    /// </summary>
    public static IConnection GetActionConnection(object sender, out string schema, out string objectName)
    {
      IConnection connection = (IConnection) null;
      objectName = string.Empty;
      if (sender is IConnectionControl)
        connection = ((IConnectionControl) sender).Connection;
      else
        connection = Global.CurrentConnection;
      if (sender is IContextSimpleExtensible)
      {
        TrlParser trlParser = new TrlParser(((IContextSimpleExtensible) sender).GetContextTrl());
        schema = trlParser.Schema;
        objectName = trlParser.DatabaseObject;
      }
      else if (sender is ILocalSchemaContext)
        schema = ((ILocalSchemaContext) sender).CurrentSchema;
      else
        schema = connection.DefaultSchema;
      return connection;
    }

    /// <summary>
    /// Trailing white space is trimmed first (TrimEnd with no characters trims white space), so
    /// "EMP  " becomes "EMP" before DB2TrlParser.DoubleQuote is applied.
    /// </summary>
    public static string QuoteName(string name)
    {
      return DB2TrlParser.DoubleQuote(name.TrimEnd(new char[0]));
    }

    protected void SetCaption(string caption)
    {
      // With a connection, user and database are appended, e.g. "Alter Table" becomes "Alter Table
      // [user@SAMPLE]"; without one, the caption is used as given.
      this.Text = this.Connection != null ? caption + " [" + this.Connection.ConnectOptions.TrueUserName + "@" + this.Connection.ConnectOptions.Database + "]" : caption;
    }

    /// <summary>
    /// Runs the script on a scripting-type connection as one unit. The first result carrying an
    /// exception triggers a rollback and that exception is rethrown; otherwise everything is
    /// committed. Results are returned only when no command failed.
    /// </summary>
    protected List<CommandResult> ExecuteDDLScript(string script)
    {
      List<CommandResult> commandResultList;
      IDbConnection con = this.Connection.Db(ConnectionType.Scripting);
      try
      {
        ScriptEngine scriptEngine = new ScriptEngine(this.Connection, con);
        commandResultList = scriptEngine.ExecuteScript(script);
        foreach (CommandResult commandResult in commandResultList)
        {
          if (commandResult.Exception != null)
          {
            this.Connection.RollbackConnection(con);
            throw commandResult.Exception;
          }
        }
        this.Connection.CommitConnection(con);
      }
      finally
      {
        // Runs after commit, after rollback or on any thrown exception, so the scripting
        // connection is always released.
        this.Connection.Release(con);
      }
      return commandResultList;
    }

    public event ConnectionChangedEventHandler ConnectionChanged
    {
      add
      {
        this.Events.AddHandler(BaseEditorForm.connectionChangedEvent, (Delegate) value);
      }
      remove
      {
        this.Events.RemoveHandler(BaseEditorForm.connectionChangedEvent, (Delegate) value);
      }
    }

    private void BaseEditorForm_Load(object sender, EventArgs e)
    {
      // The constructor sets UseDefaultIcon to false, so the icon loads only if it is set to true
      // before Load; it is read from BaseDoeForm's resources.
      if (!this.UseDefaultIcon)
        return;
      this.Icon = (Icon) new ResourceManager(typeof (BaseDoeForm)).GetObject("$this.Icon");
    }

    public void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
    {
      // Notifications arrive for every connection; only the closing of this form's own connection
      // disposes it.
      if (e.Connection != this.Connection)
        return;
      this.Dispose();
    }

    public void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs args)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e")]
    public void ConnectionCreatedHandler(object sender, ConnectionEventArgs e)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "e")]
    public void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
    {
    }

    public virtual void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e)
    {
    }

    /// <summary>
    /// Designer setup: applies resources, clears help file and topic, and wires the Load handler
    /// that Dispose later unwires.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof (BaseEditorForm));
      this.SuspendLayout();
      resources.ApplyResources((object) this, "$this");
      this.FormBorderStyle = FormBorderStyle.Sizable;
      helpTopicProvider.SetHelpFile((Control) this, "");
      helpTopicProvider.SetHelpTopic((Control) this, "");
      this.Name = nameof (BaseEditorForm);
      this.ShowInTaskbar = true;
      this.Load += new EventHandler(this.BaseEditorForm_Load);
      this.ResumeLayout(false);
    }

    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
    public enum EditorModes
    {
      Create,
      Alter,
      CreateLike,
    }
  }
}
