// Own code: an object picked by a filter or found through the references, with what is migrated of it.
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// The id of an object in a filter's preview, with the reason it is there (DependencyKind,
    /// RefObject) and whether its structure, data and statistics are migrated.
    /// </summary>
    [Serializable]
    public class FilterNodeInfo : NodeId, INodeMigrationInfo
    {
        /// <summary>The resource lookup of the model that uses the filter (set once by the model).</summary>
        public static Func<string, string> GetResString;

        private readonly DBInd m_indDB;

        public FilterNodeInfo(DBInd indDB, NodeId id)
            : base(id)
        {
            m_indDB = indDB;
            MigrateStructure = true;
        }

        public DBInd DBType { get { return m_indDB; } }
        /// <summary>The object itself.</summary>
        public NodeId KeyObject { get { return NodeId.Create(Parent, Name, Type, Extra); } }
        /// <summary>The object whose reference brought this one in (null when it was picked itself).</summary>
        public NodeId RefObject { get; set; }
        public ReferencesKindInd DependencyKind { get; set; }
        public string Schema { get { return Owner; } }
        public bool HasData { get; set; }
        public bool MigrateData { get; set; }
        public bool HasStatistics { get; set; }
        public bool MigrateStatistics { get; set; }
        public bool MigrateStructure { get; set; }
        public bool RunStatistics { get; set; }
        public MigrateStatiscticType Statistics { get; set; }
        /// <summary>The kind of table (or other object) the entry shows, when the filter tells kinds apart.</summary>
        public ActionObjectType TableType { get; set; }
        /// <summary>The caption of the entry's kind of table, when the model names one.</summary>
        public string DisplayTableType { get { string caption; return GetDisplayType(Type, TableType, out caption) ? caption : null; } }
        /// <summary>The object's kind as the type lists show it.</summary>
        public string DisplayType { get { return DisplayTableType ?? CNSSwitcher.Instance.GetTypeName(Type); } }
        /// <summary>Picked by the filter itself (not brought in by a reference).</summary>
        public bool SelectedByUser { get { return RefObject == null; } }
        /// <summary>The name of the object whose reference brought this one in.</summary>
        public string DependentObjectDisplayName { get { return RefObject == null ? null : RefObject.ToString(); } }

        /// <summary>The caption of a kind of object shown as its own entry (e.g. kinds of tables), when the model names one.</summary>
        public static bool GetDisplayType(SQLObject type, ActionObjectType subType, out string caption)
        {
            caption = null;
            if (GetResString == null || subType == ActionObjectType.None)
                return false;
            string key = "DisplayType_" + type + "_" + subType;
            string s = GetResString(key);
            if (string.IsNullOrEmpty(s) || s == key)
                return false;
            caption = s;
            return true;
        }
    }
}
