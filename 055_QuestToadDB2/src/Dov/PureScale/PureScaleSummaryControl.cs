/*
 * Shows a one-line text summary of a pureScale model in a label that fills the control.
 */
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>The pureScale summary: active members, caching facilities and alerts of the instance.</summary>
    public class PureScaleSummaryControl : BaseUserControl
    {
        private readonly Label labelSummary;

        public PureScaleSummaryControl()
        {
            labelSummary = new Label { Dock = DockStyle.Fill };
            Controls.Add(labelSummary);
        }

        public IConnection Connection { get; set; }

        public void SetDataSource(PureScaleModel model)
        {
            // A null model clears the label rather than leaving the previous summary in place.
            if (model == null)
            {
                labelSummary.Text = string.Empty;
                return;
            }
            // For example, 3 of 4 active members, a primary CF homed on host h1 and alerts give
            // "Members: 3 of 4 active; primary CF on h1; alerts". A primary CF without a home host
            // leaves the host name blank.
            labelSummary.Text = string.Format("Members: {0} of {1} active{2}{3}",
                model.ActiveMembersCount, model.MembersCount,
                model.PrimaryCF == null ? string.Empty : "; primary CF on " + (model.PrimaryCF.HomeHost == null ? string.Empty : model.PrimaryCF.HomeHost.HostName),
                model.HasAlerts ? "; alerts" : string.Empty);
        }
    }
}
