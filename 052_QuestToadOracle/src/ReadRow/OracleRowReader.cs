/*
 * Wraps a row reader over an OracleDataReader and handles a failure in any single column by
 * sending a one-line error note as internal info output, then deciding from the column's Oracle
 * type name what result to give back.
 */
using System;
using System.Data.Common;
using System.Text;
using Devart.Data.Oracle;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.Notification;
using static Quest.Toad.Notification.OutputEventArgs;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.ReadRow
{
    internal sealed class OracleRowReader : ExceptionHandlingBaseWrapperRowReader
    {
        private readonly OracleDataReader _reader;
        private readonly OutputEventArgs.OutputCategory _category;

        public OracleRowReader(IRowReader baseRowReader, OracleDataReader reader, OutputEventArgs.OutputCategory category)
            : base(baseRowReader)
        {
            _reader = reader;
            _category = category;
        }

        protected override bool ExceptionHandler(Exception e, IRowReaderColumn column)
        {
            StringBuilder message = new StringBuilder(Global.GetString("There was an error(s) reading a row: "));
            // For a column EMP_XML failing with "bad data" the note is the localized prefix
            // followed by "EMP_XML = Error: bad data" and a line break.
            message.AppendLine(String.Format("{0} = Error: {1}", column.ColumnName, e.Message));
            NotificationManager.SendOutput(this, OutputType.InfoInternal, _category, message.ToString());
            var dataTypeName = _reader.GetDataTypeName(column.ColumnIndex);
            // The result is false only for SYS.XMLTYPE columns and true for every other type name;
            // the type is read by column index from the stored reader.
            return (dataTypeName != "SYS.XMLTYPE");
        }
    }
}
