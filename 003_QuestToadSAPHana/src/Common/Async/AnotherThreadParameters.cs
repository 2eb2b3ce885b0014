using System.Linq;
using Quest.Common.Attributes;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Common.Async
{
    /// <summary>
    /// Wrapper for arguments if method was triggred from other thread. Allow to add to this parameters TRL object what wait untill operation end
    /// </summary>
    [UsableFromNonMainThread("Static members are thread safe only")]
    public class AnotherThreadParameters<T>
    {
        public Quest.Toad.Trl.ITrl Trl;

        /// <summary>
        /// Defaults to Search unless the caller assigns another action type.
        /// </summary>
        public Quest.Toad.Doe.Components.EnumActionType ActionType = Toad.Doe.Components.EnumActionType.Search;

        public T Tag;

        public Toad.Trl.ITrl ParentTrl;
    }
}
