/*
 * Generic base for the Oracle row reader factories, adding only a settable output Category that
 * the derived factories pass to the row readers they build.
 */
using Quest.FastData.RowRead;
using static Quest.Toad.Notification.OutputEventArgs;
using System.Data;

namespace Quest.Toad.Oracle.ReadRow
{
    internal class CommonOracleRowReaderFactory<TReader> : RowReaderFactory<TReader> where TReader : class, IDataReader
    {
        protected internal CommonOracleRowReaderFactory()
        {
        }

        public virtual OutputCategory Category { get; set; }
    }
}
