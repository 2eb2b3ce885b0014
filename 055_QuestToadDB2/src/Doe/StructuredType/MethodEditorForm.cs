/*
 * Dialog that edits one structured-type method (IMethod): its name, specific name, language,
 * return type, ordered parameters and language options. The second constructor copies the method
 * into the controls. The parameter grid is bound to the method's Parameters list, and the add,
 * edit, remove and move buttons change that bound list in place. The language options are copied
 * into a single LanguageProperties object shown in the vertical property grid. On OK, collectInfo
 * writes the names, return type and options back to the method. The isAlterMode and isViewMode
 * setters lock controls through setMode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	/// <summary>
	/// Modal editor; callers read the edited object back through Method after the dialog closes
	/// with OK.
	/// </summary>
	public sealed class MethodEditorForm : BaseEditorForm
	{
		//*****************************************
		#region ILanguageProperties
		public interface ILanguageProperties
		{
			/// <summary>
			/// Contract for the per-language option set; in the shown code only LanguageProperties
			/// implements it.
			/// </summary>
			Boolean IsDeterministic { get; set; }
			Boolean IsExternalAction { get; set; }
			Boolean IsInheritSpecialRegisters { get; set; }
			Boolean IsFenced { get; set; }
			Boolean IsThreadsafe { get; set; }
			Boolean IsCalled { get; set; }
			Boolean IsFinalCall { get; set; }
			Boolean IsDBInfo { get; set; }

			/// <summary>
			/// Scratchpad length, where 0 means no scratchpad.
			/// </summary>
			Int32 Scratchpad { get; set; }
			String Access { get; set; }
			String CCSID { get; set; }
		}
		#endregion ILanguageProperties
		//*****************************************
		#region LanguageProperties
		public sealed class LanguageProperties : ILanguageProperties
		{
			public Boolean IsDeterministic { get; set; }
			public Boolean IsExternalAction { get; set; }
			public Boolean IsInheritSpecialRegisters { get; set; }
			/// <summary>
			/// Any value other than "ASCII" or "UNICODE", including null, is stored as "ASCII".
			/// </summary>
			public String CCSID
			{
				get { return m_ccsid;}
				set
				{ m_ccsid = (value != "ASCII" && value != "UNICODE") ? "ASCII" : value; }
			}
			public Boolean IsFenced { get; set; }
			public Boolean IsThreadsafe { get; set; }
			public Boolean IsCalled { get; set; }
			public Boolean IsFinalCall { get; set; }			 	
			public Boolean IsDBInfo { get; set; }
				
			/// <summary>
			/// Only 0 to 320000 is kept; for example 400000 or -5 is stored as 0.
			/// </summary>
			public Int32 Scratchpad 
			{
				get { return m_scratchpad; }
				set { m_scratchpad = (value > -1 && value < 320001) ? value : 0; }
			}
			/// <summary>
			/// Only the three listed clauses are kept. Anything else, including "DEFAULT" or null,
			/// becomes "READS SQL DATA".
			/// </summary>
			public String Access
			{
				get { return m_access; }
				set { m_access = (value != "MODIFIES SQL DATA" &&
								  value != "CONTAINS SQL" && value != "NO SQL") ? "READS SQL DATA" : value; }
			}

			
			/// <summary>
			/// The defaults match what the CCSID and Access setters fall back to, so a fresh
			/// instance is already in range.
			/// </summary>
			private String m_ccsid = "ASCII";
			private Int32 m_scratchpad;
			private String m_access = "READS SQL DATA";

		}
		#endregion LanguageProperties

		//***************************************************
		#region --------------  .ctor  --------------
		public MethodEditorForm()
		{
			// Must run first, because every line below and the second constructor touch the
			// designer-created controls.
			InitializeComponent();

			FormHelpFile = "TS90.chm";
			FormHelpTopic = "53";
			Connection = Quest.Toad.Util.Global.CurrentConnection;

			btnUp.ImageList = Quest.Toad.Util.Global.ImageList;
			btnDown.ImageList = Quest.Toad.Util.Global.ImageList;

			selectType.IsHideAdvancedOptions = true;		 
		}

		/// <summary>
		/// This is the working constructor: the parameterless one only builds the UI, and init
		/// needs m_method set.
		/// </summary>
		public MethodEditorForm(IMethod method, Toad.Db.IConnection connection, String scheme, String caption)
			: this()
		{
			SetCaption(caption);
			m_method = method;
			// The grid is bound to the method's own list, so parameter changes from the buttons
			// apply to it directly.
			gridControlParameters.DataSource = m_method.Parameters;

			selectType.CurrentConnection = connection;
			selectType.CurrentSchema = scheme;
			selectType.SelectedTypeOptions = m_method.ReturnTypeOptions;
			selectType.IsAsLocator = m_method.ReturnTypeIsAsLocator;
			
			init();
			// Assigned again because init sets SelectedTypeTrl and the language index after the
			// first assignment, and both act on selectType.
			selectType.SelectedTypeOptions = m_method.ReturnTypeOptions; // necessary after properties init.
		}
		#endregion  ----------------------------

		#region public
		public IMethod Method { get { return m_method; } }

		/// <summary>
		/// Every set re-runs setMode, so setting either flag updates the controls at once.
		/// </summary>
		public Boolean isAlterMode
		{
			get { return m_isAlterMode; }
			set
			{
				m_isAlterMode = value;
				setMode();
			}
		}

		public Boolean isViewMode
		{
			get { return m_isViewMode; }
			set
			{
				m_isViewMode = value;
				setMode();
			}
		}
		#endregion public

		//*******************************************
		#region private
		private void init()
		{
			// The item order is fixed: index 0 is C, 1 Java, 2 OLE and 3 SQL. The index mappings
			// in init, method2lang, lang2method, btnAdd_Click and
			// comboLanguages_SelectedIndexChanged all rely on it.
			comboLanguages.Properties.Items.Clear();
			comboLanguages.Properties.Items.Add(Quest.Toad.Util.Global.GetString("C"));
			comboLanguages.Properties.Items.Add(Quest.Toad.Util.Global.GetString("Java"));
			comboLanguages.Properties.Items.Add(Quest.Toad.Util.Global.GetString("Ole"));
			comboLanguages.Properties.Items.Add(Quest.Toad.Util.Global.GetString("SQL"));

			if (!String.IsNullOrEmpty(m_method.Name))
			{ textName.Text = NameToUI(m_method.Name); }

			if (!String.IsNullOrEmpty(m_method.SpecificName))
			{ txtSpecificName.Text = NameToUI(m_method.SpecificName); }

			selectType.SelectedTypeTrl = m_method.ReturnTypeTrl;
			checkSelfAsResult.Checked = m_method.IsSelfAsResult;
			// Called directly so selectType's enabled state matches the box even if assigning
			// Checked raised no change event.
			checkSelfAsResult_CheckedChanged(null, EventArgs.Empty);

			// The vertical grid binds to a list, so the single options object is wrapped in a
			// one-item list. Edits in the grid change m_props.
			m_props = new LanguageProperties(); 
			IList lstProps = new ArrayList();
			lstProps.Add(m_props);
			gridProperties.DataSource = lstProps;

			method2lang(m_method, m_props);
			if (m_method == null) return;
			// Any language other than C, Java or OLE maps to index 3, which is SQL.
			comboLanguages.SelectedIndex = m_method.Language == MethodLanguages.C
				? 0 : m_method.Language == MethodLanguages.Java
				? 1 : m_method.Language == MethodLanguages.OLE ? 2 : 3;
			// Threadsafe is editable only for fenced routines; the same rule is kept in setMode
			// and repItemComboBool_EditValueChanging.
			rowThreadsafe.Enabled = m_props.IsFenced;
		}


		/// <summary>
		/// Copies the method's options into the grid object. Enum values become the text values the
		/// grid combos show.
		/// </summary>
		private void method2lang(IMethod method, LanguageProperties props)
		{
			if (method == null || props == null) return;
			props.Access = m_method.SQLAction == SQLActions.ContainsSql ? "CONTAINS SQL" : m_method.SQLAction == SQLActions.NoSql ? "NO SQL" : m_method.SQLAction == SQLActions.ModifiesSqlData ? "MODIFIES SQL DATA" : "READS SQL DATA";
			props.CCSID = m_method.ParameterCCSID == ParameterCCSIDs.ASCII ? "ASCII" : "UNICODE";
 
			// If this changes the index to 3, the change handler runs and sets Access to
			// "DEFAULT", which the Access setter stores as "READS SQL DATA".
			comboLanguages.SelectedIndex = method.Language == MethodLanguages.C
				? 0 : method.Language == MethodLanguages.Java
				? 1 : method.Language == MethodLanguages.OLE ? 2 : 3;
			props.IsDeterministic = m_method.IsDeterministic;
			props.IsExternalAction = m_method.ExternalAction;
			props.IsFenced = m_method.Fenced;
			props.IsThreadsafe = m_method.ThreadSafe;
			// A disabled scratchpad shows as 0. For example, Scratchpad=true with length 100 shows
			// 100, and Scratchpad=false shows 0 whatever the stored length.
			props.Scratchpad = m_method.Scratchpad ? m_method.ScratchpadLength : 0;
			props.IsCalled = m_method.IsNullCall;
			props.IsFinalCall = m_method.FinalCall;
			props.IsDBInfo = m_method.DBInfo;
			props.IsInheritSpecialRegisters = m_method.InheritSpecialRegisters;
		}

		/// <summary>
		/// Reverse of method2lang. Any Access text that isn't one of the three known clauses maps
		/// back to ReadsSqlData, and any CCSID other than "ASCII" maps to UNICODE.
		/// </summary>
		private void lang2method(LanguageProperties props, IMethod method)
		{
			if (method == null || props == null) return;
			m_method.SQLAction = props.Access == "CONTAINS SQL" ? SQLActions.ContainsSql : props.Access == "NO SQL" ? SQLActions.NoSql : props.Access == "MODIFIES SQL DATA" ? SQLActions.ModifiesSqlData : SQLActions.ReadsSqlData;
			m_method.ParameterCCSID = props.CCSID == "ASCII" ? ParameterCCSIDs.ASCII : ParameterCCSIDs.UNICODE;
			// The same fixed index order as the combo items; any index other than 0, 1 or 2 gives
			// SQL.
			method.Language= comboLanguages.SelectedIndex == 0 ? MethodLanguages.C 
				: comboLanguages.SelectedIndex == 1 ? MethodLanguages.Java
				: comboLanguages.SelectedIndex == 2 ? MethodLanguages.OLE : MethodLanguages.SQL;
			m_method.IsDeterministic = props.IsDeterministic;
			m_method.ExternalAction = props.IsExternalAction;
			m_method.Fenced = props.IsFenced;


			m_method.ThreadSafe = props.IsThreadsafe;
			// The flag is derived from the length. A grid value of 0 gives Scratchpad=false and
			// length 0, and 100 gives true and 100.
			m_method.Scratchpad = props.Scratchpad > 0;
			m_method.ScratchpadLength = props.Scratchpad;
			m_method.IsNullCall = props.IsCalled;
			m_method.FinalCall = props.IsFinalCall;
			m_method.DBInfo = props.IsDBInfo;
			m_method.InheritSpecialRegisters = props.IsInheritSpecialRegisters;
		}

		private DBMethodParam getCurrentParam()
		{
			// Returns null when no row is focused or the focused row isn't a DBMethodParam.
			return(gridViewParams.GetRow(gridViewParams.FocusedRowHandle) as DBMethodParam);
		}

		private BindingList<DBMethodParam> getParamCollection()
		{
			return gridViewParams.DataSource as BindingList<DBMethodParam>;
		}

		/// <summary>
		/// Moves grid focus to the given parameter after the list changes, so the selection follows
		/// it.
		/// </summary>
		private void synchronize2(DBMethodParam param)
		{
			BindingList<DBMethodParam> collection = getParamCollection();
			if (collection == null || param == null) return;
			
			
			// The list index is used as the row handle; IndexOf gives -1 when the parameter isn't
			// in the list.
			gridViewParams.FocusedRowHandle = collection.IndexOf(param);
		}

		/// <summary>
		/// Runs on OK and writes every editable value back into m_method.
		/// </summary>
		private void collectInfo()
		{
			m_method.IsSelfAsResult = checkSelfAsResult.Checked;
			m_method.Name = NameToModel(textName.Text);
			m_method.SpecificName = NameToModel(txtSpecificName.Text);
			m_method.ReturnTypeIsAsLocator = selectType.IsAsLocator;
			m_method.ReturnTypeOptions = selectType.SelectedTypeOptions;
			// Commits any value still open in a property cell into m_props; without it, the last
			// edit would be missed by lang2method.
			gridProperties.CloseEditor();
			lang2method(m_props, m_method);
		}

		/// <summary>
		/// Applies the alter and view flags to the controls. View mode locks everything. Alter mode
		/// leaves editable only the property rows whose Tag converts to true.
		/// </summary>
		private void setMode()
		{
			foreach (EditorRow row in gridProperties.Rows)
			{
				// Convert.ToBoolean(null) is false, so in alter mode a row with no Tag becomes
				// read-only.
				row.Properties.ReadOnly = m_isViewMode || (m_isAlterMode 
					&& !Convert.ToBoolean(row.Tag));
				row.Enabled = !row.Properties.ReadOnly.Value;
			}

			textName.Enabled = !(m_isAlterMode || m_isViewMode);
			txtSpecificName.Enabled = !(m_isAlterMode ||m_isViewMode);
			comboLanguages.Enabled = !(m_isAlterMode || m_isViewMode); ;
			btnAdd.Enabled = !(m_isAlterMode || m_isViewMode);
			btnEdit.Enabled = !(m_isAlterMode ||m_isViewMode);
			btnRemove.Enabled = !(m_isAlterMode || m_isViewMode);
			btnUp.Enabled = !(m_isAlterMode ||m_isViewMode);
			btnDown.Enabled = !(m_isAlterMode || m_isViewMode);
			checkSelfAsResult.Enabled = !(m_isAlterMode ||m_isViewMode);
			selectType.Enabled = !(m_isAlterMode ||m_isViewMode);
			// m_props is null until init runs, so this check covers a mode set through the
			// parameterless constructor.
			if (m_props != null) rowThreadsafe.Enabled = m_props.IsFenced && !(m_isAlterMode || m_isViewMode);
		}
		#endregion private

		//*******************************************
		#region button handlers
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Nothing happens when the grid isn't bound to a BindingList of parameters.
			BindingList<DBMethodParam> collection = getParamCollection();
			if (collection == null) return;

			String title = Quest.Toad.Util.Global.GetString("Add Parameter");
			AttributeEditorForm frm = new AttributeEditorForm(selectType.CurrentConnection, selectType.CurrentSchema, title);
			frm.HelpTopic = "92";
			frm.TypeControl.IsHideAdvancedOptions = true;
			frm.TypeControl.VisibleOptions |= SelectTypeControl.TypeOptions.AsLocator;
			// The excluded built-in types depend on the language. Every language excludes BOOLEAN
			// and REFERENCE, C (index 0) also excludes LONG and DECIMAL, and OLE (index 2) also
			// excludes BIGINT.
			frm.ExcludedBuiltInTypes = new string[] { "BOOLEAN", "REFERENCE"};
			if (comboLanguages.SelectedIndex == 0) frm.ExcludedBuiltInTypes = new string[] { "BOOLEAN", "REFERENCE", "LONG", "DECIMAL" };
			if (comboLanguages.SelectedIndex == 2) frm.ExcludedBuiltInTypes = new string[] { "BOOLEAN", "REFERENCE", "LONG", "DECIMAL", "BIGINT" };
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// The typed name goes through NameToModel here; init and btnEdit_Click show stored
				// names through NameToUI.
				DBMethodParam newParam = new DBMethodParam(NameToModel(frm.AttributeName), frm.TypeControl.SelectedTypeOptions);
				newParam.IsAsLocator = frm.TypeControl.IsAsLocator;
				collection.Add(newParam);
				btnRemove.Enabled = true;
				synchronize2(newParam);
				// Edit and Remove become available as soon as the list has at least one parameter.
				btnRemove.Enabled = (collection.Count > 0);
				btnEdit.Enabled = (collection.Count > 0);
			}
			frm.Dispose();
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			// With no focused parameter, Edit does nothing.
			DBMethodParam param = getCurrentParam();
			if (param == null) { return; }
			String title = Quest.Toad.Util.Global.GetString("Edit Parameter");
			AttributeEditorForm attrEditor = new AttributeEditorForm(selectType.CurrentConnection
				, selectType.CurrentSchema, title);
			attrEditor.HelpTopic = "92";
			attrEditor.ExcludedBuiltInTypes = new String[] { "BOOLEAN", "REFERENCE" };
			if (comboLanguages.SelectedIndex == 0) attrEditor.ExcludedBuiltInTypes = new String[] { "BOOLEAN", "REFERENCE", "DECIMAL" };
			if (comboLanguages.SelectedIndex == 2) attrEditor.ExcludedBuiltInTypes = new String[] { "BOOLEAN", "REFERENCE", "DECIMAL", "BIGINT" };
			// The editor is preset with the parameter's current name, type options and locator
			// flag, so OK with no changes leaves them as they were.
			attrEditor.AttributeName = NameToUI(param.Name);
			attrEditor.TypeControl.SelectedType = param.TypeOptions.TypeName;
			attrEditor.TypeControl.SelectedTypeOptions = param.TypeOptions;
			attrEditor.TypeControl.IsHideAdvancedOptions = true;
			attrEditor.TypeControl.VisibleOptions |= SelectTypeControl.TypeOptions.AsLocator;
			attrEditor.TypeControl.IsAsLocator = param.IsAsLocator;
			if (attrEditor.ShowDialog() == DialogResult.OK)
			{
				// The name, type and locator values are copied into the same parameter object,
				// which keeps its place in the list.
				gridControlParameters.RefreshDataSource();
				param.Name = NameToModel(attrEditor.AttributeName);
				param.TypeOptions = attrEditor.TypeControl.SelectedTypeOptions;
				param.IsAsLocator = attrEditor.TypeControl.IsAsLocator;
				synchronize2(param);
			}
			attrEditor.Dispose();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			DBMethodParam param = getCurrentParam();
			if (param == null) return;
			// The focused parameter is removed from the bound list at once. Edit and Remove stay
			// enabled only while parameters remain.
			getParamCollection().Remove(param);
			btnRemove.Enabled = (getParamCollection().Count > 0);
			btnEdit.Enabled = (getParamCollection().Count > 0);
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			BindingList<DBMethodParam> collection = getParamCollection();
			DBMethodParam currentAttribute = getCurrentParam();
			// Swaps the focused parameter with the one above it by removing it and inserting it
			// one place earlier. For example, [a,b,c] with c focused at index 2 becomes [a,b],
			// then [a,c,b]. The first row stays where it is.
			int indexOfCurrent = collection.IndexOf(currentAttribute);
			if (currentAttribute == null || collection == null || collection.Count < 2 || indexOfCurrent == 0) return;
			collection.Remove(currentAttribute);
			collection.Insert(indexOfCurrent - 1, currentAttribute);
			synchronize2(currentAttribute);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			BindingList<DBMethodParam> collection = getParamCollection();
			DBMethodParam currentAttribute = getCurrentParam();
			int indexOfCurrent = collection.IndexOf(currentAttribute);
			if (currentAttribute == null || collection == null || collection.Count < 2 || indexOfCurrent == collection.Count - 1) return;
			collection.Remove(currentAttribute);
			// Mirror of btnUp_Click. For example, [a,b,c] with a focused at index 0 becomes [b,c],
			// then [b,a,c]. The last row stays where it is.
			collection.Insert(indexOfCurrent + 1, currentAttribute);
			synchronize2(currentAttribute);
		}


		/// <summary>
		/// Adjusts the property grid and return-type filter to the chosen language; index 3 is SQL.
		/// </summary>
		private void comboLanguages_SelectedIndexChanged(object sender, EventArgs e)
		{
			int languageIndex = comboLanguages.SelectedIndex;
			Boolean isSQL = (languageIndex == 3); // 3 - SQL

			// SQL and the other languages use separate Access value lists.
			rowAccess.Properties.RowEdit = (isSQL)?repItemAccessSQL:repItemAccessOLE;
			rowFenced.Visible = !isSQL;
			rowThreadsafe.Visible = !isSQL;
			rowScratchPadValue.Visible = !isSQL;
			rowFinalCall.Visible = !isSQL;
			rowDBInfo.Visible = !isSQL;

			// The Access setter stores "DEFAULT" as "READS SQL DATA".
			if (isSQL) { m_props.Access = "DEFAULT"; }

			// The return type always excludes LONG here. C adds DECIMAL, and OLE adds DECIMAL and
			// BIGINT.
			selectType.ExcludedBuildInTypes = new string[] { "BOOLEAN", "REFERENCE", "LONG" };
			if (languageIndex == 0) selectType.ExcludedBuildInTypes = new string[] { "BOOLEAN", "REFERENCE", "LONG", "DECIMAL" };
			if (languageIndex == 2) selectType.ExcludedBuildInTypes = new string[] { "BOOLEAN", "REFERENCE", "LONG", "DECIMAL", "BIGINT" };
		}
		
		/// <summary>
		/// btnOk has DialogResult OK, so the form closes after this handler has written the values
		/// back.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			collectInfo();
		}
		#endregion button handlers

		//*******************************************
		#region checkbox&text handlers
		private void checkSelfAsResult_CheckedChanged(object sender, EventArgs e)
		{
			// When the method returns itself, no separate return type can be chosen.
			selectType.Enabled = !checkSelfAsResult.Checked;
		}

		private void textName_TextChanged(object sender, EventArgs e)
		{
			// OK is available only while the name isn't empty.
			btnOk.Enabled = (textName.Text.Length != 0);
		}
		#endregion checkbox&text handlers

		//*******************************************
		#region repository item event handler
		private void repItemComboBool_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// The bool combo is shared by several rows; only the Fenced row drives the Threadsafe
			// row's enabled state.
			if (gridProperties.FocusedRow != rowFenced) { return; }
			// The value is set on m_props at once, before the grid posts it, so Threadsafe follows
			// the choice without waiting. The text is compared with "True" ignoring case.
			m_props.IsFenced = String.Compare(e.NewValue.ToString(), Boolean.TrueString, true) == 0;
			rowThreadsafe.Enabled = m_props.IsFenced;
		}

		#endregion repository item event handler

		//*******************************************
		#region designer
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MethodEditorForm));
			DBTypeOptions typeOptions = new DBTypeOptions();
			textName = new TextEdit();
			comboLanguages = new ComboBoxEdit();
			checkSelfAsResult = new CheckEdit();
			selectType = new SelectTypeControl();
			btnRemove = new SimpleButton();
			btnAdd = new SimpleButton();
			btnEdit = new SimpleButton();
			btnDown = new SimpleButton();
			btnUp = new SimpleButton();
			gridProperties = new VGridControl();
			repItemComboBool = new RepositoryItemComboBox();
			repItemComboCCSID = new RepositoryItemComboBox();
			repItemScratchpad = new RepositoryItemSpinEdit();
			repItemAccessSQL = new RepositoryItemComboBox();
			repItemAccessOLE = new RepositoryItemComboBox();
			rowDeterministic = new EditorRow();
			rowExternalAction = new EditorRow();
			rowCCSID = new EditorRow();
			rowInheritSpecialRegisters = new EditorRow();
			rowFenced = new EditorRow();
			rowThreadsafe = new EditorRow();
			rowScratchPadValue = new EditorRow();
			rowCalled = new EditorRow();
			rowAccess = new EditorRow();
			rowFinalCall = new EditorRow();
			rowDBInfo = new EditorRow();
			btnCancel = new SimpleButton();
			btnOk = new SimpleButton();
			label1 = new Label();
			label2 = new Label();
			txtSpecificName = new TextEdit();
			lblSpecificName = new Label();
			xtraTabControl1 = new XtraTabControl();
			xtraTabPageReturnType = new XtraTabPage();
			panelControl3 = new PanelControl();
			xtraTabPageParameters = new XtraTabPage();
			gridControlParameters = new GridControl();
			gridViewParams = new GridView();
			gridColumnParamName = new GridColumn();
			gridColumnAsLocator = new GridColumn();
			gridColumnParamType = new GridColumn();
			panelControl2 = new PanelControl();
			panelControl1 = new PanelControl();
			xtraTabPageProperties = new XtraTabPage();
			((ISupportInitialize)textName.Properties).BeginInit();
			((ISupportInitialize)comboLanguages.Properties).BeginInit();
			((ISupportInitialize)checkSelfAsResult.Properties).BeginInit();
			((ISupportInitialize)gridProperties).BeginInit();
			((ISupportInitialize)repItemComboBool).BeginInit();
			((ISupportInitialize)repItemComboCCSID).BeginInit();
			((ISupportInitialize)repItemScratchpad).BeginInit();
			((ISupportInitialize)repItemAccessSQL).BeginInit();
			((ISupportInitialize)repItemAccessOLE).BeginInit();
			((ISupportInitialize)txtSpecificName.Properties).BeginInit();
			((ISupportInitialize)xtraTabControl1).BeginInit();
			xtraTabControl1.SuspendLayout();
			xtraTabPageReturnType.SuspendLayout();
			((ISupportInitialize)panelControl3).BeginInit();
			panelControl3.SuspendLayout();
			xtraTabPageParameters.SuspendLayout();
			((ISupportInitialize)gridControlParameters).BeginInit();
			((ISupportInitialize)gridViewParams).BeginInit();
			((ISupportInitialize)panelControl2).BeginInit();
			panelControl2.SuspendLayout();
			((ISupportInitialize)panelControl1).BeginInit();
			panelControl1.SuspendLayout();
			xtraTabPageProperties.SuspendLayout();
			SuspendLayout();
			globalImageListManager.SetGlobalImages(toolTip, null);

			// textName
			resources.ApplyResources(textName, "textName");
			helpTopicProvider.SetHelpFile(textName, "");
			helpTopicProvider.SetHelpTopic(textName, "");
			textName.Name = "textName";
			textName.TextChanged += new EventHandler(textName_TextChanged);

			// comboLanguages
			resources.ApplyResources(comboLanguages, "comboLanguages");
			helpTopicProvider.SetHelpFile(comboLanguages, "");
			helpTopicProvider.SetHelpTopic(comboLanguages, "");
			comboLanguages.Name = "comboLanguages";
			comboLanguages.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("comboLanguages.Properties.Buttons")) });
			comboLanguages.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			comboLanguages.SelectedIndexChanged += new EventHandler(comboLanguages_SelectedIndexChanged);

			// checkSelfAsResult
			resources.ApplyResources(checkSelfAsResult, "checkSelfAsResult");
			helpTopicProvider.SetHelpFile(checkSelfAsResult, "");
			helpTopicProvider.SetHelpTopic(checkSelfAsResult, "");
			checkSelfAsResult.Name = "checkSelfAsResult";
			checkSelfAsResult.Properties.Caption = resources.GetString("checkSelfAsResult.Properties.Caption");
			checkSelfAsResult.CheckedChanged += new EventHandler(checkSelfAsResult_CheckedChanged);

			// selectType
			selectType.CurrentConnection = null;
			selectType.CurrentSchema = "";
			resources.ApplyResources(selectType, "selectType");
			selectType.ExcludedBuildInTypes = new string[] { "BOOLEAN", "REFERENCE", "DECIMAL" };
			helpTopicProvider.SetHelpFile(selectType, "");
			helpTopicProvider.SetHelpTopic(selectType, "");
			selectType.IsAsLocator = BoolOptionValues.Unknown;
			selectType.IsCompact = BoolOptionValues.Unknown;
			selectType.IsControlsEnabled = true;
			selectType.IsFileLinkControl = BoolOptionValues.Unknown;
			selectType.IsForBitData = BoolOptionValues.Unknown;
			selectType.IsHideAdvancedOptions = false;
			selectType.IsLengthEnabled = false;
			selectType.IsLogged = BoolOptionValues.No;
			selectType.IsReferenced = BoolOptionValues.Unknown;
			selectType.LOBUnit = SelectTypeControl.LOBUnits.Bytes;
			selectType.Name = "selectType";
			selectType.SelectedType = "";
			typeOptions.IsCompact = BoolOptionValues.Unknown;
			typeOptions.IsFileLinkControl = BoolOptionValues.Unknown;
			typeOptions.IsForBitData = BoolOptionValues.Unknown;
			typeOptions.IsLogged = BoolOptionValues.No;
			typeOptions.IsReference = false;
			typeOptions.IsRequiresWriteToken = BoolOptionValues.Unknown;
			typeOptions.IsSupportPointInTimeRecovery = BoolOptionValues.Unknown;
			typeOptions.Length = -1L;
			typeOptions.Precision = -1;
			typeOptions.ReadPermission = DataLinkFilePermissions.ByFileSystem;
			typeOptions.Scale = -1;
			typeOptions.SourceTypeName = "";
			typeOptions.TypeName = "";
			typeOptions.TypeSchema = "";
			typeOptions.UnlinkAction = DataLinkUnlinkAction.Unknown;
			typeOptions.WritePermission = DataLinkFilePermissions.ByFileSystem;
			selectType.SelectedTypeOptions = typeOptions;
			selectType.SelectedTypeSchema = "";
			selectType.SelectedTypeTrl = null;
			selectType.TypeLength = -1L;
			selectType.TypePrecision = -1;
			selectType.TypeRawLength = -1L;
			selectType.TypeScale = -1;
			selectType.VisibleOptions = SelectTypeControl.TypeOptions.AsLocator;

			// btnRemove
			resources.ApplyResources(btnRemove, "btnRemove");
			globalImageListManager.SetGlobalImages(btnRemove, null);
			helpTopicProvider.SetHelpFile(btnRemove, "");
			helpTopicProvider.SetHelpTopic(btnRemove, "");
			btnRemove.Image = Quest.Toad.Properties.Resources.Remove16;
			btnRemove.ImageLocation = ImageLocation.MiddleCenter;
			btnRemove.Name = "btnRemove";
			btnRemove.Click += new EventHandler(btnRemove_Click);

			// btnAdd
			globalImageListManager.SetGlobalImages(btnAdd, null);
			helpTopicProvider.SetHelpFile(btnAdd, "");
			helpTopicProvider.SetHelpTopic(btnAdd, "");
			btnAdd.Image = Quest.Toad.Properties.Resources.Add16;
			btnAdd.ImageLocation = ImageLocation.MiddleCenter;
			resources.ApplyResources(btnAdd, "btnAdd");
			btnAdd.Name = "btnAdd";
			btnAdd.Click += new EventHandler(btnAdd_Click);

			// btnEdit
			globalImageListManager.SetGlobalImages(btnEdit, null);
			helpTopicProvider.SetHelpFile(btnEdit, "");
			helpTopicProvider.SetHelpTopic(btnEdit, "");
			btnEdit.Image = Quest.Toad.Properties.Resources.Edit16;
			btnEdit.ImageLocation = ImageLocation.MiddleCenter;
			resources.ApplyResources(btnEdit, "btnEdit");
			btnEdit.Name = "btnEdit";
			btnEdit.Click += new EventHandler(btnEdit_Click);

			// btnDown
			globalImageListManager.SetGlobalImages(btnDown, null);
			helpTopicProvider.SetHelpFile(btnDown, "");
			helpTopicProvider.SetHelpTopic(btnDown, "");
			btnDown.Image = Quest.Toad.Properties.Resources.ArrowDown16;
			btnDown.ImageLocation = ImageLocation.MiddleCenter;
			resources.ApplyResources(btnDown, "btnDown");
			btnDown.Name = "btnDown";
			btnDown.Click += new EventHandler(btnDown_Click);

			// btnUp
			globalImageListManager.SetGlobalImages(btnUp, null);
			helpTopicProvider.SetHelpFile(btnUp, "");
			helpTopicProvider.SetHelpTopic(btnUp, "");
			btnUp.Image = Quest.Toad.Properties.Resources.ArrowUp16;
			btnUp.ImageLocation = ImageLocation.MiddleCenter;
			resources.ApplyResources(btnUp, "btnUp");
			btnUp.Name = "btnUp";
			btnUp.Click += new EventHandler(btnUp_Click);

			// gridProperties
			resources.ApplyResources(gridProperties, "gridProperties");
			globalImageListManager.SetGlobalImages(gridProperties, null);
			helpTopicProvider.SetHelpFile(gridProperties, "");
			helpTopicProvider.SetHelpTopic(gridProperties, "");
			gridProperties.Name = "gridProperties";
			gridProperties.RepositoryItems.AddRange(new RepositoryItem[] {
				repItemComboBool, repItemComboCCSID, repItemScratchpad, repItemAccessSQL, repItemAccessOLE });
			gridProperties.Rows.AddRange(new BaseRow[] {
				rowDeterministic, rowExternalAction, rowCCSID, rowInheritSpecialRegisters, rowFenced, rowThreadsafe,
				rowScratchPadValue, rowCalled, rowAccess, rowFinalCall, rowDBInfo });

			// repItemComboBool
			resources.ApplyResources(repItemComboBool, "repItemComboBool");
			repItemComboBool.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("repItemComboBool.Buttons")) });
			repItemComboBool.Items.AddRange(new object[] {
				resources.GetString("repItemComboBool.Items"), resources.GetString("repItemComboBool.Items1") });
			repItemComboBool.Name = "repItemComboBool";
			repItemComboBool.TextEditStyle = TextEditStyles.DisableTextEditor;
			repItemComboBool.EditValueChanging += new ChangingEventHandler(repItemComboBool_EditValueChanging);

			// repItemComboCCSID
			resources.ApplyResources(repItemComboCCSID, "repItemComboCCSID");
			repItemComboCCSID.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("repItemComboCCSID.Buttons")) });
			repItemComboCCSID.Items.AddRange(new object[] {
				resources.GetString("repItemComboCCSID.Items"), resources.GetString("repItemComboCCSID.Items1") });
			repItemComboCCSID.Name = "repItemComboCCSID";
			repItemComboCCSID.TextEditStyle = TextEditStyles.DisableTextEditor;

			// repItemScratchpad
			resources.ApplyResources(repItemScratchpad, "repItemScratchpad");
			repItemScratchpad.Buttons.AddRange(new EditorButton[] { new EditorButton() });
			repItemScratchpad.MaxValue = new decimal(new int[] { 32767, 0, 0, 0 });
			repItemScratchpad.Name = "repItemScratchpad";

			// repItemAccessSQL
			resources.ApplyResources(repItemAccessSQL, "repItemAccessSQL");
			repItemAccessSQL.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("repItemAccessSQL.Buttons")) });
			repItemAccessSQL.Items.AddRange(new object[] {
				resources.GetString("repItemAccessSQL.Items"), resources.GetString("repItemAccessSQL.Items1") });
			repItemAccessSQL.Name = "repItemAccessSQL";
			repItemAccessSQL.TextEditStyle = TextEditStyles.DisableTextEditor;

			// repItemAccessOLE
			resources.ApplyResources(repItemAccessOLE, "repItemAccessOLE");
			repItemAccessOLE.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("repItemAccessOLE.Buttons")) });
			repItemAccessOLE.Items.AddRange(new object[] {
				resources.GetString("repItemAccessOLE.Items"), resources.GetString("repItemAccessOLE.Items1"),
				resources.GetString("repItemAccessOLE.Items2") });
			repItemAccessOLE.Name = "repItemAccessOLE";
			repItemAccessOLE.TextEditStyle = TextEditStyles.DisableTextEditor;

			// rowDeterministic
			resources.ApplyResources(rowDeterministic, "rowDeterministic");
			rowDeterministic.Properties.Caption = resources.GetString("rowDeterministic.Properties.Caption");
			rowDeterministic.Properties.FieldName = "IsDeterministic";
			rowDeterministic.Properties.RowEdit = repItemComboBool;

			// rowExternalAction
			resources.ApplyResources(rowExternalAction, "rowExternalAction");
			rowExternalAction.OptionsRow.AllowSize = false;
			rowExternalAction.Properties.Caption = resources.GetString("rowExternalAction.Properties.Caption");
			rowExternalAction.Properties.FieldName = "IsExternalAction";
			rowExternalAction.Properties.RowEdit = repItemComboBool;

			// rowCCSID
			resources.ApplyResources(rowCCSID, "rowCCSID");
			rowCCSID.OptionsRow.AllowSize = false;
			rowCCSID.Properties.Caption = resources.GetString("rowCCSID.Properties.Caption");
			rowCCSID.Properties.FieldName = "CCSID";
			rowCCSID.Properties.RowEdit = repItemComboCCSID;

			// rowInheritSpecialRegisters
			resources.ApplyResources(rowInheritSpecialRegisters, "rowInheritSpecialRegisters");
			rowInheritSpecialRegisters.OptionsRow.AllowSize = false;
			rowInheritSpecialRegisters.Properties.Caption = resources.GetString("rowInheritSpecialRegisters.Properties.Caption");
			rowInheritSpecialRegisters.Properties.FieldName = "IsInheritSpecialRegisters";
			rowInheritSpecialRegisters.Properties.RowEdit = repItemComboBool;

			// rowFenced
			resources.ApplyResources(rowFenced, "rowFenced");
			rowFenced.OptionsRow.AllowSize = false;
			rowFenced.Properties.Caption = resources.GetString("rowFenced.Properties.Caption");
			rowFenced.Properties.FieldName = "IsFenced";
			rowFenced.Properties.RowEdit = repItemComboBool;

			// rowThreadsafe
			resources.ApplyResources(rowThreadsafe, "rowThreadsafe");
			rowThreadsafe.OptionsRow.AllowSize = false;
			rowThreadsafe.Properties.Caption = resources.GetString("rowThreadsafe.Properties.Caption");
			rowThreadsafe.Properties.FieldName = "IsThreadsafe";
			rowThreadsafe.Properties.RowEdit = repItemComboBool;

			// rowScratchPadValue
			resources.ApplyResources(rowScratchPadValue, "rowScratchPadValue");
			rowScratchPadValue.OptionsRow.AllowSize = false;
			rowScratchPadValue.Properties.Caption = resources.GetString("rowScratchPadValue.Properties.Caption");
			rowScratchPadValue.Properties.FieldName = "Scratchpad";
			rowScratchPadValue.Properties.RowEdit = repItemScratchpad;

			// rowCalled
			resources.ApplyResources(rowCalled, "rowCalled");
			rowCalled.OptionsRow.AllowSize = false;
			rowCalled.Properties.Caption = resources.GetString("rowCalled.Properties.Caption");
			rowCalled.Properties.FieldName = "IsCalled";
			rowCalled.Properties.RowEdit = repItemComboBool;

			// rowAccess
			resources.ApplyResources(rowAccess, "rowAccess");
			rowAccess.OptionsRow.AllowSize = false;
			rowAccess.Properties.Caption = resources.GetString("rowAccess.Properties.Caption");
			rowAccess.Properties.FieldName = "Access";
			rowAccess.Properties.RowEdit = repItemAccessSQL;

			// rowFinalCall
			resources.ApplyResources(rowFinalCall, "rowFinalCall");
			rowFinalCall.OptionsRow.AllowSize = false;
			rowFinalCall.Properties.Caption = resources.GetString("rowFinalCall.Properties.Caption");
			rowFinalCall.Properties.FieldName = "IsFinalCall";
			rowFinalCall.Properties.RowEdit = repItemComboBool;

			// rowDBInfo
			resources.ApplyResources(rowDBInfo, "rowDBInfo");
			rowDBInfo.OptionsRow.AllowSize = false;
			rowDBInfo.Properties.Caption = resources.GetString("rowDBInfo.Properties.Caption");
			rowDBInfo.Properties.FieldName = "IsDBInfo";
			rowDBInfo.Properties.RowEdit = repItemComboBool;

			// btnCancel
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			globalImageListManager.SetGlobalImages(btnCancel, null);
			helpTopicProvider.SetHelpFile(btnCancel, "");
			helpTopicProvider.SetHelpTopic(btnCancel, "");
			btnCancel.Name = "btnCancel";

			// btnOk
			resources.ApplyResources(btnOk, "btnOk");
			btnOk.DialogResult = DialogResult.OK;
			globalImageListManager.SetGlobalImages(btnOk, null);
			helpTopicProvider.SetHelpFile(btnOk, "");
			helpTopicProvider.SetHelpTopic(btnOk, "");
			btnOk.Name = "btnOk";
			btnOk.Click += new EventHandler(btnOk_Click);

			// label1
			globalImageListManager.SetGlobalImages(label1, null);
			helpTopicProvider.SetHelpFile(label1, "");
			helpTopicProvider.SetHelpTopic(label1, "");
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";

			// label2
			globalImageListManager.SetGlobalImages(label2, null);
			helpTopicProvider.SetHelpFile(label2, "");
			helpTopicProvider.SetHelpTopic(label2, "");
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";

			// txtSpecificName
			resources.ApplyResources(txtSpecificName, "txtSpecificName");
			helpTopicProvider.SetHelpFile(txtSpecificName, "");
			helpTopicProvider.SetHelpTopic(txtSpecificName, "");
			txtSpecificName.Name = "txtSpecificName";
			txtSpecificName.Properties.MaxLength = 18;

			// lblSpecificName
			globalImageListManager.SetGlobalImages(lblSpecificName, null);
			helpTopicProvider.SetHelpFile(lblSpecificName, "");
			helpTopicProvider.SetHelpTopic(lblSpecificName, "");
			resources.ApplyResources(lblSpecificName, "lblSpecificName");
			lblSpecificName.Name = "lblSpecificName";

			// xtraTabControl1
			resources.ApplyResources(xtraTabControl1, "xtraTabControl1");
			globalImageListManager.SetGlobalImages(xtraTabControl1, null);
			helpTopicProvider.SetHelpFile(xtraTabControl1, "");
			helpTopicProvider.SetHelpTopic(xtraTabControl1, "");
			xtraTabControl1.Name = "xtraTabControl1";
			xtraTabControl1.SelectedTabPage = xtraTabPageReturnType;
			xtraTabControl1.TabPages.AddRange(new XtraTabPage[] {
				xtraTabPageReturnType, xtraTabPageParameters, xtraTabPageProperties });

			// xtraTabPageReturnType
			xtraTabPageReturnType.Controls.Add(panelControl3);
			xtraTabPageReturnType.Controls.Add(selectType);
			helpTopicProvider.SetHelpFile(xtraTabPageReturnType, "");
			helpTopicProvider.SetHelpTopic(xtraTabPageReturnType, "");
			xtraTabPageReturnType.Name = "xtraTabPageReturnType";
			resources.ApplyResources(xtraTabPageReturnType, "xtraTabPageReturnType");

			// panelControl3
			resources.ApplyResources(panelControl3, "panelControl3");
			panelControl3.BorderStyle = BorderStyles.NoBorder;
			panelControl3.Controls.Add(checkSelfAsResult);
			helpTopicProvider.SetHelpFile(panelControl3, "");
			helpTopicProvider.SetHelpTopic(panelControl3, "");
			panelControl3.Name = "panelControl3";

			// xtraTabPageParameters
			xtraTabPageParameters.Controls.Add(gridControlParameters);
			xtraTabPageParameters.Controls.Add(panelControl2);
			xtraTabPageParameters.Controls.Add(panelControl1);
			helpTopicProvider.SetHelpFile(xtraTabPageParameters, "");
			helpTopicProvider.SetHelpTopic(xtraTabPageParameters, "");
			xtraTabPageParameters.Name = "xtraTabPageParameters";
			resources.ApplyResources(xtraTabPageParameters, "xtraTabPageParameters");

			// gridControlParameters
			resources.ApplyResources(gridControlParameters, "gridControlParameters");
			helpTopicProvider.SetHelpFile(gridControlParameters, "");
			helpTopicProvider.SetHelpTopic(gridControlParameters, "");
			gridControlParameters.MainView = gridViewParams;
			gridControlParameters.Name = "gridControlParameters";
			gridControlParameters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewParams });

			// gridViewParams
			gridViewParams.Columns.AddRange(new GridColumn[] {
				gridColumnParamName, gridColumnAsLocator, gridColumnParamType });
			globalImageListManager.SetGlobalImages(gridViewParams, null);
			gridViewParams.GridControl = gridControlParameters;
			gridViewParams.Name = "gridViewParams";
			gridViewParams.OptionsView.ShowGroupPanel = false;

			// gridColumnParamName
			resources.ApplyResources(gridColumnParamName, "gridColumnParamName");
			gridColumnParamName.FieldName = "Name";
			gridColumnParamName.Name = "gridColumnParamName";
			gridColumnParamName.OptionsColumn.AllowEdit = false;

			// gridColumnAsLocator
			resources.ApplyResources(gridColumnAsLocator, "gridColumnAsLocator");
			gridColumnAsLocator.FieldName = "IsAsLocator";
			gridColumnAsLocator.Name = "gridColumnAsLocator";
			gridColumnAsLocator.OptionsColumn.AllowEdit = false;

			// gridColumnParamType
			resources.ApplyResources(gridColumnParamType, "gridColumnParamType");
			gridColumnParamType.FieldName = "TypeExpression";
			gridColumnParamType.Name = "gridColumnParamType";
			gridColumnParamType.OptionsColumn.AllowEdit = false;

			// panelControl2
			resources.ApplyResources(panelControl2, "panelControl2");
			panelControl2.BorderStyle = BorderStyles.NoBorder;
			panelControl2.Controls.Add(btnDown);
			panelControl2.Controls.Add(btnUp);
			helpTopicProvider.SetHelpFile(panelControl2, "");
			helpTopicProvider.SetHelpTopic(panelControl2, "");
			panelControl2.Name = "panelControl2";

			// panelControl1
			resources.ApplyResources(panelControl1, "panelControl1");
			panelControl1.BorderStyle = BorderStyles.NoBorder;
			panelControl1.Controls.Add(btnRemove);
			panelControl1.Controls.Add(btnAdd);
			panelControl1.Controls.Add(btnEdit);
			helpTopicProvider.SetHelpFile(panelControl1, "");
			helpTopicProvider.SetHelpTopic(panelControl1, "");
			panelControl1.Name = "panelControl1";

			// xtraTabPageProperties
			xtraTabPageProperties.Controls.Add(gridProperties);
			helpTopicProvider.SetHelpFile(xtraTabPageProperties, "");
			helpTopicProvider.SetHelpTopic(xtraTabPageProperties, "");
			xtraTabPageProperties.Name = "xtraTabPageProperties";
			resources.ApplyResources(xtraTabPageProperties, "xtraTabPageProperties");

			// MethodEditorForm
			AcceptButton = btnOk;
			resources.ApplyResources(this, "$this");
			CancelButton = btnCancel;
			Controls.Add(xtraTabControl1);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			Controls.Add(comboLanguages);
			Controls.Add(textName);
			Controls.Add(txtSpecificName);
			Controls.Add(lblSpecificName);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "MethodEditorForm";
			((ISupportInitialize)textName.Properties).EndInit();
			((ISupportInitialize)comboLanguages.Properties).EndInit();
			((ISupportInitialize)checkSelfAsResult.Properties).EndInit();
			((ISupportInitialize)gridProperties).EndInit();
			((ISupportInitialize)repItemComboBool).EndInit();
			((ISupportInitialize)repItemComboCCSID).EndInit();
			((ISupportInitialize)repItemScratchpad).EndInit();
			((ISupportInitialize)repItemAccessSQL).EndInit();
			((ISupportInitialize)repItemAccessOLE).EndInit();
			((ISupportInitialize)txtSpecificName.Properties).EndInit();
			((ISupportInitialize)xtraTabControl1).EndInit();
			xtraTabControl1.ResumeLayout(false);
			xtraTabPageReturnType.ResumeLayout(false);
			xtraTabPageReturnType.PerformLayout();
			((ISupportInitialize)panelControl3).EndInit();
			panelControl3.ResumeLayout(false);
			xtraTabPageParameters.ResumeLayout(false);
			xtraTabPageParameters.PerformLayout();
			((ISupportInitialize)gridControlParameters).EndInit();
			((ISupportInitialize)gridViewParams).EndInit();
			((ISupportInitialize)panelControl2).EndInit();
			panelControl2.ResumeLayout(false);
			((ISupportInitialize)panelControl1).EndInit();
			panelControl1.ResumeLayout(false);
			xtraTabPageProperties.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion designer

		//*******************************************
		#region fields
		private IMethod m_method;
		/// <summary>
		/// The object bound to gridProperties; created in init and read by lang2method in
		/// collectInfo.
		/// </summary>
		private LanguageProperties m_props; 
		private Boolean m_isAlterMode;
		private bool m_isViewMode;

		private XtraTabControl xtraTabControl1;
		private XtraTabPage xtraTabPageReturnType;
		private XtraTabPage xtraTabPageParameters;
		private XtraTabPage xtraTabPageProperties;
		private PanelControl panelControl2;
		private PanelControl panelControl1;
		private PanelControl panelControl3;
		private GridControl gridControlParameters;
		private GridView gridViewParams;
		private GridColumn gridColumnParamName;
		private GridColumn gridColumnAsLocator;
		private GridColumn gridColumnParamType;
		private SimpleButton btnCancel;
		private SimpleButton btnOk;
		private Label label1;
		private Label label2;
		private SimpleButton btnUp;
		private SimpleButton btnDown;
		private SimpleButton btnAdd;
		private SimpleButton btnEdit;
		private SimpleButton btnRemove;
		private ComboBoxEdit comboLanguages;
		private TextEdit textName;
		private SelectTypeControl selectType;
		private CheckEdit checkSelfAsResult;
		/// <summary>
		/// Its rows bind by FieldName to LanguageProperties members, and setMode walks them to set
		/// read-only state.
		/// </summary>
		private VGridControl gridProperties;
		private RepositoryItemComboBox repItemComboBool;
		private EditorRow rowDeterministic;
		private EditorRow rowExternalAction;
		private EditorRow rowCCSID;
		private EditorRow rowInheritSpecialRegisters;
		private RepositoryItemComboBox repItemComboCCSID;
		private EditorRow rowFenced;
		private EditorRow rowThreadsafe;
		private EditorRow rowScratchPadValue;
		private EditorRow rowCalled;
		private EditorRow rowAccess;
		private EditorRow rowFinalCall;
		private EditorRow rowDBInfo;
		private RepositoryItemSpinEdit repItemScratchpad;
		private RepositoryItemComboBox repItemAccessSQL;
		private RepositoryItemComboBox repItemAccessOLE;
		private TextEdit txtSpecificName;
		private Label lblSpecificName;
		#endregion fields
	}
}
