/*
 * Keeps the event's schedules as ScheduleEntry items in a list box and records the names of
 * catalog schedules the user deletes. Add and Edit open the schedule editor form and store the
 * script it returns on the entry. Script then walks the entries: in alter mode it puts a DELETE
 * SCHEDULE statement per dropped name before each entry's stored script, and otherwise it joins
 * the stored scripts into one clause list. Entries loaded through AddSchedule carry no script, so
 * they add nothing unless edited.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Event
{
    /// <summary>
    /// The schedules page of the event editor: the event's schedules, with buttons to add, change
    /// and delete them through the schedule editor. Script gives the SCHEDULE clauses of a new
    /// event, or the ALTER EVENT statements for the changes made to an existing one.
    /// </summary>
    public class EventSpecificSchedulesControl : BaseUserControlWithTrl
    {
        /// <summary>
        /// Trl is set only for schedules loaded from the catalog, and Script only once the editor
        /// has returned one; ToString makes the list box show Name.
        /// </summary>
        private sealed class ScheduleEntry
        {
            public string Name;
            public string Script;
            public ScheduleTrl Trl;
            public override string ToString() { return Name; }
        }

        private readonly ListBox listBox_schedules;
        private readonly SimpleButton simpleButton_add;
        private readonly SimpleButton simpleButton_edit;
        private readonly SimpleButton simpleButton_delete;
        /// <summary>
        /// Names of catalog schedules removed since loading; only alter mode turns them into
        /// statements.
        /// </summary>
        private readonly List<string> _droppedSchedules = new List<string>();

        public EventSpecificSchedulesControl()
        {
            this.listBox_schedules = new ListBox { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            this.simpleButton_add = new SimpleButton { Text = Global.GetString("Add...") };
            this.simpleButton_edit = new SimpleButton { Text = Global.GetString("Edit...") };
            this.simpleButton_delete = new SimpleButton { Text = Global.GetString("Delete") };
            this.simpleButton_add.Click += (s, e) => this.EditSchedule(null);
            this.simpleButton_edit.Click += (s, e) => this.EditSchedule(this.listBox_schedules.SelectedItem as ScheduleEntry);
            this.simpleButton_delete.Click += (s, e) => this.DeleteSchedule(this.listBox_schedules.SelectedItem as ScheduleEntry);
            buttons.Controls.Add(this.simpleButton_add);
            buttons.Controls.Add(this.simpleButton_edit);
            buttons.Controls.Add(this.simpleButton_delete);
            this.Controls.Add(this.listBox_schedules);
            this.Controls.Add(buttons);
        }

        public bool IsAlter { get; set; }

        /// <summary>The event's name; the TRL's name when not set.</summary>
        public string EventName
        {
            // An explicitly set name wins, even an empty one; only null falls back to Trl.Name,
            // and the result may still be null.
            get { return this._eventName ?? (this.Trl == null ? null : this.Trl.Name); }
            set { this._eventName = value; }
        }
        private string _eventName;

        /// <summary>Lists an existing schedule of the event (nothing is scripted for it unless it changes).</summary>
        public void AddSchedule(ScheduleTrl scheduleTrl)
        {
            this.listBox_schedules.Items.Add(new ScheduleEntry { Name = scheduleTrl.Parser.DatabaseObject, Trl = scheduleTrl });
        }

        public string Script
        {
            get
            {
                var sb = new StringBuilder();
                if (this.IsAlter)
                {
                    // Drops come before the entries' scripts, so a deleted name is dropped before
                    // any script for a new entry with that name.
                    foreach (string name in this._droppedSchedules)
                        sb.AppendLine(string.Format("ALTER EVENT \"{0}\" DELETE SCHEDULE \"{1}\";", Quote(this.EventName), Quote(name)));
                    foreach (ScheduleEntry entry in this.listBox_schedules.Items)
                        if (!string.IsNullOrEmpty(entry.Script)) sb.AppendLine(entry.Script);
                }
                else
                {
                    var clauses = new List<string>();
                    foreach (ScheduleEntry entry in this.listBox_schedules.Items)
                        if (!string.IsNullOrEmpty(entry.Script)) clauses.Add(entry.Script.Trim());
                    // With two edited entries whose scripts are "A " and "B", the result is
                    // "A,\nB": each script is trimmed, and no separator follows the last.
                    sb.Append(string.Join(",\n", clauses.ToArray()));
                }
                return sb.ToString();
            }
        }

        /// <summary>Forgets the schedules listed and the changes made.</summary>
        public void ClearUp()
        {
            this.listBox_schedules.Items.Clear();
            this._droppedSchedules.Clear();
        }

        private static string Quote(string name)
        {
            // Doubles each double quote, so my"ev becomes my""ev inside the quoted identifier;
            // null comes back as null.
            return name == null ? name : name.Replace("\"", "\"\"");
        }

        private void EditSchedule(ScheduleEntry entry)
        {
            using (var form = new ScheduleEditForm())
            {
                // The tag and ExposeIsAlter are set before ExposeInitialize, and ScheduleName
                // after it; a catalog entry edits its own Trl, and anything else uses this
                // control's Trl.
                form.CustomModeTag = this.IsAlter ? "DOEAlterEventSpecificSchedule" : "DOEEventSpecificSchedue";
                form.Trl = entry != null && entry.Trl != null ? entry.Trl : this.Trl;
                form.ExposeIsAlter = this.IsAlter;
                form.ExposeInitialize();
                if (entry != null) form.ScheduleName = entry.Name;
                // Cancelling leaves the list and any stored script untouched.
                if (form.ShowDialog(this) != DialogResult.OK) return;
                string script = form.GetScript().ToString();
                if (entry == null)
                {
                    this.listBox_schedules.Items.Add(new ScheduleEntry { Name = form.ScheduleName, Script = script });
                }
                else
                {
                    // Editing replaces the entry's script but keeps its Name and Trl, so the list
                    // text stays the same.
                    entry.Script = script;
                }
            }
        }

        private void DeleteSchedule(ScheduleEntry entry)
        {
            if (entry == null) return;
            // Only catalog schedules are remembered for dropping; a new entry just disappears from
            // the list.
            if (entry.Trl != null) this._droppedSchedules.Add(entry.Name);
            this.listBox_schedules.Items.Remove(entry);
        }
    }
}
