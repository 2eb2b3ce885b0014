// Stand-in for the desktop host's datatype conversion: a table whose values are plain .NET values.
using System;

namespace Quest.FastData
{
    public partial class SystemDatatypeConversion
    {
        /// <summary>A copy of the table with each value as its .NET value (provider types are turned into strings).</summary>
        public static FastTable DatatypeCreateFastTableWithItems(FastTable table, bool withItems)
        {
            if (table == null)
                return null;
            FastTable copy = table.Clone(true);
            copy.TableIndex = table.TableIndex;
            if (withItems)
            {
                foreach (FastRow row in table.Rows)
                {
                    object[] values = (object[])row.ItemArray.Clone();
                    for (int i = 0; i < values.Length; i++)
                        if (values[i] != null && !(values[i] is DBNull) && Type.GetTypeCode(values[i].GetType()) == TypeCode.Object && !(values[i] is byte[]) && !(values[i] is Guid) && !(values[i] is TimeSpan))
                            values[i] = values[i].ToString();
                    copy.AddRowAccepted(values);
                }
            }
            return copy;
        }
    }
}
