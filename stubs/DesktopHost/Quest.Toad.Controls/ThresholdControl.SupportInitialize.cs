// Stand-in for the desktop application host framework (not in the repository): only the members the parts call.
using System.ComponentModel;

namespace Quest.Toad.Controls
{
    /// <summary>Designer code brackets its set-up with BeginInit/EndInit; nothing is deferred here.</summary>
    public partial class ThresholdControl : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
