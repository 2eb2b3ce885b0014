// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quest.Toad.ClipboardRing
{
    /// <summary>The ring of the last texts copied to the clipboard (newest first), for pasting an earlier one.</summary>
    public static class ClipboardRing
    {
        private const int MaxEntries = 20;
        private static readonly List<string> entries = new List<string>();

        /// <summary>Adds the text now on the clipboard to the ring (nothing when the clipboard holds no text).</summary>
        public static void AddClipboardText()
        {
            if (!Clipboard.ContainsText())
                return;
            string text = Clipboard.GetText();
            lock (entries)
            {
                entries.Remove(text);
                entries.Insert(0, text);
                if (entries.Count > MaxEntries)
                    entries.RemoveAt(entries.Count - 1);
            }
        }

        public static IList<string> Entries { get { lock (entries) return entries.ToArray(); } }
    }
}
