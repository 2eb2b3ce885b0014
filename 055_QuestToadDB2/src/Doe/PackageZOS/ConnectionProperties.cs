using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.Doe;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
    /// <summary>
    /// The ENABLE / DISABLE clause of a z/OS plan or package: which connection types are chosen,
    /// whether they are enabled or disabled, and the connection names given per type.
    /// </summary>
    public sealed class ConnectionProperties
    {
        public enum EnableActionEnum
        {
            EnableSelected,
            DisableSelected
        }

        private readonly Dictionary<ConnectionTypeEnum, bool> selected = new Dictionary<ConnectionTypeEnum, bool>();
        private readonly Dictionary<ConnectionTypeEnum, List<string>> names = new Dictionary<ConnectionTypeEnum, List<string>>();

        [Browsable(false)]
        public object Form { get; set; }

        public EnableActionEnum EnableAction { get; set; }

        /// <summary>Number of connection types chosen.</summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (bool value in selected.Values)
                    if (value)
                        count++;
                return count;
            }
        }

        public void SetSelected(ConnectionTypeEnum type, bool selected)
        {
            this.selected[type] = selected;
        }

        public bool IsSelected(ConnectionTypeEnum type)
        {
            bool value;
            return selected.TryGetValue(type, out value) && value;
        }

        /// <summary>The connection names (CICS, IMS... identifiers) given for a type.</summary>
        public void SetNames(ConnectionTypeEnum type, IList<string> connectionNames)
        {
            names[type] = new List<string>(connectionNames);
        }

        public IList<string> GetNames(ConnectionTypeEnum type)
        {
            List<string> list;
            return names.TryGetValue(type, out list) ? list : new List<string>();
        }
    }
}
