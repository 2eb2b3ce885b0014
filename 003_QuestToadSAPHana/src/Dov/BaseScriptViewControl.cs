/*
 * Base WinForms control for the SAP HANA script views. It owns a top toolbar with a SQL format
 * button, and derived classes supply the EditorControl that the button, GetSelCount and
 * MainControl work on. Setting Trl is the central step: it rewires update events, loads and then
 * saves options under a lock through the virtual LoadOptions and SaveOptions hooks, and points the
 * editor at the object's connection and schema. Source and Drop turn an ITrl into script text
 * through optional interfaces, and return an empty string when the object does not implement them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Controls;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAPHana.Dov {
	public class BaseScriptViewControl : BaseUserControl, IExtendedSimpleExtensible {
		/// <summary>
		/// Serializes LoadOptions and SaveOptions, which run both from the Trl setter and from
		/// Updated events raised by the current ITrl.
		/// </summary>
		readonly object _optionsLock = new object();
		readonly BarManager _barManager;
		readonly Bar _bar;
		protected ITrl _trl;
		private System.ComponentModel.IContainer components;

		protected BaseScriptViewControl() {
			InitializeComponent();
			// The BarManager is registered in components, so Dispose(bool) releases it together
			// with the container.
			_barManager = new BarManager(components);
			_barManager.Form = this;
			_barManager.Images = Quest.Toad.Util.Global.ImageList;

			_bar = new Bar(_barManager);
			_bar.DockStyle = BarDockStyle.Top;
			_bar.CanDockStyle = BarCanDockStyle.Top;
			_bar.DockStyle = BarDockStyle.Top;
			_bar.OptionsBar.AllowQuickCustomization = false;
			_bar.OptionsBar.DisableClose = true;
			_bar.OptionsBar.DisableCustomization = true;
			_bar.OptionsBar.DrawDragBorder = false;
			_bar.OptionsBar.UseWholeRow = true;
			
			// The format button is disabled when MapValidation.IsSAPFreeware() returns true;
			// clicking it reformats the whole editor text.
			BarItem formatterButton = ActionFormatCodeItem.CreateFormatCodeControl();
			formatterButton.ItemClick += formatterButton_ItemClick;
			formatterButton.Enabled = !Map.MapValidation.IsSAPFreeware();
			_bar.AddItem(formatterButton);
		}

		/// <summary>
		/// Returns null here. formatterButton_ItemClick, GetSelCount and the Trl setter (for a
		/// non-null value) dereference it, so a derived class has to override it before those run.
		/// </summary>
		protected virtual EditorControl EditorControl => null;

		protected virtual void SaveOptions() {
			// nothing here
		}

		protected virtual void LoadOptions() {
			// nothing here;
		}
		/// <summary>
		/// Handles ITrlUpdate.Updated and is also called directly by the Trl setter with null
		/// sender and args.
		/// </summary>
		protected virtual void DataUpdated(object sender, EventArgs args)
		{
			lock (_optionsLock)
			{
				this.SaveOptions();
			}
		}

		private void formatterButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Nothing happens without an object or a connection, because the parser used for
			// formatting comes from the connection.
			if (Trl == null || Trl.Connection == null)
				return;

			// Painting is suspended so the full-text replacement and the caret move show up as one
			// redraw.
			EditorControl.Editor.SuspendPainting();

			// Replaces the whole document, from offset 0 through its length, with the formatted
			// text minus trailing whitespace.
			EditorControl.Editor.Document.ReplaceText(ActiproSoftware.SyntaxEditor.DocumentModificationType.ReplaceAllContent, 0, EditorControl.Editor.Document.Length, SqlFormatter.FormatText((Trl.Connection as Connection).Parser, EditorControl.Editor.Document.Text).TrimEnd());

			EditorControl.Editor.Caret.Offset = 0;

			EditorControl.Editor.ResumePainting();
		}



		public ITrl[] GetDataTrls()
		{
			return new ITrl[] {_trl};
		}

		public string ModuleName
		{
			get { return "DatabaseBrowser"; }
		}

		public int GetSelCount()
		{
			return EditorControl.SendSql().Length;
		}

		public Control MainControl
		{
			get { return EditorControl; }
		}

		public string InvocationPoint
		{
			get { return "SAPHANA.SCRIPT"; }
		}

		public Bar Toolbar
		{
			get { return _bar; }
		}

		public PopupMenu PopupMenu
		{
			get { return null; }
		}

		public BarManager BarManager
		{
			get { return _barManager; }
		}

		public ITrl Trl {
			get {
				return this._trl;
			}
			set {
				// Unsubscribing from the old object first keeps it from calling DataUpdated once
				// it has been replaced.
				var oldUpdatable = _trl as ITrlUpdate;
				if (oldUpdatable != null)
					oldUpdatable.Updated -= DataUpdated;
				_trl = value;
				lock (_optionsLock)
					this.LoadOptions();
				// Saves options right after loading them, so the new object's options are written
				// even if it never raises Updated.
				DataUpdated(null, null);
				var updatable = _trl as ITrlUpdate;
				if (updatable != null)
					updatable.Updated += DataUpdated;

				var documentation = _trl as ITrlHelpTopic;
				if (_trl != null)
				{
					EditorControl.Connection = _trl.Connection;
					EditorControl.SelectedDatabase = _trl.Parser.Schema;
				}
				// The help file and topic change only when the new object implements
				// ITrlHelpTopic; otherwise this setter leaves the earlier ones as they are.
				if (documentation != null)
				{
					helpTopicProvider.SetHelpFile(this, documentation.HelpFile);
					helpTopicProvider.SetHelpTopic(this, documentation.HelpTopic);
				}
			}
		}

		public virtual string Source(ITrl trl)
		{
			var script = trl as ITrlSource;
			if (script == null)
				return string.Empty;
			return script.Source;
		}

		public virtual string Drop(ITrl trl) {
			var drop = trl as ITrlDrop;
			if(drop==null)
				return string.Empty;
			// Batch = false is passed to the SQL builder; the second overload adds the set-schema
			// flag and schema name to the same call.
			return drop.GetDropSql(new SAPHanaSqlBuilder(trl.Connection){ Batch = false });
		}

		public virtual string Drop(ITrl trl, bool setschema, string schema) {
			var drop = trl as ITrlDrop;
			if (drop == null)
				return string.Empty;
			return drop.GetDropSql(new SAPHanaSqlBuilder(trl.Connection) { Batch = false, EnableSetSchema = setschema, Schema = schema });
		}

		protected void AppendHeaderScript(StringBuilder sb)
		{
			sb.AppendFormat("/****** Object: {0} [{1}] - Script Date: {2} ******/\n", Trl.Parser.Type, Trl.Parser.DatabaseObject, DateTime.Now);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// 
			// BaseScriptViewControl
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
