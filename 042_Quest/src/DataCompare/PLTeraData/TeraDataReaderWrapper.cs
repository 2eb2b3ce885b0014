/*
 * Adapts the Teradata provider's TdDataReader to the general DbDataReader type, so compare code
 * can read Teradata results in the same way as any other provider. The command is executed in the
 * constructor, and nearly every member passes straight through to that single reader. The one
 * change is in GetValue, and through it GetValues: TIME columns delivered as DateTime are returned
 * as TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Teradata.Client.Provider;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataReaderWrapper : DbDataReader
    {
        /// <summary>
        /// The live reader over the command's results; it is set once, by the constructor.
        /// </summary>
        TdDataReader m_iqReader = null;
        
        public TeraDataReaderWrapper(TdCommand command)
        {
            // Because the query runs here, creating the wrapper executes the command, and any
            // provider error is thrown from the constructor.
            m_iqReader = command.ExecuteReader();
     
        }

        public override void Close()
        {
            m_iqReader.Close();
        }

        public override int Depth
        {
            get { return m_iqReader.Depth; }
        }

        public override int FieldCount
        {
            get { return m_iqReader.FieldCount; }
        }

        public override bool GetBoolean(int ordinal)
        {
            return m_iqReader.GetBoolean(ordinal);
        }

        public override byte GetByte(int ordinal)
        {
            return m_iqReader.GetByte(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return m_iqReader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return m_iqReader.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return m_iqReader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return m_iqReader.GetDataTypeName(ordinal);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return m_iqReader.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return m_iqReader.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return m_iqReader.GetDouble(ordinal);
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            return m_iqReader.GetEnumerator();
        }

        public override Type GetFieldType(int ordinal)
        {
            return m_iqReader.GetFieldType(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return m_iqReader.GetFloat(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return m_iqReader.GetGuid(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return m_iqReader.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return m_iqReader.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return m_iqReader.GetInt64(ordinal);
        }

        public override string GetName(int ordinal)
        {
            return m_iqReader.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return m_iqReader.GetOrdinal(name);
        }

        public override System.Data.DataTable GetSchemaTable()
        {
            return m_iqReader.GetSchemaTable();
        }

        public override string GetString(int ordinal)
        {
            return m_iqReader.GetString(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            // The value is read from the provider first, then adjusted according to the column's
            // type name.
            object tmpValue = m_iqReader.GetValue(ordinal);

            string typeName = GetDataTypeName(ordinal);
            
            // For a TIME column only the time of day is kept; e.g. a DateTime whose time part is
            // 13:45:10 is returned as the TimeSpan 13:45:10.
            if (typeName.Equals("time", StringComparison.InvariantCultureIgnoreCase))
            {
                if (tmpValue is DateTime)
                {
                    DateTime tmpDateTime = (DateTime)tmpValue;
                    return tmpDateTime.TimeOfDay;
                }
            }
            return tmpValue;
        }

        /// <summary>
        /// Goes through GetValue, so TIME columns get the same TimeSpan conversion; it fills one
        /// entry for each array slot and returns the array length as the count.
        /// </summary>
        public override int GetValues(object[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                values.SetValue(this.GetValue(i), i);
            }
            return values.Length;
        }

        public override bool HasRows
        {
            get { return m_iqReader.HasRows; }
        }

        public override bool IsClosed
        {
            get { return m_iqReader.IsClosed; }
        }

        public override bool IsDBNull(int ordinal)
        {
            return m_iqReader.IsDBNull(ordinal);
        }

        public override bool NextResult()
        {
            return m_iqReader.NextResult();
        }

        public override bool Read()
        {
            return m_iqReader.Read();
        }

        public override int RecordsAffected
        {
            get { return m_iqReader.RecordsAffected; }
        }

        /// <summary>
        /// Both indexers return the provider's value directly, so they do not apply GetValue's TIME
        /// conversion.
        /// </summary>
        public override object this[string name]
        {
            get { return m_iqReader[name]; }
        }

        public override object this[int ordinal]
        {
            get { return m_iqReader[ordinal]; }
        }
    }
}
