// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using Quest.FastData.RowRead;

namespace Quest.Toad.Db
{
    /// <summary>The row reader factory connections use when their provider has no special one.</summary>
    public static class RowRead
    {
        public static readonly Lazy<IRowReaderFactory> DefaultRowReaderFactory =
            new Lazy<IRowReaderFactory>(() => new RowReaderFactory<IDataReader>());
    }
}
