// The hub client's own code, missing from the sources; written from its callers.
using System.Windows.Forms;
using Quest.Toad.Dov;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries
{
    /// <summary>Shows a saved cube query: its cube, comment and statement.</summary>
    internal class SavedQueryInfoDov : DovUserControl
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        public SavedQueryInfoDov() { Controls.Add(text); }

        protected override void OnTrlChanged()
        {
            var info = Trl as SSASQueryInfoTrl;
            if (info == null) return;
            object data = info.Data;
            text.Text = "Cube: " + info.CubeName + "\r\n" + "Comment: " + info.Comment + "\r\n\r\n" + info.Query;
        }
    }
}
