// Stand-in for the desktop host's Quest.Toad.Trl: a TRL whose sources are prepared in the background.
using System;

namespace Quest.Toad.Trl
{
    public partial interface ITrlSourceAsynchronous
    {
        bool IsReady { get; }

        void StartSourcesPreparation(EventArgs eventArgs);

        event EventHandler SourcesReady;
    }
}
