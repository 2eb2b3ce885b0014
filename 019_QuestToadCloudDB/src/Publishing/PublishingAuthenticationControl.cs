// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.Publishing;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>
    /// How the data sources of a published object authenticate on the hub: with the publisher's saved credentials
    /// (shared) or each user's own. Lists the action's data sources.
    /// </summary>
    public partial class PublishingAuthenticationControl : UserControl
    {
        private readonly CheckBox share = new CheckBox { Text = "Share my credentials for the data sources", AutoSize = true, Dock = DockStyle.Top };
        private readonly ListBox datasources = new ListBox { Dock = DockStyle.Fill };
        private PublishingAction action;

        public PublishingAuthenticationControl()
        {
            Controls.Add(datasources);
            Controls.Add(share);
        }

        public bool Initialized { get; set; }
        /// <summary>Why the control could not be initialized (null: it was).</summary>
        public string InitializeError { get; set; }
        public bool ShareAuthenticationSelected { get { return share.Checked; } set { share.Checked = value; } }
        public bool HasErrors { get { return !string.IsNullOrEmpty(InitializeError); } }

        public void Initialize(IConnection connection, PublishingAction action)
        {
            this.action = action;
            InitializeError = null;
            PopulateDatasourceList();
            Initialized = true;
        }

        public void PopulateDatasourceList()
        {
            datasources.Items.Clear();
            if (action != null && action.Datasources != null)
                foreach (PublishingDatasource d in action.Datasources) datasources.Items.Add(d);
        }

        /// <summary>Lets the data sources use the keys the user may give (nothing to set here).</summary>
        public void SetAllowedKeys() { }

        /// <summary>The action's data sources are all data sets published on the hub (no outside credentials).</summary>
        public bool DatasourcesAreDatasetOnly() { return action == null || action.Datasources == null || action.Datasources.Count == 0; }

        public string GetSummary(PictureEdit warning)
        {
            if (warning != null) warning.Visible = HasErrors;
            if (HasErrors) return InitializeError;
            return DatasourcesAreDatasetOnly() ? "No data sources to authenticate" : (ShareAuthenticationSelected ? "Shared credentials" : "Each user's own credentials");
        }
    }
}
