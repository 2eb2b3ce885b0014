// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TagInterface
{
    /// <summary>The tag editor of the publishing wizard: the tags added to the object, offered from the server's tags.</summary>
    public class TagIt : UserControl
    {
        /// <summary>
        /// Typing box at the top; its drop-down items are the hub tags that SetListOfServerTags
        /// loads, and pressing Enter in it adds the typed tag.
        /// </summary>
        private readonly ComboBox input = new ComboBox { Dock = DockStyle.Top };
        /// <summary>
        /// Shows the added tags; AddTag, RemoveTag and ClearAllTags keep it in step with
        /// ListOfTagsAdded.
        /// </summary>
        private readonly ListBox added = new ListBox { Dock = DockStyle.Fill };

        public TagIt()
        {
            input.KeyDown += (s, e) =>
            {
                // Enter adds only while Editable and only when the text is not blank; the text is
                // trimmed, so "  sales " is added as "sales".
                if (e.KeyCode == Keys.Enter && Editable && input.Text.Trim().Length > 0)
                {
                    AddTag(input.Text.Trim());
                    // Clearing the box after adding leaves it ready for the next tag.
                    input.Text = string.Empty;
                }
            };
            // Delete removes the selected tag from both the list box and ListOfTagsAdded, again
            // only while Editable.
            added.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete && Editable && added.SelectedItem != null) RemoveTag(added.SelectedItem.ToString()); };
            // The Fill list is added before the Top box, so WinForms docks the box first and the
            // list fills the space left under it.
            Controls.Add(added);
            Controls.Add(input);
        }

        public bool Editable { get; set; } = true;
        /// <summary>
        /// Assigning a new list here does not refresh the list box; only AddTag, RemoveTag and
        /// ClearAllTags update both.
        /// </summary>
        public List<string> ListOfTagsAdded { get; set; } = new List<string>();
        public List<string> ListOfCommonTags { get; set; } = new List<string>();
        public List<string> ListOfUncommonTags { get; set; } = new List<string>();

        private void AddTag(string tag)
        {
            // Duplicates are ignored; Contains compares case-sensitively, so "Sales" and "sales"
            // are both kept.
            if (ListOfTagsAdded.Contains(tag)) return;
            ListOfTagsAdded.Add(tag);
            added.Items.Add(tag);
        }

        private void RemoveTag(string tag)
        {
            ListOfTagsAdded.Remove(tag);
            added.Items.Remove(tag);
        }

        public void AddExistingTags(IEnumerable<string> tags)
        {
            // A null sequence adds nothing, and null or empty entries are skipped.
            if (tags != null) foreach (string t in tags.Where(t => !string.IsNullOrEmpty(t))) AddTag(t);
        }

        public void ClearAllTags()
        {
            ListOfTagsAdded.Clear();
            added.Items.Clear();
        }

        /// <summary>The tags used on the hub, offered while typing.</summary>
        public void SetListOfServerTags(IEnumerable<string> tags)
        {
            // The tags are copied into a new list, and null gives an empty one; the drop-down
            // items are then replaced, not merged.
            ListOfCommonTags = tags == null ? new List<string>() : tags.ToList();
            input.Items.Clear();
            input.Items.AddRange(ListOfCommonTags.Cast<object>().ToArray());
        }
    }
}
