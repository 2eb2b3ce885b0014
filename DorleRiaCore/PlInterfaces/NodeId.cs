// Own code: the identity of a model object (its name and type under its parent's id).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>
    /// Immutable hierarchical id: a name and object type, an optional qualifier (package version,
    /// alias type, ...) and the parent's id. Two ids are equal when every level matches.
    /// </summary>
    [Serializable, DataContract]
    public class NodeId : IComparable, IComparable<NodeId>, IEquatable<NodeId>, IEnumerable<NodeId>
    {
        [DataMember] private readonly string m_name;
        [DataMember] private readonly SQLObject m_type;
        [DataMember] private readonly NodeId m_parent;
        [DataMember] private readonly object m_extra;

        protected NodeId(NodeId parent, string name, SQLObject type, object extra)
        {
            m_parent = parent; m_name = name ?? string.Empty; m_type = type; m_extra = extra;
        }

        /// <summary>A derived id (an id with more information) stands for the same object as id.</summary>
        protected NodeId(NodeId id)
            : this(id.m_parent, id.m_name, id.m_type, id.m_extra)
        {
        }

        public string Name { get { return m_name; } }
        /// <summary>Marks a table id as a materialized query table's (not part of the identity).</summary>
        [NonSerialized, IgnoreDataMember] private bool m_isMQTable;
        public bool IsMQTable { get { return m_isMQTable; } set { m_isMQTable = value; } }

        /// <summary>The levels from the top one down to this one.</summary>
        public IEnumerator<NodeId> GetEnumerator() { return Levels().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public SQLObject Type { get { return m_type; } }
        public NodeId Parent { get { return m_parent; } }
        /// <summary>The qualifier given at creation (a package version, an alias type...).</summary>
        public object Extra { get { return m_extra; } }
        public string Version { get { return m_extra as string; } }
        /// <summary>This level alone, without the parent.</summary>
        public NodeId Current { get { return m_parent == null ? this : new NodeId(null, m_name, m_type, m_extra); } }
        /// <summary>Name of the owning object (the parent), null at the top.</summary>
        public string Owner { get { return m_parent == null ? null : m_parent.Name; } }

        /// <summary>Name of the nearest schema above (or of this id when it is a schema).</summary>
        public string SchemaName
        {
            get
            {
                for (var id = this; id != null; id = id.m_parent)
                    if (id.m_type == SQLObject.Schema) return id.m_name;
                return null;
            }
        }

        public NodeId GetParent(SQLObject type)
        {
            for (var id = m_parent; id != null; id = id.m_parent)
                if (id.m_type == type) return id;
            return null;
        }

        public NodeId GetRenamed(string newName) { return new NodeId(m_parent, newName, m_type, m_extra); }
        public NodeId GetWithParent(NodeId parent) { return new NodeId(parent, m_name, m_type, m_extra); }

        public IEnumerable<NodeId> Levels()
        {
            var levels = new List<NodeId>();
            for (var id = this; id != null; id = id.m_parent) levels.Insert(0, id);
            return levels;
        }

        public static NodeId Create(string name, SQLObject type) { return new NodeId(null, name, type, null); }
        public static NodeId Create(string name, SQLObject type, object extra) { return new NodeId(null, name, type, extra); }
        public static NodeId Create(NodeId parent, string name, SQLObject type) { return new NodeId(parent, name, type, null); }
        public static NodeId Create(NodeId parent, string name, SQLObject type, object extra) { return new NodeId(parent, name, type, extra); }
        public static NodeId Create(string parentName, SQLObject parentType, string name, SQLObject type) { return Create(Create(parentName, parentType), name, type); }
        public static NodeId Create(string n1, SQLObject t1, string n2, SQLObject t2, string n3, SQLObject t3) { return Create(Create(Create(n1, t1), n2, t2), n3, t3); }
        /// <summary>An alias id; a synonym-style alias keeps the kind of its target (T, S, M) as qualifier.</summary>
        public static NodeId Create(string name, SQLObject type, bool isSynonym, string elementType) { return new NodeId(null, name, type, isSynonym ? elementType : null); }
        public static NodeId Create(string parentName, SQLObject parentType, string name, SQLObject type, object extra) { return Create(Create(parentName, parentType), name, type, extra); }
        public static NodeId Create(string n1, SQLObject t1, string n2, SQLObject t2, string n3, SQLObject t3, object extra) { return Create(Create(Create(n1, t1), n2, t2), n3, t3, extra); }

        /// <summary>Hangs <paramref name="child"/> (all its levels) under <paramref name="parent"/>.</summary>
        public static NodeId Create(NodeId parent, NodeId child)
        {
            if (child == null) return parent;
            var result = parent;
            foreach (var level in child.Levels()) result = new NodeId(result, level.m_name, level.m_type, level.m_extra);
            return result;
        }

        public bool Equals(NodeId other)
        {
            if (ReferenceEquals(this, other)) return true;
            if (ReferenceEquals(other, null)) return false;
            return m_type == other.m_type && m_name == other.m_name && Equals(m_extra, other.m_extra) && Equals(m_parent, other.m_parent);
        }

        public override bool Equals(object obj) { return Equals(obj as NodeId); }

        public override int GetHashCode()
        {
            unchecked { return (m_name.GetHashCode() * 397) ^ (int)m_type ^ (m_parent == null ? 0 : m_parent.GetHashCode() * 31); }
        }

        /// <summary>parent + child: the child's levels hung under the parent.</summary>
        public static NodeId operator +(NodeId parent, NodeId child) { return Create(parent, child); }

        public static bool operator ==(NodeId a, NodeId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(NodeId a, NodeId b) { return !(a == b); }

        public int CompareTo(NodeId other)
        {
            if (ReferenceEquals(other, null)) return 1;
            int c = string.CompareOrdinal(ToString(), other.ToString());
            return c != 0 ? c : m_type.CompareTo(other.m_type);
        }

        public int CompareTo(object obj) { return CompareTo(obj as NodeId); }

        /// <summary>The names of all levels joined with dots, e.g. SCHEMA.TABLE.COLUMN.</summary>
        public override string ToString()
        {
            return m_parent == null ? m_name : m_parent + "." + m_name;
        }
    }
}
