// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.CloudDB.Trl.Publishing;

namespace Quest.Toad.CloudDB.DOE
{
    /// <summary>
    /// Who sees a published object: private (0), public (1) or shared (2) with chosen hub users; whether the public may
    /// manage it. The hub's users are listed from the hub connection.
    /// </summary>
    public partial class ObjectVisibilityControl : UserControl
    {
        /// <summary>
        /// Visibility member names, indexed by the sharing setting. VisibilitySetting returns them
        /// unchanged, and the radio-button labels are these names with only their first letter kept
        /// upper-case.
        /// </summary>
        private static readonly string[] settings = { nameof(Visibility.Private), nameof(Visibility.Public), nameof(Visibility.Shared) };
        private readonly RadioButton[] choices = new RadioButton[3];
        private readonly CheckBox publicCanManage = new CheckBox { Text = "Public users can manage", AutoSize = true };
        private readonly CheckedListBox users = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        /// <summary>
        /// Stays -1 until a button, SetDefault or Initialize sets it.
        /// </summary>
        private int sharingSetting = -1;

        public ObjectVisibilityControl()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            for (int i = 0; i < choices.Length; i++)
            {
                // Copies the loop variable because every lambda would otherwise share the one i,
                // which is 3 by the time any event fires.
                int index = i;
                choices[i] = new RadioButton { Text = settings[i].Substring(0, 1) + settings[i].Substring(1).ToLower(), AutoSize = true };
                // Only the button becoming checked updates the setting. The CheckedChanged raised
                // as the other buttons are unchecked is ignored.
                choices[i].CheckedChanged += (s, e) => { if (choices[index].Checked) SharingSetting = index; };
                top.Controls.Add(choices[i]);
            }
            top.Controls.Add(publicCanManage);
            // The Fill list is added before the Top panel so that the panel docks first and the
            // list takes the remaining space.
            Controls.Add(users);
            Controls.Add(top);
        }

        /// <summary>0 private, 1 public, 2 shared; -1 none chosen.</summary>
        public int SharingSetting
        {
            get { return sharingSetting; }
            set
            {
                sharingSetting = value;
                // Checking a button raises CheckedChanged, which re-enters this setter with the
                // same value and then stops, because unchanged Checked values raise no event. A
                // value out of range, such as -1, unchecks every button.
                for (int i = 0; i < choices.Length; i++) choices[i].Checked = i == value;
                // A disabled list or box keeps its checked state. That is why CanPublicManage also
                // tests for the public setting.
                users.Enabled = value == 2;
                publicCanManage.Enabled = value == 1;
            }
        }

        /// <summary>The visibility as a Visibility member name (the wizard parses it), "NONE" when nothing is chosen.</summary>
        public string VisibilitySetting { get { return sharingSetting >= 0 && sharingSetting < settings.Length ? settings[sharingSetting] : "NONE"; } }
        public bool PublicCanManageChecked { get { return publicCanManage.Checked; } set { publicCanManage.Checked = value; } }
        public bool CanPublicManage { get { return sharingSetting == 1 && publicCanManage.Checked; } }
        /// <summary>The object's description read by Initialize from an existing hub object.</summary>
        public string Description { get; private set; }

        public List<VisibilityObject> AllSharedUsers
        {
            get { return users.CheckedItems.Cast<VisibilityObject>().ToList(); }
        }

        /// <summary>
        /// True for any setting except shared. Shared needs at least one ticked user or group.
        /// </summary>
        public bool AtLeastOneUserToBeSharedWith() { return sharingSetting != 2 || users.CheckedItems.Count > 0; }

        public void SetDefault() { SharingSetting = 0; PublicCanManageChecked = false; }
        public void ResetSelection() { for (int i = 0; i < users.Items.Count; i++) users.SetItemChecked(i, false); }

