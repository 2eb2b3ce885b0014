using System.Collections.Generic;

namespace RALLEREX.Web.Util
{
    /// <summary>
    /// Unpacks rows sent in the packed form: the first row holds the column names, and every row
    /// (the first included) becomes a dictionary of column name to value.
    /// </summary>
    public static class Compress
    {
        public static List<Dictionary<string, T>> unpack<T>(List<List<T>> packed)
        {
            var result = new List<Dictionary<string, T>>();
            if (packed == null || packed.Count == 0)
                return result;
            List<T> keys = packed[0];
            foreach (var row in packed)
            {
                var item = new Dictionary<string, T>();
                for (int i = 0; i < row.Count && i < keys.Count; i++)
                {
                    item[System.Convert.ToString(keys[i])] = row[i];
                }
                result.Add(item);
            }
            return result;
        }
    }
}
