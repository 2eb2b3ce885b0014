/*
 * Common base for ETL steps. It supplies identity (Id, Name), cloning, XML persistence of id and
 * name, column lookup by name or position, and helpers for exception output. Subclasses define
 * their inputs, outputs and XML element name, and extend CopyState, ToXml and FromXml by calling
 * the base first. A row that fails can go to an exception output whose schema has a leading
 * message column, or its bad value can be replaced with a typed default from the engine's
 * ErrorOptions.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Quest.FastData;
using System.Collections.Concurrent;

namespace Quest.FastETL.Steps
{
    public abstract class BaseStep : IETLStep, ICloneable, IDisposable
    {
        public string Name { get; set; }
        public object Tag { get; set; }

        public virtual object Clone()
        {
            return Clone(false);
        }

        /// <summary>
        /// Creates an instance of the runtime type through its public parameterless constructor,
        /// and CopyState then fills it. forExecution is passed on for subclasses; the base copy
        /// does not use it.
        /// </summary>
        public virtual IETLStep Clone(bool forExecution)
        {
            var ret = (IETLStep)Activator.CreateInstance(GetType());
            CopyState(ret, forExecution);
            return ret;
        }

        /// <summary>
        /// Input and output ids are copied by position, so the new instance must expose at least as
        /// many inputs and outputs as this one; Tag is not copied.
        /// </summary>
        protected virtual void CopyState(IETLStep ret, bool forExecution)
        {
            for (int i = 0; i < Outputs.Length; i++)
            {
                ret.Outputs[i].OutputId = Outputs[i].OutputId;
            }
            for (int i = 0; i < Inputs.Length; i++)
            {
                ret.Inputs[i].InputId = Inputs[i].InputId;
            }

            ret.Name = Name;
        }

        /// <summary>
        /// -1 is the default for steps that do not report affected rows.
        /// </summary>
        public virtual int GetAffectedRows(ETLEngine engine)
        {
            return -1;
        }

        public int Id { get; set; }

        public abstract IETLOutput[] Outputs { get; }

        public abstract IETLInput[] Inputs { get; }

        public virtual void ValidateForExecution(ETLEngine engine)
        {
        }

        protected abstract string ElementName { get; }

        /// <summary>
        /// The id is written with the invariant culture so that FromXml can parse it anywhere; the
        /// name attribute is left out when Name is null.
        /// </summary>
        public virtual XElement ToXml()
        {
            var ret = new XElement(ElementName,
                                   new XAttribute("id",
                                                  Id.ToString(
                                                      CultureInfo.
                                                          InvariantCulture)));
            if (this.Name != null) ret.Add(new XAttribute("name", Name));
            return ret;
        }

        /// <summary>
        /// The id attribute is required, because int.Parse throws when the value is missing; a
        /// missing name attribute leaves Name null.
        /// </summary>
        public virtual void FromXml(XElement xml)
        {
            Id = int.Parse((string)xml.Attribute("id"), CultureInfo.InvariantCulture);
            Name = (string)xml.Attribute("name");
        }

        /// <summary>
        /// True when some output is connected to an input that is not an engine buffer, or to a
        /// buffer that still holds rows; an output connected only to an empty buffer does not
        /// count.
        /// </summary>
        protected bool AnyAttachedOutputs()
        {
            foreach (IETLOutput outputAttachedToTable in Outputs)
            {
                if (outputAttachedToTable.Input != null)
                {
                    var buffer = outputAttachedToTable.Input as ETLEngine.InputBuffer;
                    if (buffer == null) return true;
                    if (!buffer.Empty) return true;
                }
            }
            return false;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public virtual void Execute(ETLEngine engine)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Looks the column up by name first, then reads the text as a 1-based position: '3' gives
        /// index 2 and '0' gives -1. A number above the column count, or an unknown name that is
        /// not a number, also gives -1.
        /// </summary>
        public static int GetColumn(FastTable table, string column)
        {
            int index = table.Columns.IndexOf(column);
            if (index < 0)
            {
                if (int.TryParse(column, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out index) && index <= table.Columns.Count)
                {
                    index--;
                }
                else
                    index = -1;
            }
            return index;
        }

        /// <summary>
        /// Exception rows carry the original columns shifted right by one, with the message column
        /// at position 0; PrepareExceptionRow builds rows in this layout.
        /// </summary>
        protected virtual FastTable CreateExceptionOutputSchema(ETLEngine engine, FastTable table)
        {
            var outputSchema = table.Clone(true);
            outputSchema.Columns.Insert(0, new FastColumn("Exception Message"));
            return outputSchema;
        }
        /// <summary>
        /// For example, row [a, b] with the message 'bad date' becomes ['bad date', a, b].
        /// </summary>
        protected virtual object[] PrepareExceptionRow(Exception ex, object[] row)
        {
            object[] newRow = new object[row.Length + 1];
            newRow[0] = ex.Message;
            Array.Copy(row, 0, newRow, 1, row.Length);
            return newRow;
        }
        /// <summary>
        /// Returns the value that replaces a failed result in a column of the given type, taken
        /// from the engine's ErrorOptions. With no options, or for a type not handled here, it
        /// returns null.
        /// </summary>
        protected virtual object GetDefaultValue(ETLEngine engine, Type columnType)
        {
            if (engine.ErrorOptions == null)
            {
                return null;
            }

            object ret = null;

            // Text columns get TextErrorDefault, which may be empty or null.
            if (columnType == typeof(string))
            {
                ret = engine.ErrorOptions.TextErrorDefault;
            }
            else if (columnType == typeof(Boolean))
            {
                // Boolean columns always get false; there is no setting for them.
                ret = false;
            }
            else if (columnType == typeof(decimal))
            {
                ret = engine.ErrorOptions.NumberErrorDefault;
            }
            else if (columnType == typeof(sbyte))
            {
                // Integer types convert the number default with Decimal's To methods, which drop
                // the fraction toward zero and throw OverflowException when the value is out of
                // range: 2.7 gives 2 for Int32, and -1 throws for byte. A missing number default
                // gives null.
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = decimal.ToSByte(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(byte))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToByte(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(Int32) || columnType == typeof(int))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToInt32(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(UInt32))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToUInt32(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(Int64))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToInt64(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(UInt64))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToUInt64(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(Int16))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToInt16(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(UInt16))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToUInt16(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(Double))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    // Floating-point types get the nearest double or float to the decimal default.
                    ret = Decimal.ToDouble(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(float))
            {
                if (!engine.ErrorOptions.NumberErrorDefault.HasValue)
                {
                    ret = null;
                }
                else
                {
                    ret = Decimal.ToSingle(engine.ErrorOptions.NumberErrorDefault.Value);
                }
            }
            else if (columnType == typeof(DateTime))
            {
                // Dates take DateTimeErrorDefault as it is, which may be null.
                ret = engine.ErrorOptions.DateTimeErrorDefault;
            }

            return ret;
        }
    }
}
