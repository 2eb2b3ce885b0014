using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Editor;
using Quest.Toad.DB2.Editor.Viewing.Dialogs;

namespace Quest.Toad.DB2.Dov.PureScale{
    /// <summary>
    /// Restating and WaintingForFailBack are spelled as they stand; code uses these names.
    /// </summary>
    public enum MemberStateEnum
    {
        /// <summary>Started</summary>
        Started,
        /// <summary>Stopped</summary>
        Stopped,
        /// <summary>Restating</summary>
        Restating,
        /// <summary>Waiting for fail back</summary>
        WaintingForFailBack,
        /// <summary>An error is happened while executing</summary>
        Error,
        /// <summary>Unrecognized status</summary>
        Unknown
    }
}