        public string GetSummary()
        {
            switch (sharingSetting)
            {
                case 0: return "Private";
                case 1: return CanPublicManage ? "Public (public users can manage)" : "Public";
                // When nothing is ticked, this reads "Shared with " followed by nothing.
                case 2: return "Shared with " + string.Join(", ", AllSharedUsers.Select(u => u.ToString()));
                default: return "Not set";
            }
        }

        /// <summary>Lists the hub's users (checking those given) and reads the visibility of the hub object, if any; returns its description.</summary>
        public string Initialize(IConnection connection, ITrl objectTrl, List<VisibilityObject> alreadyShared)
        {
            // Users are listed first so that the hub's existing shares can be ticked against them.
            // With no connection or node, null is returned.
            LoadUsers(connection, alreadyShared);
            if (objectTrl == null || connection == null) return null;
            var parser = new TrlParser(objectTrl);
            // The object is looked up by the Schema and DatabaseObject parsed from its node,
            // passed as positional parameters.
            using (IDataReader reader = connection.Query("SELECT visibility, public_can_manage, description FROM hub_information_schema.hub_objects WHERE database_name = ? AND object_name = ?", parser.Schema, parser.DatabaseObject))
            {
                if (reader.Read())
                {
                    // Matches the stored name case-insensitively. An unknown name gives -1, which
                    // clears all choices.
                    SharingSetting = Array.FindIndex(settings, s => s.Equals(reader.GetString(0), StringComparison.OrdinalIgnoreCase));
                    // A null flag counts as not manageable, and any non-zero number counts as
                    // manageable.
                    PublicCanManageChecked = !reader.IsDBNull(1) && Convert.ToInt32(reader.GetValue(1)) != 0;
                    Description = reader.IsDBNull(2) ? null : reader.GetString(2);
                }
                else return Description;
            }
            // An existing object's own shares are ticked, users and groups.
            ResetSelection();
            // ResetSelection has just dropped the ticks taken from alreadyShared, so only the
            // shares recorded in the hub remain ticked.
            CheckShared(connection, RALLEREXObjectSharedWithUserTrl.Query, false, parser);
            CheckShared(connection, RALLEREXObjectSharedWithGroupTrl.Query, true, parser);
            return Description;
        }

        public void Initialize(IConnection connection, PublishingAction action, bool doNotPublish)
        {
            // Only the user list is filled, ticked from the action's UsersCanManage. The sharing
            // setting and Description keep their current values.
            LoadUsers(connection, action == null ? null : action.UsersCanManage);
        }

        private void LoadUsers(IConnection connection, List<VisibilityObject> alreadyShared)
        {
            // Cleared first so that repeated calls don't add duplicate entries.
            users.Items.Clear();
            if (connection == null) return;
            // Users are read first and groups second, so groups follow users in the list. Each
            // reader is disposed before the next query runs.
            foreach (bool groups in new[] { false, true })
                using (IDataReader reader = connection.Query(groups ? "SELECT groupname FROM hub_information_schema.hub_get_groups" : "SELECT username FROM hub_information_schema.hub_get_all_users"))
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(0);
                        var entry = new VisibilityObject { Name = name, IsGroup = groups, Kind = groups ? "Intelligence Central Group" : null };
                        // An entry is ticked only when alreadyShared holds the same name with the
                        // same user or group kind, so a user and a group sharing a name stay
                        // separate.
                        users.Items.Add(entry, alreadyShared != null && alreadyShared.Any(u => u.Name == name && u.IsGroup == groups));
                    }
                }
        }

        private void CheckShared(IConnection connection, string query, bool groups, TrlParser parser)
        {
            using (IDataReader reader = connection.Query(query, parser.Schema, parser.DatabaseObject))
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    // Names missing from the list are skipped, and every entry of matching name
                    // and kind is ticked.
                    for (int i = 0; i < users.Items.Count; i++)
                    {
                        var item = (VisibilityObject)users.Items[i];
                        if (item.Name == name && item.IsGroup == groups) users.SetItemChecked(i, true);
                    }
                }
            }
        }
    }
}
