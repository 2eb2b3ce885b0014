// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.FastData.RowRead
{
    public partial class RowReaderFactory<T>
    {
        /// <summary>A reader over any data reader; one of the factory's own kind is read with its columns.</summary>
        public virtual IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
        {
            return CreateTypedReader((T)reader, options, columns);
        }
    }
}
