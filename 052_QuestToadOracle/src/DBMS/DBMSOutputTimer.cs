/*
 * Builds the toolbar controls for the DBMS output feature: a check item that switches the polling
 * timer on and off, a combo box that picks which connected Oracle connection the monitor reads,
 * and a spin editor for the polling interval (2 to 30). Each control writes its value into
 * DBMSOutputSettings.Instance and then calls a refresh method on DBMSOutputMonitor.Instance,
 * passing itself. The check item and spin editor listen for the monitor's RefreshAction event and
 * re-read the settings unless the sender is the control itself. On a worker thread they re-read
 * through BeginInvoke on the main form. Each control subscribes in its constructor and
 * unsubscribes in Dispose.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Extensibility;
using Quest.Toad.Notification;
using Quest.Toad.Util;

#endregion

namespace Quest.Toad.Oracle.DBMS
{
	/// <summary>
	/// Check item whose Checked state mirrors DBMSOutputSettings.Instance.TimerActive; a click
	/// pushes the state into the settings and asks the monitor to refresh.
	/// </summary>
	public sealed class ActionCheckTimer : BarCheckItem, IActionControl
	{
		#region Fields (2) 

		/// <summary>
		/// Action entry this control was built for; handed back through GetUIActionEntry.
		/// </summary>
		private UIActionEntry entry;
		/// <summary>
		/// Released in Dispose only when it is not null.
		/// </summary>
		private IContainer components;

		#endregion Fields 


		#region Constructors (1) 

		public ActionCheckTimer(UIActionEntry entry, BarManager manager)
		{
			this.entry = entry;
			Manager = manager;
			Caption = entry.InvocationPoint.Action.Caption;
			Hint = entry.InvocationPoint.Action.Hint;
			ItemClick += new ItemClickEventHandler(ActionCheckTimer_ItemClick);
			// Start in step with the stored setting so the first click toggles from the real
			// state.
			Checked = DBMSOutputSettings.Instance.TimerActive;
			// The monitor is a static singleton, so this delegate keeps the item reachable until
			// Dispose removes it.
			DBMSOutputMonitor.Instance.RefreshAction += new EventHandler(Instance_RefreshAction);
		}

		#endregion Constructors 

		#region Properties (3) 

		#endregion Properties 


		#region Methods (7) 

		#region Private Methods (4) 

		private void RefreshChecked()
		{
			Checked = DBMSOutputSettings.Instance.TimerActive;
		}

		/// <summary>
		/// Runs for RefreshAction raised by any control; RefreshChecked sets the Checked property,
		/// so off the UI thread it is queued on the main form instead of being run directly.
		/// </summary>
		private void Instance_RefreshAction(object sender, EventArgs e)
		{
			// Skip when this item is the sender; it already holds the value it just wrote.
			if (!ReferenceEquals(sender, this))
			{
				if (Global.InvokeRequired)
				{
					Global.MainForm.BeginInvoke(new MethodInvoker(RefreshChecked));
				}
				else
				{
					RefreshChecked();
				}
			}
		}

		/// <summary>
		/// Copies the item's Checked state into both TimerActive and OutputShowConnection. It then
		/// tells the monitor to refresh its enabled flag first and its timer second, passing this
		/// item as the sender.
		/// </summary>
		private void ActionCheckTimer_ItemClick(object sender, ItemClickEventArgs e)
		{
			DBMSOutputSettings.Instance.TimerActive = Checked;
			Global.Settings.OutputShowConnection = Checked;
			DBMSOutputMonitor.Instance.RefreshEnabledFlag(this);
			DBMSOutputMonitor.Instance.RefreshTimer(this);
		}

		#endregion Private Methods 

		#region Public Methods (3) 

		public UIActionEntry GetUIActionEntry()
		{
			return entry;
		}

		/// <summary>
		/// Factory used to build this control for an action entry.
		/// </summary>
		public static BarItem CreateControl(UIActionEntry entry, BarManager manager)
		{
			return new ActionCheckTimer(entry, manager);
		}



		#endregion Public Methods 

		/// <summary>
		/// Releases the unmanaged resources used by the item and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged 
		/// resources.</param>
		protected override void Dispose(bool disposing)
		{
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in the constructor.
			DBMSOutputMonitor.Instance.RefreshAction -= new EventHandler(Instance_RefreshAction);
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
		}

		#endregion Methods 
	}

	/// <summary>
	/// Combo box that lists the Oracle connections that are currently connected and hands the
	/// chosen one to the monitor; it also receives connection notifications so the list follows
	/// connections as they open and close.
	/// </summary>
	public sealed class ActionComboBox : BarEditItem, IActionControl, IConnectionEventSink
	{
		#region Fields (3) 

		private UIActionEntry entry;
		/// <summary>
		/// Connection shown as selected; null when nothing is chosen or the chosen one went away.
		/// </summary>
		private Connection currentConnection;
		private RepositoryItemComboBox comboRepository;
		private IContainer components;

		#endregion Fields 

		#region Constructors (1) 

		public ActionComboBox(UIActionEntry entry, BarManager manager)
		{
			// Registers for connection events; Dispose removes the registration.
			NotificationManager.AddSubscriber(this);
			this.entry = entry;
			Manager = manager;
			Caption = entry.InvocationPoint.Action.Caption;
			Hint = entry.InvocationPoint.Action.Hint;
			comboRepository = new RepositoryItemComboBox();
			comboRepository.TextEditStyle = TextEditStyles.Standard;
			// Pressing the editor button rebuilds the list, so it is current when the user opens
			// it.
			comboRepository.ButtonClick += new ButtonPressedEventHandler(comboRepository_ButtonClick);
			EditValueChanged += new EventHandler(ActionComboBox_EditValueChanged);
			Edit = comboRepository;
			Width = 200;
			comboRepository.DropDownRows = 16;
			// Starts from the connection the monitor already uses, which may be null.
			UpdateConnection((Connection)DBMSOutputMonitor.Instance.Connection);
		}

		#endregion Constructors 

		#region Properties (3) 

		#endregion Properties 

		#region Methods (13) 

		// Private Methods (4) 

		private void UpdateConnection(Connection connection)
		{
			// Rebuilds the list only when the connection actually changes: passing the current
			// connection again does nothing, and passing null clears the selection only if one was
			// set.
			if (connection != null)
			{
				if (currentConnection == null || !connection.Equals(currentConnection))
				{
					currentConnection = connection;
					PopulateList();
				}
			}
			if ((connection == null) && (currentConnection != null))
			{
				currentConnection = null;
				PopulateList();
			}
		}

		private void PopulateList()
		{
			// Detached so that setting EditValue during the rebuild is not forwarded to the
			// monitor; the finally block reattaches it even if the rebuild throws.
			EditValueChanged -= new EventHandler(ActionComboBox_EditValueChanged);
			comboRepository.BeginUpdate();
			try
			{
				comboRepository.Items.Clear();
				var connections = Global.Connections;
				ComboBoxItem selectedComboBoxItem = null;
				foreach (Connection connection in connections)
				{
					// Only connected connections whose provider type is "Oracle" are listed.
					if (connection.Provider.Type == "Oracle" && connection.Connected)
					{
						ComboBoxItem comboBoxItem = new ComboBoxItem(connection.Name, connection);
						comboRepository.Items.Add(comboBoxItem);
						// Reference comparison; the item built for the current connection becomes
						// the selection.
						if (connection == currentConnection)
						{
							selectedComboBoxItem = comboBoxItem;
						}
					}
				}
				// With no current connection but some connections listed, a placeholder item
				// carrying a null connection is appended and selected.
				if ((currentConnection == null) && (comboRepository.Items.Count > 0))
				{
					selectedComboBoxItem = new ComboBoxItem(Global.GetString("Select a connection"), null);
					comboRepository.Items.Add(selectedComboBoxItem);
				}
				else if ((selectedComboBoxItem == null) && (currentConnection != null))
				{
					// The current connection was not among the listed ones (for example, it is no
					// longer connected), so it is dropped.
					currentConnection = null;
				}
				// An empty list gets a "No connections" placeholder, also carrying a null
				// connection.
				if (comboRepository.Items.Count == 0)
				{
					selectedComboBoxItem = new ComboBoxItem(Global.GetString("No connections"), null);
					comboRepository.Items.Add(selectedComboBoxItem);
				}
				if (selectedComboBoxItem != null)
				{
					EditValue = selectedComboBoxItem;
				}
			}
			finally
			{
				comboRepository.EndUpdate();
				EditValueChanged += new EventHandler(ActionComboBox_EditValueChanged);
			}
		}

		/// <summary>
		/// Forwards the chosen item's connection to the monitor; choosing a placeholder forwards
		/// null.
		/// </summary>
		private void ActionComboBox_EditValueChanged(object sender, EventArgs e)
		{
			ComboBoxItem comboBoxItem = EditValue as ComboBoxItem;
			if (comboBoxItem != null)
			{
				DBMSOutputMonitor.Instance.UpdateConnection(comboBoxItem.Connection);
			}
		}

		private void comboRepository_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			PopulateList();
		}

		// Public Methods (7) 

		public UIActionEntry GetUIActionEntry()
		{
			return entry;
		}

		public static BarItem CreateControl(UIActionEntry entry, BarManager manager)
		{
			return new ActionComboBox(entry, manager);
		}

		/// <summary>
		/// A created or changed connection is shown as the selection.
		/// </summary>
		public void ConnectionCreatedHandler(object sender, ConnectionEventArgs e)
		{
			UpdateConnection((Connection)e.Connection);
		}

        public void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
		{
			UpdateConnection((Connection)e.Connection);
		}

        /// <summary>
        /// Closing or closed events clear the selection only when they concern the connection
        /// currently shown.
        /// </summary>
        public void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e)
		{
			if (e.Connection == currentConnection)
			{
				UpdateConnection(null);
			}
		}

        public void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
		{
			if (e.Connection == currentConnection)
			{
				UpdateConnection(null);
			}
		}

        public void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e)
        {
        }

        /// <summary>
        /// Releases the unmanaged resources used by the item and optionally releases the managed resources.
        /// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged 
        /// resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The try/finally makes base.Dispose run even if removing the subscription throws.
			try
			{
				NotificationManager.RemoveSubscriber(this);
				if (disposing && (components != null))
				{
					// The repository is disposed only inside this check, so it depends on
					// components being set.
					comboRepository.Dispose();
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
		}

		#endregion Methods 
	}

	#region ComboBoxItem class
	/// <summary>
	/// Pairs the text shown in the combo with the connection behind it; ToString supplies the
	/// visible text, and placeholder items carry a null connection.
	/// </summary>
	internal sealed class ComboBoxItem
	{
		#region Fields (2) 

		string display;
		Connection item;

		#endregion Fields 

		#region Constructors (1) 

		internal ComboBoxItem(string display, Connection item)
		{
			this.display = display;
			this.item = item;
		}

		#endregion Constructors 

		#region Properties (1) 

		internal Connection Connection
		{
			get { return item; }
		}

		#endregion Properties 

		#region Methods (1) 

        public override string ToString()
		{
			return display;
		}

		#endregion Methods 
	}

	#endregion

	public sealed class Actions
	{
		#region Constructors (1) 

		/// <summary>
		/// Private constructor: the class only exposes static click handlers.
		/// </summary>
		private Actions() {}

		#endregion Constructors 

		#region Methods (3) 

		public static void DummyClick()
		{
		}

		public static void BufferClick()
		{
			// Asks the monitor to change its buffer, passing null.
			DBMSOutputMonitor.Instance.ChangeBuffer(null);
		}

		public static void SaveClick()
		{
		}

		#endregion Methods 
	}

	/// <summary>
	/// Spin editor for the polling interval, limited to 2 through 30, that writes
	/// DBMSOutputSettings.Instance.Interval and restarts the monitor's timer.
	/// </summary>
	public sealed class ActionSpinEdit : BarEditItem, IActionControl
	{
		#region Fields (3)

		RepositoryItemSpinEdit spinRepository;
		private UIActionEntry entry;
		private IContainer components;

		#endregion Fields

		#region Constructors (1)

		public ActionSpinEdit(UIActionEntry entry, BarManager manager)
		{
			this.entry = entry;
			Manager = manager;
			Caption = entry.InvocationPoint.Action.Caption;
			Hint = entry.InvocationPoint.Action.Hint;
			spinRepository = new RepositoryItemSpinEdit();
			spinRepository.TextEditStyle = TextEditStyles.Standard;
			spinRepository.MinValue = 2;
			spinRepository.MaxValue = 30;
			spinRepository.SpinStyle = SpinStyles.Horizontal;
			// Assigned before the handler is attached, so the initial value neither writes
			// settings nor refreshes the timer.
			EditValue = DBMSOutputSettings.Instance.Interval;
			EditValueChanged += new EventHandler(ActionSpinEdit_EditValueChanged);
			Edit = spinRepository;
			Width = 80;
			DBMSOutputMonitor.Instance.RefreshAction += new EventHandler(Instance_RefreshAction);
			Visibility = BarItemVisibility.Always;
			VisibleWhenVertical = false;
		}
		#endregion Constructors

		#region Properties (3)

		#endregion Properties

		#region Methods (7)

		#region Private Methods (4)

		/// <summary>
		/// Detaches the change handler while loading the stored interval, so an update coming from
		/// elsewhere is not written back or echoed to the monitor.
		/// </summary>
		private void RefreshEditValue()
		{
			EditValueChanged -= new EventHandler(ActionSpinEdit_EditValueChanged);
			EditValue = DBMSOutputSettings.Instance.Interval;
			EditValueChanged += new EventHandler(ActionSpinEdit_EditValueChanged);
		}

		/// <summary>
		/// Same thread and self-sender handling as in the timer check item.
		/// </summary>
		private void Instance_RefreshAction(object sender, EventArgs e)
		{
			if (!ReferenceEquals(sender, this))
			{
				if (Global.InvokeRequired)
				{
					Global.MainForm.BeginInvoke(new MethodInvoker(RefreshEditValue));
				}
				else
				{
					RefreshEditValue();
				}
			}
		}

		private void ActionSpinEdit_EditValueChanged(object sender, EventArgs e)
		{
			// The editor can hold a boxed decimal, and unboxing that with a (double) cast throws,
			// so it is converted first; 5m becomes 5.0.
			if (this.EditValue is Decimal)
				this.EditValue = Decimal.ToDouble((decimal)this.EditValue);

			DBMSOutputSettings.Instance.Interval = (double)this.EditValue;
			DBMSOutputMonitor.Instance.RefreshTimer(this);
		}

		#endregion Private Methods

		#region Public Methods (3)

		public UIActionEntry GetUIActionEntry()
		{
			return entry;
		}

		public static BarItem CreateControl(UIActionEntry entry, BarManager manager)
		{
			return new ActionSpinEdit(entry, manager);
		}

		#endregion Public Methods

		/// <summary>
		/// Releases the unmanaged resources used by the item and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged 
		/// resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribes from the singleton monitor before releasing the repository.
			DBMSOutputMonitor.Instance.RefreshAction -= new EventHandler(Instance_RefreshAction);
			if (disposing && (components != null))
			{
				spinRepository.Dispose();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}

		#endregion Methods

	}
}
