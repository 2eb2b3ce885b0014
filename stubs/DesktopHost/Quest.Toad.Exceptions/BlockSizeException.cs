// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Exceptions
{
    /// <summary>An import block was too large (out of memory): the import retries with a smaller one.</summary>
    [Serializable]
    public partial class BlockSizeException : Exception
    {
        public BlockSizeException(Exception innerException) : base(innerException == null ? "Block size too large" : innerException.Message, innerException) { }
    }
}
