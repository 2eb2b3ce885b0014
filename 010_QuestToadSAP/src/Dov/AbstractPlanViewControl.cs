/*
 * Shows a read-only SQL statement and its plan text taken from the rows of a data source.
 * Assigning Trl moves the Updated subscription from the old source to the new one and calls
 * DataUpdated at once. DataUpdated clears both panes and refills them from the source's FastTable:
 * rows whose first column parses to 10 build the SQL, which is then formatted with the
 * connection's parser, and rows with 100 build the plan memo. The first popup query may add an
 * Open in Editor item, and both that item and SendScriptToEditor copy the editor text into a new
 * editor document bound to the source's connection.
 */
using System;
using System.ComponentModel;
using System.Text;
using Quest.FastData;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NJFLib.Controls;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Dov
{
	/// <summary>
	/// Abstract plan viewer
	/// </summary>
	public sealed class AbstractPlanViewControl : BaseUserControl , ISimpleExtensible
	{
		/// <summary>
		/// Plan pane: filled from rows coded 100, and shown or collapsed by collapsibleSplitter1.
		/// </summary>
		private MemoEdit mePlanEdit;
		private CollapsibleSplitter collapsibleSplitter1;
		private EditorControl _editorControl;
		private ITrl _trl;

		/// <summary>
		/// Реагирует на вызов контекстного меню
		/// </summary>
		void BarManager_QueryShowPopupMenu ( object sender , QueryShowPopupMenuEventArgs e )
			{
			// The item is added only outside the freeware mode, and only on the first popup query,
			// because the handler detaches itself below.
			if ( !MapValidation.IsSAPFreeware () )
				{
				// New FormulaEditor button
				var itemSend = new BarButtonItem ( _editorControl.BarManager , Global.GetString ( "Open in Editor" ) , 278 )
					{
						PaintStyle = BarItemPaintStyle.CaptionGlyph ,
						Category = _editorControl.BarManager.Categories[ "Edit" ] ,
						Visibility = BarItemVisibility.OnlyInRuntime
					};
				itemSend.ItemClick += itemSend_ItemClick;
				BarItemLink item = _editorControl.PopupMenu.AddItem ( itemSend );
				item.BeginGroup = true;
				}

			// Detaching here keeps later popups from adding a second copy of the item to the same
			// menu.
			_editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
			}

		void DataUpdated ( object sender , EventArgs args )
			{
			// Both panes are emptied first, so a null source, a source that is not a ShowListTrl,
			// or null data leaves them blank instead of showing the previous plan.
			_editorControl.Editor.Text = "";
			mePlanEdit.Text = "";
			if ( Trl is ShowListTrl )
				{
				var data = ( FastTable ) ( ( ( ShowListTrl ) Trl ).Data );
				if ( data != null )
					{
					var sqlText = new StringBuilder ();

					foreach ( FastRow row in data.Rows )
						{
						// number stays 0 when the first column is not an integer, so such rows
						// match neither code. For example, ("10", "select") goes to the SQL,
						// ("100", "scan") goes to the plan, and ("x", ...) is dropped.
						int number = 0;
						if ( row[ 0 ] != null )
							{
							int.TryParse ( row[ 0 ].ToString (), out number );

							if ( number.Equals ( 10 ) )
								{
								// Fragments are joined in row order with no separator, so any
								// spacing between pieces must already be in the row text.
								sqlText.Append ( row[ 1 ].ToString () );
								}
							else if ( number.Equals ( 100 ) )
								{
								mePlanEdit.Text += row[ 1 ].ToString ();
								}
							}
						}

					if ( sqlText.Length > 0 )
						{
						// Formatting runs only when some SQL was found. Trl.Connection must be a
						// SybaseConnection, because its Parser is reached through a direct cast.
						_editorControl.Editor.Text = SqlFormatter.FormatText ( ( ( SybaseConnection ) Trl.Connection ).Parser , sqlText.ToString () ).TrimEnd ();
						}
					}
				}
            }

    void itemSend_ItemClick ( object sender , ItemClickEventArgs e )
      {
      var form = new EditorForm();
      form.ReceiveSql ( _editorControl.Editor.Text );
      form.Connection = _trl.Connection;
      Global.MainForm.AddDocument ( form );
      }

		/// <summary>
		/// TRL property
		/// </summary>
		public ITrl Trl
			{
			get { return _trl; }
			set
				{
				// The old source is unhooked before it is replaced, so its later updates no longer
				// redraw this control.
				var oldUpdate = _trl as ITrlUpdate;
				if ( oldUpdate != null )
					oldUpdate.Updated -= DataUpdated;

				_trl = value;
				// Loads the new source's current data now instead of waiting for its next Updated
				// event.
				DataUpdated ( null , null );

				var update = _trl as ITrlUpdate;
				if ( update != null )
					update.Updated += DataUpdated;

				// With a null source the editor keeps the connection and database it had before.
				if ( _trl != null )
					{
					_editorControl.Connection = _trl.Connection;
					_editorControl.SelectedDatabase = _trl.Parser.Schema;
					}

				// The help file and topic change only when the source supplies them; otherwise the
				// values from InitializeComponent or from a previous source remain.
				var trlHelp = _trl as ITrlHelpTopic;
				if ( trlHelp != null )
					{
					helpTopicProvider.SetHelpFile ( this , trlHelp.HelpFile );
					helpTopicProvider.SetHelpTopic ( this , trlHelp.HelpTopic );
					}
				}
			}


		/// <summary>
		/// An existing AbstractPlanViewControl is reused and just given the new source; any other
		/// old control is replaced by a new instance.
		/// </summary>
		public static Control CreateControl ( ITrl trl , Control oldControl )
			{
			var ctrl = ( oldControl as AbstractPlanViewControl ) ?? new AbstractPlanViewControl ();
			ctrl.Trl = trl;
			return ctrl;
			}

		/// <summary>
		/// Отправить текст редактора в новый редак
		/// в случаи остановки на плане режима FreeWare
		/// </summary>
		public static void SendScriptToEditor ( object sender , ITrl [] trls )
			{
			// Other sender types are ignored. The text is read through MainControl, which returns
			// the same editor control that the Open in Editor item uses.
			if ( sender is AbstractPlanViewControl )
				{
				var control = ( AbstractPlanViewControl ) sender;
				string text = ( ( EditorControl ) ( control.MainControl ) ).Editor.Text;

				var form = new EditorForm ();
				form.ReceiveSql ( text );
				form.Connection = control.Trl.Connection;
				Global.MainForm.AddDocument ( form );
				}
			}

	    /// <summary>
	    /// ctor
	    /// </summary>
	    public AbstractPlanViewControl ()
		    {
		    InitializeComponent ();

		    // Makes the editor's document read-only, in addition to the ReadOnly flag set during
		    // InitializeComponent.
		    _editorControl.Editor.Document.ReadOnly = true;

			// Событие реагирует на вызов контекстного меню
		    _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
	    }

        private void InitializeComponent ()
          {
          var resources = new ComponentResourceManager ( typeof ( AbstractPlanViewControl ) );
          mePlanEdit = new MemoEdit ();
          collapsibleSplitter1 = new CollapsibleSplitter ();
          _editorControl = new EditorControl ();
          ( ( ISupportInitialize ) mePlanEdit.Properties ).BeginInit ();
          SuspendLayout ();
          // 
          // mePlanEdit
          // 
          resources.ApplyResources ( mePlanEdit , "mePlanEdit" );
          helpTopicProvider.SetHelpFile ( mePlanEdit , "" );
          helpTopicProvider.SetHelpTopic ( mePlanEdit , "Database_Browser\\View_Abstract_Plans.htm" );
          mePlanEdit.Name = "mePlanEdit";
          mePlanEdit.Properties.ReadOnly = true;
          // 
          // collapsibleSplitter1
          // 
          collapsibleSplitter1.AnimationDelay = 20;
          collapsibleSplitter1.AnimationStep = 20;
          collapsibleSplitter1.BorderStyle3D = Border3DStyle.Flat;
          // Collapsing the splitter hides the plan memo.
          collapsibleSplitter1.ControlToHide = mePlanEdit;
          resources.ApplyResources ( collapsibleSplitter1 , "collapsibleSplitter1" );
          collapsibleSplitter1.ExpandParentForm = false;
          helpTopicProvider.SetHelpFile ( collapsibleSplitter1 , "" );
          helpTopicProvider.SetHelpTopic ( collapsibleSplitter1 , "" );
          collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
          collapsibleSplitter1.Name = "collapsibleSplitter1";
          collapsibleSplitter1.TabStop = false;
          collapsibleSplitter1.UseAnimations = false;
          collapsibleSplitter1.VisualStyle = VisualStyles.XP;
          // 
          // _editorControl
          // 
          _editorControl.AllowDrop = true;
          _editorControl.AutoList = true;
          resources.ApplyResources ( _editorControl , "_editorControl" );
          _editorControl.EditorForm = null;
          _editorControl.Encoding = null;
          helpTopicProvider.SetHelpFile ( _editorControl , "" );
          helpTopicProvider.SetHelpTopic ( _editorControl , "Database_Browser\\View_Abstract_Plans.htm" );
          _editorControl.HighPerformanceMode = false;
          _editorControl.Name = "_editorControl";
          _editorControl.ReadOnly = true;
          // 
          // AbstractPlanViewControl
          // 
          Controls.Add ( _editorControl );
          Controls.Add ( collapsibleSplitter1 );
          Controls.Add ( mePlanEdit );
          helpTopicProvider.SetHelpFile ( this , "" );
          helpTopicProvider.SetHelpTopic ( this , "Database_Browser\\View_Abstract_Plans.htm" );
          Name = "AbstractPlanViewControl";
          resources.ApplyResources ( this , "$this" );
          ( ( ISupportInitialize ) mePlanEdit.Properties ).EndInit ();
          ResumeLayout ( false );
          }

        /// <summary>
        /// Always returns a one-element array, which holds null when no source is set.
        /// </summary>
        public ITrl[] GetDataTrls ()
          {
          return new ITrl[]{_trl};
          }

        public string ModuleName
          {
          get
            {
            return "DatabaseBrowser";
            }
          }

        public int GetSelCount ()
          {
          return _editorControl.SendSql().Length;
          }

        public Control MainControl
          {
          get
            {
            return _editorControl;
            }
          }

        public string InvocationPoint
          {
          get
            {
            return "SYBASE.ABSTRACTPLAN";
            }
          }

    } //eoc
}
