/*
 * Lets the user build a function's parameter list: a read-only grid shows each parameter's name
 * and type, and the property grid below edits the focused parameter. The grid is bound directly to
 * parameterList, a plain List that raises no change events, so each add, remove or property edit
 * is followed by RefreshGrid to make the grid re-read it. Assigning a non-null Trl refills the
 * data type combo and the default type, and for a FunctionTrl it replaces the list with that
 * function's stored parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Settings;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Function
{
	public partial class FunctionParametersControl : BaseUserControlWithTrl
	{
		/// <summary>
		/// This list is the grid's data source and is what Parameters returns, and entries removed
		/// or replaced here are disposed.
		/// </summary>
		List<FunctionParameterProperties> parameterList = new List<FunctionParameterProperties>();
		private DataTypeTrl defaultDataTypeTrl;

		public FunctionParametersControl()
		{
			InitializeComponent();
			InitGridColumns();
		}

		private void InitGridColumns() {
			var masterView = CurrentView;
			var detailView = new GridView();

			// The columns are defined on a separate GridView and passed to SynchronizeData of the
			// main view, and the type column edits through the combo that ReloadDataTypeEditor
			// fills.
			GridColumn parameterNameGridColumn = new GridColumn();
			parameterNameGridColumn.FieldName = "ParameterName";
			parameterNameGridColumn.Caption = "Name";
			parameterNameGridColumn.VisibleIndex = 0;
			parameterNameGridColumn.ColumnEdit = new RepositoryItemTextEdit();
			parameterNameGridColumn.Width = 20;

			GridColumn dataTypeGridColumn = new GridColumn();
			dataTypeGridColumn.FieldName = "DataType";
			dataTypeGridColumn.Caption = "Type";
			dataTypeGridColumn.VisibleIndex = 1;
			dataTypeGridColumn.ColumnEdit = repositoryItemComboBox;
			dataTypeGridColumn.Width = 20;

			detailView.Columns.Add(parameterNameGridColumn);
			detailView.Columns.Add(dataTypeGridColumn);
			
			masterView.SynchronizeData(detailView);

			gridControl.DataSource = parameterList;

			CurrentView.FocusedRowChanged += ToadGrid_FocusedRowChangedHandler;
		}

		private GridView CurrentView {
			get {
				return (GridView)gridControl.MainView;
			}
		}

		private void NewParameter()
		{
			FunctionParameterProperties parameter = new FunctionParameterProperties(Trl);
			parameter.ParameterName = NewParameterName();
			// This is null until a Trl has been assigned and a type matching the default setting
			// has been found.
			parameter.DataType = defaultDataTypeTrl;
			parameter.Length = 10;

			parameterList.Add(parameter);

			RefreshGrid();
			// The new parameter is the last list item, so this focuses its row, and the property
			// grid is then pointed at it directly.
			CurrentView.FocusedRowHandle = parameterList.Count - 1;
			livePropertyGridParameterProperties.SelectedObject = parameter;
		}

		private void RefreshGrid()
		{
			gridControl.RefreshDataSource();
		}

		private void simpleButtonAdd_Click(object sender, EventArgs e)
		{
			NewParameter();
		}

		private void ToadGrid_FocusedRowChangedHandler(object sender, FocusedRowChangedEventArgs args)
		{
			// If the focused handle yields no parameter, the property grid keeps showing the
			// previous one.
			FunctionParameterProperties parameter = CurrentView.GetRow(CurrentView.FocusedRowHandle) as FunctionParameterProperties;
			if (parameter!=null)
			{
				livePropertyGridParameterProperties.SelectedObject = parameter;
			}
		}

		void ReloadDataTypeEditor(ITrl trl)
		{
			string database_datatype = SybaseSettings.Instance.DefaultColumnDataType;
			
			if (String.IsNullOrEmpty(database_datatype)) {
				database_datatype = "int";
			}

			repositoryItemComboBox.Items.Clear();
			var dataTypeListTrl = new DataTypeListTrl(trl.Parser.Schema, trl.Connection);
			foreach (DataTypeTrl dataType in dataTypeListTrl.GetTrls()) {
				// Only the type named by the setting becomes the default, and its Length is set to
				// the configured default column length, or to 20 when that is zero or less. If no
				// name matches, defaultDataTypeTrl keeps whatever it held before.
				if (dataType.Name == database_datatype) {
					defaultDataTypeTrl = dataType;
					if (defaultDataTypeTrl.VariableLength) {
						defaultDataTypeTrl.Length = SybaseSettings.Instance.DefaultColumnLength > 0
							? SybaseSettings.Instance.DefaultColumnLength
							: 20;
					}
				}
				repositoryItemComboBox.Items.Add(dataType);
			}
		}

		private string NewParameterName()
		{
			// Tries @param_1, @param_2 and so on, restarting the scan after each hit, and returns
			// the first unused name: with @param_1 and @param_2 present it returns @param_3, and
			// with only @param_2 present it returns @param_1.
			int i = 1;
			bool result = true;
			while (result)
			{
				 result= false;
				 foreach (FunctionParameterProperties parameter in parameterList)
				{
					if (parameter.ParameterName==string.Format("@param_{0}",i))
					{
						i++;
						result = true;
						break;
					}
				}
			}
			return string.Format("@param_{0}", i);
		}

		public override ITrl Trl
		{
			get => base.Trl;
			
			set {
				base.Trl = value;
				// A null Trl is stored but leaves the editor and the list unchanged.
				if (Trl == null)
					return;

				ReloadDataTypeEditor(Trl);
				LoadParameters(Trl);
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so changes made by callers show in the grid after its
		/// next refresh.
		/// </summary>
		public List<FunctionParameterProperties> Parameters {
			get {
				return parameterList;
			}
		}

		private void simpleButtonRemove_Click(object sender, EventArgs e)
		{
			RemoveColumn();
		}

		private void livePropertyGridParameterProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			RefreshGrid();
		}

		private void RemoveColumn()
		{
			// Does nothing when no parameter is focused; otherwise the parameter is dropped from
			// the list and disposed.
			FunctionParameterProperties parameter = CurrentView.GetRow(CurrentView.FocusedRowHandle) as FunctionParameterProperties;
			if (parameter!=null)
			{
				parameterList.Remove(parameter);
				parameter.Dispose();
				RefreshGrid();
			}
		}

		private void LoadParameters(ITrl trl)
		{
			if (!(trl is FunctionTrl))
				return;

			foreach (FunctionParameterProperties oldParameter in parameterList)
				oldParameter.Dispose();
			parameterList.Clear();

			List<FunctionParameter> parameters = ((FunctionTrl)trl).GetParameters();
			var dataTypeTrls = new DataTypeListTrl(trl.Parser.Schema, trl.Connection);

			foreach (FunctionParameter parameter in parameters)
			{
				// Single throws when the stored data type name matches no entry, or more than one,
				// in the newly loaded type list.
				FunctionParameterProperties functionparameter = new FunctionParameterProperties(trl)
				{
					DataType = dataTypeTrls.GetTrls().Single(s => s.Name==parameter.DataType),
					ParameterName = parameter.ParameterName,
					Length = parameter.Length,
					Precision = parameter.Precision,
					Scale = parameter.Scale
				};
				
				Parameters.Add(functionparameter);

			}
			RefreshGrid();
		}

	
	}
}
