using System;
using System.ComponentModel;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.DB2.Doe.CGTTable
{
    /// <summary>The created global temporary table editor's columns page.</summary>
    public class CGTTableColumnsPageControl : DoePageControl
    {
        private readonly Quest.Toad.Grid.ToadGridControl doeGridControl = new Quest.Toad.Grid.ToadGridControl { Dock = System.Windows.Forms.DockStyle.Fill };
        private readonly System.Windows.Forms.PropertyGrid propertyGrid = new System.Windows.Forms.PropertyGrid { Dock = System.Windows.Forms.DockStyle.Right, Width = 280 };

        public CGTTableColumnsPageControl()
        {
            Controls.Add(doeGridControl);
            Controls.Add(propertyGrid);
        }

        /// <summary>The columns shown in the page's grid.</summary>
        public IBindingList DataSource { get; set; }

        /// <summary>The grid of columns.</summary>
        public Quest.Toad.Grid.ToadGridControl DoeGridControl { get { return doeGridControl; } }

        /// <summary>The property grid of the focused column.</summary>
        public System.Windows.Forms.PropertyGrid PropertyGrid { get { return propertyGrid; } }

        /// <summary>Raised when the user asks for a new column row.</summary>
        public event EventHandler RequestNewRow;

        protected void OnRequestNewRow()
        {
            RequestNewRow?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The created global temporary table editor's general page (name, schema, tablespace, options).</summary>
    public class GeneralPageControl : DoePageControl
    {
        /// <summary>Raised when the table's schema changes.</summary>
        public event EventHandler SchemaChanged;

        protected void OnSchemaChanged()
        {
            SchemaChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
