using System;

using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe
{
    /// <summary>
    /// What an action asks of an editor it opens (carried in the form's CustomModeTag): the page
    /// to show first, something to do once the form is shown, the node to refresh after the
    /// script ran, and a free tag.
    /// </summary>
    public class SAPHanaDoeCustomTagArgs
    {
        public int PageIndexInitial { get; set; }

        public Action<SAPHanaBaseDoeForm> OnShownAction { get; set; }

        public ITrl TrlToRefresh { get; set; }

        public object Tag { get; set; }
    }
}
