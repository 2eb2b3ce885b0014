using System.Data;
using System.Reflection;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    /// <summary>
    /// Holds the ordinals of a query's columns: each public int field of the derived class is set
    /// to the ordinal of the reader column of the same name (case-insensitive), or -1 if absent.
    /// </summary>
    internal abstract class AbstractIndexHolder
    {
        private bool initialized;

        public void Init(IDataRecord record)
        {
            if (initialized)
                return;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType != typeof(int))
                    continue;
                int ordinal = -1;
                for (int i = 0; i < record.FieldCount; i++)
                    if (string.Equals(record.GetName(i), field.Name, System.StringComparison.OrdinalIgnoreCase))
                    {
                        ordinal = i;
                        break;
                    }
                field.SetValue(this, ordinal);
            }
            initialized = true;
        }
    }
}
