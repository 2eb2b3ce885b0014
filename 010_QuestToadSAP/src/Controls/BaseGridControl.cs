/*
 * Wraps a grid control as a read-only, row-selecting grid that turns Delete, Insert, Space and
 * Down keystrokes into its own events, raised through the component's Events list under static
 * keys. When focus leaves the grid, an open cell editor is checked against the AutoValidate
 * setting before it is closed, and Escape on the new-item row removes that row. When
 * ResetPropertyEditableOnThis is set, its value is re-applied to Editable each time the data
 * source changes. RefreshDataSource reloads the rows and tries to keep the focused row handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.Grid;

using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Quest.Toad.SAP.Controls
{
	public class BaseGridControl : ToadGridControl
	{
		/// <summary>
		/// Each event is stored in the inherited Events list under its own static key object, and
		/// the raise sites fetch the handlers with that same key.
		/// </summary>
		private static readonly object _endInitAfterEventKey = new object();
		[Browsable(true)]
		[Description( "Signals that initialization is complete" )]
		[Category( "Behavior" )]
		public event EventHandler EndInitAfter
		{
			add { Events.AddHandler( _endInitAfterEventKey, value ); }
			remove { Events.RemoveHandler( _endInitAfterEventKey, value ); }
		}

		private static readonly object _keyDeletePressedEventKey = new object();
		[Browsable(true)]
		[Description( "Signals that <Del> key is pressed" )]
		[Category( "Navigation" )]
		public event EventHandler KeyDeletePressed
		{
			add { Events.AddHandler( _keyDeletePressedEventKey, value ); }
			remove { Events.RemoveHandler( _keyDeletePressedEventKey, value ); }
		}

		private static readonly object _keyInsertPressedEventKey = new object();
		[Browsable(true)]
		[Description( "Signals that <Ins> key is pressed" )]
		[Category( "Navigation" )]
		public event EventHandler KeyInsertPressed
		{
			add { Events.AddHandler( _keyInsertPressedEventKey, value ); }
			remove { Events.RemoveHandler( _keyInsertPressedEventKey, value ); }
		}

		private static readonly object _keyDownArrowPressedEventKey = new object();
		[Browsable(true)]
		[Description( "Signals that <Down> key is pressed" )]
		[Category( "Navigation" )]
		public event EventHandler KeyDownArrowPressed
		{
			add { Events.AddHandler( _keyDownArrowPressedEventKey, value ); }
			remove { Events.RemoveHandler( _keyDownArrowPressedEventKey, value ); }
		}

		private static readonly object _keySpacePressedEventKey = new object();
		[Browsable(true)]
		[Description( "Signals that <Space> key is pressed" )]
		[Category( "Navigation" )]
		public event EventHandler KeySpacePressed
		{
			add { Events.AddHandler( _keySpacePressedEventKey, value ); }
			remove { Events.RemoveHandler( _keySpacePressedEventKey, value ); }
		}

		/// <summary>
		/// Null means Editable is left alone when the data source changes; true or false is forced
		/// onto Editable after every change.
		/// </summary>
		private bool? _bnResetPropertyEditableOnThis = null;
		public bool? ResetPropertyEditableOnThis
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return _bnResetPropertyEditableOnThis;
			}
			set
			{
				_bnResetPropertyEditableOnThis = value;
				// Removing first keeps at most one subscription however often the property is set;
				// the handler is added back only for a non-null value.
				GridControl.DataSourceChanged -= GridControl_DataSourceChanged;
				if ( _bnResetPropertyEditableOnThis.HasValue )
				{
					GridControl.DataSourceChanged += GridControl_DataSourceChanged;
				}
				// Applies the value at once, so setting true on a grid whose Editable is false
				// makes it editable without waiting for new data.
				GridControl_DataSourceChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The grid starts in row selection with no focused-cell highlight or focus rectangle, not
		/// editable, without the embedded navigator and without delete confirmation.
		/// </summary>
		public BaseGridControl()
		{
			GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
			GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			GridView.FocusRectStyle = DrawFocusRectStyle.None;

			GridControl.KeyDown += GridControl_KeyDown;
			GridControl.Leave += GridControl_Leave;
			GridControl.ProcessGridKey += GridControl_ProcessGridKey;
			ConfirmationRowDeletion = false;
			Editable = false;
			UseEmbeddedNavigator = false;
		}

		private void OnSettingsChanging( object sender, EventArgs eUnused )
		{
			OverrideGridViewSettings();
		}

		private void OverrideGridViewSettings()
		{
			ShowPreview = false;
		}

		//saves or cancels the focused editor when the grid loses focus
		private void GridControl_Leave(object sender, EventArgs e)
		{
			GridView view = GridControl.MainView as GridView;
			if (view != null && view.IsEditing)
			{
				// Example: with EnableAllowFocusChange and an invalid value, the editor is hidden
				// and the row's pending change is cancelled before closing; with any AutoValidate
				// value other than the two Enable modes, the editor is closed with no validation
				// step.
				if (AutoValidate == AutoValidate.EnableAllowFocusChange ||
					AutoValidate == AutoValidate.EnablePreventFocusChange)
				{
					if (!view.ValidateEditor())
					{
						if (AutoValidate == AutoValidate.EnablePreventFocusChange)
						{
							// Leaves the invalid editor open so the user can correct it.
							return;
						}
						view.HideEditor();
						view.CancelUpdateCurrentRow();
					}
				}
				view.CloseEditor();
			}
		}

		void GridControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Each branch tests a different KeyCode, so one keystroke raises at most one event.
			if (e.KeyCode == Keys.Delete)
			{
				this.executeDelete();
			}
			if (e.KeyCode == Keys.Insert)
			{
				this.executeInsert();
			}
			if (e.KeyCode == Keys.Space)
			{
				this.executeSpacePress();
			}
			if (e.KeyCode == Keys.Down)
			{
				// The Down key raises its event here directly instead of through a helper like the
				// other keys.
				EventHandler del = (EventHandler)this.Events[_keyDownArrowPressedEventKey];
				if (del != null) del( this, EventArgs.Empty );
			}
		}

		private void GridControl_ProcessGridKey(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				GridView gridView = GridControl.MainView as GridView;
				// Escape while editing the new-item row deletes that row, so an abandoned new row
				// is not left in the grid.
				if (gridView != null && gridView.IsEditing && IsNewItemRowFocused(gridView))
				{
					gridView.DeleteRow(gridView.FocusedRowHandle);
				}
			}
		}

		private void executeDelete()
		{
			EventHandler del = (EventHandler)this.Events[_keyDeletePressedEventKey];
			if (del != null)
			{
				del( this, EventArgs.Empty );
			}
		}

		private void executeInsert()
		{
			EventHandler del = (EventHandler)this.Events[_keyInsertPressedEventKey];
			if (del != null)
			{
				del( this, EventArgs.Empty );
			}
		}

		private void executeSpacePress()
		{
			EventHandler del = (EventHandler)this.Events[_keySpacePressedEventKey];
			if (del != null)
			{
				del( this, EventArgs.Empty );
			}
		}

		private void GridControl_DataSourceChanged(object sender, EventArgs e)
		{
			if (ResetPropertyEditableOnThis.HasValue)
			{
				if (ResetPropertyEditableOnThis.Value != Editable)
				{
					Editable = ResetPropertyEditableOnThis.Value;
				}
			}
		}

		/// <summary>
		/// Returns true only when the view is editing and its focused handle is the new-item row
		/// handle; a null view gives false.
		/// </summary>
		public static bool IsNewItemRowFocused(GridView gridView)
		{
			bool bResult = false;

			if (gridView != null && gridView.IsEditing)
			{
				bResult = gridView.FocusedRowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle;
			}

			return bResult;
		}

		/// <summary>
		/// gridView must not be null; the result is whether CalcHitInfo places pnt inside a row.
		/// </summary>
		public static bool IsPointInRow(GridView gridView, Point pnt)
		{
			GridHitInfo oGridHit = gridView.CalcHitInfo( pnt );
			return oGridHit.InRow;
		}

		public void RefreshDataSource()
		{
			if (GridControl != null)
			{
				GridView view = GridControl.MainView as GridView;
				if (view != null && (GridControl.DataSource != null))
				{
					// Focus is restored by row handle, not by record, so after rows are added or
					// removed the same handle can point at a different record. Negative handles,
					// such as the new-item row, are not restored; for example, handle 4 before the
					// refresh is focused again afterwards.
					int iFocusedRow = view.FocusedRowHandle;
					GridControl.RefreshDataSource();
					if (iFocusedRow >= 0)
					{
						view.FocusedRowHandle = iFocusedRow;
					}
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Hooked at load, so that ShowPreview is switched off whenever the settings are about
			// to change.
			SettingsChanging += OnSettingsChanging;
			base.OnLoad( e );
		}

		protected virtual void OnEndInit()
		{
			// Raises EndInitAfter to every handler added to it, if there are any.
			EventHandler del = (EventHandler)Events[_endInitAfterEventKey];
			if (del != null) del( this, EventArgs.Empty );
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// Unhooks the handler that ResetPropertyEditableOnThis may have added.
				GridControl.DataSourceChanged -= GridControl_DataSourceChanged;
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			// 
			// gridView
			// 
			AutoBestFit = SettingOverride.Off;
			// 
			// BaseGridControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "BaseGridControl";
			toolTip.SetToolTip(this, "Grid is editable");
			UseEmbeddedNavigator = false;
			ResumeLayout( false );
		}

		#endregion
	}
}
