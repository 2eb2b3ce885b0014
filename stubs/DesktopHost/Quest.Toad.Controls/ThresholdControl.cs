// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Controls
{
    /// <summary>A range chooser (minimum and maximum thumbs) marking a threshold band, e.g. of CPU use.</summary>
    public partial class ThresholdControl : UserControl
    {
        private readonly TrackBar _min = new TrackBar { Dock = DockStyle.Top };
        private readonly TrackBar _max = new TrackBar { Dock = DockStyle.Top };

        public ThresholdControl()
        {
            Properties = new RepositoryItemRangeTrackBar();
            Controls.Add(_max);
            Controls.Add(_min);
        }

        public RepositoryItemRangeTrackBar Properties { get; private set; }
        /// <summary>Draws the band above the maximum as the warning one (instead of below the minimum).</summary>
        public bool InvertColor { get; set; }

        public TrackBarRange Value
        {
            get { return new TrackBarRange(_min.Value, _max.Value); }
            set
            {
                _min.Maximum = _max.Maximum = Properties.Maximum;
                _min.TickFrequency = _max.TickFrequency = Properties.TickFrequency;
                _min.Value = value.Minimum; _max.Value = value.Maximum;
            }
        }
    }

    /// <summary>The band a ThresholdControl marks.</summary>
    public struct TrackBarRange
    {
        public TrackBarRange(int minimum, int maximum) : this() { Minimum = minimum; Maximum = maximum; }

        public int Minimum { get; set; }
        public int Maximum { get; set; }
    }
}
