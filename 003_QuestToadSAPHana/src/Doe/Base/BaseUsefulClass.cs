/*
 * Shared pieces for editing database objects in a property grid: a drop-down editor that lets the
 * user pick one value from a list carried in an EditorData, the EditorData holder itself, a plain
 * error record, and a serializable set of scripting flags with static presets.
 * DropDownEditor.EditValue reads ValuesList and ObjectValue from the incoming EditorData and shows
 * them in a ListBox through the grid's drop-down service. For a chosen item it hands back a fresh
 * EditorData. Each ScriptOptions preset builds a new instance, and several start from
 * ScriptOptionsForRecreateSource and then change a few flags.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using System.Collections;
using System.Data;
using System.Drawing;

namespace Quest.Toad.SAPHana.Doe.Base
{
	#region DropDownEditor
	/// <summary>
	/// Runs one drop-down per EditValue call. The fields below are reset or rebuilt at the start of
	/// each call and then read by the event handlers while the drop-down is open, so the editor
	/// holds state only for the call in progress.
	/// </summary>
	internal sealed class DropDownEditor : UITypeEditor
	{
		private IWindowsFormsEditorService wfes = null;


		private object _oldValue = null;
		private ListBox listBox = null;
		/// <summary>
		/// Set by a mouse click, Space or Return in the list. The selected row is taken as the new
		/// value only when this is true after the drop-down closes, so closing any other way
		/// cancels.
		/// </summary>
		private bool _clicked = false;
		/// <summary>
		/// True when there is nothing to offer: no EditorData, or no list and a blank value. The
		/// drop-down then shows one empty row and EditValue returns the incoming value unchanged.
		/// </summary>
		private bool _returnAsIs = false;
		/// <summary>
		/// True when the current value was missing from the list and was inserted at row 0; picking
		/// that row counts as cancel.
		/// </summary>
		private bool zeroIndexIsCancel;
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			EditorData editorData = value as EditorData;
			this._returnAsIs = false;
			this.zeroIndexIsCancel = false;
			
			// A value that is not an EditorData, including null, is shown as an empty list and
			// returned as is.
			if (editorData == null)
			{
				this._returnAsIs = true;
				editorData = new EditorData();
			}

			// With no choices and a current value that is null, empty or only spaces, there is
			// nothing to pick.
			if (editorData.ValuesList == null || editorData.ValuesList.Count < 1)
			{
				if (editorData.ObjectValue == null || string.IsNullOrEmpty(editorData.ObjectValue.ToString().Trim()))
				{
					this._returnAsIs = true;
				}
			}

			this._oldValue = editorData.ObjectValue;

			// Using an empty string instead of null lets the ToString calls below run without null
			// checks.
			if (_oldValue == null)
				_oldValue = string.Empty;

			wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			_clicked = false;

			listBox = new ListBox();

			if (_returnAsIs)
			{
				listBox.Items.Add("");
				listBox.SelectedIndex = 0;
			}
			else
			{
				// With no list but a non-blank value, the only row is the current value itself.
				if (editorData.ValuesList == null || editorData.ValuesList.Count < 1)
				{
					listBox.Items.Add(this._oldValue as object);
				}
				else
				{
					for (int _i = 0; _i < editorData.ValuesList.Count; _i++)
					{
						listBox.Items.Add(editorData.ValuesList[_i] as object);
					}
				}
				// FindString matches the start of an item's text, ignoring case, and yields -1
				// when nothing matches, which leaves no row selected. For example, an old value
				// "INT" selects "INTEGER" if that item comes first.
				listBox.SelectedIndex = listBox.FindString(_oldValue.ToString());
			}

			bool iconnectionFirst = false;

			// This is an exact match that ignores case and surrounding spaces, unlike the prefix
			// match above: old value " abc" matches an item "ABC" but not "ABCD".
			if (_oldValue != null && !string.IsNullOrEmpty(_oldValue.ToString().Trim()))
			{
				foreach (object obj in listBox.Items)
				{
					string str = "";
					if (obj != null)
						str = obj.ToString().ToUpper().Trim();
					if (_oldValue.ToString().ToUpper().Trim() == str)
						iconnectionFirst = true;
				}
			}
			
			// A non-blank current value that is not among the choices is put at the top so the
			// user sees it; choosing it keeps the old value instead of replacing it.
			if (!iconnectionFirst && _oldValue != null && !string.IsNullOrEmpty(_oldValue.ToString().Trim()))
			{
				listBox.Items.Insert(0, _oldValue as object);
				zeroIndexIsCancel = true;
			}

			// Calculate the size of the drop-down
			int height = listBox.Items.Count * 13;
			// Each row gets 13 pixels and the total is clamped to 13..300. For example, 5 rows
			// give 65, while 30 rows would give 390 and are cut to 300.
			if (height > 300)
				height = 300;
			if (height < 13)
				height = 13;
			listBox.Size = new Size(80, height);

			listBox.BorderStyle = BorderStyle.None;
			// The handlers are attached to the ListBox created in this call, so each call's list
			// has exactly one of each.
			listBox.Click += new EventHandler(tbText_Click);
			listBox.KeyDown += new KeyEventHandler(listBox_KeyDown);
			listBox.PreviewKeyDown += new PreviewKeyDownEventHandler(listBox_PreviewKeyDown);
			// This call blocks until the drop-down closes, either through CloseDropDown in the
			// handlers or when the user dismisses it. The code after it reads the state the
			// handlers left.
			wfes.DropDownControl(listBox);
			// Nothing could be chosen, so the outcome is Cancel whatever was clicked.
			if (_returnAsIs)
			{
				this._dialogResult = DialogResult.Cancel;
				return value;
			}

			int index = -1;
			bool selectIndex = false;
			// The selected row is read only when a handler marked the close as a choice.
			if (_clicked)
			{
				try
				{
					index = listBox.SelectedIndex;
					selectIndex = true;
				}
				catch
				{
				}
			}

			if (selectIndex)
			{
				if (index >= 0)
				{
					// Row 0 is the inserted current value here, so the property keeps its incoming
					// value.
					if (zeroIndexIsCancel && index == 0)
					{
						this._dialogResult = DialogResult.Cancel;
						return value;
					}
					// The incoming EditorData is also updated in place, so a caller holding it
					// sees the chosen item in ObjectValue.
					editorData.ObjectValue = listBox.Items[index];
					// The result carries the item's text as ToStringValue, which is what
					// EditorData.ToString returns, and the item itself as ObjectValue.
					EditorData editorData2 = new EditorData(listBox.Items[index].ToString());
					editorData2.ObjectValue = listBox.Items[index];
					this._dialogResult = DialogResult.OK;
					// The property is written directly as well as returned. If it currently holds
					// a value of the item's own type, the raw item is stored; if it holds an
					// EditorData, the new EditorData is stored; otherwise only the return value
					// carries the choice.
					object objOld = context.PropertyDescriptor.GetValue(context.Instance);
					if (objOld.GetType() == editorData2.ObjectValue.GetType())
						context.PropertyDescriptor.SetValue(context.Instance, editorData2.ObjectValue);
					else if (objOld.GetType() == editorData2.GetType())
						context.PropertyDescriptor.SetValue(context.Instance, editorData2);
					return editorData2;
					
				}
			}
			// Reached when no row is selected or no choice was made: the outcome is Cancel with
			// the incoming value.
			this._dialogResult = DialogResult.Cancel;
			return value;
		}

		/// <summary>
		/// Return only marks the close as a choice; it does not call CloseDropDown itself.
		/// </summary>
		private void listBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this._clicked = true;
			}
		}

		/// <summary>
		/// Space marks a choice and closes the list, so the row highlighted with the keyboard is
		/// taken.
		/// </summary>
		private void listBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				this._clicked = true;
				wfes.CloseDropDown();
			}
		}

		/// <summary>
		/// A click anywhere in the list, once the drop-down service has been obtained, takes
		/// whichever row is currently selected.
		/// </summary>
		private void tbText_Click(object sender, EventArgs e)
		{
			if (this.wfes != null)
			{
				this._clicked = true;
				wfes.CloseDropDown();
			}
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Outcome of the latest EditValue call. It is OK only when a row other than an inserted
		/// current value was picked, and Cancel otherwise and before any call.
		/// </summary>
		public DialogResult DialogResult
		{
			get
			{
				return this._dialogResult;
			}
		}

		private DialogResult _dialogResult = DialogResult.Cancel;
	}
	#endregion

	#region EditorData
	/// <summary>
	/// Description of EditorData.
	/// </summary>
	public sealed class EditorData
	{
		private System.Collections.ArrayList _valuesList;
		private System.Data.DataTable _dt;
		private bool _banEdit;
		/// <summary>
		/// ObjectValue starts as an empty string, not null, so a new EditorData with no ValuesList
		/// makes DropDownEditor return the value as is.
		/// </summary>
		private object _objectValue = "";
		private string _toStringValue = "";
		private string _title1 = "";
		private string _title2 = "";
		private string _commonTitle = "";

		private string _tempValueTableName = "";
		private string _tempValueSchemaName = "";

		public EditorData()
		{
		}

		/// <summary>
		/// The given text is what ToString returns; DropDownEditor passes the chosen item's text
		/// here.
		/// </summary>
		public EditorData(string toStringValue)
		{
			this._toStringValue = toStringValue;
		}

		/// <summary>
		/// These are the choices DropDownEditor lists, in order. When null or empty, the editor
		/// offers only the current ObjectValue.
		/// </summary>
		public System.Collections.ArrayList ValuesList
		{
			get
			{
				return _valuesList;
			}
			set
			{
				_valuesList = value;
			}
		}

		public object ObjectValue
		{
			get
			{
				return _objectValue;
			}
			set
			{
				_objectValue = value;
			}
		}

		public System.Data.DataTable DataSource
		{
			get
			{
				return _dt;
			}
			set
			{
				_dt = value;
			}
		}

		public string ToStringValue
		{
			get
			{
				return _toStringValue;
			}
			set
			{
				_toStringValue = value;
			}
		}

		public bool BanEdit
		{
			get
			{
				return _banEdit;
			}
			set
			{
				this._banEdit = value;
			}
		}

		public string Title1
		{
			get
			{
				return this._title1;
			}
			set
			{
				this._title1 = value;
			}
		}

		public string Title2
		{
			get
			{
				return this._title2;
			}
			set
			{
				this._title2 = value;
			}
		}

		public string CommonTitle
		{
			get
			{
				return this._commonTitle;
			}
			set
			{
				this._commonTitle = value;
			}
		}

		/// <summary>
		/// during command shows
		/// </summary>
		public string TempValueTableName
		{
			get
			{
				return this._tempValueTableName;
			}
			set
			{
				this._tempValueTableName = value;
			}
		}
		/// <summary>
		/// during command shows
		/// </summary>
		public string TempValueSchemaName
		{
			get
			{
				return this._tempValueSchemaName;
			}
			set
			{
				this._tempValueSchemaName = value;
			}
		}

		/// <summary>
		/// Returns only the text set at construction or through ToStringValue, an empty string by
		/// default; ObjectValue plays no part.
		/// </summary>
		public override string ToString()
		{
			return this._toStringValue;
		}
	}
	#endregion

	#region ErrorInfo
	/// <summary>
	/// Description of ErrorInfo.
	/// </summary>
	public class ErrorInfo
	{
		public string PropertyName { get; set; }

		public string Title { get; set; }

		public string Message { get; set; }
	}
	#endregion

	#region ScriptOptions
	/// <summary>
	/// Each switch is a plain bool with the default given on its field, and the static methods
	/// return new instances set up for particular uses.
	/// </summary>
	[Serializable()]
	public class ScriptOptions : ICloneable
	{
		private bool _checkForExistenceEnabled;
		private bool _dropsEnabled;
		private bool _databaseQualifyEnabled;
		private bool _noIdentityInfoEnabled;
		private bool _headersEnabled = true;
		private bool _schemaQualifyEnabled = true;
		private bool _objectPermissionsEnabled = true;
		private bool _objectSecurablesEnabled = true;
		private bool _bindingsEnabled = true;
		private bool _scriptIndexes = true;
		private bool _scriptSchemas = false;
		private bool _scriptTriggers = true;
		private bool _scriptRules = false;
		private bool _scriptDefaults = false;
		private bool _scriptUddts = false;
		private bool _batchSeparatorEnabled = true;
		private bool _extendedPropertiesEnabled = true;
		private bool _checksEnabled = true;
		private bool _defaultsEnabled = true;
		private bool _foreignKeysEnabled = true;
		private bool _primaryKeysEnabled = true;
		private bool _uniqueKeysEnabled = true;
		private bool _useStatementEnabled = true;
		private bool _scriptPartitionScheme = false;
		private bool _ansiNullsEnabled = true;
		private bool _quotedIdentifierEnabled = true;
		private bool _scriptCollationEnabled = true;

		private bool _alterBodyScript;
		private bool _showPasswordOpenly;
		/// <summary>
		/// Used for the Script Page display only
		/// </summary>
		private bool _scriptForScriptPage;

		public ScriptOptions(IConnection iconnection)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ScriptOptions()
		{
		}

		public bool HeadersEnabled
		{
			get
			{
				return this._headersEnabled;
			}
			set
			{
				this._headersEnabled = value;
			}
		}

		public bool CheckForExistenceEnabled
		{
			get
			{
				return this._checkForExistenceEnabled;
			}
			set
			{
				this._checkForExistenceEnabled = value;
			}
		}

		public bool DropsEnabled
		{
			get
			{
				return this._dropsEnabled;
			}
			set
			{
				this._dropsEnabled = value;
			}
		}

		public bool SchemaQualifyEnabled
		{
			get
			{
				return this._schemaQualifyEnabled;
			}
			set
			{
				this._schemaQualifyEnabled = value;
			}
		}

		[Obsolete]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool DatabaseQualifyEnabled
		{
			get
			{
				return this._databaseQualifyEnabled;
			}
			set
			{
				this._databaseQualifyEnabled = value;
			}
		}

		public bool ObjectPermissionsEnabled
		{
			get
			{
				return this._objectPermissionsEnabled;
			}
			set
			{
				this._objectPermissionsEnabled = value;
			}
		}

		public bool ObjectSecurablesEnabled
		{
			get
			{
				return this._objectSecurablesEnabled;
			}
			set
			{
				this._objectSecurablesEnabled = value;
			}
		}

		public bool ScriptIndexesEnabled
		{
			get
			{
				return this._scriptIndexes;
			}
			set
			{
				this._scriptIndexes = value;
			}
		}

		public bool ScriptSchemasEnabled
		{
			get
			{
				return this._scriptSchemas;
			}
			set
			{
				this._scriptSchemas = value;
			}
		}

		public bool NoIdentityInfoEnabled
		{
			get
			{
				return this._noIdentityInfoEnabled;
			}
			set
			{
				this._noIdentityInfoEnabled = value;
			}
		}

		public bool BindingsEnabled
		{
			get
			{
				return this._bindingsEnabled;
			}
			set
			{
				this._bindingsEnabled = value;
			}
		}

		public bool ScriptTriggersEnabled
		{
			get
			{
				return this._scriptTriggers;
			}
			set
			{
				this._scriptTriggers = value;
			}
		}

		public bool ScriptRulesEnabled
		{
			get
			{
				return this._scriptRules;
			}
			set
			{
				this._scriptRules = value;
			}
		}

		public bool ScriptDefaultsEnabled
		{
			get
			{
				return this._scriptDefaults;
			}
			set
			{
				this._scriptDefaults = value;
			}
		}

		public bool ScriptUddtsEnabled
		{
			get
			{
				return this._scriptUddts;
			}
			set
			{
				this._scriptUddts = value;
			}
		}

		public bool ScriptPartitionSchemeEnabled
		{
			get
			{
				return this._scriptPartitionScheme;
			}
			set
			{
				this._scriptPartitionScheme = value;
			}
		}

		public bool BatchSeparatorEnabled
		{
			get
			{
				return this._batchSeparatorEnabled;
			}
			set
			{
				this._batchSeparatorEnabled = value;
			}
		}

		public bool ExtendedPropertiesEnabled
		{
			get
			{
				return this._extendedPropertiesEnabled;
			}
			set
			{
				this._extendedPropertiesEnabled = value;
			}
		}

		public bool ChecksEnabled
		{
			get
			{
				return this._checksEnabled;
			}
			set
			{
				this._checksEnabled = value;
			}
		}

		public bool DefaultsEnabled
		{
			get
			{
				return this._defaultsEnabled;
			}
			set
			{
				this._defaultsEnabled = value;
			}
		}

		public bool ForeignKeysEnabled
		{
			get
			{
				return this._foreignKeysEnabled;
			}
			set
			{
				this._foreignKeysEnabled = value;
			}
		}

		public bool PrimaryKeysEnabled
		{
			get
			{
				return this._primaryKeysEnabled;
			}
			set
			{
				this._primaryKeysEnabled = value;
			}
		}

		public bool UniqueKeysEnabled
		{
			get
			{
				return this._uniqueKeysEnabled;
			}
			set
			{
				this._uniqueKeysEnabled = value;
			}
		}

		public bool UseStatementEnabled
		{
			get
			{
				return this._useStatementEnabled;
			}
			set
			{
				this._useStatementEnabled = value;
			}
		}

		public bool AnsiNullsEnabled
		{
			get
			{
				return this._ansiNullsEnabled;
			}
			set
			{
				this._ansiNullsEnabled = value;
			}
		}

		public bool QuotedIdentifierEnabled
		{
			get
			{
				return this._quotedIdentifierEnabled;
			}
			set
			{
				this._quotedIdentifierEnabled = value;
			}
		}

		public bool ScriptCollationEnabled
		{
			get
			{
				return this._scriptCollationEnabled;
			}
			set
			{
				this._scriptCollationEnabled = value;
			}
		}

		public bool ScriptForScriptPage
		{
			get { return this._scriptForScriptPage; }
			set { this._scriptForScriptPage = value; }
		}

		public bool AlterBodyScript
		{
			get { return this._alterBodyScript; }
			set { this._alterBodyScript = value; }
		}

		/// <summary>
		/// True: show the encrypted password directly
		/// </summary>
		public bool ShowPasswordOpenly
		{
			get { return this._showPasswordOpenly; }
			set { this._showPasswordOpenly = value; }
		}

		/// <summary>
		/// Every field is a bool, so the memberwise copy shares nothing with the original; changing
		/// the clone leaves this instance untouched.
		/// </summary>
		public ScriptOptions CloneDeep()
		{
			ScriptOptions rt = (ScriptOptions)this.MemberwiseClone();
			return rt;
		}

		/// <summary>
		/// This is the ICloneable entry point and returns the same kind of copy as CloneDeep.
		/// </summary>
		public object Clone()
		{
			return this.CloneDeep();
		}

		/// <summary>
		/// Returns the field defaults unchanged.
		/// </summary>
		public static ScriptOptions GetScriptOptionsForDOE(IConnection iconnection)
		{
			ScriptOptions dooro = new ScriptOptions(iconnection);
			return dooro;
		}

		public static ScriptOptions GetScriptOptionsForRecreateSource(IConnection iconnection)
		{
			// The property below builds a new instance on every read, so the caller gets its own
			// copy to change.
			ScriptOptions ssoForRecreate = ScriptOptionsForRecreateSource;
			return ssoForRecreate;
		}

		/// <summary>
		/// Field defaults with headers and collation off and ScriptForScriptPage on. The USE, ANSI
		/// nulls and quoted identifier flags are set to true, which is also their default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ScriptOptions ScriptOptionsForRecreateSource
		{
			get
			{
				ScriptOptions sso = new ScriptOptions();
				sso.HeadersEnabled = false;
				sso.UseStatementEnabled = true;
				sso.AnsiNullsEnabled = true;
				sso.QuotedIdentifierEnabled = true;
				sso.ScriptForScriptPage = true;
				sso.ScriptCollationEnabled = false;
				return sso;
			}
		}

		/// <summary>
		/// Recreate-source preset with AlterBodyScript turned on.
		/// </summary>
		public static ScriptOptions GetScriptOptionsForRecreateSource_Alter(IConnection iconnection)
		{
			ScriptOptions sso = GetScriptOptionsForRecreateSource(iconnection);
			sso.AlterBodyScript = true;
			return sso;
		}

		/// <summary>
		/// Starts from the alter preset, then turns headers on and the USE statement off. The
		/// result has headers on, USE off, collation off, and alter body and ScriptForScriptPage
		/// on.
		/// </summary>
		public static ScriptOptions GetScriptOptionsAlterInEditor(IConnection iconnection)
		{
			ScriptOptions sso = GetScriptOptionsForRecreateSource_Alter(iconnection);
			sso.HeadersEnabled = true;
			sso.UseStatementEnabled = false;
			return sso;
		}

		/// <summary>
		/// Both arguments are passed on, and the result is the recreate-source preset with
		/// ScriptForScriptPage on.
		/// </summary>
		public static ScriptOptions GetScriptOptionsForSource(IConnection iconnection, ToadObjectType type)
		{
			ScriptOptions sso = ReadScriptOptionsFromSettings(iconnection, type);
			return sso;
		}

		/// <summary>
		/// Field defaults with the USE statement off; schema qualification is set to true, which is
		/// its default.
		/// </summary>
		public static ScriptOptions GetScriptOptionsForDrop(IConnection iconnection)
		{
			ScriptOptions sso = new ScriptOptions(iconnection);
			sso.SchemaQualifyEnabled = true;
			sso.UseStatementEnabled = false;
			return sso;
		}

		private static ScriptOptions ReadScriptOptionsFromSettings(IConnection iconnection, ToadObjectType type)
		{
			ScriptOptions sso = ScriptOptionsForRecreateSource;
			sso.ScriptForScriptPage = true;
			return sso;
		}
	}
	#endregion
}
