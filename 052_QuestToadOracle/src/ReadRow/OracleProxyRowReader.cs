/*
 * Wraps a row reader built over an OracleProxyReader so that, as each row's result passes through
 * HandleResult, any message the proxy holds for that row is sent as internal info output under the
 * given category.
 */
using System;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.Notification;
using static Quest.Toad.Notification.OutputEventArgs;
using Quest.Toad.Oracle.Proxy;

namespace Quest.Toad.Oracle.ReadRow
{
    internal sealed class OracleProxyRowReader : WrapperRowReader
    {
        private readonly OracleProxyReader _reader;
        private readonly OutputEventArgs.OutputCategory _category;

        public OracleProxyRowReader(IRowReader baseRowReader, OracleProxyReader reader, OutputEventArgs.OutputCategory category)
            : base(baseRowReader)
        {
            _reader = reader;
            _category = category;
        }
        protected override object[] HandleResult(object[] result)
        {
            String message = _reader.GetRowMessage();
            // Null or empty messages are skipped, so rows without one produce no output; the row
            // values always pass through unchanged.
            if (!String.IsNullOrEmpty(message))
            {
                NotificationManager.SendOutput(this, OutputType.InfoInternal, _category, message);
            }

            return result;
        }
    }
}
