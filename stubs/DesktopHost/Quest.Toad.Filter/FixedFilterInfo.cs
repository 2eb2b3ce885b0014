// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Filter
{
    /// <summary>A filter a list applies whatever the user set (e.g. hiding system objects); it wraps the filter that decides.</summary>
    public partial class FixedFilterInfo : FilterInfo
    {
        public FixedFilterInfo(FilterInfo inner) { Inner = inner; }

        public FilterInfo Inner { get; private set; }

        /// <summary>The condition of the wrapped filter.</summary>
        public override string Sql { get { return Inner == null ? null : Inner.Sql; } set { } }

        public override bool Unfiltered { get { return Inner == null || Inner.Unfiltered; } }

        public override bool IncludeTrl(Quest.Toad.Trl.ITrl trl) { return Inner == null || Inner.IncludeTrl(trl); }
    }
}
