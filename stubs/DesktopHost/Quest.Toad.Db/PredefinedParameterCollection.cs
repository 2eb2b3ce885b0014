// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>Bind values given in advance, by parameter name (a later one of the same name replaces the earlier).</summary>
    public class PredefinedParameterCollection : IEnumerable<IDataParameter>
    {
        private readonly List<IDataParameter> items = new List<IDataParameter>();

        public void Add(IDataParameter parameter)
        {
            items.RemoveAll(p => p.ParameterName == parameter.ParameterName);
            items.Add(parameter);
        }

        public void Add(string name, IDataParameter parameter)
        {
            parameter.ParameterName = name;
            Add(parameter);
        }

        public IDataParameter this[string name]
        {
            get { return items.Find(p => p.ParameterName == name); }
            set { Add(name, value); }
        }
        public int Count { get { return items.Count; } }
        public IEnumerator<IDataParameter> GetEnumerator() { return items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
