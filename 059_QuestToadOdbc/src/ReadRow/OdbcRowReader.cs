/*
 * Wraps a row reader so that errors are rethrown through ExceptionUtils.ChangeMessage when the
 * connection's extra parameters contain the key ItIsImpala. On other connections the original
 * exception is rethrown with throw, which keeps its stack trace. Both read methods otherwise pass
 * straight through to the wrapped reader.
 */
using System;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.Exceptions;

namespace Quest.Toad.Odbc.ReadRow
{
    internal sealed class OdbcRowReader : BaseWrapperRowReader
    {
        public OdbcRowReader(IRowReader baseRowReader, Toad.ConnectionManager.ConnectMediator connectOptions)
            : base(baseRowReader)
        {
            ConnectOptions = connectOptions;
        }

        public Toad.ConnectionManager.ConnectMediator ConnectOptions { get; }

        public override object[] ReadRow()
        {
            try
            {
                return BaseRowReader.ReadRow();
            }
            catch (Exception e)
            {
                // Only the presence of the key is checked; its value does not matter.
                if (ConnectOptions.ExtraParameters.ContainsKey("ItIsImpala"))
                    throw ExceptionUtils.ChangeMessage(e);

                throw;
            }
        }

        public override object[] ReadRowExceptionHandled(Func<Exception, IRowReaderColumn, bool> exceptionHandler)
        {
            try
            {
                // The handler goes to the wrapped reader, so only exceptions that escape it reach
                // the catch below.
                return BaseRowReader.ReadRowExceptionHandled(exceptionHandler);
            }
            catch (Exception e)
            {
                if (ConnectOptions.ExtraParameters.ContainsKey("ItIsImpala"))
                    throw ExceptionUtils.ChangeMessage(e);

                throw;
            }
        }
    }
}
