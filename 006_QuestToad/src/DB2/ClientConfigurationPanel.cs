/*
 * Lays out the grid of cataloged databases beside a right-hand column of action links, each with a
 * grey description under it. Every link is bound at construction to one ConfigurationMode and
 * raises OnAction with that mode when clicked. The panel carries out no action itself and leaves
 * that to the subscriber, which can reach the rows through Grid or View.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
    /// <summary>
    /// The welcome page of the client configuration wizard: the cataloged databases in a grid and
    /// one link per action (add, edit, remove, import, export). Choosing an action raises OnAction;
    /// edit and remove work on the rows selected in the grid.
    /// </summary>
    internal sealed class ClientConfigurationPanel : UserControl
    {
        internal delegate void ConfigurationActionEventDelegate(object sender, ConfigurationMode mode);

        internal event ConfigurationActionEventDelegate OnAction;

        private readonly GridControl grid;
        private readonly FlowLayoutPanel actions;

        public ClientConfigurationPanel()
        {
            // The grid is added to Controls before the actions panel, so docking places the
            // right-hand panel first and the grid fills the space left over.
            grid = new GridControl { Dock = DockStyle.Fill };
            // A width of 260 leaves room for the 240-wide description labels plus their 6-pixel
            // left and right margins (252 in all). Top-down flow without wrapping stacks each link
            // above its description, and AutoScroll covers a column taller than the panel.
            actions = new FlowLayoutPanel
            {
                Dock = DockStyle.Right,
                Width = 260,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true
            };
            AddAction(Global.GetString("Add a catalog entry"), Properties.Resources.ManualConfigurationDescription, ConfigurationMode.Add);
            AddAction(Global.GetString("Edit the selected entry"), Properties.Resources.EditCatalogEntryDescription, ConfigurationMode.Edit);
            AddAction(Global.GetString("Remove the selected entries"), Properties.Resources.RemoveCatalogEntryDescription, ConfigurationMode.Remove);
            AddAction(Global.GetString("Import a profile"), Properties.Resources.ImportProfileDescription, ConfigurationMode.Import);
            AddAction(Global.GetString("Export a profile"), Global.GetString("Write the cataloged nodes and databases of this client to a profile file."), ConfigurationMode.Export);
            Controls.Add(grid);
            Controls.Add(actions);
        }

        public GridControl Grid
        {
            get { return grid; }
        }

        public GridView View
        {
            get { return (GridView)grid.MainView; }
        }

        private void AddAction(string text, string description, ConfigurationMode mode)
        {
            LinkLabel link = new LinkLabel { Text = text, AutoSize = true, Margin = new Padding(6, 10, 6, 0) };
            // The handler captures this call's mode parameter, so each link raises its own mode.
            link.LinkClicked += delegate { RaiseAction(mode); };
            Label label = new Label { Text = description, AutoSize = false, Width = 240, Height = 48, Margin = new Padding(6, 2, 6, 0), ForeColor = SystemColors.GrayText };
            actions.Controls.Add(link);
            actions.Controls.Add(label);
        }

        private void RaiseAction(ConfigurationMode mode)
        {
            // With no subscriber the click is ignored.
            if (OnAction != null)
            {
                OnAction(this, mode);
            }
        }
    }
}
