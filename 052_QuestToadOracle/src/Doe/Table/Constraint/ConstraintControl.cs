/*
 * Hosts a property grid for one constraint of a table and tells its owner when any property is
 * edited. ActivateControl stores the table attributes and id, finds the matching AttrConstraint in
 * the table's constraint list, and binds it to the grid. It also sets the group caption to the
 * constraint's type name. Edits in the grid raise PropertiesChanged, and a change of constraint
 * type also updates the caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using DevExpress.XtraEditors;

using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;

using Quest.Toad.Oracle.Doe.Table.Common;


using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.Constraint
{
	/// <summary>
	/// Shows the properties of a table constraint.
	/// </summary>
	public sealed class ConstraintControl : BaseUserControl
	{

		#region private vars
		private TableAttributes _tableAttrs;
		private AttrConstraint _attrConstraint;

		private IContainer components;
		private GroupControl groupBox;
		private LivePropertyGrid constraintAttrGrid;

		/// <summary>
		/// -1 means no constraint is bound, and ActivateControl only searches when the id is zero
		/// or more.
		/// </summary>
		private int _constraintID = -1;

		#endregion

		public event AttributesChangedEventHandler PropertiesChanged;

		#region constructor
		public ConstraintControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ConstraintControl));
			this.groupBox = new GroupControl();
			this.constraintAttrGrid = new LivePropertyGrid();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			resources.ApplyResources(this.groupBox, "groupBox");
			this.groupBox.Controls.Add(this.constraintAttrGrid);
			this.helpTopicProvider.SetHelpFile(this.groupBox, "");
			this.helpTopicProvider.SetHelpTopic(this.groupBox, "");
			this.groupBox.Name = "groupBox";
			this.groupBox.TabStop = false;
			// 
			// constraintAttrGrid
			// 
			resources.ApplyResources(this.constraintAttrGrid, "constraintAttrGrid");
			this.helpTopicProvider.SetHelpFile(this.constraintAttrGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.constraintAttrGrid, "");
			this.constraintAttrGrid.LineColor = SystemColors.ScrollBar;
			this.constraintAttrGrid.Name = "constraintAttrGrid";
			this.constraintAttrGrid.PropertySort = PropertySort.Categorized;
			this.constraintAttrGrid.ToolbarVisible = false;
			this.constraintAttrGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.constraintAttrGrid_PropertyValueChanged);
			// 
			// ConstraintControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBox);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ConstraintControl";
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region public methods

		public void ActivateControl(TableAttributes tableAttrs, int constraintID)
		{
			_tableAttrs = tableAttrs;
			_constraintID = constraintID;
			if (_tableAttrs != null && _constraintID >= 0)
			{
				for (int i = 0; i < _tableAttrs.TableConstraintList.Count; i++)
				{
					AttrConstraint attrConstraint = _tableAttrs.TableConstraintList[i] as AttrConstraint;
					if (attrConstraint != null && _constraintID == attrConstraint.id)
					{
						_attrConstraint = attrConstraint;
						break;
					}
				}
				// When no constraint has the id, the grid and the Enabled state are left as they
				// were.
				if (_attrConstraint != null)
				{
					Enabled = true;
					constraintAttrGrid.SelectedObject = _attrConstraint;
					groupBox.Text = _attrConstraint.TableConstraintTypeName;
				}
			}
		}

		public int id
		{
			get { return _constraintID; }
		}

		public LivePropertyGrid AttributeGrid
		{
			get { return constraintAttrGrid; }
		}

		/// <summary>
		/// Updates only the group caption; the grid itself is not refreshed here.
		/// </summary>
		public void RefreshData()
		{
			if (_attrConstraint != null)
			{
				groupBox.Text = _attrConstraint.TableConstraintTypeName;
			}
		}

		#endregion

		#region protected & private eventhandlers

		/// <summary>
		/// Data changed
		/// </summary>
		private void constraintAttrGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Only the type property changes the caption, because the caption shows the constraint
			// type name.
			if (e.ChangedItem.PropertyDescriptor.Name.Equals("TableConstraintTypeBrowsable"))
			{
				groupBox.Text = _attrConstraint.TableConstraintTypeName;
			}
			// Raised for every edited property, including the type change handled above.
			if (PropertiesChanged != null)
			{
				PropertiesChanged(this, new EventArgs());
			}
		}

		#endregion
	}
}
