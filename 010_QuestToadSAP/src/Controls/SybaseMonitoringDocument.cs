/*
 * Base document for monitoring a Sybase connection: it builds a toolbar with an auto-refresh
 * interval, manual refresh, enable toggle, clear, settings and customize buttons, and drives empty
 * virtual hooks that subclasses override. At construction it picks a monitoring connection
 * (`_connection`) from the document's `Connection` and opens it. A Windows Forms timer then runs
 * PreExecuteMonitoring, ExecuteMonitoring and PostExecuteMonitoring in that order on each pass.
 * Subclasses read data through the ExecuteQueryOnConnection and ExecuteNonQueryOnConnection
 * helpers. Closing the document or its connection stops the timer and closes `_connection`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Sybase.Data.AseClient;
using DevExpress.XtraBars;
using IQProvider = Quest.Toad.SAP.IQProvider;

namespace Quest.Toad.SAP.Controls
{
    public class SybaseMonitoringDocument : ActionDocument
    {
        /// <summary>
        /// Works as a re-armed single shot: each tick disables it, runs one pass, then re-enables
        /// it with Interval = ScanInterval * 1000, so 15 seconds gives 15000 ms.
        /// </summary>
        private readonly Timer _timer = new Timer();
        /// <summary>
        /// Either a dedicated monitor connection or the object returned by Connection.Db(); it
        /// stays null when the provider matches neither branch of SetupMonitoring.
        /// </summary>
        private IDbConnection _connection;
        private bool _monitoringEnabled;

        private IContainer components;
        private BarManager barManager1;
        private Bar mainBar;
        private BarEditItem beConnection;
        private RepositoryItemCheckedComboBoxEdit ccbeConnection;
        private BarEditItem beInterval;
        private RepositoryItemSpinEdit seInterval;
        private BarButtonItem bbRefresh;
        private BarButtonItem bbEnable;
        private BarButtonItem bbClear;
        private BarButtonItem bbSettings;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarEditItem barEditItem1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private BarEditItem barEditItem3;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private BarEditItem ceConnection;
        private RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private RepositoryItemRangeTrackBar repositoryItemRangeTrackBar1;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit2;
        private BarButtonItem btnDatabaseFilter;
        private BarButtonItem bbCustom;

        public SybaseMonitoringDocument()
        {
            this.InitializeComponent();

            if (Global.InDesignMode)
                return;

            // Matches the designer's EditValue "15", so the first display of the spinner finds no
            // change and does not restart the timer.
            this.ScanInterval = 15;
            _timer.Tick += _timer_Tick;
            // The display-text handler also applies interval changes, because the spinner has no
            // other handler attached.
            beInterval.Edit.CustomDisplayText += Edit_CustomDisplayText;
            this.SetupMonitoring();
        }

        public bool MonitoringEnabled
        {
            get => _monitoringEnabled;
            set
            {
                // Without a Connection, every set forces monitoring off and leaves the button's
                // image and hint as they were.
                if (this.Connection == null)
                {
                    _timer.Enabled = _monitoringEnabled = false;
                    return;
                }

                _timer.Enabled = _monitoringEnabled = value;

                if (value)
                {
                    bbEnable.ImageIndex = 20;
                    bbEnable.Hint = Global.GetString("Disable Monitoring");
                }
                else
                {
                    bbEnable.ImageIndex = 19;
                    bbEnable.Hint = Global.GetString("Enable Monitoring");
                }
            }
        }

        /// <summary>
        /// Exposes the monitoring connection, which may differ from the document's Connection.
        /// </summary>
        public IDbConnection DBConnection => _connection;

        public int ScanInterval { get; set; }

        public BarButtonItem SettingToolButton => bbSettings;

        public BarButtonItem ClearButton => bbClear;

        public BarButtonItem DatabaseFilterButton => btnDatabaseFilter;

        public BarButtonItem CustomLayoutButton => bbCustom;

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Stopped before the hooks run so the next pass is timed from the end of this one
            // rather than overlapping it.
            _timer.Enabled = false;

            //-- Tell all monitoring panels to refresh
            this.PreExecuteMonitoring();
            this.ExecuteMonitoring();
            this.PostExecuteMonitoring();

            // A ScanInterval of zero or less leaves the timer off after this pass.
            if (this.MonitoringEnabled && (this.ScanInterval > 0))
            {
                _timer.Interval = (this.ScanInterval * 1000);
                _timer.Enabled = true;
            }
        }

        private void Edit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // A value of 30 is shown as "30 sec".
            e.DisplayText = e.Value + " sec";

            // A new value restarts the timer immediately, e.g. 30 gives Interval 30000, instead of
            // waiting out the old interval.
            if (this.ScanInterval != Convert.ToInt32(e.Value))
            {
                _timer.Enabled = false;
                this.ScanInterval = Convert.ToInt32(e.Value);

                if (this.MonitoringEnabled && (this.ScanInterval > 0))
                {
                    _timer.Interval = (this.ScanInterval * 1000);
                    _timer.Enabled = true;
                }
            }
        }

        private void SybaseMonitoringDocument_Closed(object sender, EventArgs e)
        {
            // Detaches the interval handler and stops the timer, then closes `_connection` through
            // DisableMonitoring.
            beInterval.Edit.CustomDisplayText -= Edit_CustomDisplayText;
            this.DisableMonitoring();
        }

        private void bbRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            _timer.Enabled = false;
            // Runs a full pass at once; the tick handler re-arms the timer itself when monitoring
            // is on and the interval is positive.
            this._timer_Tick(this, EventArgs.Empty);

            if (this.MonitoringEnabled)
            {
                _timer.Enabled = true;
            }
        }

        private void bbEnable_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.MonitoringEnabled = !this.MonitoringEnabled;
        }

        private void bbClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ClearData();
        }

        private void SetupMonitoring()
        {
            // A SybaseProvider gets its own monitor connection, while IQ and SQL Anywhere
            // providers reuse Connection.Db(); any other connection leaves `_connection` null.
            if (this.Connection is SybaseConnection && this.Connection.Provider is SybaseProvider)
            {
                _connection = ((SybaseConnection)this.Connection).CreateMonitorConnection();
                _connection?.Open();
            }
            else if (this.Connection is SybaseConnection)
            {
                if (this.Connection.Provider is IQProvider || this.Connection.Provider is SQLAnywhereProvider)
                {
                    // Opened only when closed, so an already open connection is used as it is.
                    _connection = this.Connection.Db();

                    if (_connection != null && _connection.State == ConnectionState.Closed)
                    {
                        _connection.Open();
                    }
                }
            }

            // Runs after the connection is chosen, so overrides can inspect `_connection`.
            this.PerformChecks();
        }

        /// <summary>
        ///     Stop the timer and close the monitoring connection
        /// </summary>
        protected void DisableMonitoring()
        {
            // Leaves `_monitoringEnabled` and the button state unchanged; only the timer and the
            // connection are affected.
            _timer.Enabled = false;

            if (_connection != null)
            {
                if (_connection.State.Equals(ConnectionState.Open) == true)
                {
                    _connection.Close();
                }
            }
        }

        /// <summary>
        ///     Enable monitoring again
        /// </summary>
        protected void EnableMonitoring()
        {
            // Starts the timer whatever MonitoringEnabled says, and reopens the connection if
            // DisableMonitoring closed it.
            _timer.Enabled = true;

            if (_connection != null)
            {
                if (_connection.State.Equals(ConnectionState.Closed) == true)
                {
                    _connection.Open();
                }
            }
        }

        public virtual void PerformChecks()
        {
        }

        public virtual void PreExecuteMonitoring()
        {
        }

        public virtual void ExecuteMonitoring()
        {
        }

        public virtual void PostExecuteMonitoring()
        {
        }

        public virtual void SetupButtonClick()
        {
        }

        public virtual void CustomLayoutButtonClick()
        {
        }

        protected void ExecuteNonQueryOnConnection(string sql, string database)
        {
            this.ExecuteNonQueryOnConnection(sql, database, null);
        }

        protected void ExecuteNonQueryOnConnection(string sql, string database, AseInfoMessageEventHandler infoEvent)
        {
            // A non-null infoEvent requires `_connection` to be an AseConnection; this cast
            // happens before the try.
            if (infoEvent != null)
                ((AseConnection) _connection).InfoMessage += infoEvent;

            try
            {
                if (!string.IsNullOrEmpty(database))
                {
                    // The database switch stays in effect on `_connection` after this call
                    // returns.
                    _connection.ChangeDatabase(database);
                }

                IDbCommand cmd = _connection.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Failures are reported through NotificationManager and not rethrown, so the
                // caller cannot tell whether the command ran.
                NotificationManager.Exception(this, new DatabaseException(ex.Message, this.Connection));
            }
            finally
            {
                // Removed in finally so the handler receives messages only for this one command.
                if (infoEvent != null)
                    ((AseConnection) _connection).InfoMessage -= infoEvent;
            }
        }

        protected FastTable ExecuteQueryOnConnection(Sql sql, object[] pms, string database)
        {
            // The database switch is made on _connection, so the query is then run on _connection
            // too; without a database it is run through this.Connection's adapter.
            if (!string.IsNullOrEmpty(database))
            {
                // Unlike the non-query helper, nothing here catches exceptions, so a failed switch
                // or fill propagates to the caller.
                _connection.ChangeDatabase(database);
            }
            FastTable result = new FastTable();
            // The SQL text is resolved against the document's Connection even when it runs on
            // `_connection`.
            string text = sql.Version(this.Connection, false).Sql.ToString();
            (string.IsNullOrEmpty(database) ? this.Connection.Adapter(text, pms) : this.Connection.Adapter(_connection, text, pms)).Fill(result);
            return result;
        }

        protected FastTable ExecuteQueryOnConnection(Sql sql)
        {
            return ExecuteQueryOnConnection(sql, null, null);
        }

        protected FastTable ExecuteQueryOnConnection(Sql sql, string database)
        {
            return ExecuteQueryOnConnection(sql, null, database);
        }

        public virtual void ClearData()
        {
        }

        public override void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
        {
            // Closure of any other connection is ignored.
            if (this.Connection == e.Connection)
            {
                // Set while Connection is still non-null, so the button hint switches back to
                // "Enable Monitoring" before the document is disabled and `_connection` is closed.
                MonitoringEnabled = false;
                this.Enabled = false;
                DisableMonitoring();
            }
        }

        public override void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
        {
        }

        private void bbSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.SetupButtonClick();
        }

        private void bbCustom_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.CustomLayoutButtonClick();
        }

        /// <summary>
        /// Lets subclasses append a button to the main bar; the link is added with its group flag
        /// set. The designer items use Ids up to 14 with MaxItemId 15, and handler must be
        /// non-null.
        /// </summary>
        public void AddBarItem(BarItem item, string caption, string hint, string name, int id, int imageIndex,
            ItemClickEventHandler handler)
        {
            item.Caption = caption;
            item.Hint = hint;
            item.Id = id;
            item.ImageIndex = imageIndex;
            item.Name = name;
            item.ItemClick += handler.Invoke;
            barManager1.Items.Add(item);
            mainBar.LinksPersistInfo.Add(new LinkPersistInfo(item, true));
        }

        /// <summary>
        /// Disposes the designer container and the toolbar components it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers more items than the bar shows; only those in mainBar.LinksPersistInfo appear.
        /// bbCustom and btnDatabaseFilter start hidden and are exposed through properties so
        /// subclasses can show them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.barManager1 = new BarManager(this.components);
            this.mainBar = new Bar();
            this.beInterval = new BarEditItem();
            this.seInterval = new RepositoryItemSpinEdit();
            this.bbRefresh = new BarButtonItem();
            this.bbEnable = new BarButtonItem();
            this.bbClear = new BarButtonItem();
            this.bbSettings = new BarButtonItem();
            this.bbCustom = new BarButtonItem();
            this.btnDatabaseFilter = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.beConnection = new BarEditItem();
            this.ccbeConnection = new RepositoryItemCheckedComboBoxEdit();
            this.barEditItem1 = new BarEditItem();
            this.repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            this.barEditItem3 = new BarEditItem();
            this.repositoryItemTextEdit2 = new RepositoryItemTextEdit();
            this.ceConnection = new BarEditItem();
            this.repositoryItemCheckedComboBoxEdit1 = new RepositoryItemCheckedComboBoxEdit();
            this.repositoryItemPopupContainerEdit1 = new RepositoryItemPopupContainerEdit();
            this.repositoryItemRangeTrackBar1 = new RepositoryItemRangeTrackBar();
            this.repositoryItemPopupContainerEdit2 = new RepositoryItemPopupContainerEdit();
            ((ISupportInitialize)(this.barManager1)).BeginInit();
            ((ISupportInitialize)(this.seInterval)).BeginInit();
            ((ISupportInitialize)(this.ccbeConnection)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemRangeTrackBar1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).BeginInit();
            this.SuspendLayout();
            //
            // barManager1
            //
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new Bar[] { this.mainBar });
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.globalImageListManager.SetGlobalImages(this.barManager1, new string[] { "Images" });
            this.barManager1.Items.AddRange(new BarItem[]
            {
                this.beConnection,
                this.bbEnable,
                this.bbClear,
                this.beInterval,
                this.bbRefresh,
                this.barEditItem1,
                this.bbSettings,
                this.barEditItem3,
                this.ceConnection,
                this.btnDatabaseFilter,
                this.bbCustom
            });
            this.barManager1.MainMenu = this.mainBar;
            this.barManager1.MaxItemId = 15;
            this.barManager1.RepositoryItems.AddRange(new RepositoryItem[]
            {
                this.ccbeConnection,
                this.seInterval,
                this.repositoryItemPopupContainerEdit1,
                this.repositoryItemRangeTrackBar1,
                this.repositoryItemTextEdit1,
                this.repositoryItemPopupContainerEdit2,
                this.repositoryItemTextEdit2,
                this.repositoryItemCheckedComboBoxEdit1
            });
            //
            // mainBar
            //
            this.mainBar.BarName = "Main";
            this.mainBar.CanDockStyle = BarCanDockStyle.Top;
            this.mainBar.DockCol = 0;
            this.mainBar.DockRow = 0;
            this.mainBar.DockStyle = BarDockStyle.Top;
            this.mainBar.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.beInterval, "", true, true, true, 0, null, BarItemPaintStyle.Caption),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.bbRefresh, BarItemPaintStyle.Standard),
                new LinkPersistInfo(this.bbEnable, true),
                new LinkPersistInfo(this.bbClear, true),
                new LinkPersistInfo(this.bbSettings, true),
                new LinkPersistInfo(this.bbCustom, true),
                new LinkPersistInfo(this.btnDatabaseFilter)
            });
            this.mainBar.OptionsBar.AllowQuickCustomization = false;
            this.mainBar.OptionsBar.DrawDragBorder = false;
            this.mainBar.OptionsBar.UseWholeRow = true;
            this.mainBar.Text = "Main";
            //
            // beInterval
            //
            this.beInterval.Caption = "Auto Refresh:";
            this.beInterval.Edit = this.seInterval;
            this.beInterval.EditValue = "15";
            this.beInterval.Hint = "Refresh interval in seconds";
            this.beInterval.Id = 3;
            this.beInterval.Name = "beInterval";
            this.beInterval.Width = 60;
            //
            // seInterval
            //
            this.seInterval.AutoHeight = false;
            this.seInterval.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.seInterval.IsFloatValue = false;
            this.seInterval.Mask.EditMask = "N00";
            this.seInterval.Name = "seInterval";
            //
            // bbRefresh
            //
            this.bbRefresh.Caption = "Refresh";
            this.bbRefresh.Hint = "Manual refresh";
            this.bbRefresh.Id = 4;
            this.bbRefresh.ImageIndex = 12;
            this.bbRefresh.Name = "bbRefresh";
            this.bbRefresh.ItemClick += new ItemClickEventHandler(this.bbRefresh_ItemClick);
            //
            // bbEnable
            //
            this.bbEnable.Caption = "Enable";
            this.bbEnable.Hint = "Enable Monitoring";
            this.bbEnable.Id = 1;
            this.bbEnable.ImageIndex = 20;
            this.bbEnable.Name = "bbEnable";
            this.bbEnable.ItemClick += new ItemClickEventHandler(this.bbEnable_ItemClick);
            //
            // bbClear
            //
            this.bbClear.Alignment = BarItemLinkAlignment.Left;
            this.bbClear.Caption = "Clear";
            this.bbClear.Hint = "Clear all data";
            this.bbClear.Id = 2;
            this.bbClear.ImageIndex = 633;
            this.bbClear.Name = "bbClear";
            this.bbClear.ItemClick += new ItemClickEventHandler(this.bbClear_ItemClick);
            //
            // bbSettings
            //
            this.bbSettings.ActAsDropDown = true;
            this.bbSettings.Alignment = BarItemLinkAlignment.Left;
            this.bbSettings.ButtonStyle = BarButtonStyle.DropDown;
            this.bbSettings.Caption = "Settings";
            this.bbSettings.Id = 8;
            this.bbSettings.ImageIndex = 13;
            this.bbSettings.Name = "bbSettings";
            this.bbSettings.ItemClick += new ItemClickEventHandler(this.bbSettings_ItemClick);
            //
            // bbCustom
            //
            this.bbCustom.Caption = "Customize";
            this.bbCustom.Id = 14;
            this.bbCustom.ImageIndex = 727;
            this.bbCustom.Name = "bbCustom";
            this.bbCustom.Visibility = BarItemVisibility.Never;
            this.bbCustom.ItemClick += new ItemClickEventHandler(this.bbCustom_ItemClick);
            //
            // btnDatabaseFilter
            //
            this.btnDatabaseFilter.Alignment = BarItemLinkAlignment.Right;
            this.btnDatabaseFilter.Caption = "Filtered by Database";
            this.btnDatabaseFilter.Id = 13;
            this.btnDatabaseFilter.ImageIndex = 139;
            this.btnDatabaseFilter.Name = "btnDatabaseFilter";
            this.btnDatabaseFilter.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.btnDatabaseFilter.Visibility = BarItemVisibility.Never;
            //
            // barDockControlTop
            //
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Size = new Size(616, 24);
            //
            // barDockControlBottom
            //
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.barDockControlBottom.Location = new Point(0, 485);
            this.barDockControlBottom.Size = new Size(616, 0);
            //
            // barDockControlLeft
            //
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.barDockControlLeft.Location = new Point(0, 24);
            this.barDockControlLeft.Size = new Size(0, 461);
            //
            // barDockControlRight
            //
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            this.barDockControlRight.Location = new Point(616, 24);
            this.barDockControlRight.Size = new Size(0, 461);
            //
            // beConnection
            //
            this.beConnection.Edit = this.ccbeConnection;
            this.beConnection.Hint = "Connections to monitor";
            this.beConnection.Id = 0;
            this.beConnection.Name = "beConnection";
            this.beConnection.Width = 200;
            //
            // ccbeConnection
            //
            this.ccbeConnection.AutoHeight = false;
            this.ccbeConnection.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.ccbeConnection.Name = "ccbeConnection";
            this.ccbeConnection.SelectAllItemVisible = false;
            this.ccbeConnection.ShowButtons = false;
            this.ccbeConnection.ShowPopupCloseButton = false;
            //
            // barEditItem1
            //
            this.barEditItem1.Caption = "fftest";
            this.barEditItem1.Edit = this.repositoryItemTextEdit1;
            this.barEditItem1.Id = 7;
            this.barEditItem1.Name = "barEditItem1";
            //
            // repositoryItemTextEdit1
            //
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            //
            // barEditItem3
            //
            this.barEditItem3.Caption = "barEditItem3";
            this.barEditItem3.Edit = this.repositoryItemTextEdit2;
            this.barEditItem3.Id = 10;
            this.barEditItem3.Name = "barEditItem3";
            //
            // repositoryItemTextEdit2
            //
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            //
            // ceConnection
            //
            this.ceConnection.Caption = "ccbConnection";
            this.ceConnection.Edit = this.repositoryItemCheckedComboBoxEdit1;
            this.ceConnection.Id = 11;
            this.ceConnection.Name = "ceConnection";
            //
            // repositoryItemCheckedComboBoxEdit1
            //
            this.repositoryItemCheckedComboBoxEdit1.AutoHeight = false;
            this.repositoryItemCheckedComboBoxEdit1.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemCheckedComboBoxEdit1.Name = "repositoryItemCheckedComboBoxEdit1";
            //
            // repositoryItemPopupContainerEdit1
            //
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            //
            // repositoryItemRangeTrackBar1
            //
            this.repositoryItemRangeTrackBar1.Name = "repositoryItemRangeTrackBar1";
            //
            // repositoryItemPopupContainerEdit2
            //
            this.repositoryItemPopupContainerEdit2.AutoHeight = false;
            this.repositoryItemPopupContainerEdit2.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemPopupContainerEdit2.Name = "repositoryItemPopupContainerEdit2";
            //
            // SybaseMonitoringDocument
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SybaseMonitoringDocument";
            this.Closed += new EventHandler(this.SybaseMonitoringDocument_Closed);
            ((ISupportInitialize)(this.barManager1)).EndInit();
            ((ISupportInitialize)(this.seInterval)).EndInit();
            ((ISupportInitialize)(this.ccbeConnection)).EndInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemRangeTrackBar1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
