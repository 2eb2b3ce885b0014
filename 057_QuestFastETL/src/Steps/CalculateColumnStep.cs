/*
 * Writes the result of the step's expression into one named column, either appended at the end or
 * overwriting an existing column. The column's data type is not known at the start. Rows are
 * buffered in temporaryTable, with the column typed as object, until the first result that is not
 * null, DBNull or an exception; that result's runtime type then fixes the column type. At that
 * point the schema is sent downstream, the buffered rows are flushed, and later results are
 * converted to that type. If no such result ever arrives, LoadCompleted flushes the buffer with
 * the column still typed as object.
 */
using Quest.FastData;
using System;
using System.Xml.Linq;

namespace Quest.FastETL.Steps
{
    public class CalculateColumnStep : ExpressionRowStep, IETLStepColumns
    {
        private string columnName;
        private FastTable temporaryTable;
        private int columnIndex;
        private Type columnType;

        /// <summary>
        /// Only the column name is copied, so the clone starts with no inferred type and no buffer.
        /// </summary>
        protected override void CopyState(IETLStep ret, bool forExecution)
        {
            base.CopyState(ret, forExecution);
            ((CalculateColumnStep)ret).ColumnName = ColumnName;
        }

        public string ColumnName
        {
            get
            {
                return columnName;
            }
            set
            {
                columnName = value;
            }
        }

        /// <summary>
        /// Sets up the buffer schema and returns no schema; the real schema is sent later through
        /// Input.SetSchema, in ProcessRow or LoadCompleted.
        /// </summary>
        protected override FastTable CreateOutputSchema(ETLEngine engine, FastTable table)
        {
            temporaryTable = table.Clone(true);

            columnIndex = table.Columns.IndexOf(ColumnName);

            if (columnIndex < 0)
            {
                // A new column goes after the last one, so its index equals the old column count.
                columnIndex = table.Columns.Count;
                temporaryTable.Columns.Add(ColumnName, typeof(object));
            }
            else
            {
                temporaryTable.Columns[columnIndex].DataType = typeof(object);
            }

            return null;
        }

        protected override void ProcessRow(ETLEngine engine, object result, object[] row)
        {
            // For example, a 3-column row with a new column at index 3 becomes a 4-slot array with
            // the result last; with an existing column at index 1, the array stays 3 long and slot
            // 1 is overwritten.
            object[] addedBlankCalcColRow = new object[Math.Max(row.Length, columnIndex + 1)];
            Array.Copy(row, 0, addedBlankCalcColRow, 0, row.Length);

            // Once the column type is known, a failed expression gets the typed default from
            // ErrorOptions. Before that, the exception object itself is kept in the buffered row
            // and replaced when the rows are flushed.
            if (result is Exception)
            {
                if (columnType != null)
                {
                    result = GetDefaultValue(engine, columnType);
                }
            }
            else
            {
                // After the type is fixed, a result of a different type is converted with
                // Convert.ChangeType; if the conversion fails, ArgumentException is thrown naming
                // the value and the type.
                if (columnType != null && result != null && !(result is DBNull) && columnType != result.GetType())
                {
                    try
                    {
                        result = Convert.ChangeType(result, columnType);
                    }
                    catch
                    {
                        throw new ArgumentException(string.Format("Cannot assign value '{0}' to column with type '{1}'.", result, columnType.Name));
                    }
                }
            }

            addedBlankCalcColRow[columnIndex] = result;

            if (temporaryTable != null)
            {
                // A row with no usable value stays in the buffer, and the type stays undecided.
                if (result == null || result is DBNull || result is Exception)
                {
                    temporaryTable.AddRowAccepted(addedBlankCalcColRow);
                    return;
                }
                if (columnType != null && result != null && columnType != result.GetType())
                {
                    try
                    {
                        result = Convert.ChangeType(result, columnType);
                    }
                    catch
                    {
                        throw new ArgumentException(string.Format("Cannot assign value '{0}' to column with type '{1}'.", result, columnType.Name));
                    }
                }
                // With an empty buffer, the buffer table itself carries the new column type as the
                // schema, and there are no earlier rows to flush.
                if (temporaryTable.Rows.Count == 0)
                {
                    temporaryTable.Columns[columnIndex].DataType = columnType = result.GetType();
                    ((IETLOutput)this).Input.SetSchema(engine, temporaryTable);

                }
                else
                {
                    // Otherwise a copy of the schema gets the new type, and every buffered row is
                    // sent before the current one, so row order is kept; stored exceptions are
                    // swapped for the typed default.
                    var clone = temporaryTable.Clone();
                    clone.Columns[columnIndex].DataType = columnType = result.GetType();
                    ((IETLOutput)this).Input.SetSchema(engine, clone);

                    foreach (FastRow row2 in temporaryTable)
                    {
                        object[] items = row2.ItemArray;

                        if (row2[columnIndex] is Exception)
                        {
                            items[columnIndex] = GetDefaultValue(engine, columnType);
                        }
                        SendRow(engine, items);
                    }
                }
                // Dropping the buffer sends every later row straight to SendRow.
                temporaryTable.Dispose();
                temporaryTable = null;
            }
            SendRow(engine, addedBlankCalcColRow);
        }

        /// <summary>
        /// Runs when input ends while rows are still buffered. The column stays object-typed,
        /// exception cells become null, and the rows are sent before the base step finishes
        /// loading.
        /// </summary>
        protected override void LoadCompleted(ETLEngine engine)
        {
            if (temporaryTable != null)
            {
                ((IETLOutput)this).Input.SetSchema(engine, temporaryTable);
                foreach (FastRow row in temporaryTable)
                {
                    if (row[columnIndex] is Exception)
                    {
                        row[columnIndex] = null;
                    }
                    SendRow(engine, row.ItemArray);
                }
                temporaryTable.Dispose();
                temporaryTable = null;
            }
            base.LoadCompleted(engine);
        }

        protected override string ElementName
        {
            get { return "CalculateColumn"; }
        }

        public override void FromXml(XElement xml)
        {
            base.FromXml(xml);

            columnName = (string)xml.Attribute("columnName");
        }

        public override XElement ToXml()
        {
            XElement ret = base.ToXml();
            if (columnName != null)
                ret.Add(new XAttribute("columnName", columnName));
            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            if (temporaryTable != null)
            {
                temporaryTable.Dispose();
            }
            base.Dispose(disposing);
        }

        ETLStepColumnsTypeEnum IETLStepColumns.ColumnTypes
        {
            get { return ETLStepColumnsTypeEnum.SingleColumn; }
        }

        /// <summary>
        /// Exposes the single target column; the setter takes the first element, so the array must
        /// not be empty.
        /// </summary>
        string[] IETLStepColumns.Columns
        {
            get
            {
                return new string[] { columnName };
            }
            set
            {
                columnName = value[0];
            }
        }
    }
}
