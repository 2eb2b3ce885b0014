/*
 * Shows procedure parameters in a read-only grid bound to a ProcedureParameterCollection and edits
 * the focused one in a live property grid. Focusing a row passes that parameter to the property
 * grid, and each property change there refreshes the grid so the Name and Type columns stay
 * current. The Add and Remove buttons change the collection and move focus to its last row.
 * ProcedureParameterProperties adds an output flag and a default value to the function parameter
 * base type. The collection names unnamed parameters and builds the parenthesised parameter list
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.ASE.Procedure
{
	/// <summary>
	/// Parameter editor for procedures
	/// </summary>
	internal class ProcedureParameterEditControl : BaseUserControlWithTrl
	{
		#region Auto generated

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gvParameters;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
		private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private LivePropertyGrid livePropertyGridParameterProperties;

		/// <summary>
		/// Procedure Parameter Editor GUI
		/// </summary>
		public ProcedureParameterEditControl()
		{
			this.InitializeComponent();
            // The grid view is not editable, so all edits go through the property grid. Changing a
            // property on an item does not change the collection itself, so RefreshData is what
            // redraws the Name and Type cells.
            livePropertyGridParameterProperties.PropertyValueChanged += (s, e) =>
            {
                gvParameters.RefreshData();
            };

			// Set the datasource
			this.ParameterCollection = new ProcedureParameterCollection();
			// The grid is bound to this instance only. Assigning another collection to
			// ParameterCollection later does not rebind the grid.
			this.gridControl.DataSource = this.ParameterCollection;
		}

		/// <summary>
		/// Overrides the protected Dispose method of Control
		/// </summary>
		/// <param name="disposing">True if this instance is being disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls of the editor
		/// </summary>
		private void InitializeComponent()
		{
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gvParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
			this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
			this.livePropertyGridParameterProperties = new LivePropertyGrid();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.gridControl);
			this.panelControl2.Controls.Add(this.panelControl1);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
			this.panelControl2.Location = new System.Drawing.Point(0, 0);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(359, 221);
			this.panelControl2.TabIndex = 8;
			// 
			// gridControl
			// 
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.gridControl, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
			this.gridControl.Location = new System.Drawing.Point(2, 2);
			this.gridControl.MainView = this.gvParameters;
			this.gridControl.Name = "gridControl";
			this.gridControl.Size = new System.Drawing.Size(355, 184);
			this.gridControl.TabIndex = 3;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvParameters});
			// 
			// gvParameters
			// 
			this.gvParameters.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2});
			this.gvParameters.GridControl = this.gridControl;
			this.gvParameters.Name = "gvParameters";
			this.gvParameters.OptionsBehavior.Editable = false;
			this.gvParameters.OptionsView.ShowGroupPanel = false;
			this.gvParameters.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvParameters_FocusedRowChanged);
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "Name";
			this.gridColumn1.FieldName = "ParameterName";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "Type";
			this.gridColumn2.FieldName = "DataType";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.simpleButtonRemove);
			this.panelControl1.Controls.Add(this.simpleButtonAdd);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Location = new System.Drawing.Point(2, 186);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(355, 33);
			this.panelControl1.TabIndex = 2;
			// 
			// simpleButtonRemove
			// 
			this.simpleButtonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonRemove, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemove, "");
			this.simpleButtonRemove.Location = new System.Drawing.Point(275, 7);
			this.simpleButtonRemove.Name = "simpleButtonRemove";
			this.simpleButtonRemove.Size = new System.Drawing.Size(75, 23);
			this.simpleButtonRemove.TabIndex = 1;
			this.simpleButtonRemove.Text = "Remove";
			this.simpleButtonRemove.Click += new System.EventHandler(this.simpleButtonRemove_Click);
			// 
			// simpleButtonAdd
			// 
			this.simpleButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonAdd, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonAdd, "");
			this.simpleButtonAdd.Location = new System.Drawing.Point(194, 7);
			this.simpleButtonAdd.Name = "simpleButtonAdd";
			this.simpleButtonAdd.Size = new System.Drawing.Size(75, 23);
			this.simpleButtonAdd.TabIndex = 0;
			this.simpleButtonAdd.Text = "Add";
			this.simpleButtonAdd.Click += new System.EventHandler(this.simpleButtonAdd_Click);
			// 
			// collapsibleSplitter1
			// 
			this.collapsibleSplitter1.AnimationDelay = 20;
			this.collapsibleSplitter1.AnimationStep = 20;
			this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter1.ControlToHide = null;
			this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.collapsibleSplitter1.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
			this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
			this.collapsibleSplitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 221);
			this.collapsibleSplitter1.Name = "collapsibleSplitter1";
			this.collapsibleSplitter1.TabIndex = 9;
			this.collapsibleSplitter1.TabStop = false;
			this.collapsibleSplitter1.UseAnimations = false;
			this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// livePropertyGridParameterProperties
			// 
			this.livePropertyGridParameterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.livePropertyGridParameterProperties, "");
			this.helpTopicProvider.SetHelpTopic(this.livePropertyGridParameterProperties, "");
			this.livePropertyGridParameterProperties.Location = new System.Drawing.Point(0, 230);
			this.livePropertyGridParameterProperties.Name = "livePropertyGridParameterProperties";
			this.livePropertyGridParameterProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.livePropertyGridParameterProperties.Size = new System.Drawing.Size(359, 146);
			this.livePropertyGridParameterProperties.TabIndex = 10;
			this.livePropertyGridParameterProperties.ToolbarVisible = false;
			// 
			// ProcedureParameterEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.livePropertyGridParameterProperties);
			this.Controls.Add(this.collapsibleSplitter1);
			this.Controls.Add(this.panelControl2);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ProcedureParameterEditControl";
			this.Size = new System.Drawing.Size(359, 376);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the parameter collection for Add and Clear.
		/// </summary>
		public ProcedureParameterCollection ParameterCollection { get; set; }

		#endregion

		#region Event handlers

		/// <summary>
		/// handles the simpleButtonAdd_Click event to 
		/// add a new parameter to the collection
		/// </summary>
		private void simpleButtonAdd_Click(object sender, EventArgs e)
		{
            // The new parameter has no name yet, so the collection's InsertItem gives it the first
            // free @param_N name.
            var oParm = new ProcedureParameterProperties(this.Trl);
			this.ParameterCollection.Add(oParm);
			// Focusing the new last row fires FocusedRowChanged, which puts the new parameter into
			// the property grid.
			this.gvParameters.FocusedRowHandle = this.ParameterCollection.Count - 1;
		}

		/// <summary>
		/// Handles the simpleButtonRemove_Click event to Remove
		/// a parameter from the collection
		/// </summary>
		private void simpleButtonRemove_Click(object sender, EventArgs e)
		{
            // GetFocusedRow gives null when the grid has no rows, and then the click does nothing.
            var oParm = this.gvParameters.GetFocusedRow() as ProcedureParameterProperties;
			if (oParm != null)
			{
				this.ParameterCollection.Remove(oParm);
				// Focus always moves to the last row, not to the neighbour of the removed one.
				// When the list is empty, no row is focused.
				if (this.ParameterCollection.Any())
				{
					this.gvParameters.FocusedRowHandle = this.ParameterCollection.Count - 1;
				}
			}
		}
		

		/// <summary>
		/// handles the FocusedRowChanged event to set
		/// the focused row
		/// </summary>
		private void gvParameters_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Whatever row object is focused, or null, becomes the property grid's subject.
			this.livePropertyGridParameterProperties.SelectedObject = this.gvParameters.GetFocusedRow();
		}
		#endregion

	}

    /// <summary>
	/// Parameter properties for procedures
	/// </summary>
	public class ProcedureParameterProperties : Function.FunctionParameterProperties
	{
        /// <summary>
		/// Is procedure parameter an output parameter
		/// </summary>
        [GlobalizedName("Output Parameter")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Is output parameter.")]
        [DisplayName("Is Output Parameter")]
        public bool IsOutput { get; set; }

        /// <summary>
		/// Default parameter value
		/// </summary>
        [GlobalizedName("Default")]
        [GlobalizedCategory(" General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Set Default value")]
        [DisplayName("Set Default value")]
        public string DefaultValue { get; set; }

		/// <summary>
		/// Parameter properties constructor
		/// </summary>
		public ProcedureParameterProperties(Toad.Trl.ITrl trl)
			: base(trl)
		{
            // The trl and its connection are kept so that DataTypeList can build datatype lists on
            // demand.
            this.trl = trl;
            this.connection = trl.Connection;
		}

        private Toad.Trl.ITrl trl;

        private Toad.Db.IConnection connection;


		/// <summary>
		/// Returns the list of datatypes
		/// </summary>
		public override Toad.Trl.ITrl DataTypeList
        {
            get
            {
                // Each read builds a new list object from the parser's schema, the kept connection
                // and the ListDatatypes SQL. Nothing is cached between reads.
                return new SAP.Trl.ASE.Datatype.DataTypeListTrl(this.trl.Parser.Schema, this.connection, SQL.InitSql.ListDatatypes);
            }
        }

		/// <summary>
		/// Returns a deep copy of the parameter
		/// </summary>
		/// <returns>The PropertyProrties copy</returns>
		public ProcedureParameterProperties Clone()
		{
            // The copy shares the same trl and takes exactly these seven values from the original.
            var clone = new ProcedureParameterProperties(this.trl);
			clone.ParameterName = this.ParameterName;
			clone.IsOutput = this.IsOutput;
			clone.Length = this.Length;
			clone.Scale = this.Scale;
			clone.Precision = this.Precision;
			clone.DataType = this.DataType;
			clone.DefaultValue = this.DefaultValue;
			return clone;
		}
	}

	/// <summary>
	/// Parameter Collection for Procedures
	/// </summary>
	public class ProcedureParameterCollection : System.Collections.ObjectModel.ObservableCollection<ProcedureParameterProperties>
	{
		
		/// <summary>
		/// Overrides the InsertItem method. Sets the item with a valid unique name.
		/// </summary>
		/// <param name="index">The index of the parameter to insert.</param>
		/// <param name="item">The item to insert</param>
		protected override void InsertItem(int index, ProcedureParameterProperties item)
		{
			// Only null or empty names are replaced. A supplied name is kept even if another item
			// already uses it.
			if (string.IsNullOrEmpty(item.ParameterName))
			{
				item.ParameterName = this.GetNewParameterName();
			}
			base.InsertItem(index, item);
		}

		/// <summary>
		/// Returns a new name for the parameter.
		/// </summary>
		protected virtual string GetNewParameterName()
		{
			// The loop restarts its scan after every hit until no item has the candidate name.
			// With @param_1 and @param_2 present, the candidate goes 1 → 2 → 3 and @param_3 is
			// returned. With only @param_2 present, @param_1 is returned, so gaps are reused.
			int intSuffix = 1;
			bool boolHit = true;
			while (boolHit == true)
			{
				boolHit = false;
				foreach (ProcedureParameterProperties param in this)
				{
					if (param.ParameterName == string.Format("@param_{0}", intSuffix))
					{
						intSuffix++;
						boolHit = true;
						break;
					}
				}
			}
			return string.Format("@param_{0}", intSuffix);
		}
		#region Public Methods
		/// <summary>
		/// Returns the parameter sql
		/// </summary>
		public string ParameterSql
		{
			get
			{
				var paramSql = string.Empty;
				if (this.Count > 0)
					paramSql = "(\r\n";
				foreach (var param in this)
				{
                    var name = param.ParameterName;
                    // DataType must be set for every parameter, or reading its Name throws.
                    var datatype = param.DataType.Name;
					// Length wins over precision and scale. Precision and scale are used only when
					// both are visible; otherwise the bare type name is written.
					if (param.LengthVisible)
						paramSql += name + " " + datatype + "(" + param.Length.ToString() + ")";
					else if (param.PrecisionVisible && param.ScaleVisible)
						paramSql += name + " " + datatype + "(" + param.Precision.ToString() + "," + param.Scale.ToString() + ")";
					else 
						paramSql += name + " " + datatype;
					
					if (!string.IsNullOrEmpty(param.DefaultValue))
					{
						paramSql += " = " + param.DefaultValue;
					}

					if (param.IsOutput)
						paramSql += " output";
					paramSql += ",\r\n";
				}
				// Each entry ends with ",\r\n", so the last comma is the final separator, and
				// cutting there also drops its line break. One output int parameter gives
				// "(\r\n@param_1 int output\r\n)". An empty collection gives an empty string.
				if (paramSql.LastIndexOf(",") != -1)
					paramSql = paramSql.Substring(0, paramSql.LastIndexOf(","));
				if (this.Count > 0)
					paramSql += "\r\n)";
				return paramSql;
			}
		}
		#endregion
	}
}
