/*
 * A WinForms user control that prepares a partition merge or split: it shows a grid with one row
 * of upper-bound values per partition column, beside a property grid. ActivateControl must be
 * called with the selected partition record. For a merge it finds the next partition in the
 * parent's list and fills the grid from both partitions' bounds. For a split it uses only the
 * selected partition. In both cases it attaches a new AttrPartitionMergeSplitDrop to the record,
 * binds it to the property grid and titles the bound columns from it. UpperBoundForSplit later
 * reads the grid's rows back as one comma-separated string.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Columns;
using DevExpress.Utils;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
	public sealed class PartitionMergeSplitGeneralControl : Toad.Controls.BaseUserControl
	{
		/// <summary>
		/// Set by ActivateControl; _parentAttributes is always taken from the record passed there,
		/// so these are null until the first activation.
		/// </summary>
		private bool _mergeIndicator = false;
		private AttrPartitionRecord _partitionRecord = null;
		private AttrPartitionParentObject _parentAttributes = null;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private Toad.GlobalizedProperties.LivePropertyGrid Lpg;
		private DevExpress.XtraGrid.GridControl gridUpperBound;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgcColumnName;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgcDataType;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgcUB1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgcUB3;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgcUB2;
		private System.Windows.Forms.Label labelUpperBoundTitle;

		/// <summary>
		/// The placeholder row gives the grid something to lay out before activation;
		/// ActivateControl replaces it with real rows, except when it disables a merge on the last
		/// partition.
		/// </summary>
		public PartitionMergeSplitGeneralControl()
		{
			InitializeComponent();
			setupGridStyle();

			System.Collections.ArrayList placeholderRows = new System.Collections.ArrayList();
			AttrMergeSplitUBRecord tempRecord = new AttrMergeSplitUBRecord("column1", "varchar", "10", "20", "30");
			placeholderRows.Add(tempRecord);
			this.gridUpperBound.DataSource = placeholderRows;
		}
        
		/// <summary>
		/// partitionRecord must not be null, since its ParentAttributes is read at once. Each call
		/// replaces the record's AttrMergeSplit, so calling it again discards earlier property-grid
		/// edits.
		/// </summary>
		public void ActivateControl(bool mergeIndicator, AttrPartitionRecord partitionRecord)
		{
			_mergeIndicator = mergeIndicator;
			_partitionRecord = partitionRecord;
			//the parent object is stored inside each AttrPartitionRecord
			_parentAttributes = _partitionRecord.ParentAttributes;

			//generate the upper bound table
			if(_mergeIndicator)
			{
				//get the next partition record's upper bound
				int currentPartitionPos = 0;
				int nextPartitionPos = 0;
				// Partitions are matched by trimmed name. If none matches, currentPartitionPos
				// stays 0, so with three partitions and no match the partition at index 1 is used
				// as the merge partner.
				for(int i = 0; i < _parentAttributes.AttrPartition.PartitionsList.Count; i++)
				{
					AttrPartitionRecord record = (AttrPartitionRecord)_parentAttributes.AttrPartition.PartitionsList[i];
					if(record.PartitionName.Trim() == this._partitionRecord.PartitionName.Trim())
					{
						currentPartitionPos = i;
						break;
					}
				}
				nextPartitionPos = currentPartitionPos+1;

				// The last partition has no following partner, so the control is disabled and the
				// method returns early. The grid, record and captions keep whatever they held
				// before.
				if(nextPartitionPos >= _parentAttributes.AttrPartition.PartitionsList.Count)
				{
					//currently this may be the "maxvalue" partition//again it can only be the last possible merge partition
					this.Enabled = false;
					return;
				}

				//need to reenable the control in case it has ever been disabled before
				this.Enabled = true;

				AttrPartitionRecord nextPartitionRecord = (AttrPartitionRecord)_parentAttributes.AttrPartition.PartitionsList[nextPartitionPos];
				//generate the grid
				this.gridUpperBound.DataSource = generateUpperBoundDataSource(_partitionRecord, nextPartitionRecord, true);
				//generate the record
				AttrPartitionMergeSplitDrop drop = new AttrPartitionMergeSplitDrop(_partitionRecord.ParentAttributes, _partitionRecord, nextPartitionRecord, true, false, false);
				_partitionRecord.AttrMergeSplit = drop;

				//bind to the propertygrid
				Lpg.SelectedObject = _partitionRecord.AttrMergeSplit;
			}
			else
			{
				this.Enabled = true;
				//generate the grid
				this.gridUpperBound.DataSource = generateUpperBoundDataSource(_partitionRecord, null, false);
				//generate the record
				AttrPartitionMergeSplitDrop drop = new AttrPartitionMergeSplitDrop(_partitionRecord.ParentAttributes, _partitionRecord, null, false, true, false);
				_partitionRecord.AttrMergeSplit = drop;

				//bind to the propertygrid
				Lpg.SelectedObject = _partitionRecord.AttrMergeSplit;
			}

			//setup the grid titles
			this.setupGridCaptions();
		}

		/// <summary>
		/// Turns off the column, footer and group-panel menus, filtering, the group panel, the
		/// footer and the focus rectangle, and shows both grid line directions. It is called once,
		/// from the constructor.
		/// </summary>
		private void setupGridStyle()
		{
			DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gridView = this.bandedGridView1;
			DevExpress.XtraGrid.GridControl gridControl1 = this.gridUpperBound;

			// the common styles used for both mergeGrid and splitGrid
			gridView.OptionsMenu.EnableColumnMenu = false;
			gridView.OptionsMenu.EnableFooterMenu = false;
			gridView.OptionsMenu.EnableGroupPanelMenu = false;
			gridView.OptionsView.ShowGroupPanel = false;
			gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
			gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
			gridView.OptionsCustomization.AllowFilter = false;
			gridView.OptionsView.ShowFooter = false;
			gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
		}

		/// <summary>
		/// Builds one AttrMergeSplitUBRecord per partition column, in column order, holding the
		/// first partition's bound, the second bound and the proposed result. If anything throws,
		/// the error is reported and the rows built so far are returned.
		/// </summary>
		private System.Collections.ArrayList generateUpperBoundDataSource(AttrPartitionRecord partitionRecord1, AttrPartitionRecord partitionRecord2, bool mergeIndicator)
		{
			//the default ub value to be returned in the grid
			System.Collections.ArrayList upperBoundRecords = new System.Collections.ArrayList();

			try
			{
				//arraylist of all the column names
				System.Collections.ArrayList partCols = AttrPartitionParentObject.StrListToArray(_parentAttributes.AttrPartition.PartitionColumns);

				//arraylist of oldUpperBounds
				System.Collections.ArrayList oldUB1 = AttrPartitionParentObject.StrListToArray(partitionRecord1.UpperBound);
				//arraylist of oldUpperBounds for merge only
				System.Collections.ArrayList oldUB2 = new System.Collections.ArrayList();
				// In a split there is no second partition, so oldUB2 stays empty and its values
				// are never read.
				if(partitionRecord2 != null)
				{
					oldUB2 = AttrPartitionParentObject.StrListToArray(partitionRecord2.UpperBound);
				}

				//get the datatype for each column
				for(int co=0; co<partCols.Count; co++)
				{
					//go through all the available columns(ParentObjectColumnsList) and find the datatype for each column
					string columnName = partCols[co].ToString();
					string dataType = "";
					ColumnDataType columnDataType = null;
					// The column objects are read by reflection through their ColumnName and
					// DataType properties. If several match, the last one wins; if none matches,
					// dataType stays empty.
					foreach(object o in _parentAttributes.ParentObjectColumnsList)
					{
						PropertyInfo[] infos = o.GetType().GetProperties();
						string name = "";
						string dType = "";
						foreach(PropertyInfo property in infos)
						{
							if (property.Name.Trim() == "ColumnName")
							{
								name = property.GetValue(o, null).ToString();
							}
							if(property.Name.Trim() == "DataType")
							{
								dType = property.GetValue(o, null).ToString();
							}
						}
						if(name.Trim() == columnName.Trim())
						{
							dataType = dType;
							// don't break here in case we've got more than one column, have to get the column datatypes for both
						}
					}

					//fill in the upper bound actual values
					//ub#1
					string valueOldUB1 = "";
					//ub#2
					string valueOldUB2 = "";
					//ub#3 user supplied values
					string valueNewUB = "";
					// A bound list shorter than the column list leaves the missing values as empty
					// strings.
					if(co<oldUB1.Count)
					{
						valueOldUB1 = oldUB1[co].ToString();
					}
					if(mergeIndicator)
					{
						if(co<oldUB2.Count)
						{
							valueOldUB2 = oldUB2[co].ToString();
						}

						//this is the default value for all upper bounds
						valueNewUB = valueOldUB2;

						//general logic is the same for both range and list partition
						if((int)_parentAttributes.AttrPartition.PartitionsType == (int)Quest.Toad.Oracle.Doe.Partitions.Enums.EnumPartitionType.Range)
						{

							// The higher UB actually matters this time
							if(!string.IsNullOrEmpty(dataType))
							{
								columnDataType = new ColumnDataType(dataType);
							}
							// For numeric columns the larger bound wins. For example, UB1 "300"
							// and UB2 "200" give "300", while "100" and "200" give "200".
							if(columnDataType != null && (columnDataType.DataTypeEnum == EnumBuiltInDatatype.FLOAT || columnDataType.DataTypeEnum == EnumBuiltInDatatype.INT || 
								columnDataType.DataTypeEnum == EnumBuiltInDatatype.INTEGER || columnDataType.DataTypeEnum == EnumBuiltInDatatype.NUMBER || 
								columnDataType.DataTypeEnum == EnumBuiltInDatatype.NUMERIC || columnDataType.DataTypeEnum == EnumBuiltInDatatype.SMALLINT || 
								columnDataType.DataTypeEnum == EnumBuiltInDatatype.DECIMAL || columnDataType.DataTypeEnum == EnumBuiltInDatatype.DOUBLE__PRECISION || 
								columnDataType.DataTypeEnum == EnumBuiltInDatatype.REAL))
							{
								// Text that fails to parse counts as 0, but a MAXVALUE bound in the
								// next partition is always kept as the merged bound.
								double doubleRecord1 = parseFloat(valueOldUB1);
								double doubleRecord2 = parseFloat(valueOldUB2);
								if(doubleRecord1 > doubleRecord2 && !isMaxValue(valueOldUB2))
								{
									valueNewUB = valueOldUB1;
								}
								else
								{
									valueNewUB = valueOldUB2;
								}
							}
							else
							{
								// Bounds that both parse as numbers compare numerically; other
								// bounds compare as culture-sensitive strings, not as dates. A
								// MAXVALUE bound in the next partition is always kept.
								double number1, number2;
								// The non-short-circuit & makes both TryParse calls run, so
								// number1 and number2 are both definitely assigned before the
								// comparison reads them. For example, "5" and "10" compare as
								// numbers, giving "10", where a string comparison would not.
								bool bothNumeric = double.TryParse(valueOldUB1.Trim(), out number1) & double.TryParse(valueOldUB2.Trim(), out number2);
								if(!isMaxValue(valueOldUB2) && (bothNumeric ? number1 > number2 : string.Compare(valueOldUB1, valueOldUB2) > 0))
								{
									valueNewUB = valueOldUB1;
								}
								else
								{
									valueNewUB = valueOldUB2;
								}
							}
						}
						else
						{
							//default merge for List partition type
							//solely concatenate the two strings
							string tempString1 = valueOldUB1.Trim();
							// List values are joined with a comma. For example, "'A','B'" and
							// "'C'" give "'A','B', 'C'". "'A'," and "'C'" give "'A', 'C'". If
							// either side is empty, the other is used as is.
							string tempString2 = valueOldUB2.Trim();

							//simple string concatenation may not work due to empty value and existing comma
							if(tempString1.Length > 0 && tempString2.Length > 0)
							{
								//if the string1 already end with a comma
								if(tempString1.EndsWith(","))
								{
									valueNewUB = tempString1 + " " + tempString2;
								}
								else
								{
									valueNewUB = tempString1 + ", " + tempString2;
								}
							}
							else
							{
								valueNewUB = tempString1 + tempString2;
							}

						}
					}
					else
					{
						// In a split all three values start as the source partition's bound.
						// bgcUB2 is the only bound column not set read-only in the designer, so
						// the new bound is entered there.
						valueOldUB2 = valueOldUB1;
						valueNewUB = valueOldUB1;
					}

					//finally add this upper bound record to the grid
					AttrMergeSplitUBRecord ubRecord = new AttrMergeSplitUBRecord(columnName, dataType, valueOldUB1, valueOldUB2, valueNewUB);
					upperBoundRecords.Add(ubRecord);
				}
			}
			catch(Exception exc)
			{
				// The error is reported without rethrowing, so the grid shows the rows built so
				// far, possibly none.
				Toad.Notification.NotificationManager.Exception(this, exc, false);
			}
		
			return upperBoundRecords;
		}

		//get the split upper limit
		public string UpperBoundForSplit
		{
			// Joins the UB2 value of each grid row in row order, then strips the leading
			// separator. For example, rows holding "10" and "'X'" give "10, 'X'". An empty or null
			// data source gives "". A data source that is not an ArrayList of
			// AttrMergeSplitUBRecord throws, and the error is reported with "" or a partial string
			// returned.
			get
			{
				String upperBound = "";
				try
				{
					System.Collections.ArrayList upperBoundRecords = (System.Collections.ArrayList)this.gridUpperBound.DataSource;
					if(upperBoundRecords != null && upperBoundRecords.Count>0)
					{
						foreach(AttrMergeSplitUBRecord o in upperBoundRecords)
						{
							upperBound = upperBound + ", " + o.UB2.ToString();
						}
					}
					if(upperBound.StartsWith(", "))
					{
						upperBound = upperBound.Substring(2);
					}
				}
				catch(Exception exc)
				{
					Toad.Notification.NotificationManager.Exception(this, exc, false);
				}
				return upperBound;
			}
		}
		//end

		private static bool isMaxValue(string str)
		{
			// Matches "MAXVALUE" in any letter case, ignoring surrounding spaces; null gives
			// false.
			return str != null && string.Equals(str.Trim(), "MAXVALUE", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Parses with the current culture. A null, empty or unparsable string gives 0, because the
		/// exception from Trim or Parse is swallowed.
		/// </summary>
		private double parseFloat(string str)
		{
			double returnVal = 0;
			try
			{
				returnVal = double.Parse(str.Trim());
			}
			catch
			{
			}
			return returnVal;
		}

		/// <summary>
		/// Does nothing until ActivateControl has attached a merge/split record. Otherwise it
		/// titles the three bound columns from that record's partition names, choosing the merge or
		/// split names by its MergeIndicator.
		/// </summary>
		private void setupGridCaptions()
		{
			//setup the gridview captions
			if(this._partitionRecord.AttrMergeSplit != null)
			{
				if(_partitionRecord.AttrMergeSplit.MergeIndicator)
				{
					this.bgcUB1.Caption = this._partitionRecord.AttrMergeSplit.MergePartition1;
					this.bgcUB2.Caption = this._partitionRecord.AttrMergeSplit.MergePartition2;
					this.bgcUB3.Caption = this._partitionRecord.AttrMergeSplit.ResultMergePartitionName;
				}
				else
				{
					this.bgcUB1.Caption = this._partitionRecord.AttrMergeSplit.SourceSplitPartitionName;
					this.bgcUB2.Caption = this._partitionRecord.AttrMergeSplit.SplitTo1;
					this.bgcUB3.Caption = this._partitionRecord.AttrMergeSplit.SplitTo2;
				}
			}
		}

		/// <summary>
		/// Reapplies the bound-column captions whenever the event it handles is raised.
		/// </summary>
		private void _tableAttributes_AttributesChanged(object source, EventArgs arg)
		{
			this.setupGridCaptions();
		}


		#region Windows Form Designer generated code


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionMergeSplitGeneralControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.Lpg = new Toad.GlobalizedProperties.LivePropertyGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.labelUpperBoundTitle = new System.Windows.Forms.Label();
			this.gridUpperBound = new DevExpress.XtraGrid.GridControl();
			this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
			this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.bgcColumnName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bgcDataType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
			this.bgcUB1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bgcUB2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.bgcUB3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUpperBound)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.Lpg);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// Lpg
			// 
			resources.ApplyResources(this.Lpg, "Lpg");
			this.Lpg.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.Lpg.Name = "Lpg";
			this.Lpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.Lpg.ToolbarVisible = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.labelUpperBoundTitle);
			this.panel2.Controls.Add(this.gridUpperBound);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// labelUpperBoundTitle
			// 
			resources.ApplyResources(this.labelUpperBoundTitle, "labelUpperBoundTitle");
			this.labelUpperBoundTitle.Name = "labelUpperBoundTitle";
			// 
			// gridUpperBound
			// 
			resources.ApplyResources(this.gridUpperBound, "gridUpperBound");
			this.gridUpperBound.EmbeddedNavigator.Name = "";
			this.gridUpperBound.MainView = this.bandedGridView1;
			this.gridUpperBound.Name = "gridUpperBound";
			this.gridUpperBound.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										   this.bandedGridView1});
			// 
			// bandedGridView1
			// 
			this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
																										this.gridBand1,
																										this.gridBand2});
			this.bandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
																												 this.bgcColumnName,
																												 this.bgcDataType,
																												 this.bgcUB1,
																												 this.bgcUB2,
																												 this.bgcUB3});
			this.bandedGridView1.GridControl = this.gridUpperBound;
			this.bandedGridView1.Name = "bandedGridView1";
			// 
			// gridBand1
			// 
			resources.ApplyResources(this.gridBand1, "gridBand1");
			this.gridBand1.Columns.Add(this.bgcColumnName);
			this.gridBand1.Columns.Add(this.bgcDataType);
			// 
			// bgcColumnName
			// 
			resources.ApplyResources(this.bgcColumnName, "bgcColumnName");
			this.bgcColumnName.Name = "bgcColumnName";
			this.bgcColumnName.OptionsColumn.AllowEdit = false;
			this.bgcColumnName.OptionsColumn.ReadOnly = true;
			// 
			// bgcDataType
			// 
			resources.ApplyResources(this.bgcDataType, "bgcDataType");
			this.bgcDataType.Name = "bgcDataType";
			this.bgcDataType.OptionsColumn.AllowEdit = false;
			this.bgcDataType.OptionsColumn.ReadOnly = true;
			// 
			// gridBand2
			// 
			resources.ApplyResources(this.gridBand2, "gridBand2");
			this.gridBand2.Columns.Add(this.bgcUB1);
			this.gridBand2.Columns.Add(this.bgcUB2);
			this.gridBand2.Columns.Add(this.bgcUB3);
			// 
			// bgcUB1
			// 
			resources.ApplyResources(this.bgcUB1, "bgcUB1");
			this.bgcUB1.Name = "bgcUB1";
			this.bgcUB1.OptionsColumn.AllowEdit = false;
			this.bgcUB1.OptionsColumn.ReadOnly = true;
			// 
			// bgcUB2
			// 
			resources.ApplyResources(this.bgcUB2, "bgcUB2");
			this.bgcUB2.Name = "bgcUB2";
			// 
			// bgcUB3
			// 
			resources.ApplyResources(this.bgcUB3, "bgcUB3");
			this.bgcUB3.Name = "bgcUB3";
			this.bgcUB3.OptionsColumn.AllowEdit = false;
			this.bgcUB3.OptionsColumn.ReadOnly = true;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// PartitionMergeSplitGeneralControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "PartitionMergeSplitGeneralControl";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUpperBound)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is disposed here; the child controls added to Controls
			// are disposed by the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
