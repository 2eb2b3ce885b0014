/*
 * Edits an SAP HANA remote source for both create and alter. Initialize fills the adapter combo
 * and sets its selection. Each selection change builds a fresh ConfigurationXmlHandler from the
 * adapter's configuration XML and fills the property grid. In alter mode the name is locked, the
 * original adapter is reselected, and the stored connection info is loaded into the grid.
 * GetScript validates the inputs first, then asks SAPHanaSqlBuilder for a script that includes
 * only the parts that changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Adapter;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.SAPHana.RemoteSource
{
    public sealed partial class RemoteSourceEditForm : SAPHanaBaseDoeForm
    {
        /// <summary>
        /// Null until a combo selection raises SelectedIndexChanged, and replaced each time the
        /// adapter changes.
        /// </summary>
        private ConfigurationXmlHandler _configurationHandler;
        /// <summary>
        /// Stays empty on create. On alter, it is compared with the selected adapter so an
        /// unchanged adapter can be left out of the script.
        /// </summary>
        private string _originalAdapterName;

        public RemoteSourceEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Remote Source");
        }

        protected override bool HandleType(ITrl trl)
        {
            return trl is RemoteSourceTrl;
        }

        protected override void Initialize()
        {
            adapterNameCmb.Properties.Items.Clear();
            adapterNameCmb.Properties.Items.AddRange(new AdapterListTrl(Trl.Connection).GetTrls());
            if (adapterNameCmb.Properties.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which creates the configuration
                // handler used later in this method.
                adapterNameCmb.SelectedIndex = 0;
            }

            _originalAdapterName = string.Empty;

            if (IsAlter)
            {
                sourceNameTxt.Enabled = false;
                sourceNameTxt.Text = Trl.Name;
                _originalAdapterName = ((RemoteSourceTrl)Trl).SourceData.AdapterName;
                for (int i = 0; i < adapterNameCmb.Properties.Items.Count; i++)
                {
                    if (adapterNameCmb.Properties.Items[i] is AdapterTrl && ((AdapterTrl)adapterNameCmb.Properties.Items[i]).Name == _originalAdapterName)
                    {
                        adapterNameCmb.SelectedIndex = i;
                        break;
                    }
                }

                // Depends on the handler created by the selection above, for the adapter that is
                // selected at this point.
                _configurationHandler.SetGridValues(((RemoteSourceTrl)Trl).SourceData.ConnectionInfo);
            }
        }

        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();
            // Errors are collected before anything else. If any are found, the script carries only
            // the error messages.
            this.CheckForErrors(script);

            NotificationInfo info;

            if (IsAlter)
            {
                info = new NotificationInfo(ObjectActivity.Modified, Trl);
            }
            else
            {
                info = new NotificationInfo(ObjectActivity.Created, Trl);
            }

            if (script.Errors.Count > 0)
            {
                info.Append(Global.GetString("-- Errors encountered generating script"));
                info.Append("\n");
                info.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(info);
                return script;
            }

            // Because && binds tighter than ||, this reads (IsAlter && DetectChanges()) ||
            // IsCreate, so create always builds a script.
            if (this.IsAlter && this.DetectChanges() || this.IsCreate)
            {
                var sqlBuilder = new SAPHanaSqlBuilder(this.Connection) { Batch = true };
                // Passes an empty adapter name when it is unchanged, and empty dictionaries for
                // property groups that did not change. Example: an alter that only edits
                // credentials sends "" for the adapter, no connection properties, and the
                // credential properties.
                sqlBuilder.CreateRemoteSource(sourceNameTxt.Text, ((ITrl)adapterNameCmb.SelectedItem).Name == _originalAdapterName ? string.Empty : ((ITrl)adapterNameCmb.SelectedItem).Name, _configurationHandler.ConnectionPropertiesChanged ? _configurationHandler.GetConnectionProperties(false) : new Dictionary<string, string>(), _configurationHandler.CredentialPropertiesChanged ? _configurationHandler.GetCredentialProperties(false) : new Dictionary<string, string>(), IsAlter, _configurationHandler.DropCredential);
                info.Append(sqlBuilder.ToString());
            }
            else
            {
                info.Append(Global.GetString("-- No changes detected"));
            }

            script.NotificationInfo.Add(info);
            return script;
        }

        private void adapterNameCmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null or non-adapter selection leaves the previous handler and grid in place.
            AdapterTrl adapterTrl = adapterNameCmb.SelectedItem as AdapterTrl;
            if (adapterTrl != null)
            {
                this._configurationHandler = new ConfigurationXmlHandler(adapterTrl.AdapterData.ConfigurationXml, sourcePropertyGrid);
                // IsAlter is passed so the grid is filled for the current edit mode.
                this._configurationHandler.FillGridControl(this.IsAlter);
            }
        }

        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(sourceNameTxt.Text))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Remote Source Name"), Global.GetString("You need to enter a Remote Source name"), this.generalPage, sourceNameTxt, null);
                script.Errors.Add(error);
            }

            if (adapterNameCmb.SelectedItem == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Adapter"), Global.GetString("You need to select a Adapter"), this.generalPage, adapterNameCmb, null);
                script.Errors.Add(error);
            }

            // With no handler, the required-field check is skipped. Example: two empty required
            // fields A and B give "Missing: A, B".
            var requiredFields = _configurationHandler != null ? _configurationHandler.GetAllEmptyRequiredFields() : null;
            if (requiredFields != null)
            {
                string requiredFieldsStr = String.Join(", ", requiredFields);
                ScriptError error = new ScriptError(Global.GetString("Missing: {0}", requiredFieldsStr), Global.GetString("You need to enter: {0}", requiredFieldsStr), this.generalPage, sourcePropertyGrid, null);
                script.Errors.Add(error);
            }
        }

        private bool DetectChanges()
        {
            bool changes = false;

            AdapterTrl adapterTrl = adapterNameCmb.SelectedItem as AdapterTrl;
            if (adapterTrl != null)
            {
                // Only reached in alter mode, where the original name holds the adapter loaded in
                // Initialize.
                changes |= (adapterTrl.Name != _originalAdapterName);
            }

            changes |= _configurationHandler.ConnectionPropertiesChanged;

            // A credential drop counts as a change even when no credential value was edited.
            changes |= _configurationHandler.CredentialPropertiesChanged || _configurationHandler.DropCredential;
            return changes;
        }
    }
}
