/*
 * Edits a list of FunctionParameterProperties: the list box shows each one by its ParameterName,
 * and selecting one puts it in the property grid. Any value change in the grid rebuilds the list,
 * so a renamed parameter shows its new name. Add and Remove change the backing list and then
 * rebuild the list box from it, so after each change the list box mirrors _parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Function
{
    /// <summary>
    /// Parameters page of the function editor: the parameter list, with Add and Remove, and a
    /// property sheet editing the selected parameter.
    /// </summary>
    public class FunctionParametersControl : BaseUserControlWithTrl
    {
        private readonly ListBox listBox_parameters;
        private readonly LivePropertyGrid livePropertyGridParameterProperties;
        private List<FunctionParameterProperties> _parameters = new List<FunctionParameterProperties>();

        public FunctionParametersControl()
        {
            this.listBox_parameters = new ListBox { Dock = DockStyle.Left, Width = 160, DisplayMember = "ParameterName" };
            this.livePropertyGridParameterProperties = new LivePropertyGrid { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            var simpleButtonAdd = new SimpleButton { Text = Global.GetString("Add") };
            var simpleButtonRemove = new SimpleButton { Text = Global.GetString("Remove") };
            simpleButtonAdd.Click += this.simpleButtonAdd_Click;
            simpleButtonRemove.Click += this.simpleButtonRemove_Click;
            buttons.Controls.Add(simpleButtonAdd);
            buttons.Controls.Add(simpleButtonRemove);
            this.listBox_parameters.SelectedIndexChanged += (s, e) => this.livePropertyGridParameterProperties.SelectedObject = this.listBox_parameters.SelectedItem;
            this.livePropertyGridParameterProperties.PropertyValueChanged += (s, e) => this.RefreshList();
            this.Controls.Add(this.livePropertyGridParameterProperties);
            this.Controls.Add(this.listBox_parameters);
            this.Controls.Add(buttons);
        }

        /// <summary>The live list edited (not a copy).</summary>
        public List<FunctionParameterProperties> Parameters
        {
            get { return this._parameters; }
            set
            {
                // A null list becomes a new empty one, so the getter never returns null.
                this._parameters = value ?? new List<FunctionParameterProperties>();
                this.RefreshList();
            }
        }

        private void RefreshList()
        {
            // The selection is kept by reference and restored after the rebuild only if that same
            // object is still in the list.
            object selected = this.listBox_parameters.SelectedItem;
            this.listBox_parameters.Items.Clear();
            foreach (FunctionParameterProperties parameter in this._parameters) this.listBox_parameters.Items.Add(parameter);
            if (selected != null && this.listBox_parameters.Items.Contains(selected)) this.listBox_parameters.SelectedItem = selected;
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            // The new parameter is built with this control's Trl, appended at the end and
            // selected, which also shows it in the grid.
            var parameter = new FunctionParameterProperties(this.Trl);
            this._parameters.Add(parameter);
            this.RefreshList();
            this.listBox_parameters.SelectedItem = parameter;
        }

        private void simpleButtonRemove_Click(object sender, EventArgs e)
        {
            var parameter = this.listBox_parameters.SelectedItem as FunctionParameterProperties;
            // Remove with nothing selected does nothing.
            if (parameter == null) return;
            this._parameters.Remove(parameter);
            this.RefreshList();
            // After a removal the last remaining parameter is selected; with none left, no index
            // is set.
            if (this._parameters.Count > 0) this.listBox_parameters.SelectedIndex = this._parameters.Count - 1;
        }
    }
}
